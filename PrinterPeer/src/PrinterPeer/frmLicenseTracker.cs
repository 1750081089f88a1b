/*
 * A modal dialog that shows why the current license check failed or passed, and lets the user pick
 * a license file and install it. On load it displays the reason held by the checker passed to the
 * constructor. Load... validates the chosen file with a new checker, fills the read-only fields
 * and enables OK only when that checker allows running. OK then copies the chosen file into the
 * application folder and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrinterControl;

namespace PrinterPeer
{
	public class frmLicenseTracker : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbRegisteredTo;
		private System.Windows.Forms.TextBox tbRegisteredTo;
		private System.Windows.Forms.Button btnLoad;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.OpenFileDialog OpenFileDialog;
		/// <summary>
		/// Path from the most recent dialog that was not cancelled; btnOK_Click copies from it, and
		/// OK is enabled only while this file passed validation.
		/// </summary>
		String LicenseFileName = String.Empty;
		private System.Windows.Forms.TextBox tbUsers;
		private System.Windows.Forms.Label lbUsers;
		private System.Windows.Forms.TextBox tbValidity;
		private System.Windows.Forms.Label lbValidity;
		private System.Windows.Forms.GroupBox gbRegistration;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Panel panCaption;
		private System.Windows.Forms.Label lbTitle2;
		private System.Windows.Forms.Label lbTitle1;
		private System.Windows.Forms.PictureBox pbLicensing;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Checker supplied by the caller, used only to show its reason when the form loads;
		/// loading a file builds a separate checker.
		/// </summary>
		private LicenseCare.LicenseChecker lchk;

		public frmLicenseTracker(LicenseCare.LicenseChecker lc)
		{
			this.InitializeComponent();
			lchk = lc;
		}

		/// <summary>
		/// Maps the checker's reason to a message, then logs it and shows it. A reason not listed
		/// here leaves the text empty, and the empty message is still logged and shown.
		/// </summary>
		private void DisplayHelp(LicenseCare.LicenseChecker lc)
		{
			string txt = string.Empty;

			switch(lc.Reason)
			{
				case LicenseCare.LicenseReason.OK:
					txt = "The license is valid.";
					break;
				case LicenseCare.LicenseReason.Missing:
					txt = "Printer Peer Demo needs a runtime license.";
					break;
				case LicenseCare.LicenseReason.InvalidForThisMachine:
					txt = "The demo license is not valid for this machine. This is either because you made extensive changes in your" +
						" system or tried to use a license issued for another machine.";
					break;
				case LicenseCare.LicenseReason.Invalid:
					txt = "The demo license is not valid. It may have been tampered with or may be for a different version.";
					break;
				case LicenseCare.LicenseReason.Expired:
					txt = "The demo license has expired. You must purchase Printer Peer in order to use it further" +
						" more. Please go to http://www.softwarevendor.example and choose the license that is suited for your needs.";
					break;
				case LicenseCare.LicenseReason.Clock:
					txt = "The demo license cannot be validated since the clock has been turned back in time. Please set the clock to" +
						" the correct time and restart Printer Peer.";
					break;
			}

			LogManager.WriteLine("License validation text: " + txt, System.Diagnostics.EventLogEntryType.Information, 11018);
			MessageBox.Show(txt, "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLicenseTracker));
			this.lbRegisteredTo = new System.Windows.Forms.Label();
			this.tbRegisteredTo = new System.Windows.Forms.TextBox();
			this.gbRegistration = new System.Windows.Forms.GroupBox();
			this.tbUsers = new System.Windows.Forms.TextBox();
			this.lbUsers = new System.Windows.Forms.Label();
			this.btnLoad = new System.Windows.Forms.Button();
			this.tbValidity = new System.Windows.Forms.TextBox();
			this.lbValidity = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panCaption = new System.Windows.Forms.Panel();
			this.lbTitle2 = new System.Windows.Forms.Label();
			this.lbTitle1 = new System.Windows.Forms.Label();
			this.pbLicensing = new System.Windows.Forms.PictureBox();
			this.gbRegistration.SuspendLayout();
			this.panCaption.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbLicensing)).BeginInit();
			this.SuspendLayout();
			// 
			// lbRegisteredTo
			// 
			this.lbRegisteredTo.BackColor = System.Drawing.Color.Transparent;
			this.lbRegisteredTo.Location = new System.Drawing.Point(9, 23);
			this.lbRegisteredTo.Name = "lbRegisteredTo";
			this.lbRegisteredTo.Size = new System.Drawing.Size(88, 16);
			this.lbRegisteredTo.TabIndex = 0;
			this.lbRegisteredTo.Text = "Registered to";
			// 
			// tbRegisteredTo
			// 
			this.tbRegisteredTo.Location = new System.Drawing.Point(105, 19);
			this.tbRegisteredTo.MaxLength = 100;
			this.tbRegisteredTo.Name = "tbRegisteredTo";
			this.tbRegisteredTo.ReadOnly = true;
			this.tbRegisteredTo.Size = new System.Drawing.Size(273, 20);
			this.tbRegisteredTo.TabIndex = 0;
			this.tbRegisteredTo.WordWrap = false;
			// 
			// gbRegistration
			// 
			this.gbRegistration.BackColor = System.Drawing.Color.Transparent;
			this.gbRegistration.Controls.Add(this.tbUsers);
			this.gbRegistration.Controls.Add(this.lbUsers);
			this.gbRegistration.Controls.Add(this.btnLoad);
			this.gbRegistration.Controls.Add(this.tbRegisteredTo);
			this.gbRegistration.Controls.Add(this.lbRegisteredTo);
			this.gbRegistration.Controls.Add(this.tbValidity);
			this.gbRegistration.Controls.Add(this.lbValidity);
			this.gbRegistration.Location = new System.Drawing.Point(12, 46);
			this.gbRegistration.Name = "gbRegistration";
			this.gbRegistration.Size = new System.Drawing.Size(387, 123);
			this.gbRegistration.TabIndex = 2;
			this.gbRegistration.TabStop = false;
			this.gbRegistration.Text = "License";
			// 
			// tbUsers
			// 
			this.tbUsers.Location = new System.Drawing.Point(105, 43);
			this.tbUsers.MaxLength = 100;
			this.tbUsers.Name = "tbUsers";
			this.tbUsers.ReadOnly = true;
			this.tbUsers.Size = new System.Drawing.Size(137, 20);
			this.tbUsers.TabIndex = 1;
			this.tbUsers.WordWrap = false;
			// 
			// lbUsers
			// 
			this.lbUsers.BackColor = System.Drawing.Color.Transparent;
			this.lbUsers.Location = new System.Drawing.Point(9, 47);
			this.lbUsers.Name = "lbUsers";
			this.lbUsers.Size = new System.Drawing.Size(88, 16);
			this.lbUsers.TabIndex = 3;
			this.lbUsers.Text = "Number of users";
			// 
			// btnLoad
			// 
			this.btnLoad.BackColor = System.Drawing.SystemColors.Control;
			this.btnLoad.Location = new System.Drawing.Point(274, 93);
			this.btnLoad.Name = "btnLoad";
			this.btnLoad.Size = new System.Drawing.Size(104, 20);
			this.btnLoad.TabIndex = 3;
			this.btnLoad.Text = "&Load...";
			this.btnLoad.UseVisualStyleBackColor = false;
			this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
			// 
			// tbValidity
			// 
			this.tbValidity.Location = new System.Drawing.Point(105, 67);
			this.tbValidity.MaxLength = 100;
			this.tbValidity.Name = "tbValidity";
			this.tbValidity.ReadOnly = true;
			this.tbValidity.Size = new System.Drawing.Size(273, 20);
			this.tbValidity.TabIndex = 2;
			this.tbValidity.WordWrap = false;
			// 
			// lbValidity
			// 
			this.lbValidity.BackColor = System.Drawing.Color.Transparent;
			this.lbValidity.Location = new System.Drawing.Point(9, 71);
			this.lbValidity.Name = "lbValidity";
			this.lbValidity.Size = new System.Drawing.Size(88, 16);
			this.lbValidity.TabIndex = 3;
			this.lbValidity.Text = "Validity";
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(74, 175);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(104, 24);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = false;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// OpenFileDialog
			// 
			this.OpenFileDialog.FileName = "PrinterPeer.license";
			this.OpenFileDialog.Filter = "License files (*.license)|*.license|All files (*.*)|*.*";
			this.OpenFileDialog.Title = "Select Printer Peer License File";
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(232, 175);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(104, 24);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			// 
			// panCaption
			// 
			this.panCaption.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panCaption.Controls.Add(this.lbTitle2);
			this.panCaption.Controls.Add(this.lbTitle1);
			this.panCaption.Controls.Add(this.pbLicensing);
			this.panCaption.Dock = System.Windows.Forms.DockStyle.Top;
			this.panCaption.Location = new System.Drawing.Point(0, 0);
			this.panCaption.Name = "panCaption";
			this.panCaption.Size = new System.Drawing.Size(411, 40);
			this.panCaption.TabIndex = 5;
			// 
			// lbTitle2
			// 
			this.lbTitle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle2.Location = new System.Drawing.Point(16, 20);
			this.lbTitle2.Name = "lbTitle2";
			this.lbTitle2.Size = new System.Drawing.Size(308, 16);
			this.lbTitle2.TabIndex = 1;
			this.lbTitle2.Text = "Personalize your Printer Peer";
			// 
			// lbTitle1
			// 
			this.lbTitle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle1.Location = new System.Drawing.Point(16, 4);
			this.lbTitle1.Name = "lbTitle1";
			this.lbTitle1.Size = new System.Drawing.Size(80, 16);
			this.lbTitle1.TabIndex = 0;
			this.lbTitle1.Text = "Licensing";
			// 
			// pbLicensing
			// 
			this.pbLicensing.Image = ((System.Drawing.Image)(resources.GetObject("pbLicensing.Image")));
			this.pbLicensing.Location = new System.Drawing.Point(372, 4);
			this.pbLicensing.Name = "pbLicensing";
			this.pbLicensing.Size = new System.Drawing.Size(32, 32);
			this.pbLicensing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbLicensing.TabIndex = 40;
			this.pbLicensing.TabStop = false;
			// 
			// frmLicenseTracker
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(411, 207);
			this.Controls.Add(this.panCaption);
			this.Controls.Add(this.gbRegistration);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frmLicenseTracker";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Licensing";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.gbRegistration.ResumeLayout(false);
			this.gbRegistration.PerformLayout();
			this.panCaption.ResumeLayout(false);
			this.panCaption.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbLicensing)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Validates a chosen license file and shows its details, then always explains the result
		/// through DisplayHelp.
		/// </summary>
		private void btnLoad_Click(object sender, System.EventArgs e)
		{
			if(this.OpenFileDialog.ShowDialog() == DialogResult.Cancel)
				return;

			LicenseFileName = OpenFileDialog.FileName;

			LicenseCare.LicenseChecker lc = new LicenseCare.LicenseChecker(LicenseFileName, GlobalItems.DSAParameters);

			// A file that fails validation disables OK again, even if an earlier file had enabled
			// it.
			if(lc.RunAllowed)
			{
				btnOK.Enabled = true;
				tbRegisteredTo.Text = lc.License.GetValueByKey("RegisteredTo");
				tbUsers.Text = lc.License.GetValueByKey("UserLimit");

				try
				{
					String temp = lc.License.GetValueByKey("ValidForDays");
					// Days left equal the licensed days minus the days counted since first run;
					// for example, 30 days with 10 already used gives a date 20 days from today.
					int validfrom = Convert.ToInt32(temp) - lc.GetDaysFromFirstRun();
					tbValidity.Text = "License is valid until " + DateTime.Now.Date.AddDays(validfrom).ToLongDateString() + ". (" + Convert.ToInt32(temp)+ " days)";
				}
				catch(Exception)
				{
					// Any exception while reading or converting ValidForDays is treated as a
					// license without an expiry date.
					tbValidity.Text = "License does not expire.";
				}
			}
			else
			{
				btnOK.Enabled = false;
				tbRegisteredTo.Text = "N/A";
				tbUsers.Text = "N/A";
				tbValidity.Text = "N/A";
			}
			DisplayHelp(lc);
		}

		/// <summary>
		/// Installs the validated file under the application base directory, overwriting any
		/// license already there.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.IO.File.Copy(LicenseFileName, AppDomain.CurrentDomain.BaseDirectory + GlobalItems.LicenseFile, true);
			}
			catch(Exception ex)
			{
				// On a failed copy the form stays open, so the user can load another file or
				// retry.
				System.Windows.Forms.MessageBox.Show("There was an error copying license file to the Printer Peer folder: " + ex.Message,
					"License Tracker", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return;
			}
			System.Windows.Forms.MessageBox.Show("Thank you. You may now launch Printer Peer.", "License Tracker", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			this.Close();
		}

		/// <summary>
		/// Shows the reason from the constructor's checker as soon as the form appears.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			DisplayHelp(lchk);
		}

		private void btnLater_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
