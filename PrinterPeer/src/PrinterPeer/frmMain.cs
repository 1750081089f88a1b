/*
 * Main window: a read-only grid showing one table of the log database, PrintLog by default or an
 * archive table the user picks. Every change of table, and clearing the log, reloads the grid
 * through PopulateLog, which fills a new DataSet and only replaces the grid data on success. The
 * menu opens the settings dialog on a chosen page, always passing the same SettingsManager, and
 * the licence dialog with the licence checker received at start.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using PrinterControl;

namespace PrinterPeer
{
	/// <summary>
	/// Shows the print log, or an archive of it, and opens the settings, archives and licence.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mmMain;
		private System.Windows.Forms.MenuItem miFile;
		private System.Windows.Forms.MenuItem miFileSelectArchive;
		private System.Windows.Forms.MenuItem miFileClearLog;
		private System.Windows.Forms.MenuItem miFileSeparator1;
		private System.Windows.Forms.MenuItem miFileExit;
		private System.Windows.Forms.MenuItem miSettings;
		private System.Windows.Forms.MenuItem miSettingsPrinters;
		private System.Windows.Forms.MenuItem miSettingsUsers;
		private System.Windows.Forms.MenuItem miSettingsAlerts;
		private System.Windows.Forms.MenuItem miSettingsOptions;
		private System.Windows.Forms.MenuItem miHelp;
		private System.Windows.Forms.MenuItem miHelpLicense;
		private System.Windows.Forms.DataGridView dgLog;
		private System.ComponentModel.IContainer components = null;
		private SettingsManager Settings;
		private int UserLimit;
		private bool ProVersion;
		private LicenseCare.LicenseChecker lchk;
		/// <summary>
		/// Read once when the form is created, so every query in this window uses the same
		/// connection string.
		/// </summary>
		private string ConnectionString = new LogOperations().ConnectionString;
		/// <summary>
		/// The table shown: PrintLog or an archive chosen in Select Archive.
		/// </summary>
		public string CurrentTable = "PrintLog";

		/// <summary>
		/// Only stores its arguments; the grid is first filled in the Load handler, not here.
		/// </summary>
		public frmMain(SettingsManager Settings, int UserLimit, bool ProVersion, LicenseCare.LicenseChecker lc)
		{
			InitializeComponent();
			this.Settings = Settings;
			this.UserLimit = UserLimit;
			this.ProVersion = ProVersion;
			lchk = lc;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.mmMain = new System.Windows.Forms.MainMenu(this.components);
			this.miFile = new System.Windows.Forms.MenuItem();
			this.miFileSelectArchive = new System.Windows.Forms.MenuItem();
			this.miFileClearLog = new System.Windows.Forms.MenuItem();
			this.miFileSeparator1 = new System.Windows.Forms.MenuItem();
			this.miFileExit = new System.Windows.Forms.MenuItem();
			this.miSettings = new System.Windows.Forms.MenuItem();
			this.miSettingsPrinters = new System.Windows.Forms.MenuItem();
			this.miSettingsUsers = new System.Windows.Forms.MenuItem();
			this.miSettingsAlerts = new System.Windows.Forms.MenuItem();
			this.miSettingsOptions = new System.Windows.Forms.MenuItem();
			this.miHelp = new System.Windows.Forms.MenuItem();
			this.miHelpLicense = new System.Windows.Forms.MenuItem();
			this.dgLog = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.dgLog)).BeginInit();
			this.SuspendLayout();
			// 
			// mmMain
			// 
			this.mmMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miFile,
			this.miSettings,
			this.miHelp});
			// 
			// miFile
			// 
			this.miFile.Index = 0;
			this.miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miFileSelectArchive,
			this.miFileClearLog,
			this.miFileSeparator1,
			this.miFileExit});
			this.miFile.Text = "&File";
			// 
			// miFileSelectArchive
			// 
			this.miFileSelectArchive.Index = 0;
			this.miFileSelectArchive.Text = "&Select Archive...";
			this.miFileSelectArchive.Click += new System.EventHandler(this.miFileSelectArchive_Click);
			// 
			// miFileClearLog
			// 
			this.miFileClearLog.Index = 1;
			this.miFileClearLog.Text = "&Clear Log...";
			this.miFileClearLog.Click += new System.EventHandler(this.miFileClearLog_Click);
			// 
			// miFileSeparator1
			// 
			this.miFileSeparator1.Index = 2;
			this.miFileSeparator1.Text = "-";
			// 
			// miFileExit
			// 
			this.miFileExit.Index = 3;
			this.miFileExit.Text = "E&xit";
			this.miFileExit.Click += new System.EventHandler(this.miFileExit_Click);
			// 
			// miSettings
			// 
			this.miSettings.Index = 1;
			this.miSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miSettingsPrinters,
			this.miSettingsUsers,
			this.miSettingsAlerts,
			this.miSettingsOptions});
			this.miSettings.Text = "&Settings";
			// 
			// miSettingsPrinters
			// 
			this.miSettingsPrinters.Index = 0;
			this.miSettingsPrinters.Text = "&Printers...";
			this.miSettingsPrinters.Click += new System.EventHandler(this.miSettingsPrinters_Click);
			// 
			// miSettingsUsers
			// 
			this.miSettingsUsers.Index = 1;
			this.miSettingsUsers.Text = "&Users...";
			this.miSettingsUsers.Click += new System.EventHandler(this.miSettingsUsers_Click);
			// 
			// miSettingsAlerts
			// 
			this.miSettingsAlerts.Index = 2;
			this.miSettingsAlerts.Text = "&Alerts...";
			this.miSettingsAlerts.Click += new System.EventHandler(this.miSettingsAlerts_Click);
			// 
			// miSettingsOptions
			// 
			this.miSettingsOptions.Index = 3;
			this.miSettingsOptions.Text = "&Options...";
			this.miSettingsOptions.Click += new System.EventHandler(this.miSettingsOptions_Click);
			// 
			// miHelp
			// 
			this.miHelp.Index = 2;
			this.miHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miHelpLicense});
			this.miHelp.Text = "&Help";
			// 
			// miHelpLicense
			// 
			this.miHelpLicense.Index = 0;
			this.miHelpLicense.Text = "&License...";
			this.miHelpLicense.Click += new System.EventHandler(this.miHelpLicense_Click);
			// 
			// dgLog
			// 
			this.dgLog.AllowUserToAddRows = false;
			this.dgLog.AllowUserToDeleteRows = false;
			this.dgLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgLog.Location = new System.Drawing.Point(0, 0);
			this.dgLog.Name = "dgLog";
			this.dgLog.ReadOnly = true;
			this.dgLog.Size = new System.Drawing.Size(632, 413);
			this.dgLog.TabIndex = 0;
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 413);
			this.Controls.Add(this.dgLog);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mmMain;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Printer Peer";
			this.Load += new System.EventHandler(this.frmMain_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgLog)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			PopulateLog();
		}

		/// <summary>
		/// Fills the grid with CurrentTable. A failed query leaves the grid as it was.
		/// </summary>
		private void PopulateLog()
		{
			// Brackets around the table name let archive names containing spaces be queried.
			OleDbDataAdapter da = new OleDbDataAdapter("SELECT * FROM [" + CurrentTable + "]", ConnectionString);
			DataSet ds = new DataSet();
			try
			{
				// The DataSet table is named after CurrentTable so the lookup below finds it under
				// that name.
				da.Fill(ds, CurrentTable);
			}
			catch(Exception ex)
			{
				LogManager.WriteLine(ex.Message, System.Diagnostics.EventLogEntryType.Error, 11012);
				MessageBox.Show("Error trying to retrieve the print log.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			dgLog.DataSource = ds.Tables[CurrentTable];
			// The title names the archive being shown, e.g. "Printer Peer - " followed by the
			// archive's table name, and drops it again for PrintLog.
			this.Text = (CurrentTable == "PrintLog") ? "Printer Peer" : "Printer Peer - " + CurrentTable;
		}

		private void miFileSelectArchive_Click(object sender, System.EventArgs e)
		{
			frmSelectArchive form = new frmSelectArchive(ConnectionString);
			// Cancelling leaves the current table and grid unchanged.
			if (form.ShowDialog(this) == DialogResult.OK)
			{
				CurrentTable = form.CurrentTable;
				PopulateLog();
			}
		}

		/// <summary>
		/// Empties PrintLog; the archives are kept. The grid then shows the emptied log.
		/// </summary>
		private void miFileClearLog_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Do you want to delete all the entries of the current print log? This action cannot be undone.", "Printer Peer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			try
			{
				// A failure is reported but does not stop the reload below.
				new LogOperations().CleanUpLog();
			}
			catch(Exception ex)
			{
				LogManager.WriteLine(ex.Message, System.Diagnostics.EventLogEntryType.Error, 11013);
				MessageBox.Show("Error trying to clear the print log.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Switches back to PrintLog even when an archive was being shown, so the grid shows
			// the log that was just cleared.
			CurrentTable = "PrintLog";
			PopulateLog();
		}

		private void miFileExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void ShowSettings(SettingsTab Tab)
		{
			// Modal, so the main window stays blocked until the settings dialog closes.
			new frmSettings(Settings, UserLimit, ProVersion, Tab).ShowDialog(this);
		}

		private void miSettingsPrinters_Click(object sender, System.EventArgs e)
		{
			ShowSettings(SettingsTab.tabPrinters);
		}

		private void miSettingsUsers_Click(object sender, System.EventArgs e)
		{
			ShowSettings(SettingsTab.tabUsers);
		}

		private void miSettingsAlerts_Click(object sender, System.EventArgs e)
		{
			ShowSettings(SettingsTab.tabAlerts);
		}

		private void miSettingsOptions_Click(object sender, System.EventArgs e)
		{
			ShowSettings(SettingsTab.tabNone);
		}

		private void miHelpLicense_Click(object sender, System.EventArgs e)
		{
			// Uses the licence checker kept from start-up rather than reading the licence file
			// again.
			new frmLicenseTracker(lchk).ShowDialog(this);
		}
	}
}
