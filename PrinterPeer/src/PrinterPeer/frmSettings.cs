/*
 * Edits a SettingsManager's Sett data in a tabbed dialog covering monitored printers, users,
 * alerts, security, archiving, the login password, SMTP, currency and a Windows service. Load
 * reads the settings file, fills the pages from Sett, then clears the change flags, because
 * filling the controls raises the same handlers a user's edits do. Printer, user, archiving and
 * currency edits go into Sett at once. Security, SMTP and alert fields wait in their controls
 * until the Closed handler copies them back and saves. Closing may refuse an empty custom
 * currency, and creates an empty marker file when bDirty is set.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Text;
using System.IO;
using System.Resources;
using System.ServiceProcess;
using System.Diagnostics;
using System.Windows.Forms;
using PrinterControl;
using System.Data;

namespace PrinterPeer
{
	/// <summary>
	/// Summary description for frmSettings.
	/// </summary>
	public class frmSettings : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lbServiceStatus;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnStartService;
        private System.Windows.Forms.PictureBox pictureBox2;
        /// <summary>
        /// Name of the printer item last selected in lvPrinters, or empty when none is selected.
        /// The remove, reset and cost actions turn it back into a Sett.Printers index through
        /// GetPrinterIndex.
        /// </summary>
        private string CurrentPrinter = string.Empty;
        /// <summary>
        /// Name of the user item last selected in lvUsers, or empty when none is selected. The
        /// edit, rename, delete and reset actions find the Sett.Users entry from it with
        /// GetUserIndex, and a successful rename moves it to the new name.
        /// </summary>
        private string CurrentUser = string.Empty;
        /// <summary>
        /// Settings object passed in by the caller. The form reads and writes its Sett fields
        /// directly and calls LoadFromFile and SaveToFile on it.
        /// </summary>
        SettingsManager Settings;
        /// <summary>
        /// Enabled in InitializeComponent with no Interval set, so it ticks at the Timer default of
        /// 100 ms and refreshes the service status about ten times a second.
        /// </summary>
        private System.Windows.Forms.Timer tmUpdates;
        private System.Windows.Forms.Button btnStopService;
        private System.Windows.Forms.Label lbText2;
        public System.Windows.Forms.TabControl tcSettings;
        private System.Windows.Forms.TabPage tpPrinters;
        private System.Windows.Forms.TabPage tpStatus;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label lbText3;
        private System.Windows.Forms.GroupBox gbPrinters;
        private System.Windows.Forms.Label lbText1;
        private System.Windows.Forms.ListView lvPrinters;
        private System.Windows.Forms.ImageList ImageList;
        private System.Windows.Forms.TabPage tpArchiving;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.RadioButton rbNoArchiving;
        private System.Windows.Forms.RadioButton rbDailyArchiving;
        private System.Windows.Forms.RadioButton rbMonthlyArchiving;
        private System.Windows.Forms.RadioButton rbYearlyArchiving;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label lbArchivingHelp;
        private System.Windows.Forms.GroupBox gbArchivingOptions;
        private System.Windows.Forms.CheckBox cbExportArchivedLogs;
        private System.Windows.Forms.Button btnRestartService;
        private System.Windows.Forms.Label lbArchiving;
        private System.Windows.Forms.RadioButton rbWeeklyArchiving;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Chooses which tab pages survive the removal switch at the end of frmSettings_Load.
        /// </summary>
        private SettingsTab TabToShow;
        private System.Windows.Forms.TabPage tpUsers;
        private System.Windows.Forms.GroupBox gbUsers;
        private System.Windows.Forms.PictureBox pbUsers;
        private System.Windows.Forms.Label lbUsers;
        private System.Windows.Forms.ListView lvUsers;
        private System.Windows.Forms.TabPage tpSecurity;
        private System.Windows.Forms.PictureBox pbSecurity;
        private System.Windows.Forms.CheckBox cbUnknownUserSendAlert;
        private System.Windows.Forms.CheckBox cbEnableUnknownUserAccess;
        private System.Windows.Forms.TextBox tbUnknownUserText;
        private System.Windows.Forms.Label lbSecurity;
        private System.Windows.Forms.Label lbHelp1;
        private System.Windows.Forms.GroupBox gbUserSecurity;
        private System.Windows.Forms.GroupBox gbNonWinNTSecurity;
        private System.Windows.Forms.Label lbHelp2;
        private System.Windows.Forms.CheckBox cbEnableNonWindowsNTAccess;
        private System.Windows.Forms.ContextMenu cmPrinters;
        private System.Windows.Forms.ContextMenu cmUsers;
 
        /// <summary>
        /// Largest number of users the add actions accept, with 0 meaning no limit. PopulateUsers
        /// empties the user list when the stored count exceeds a nonzero limit.
        /// </summary>
        private int UserLimit;
        /// <summary>
        /// When false, frmSettings_Load disables every control on the archiving, alerts, password
        /// and SMTP pages and the Active Directory menu item.
        /// </summary>
        private bool ProVersion;
        private System.Windows.Forms.MenuItem miPrintersViewAsIcons;
        private System.Windows.Forms.MenuItem miPrintersViewAsList;
        private System.Windows.Forms.MenuItem miUsersViewAsIcons;
        private System.Windows.Forms.Label lbText4;
        private System.Windows.Forms.MenuItem miUsersAdd;
        private System.Windows.Forms.MenuItem miUsersAddSingleUser;
        private System.Windows.Forms.MenuItem miUsersAddMultipleUsers;
        private System.Windows.Forms.MenuItem miUsersDelete;
        private System.Windows.Forms.MenuItem miUsersDeleteMultipleUsers;
        private System.Windows.Forms.MenuItem miUsersReset;
        private System.Windows.Forms.MenuItem miUsersResetMultipleUsers;
        /// <summary>
        /// Created in frmSettings_Load for the service named there. The status timer and the Start,
        /// Stop and Restart handlers all use it.
        /// </summary>
        private System.ServiceProcess.ServiceController sc;
        private System.Windows.Forms.MenuItem miUsersDeleteSelectedUser;
        private System.Windows.Forms.MenuItem miUsersResetSelectedUser;
        private System.Windows.Forms.MenuItem miPrintersAdd;
        private System.Windows.Forms.MenuItem miPrintersRemove;
        private System.Windows.Forms.MenuItem miPrintersReset;
        private System.Windows.Forms.MenuItem miPrintersResetSelectedPrinter;
        private System.Windows.Forms.MenuItem miPrintersResetAllPrinters;
        private System.Windows.Forms.Button btnPrinterContextMenu;
        private System.Windows.Forms.Button btnUserContextMenu;
        private System.Windows.Forms.MenuItem miPrinters;
        private System.Windows.Forms.MenuItem miPrintersTitleSeparator;
        private System.Windows.Forms.MenuItem miUsersTitle;
        private System.Windows.Forms.MenuItem miUsersTitleSeparator;
        private System.Windows.Forms.Button btnDefaultUserSettings;
        private System.Windows.Forms.MenuItem miPrintersCostPerPage;
        private System.Windows.Forms.TabPage tpCurrency;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.PictureBox pictureBox10;
        private System.Windows.Forms.RadioButton rbUSD;
        private System.Windows.Forms.RadioButton rbEUR;
        private System.Windows.Forms.RadioButton rbGBP;
        private System.Windows.Forms.RadioButton rbCustomCurrency;
        private System.Windows.Forms.TextBox tbCustomCurrency;
        private System.Windows.Forms.Label lbCurrencyHelp;
        private System.Windows.Forms.RadioButton rbJPY;
        private System.Windows.Forms.Label lbCustomCurrencyHelp;
        /// <summary>
        /// Set by most edit handlers, and cleared after loading and by the three service buttons.
        /// When it is still set at closing, frmSettings_Closing creates the marker file.
        /// </summary>
        private bool bDirty;
        private System.Windows.Forms.PictureBox pictureBox6;
        /// <summary>
        /// Set by the currency handlers. When it is set at closing, a message tells the user the
        /// new currency needs a program restart to take full effect.
        /// </summary>
        private bool bCurrencyChanged;
        private System.Windows.Forms.MenuItem miUsersActiveDirectory;
        private System.Windows.Forms.MenuItem miUsersSeparator1;
        private System.Windows.Forms.MenuItem miPrintersSeparator1;
        private System.Windows.Forms.TabPage tpPassword;
        private System.Windows.Forms.GroupBox gbPassword;
        private System.Windows.Forms.PictureBox pictureBox11;
        private System.Windows.Forms.Label lbPasswordHelp;
        public System.Windows.Forms.TextBox tbOldPassword;
        private System.Windows.Forms.Label lbOldPassword;
        public System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.Button btnSetPassword;
        private System.Windows.Forms.TabPage tpAlerts;
        private System.Windows.Forms.GroupBox gbAlerts;
        private System.Windows.Forms.PictureBox pictureBox12;
        private System.Windows.Forms.Label lbAlertsHelp;
        private System.Windows.Forms.CheckBox ckbSendUserNotifications;
        private System.Windows.Forms.TabPage tpSMTP;
        private System.Windows.Forms.GroupBox gbSMTPServer;
        private System.Windows.Forms.CheckBox ckbUseSSL;
        private System.Windows.Forms.TextBox tbSMTPPassword;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbSMTPUserName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbSMTPServer;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox pictureBox15;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbAlertEmail;
        private System.Windows.Forms.CheckBox ckbSendUserReports;
        private System.Windows.Forms.TextBox tbReportEmail;
        private System.Windows.Forms.Label lbAlertHelp2;
        private System.Windows.Forms.Label lbAlertHelp1;
        private System.Windows.Forms.NumericUpDown nudReportDays;
        private System.Windows.Forms.PictureBox pictureBox14;
        private System.Windows.Forms.Label lbDays;
        private System.Windows.Forms.Label lbSendReport;
        private System.Windows.Forms.TextBox tbSMTPPort;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox tbPassword2;
        private System.Windows.Forms.Label lbPassword2;
        private System.Windows.Forms.MenuItem miUsersViewAsList;

		/// <summary>
		/// Only builds the controls and keeps the settings object, user limit, edition flag and tab
		/// choice; frmSettings_Load does all the filling.
		/// </summary>
		public frmSettings(SettingsManager Settings, int UserLimit, bool ProVersion, SettingsTab TabToShow)
        {
            InitializeComponent();
            this.Settings = Settings;
            this.UserLimit = UserLimit;
            this.ProVersion = ProVersion;
            this.TabToShow = TabToShow;
            // The custom currency radio button is never enabled again, so the custom choice can
            // only come from a stored code that PopulateCurrency does not recognise. The text box
            // is re-enabled in that case.
            rbCustomCurrency.Enabled = false;
            tbCustomCurrency.Enabled = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing components releases tmUpdates and ImageList, the two parts created with
			// that container; the base Form disposes the child controls.
			if( disposing )
			{
                if (components != null)
                    components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

        /// <summary>
        /// Builds the nine tab pages and their controls and wires every handler below. The code
        /// relies on these settings: btnClose is both AcceptButton and CancelButton with
        /// DialogResult OK, so Enter or Escape closes through it; rbUSD and rbNoArchiving start
        /// checked; tbCustomCurrency starts empty; ImageList supplies the printer icons (0, 1, 2)
        /// and the user icon (3); lvUsers allows label editing; nudReportDays keeps the
        /// NumericUpDown default range of 0 to 100.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
            this.btnClose = new System.Windows.Forms.Button();
            this.btnStartService = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbServiceStatus = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.tmUpdates = new System.Windows.Forms.Timer(this.components);
            this.btnStopService = new System.Windows.Forms.Button();
            this.tcSettings = new System.Windows.Forms.TabControl();
            this.tpPrinters = new System.Windows.Forms.TabPage();
            this.gbPrinters = new System.Windows.Forms.GroupBox();
            this.btnPrinterContextMenu = new System.Windows.Forms.Button();
            this.cmPrinters = new System.Windows.Forms.ContextMenu();
            this.miPrinters = new System.Windows.Forms.MenuItem();
            this.miPrintersTitleSeparator = new System.Windows.Forms.MenuItem();
            this.miPrintersAdd = new System.Windows.Forms.MenuItem();
            this.miPrintersRemove = new System.Windows.Forms.MenuItem();
            this.miPrintersReset = new System.Windows.Forms.MenuItem();
            this.miPrintersResetSelectedPrinter = new System.Windows.Forms.MenuItem();
            this.miPrintersResetAllPrinters = new System.Windows.Forms.MenuItem();
            this.miPrintersCostPerPage = new System.Windows.Forms.MenuItem();
            this.miPrintersSeparator1 = new System.Windows.Forms.MenuItem();
            this.miPrintersViewAsIcons = new System.Windows.Forms.MenuItem();
            this.miPrintersViewAsList = new System.Windows.Forms.MenuItem();
            this.lvPrinters = new System.Windows.Forms.ListView();
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            this.lbText1 = new System.Windows.Forms.Label();
            this.tpUsers = new System.Windows.Forms.TabPage();
            this.gbUsers = new System.Windows.Forms.GroupBox();
            this.btnUserContextMenu = new System.Windows.Forms.Button();
            this.cmUsers = new System.Windows.Forms.ContextMenu();
            this.miUsersTitle = new System.Windows.Forms.MenuItem();
            this.miUsersTitleSeparator = new System.Windows.Forms.MenuItem();
            this.miUsersAdd = new System.Windows.Forms.MenuItem();
            this.miUsersAddSingleUser = new System.Windows.Forms.MenuItem();
            this.miUsersAddMultipleUsers = new System.Windows.Forms.MenuItem();
            this.miUsersActiveDirectory = new System.Windows.Forms.MenuItem();
            this.miUsersDelete = new System.Windows.Forms.MenuItem();
            this.miUsersDeleteSelectedUser = new System.Windows.Forms.MenuItem();
            this.miUsersDeleteMultipleUsers = new System.Windows.Forms.MenuItem();
            this.miUsersReset = new System.Windows.Forms.MenuItem();
            this.miUsersResetSelectedUser = new System.Windows.Forms.MenuItem();
            this.miUsersResetMultipleUsers = new System.Windows.Forms.MenuItem();
            this.miUsersSeparator1 = new System.Windows.Forms.MenuItem();
            this.miUsersViewAsIcons = new System.Windows.Forms.MenuItem();
            this.miUsersViewAsList = new System.Windows.Forms.MenuItem();
            this.lvUsers = new System.Windows.Forms.ListView();
            this.btnDefaultUserSettings = new System.Windows.Forms.Button();
            this.pbUsers = new System.Windows.Forms.PictureBox();
            this.lbUsers = new System.Windows.Forms.Label();
            this.tpAlerts = new System.Windows.Forms.TabPage();
            this.gbAlerts = new System.Windows.Forms.GroupBox();
            this.lbAlertHelp2 = new System.Windows.Forms.Label();
            this.lbAlertHelp1 = new System.Windows.Forms.Label();
            this.nudReportDays = new System.Windows.Forms.NumericUpDown();
            this.pictureBox14 = new System.Windows.Forms.PictureBox();
            this.lbDays = new System.Windows.Forms.Label();
            this.lbSendReport = new System.Windows.Forms.Label();
            this.ckbSendUserReports = new System.Windows.Forms.CheckBox();
            this.ckbSendUserNotifications = new System.Windows.Forms.CheckBox();
            this.tbReportEmail = new System.Windows.Forms.TextBox();
            this.tbAlertEmail = new System.Windows.Forms.TextBox();
            this.pictureBox12 = new System.Windows.Forms.PictureBox();
            this.lbAlertsHelp = new System.Windows.Forms.Label();
            this.tpSecurity = new System.Windows.Forms.TabPage();
            this.gbNonWinNTSecurity = new System.Windows.Forms.GroupBox();
            this.lbHelp2 = new System.Windows.Forms.Label();
            this.cbEnableNonWindowsNTAccess = new System.Windows.Forms.CheckBox();
            this.lbSecurity = new System.Windows.Forms.Label();
            this.gbUserSecurity = new System.Windows.Forms.GroupBox();
            this.lbHelp1 = new System.Windows.Forms.Label();
            this.cbEnableUnknownUserAccess = new System.Windows.Forms.CheckBox();
            this.cbUnknownUserSendAlert = new System.Windows.Forms.CheckBox();
            this.tbUnknownUserText = new System.Windows.Forms.TextBox();
            this.pbSecurity = new System.Windows.Forms.PictureBox();
            this.tpArchiving = new System.Windows.Forms.TabPage();
            this.gbArchivingOptions = new System.Windows.Forms.GroupBox();
            this.rbWeeklyArchiving = new System.Windows.Forms.RadioButton();
            this.cbExportArchivedLogs = new System.Windows.Forms.CheckBox();
            this.lbArchivingHelp = new System.Windows.Forms.Label();
            this.rbNoArchiving = new System.Windows.Forms.RadioButton();
            this.rbDailyArchiving = new System.Windows.Forms.RadioButton();
            this.rbMonthlyArchiving = new System.Windows.Forms.RadioButton();
            this.rbYearlyArchiving = new System.Windows.Forms.RadioButton();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.lbArchiving = new System.Windows.Forms.Label();
            this.tpPassword = new System.Windows.Forms.TabPage();
            this.gbPassword = new System.Windows.Forms.GroupBox();
            this.tbPassword2 = new System.Windows.Forms.TextBox();
            this.lbPassword2 = new System.Windows.Forms.Label();
            this.btnSetPassword = new System.Windows.Forms.Button();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.tbOldPassword = new System.Windows.Forms.TextBox();
            this.lbOldPassword = new System.Windows.Forms.Label();
            this.pictureBox11 = new System.Windows.Forms.PictureBox();
            this.lbPasswordHelp = new System.Windows.Forms.Label();
            this.tpSMTP = new System.Windows.Forms.TabPage();
            this.gbSMTPServer = new System.Windows.Forms.GroupBox();
            this.tbSMTPPort = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ckbUseSSL = new System.Windows.Forms.CheckBox();
            this.tbSMTPPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbSMTPUserName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbSMTPServer = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.pictureBox15 = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tpCurrency = new System.Windows.Forms.TabPage();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.tbCustomCurrency = new System.Windows.Forms.TextBox();
            this.rbUSD = new System.Windows.Forms.RadioButton();
            this.lbCurrencyHelp = new System.Windows.Forms.Label();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.pictureBox10 = new System.Windows.Forms.PictureBox();
            this.rbEUR = new System.Windows.Forms.RadioButton();
            this.rbGBP = new System.Windows.Forms.RadioButton();
            this.rbJPY = new System.Windows.Forms.RadioButton();
            this.rbCustomCurrency = new System.Windows.Forms.RadioButton();
            this.lbCustomCurrencyHelp = new System.Windows.Forms.Label();
            this.tpStatus = new System.Windows.Forms.TabPage();
            this.lbText4 = new System.Windows.Forms.Label();
            this.lbText3 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lbText2 = new System.Windows.Forms.Label();
            this.btnRestartService = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tcSettings.SuspendLayout();
            this.tpPrinters.SuspendLayout();
            this.gbPrinters.SuspendLayout();
            this.tpUsers.SuspendLayout();
            this.gbUsers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUsers)).BeginInit();
            this.tpAlerts.SuspendLayout();
            this.gbAlerts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudReportDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
            this.tpSecurity.SuspendLayout();
            this.gbNonWinNTSecurity.SuspendLayout();
            this.gbUserSecurity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSecurity)).BeginInit();
            this.tpArchiving.SuspendLayout();
            this.gbArchivingOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.tpPassword.SuspendLayout();
            this.gbPassword.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
            this.tpSMTP.SuspendLayout();
            this.gbSMTPServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox15)).BeginInit();
            this.tpCurrency.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
            this.tpStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(171, 420);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnStartService
            // 
            this.btnStartService.Location = new System.Drawing.Point(86, 108);
            this.btnStartService.Name = "btnStartService";
            this.btnStartService.Size = new System.Drawing.Size(68, 24);
            this.btnStartService.TabIndex = 0;
            this.btnStartService.Text = "&Start";
            this.btnStartService.Click += new System.EventHandler(this.btnStartService_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // lbServiceStatus
            // 
            this.lbServiceStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbServiceStatus.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbServiceStatus.Location = new System.Drawing.Point(32, 76);
            this.lbServiceStatus.Name = "lbServiceStatus";
            this.lbServiceStatus.Size = new System.Drawing.Size(328, 20);
            this.lbServiceStatus.TabIndex = 1;
            this.lbServiceStatus.Text = "Service Status";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(12, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            // 
            // tmUpdates
            // 
            this.tmUpdates.Enabled = true;
            this.tmUpdates.Tick += new System.EventHandler(this.tmUpdates_Tick);
            // 
            // btnStopService
            // 
            this.btnStopService.Location = new System.Drawing.Point(238, 108);
            this.btnStopService.Name = "btnStopService";
            this.btnStopService.Size = new System.Drawing.Size(68, 24);
            this.btnStopService.TabIndex = 2;
            this.btnStopService.Text = "S&top";
            this.btnStopService.Click += new System.EventHandler(this.btnStopService_Click);
            // 
            // tcSettings
            // 
            this.tcSettings.Controls.Add(this.tpPrinters);
            this.tcSettings.Controls.Add(this.tpUsers);
            this.tcSettings.Controls.Add(this.tpAlerts);
            this.tcSettings.Controls.Add(this.tpSecurity);
            this.tcSettings.Controls.Add(this.tpArchiving);
            this.tcSettings.Controls.Add(this.tpPassword);
            this.tcSettings.Controls.Add(this.tpSMTP);
            this.tcSettings.Controls.Add(this.tpCurrency);
            this.tcSettings.Controls.Add(this.tpStatus);
            this.tcSettings.Location = new System.Drawing.Point(11, 10);
            this.tcSettings.Name = "tcSettings";
            this.tcSettings.SelectedIndex = 0;
            this.tcSettings.Size = new System.Drawing.Size(400, 404);
            this.tcSettings.TabIndex = 0;
            // 
            // tpPrinters
            // 
            this.tpPrinters.Controls.Add(this.gbPrinters);
            this.tpPrinters.Controls.Add(this.pictureBox2);
            this.tpPrinters.Controls.Add(this.lbText1);
            this.tpPrinters.Location = new System.Drawing.Point(4, 22);
            this.tpPrinters.Name = "tpPrinters";
            this.tpPrinters.Size = new System.Drawing.Size(392, 378);
            this.tpPrinters.TabIndex = 0;
            this.tpPrinters.Text = "Printers";
            this.tpPrinters.UseVisualStyleBackColor = true;
            // 
            // gbPrinters
            // 
            this.gbPrinters.Controls.Add(this.btnPrinterContextMenu);
            this.gbPrinters.Controls.Add(this.lvPrinters);
            this.gbPrinters.Location = new System.Drawing.Point(8, 48);
            this.gbPrinters.Name = "gbPrinters";
            this.gbPrinters.Size = new System.Drawing.Size(376, 320);
            this.gbPrinters.TabIndex = 5;
            this.gbPrinters.TabStop = false;
            this.gbPrinters.Text = "Printers";
            // 
            // btnPrinterContextMenu
            // 
            this.btnPrinterContextMenu.ContextMenu = this.cmPrinters;
            this.btnPrinterContextMenu.Location = new System.Drawing.Point(260, 288);
            this.btnPrinterContextMenu.Name = "btnPrinterContextMenu";
            this.btnPrinterContextMenu.Size = new System.Drawing.Size(88, 23);
            this.btnPrinterContextMenu.TabIndex = 14;
            this.btnPrinterContextMenu.Text = "&Manage...";
            this.btnPrinterContextMenu.Click += new System.EventHandler(this.btnPrinterContextMenu_Click);
            // 
            // cmPrinters
            // 
            this.cmPrinters.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miPrinters,
            this.miPrintersTitleSeparator,
            this.miPrintersAdd,
            this.miPrintersRemove,
            this.miPrintersReset,
            this.miPrintersCostPerPage,
            this.miPrintersSeparator1,
            this.miPrintersViewAsIcons,
            this.miPrintersViewAsList});
            // 
            // miPrinters
            // 
            this.miPrinters.DefaultItem = true;
            this.miPrinters.Index = 0;
            this.miPrinters.Text = "Printers";
            // 
            // miPrintersTitleSeparator
            // 
            this.miPrintersTitleSeparator.Index = 1;
            this.miPrintersTitleSeparator.Text = "-";
            // 
            // miPrintersAdd
            // 
            this.miPrintersAdd.Index = 2;
            this.miPrintersAdd.Shortcut = System.Windows.Forms.Shortcut.Ins;
            this.miPrintersAdd.Text = "&Add...";
            this.miPrintersAdd.Click += new System.EventHandler(this.miPrintersAdd_Click);
            // 
            // miPrintersRemove
            // 
            this.miPrintersRemove.Index = 3;
            this.miPrintersRemove.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.miPrintersRemove.Text = "&Remove...";
            this.miPrintersRemove.Click += new System.EventHandler(this.miPrintersRemove_Click);
            // 
            // miPrintersReset
            // 
            this.miPrintersReset.Index = 4;
            this.miPrintersReset.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miPrintersResetSelectedPrinter,
            this.miPrintersResetAllPrinters});
            this.miPrintersReset.Text = "R&eset";
            // 
            // miPrintersResetSelectedPrinter
            // 
            this.miPrintersResetSelectedPrinter.Index = 0;
            this.miPrintersResetSelectedPrinter.Text = "&Selected Printer...";
            this.miPrintersResetSelectedPrinter.Click += new System.EventHandler(this.miPrintersResetSelectedPrinter_Click);
            // 
            // miPrintersResetAllPrinters
            // 
            this.miPrintersResetAllPrinters.Index = 1;
            this.miPrintersResetAllPrinters.Text = "&All Printers...";
            this.miPrintersResetAllPrinters.Click += new System.EventHandler(this.miPrintersResetAllPrinters_Click);
            // 
            // miPrintersCostPerPage
            // 
            this.miPrintersCostPerPage.Index = 5;
            this.miPrintersCostPerPage.Text = "&Cost per page...";
            this.miPrintersCostPerPage.Click += new System.EventHandler(this.miPrintersCostPerPage_Click);
            // 
            // miPrintersSeparator1
            // 
            this.miPrintersSeparator1.Index = 6;
            this.miPrintersSeparator1.Text = "-";
            // 
            // miPrintersViewAsIcons
            // 
            this.miPrintersViewAsIcons.Checked = true;
            this.miPrintersViewAsIcons.Index = 7;
            this.miPrintersViewAsIcons.Text = "View as &icons";
            this.miPrintersViewAsIcons.Click += new System.EventHandler(this.miPrintersViewAsIcons_Click);
            // 
            // miPrintersViewAsList
            // 
            this.miPrintersViewAsList.Index = 8;
            this.miPrintersViewAsList.Text = "View as &list";
            this.miPrintersViewAsList.Click += new System.EventHandler(this.miPrintersViewAsList_Click);
            // 
            // lvPrinters
            // 
            this.lvPrinters.ContextMenu = this.cmPrinters;
            this.lvPrinters.HideSelection = false;
            this.lvPrinters.LargeImageList = this.ImageList;
            this.lvPrinters.Location = new System.Drawing.Point(8, 20);
            this.lvPrinters.MultiSelect = false;
            this.lvPrinters.Name = "lvPrinters";
            this.lvPrinters.Size = new System.Drawing.Size(356, 260);
            this.lvPrinters.SmallImageList = this.ImageList;
            this.lvPrinters.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvPrinters.TabIndex = 0;
            this.lvPrinters.UseCompatibleStateImageBehavior = false;
            this.lvPrinters.DoubleClick += new System.EventHandler(this.lvPrinters_DoubleClick);
            this.lvPrinters.SelectedIndexChanged += new System.EventHandler(this.lvPrinters_SelectedIndexChanged);
            // 
            // ImageList
            // 
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList.Images.SetKeyName(0, "");
            this.ImageList.Images.SetKeyName(1, "");
            this.ImageList.Images.SetKeyName(2, "");
            this.ImageList.Images.SetKeyName(3, "");
            // 
            // lbText1
            // 
            this.lbText1.Location = new System.Drawing.Point(56, 4);
            this.lbText1.Name = "lbText1";
            this.lbText1.Size = new System.Drawing.Size(324, 40);
            this.lbText1.TabIndex = 3;
            this.lbText1.Text = "Add, remove or reset the the printers you want to monitor by right-clicking the a" +
                "rea. Double click a printer to set its per page cost.";
            // 
            // tpUsers
            // 
            this.tpUsers.Controls.Add(this.gbUsers);
            this.tpUsers.Controls.Add(this.pbUsers);
            this.tpUsers.Controls.Add(this.lbUsers);
            this.tpUsers.Location = new System.Drawing.Point(4, 22);
            this.tpUsers.Name = "tpUsers";
            this.tpUsers.Size = new System.Drawing.Size(392, 378);
            this.tpUsers.TabIndex = 3;
            this.tpUsers.Text = "Users";
            this.tpUsers.UseVisualStyleBackColor = true;
            // 
            // gbUsers
            // 
            this.gbUsers.Controls.Add(this.btnUserContextMenu);
            this.gbUsers.Controls.Add(this.lvUsers);
            this.gbUsers.Controls.Add(this.btnDefaultUserSettings);
            this.gbUsers.Location = new System.Drawing.Point(8, 48);
            this.gbUsers.Name = "gbUsers";
            this.gbUsers.Size = new System.Drawing.Size(376, 320);
            this.gbUsers.TabIndex = 10;
            this.gbUsers.TabStop = false;
            this.gbUsers.Text = "Users";
            // 
            // btnUserContextMenu
            // 
            this.btnUserContextMenu.ContextMenu = this.cmUsers;
            this.btnUserContextMenu.Location = new System.Drawing.Point(260, 288);
            this.btnUserContextMenu.Name = "btnUserContextMenu";
            this.btnUserContextMenu.Size = new System.Drawing.Size(88, 23);
            this.btnUserContextMenu.TabIndex = 17;
            this.btnUserContextMenu.Text = "&Manage...";
            this.btnUserContextMenu.Click += new System.EventHandler(this.btnUserContextMenu_Click);
            // 
            // cmUsers
            // 
            this.cmUsers.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miUsersTitle,
            this.miUsersTitleSeparator,
            this.miUsersAdd,
            this.miUsersDelete,
            this.miUsersReset,
            this.miUsersSeparator1,
            this.miUsersViewAsIcons,
            this.miUsersViewAsList});
            // 
            // miUsersTitle
            // 
            this.miUsersTitle.DefaultItem = true;
            this.miUsersTitle.Index = 0;
            this.miUsersTitle.Text = "Users";
            // 
            // miUsersTitleSeparator
            // 
            this.miUsersTitleSeparator.Index = 1;
            this.miUsersTitleSeparator.Text = "-";
            // 
            // miUsersAdd
            // 
            this.miUsersAdd.Index = 2;
            this.miUsersAdd.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miUsersAddSingleUser,
            this.miUsersAddMultipleUsers,
            this.miUsersActiveDirectory});
            this.miUsersAdd.Text = "&Add";
            // 
            // miUsersAddSingleUser
            // 
            this.miUsersAddSingleUser.Index = 0;
            this.miUsersAddSingleUser.Shortcut = System.Windows.Forms.Shortcut.Ins;
            this.miUsersAddSingleUser.Text = "&Single User...";
            this.miUsersAddSingleUser.Click += new System.EventHandler(this.miUsersAddSingleUser_Click);
            // 
            // miUsersAddMultipleUsers
            // 
            this.miUsersAddMultipleUsers.Index = 1;
            this.miUsersAddMultipleUsers.Shortcut = System.Windows.Forms.Shortcut.ShiftIns;
            this.miUsersAddMultipleUsers.Text = "&Multiple Users...";
            this.miUsersAddMultipleUsers.Click += new System.EventHandler(this.miUsersAddMultipleUsers_Click);
            // 
            // miUsersActiveDirectory
            // 
            this.miUsersActiveDirectory.Index = 2;
            this.miUsersActiveDirectory.Text = "&Active Directory...";
            this.miUsersActiveDirectory.Click += new System.EventHandler(this.miUsersActiveDirectory_Click);
            // 
            // miUsersDelete
            // 
            this.miUsersDelete.Index = 3;
            this.miUsersDelete.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miUsersDeleteSelectedUser,
            this.miUsersDeleteMultipleUsers});
            this.miUsersDelete.Text = "&Delete";
            // 
            // miUsersDeleteSelectedUser
            // 
            this.miUsersDeleteSelectedUser.Index = 0;
            this.miUsersDeleteSelectedUser.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.miUsersDeleteSelectedUser.Text = "&Selected User...";
            this.miUsersDeleteSelectedUser.Click += new System.EventHandler(this.miUsersDeleteSelectedUser_Click);
            // 
            // miUsersDeleteMultipleUsers
            // 
            this.miUsersDeleteMultipleUsers.Index = 1;
            this.miUsersDeleteMultipleUsers.Shortcut = System.Windows.Forms.Shortcut.ShiftDel;
            this.miUsersDeleteMultipleUsers.Text = "&Multiple Users...";
            this.miUsersDeleteMultipleUsers.Click += new System.EventHandler(this.miUsersDeleteMultipleUsers_Click);
            // 
            // miUsersReset
            // 
            this.miUsersReset.Index = 4;
            this.miUsersReset.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miUsersResetSelectedUser,
            this.miUsersResetMultipleUsers});
            this.miUsersReset.Text = "&Reset";
            // 
            // miUsersResetSelectedUser
            // 
            this.miUsersResetSelectedUser.Index = 0;
            this.miUsersResetSelectedUser.Text = "&Selected User...";
            this.miUsersResetSelectedUser.Click += new System.EventHandler(this.miUsersResetSelectedUser_Click);
            // 
            // miUsersResetMultipleUsers
            // 
            this.miUsersResetMultipleUsers.Index = 1;
            this.miUsersResetMultipleUsers.Text = "&Multiple Users...";
            this.miUsersResetMultipleUsers.Click += new System.EventHandler(this.miUsersResetMultipleUsers_Click);
            // 
            // miUsersSeparator1
            // 
            this.miUsersSeparator1.Index = 5;
            this.miUsersSeparator1.Text = "-";
            // 
            // miUsersViewAsIcons
            // 
            this.miUsersViewAsIcons.Checked = true;
            this.miUsersViewAsIcons.Index = 6;
            this.miUsersViewAsIcons.Text = "View as &icons";
            this.miUsersViewAsIcons.Click += new System.EventHandler(this.miUsersViewAsIcons_Click);
            // 
            // miUsersViewAsList
            // 
            this.miUsersViewAsList.Index = 7;
            this.miUsersViewAsList.Text = "View as &list";
            this.miUsersViewAsList.Click += new System.EventHandler(this.miUsersViewAsList_Click);
            // 
            // lvUsers
            // 
            this.lvUsers.ContextMenu = this.cmUsers;
            this.lvUsers.HideSelection = false;
            this.lvUsers.LabelEdit = true;
            this.lvUsers.LargeImageList = this.ImageList;
            this.lvUsers.Location = new System.Drawing.Point(8, 20);
            this.lvUsers.MultiSelect = false;
            this.lvUsers.Name = "lvUsers";
            this.lvUsers.Size = new System.Drawing.Size(356, 260);
            this.lvUsers.SmallImageList = this.ImageList;
            this.lvUsers.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvUsers.TabIndex = 0;
            this.lvUsers.UseCompatibleStateImageBehavior = false;
            this.lvUsers.DoubleClick += new System.EventHandler(this.lvUsers_DoubleClick);
            this.lvUsers.SelectedIndexChanged += new System.EventHandler(this.lvUsers_SelectedIndexChanged);
            this.lvUsers.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lvUsers_AfterLabelEdit);
            // 
            // btnDefaultUserSettings
            // 
            this.btnDefaultUserSettings.ContextMenu = this.cmUsers;
            this.btnDefaultUserSettings.Location = new System.Drawing.Point(164, 288);
            this.btnDefaultUserSettings.Name = "btnDefaultUserSettings";
            this.btnDefaultUserSettings.Size = new System.Drawing.Size(88, 23);
            this.btnDefaultUserSettings.TabIndex = 17;
            this.btnDefaultUserSettings.Text = "&Default...";
            this.btnDefaultUserSettings.Click += new System.EventHandler(this.btnDefaultUserSettings_Click);
            // 
            // pbUsers
            // 
            this.pbUsers.Image = ((System.Drawing.Image)(resources.GetObject("pbUsers.Image")));
            this.pbUsers.Location = new System.Drawing.Point(12, 8);
            this.pbUsers.Name = "pbUsers";
            this.pbUsers.Size = new System.Drawing.Size(32, 32);
            this.pbUsers.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbUsers.TabIndex = 9;
            this.pbUsers.TabStop = false;
            // 
            // lbUsers
            // 
            this.lbUsers.Location = new System.Drawing.Point(56, 4);
            this.lbUsers.Name = "lbUsers";
            this.lbUsers.Size = new System.Drawing.Size(324, 40);
            this.lbUsers.TabIndex = 8;
            this.lbUsers.Text = "Add, remove or reset user statistics here. Double click a user to set account lim" +
                "itations, or click the Default button to set default parameters for all future u" +
                "sers.";
            // 
            // tpAlerts
            // 
            this.tpAlerts.Controls.Add(this.gbAlerts);
            this.tpAlerts.Controls.Add(this.pictureBox12);
            this.tpAlerts.Controls.Add(this.lbAlertsHelp);
            this.tpAlerts.Location = new System.Drawing.Point(4, 22);
            this.tpAlerts.Name = "tpAlerts";
            this.tpAlerts.Padding = new System.Windows.Forms.Padding(3);
            this.tpAlerts.Size = new System.Drawing.Size(392, 378);
            this.tpAlerts.TabIndex = 7;
            this.tpAlerts.Text = "Alerts";
            this.tpAlerts.UseVisualStyleBackColor = true;
            // 
            // gbAlerts
            // 
            this.gbAlerts.Controls.Add(this.lbAlertHelp2);
            this.gbAlerts.Controls.Add(this.lbAlertHelp1);
            this.gbAlerts.Controls.Add(this.nudReportDays);
            this.gbAlerts.Controls.Add(this.pictureBox14);
            this.gbAlerts.Controls.Add(this.lbDays);
            this.gbAlerts.Controls.Add(this.lbSendReport);
            this.gbAlerts.Controls.Add(this.ckbSendUserReports);
            this.gbAlerts.Controls.Add(this.ckbSendUserNotifications);
            this.gbAlerts.Controls.Add(this.tbReportEmail);
            this.gbAlerts.Controls.Add(this.tbAlertEmail);
            this.gbAlerts.Location = new System.Drawing.Point(6, 75);
            this.gbAlerts.Name = "gbAlerts";
            this.gbAlerts.Size = new System.Drawing.Size(380, 252);
            this.gbAlerts.TabIndex = 1;
            this.gbAlerts.TabStop = false;
            this.gbAlerts.Text = "Alerts";
            // 
            // lbAlertHelp2
            // 
            this.lbAlertHelp2.Location = new System.Drawing.Point(50, 218);
            this.lbAlertHelp2.Name = "lbAlertHelp2";
            this.lbAlertHelp2.Size = new System.Drawing.Size(324, 31);
            this.lbAlertHelp2.TabIndex = 8;
            this.lbAlertHelp2.Text = "Make sure you have the correct settings in the SMTP Server tab.";
            // 
            // lbAlertHelp1
            // 
            this.lbAlertHelp1.Location = new System.Drawing.Point(50, 177);
            this.lbAlertHelp1.Name = "lbAlertHelp1";
            this.lbAlertHelp1.Size = new System.Drawing.Size(324, 53);
            this.lbAlertHelp1.TabIndex = 7;
            this.lbAlertHelp1.Text = "The report will contain the print jobs status at the time of generation. If you w" +
                "ould like to periodically clean-up the print history, see the archiving tab.";
            // 
            // nudReportDays
            // 
            this.nudReportDays.Location = new System.Drawing.Point(106, 136);
            this.nudReportDays.Name = "nudReportDays";
            this.nudReportDays.Size = new System.Drawing.Size(70, 20);
            this.nudReportDays.TabIndex = 5;
            this.nudReportDays.ValueChanged += new System.EventHandler(this.nudReportDays_ValueChanged);
            // 
            // pictureBox14
            // 
            this.pictureBox14.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox14.Image")));
            this.pictureBox14.Location = new System.Drawing.Point(6, 177);
            this.pictureBox14.Name = "pictureBox14";
            this.pictureBox14.Size = new System.Drawing.Size(32, 32);
            this.pictureBox14.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox14.TabIndex = 17;
            this.pictureBox14.TabStop = false;
            // 
            // lbDays
            // 
            this.lbDays.AutoSize = true;
            this.lbDays.Location = new System.Drawing.Point(182, 138);
            this.lbDays.Name = "lbDays";
            this.lbDays.Size = new System.Drawing.Size(32, 13);
            this.lbDays.TabIndex = 6;
            this.lbDays.Text = "days.";
            // 
            // lbSendReport
            // 
            this.lbSendReport.AutoSize = true;
            this.lbSendReport.Location = new System.Drawing.Point(9, 138);
            this.lbSendReport.Name = "lbSendReport";
            this.lbSendReport.Size = new System.Drawing.Size(91, 13);
            this.lbSendReport.TabIndex = 4;
            this.lbSendReport.Text = "Send report every";
            // 
            // ckbSendUserReports
            // 
            this.ckbSendUserReports.AutoSize = true;
            this.ckbSendUserReports.Location = new System.Drawing.Point(12, 78);
            this.ckbSendUserReports.Name = "ckbSendUserReports";
            this.ckbSendUserReports.Size = new System.Drawing.Size(261, 17);
            this.ckbSendUserReports.TabIndex = 2;
            this.ckbSendUserReports.Text = "Send HTML report to the following e-mail address:";
            this.ckbSendUserReports.UseVisualStyleBackColor = true;
            this.ckbSendUserReports.CheckedChanged += new System.EventHandler(this.ckbSendUserReports_CheckedChanged);
            // 
            // ckbSendUserNotifications
            // 
            this.ckbSendUserNotifications.AutoSize = true;
            this.ckbSendUserNotifications.Location = new System.Drawing.Point(12, 20);
            this.ckbSendUserNotifications.Name = "ckbSendUserNotifications";
            this.ckbSendUserNotifications.Size = new System.Drawing.Size(345, 17);
            this.ckbSendUserNotifications.TabIndex = 0;
            this.ckbSendUserNotifications.Text = "Send a copy of the user notifications to the following e-mail address:";
            this.ckbSendUserNotifications.UseVisualStyleBackColor = true;
            this.ckbSendUserNotifications.CheckedChanged += new System.EventHandler(this.ckbSendUserNotifications_CheckedChanged);
            // 
            // tbReportEmail
            // 
            this.tbReportEmail.Location = new System.Drawing.Point(12, 101);
            this.tbReportEmail.Name = "tbReportEmail";
            this.tbReportEmail.Size = new System.Drawing.Size(226, 20);
            this.tbReportEmail.TabIndex = 3;
            this.tbReportEmail.TextChanged += new System.EventHandler(this.tbReportEmail_TextChanged);
            // 
            // tbAlertEmail
            // 
            this.tbAlertEmail.Location = new System.Drawing.Point(12, 43);
            this.tbAlertEmail.Name = "tbAlertEmail";
            this.tbAlertEmail.Size = new System.Drawing.Size(226, 20);
            this.tbAlertEmail.TabIndex = 1;
            this.tbAlertEmail.TextChanged += new System.EventHandler(this.tbAlertEmail_TextChanged);
            // 
            // pictureBox12
            // 
            this.pictureBox12.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox12.Image")));
            this.pictureBox12.Location = new System.Drawing.Point(18, 22);
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.Size = new System.Drawing.Size(32, 32);
            this.pictureBox12.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox12.TabIndex = 15;
            this.pictureBox12.TabStop = false;
            // 
            // lbAlertsHelp
            // 
            this.lbAlertsHelp.Location = new System.Drawing.Point(62, 18);
            this.lbAlertsHelp.Name = "lbAlertsHelp";
            this.lbAlertsHelp.Size = new System.Drawing.Size(312, 54);
            this.lbAlertsHelp.TabIndex = 0;
            this.lbAlertsHelp.Text = resources.GetString("lbAlertsHelp.Text");
            // 
            // tpSecurity
            // 
            this.tpSecurity.Controls.Add(this.gbNonWinNTSecurity);
            this.tpSecurity.Controls.Add(this.lbSecurity);
            this.tpSecurity.Controls.Add(this.gbUserSecurity);
            this.tpSecurity.Controls.Add(this.pbSecurity);
            this.tpSecurity.Location = new System.Drawing.Point(4, 22);
            this.tpSecurity.Name = "tpSecurity";
            this.tpSecurity.Size = new System.Drawing.Size(392, 378);
            this.tpSecurity.TabIndex = 4;
            this.tpSecurity.Text = "Security";
            this.tpSecurity.UseVisualStyleBackColor = true;
            // 
            // gbNonWinNTSecurity
            // 
            this.gbNonWinNTSecurity.Controls.Add(this.lbHelp2);
            this.gbNonWinNTSecurity.Controls.Add(this.cbEnableNonWindowsNTAccess);
            this.gbNonWinNTSecurity.Location = new System.Drawing.Point(8, 260);
            this.gbNonWinNTSecurity.Name = "gbNonWinNTSecurity";
            this.gbNonWinNTSecurity.Size = new System.Drawing.Size(380, 108);
            this.gbNonWinNTSecurity.TabIndex = 14;
            this.gbNonWinNTSecurity.TabStop = false;
            this.gbNonWinNTSecurity.Text = "Non Windows NT Clients Security";
            // 
            // lbHelp2
            // 
            this.lbHelp2.Location = new System.Drawing.Point(8, 24);
            this.lbHelp2.Name = "lbHelp2";
            this.lbHelp2.Size = new System.Drawing.Size(348, 44);
            this.lbHelp2.TabIndex = 14;
            this.lbHelp2.Text = "Jobs submitted from operating systems other than Windows NT do not have page count" +
                " information. You may choose to allow or deny printing such jobs.";
            // 
            // cbEnableNonWindowsNTAccess
            // 
            this.cbEnableNonWindowsNTAccess.Location = new System.Drawing.Point(16, 76);
            this.cbEnableNonWindowsNTAccess.Name = "cbEnableNonWindowsNTAccess";
            this.cbEnableNonWindowsNTAccess.Size = new System.Drawing.Size(284, 20);
            this.cbEnableNonWindowsNTAccess.TabIndex = 0;
            this.cbEnableNonWindowsNTAccess.Text = "Allow jobs submitted from non Windows NT clients";
            // 
            // lbSecurity
            // 
            this.lbSecurity.Location = new System.Drawing.Point(52, 12);
            this.lbSecurity.Name = "lbSecurity";
            this.lbSecurity.Size = new System.Drawing.Size(324, 32);
            this.lbSecurity.TabIndex = 13;
            this.lbSecurity.Text = "Select the apropriate security behavior for unknown users and non Windows NT clie" +
                "nts.";
            // 
            // gbUserSecurity
            // 
            this.gbUserSecurity.Controls.Add(this.lbHelp1);
            this.gbUserSecurity.Controls.Add(this.cbEnableUnknownUserAccess);
            this.gbUserSecurity.Controls.Add(this.cbUnknownUserSendAlert);
            this.gbUserSecurity.Controls.Add(this.tbUnknownUserText);
            this.gbUserSecurity.Location = new System.Drawing.Point(8, 48);
            this.gbUserSecurity.Name = "gbUserSecurity";
            this.gbUserSecurity.Size = new System.Drawing.Size(380, 208);
            this.gbUserSecurity.TabIndex = 12;
            this.gbUserSecurity.TabStop = false;
            this.gbUserSecurity.Text = "User Security";
            // 
            // lbHelp1
            // 
            this.lbHelp1.Location = new System.Drawing.Point(8, 24);
            this.lbHelp1.Name = "lbHelp1";
            this.lbHelp1.Size = new System.Drawing.Size(364, 52);
            this.lbHelp1.TabIndex = 14;
            this.lbHelp1.Text = resources.GetString("lbHelp1.Text");
            // 
            // cbEnableUnknownUserAccess
            // 
            this.cbEnableUnknownUserAccess.Location = new System.Drawing.Point(16, 80);
            this.cbEnableUnknownUserAccess.Name = "cbEnableUnknownUserAccess";
            this.cbEnableUnknownUserAccess.Size = new System.Drawing.Size(236, 20);
            this.cbEnableUnknownUserAccess.TabIndex = 0;
            this.cbEnableUnknownUserAccess.Text = "Allow jobs submitted by unknown users.";
            // 
            // cbUnknownUserSendAlert
            // 
            this.cbUnknownUserSendAlert.Location = new System.Drawing.Point(16, 120);
            this.cbUnknownUserSendAlert.Name = "cbUnknownUserSendAlert";
            this.cbUnknownUserSendAlert.Size = new System.Drawing.Size(344, 20);
            this.cbUnknownUserSendAlert.TabIndex = 1;
            this.cbUnknownUserSendAlert.Text = "Send this alert to unknown users, each time a job is submitted";
            this.cbUnknownUserSendAlert.CheckedChanged += new System.EventHandler(this.cbUnknownUserSendAlert_CheckedChanged);
            // 
            // tbUnknownUserText
            // 
            this.tbUnknownUserText.Location = new System.Drawing.Point(12, 144);
            this.tbUnknownUserText.Multiline = true;
            this.tbUnknownUserText.Name = "tbUnknownUserText";
            this.tbUnknownUserText.Size = new System.Drawing.Size(356, 52);
            this.tbUnknownUserText.TabIndex = 2;
            // 
            // pbSecurity
            // 
            this.pbSecurity.Image = ((System.Drawing.Image)(resources.GetObject("pbSecurity.Image")));
            this.pbSecurity.Location = new System.Drawing.Point(12, 8);
            this.pbSecurity.Name = "pbSecurity";
            this.pbSecurity.Size = new System.Drawing.Size(32, 32);
            this.pbSecurity.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbSecurity.TabIndex = 10;
            this.pbSecurity.TabStop = false;
            // 
            // tpArchiving
            // 
            this.tpArchiving.Controls.Add(this.gbArchivingOptions);
            this.tpArchiving.Controls.Add(this.pictureBox4);
            this.tpArchiving.Controls.Add(this.lbArchiving);
            this.tpArchiving.Location = new System.Drawing.Point(4, 22);
            this.tpArchiving.Name = "tpArchiving";
            this.tpArchiving.Size = new System.Drawing.Size(392, 378);
            this.tpArchiving.TabIndex = 2;
            this.tpArchiving.Text = "Archiving";
            this.tpArchiving.UseVisualStyleBackColor = true;
            // 
            // gbArchivingOptions
            // 
            this.gbArchivingOptions.Controls.Add(this.rbWeeklyArchiving);
            this.gbArchivingOptions.Controls.Add(this.cbExportArchivedLogs);
            this.gbArchivingOptions.Controls.Add(this.lbArchivingHelp);
            this.gbArchivingOptions.Controls.Add(this.rbNoArchiving);
            this.gbArchivingOptions.Controls.Add(this.rbDailyArchiving);
            this.gbArchivingOptions.Controls.Add(this.rbMonthlyArchiving);
            this.gbArchivingOptions.Controls.Add(this.rbYearlyArchiving);
            this.gbArchivingOptions.Controls.Add(this.pictureBox5);
            this.gbArchivingOptions.Location = new System.Drawing.Point(8, 88);
            this.gbArchivingOptions.Name = "gbArchivingOptions";
            this.gbArchivingOptions.Size = new System.Drawing.Size(376, 280);
            this.gbArchivingOptions.TabIndex = 7;
            this.gbArchivingOptions.TabStop = false;
            this.gbArchivingOptions.Text = "Archiving Options";
            // 
            // rbWeeklyArchiving
            // 
            this.rbWeeklyArchiving.Location = new System.Drawing.Point(20, 64);
            this.rbWeeklyArchiving.Name = "rbWeeklyArchiving";
            this.rbWeeklyArchiving.Size = new System.Drawing.Size(116, 20);
            this.rbWeeklyArchiving.TabIndex = 2;
            this.rbWeeklyArchiving.Text = "Weekly";
            this.rbWeeklyArchiving.CheckedChanged += new System.EventHandler(this.rbWeeklyArchiving_CheckedChanged);
            // 
            // cbExportArchivedLogs
            // 
            this.cbExportArchivedLogs.Location = new System.Drawing.Point(148, 20);
            this.cbExportArchivedLogs.Name = "cbExportArchivedLogs";
            this.cbExportArchivedLogs.Size = new System.Drawing.Size(212, 32);
            this.cbExportArchivedLogs.TabIndex = 5;
            this.cbExportArchivedLogs.Text = "Automatically export archived log as XML data to Archives folder.";
            this.cbExportArchivedLogs.CheckedChanged += new System.EventHandler(this.cbExportArchivedLogs_CheckedChanged);
            // 
            // lbArchivingHelp
            // 
            this.lbArchivingHelp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbArchivingHelp.Location = new System.Drawing.Point(56, 148);
            this.lbArchivingHelp.Name = "lbArchivingHelp";
            this.lbArchivingHelp.Size = new System.Drawing.Size(304, 80);
            this.lbArchivingHelp.TabIndex = 7;
            // 
            // rbNoArchiving
            // 
            this.rbNoArchiving.Checked = true;
            this.rbNoArchiving.Location = new System.Drawing.Point(20, 24);
            this.rbNoArchiving.Name = "rbNoArchiving";
            this.rbNoArchiving.Size = new System.Drawing.Size(104, 20);
            this.rbNoArchiving.TabIndex = 0;
            this.rbNoArchiving.TabStop = true;
            this.rbNoArchiving.Text = "None";
            this.rbNoArchiving.CheckedChanged += new System.EventHandler(this.rbNoArchiving_CheckedChanged);
            // 
            // rbDailyArchiving
            // 
            this.rbDailyArchiving.Location = new System.Drawing.Point(20, 44);
            this.rbDailyArchiving.Name = "rbDailyArchiving";
            this.rbDailyArchiving.Size = new System.Drawing.Size(104, 20);
            this.rbDailyArchiving.TabIndex = 1;
            this.rbDailyArchiving.Text = "Daily";
            this.rbDailyArchiving.CheckedChanged += new System.EventHandler(this.rbDailyArchiving_CheckedChanged);
            // 
            // rbMonthlyArchiving
            // 
            this.rbMonthlyArchiving.Location = new System.Drawing.Point(20, 84);
            this.rbMonthlyArchiving.Name = "rbMonthlyArchiving";
            this.rbMonthlyArchiving.Size = new System.Drawing.Size(116, 20);
            this.rbMonthlyArchiving.TabIndex = 3;
            this.rbMonthlyArchiving.Text = "Monthly";
            this.rbMonthlyArchiving.CheckedChanged += new System.EventHandler(this.rbMonthlyArchiving_CheckedChanged);
            // 
            // rbYearlyArchiving
            // 
            this.rbYearlyArchiving.Location = new System.Drawing.Point(20, 104);
            this.rbYearlyArchiving.Name = "rbYearlyArchiving";
            this.rbYearlyArchiving.Size = new System.Drawing.Size(104, 20);
            this.rbYearlyArchiving.TabIndex = 4;
            this.rbYearlyArchiving.Text = "Yearly";
            this.rbYearlyArchiving.CheckedChanged += new System.EventHandler(this.rbYearlyArchiving_CheckedChanged);
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new System.Drawing.Point(12, 148);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(32, 32);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox5.TabIndex = 6;
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(32, 28);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(32, 32);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 6;
            this.pictureBox4.TabStop = false;
            // 
            // lbArchiving
            // 
            this.lbArchiving.Location = new System.Drawing.Point(92, 20);
            this.lbArchiving.Name = "lbArchiving";
            this.lbArchiving.Size = new System.Drawing.Size(264, 52);
            this.lbArchiving.TabIndex = 5;
            this.lbArchiving.Text = "Printer Peer may automatically archive old data on a daily, weekly, monthly or ev" +
                "en yearly basis. Archived logs may be viewed, exported or deleted. Please select " +
                "the desired mode:";
            // 
            // tpPassword
            // 
            this.tpPassword.Controls.Add(this.gbPassword);
            this.tpPassword.Controls.Add(this.pictureBox11);
            this.tpPassword.Controls.Add(this.lbPasswordHelp);
            this.tpPassword.Location = new System.Drawing.Point(4, 22);
            this.tpPassword.Name = "tpPassword";
            this.tpPassword.Padding = new System.Windows.Forms.Padding(3);
            this.tpPassword.Size = new System.Drawing.Size(392, 378);
            this.tpPassword.TabIndex = 6;
            this.tpPassword.Text = "Password";
            this.tpPassword.UseVisualStyleBackColor = true;
            // 
            // gbPassword
            // 
            this.gbPassword.Controls.Add(this.tbPassword2);
            this.gbPassword.Controls.Add(this.lbPassword2);
            this.gbPassword.Controls.Add(this.btnSetPassword);
            this.gbPassword.Controls.Add(this.tbPassword);
            this.gbPassword.Controls.Add(this.lbPassword);
            this.gbPassword.Controls.Add(this.tbOldPassword);
            this.gbPassword.Controls.Add(this.lbOldPassword);
            this.gbPassword.Location = new System.Drawing.Point(6, 69);
            this.gbPassword.Name = "gbPassword";
            this.gbPassword.Size = new System.Drawing.Size(380, 168);
            this.gbPassword.TabIndex = 1;
            this.gbPassword.TabStop = false;
            this.gbPassword.Text = "Access Password";
            // 
            // tbPassword2
            // 
            this.tbPassword2.Location = new System.Drawing.Point(150, 82);
            this.tbPassword2.Name = "tbPassword2";
            this.tbPassword2.PasswordChar = '*';
            this.tbPassword2.ShortcutsEnabled = false;
            this.tbPassword2.Size = new System.Drawing.Size(188, 20);
            this.tbPassword2.TabIndex = 5;
            // 
            // lbPassword2
            // 
            this.lbPassword2.Location = new System.Drawing.Point(20, 85);
            this.lbPassword2.Name = "lbPassword2";
            this.lbPassword2.Size = new System.Drawing.Size(126, 16);
            this.lbPassword2.TabIndex = 4;
            this.lbPassword2.Text = "Retype new password";
            // 
            // btnSetPassword
            // 
            this.btnSetPassword.Location = new System.Drawing.Point(127, 125);
            this.btnSetPassword.Name = "btnSetPassword";
            this.btnSetPassword.Size = new System.Drawing.Size(126, 23);
            this.btnSetPassword.TabIndex = 6;
            this.btnSetPassword.Text = "&Set Password";
            this.btnSetPassword.UseVisualStyleBackColor = true;
            this.btnSetPassword.Click += new System.EventHandler(this.btnSetPassword_Click);
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(150, 56);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.ShortcutsEnabled = false;
            this.tbPassword.Size = new System.Drawing.Size(188, 20);
            this.tbPassword.TabIndex = 3;
            // 
            // lbPassword
            // 
            this.lbPassword.Location = new System.Drawing.Point(20, 59);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(87, 16);
            this.lbPassword.TabIndex = 2;
            this.lbPassword.Text = "New password";
            // 
            // tbOldPassword
            // 
            this.tbOldPassword.Location = new System.Drawing.Point(150, 30);
            this.tbOldPassword.Name = "tbOldPassword";
            this.tbOldPassword.PasswordChar = '*';
            this.tbOldPassword.ShortcutsEnabled = false;
            this.tbOldPassword.Size = new System.Drawing.Size(188, 20);
            this.tbOldPassword.TabIndex = 1;
            // 
            // lbOldPassword
            // 
            this.lbOldPassword.Location = new System.Drawing.Point(20, 32);
            this.lbOldPassword.Name = "lbOldPassword";
            this.lbOldPassword.Size = new System.Drawing.Size(78, 18);
            this.lbOldPassword.TabIndex = 0;
            this.lbOldPassword.Text = "Old password";
            // 
            // pictureBox11
            // 
            this.pictureBox11.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox11.Image")));
            this.pictureBox11.Location = new System.Drawing.Point(18, 22);
            this.pictureBox11.Name = "pictureBox11";
            this.pictureBox11.Size = new System.Drawing.Size(32, 32);
            this.pictureBox11.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox11.TabIndex = 12;
            this.pictureBox11.TabStop = false;
            // 
            // lbPasswordHelp
            // 
            this.lbPasswordHelp.Location = new System.Drawing.Point(62, 18);
            this.lbPasswordHelp.Name = "lbPasswordHelp";
            this.lbPasswordHelp.Size = new System.Drawing.Size(312, 48);
            this.lbPasswordHelp.TabIndex = 0;
            this.lbPasswordHelp.Text = "The access to Printer Peer can be restricted with a password. Upon start-up, the " +
                "program will ask for the password you specify below, limiting the access to those" +
                " who know it.";
            // 
            // tpSMTP
            // 
            this.tpSMTP.Controls.Add(this.gbSMTPServer);
            this.tpSMTP.Controls.Add(this.pictureBox15);
            this.tpSMTP.Controls.Add(this.label6);
            this.tpSMTP.Location = new System.Drawing.Point(4, 22);
            this.tpSMTP.Name = "tpSMTP";
            this.tpSMTP.Padding = new System.Windows.Forms.Padding(3);
            this.tpSMTP.Size = new System.Drawing.Size(392, 378);
            this.tpSMTP.TabIndex = 8;
            this.tpSMTP.Text = "SMTP Server";
            this.tpSMTP.UseVisualStyleBackColor = true;
            // 
            // gbSMTPServer
            // 
            this.gbSMTPServer.Controls.Add(this.tbSMTPPort);
            this.gbSMTPServer.Controls.Add(this.label1);
            this.gbSMTPServer.Controls.Add(this.ckbUseSSL);
            this.gbSMTPServer.Controls.Add(this.tbSMTPPassword);
            this.gbSMTPServer.Controls.Add(this.label3);
            this.gbSMTPServer.Controls.Add(this.tbSMTPUserName);
            this.gbSMTPServer.Controls.Add(this.label4);
            this.gbSMTPServer.Controls.Add(this.tbSMTPServer);
            this.gbSMTPServer.Controls.Add(this.label5);
            this.gbSMTPServer.Location = new System.Drawing.Point(6, 72);
            this.gbSMTPServer.Name = "gbSMTPServer";
            this.gbSMTPServer.Size = new System.Drawing.Size(380, 179);
            this.gbSMTPServer.TabIndex = 1;
            this.gbSMTPServer.TabStop = false;
            this.gbSMTPServer.Text = "SMTP Server Configuration";
            // 
            // tbSMTPPort
            // 
            this.tbSMTPPort.Location = new System.Drawing.Point(116, 105);
            this.tbSMTPPort.Name = "tbSMTPPort";
            this.tbSMTPPort.Size = new System.Drawing.Size(45, 20);
            this.tbSMTPPort.TabIndex = 7;
            this.tbSMTPPort.TextChanged += new System.EventHandler(this.tbSMTPPort_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 108);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "SMTP Port";
            // 
            // ckbUseSSL
            // 
            this.ckbUseSSL.AutoSize = true;
            this.ckbUseSSL.Location = new System.Drawing.Point(116, 132);
            this.ckbUseSSL.Name = "ckbUseSSL";
            this.ckbUseSSL.Size = new System.Drawing.Size(180, 17);
            this.ckbUseSSL.TabIndex = 8;
            this.ckbUseSSL.Text = "Use encrypted connection (SSL)";
            this.ckbUseSSL.UseVisualStyleBackColor = true;
            this.ckbUseSSL.CheckedChanged += new System.EventHandler(this.ckbUseSSL_CheckedChanged);
            // 
            // tbSMTPPassword
            // 
            this.tbSMTPPassword.Location = new System.Drawing.Point(116, 78);
            this.tbSMTPPassword.Name = "tbSMTPPassword";
            this.tbSMTPPassword.PasswordChar = '*';
            this.tbSMTPPassword.Size = new System.Drawing.Size(244, 20);
            this.tbSMTPPassword.TabIndex = 5;
            this.tbSMTPPassword.TextChanged += new System.EventHandler(this.tbSMTPPassword_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Password";
            // 
            // tbSMTPUserName
            // 
            this.tbSMTPUserName.Location = new System.Drawing.Point(116, 52);
            this.tbSMTPUserName.Name = "tbSMTPUserName";
            this.tbSMTPUserName.Size = new System.Drawing.Size(244, 20);
            this.tbSMTPUserName.TabIndex = 3;
            this.tbSMTPUserName.TextChanged += new System.EventHandler(this.tbSMTPUserName_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "User Name";
            // 
            // tbSMTPServer
            // 
            this.tbSMTPServer.Location = new System.Drawing.Point(116, 26);
            this.tbSMTPServer.Name = "tbSMTPServer";
            this.tbSMTPServer.Size = new System.Drawing.Size(244, 20);
            this.tbSMTPServer.TabIndex = 1;
            this.tbSMTPServer.TextChanged += new System.EventHandler(this.tbSMTPServer_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "SMTP Server";
            // 
            // pictureBox15
            // 
            this.pictureBox15.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox15.Image")));
            this.pictureBox15.Location = new System.Drawing.Point(21, 17);
            this.pictureBox15.Name = "pictureBox15";
            this.pictureBox15.Size = new System.Drawing.Size(32, 32);
            this.pictureBox15.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox15.TabIndex = 18;
            this.pictureBox15.TabStop = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(65, 13);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(312, 36);
            this.label6.TabIndex = 0;
            this.label6.Text = "The SMTP server specified here is used to send e-mail notifications and reports.";
            // 
            // tpCurrency
            // 
            this.tpCurrency.Controls.Add(this.pictureBox6);
            this.tpCurrency.Controls.Add(this.tbCustomCurrency);
            this.tpCurrency.Controls.Add(this.rbUSD);
            this.tpCurrency.Controls.Add(this.lbCurrencyHelp);
            this.tpCurrency.Controls.Add(this.pictureBox7);
            this.tpCurrency.Controls.Add(this.pictureBox8);
            this.tpCurrency.Controls.Add(this.pictureBox9);
            this.tpCurrency.Controls.Add(this.pictureBox10);
            this.tpCurrency.Controls.Add(this.rbEUR);
            this.tpCurrency.Controls.Add(this.rbGBP);
            this.tpCurrency.Controls.Add(this.rbJPY);
            this.tpCurrency.Controls.Add(this.rbCustomCurrency);
            this.tpCurrency.Controls.Add(this.lbCustomCurrencyHelp);
            this.tpCurrency.Location = new System.Drawing.Point(4, 22);
            this.tpCurrency.Name = "tpCurrency";
            this.tpCurrency.Size = new System.Drawing.Size(392, 378);
            this.tpCurrency.TabIndex = 5;
            this.tpCurrency.Text = "Currency";
            this.tpCurrency.UseVisualStyleBackColor = true;
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
            this.pictureBox6.Location = new System.Drawing.Point(20, 24);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(32, 32);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox6.TabIndex = 10;
            this.pictureBox6.TabStop = false;
            // 
            // tbCustomCurrency
            // 
            this.tbCustomCurrency.Location = new System.Drawing.Point(184, 240);
            this.tbCustomCurrency.MaxLength = 3;
            this.tbCustomCurrency.Name = "tbCustomCurrency";
            this.tbCustomCurrency.Size = new System.Drawing.Size(80, 20);
            this.tbCustomCurrency.TabIndex = 4;
            this.tbCustomCurrency.WordWrap = false;
            this.tbCustomCurrency.TextChanged += new System.EventHandler(this.tbCustomCurrency_TextChanged);
            // 
            // rbUSD
            // 
            this.rbUSD.Checked = true;
            this.rbUSD.Location = new System.Drawing.Point(156, 100);
            this.rbUSD.Name = "rbUSD";
            this.rbUSD.Size = new System.Drawing.Size(24, 20);
            this.rbUSD.TabIndex = 0;
            this.rbUSD.TabStop = true;
            this.rbUSD.CheckedChanged += new System.EventHandler(this.rbUSD_CheckedChanged);
            // 
            // lbCurrencyHelp
            // 
            this.lbCurrencyHelp.Location = new System.Drawing.Point(64, 20);
            this.lbCurrencyHelp.Name = "lbCurrencyHelp";
            this.lbCurrencyHelp.Size = new System.Drawing.Size(312, 48);
            this.lbCurrencyHelp.TabIndex = 7;
            this.lbCurrencyHelp.Text = "Select the desired currency to display throughout the system. You may choose betw" +
                "een USD, EUR, GBP, JPY or you may choose a custom currency.";
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox7.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox7.Image")));
            this.pictureBox7.Location = new System.Drawing.Point(96, 88);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(26, 46);
            this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox7.TabIndex = 8;
            this.pictureBox7.TabStop = false;
            // 
            // pictureBox8
            // 
            this.pictureBox8.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox8.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox8.Image")));
            this.pictureBox8.Location = new System.Drawing.Point(96, 140);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(26, 46);
            this.pictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox8.TabIndex = 8;
            this.pictureBox8.TabStop = false;
            // 
            // pictureBox9
            // 
            this.pictureBox9.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox9.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox9.Image")));
            this.pictureBox9.Location = new System.Drawing.Point(212, 88);
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.Size = new System.Drawing.Size(26, 46);
            this.pictureBox9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox9.TabIndex = 8;
            this.pictureBox9.TabStop = false;
            // 
            // pictureBox10
            // 
            this.pictureBox10.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox10.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox10.Image")));
            this.pictureBox10.Location = new System.Drawing.Point(212, 140);
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.Size = new System.Drawing.Size(26, 46);
            this.pictureBox10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox10.TabIndex = 8;
            this.pictureBox10.TabStop = false;
            // 
            // rbEUR
            // 
            this.rbEUR.Location = new System.Drawing.Point(156, 152);
            this.rbEUR.Name = "rbEUR";
            this.rbEUR.Size = new System.Drawing.Size(24, 20);
            this.rbEUR.TabIndex = 2;
            this.rbEUR.CheckedChanged += new System.EventHandler(this.rbEUR_CheckedChanged);
            // 
            // rbGBP
            // 
            this.rbGBP.Location = new System.Drawing.Point(272, 100);
            this.rbGBP.Name = "rbGBP";
            this.rbGBP.Size = new System.Drawing.Size(24, 20);
            this.rbGBP.TabIndex = 1;
            this.rbGBP.CheckedChanged += new System.EventHandler(this.rbGBP_CheckedChanged);
            // 
            // rbJPY
            // 
            this.rbJPY.Location = new System.Drawing.Point(272, 152);
            this.rbJPY.Name = "rbJPY";
            this.rbJPY.Size = new System.Drawing.Size(24, 20);
            this.rbJPY.TabIndex = 3;
            this.rbJPY.CheckedChanged += new System.EventHandler(this.rbJPY_CheckedChanged);
            // 
            // rbCustomCurrency
            // 
            this.rbCustomCurrency.Location = new System.Drawing.Point(272, 240);
            this.rbCustomCurrency.Name = "rbCustomCurrency";
            this.rbCustomCurrency.Size = new System.Drawing.Size(24, 20);
            this.rbCustomCurrency.TabIndex = 5;
            this.rbCustomCurrency.CheckedChanged += new System.EventHandler(this.rbCustomCurrency_CheckedChanged);
            // 
            // lbCustomCurrencyHelp
            // 
            this.lbCustomCurrencyHelp.Location = new System.Drawing.Point(28, 200);
            this.lbCustomCurrencyHelp.Name = "lbCustomCurrencyHelp";
            this.lbCustomCurrencyHelp.Size = new System.Drawing.Size(340, 32);
            this.lbCustomCurrencyHelp.TabIndex = 7;
            this.lbCustomCurrencyHelp.Text = "If none of the predefined currencies are fit, define your own three-letter currency" +
                " (such as ROL, CAD, etc.)";
            // 
            // tpStatus
            // 
            this.tpStatus.Controls.Add(this.lbText4);
            this.tpStatus.Controls.Add(this.lbText3);
            this.tpStatus.Controls.Add(this.pictureBox3);
            this.tpStatus.Controls.Add(this.lbText2);
            this.tpStatus.Controls.Add(this.lbServiceStatus);
            this.tpStatus.Controls.Add(this.btnStopService);
            this.tpStatus.Controls.Add(this.btnStartService);
            this.tpStatus.Controls.Add(this.pictureBox1);
            this.tpStatus.Controls.Add(this.btnRestartService);
            this.tpStatus.Location = new System.Drawing.Point(4, 22);
            this.tpStatus.Name = "tpStatus";
            this.tpStatus.Size = new System.Drawing.Size(392, 378);
            this.tpStatus.TabIndex = 1;
            this.tpStatus.Text = "Service Status";
            this.tpStatus.UseVisualStyleBackColor = true;
            this.tpStatus.Enter += new System.EventHandler(this.tpStatus_Enter);
            // 
            // lbText4
            // 
            this.lbText4.Location = new System.Drawing.Point(34, 148);
            this.lbText4.Name = "lbText4";
            this.lbText4.Size = new System.Drawing.Size(324, 56);
            this.lbText4.TabIndex = 7;
            this.lbText4.Text = resources.GetString("lbText4.Text");
            // 
            // lbText3
            // 
            this.lbText3.Location = new System.Drawing.Point(56, 328);
            this.lbText3.Name = "lbText3";
            this.lbText3.Size = new System.Drawing.Size(324, 36);
            this.lbText3.TabIndex = 6;
            this.lbText3.Text = "If you would like to manually install or remove the service, use the ServiceInsta" +
                "ller utility in the product home directory.";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(12, 328);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(32, 32);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 5;
            this.pictureBox3.TabStop = false;
            // 
            // lbText2
            // 
            this.lbText2.Location = new System.Drawing.Point(56, 16);
            this.lbText2.Name = "lbText2";
            this.lbText2.Size = new System.Drawing.Size(324, 44);
            this.lbText2.TabIndex = 4;
            this.lbText2.Text = "The service gathers information about the jobs pertaining to the monitored printe" +
                "rs. Unless you have a reason to stop it, the service should always be in running" +
                " state.";
            // 
            // btnRestartService
            // 
            this.btnRestartService.Location = new System.Drawing.Point(162, 108);
            this.btnRestartService.Name = "btnRestartService";
            this.btnRestartService.Size = new System.Drawing.Size(68, 24);
            this.btnRestartService.TabIndex = 1;
            this.btnRestartService.Text = "&Restart";
            this.btnRestartService.Click += new System.EventHandler(this.btnRestartService_Click);
            // 
            // frmSettings
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(422, 451);
            this.Controls.Add(this.tcSettings);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Closed += new System.EventHandler(this.frmSettings_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmSettings_Closing);
            this.Load += new System.EventHandler(this.frmSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tcSettings.ResumeLayout(false);
            this.tpPrinters.ResumeLayout(false);
            this.tpPrinters.PerformLayout();
            this.gbPrinters.ResumeLayout(false);
            this.tpUsers.ResumeLayout(false);
            this.tpUsers.PerformLayout();
            this.gbUsers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbUsers)).EndInit();
            this.tpAlerts.ResumeLayout(false);
            this.gbAlerts.ResumeLayout(false);
            this.gbAlerts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudReportDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
            this.tpSecurity.ResumeLayout(false);
            this.tpSecurity.PerformLayout();
            this.gbNonWinNTSecurity.ResumeLayout(false);
            this.gbUserSecurity.ResumeLayout(false);
            this.gbUserSecurity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSecurity)).EndInit();
            this.tpArchiving.ResumeLayout(false);
            this.tpArchiving.PerformLayout();
            this.gbArchivingOptions.ResumeLayout(false);
            this.gbArchivingOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.tpPassword.ResumeLayout(false);
            this.gbPassword.ResumeLayout(false);
            this.gbPassword.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
            this.tpSMTP.ResumeLayout(false);
            this.gbSMTPServer.ResumeLayout(false);
            this.gbSMTPServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox15)).EndInit();
            this.tpCurrency.ResumeLayout(false);
            this.tpCurrency.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
            this.tpStatus.ResumeLayout(false);
            this.tpStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Runs in this order: read the file, create the service controller, fill the pages, sync
        /// the dependent enabled states, then clear bDirty and bCurrencyChanged. The clearing must
        /// come after the fills, because setting Checked and Text raises the currency, archiving
        /// and alert handlers, which set both flags and can write into Sett.
        /// </summary>
        private void frmSettings_Load(object sender, System.EventArgs e)
        {
            // A failed load is ignored, so the form opens on whatever Settings already holds
            // instead of failing.
            try
            {
                Settings.LoadFromFile();
            }
            catch
            {
            }
            // Constructing the controller does not check that the service exists;
            // UpdateServiceStatus checks that on every tick.
            sc = new ServiceController("Printer Peer Service");
            PopulatePrinters();
            PopulateArchiving();
            PopulateUsers();
            PopulateSecurity();
            PopulateCurrency();
            PopulateSMTP();
            PopulateAlerts();
            

            // These derive enabled states from the filled controls: the export check box from the
            // archiving choice, and the alert text box from its check box.
            UpdateArchivingHelp();
            UpdateSecurity();
            bDirty = false;
            bCurrencyChanged = false;

            // The restriction only disables controls. The alert and SMTP controls are still copied
            // into Sett on close, with the values they were filled with, and saved.
            if (ProVersion == false)
            {
                foreach (Control c in tpArchiving.Controls)
                {
                    c.Enabled = false;
                }
                foreach (Control c in tpAlerts.Controls)
                {
                    c.Enabled = false;
                }
                foreach (Control c in tpPassword.Controls)
                {
                    c.Enabled = false;
                }
                foreach (Control c in tpSMTP.Controls)
                {
                    c.Enabled = false;
                }

                miUsersActiveDirectory.Enabled = false;
            }
            // Removes pages to match TabToShow. tabNone keeps security, archiving, password, SMTP,
            // currency and status, while tabPrinters, tabUsers and tabAlerts each keep only their
            // own page. A value not listed here keeps all nine.
            switch (TabToShow)
            {
                case SettingsTab.tabNone:
                    tcSettings.TabPages.Remove(tpAlerts);
                    tcSettings.TabPages.Remove(tpPrinters);
                    tcSettings.TabPages.Remove(tpUsers);
                    break;
                case SettingsTab.tabPrinters:
                    tcSettings.TabPages.Remove(tpAlerts);
                    tcSettings.TabPages.Remove(tpArchiving);
                    tcSettings.TabPages.Remove(tpCurrency);
                    tcSettings.TabPages.Remove(tpPassword);
                    tcSettings.TabPages.Remove(tpSecurity);
                    tcSettings.TabPages.Remove(tpSMTP);
                    tcSettings.TabPages.Remove(tpStatus);
                    tcSettings.TabPages.Remove(tpUsers);
                    break;
                case SettingsTab.tabUsers:
                    tcSettings.TabPages.Remove(tpAlerts);
                    tcSettings.TabPages.Remove(tpArchiving);
                    tcSettings.TabPages.Remove(tpCurrency);
                    tcSettings.TabPages.Remove(tpPassword);
                    tcSettings.TabPages.Remove(tpPrinters);
                    tcSettings.TabPages.Remove(tpSecurity);
                    tcSettings.TabPages.Remove(tpSMTP);
                    tcSettings.TabPages.Remove(tpStatus);
                    break;
                case SettingsTab.tabAlerts:
                    tcSettings.TabPages.Remove(tpArchiving);
                    tcSettings.TabPages.Remove(tpCurrency);
                    tcSettings.TabPages.Remove(tpPassword);
                    tcSettings.TabPages.Remove(tpPrinters);
                    tcSettings.TabPages.Remove(tpSecurity);
                    tcSettings.TabPages.Remove(tpSMTP);
                    tcSettings.TabPages.Remove(tpStatus);
                    tcSettings.TabPages.Remove(tpUsers);
                    break;
            }
            // Selecting again shows the first page left; Mono leaves it hidden when it takes the
            // place of the selected page removed above.
            tcSettings.SelectedIndex = -1;
            tcSettings.SelectedIndex = 0;
           
        }

        /// <summary>
        /// Maps the stored currency code to its radio button. Any code other than the four fixed
        /// ones, including an empty one, selects the custom button and puts the code in the text
        /// box.
        /// </summary>
        private void PopulateCurrency()
        {
            string Currency = Settings.Sett.GlobalCurrency;
            switch (Currency)
            {
                case "USD":
                    rbUSD.Checked = true;
                    tbCustomCurrency.Enabled = false;
                    break;
                case "EUR":
                    rbEUR.Checked = true;
                    tbCustomCurrency.Enabled = false;
                    break;
                case "GBP":
                    rbGBP.Checked = true;
                    tbCustomCurrency.Enabled = false;
                    break;
                case "JPY":
                    rbJPY.Checked = true;
                    tbCustomCurrency.Enabled = false;
                    break;
                // Example with a stored CAD: checking rbCustomCurrency runs its handler, which
                // briefly sets GlobalCurrency to the text box's current, empty content. Setting
                // the text to CAD then runs tbCustomCurrency_TextChanged, which writes CAD back,
                // so the setting ends as stored.
                default:
                    rbCustomCurrency.Checked = true;
                    tbCustomCurrency.Text = Currency;
                    tbCustomCurrency.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Populates all smtp related fields
        /// </summary>
        private void PopulateSMTP()
        {
            // Copies the SMTP fields from Sett into the controls. Each changed value raises a
            // handler that sets bDirty, which frmSettings_Load clears afterwards.
            tbSMTPPassword.Text = Settings.Sett.SMTPPassword;
            tbSMTPServer.Text = Settings.Sett.SMTPServer;
            tbSMTPUserName.Text = Settings.Sett.SMTPUserName;
            ckbUseSSL.Checked = Settings.Sett.SMTPUseSSL;
            tbSMTPPort.Text = Settings.Sett.SMTPPort.ToString();
        }
        /// <summary>
        /// Reverse of PopulateSMTP, run from frmSettings_Closed just before the save.
        /// </summary>
        private void RefreshSMTP()
        {
            Settings.Sett.SMTPPassword = tbSMTPPassword.Text;
            Settings.Sett.SMTPServer = tbSMTPServer.Text;
            Settings.Sett.SMTPUserName = tbSMTPUserName.Text;
            Settings.Sett.SMTPUseSSL = ckbUseSSL.Checked;

            try
            {
                // A port that does not parse as an Int32 falls back to 25. For example, 587 is
                // kept, while an empty box, letters or a number past Int32.MaxValue make
                // Convert.ToInt32 throw and give 25.
                Settings.Sett.SMTPPort = Convert.ToInt32(tbSMTPPort.Text);
            }
            catch
            {
                Settings.Sett.SMTPPort = 25;
            }
        }
        /// <summary>
        /// Fills the alert page from Sett, enabling each address box, and the day count, only when
        /// its check box is ticked.
        /// </summary>
        private void PopulateAlerts()
        {
            ckbSendUserNotifications.Checked = Settings.Sett.SendUserNotifications;
            tbAlertEmail.Text = Settings.Sett.UserNotificationsEmailAddress;
            tbAlertEmail.Enabled = ckbSendUserNotifications.Checked;

            ckbSendUserReports.Checked = Settings.Sett.SendReport;
            tbReportEmail.Text = Settings.Sett.SendReportEmailAddress;
            tbReportEmail.Enabled = nudReportDays.Enabled = ckbSendUserReports.Checked;
            // nudReportDays keeps the default range of 0 to 100, and NumericUpDown throws when
            // Value is set outside its range, so the stored interval has to lie within it.
            nudReportDays.Value = Settings.Sett.SendReportInterval;
            

        }
        /// <summary>
        /// Reverse of PopulateAlerts, run from frmSettings_Closed. The address boxes are copied
        /// even while they are disabled.
        /// </summary>
        private void RefreshAlerts()
        {
            Settings.Sett.SendUserNotifications = ckbSendUserNotifications.Checked;
            Settings.Sett.UserNotificationsEmailAddress = tbAlertEmail.Text;
            Settings.Sett.SendReport = ckbSendUserReports.Checked;
            Settings.Sett.SendReportEmailAddress = tbReportEmail.Text;
            Settings.Sett.SendReportInterval = (int)nudReportDays.Value;
        }

        /// <summary>
        /// Rebuilds lvPrinters from Sett.Printers, matching each entry by name against the printers
        /// the spooler reports, so the icon shows whether the printer is local, remote or missing.
        /// </summary>
        private void PopulatePrinters()
        {
            lvPrinters.Items.Clear();
            ArrayList PrinterList = PrinterSpooler.GetPrinters(false);
            foreach (_tagPrinterSettings Printer in Settings.Sett.Printers)
            {
                bool bFoundPrinter = false;
                PrinterSpooler.PrinterInfo pf = null;
                // The loop has no break: if several spooler entries carry the same name, the last
                // one decides local or remote.
                foreach (PrinterSpooler.PrinterInfo p in PrinterList)
                {
                    if (Printer.PrinterName == p.PrinterName)
                    {
                        bFoundPrinter = true;
                        pf = p;
                    }
                }
                // Icon 0 marks a local printer, 2 a printer that was found but is not local, and 1
                // a configured printer the spooler did not list.
                if (bFoundPrinter)
                {
                    if (PrinterSpooler.IsLocalPrinter(pf))
                        lvPrinters.Items.Add(Printer.PrinterName, 0);
                    else
                        lvPrinters.Items.Add(Printer.PrinterName, 2);
                }
                else	
				{
					lvPrinters.Items.Add(Printer.PrinterName, 1);
				}
			}
		}
        /// <summary>
        /// Rebuilds lvUsers from Sett.Users with icon 3. The add, delete and rename actions call it
        /// after changing Sett.
        /// </summary>
        private void PopulateUsers()
        {
            lvUsers.Items.Clear();
            foreach (_tagUserSettings User in Settings.Sett.Users)
            {
                lvUsers.Items.Add(User.UserName, 3);
            }
            // is there an active user limit?
            if ((Settings.Sett.Users.Count > UserLimit) && (UserLimit != 0))
            {
                // Over a nonzero limit the whole list is cleared, not just the excess. With
                // UserLimit 5 and six stored users, both the view and Sett.Users end empty, and
                // that empty list is what the close saves.
                lvUsers.Items.Clear();
                Settings.Sett.Users.Clear();
            }
        }

        /// <summary>
        /// Writes Sett to the settings file. A failure is logged with event id 11008 and shown but
        /// not rethrown, so callers such as frmSettings_Closed carry on.
        /// </summary>
        private void SaveSettings()
        {
            try 
            {
                Settings.SaveToFile();
            }
            catch (Exception Ex)
            {
                LogManager.WriteLine(Ex.Message, EventLogEntryType.Error, 11008);
                MessageBox.Show("There was an error saving settings: " + Ex.Message, "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Maps the controller's state to the status label and enables only the buttons that fit
        /// that state.
        /// </summary>
        private void UpdateServiceStatus()
        {
            try
            {
                // Reading ServiceName serves as an existence check. Any exception here is taken to
                // mean the service is not installed, and all three buttons are disabled.
                string s = sc.ServiceName;
            }
            catch (Exception)
            {
                lbServiceStatus.Text = "Service Status: Not Installed";
                btnStartService.Enabled = false;
                btnStopService.Enabled = false;
                btnRestartService.Enabled = false;
                return;
            }
            // ServiceController caches Status, so Refresh is needed to read the current state on
            // each tick.
            sc.Refresh();
            switch (sc.Status)
            {
                case System.ServiceProcess.ServiceControllerStatus.Running:
                    lbServiceStatus.Text = "Service Status: Running";
                    btnStartService.Enabled = false;
                    btnStopService.Enabled = true;
                    btnRestartService.Enabled = true;
                    break;
                case System.ServiceProcess.ServiceControllerStatus.StartPending:
                    lbServiceStatus.Text = "Service Status: Starting";
                    btnStartService.Enabled = false;
                    btnStopService.Enabled = false;
                    btnRestartService.Enabled = false;
                    break;
                case System.ServiceProcess.ServiceControllerStatus.StopPending:
                    lbServiceStatus.Text = "Service Status: Stopping";
                    btnStartService.Enabled = false;
                    btnStopService.Enabled = false;
                    btnRestartService.Enabled = false;
                    break;
                case System.ServiceProcess.ServiceControllerStatus.Stopped:
                    lbServiceStatus.Text = "Service Status: Stopped";
                    btnStartService.Enabled = true;
                    btnStopService.Enabled = false;
                    btnRestartService.Enabled = false;
                    break;
                // Paused and the remaining pending states leave the label and buttons as they
                // were.
                default:
                    break;

            }
        }

        /// <summary>
        /// UpdateServiceStatus is called only from here, so the status page shows the effect of the
        /// Start, Stop and Restart buttons on a later tick. Start and Stop return before the
        /// service reaches its new state.
        /// </summary>
        private void tmUpdates_Tick(object sender, System.EventArgs e)
        {
            UpdateServiceStatus();
        }

        /// <summary>
        /// A failure is logged with event id 11009 and shown, and the label catches up on the next
        /// timer tick.
        /// </summary>
        private void btnStartService_Click(object sender, System.EventArgs e)
        {
            try
            {
                sc.Start();
            }
            catch (Exception Ex)
            {
                LogManager.WriteLine(Ex.Message, EventLogEntryType.Error, 11009);
                MessageBox.Show(Ex.Message, "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // Clearing bDirty means a later close skips the marker file unless another edit
            // follows. Stop and Restart do the same.
            bDirty = false;
        }

        private void btnStopService_Click(object sender, System.EventArgs e)
        {
            try
            {
                sc.Stop();
            }
            catch (Exception Ex)
            {
                LogManager.WriteLine(Ex.Message, EventLogEntryType.Error, 11010);
                MessageBox.Show(Ex.Message, "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            bDirty = false;
        }

        private void RestartPrinterPeerService()
        {
            try
            {
                // Stop only requests the stop, so Start waits for the Stopped state. Errors from
                // both calls are swallowed, so the status label is the only feedback on a restart.
                sc.Stop();
                // If the service is still not stopped after 30 seconds, WaitForStatus throws and
                // the Start below is still attempted. The wait runs on the UI thread, so the
                // dialog is held for that time.
                sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
            }
            catch (Exception)
            {
            }
            try
            {
                sc.Start();
            }
            catch (Exception)
            {
            }
        }
        private void btnRestartService_Click(object sender, System.EventArgs e)
        {
            RestartPrinterPeerService();
            bDirty = false;
        }

        /// <summary>
        /// Runs after frmSettings_Closing has allowed the close. It copies the security, SMTP and
        /// alert controls into Sett, then saves everything, including the edits other handlers
        /// already wrote into Sett.
        /// </summary>
        private void frmSettings_Closed(object sender, System.EventArgs e)
        {
            RefreshSecurity();
            RefreshSMTP();
            RefreshAlerts();
            SaveSettings();
        }

        /// <summary>
        /// Runs before Closed. An empty custom currency cancels the close and moves the user to the
        /// currency box. Otherwise it only reports a currency change and, when bDirty is set,
        /// creates the marker file.
        /// </summary>
        private void frmSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This also applies when the stored currency itself was empty, because
            // PopulateCurrency then checks the custom button with an empty text box.
            if ((rbCustomCurrency.Checked == true) && (tbCustomCurrency.Text == string.Empty))
            {
                e.Cancel = true;
                MessageBox.Show("You have chosen a custom currency and did not provide its three-leter name.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                tcSettings.SelectedTab = tpCurrency;
                tbCustomCurrency.Select();
            }
            else
            {
                if (bCurrencyChanged == true)
                {
                    MessageBox.Show("In order the new currency (" + Settings.Sett.GlobalCurrency + ") to take full effect you have to restart Printer Peer.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                if (bDirty == true)
                {
                    // File.Create makes the file empty, truncating any existing one, and Close
                    // releases the handle at once so the file is not held open. Nothing is written
                    // into it.
                    string witness = AppDomain.CurrentDomain.BaseDirectory + "$$$witness.____";
                    File.Create(witness).Close();
                }
            }
        }

        /// <summary>
        /// MultiSelect is off, so at most one item is selected. An empty selection, as seen while
        /// the selection moves between items, resets CurrentPrinter to empty.
        /// </summary>
        private void lvPrinters_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection s = lvPrinters.SelectedItems;
            CurrentPrinter = (s.Count > 0) ? s[0].Text : string.Empty;
        }

        /// <summary>
        /// Checks the radio button for the stored archiving type. Each assignment can raise the
        /// archiving handlers, which rewrite ArchivingType and set bDirty before frmSettings_Load
        /// clears it. An unknown type leaves the initial None button checked.
        /// </summary>
        private void PopulateArchiving()
        {
            switch (Settings.Sett.ArchivingType)
            {
                case _tagArchivingTypes.atNone:
                    rbNoArchiving.Checked = true;
                    break;
                case _tagArchivingTypes.atDaily:
                    rbDailyArchiving.Checked = true;
                    break;
                case _tagArchivingTypes.atWeekly:
                    rbWeeklyArchiving.Checked = true;
                    break;
                case _tagArchivingTypes.atMonthly:
                    rbMonthlyArchiving.Checked = true;
                    break;
                case _tagArchivingTypes.atYearly:
                    rbYearlyArchiving.Checked = true;
                    break;
                default:
                    break;
            }
            // When the value differs, this raises cbExportArchivedLogs_CheckedChanged, which
            // writes the same value back into Sett.
            cbExportArchivedLogs.Checked = Settings.Sett.ExportArchivedLog;
        }

        /// <summary>
        /// Sets the help text, and enables the export check box for every mode except None.
        /// </summary>
        private void UpdateArchivingHelp()
        {
            if (rbNoArchiving.Checked == true)
            {
                lbArchivingHelp.Text = "No archiving will be performed. The log will grow unrestricted and it is user's responsibility to delete old entries.";
                cbExportArchivedLogs.Enabled = false;
            }
            else if (rbDailyArchiving.Checked == true)
            {
                lbArchivingHelp.Text = "Archiving will be performed at the beginning of each day. This option is suitable for sites with high-volume printing, with more than 300 jobs per day.";
                cbExportArchivedLogs.Enabled = true;
            }
            else if (rbWeeklyArchiving.Checked == true)
            {
                lbArchivingHelp.Text = "Archiving will be performed at the beginning of each week. This option is suitable for sites with high-volume printing, with more than 100 jobs per day.";
                cbExportArchivedLogs.Enabled = true;
            }
            else if (rbMonthlyArchiving.Checked == true)
            {
                lbArchivingHelp.Text = "Archiving will be performed at the beginning of each month. This option is suitable for sites with moderate-volume printing, with under 100 jobs per day.";
                cbExportArchivedLogs.Enabled = true;
            }
            else
            {
                // Reached for Yearly, and also if no archiving button is checked.
                lbArchivingHelp.Text = "Archiving will be performed at the beginning of each year. This option is suitable for sites with low-volume printing, such as small offices with one or two printers.";
                cbExportArchivedLogs.Enabled = true;
            }
        }

        /// <summary>
        /// Each archiving handler runs whenever its button's Checked changes in either direction,
        /// since it does not test Checked. It refreshes the help text and stores its own type.
        /// </summary>
        private void rbNoArchiving_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateArchivingHelp();
            Settings.Sett.ArchivingType = _tagArchivingTypes.atNone;
            bDirty = true;
        }

        private void rbDailyArchiving_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateArchivingHelp();
            Settings.Sett.ArchivingType = _tagArchivingTypes.atDaily;
            bDirty = true;
        }

        private void rbWeeklyArchiving_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateArchivingHelp();
            Settings.Sett.ArchivingType = _tagArchivingTypes.atWeekly;
            bDirty = true;
        }

        private void rbMonthlyArchiving_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateArchivingHelp();
            Settings.Sett.ArchivingType = _tagArchivingTypes.atMonthly;
            bDirty = true;
        }

        private void rbYearlyArchiving_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateArchivingHelp();
            Settings.Sett.ArchivingType = _tagArchivingTypes.atYearly;
            bDirty = true;
        }
        /// <summary>
        /// Stored straight into Sett, unlike the alert and SMTP settings, which wait for the close.
        /// </summary>
        private void cbExportArchivedLogs_CheckedChanged(object sender, System.EventArgs e)
        {
            Settings.Sett.ExportArchivedLog = cbExportArchivedLogs.Checked;
            bDirty = true;
        }

        /// <summary>
        /// Saves Sett each time the status page is entered. Security, SMTP and alert edits are not
        /// in Sett yet, so this save writes their earlier values to the file.
        /// </summary>
        private void tpStatus_Enter(object sender, System.EventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// Opens the same cost dialog as the menu item, for CurrentPrinter.
        /// </summary>
        private void lvPrinters_DoubleClick(object sender, System.EventArgs e)
        {
            SetPrinterCostPerPage();
        }

        /// <summary>
        /// Same selection tracking as for printers, feeding CurrentUser.
        /// </summary>
        private void lvUsers_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListView.SelectedListViewItemCollection s = lvUsers.SelectedItems;
            CurrentUser = (s.Count > 0) ? s[0].Text : string.Empty;
        }

        /// <summary>
        /// Opens frmUserSettings for the selected user, with the global currency and printer list,
        /// and an OK result sets bDirty.
        /// </summary>
        private void lvUsers_DoubleClick(object sender, System.EventArgs e)
        {
            int Index = Settings.GetUserIndex(CurrentUser);
            // With no user selected there is nothing to edit.
            if (Index == -1)
                return;
            _tagUserSettings UserSettings = Settings.Sett.Users[Index];
            frmUserSettings form = new frmUserSettings(UserSettings, Settings.Sett.GlobalCurrency, Settings.Sett.Printers);
            if (form.ShowDialog() == DialogResult.OK)
            {
                UserSettings = form.UserSettings;
                bDirty = true;
            }
            form = null;
        }

        /// <summary>
        /// Copies the security settings from Sett into the page; RefreshSecurity does the reverse
        /// on close.
        /// </summary>
        private void PopulateSecurity()
        {
            cbEnableUnknownUserAccess.Checked = Settings.Sett.EnableUnknownUserAccess;
            cbUnknownUserSendAlert.Checked = Settings.Sett.UnknownUserSendAlert;
            tbUnknownUserText.Text = Settings.Sett.UnknownUserText;
            cbEnableNonWindowsNTAccess.Checked = Settings.Sett.EnableNonWindowsNTClients;
        }

        /// <summary>
        /// The alert text is editable only while sending the alert is ticked. This runs on load and
        /// on each change of that box.
        /// </summary>
        private void UpdateSecurity()
        {
            tbUnknownUserText.Enabled = cbUnknownUserSendAlert.Checked;
        }

        private void cbUnknownUserSendAlert_CheckedChanged(object sender, System.EventArgs e)
        {
            UpdateSecurity();
        }

        private void RefreshSecurity()
        {
            Settings.Sett.EnableUnknownUserAccess = cbEnableUnknownUserAccess.Checked;
            Settings.Sett.UnknownUserSendAlert = cbUnknownUserSendAlert.Checked;
            Settings.Sett.UnknownUserText = tbUnknownUserText.Text;
            Settings.Sett.EnableNonWindowsNTClients = cbEnableNonWindowsNTAccess.Checked;
        }

        /// <summary>
        /// Checks an in-place rename of a user. An empty label, or null as for a cancelled edit, is
        /// rejected, and so is a name already present. Otherwise the Sett entry found through
        /// CurrentUser is renamed and the list rebuilt.
        /// </summary>
        private void lvUsers_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
        {
            if ((e.Label == string.Empty) || (e.Label == null))
            {
                e.CancelEdit = true;
            }
            else
            {
                bool bExists = false;
                // The edited item is still in lvUsers under its old name, so the scan compares the
                // new label with every listed name, that one included.
                foreach (ListViewItem Item in lvUsers.Items)
                {
                    if (Item.Text == e.Label)
                        bExists = true;
                }
                if (bExists)
                {
                    MessageBox.Show("There is already a user named " + e.Label + ". Please choose another name.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.CancelEdit = true;
                }
                else
                {
                    // CurrentUser still holds the old name because the selected item is the one
                    // being edited. It then moves to the new name so later actions find the
                    // renamed entry.
                    int Index = Settings.GetUserIndex(CurrentUser);
                    _tagUserSettings UserSettings = Settings.Sett.Users[Index];
                    UserSettings.UserName = e.Label;
                    CurrentUser = e.Label;
                    PopulateUsers();
                }
            }
        }
        
        /// <summary>
        /// The two view items for each list work as a pair: the chosen one is checked and the other
        /// cleared, switching between large icons and a plain list.
        /// </summary>
        private void miPrintersViewAsIcons_Click(object sender, EventArgs e)
        {
            lvPrinters.View = View.LargeIcon;
            miPrintersViewAsIcons.Checked = true;
            miPrintersViewAsList.Checked = false;
        }

        private void miPrintersViewAsList_Click(object sender, EventArgs e)
        {
            lvPrinters.View = View.List;
            miPrintersViewAsIcons.Checked = false;
            miPrintersViewAsList.Checked = true;
        }

        private void miUsersViewAsIcons_Click(object sender, EventArgs e)
        {
            lvUsers.View = View.LargeIcon;
            miUsersViewAsIcons.Checked = true;
            miUsersViewAsList.Checked = false;
        }

        private void miUsersViewAsList_Click(object sender, EventArgs e)
        {
            lvUsers.View = View.List;
            miUsersViewAsIcons.Checked = false;
            miUsersViewAsList.Checked = true;
        }

        /// <summary>
        /// Adds one user typed into frmAddUser. An empty name is ignored, and a name already listed
        /// is reported and dropped. A user is added only while the count is below the limit, and
        /// this path saves the file at once.
        /// </summary>
        private void miUsersAddSingleUser_Click(object sender, EventArgs e)
        {
            frmAddUser form = new frmAddUser();
            if (form.ShowDialog() == DialogResult.OK)
            {
                if (form.tbUserName.Text != string.Empty)
                {
                    // check whether the username is already added
                    bool bUserExist = false;
                    foreach (ListViewItem lvItem in lvUsers.Items)
                    {
                        if (lvItem.Text == form.tbUserName.Text)
                            bUserExist = true;
                    }
                    if (bUserExist == true)
                    {
                        MessageBox.Show("User " + form.tbUserName.Text + " is already listed.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // With UserLimit 5, an add at 4 users goes through and an add at 5 is skipped
                    // with no message; UserLimit 0 always allows it.
                    if ((Settings.Sett.Users.Count < UserLimit) || (UserLimit == 0))
                    {
                        _tagUserSettings UserSettings = new _tagUserSettings(form.tbUserName.Text, Settings.Sett.UserDefaultSettings);
                        Settings.Sett.Users.Add(UserSettings);
                        Settings.SaveToFile();
                        PopulateUsers();
                        bDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Adds every name selected in frmSelectMultipleUsers and reports each duplicate
        /// separately. Unlike the single add, nothing is saved until the form closes or the status
        /// page is entered.
        /// </summary>
        private void miUsersAddMultipleUsers_Click(object sender, EventArgs e)
        {
            frmSelectMultipleUsers form = new frmSelectMultipleUsers();
            if (form.ShowDialog() == DialogResult.OK)
            {
                // The duplicate scan reads lvUsers, which is rebuilt only after the loop, while
                // the limit check reads Sett.Users and so counts earlier additions. With UserLimit
                // 5, three users and four names selected, the first two are added and the other
                // two are skipped silently.
                foreach (string UserName in form.lboxUsers.SelectedItems)
                {
                    // check whether the username is already added
                    bool bUserExist = false;
                    foreach (ListViewItem lvItem in lvUsers.Items)
                    {
                        if (lvItem.Text == UserName)
                            bUserExist = true;
                    }
                    if (bUserExist == true)
                    {
                        MessageBox.Show("User " + UserName + " is already listed.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if ((Settings.Sett.Users.Count < UserLimit) || (UserLimit == 0))
                    {
                        _tagUserSettings UserSettings = new _tagUserSettings(UserName, Settings.Sett.UserDefaultSettings);
                        Settings.Sett.Users.Add(UserSettings);
                    }
                }
                PopulateUsers();
                bDirty = true;
            }
            form = null;
        }

        /// <summary>
        /// Same flow as the multiple add, with names taken from frmSelectActiveDirectoryUsers.
        /// frmSettings_Load disables this menu item when ProVersion is false.
        /// </summary>
        private void miUsersActiveDirectory_Click(object sender, EventArgs e)
        {
            frmSelectActiveDirectoryUsers form = new frmSelectActiveDirectoryUsers();
            if (form.ShowDialog() == DialogResult.OK)
            {
                foreach (string UserName in form.SelectedActiveDirectoryUsers)
                {
                    // check whether the username is already added
                    bool bUserExist = false;
                    foreach (ListViewItem lvItem in lvUsers.Items)
                    {
                        if (lvItem.Text == UserName)
                            bUserExist = true;
                    }
                    if (bUserExist == true)
                    {
                        MessageBox.Show("User " + UserName + " is already listed.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if ((Settings.Sett.Users.Count < UserLimit) || (UserLimit == 0))
                    {
                        _tagUserSettings UserSettings = new _tagUserSettings(UserName, Settings.Sett.UserDefaultSettings);
                        Settings.Sett.Users.Add(UserSettings);
                    }
                }
                PopulateUsers();
                bDirty = true;
            }
            form = null;
        }



        /// <summary>
        /// Removes the selected user after confirmation. It returns at once when no user is
        /// selected, the list is empty or the name is not in Sett.
        /// </summary>
        private void miUsersDeleteSelectedUser_Click(object sender, EventArgs e)
        {
            int Index = Settings.GetUserIndex(CurrentUser);
            if ((CurrentUser == string.Empty) || (lvUsers.Items.Count == 0) || (Index == -1))
                return;

            if (MessageBox.Show("Do you want to remove " + CurrentUser + "?", "Printer Peer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Settings.Sett.Users.RemoveAt(Index);
                PopulateUsers();
                bDirty = true;
            }
        }

        /// <summary>
        /// Removes the users picked in frmSelectMultipleUsers after one confirmation, skipping
        /// names not found in Sett.
        /// </summary>
        private void miUsersDeleteMultipleUsers_Click(object sender, EventArgs e)
        {
            frmSelectMultipleUsers form = new frmSelectMultipleUsers();
            if (form.ShowDialog() == DialogResult.OK)
            {
                int UserCount = form.lboxUsers.SelectedItems.Count;
                if (UserCount == 0)
                    return;
                if (MessageBox.Show("Do you want to remove " + UserCount.ToString() + " users?", "Printer Peer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
                // Each index is looked up again by name after the earlier removals, so the shifted
                // positions in Sett.Users do not point at the wrong entry.
                foreach (string UserName in form.lboxUsers.SelectedItems)
                {
                    int Index = Settings.GetUserIndex(UserName);
                    if (Index != -1)
                    {
                        Settings.Sett.Users.RemoveAt(Index);
                    }
                }
            }
            // Reached after the removals and also when the dialog is cancelled; the early returns
            // for an empty selection or a No answer skip it.
            PopulateUsers();
            bDirty = true;
        }
        /// <summary>
        /// Zeroes PagesPrinted for the selected user after confirmation and saves the file at once.
        /// </summary>
        private void miUsersResetSelectedUser_Click(object sender, EventArgs e)
        {
            int Index = Settings.GetUserIndex(CurrentUser);
            if ((CurrentUser == string.Empty) || (lvUsers.Items.Count == 0) || (Index == -1))
                return;

            if (MessageBox.Show("Do you want to reset statistics for user " + CurrentUser + "? This action cannot be undone.", "Printer Peer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Settings.Sett.Users[Index].PagesPrinted = 0;
                Settings.SaveToFile();
            }
        }

        /// <summary>
        /// Zeroes PagesPrinted for each selected name found in Sett, then saves once after the
        /// loop.
        /// </summary>
        private void miUsersResetMultipleUsers_Click(object sender, EventArgs e)
        {

            frmSelectMultipleUsers form = new frmSelectMultipleUsers();
            if (form.ShowDialog() == DialogResult.OK)
            {
                int UserCount = form.lboxUsers.SelectedItems.Count;
                if (UserCount == 0)
                    return;
                if (MessageBox.Show("Do you want to reset statistics for " + UserCount.ToString() + " users?", "Printer Peer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (string UserName in form.lboxUsers.SelectedItems)
                    {
                        int Index = Settings.GetUserIndex(UserName);
                        if (Index != -1)
                        {
                            Settings.Sett.Users[Index].PagesPrinted = 0;
                        }
                    }
                    Settings.SaveToFile();
                }
            }
        }

        /// <summary>
        /// Adds one printer chosen in frmSelectPrinter. It stops when the limit is reached and
        /// rejects a name already listed. Otherwise it stores the printer with its local flag,
        /// saves the file and rebuilds the list.
        /// </summary>
        private void AddPrinter()
        {
            int PrinterLimit = 1; // should be 1 for the free version
            // PrinterLimit is fixed at 1, so once one printer is listed the guard shows the
            // message and returns. A limit of 0 would turn the check off.
            if ((lvPrinters.Items.Count >= PrinterLimit) && (PrinterLimit != 0))
            {
                MessageBox.Show("You can only monitor one printer in the Demo version. Please consider purchasing Printer Peer.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            frmSelectPrinter form = new frmSelectPrinter();
            if (form.ShowDialog() == DialogResult.OK)
            {
                // check whether the printer is already added
                string PrinterName = form.GetSelectedPrinter();
                bool bPrinterExist = false;
                foreach (ListViewItem Item in lvPrinters.Items)
                {
                    if (Item.Text == PrinterName)
                        bPrinterExist = true;
                }
                if (bPrinterExist == true)
                {
                    MessageBox.Show(PrinterName + " is already selected. Please select another printer.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // The local flag is read from the spooler at the time the printer is added.
                _tagPrinterSettings PrinterSettings = new _tagPrinterSettings(PrinterName, PrinterSpooler.IsLocalPrinter(PrinterName));
                Settings.Sett.Printers.Add(PrinterSettings);
                Settings.SaveToFile();
                PopulatePrinters();
                bDirty = true;
            }
        }
        private void miPrintersAdd_Click(object sender, EventArgs e)
        {
            AddPrinter();
        }

        /// <summary>
        /// Removes the selected printer after confirmation. The file is saved on close, not here.
        /// </summary>
        private void DeletePrinter()
        {
            int Index = Settings.GetPrinterIndex(CurrentPrinter);
            if ((CurrentPrinter == string.Empty) || (lvPrinters.Items.Count == 0) || (Index == -1))
                return;

            if (MessageBox.Show("Do you want to remove " + CurrentPrinter + "?", "Printer Peer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Settings.Sett.Printers.RemoveAt(Index);
                PopulatePrinters();
                bDirty = true;
            }
        }

        /// <summary>
        /// Zeroes PagesPrinted for the selected printer after confirmation and saves at once.
        /// </summary>
        private void miPrintersResetSelectedPrinter_Click(object sender, EventArgs e)
        {
            int Index = Settings.GetPrinterIndex(CurrentPrinter);
            if ((CurrentPrinter == string.Empty) || (lvPrinters.Items.Count == 0) || (Index == -1))
                return;
            if (MessageBox.Show("Do you want to reset statistics for printer " + CurrentPrinter + "? This action cannot be undone.", "Printer Peer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Settings.Sett.Printers[Index].PagesPrinted = 0;
                Settings.SaveToFile();
            }
        }

        /// <summary>
        /// Resets every entry in Sett.Printers, including entries shown with the missing icon, then
        /// saves once.
        /// </summary>
        private void miPrintersResetAllPrinters_Click(object sender, EventArgs e)
        {
            if (lvPrinters.Items.Count == 0)
                return;

            if (MessageBox.Show("Do you want to reset statistics for all printers? This action cannot be undone.", "Printer Peer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                for (int i = 0; i < Settings.Sett.Printers.Count; i++)
                    Settings.Sett.Printers[i].PagesPrinted = 0;
                Settings.SaveToFile();
            }
        }

        /// <summary>
        /// Opens the users menu under the button: x is the button's left edge and y its bottom edge
        /// (Top + Height), with the form passed as the reference control.
        /// </summary>
        private void btnUserContextMenu_Click(object sender, EventArgs e)
        {
            int x = btnUserContextMenu.Left;
            int y = btnUserContextMenu.Top + btnUserContextMenu.Height;
            btnUserContextMenu.ContextMenu.Show(this, new Point(x, y));
        }

        /// <summary>
        /// Same placement as the user menu button, for the printers menu.
        /// </summary>
        private void btnPrinterContextMenu_Click(object sender, EventArgs e)
        {
            int x = btnPrinterContextMenu.Left;
            int y = btnPrinterContextMenu.Top + btnPrinterContextMenu.Height;
            btnPrinterContextMenu.ContextMenu.Show(this, new Point(x, y));
        }

        /// <summary>
        /// Opens frmUserSettings on UserDefaultSettings, which the add actions pass when they build
        /// new users. bDirty is not set here.
        /// </summary>
        private void btnDefaultUserSettings_Click(object sender, EventArgs e)
        {
            _tagUserSettings UserSettings = Settings.Sett.UserDefaultSettings;
            frmUserSettings form = new frmUserSettings(UserSettings, Settings.Sett.GlobalCurrency, Settings.Sett.Printers);
            if (form.ShowDialog() == DialogResult.OK)
            {
                UserSettings = form.UserSettings;
            }
            form = null;
        }

        private void miPrintersCostPerPage_Click(object sender, EventArgs e)
        {
            SetPrinterCostPerPage();
        }

        /// <summary>
        /// Edits CostPerPage of the selected printer in frmPrinterCost, and returns when
        /// CurrentPrinter is not found in Sett.Printers.
        /// </summary>
        private void SetPrinterCostPerPage()
        {
            int PrinterIndex = Settings.GetPrinterIndex(CurrentPrinter);
            if (PrinterIndex == -1)
                return;
            _tagPrinterSettings PrinterSettings = Settings.Sett.Printers[PrinterIndex];
            frmPrinterCost form = new frmPrinterCost(CurrentPrinter, Settings.Sett.GlobalCurrency);
            // The stored double is converted to decimal for the control, and back to double on OK.
            form.nudCostPerPage.Value = (decimal)PrinterSettings.CostPerPage;
            if (form.ShowDialog() == DialogResult.OK)
            {
                PrinterSettings.CostPerPage = (double)form.nudCostPerPage.Value;
            }
            form = null;
            // Set after the dialog whatever its result.
            bDirty = true;
        }

        private void miPrintersRemove_Click(object sender, EventArgs e)
        {
            DeletePrinter();
        }

        /// <summary>
        /// Each fixed-currency handler acts only when its button becomes checked, so the handler of
        /// the button being cleared changes nothing. It stores the code, disables the custom box
        /// and flags the change.
        /// </summary>
        private void rbUSD_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbUSD.Checked == true)
            {
                Settings.Sett.GlobalCurrency = "USD";
                bCurrencyChanged = true;
                bDirty = true;
                tbCustomCurrency.Enabled = false;
            }
        }

        private void rbEUR_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbEUR.Checked == true)
            {
                Settings.Sett.GlobalCurrency = "EUR";
                tbCustomCurrency.Enabled = false;
                bDirty = true;
                bCurrencyChanged = true;
            }
        }

        private void rbGBP_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbGBP.Checked == true)
            {
                Settings.Sett.GlobalCurrency = "GBP";
                tbCustomCurrency.Enabled = false;
                bDirty = true;
                bCurrencyChanged = true;
            }
        }

        private void rbJPY_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbJPY.Checked == true)
            {
                Settings.Sett.GlobalCurrency = "JPY";
                tbCustomCurrency.Enabled = false;
                bDirty = true;
                bCurrencyChanged = true;
            }
        }

        /// <summary>
        /// Takes whatever the custom box holds, which may be empty; frmSettings_Closing refuses to
        /// close while it is empty.
        /// </summary>
        private void rbCustomCurrency_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rbCustomCurrency.Checked == true)
            {
                Settings.Sett.GlobalCurrency = tbCustomCurrency.Text;
                tbCustomCurrency.Enabled = true;
                bDirty = true;
                bCurrencyChanged = true;
            }
        }

        /// <summary>
        /// Writes every change of the box into GlobalCurrency. The box is enabled only while the
        /// custom choice is in effect, and MaxLength limits typing to three characters.
        /// </summary>
        private void tbCustomCurrency_TextChanged(object sender, System.EventArgs e)
        {
            Settings.Sett.GlobalCurrency = tbCustomCurrency.Text;
            bDirty = true;
            bCurrencyChanged = true;
        }

        /// <summary>
        /// Changes the login password. The old one must pass AuthenticatePassword; an empty new one
        /// disables the password after confirmation, and a non-empty one must match the retyped
        /// copy. Either change saves the file at once.
        /// </summary>
        private void btnSetPassword_Click(object sender, System.EventArgs e)
        {
            bool bOldPasswordOk = Settings.AuthenticatePassword(tbOldPassword.Text);
            if (bOldPasswordOk == false)
            {
                MessageBox.Show("The old password is not correct. Please try again.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The retype box is not compared in this branch.
            if (tbPassword.Text == string.Empty) // password empty
            {
                if (MessageBox.Show("Are you sure you want to disable the password?", "Printer Peer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Settings.Sett.PrinterPeerLoginPassword = string.Empty;
                    Settings.SaveToFile();
                    MessageBox.Show("The password has been disabled.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else // password was filled
            {
                if (tbPassword.Text == tbPassword2.Text)
                {
                    Settings.Sett.PrinterPeerLoginPassword = tbPassword.Text;
                    Settings.SaveToFile();
                    MessageBox.Show("The new password has been set.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("The passwords do not match.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// The address box follows its check box, and the values reach Sett through RefreshAlerts
        /// on close.
        /// </summary>
        private void ckbSendUserNotifications_CheckedChanged(object sender, System.EventArgs e)
        {
            tbAlertEmail.Enabled = ckbSendUserNotifications.Checked;
            bDirty = true;
        }

        /// <summary>
        /// Both the address box and the day count follow the report check box.
        /// </summary>
        private void ckbSendUserReports_CheckedChanged(object sender, System.EventArgs e)
        {
            tbReportEmail.Enabled = nudReportDays.Enabled = ckbSendUserReports.Checked;
            bDirty = true;
        }

        /// <summary>
        /// These change handlers only set bDirty; RefreshAlerts copies the alert values into Sett
        /// on close.
        /// </summary>
        private void tbAlertEmail_TextChanged(object sender, System.EventArgs e)
        {
            bDirty = true;
        }

        private void tbReportEmail_TextChanged(object sender, System.EventArgs e)
        {
            bDirty = true;
        }

        private void nudReportDays_ValueChanged(object sender, System.EventArgs e)
        {
            bDirty = true;
        }

        /// <summary>
        /// Likewise for the SMTP fields, which RefreshSMTP copies into Sett on close.
        /// </summary>
        private void tbSMTPServer_TextChanged(object sender, System.EventArgs e)
        {
            bDirty = true;
        }

        private void tbSMTPUserName_TextChanged(object sender, System.EventArgs e)
        {
            bDirty = true;
        }

        private void tbSMTPPassword_TextChanged(object sender, System.EventArgs e)
        {
            bDirty = true;
        }

        private void ckbUseSSL_CheckedChanged(object sender, System.EventArgs e)
        {
            bDirty = true;
        }

        private void tbSMTPPort_TextChanged(object sender, System.EventArgs e)
        {
            bDirty = true;
        }
    }
}
