/*
 * Edits one user's print-control settings in a modal dialog with four tabs: credit, file names,
 * page count and printer access. The constructor copies the `UserSettings` values into the
 * controls through the `Populate*` methods, then the `Update*` methods enable or disable controls
 * to match the checkboxes. Checkbox handlers rerun the `Update*` methods whenever the user toggles
 * an option. When the form closes, the `Refresh*` methods write every control back into
 * `UserSettings`. Printer access is built from `ConfiguredPrinters` and stored as a list of denied
 * printer names.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.ServiceProcess;
using System.Security.Principal;
using PrinterPeer;
using PrinterControl;
using System.Management;
using Microsoft.Win32;
using System.Collections.Generic;

namespace PrinterPeer
{
	/// <summary>
	/// Summary description for UserSettings.
	/// </summary>
	public class frmUserSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panCaption;
		private System.Windows.Forms.Label lbTitle2;
		private System.Windows.Forms.Label lbTitle1;
		private System.Windows.Forms.PictureBox pbPrinter;
		private System.Windows.Forms.GroupBox gbLine;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox cbEnableCreditControl;
		private System.Windows.Forms.GroupBox gbCreditControl;
		private System.Windows.Forms.Label lbCurrentCredit;
		private System.Windows.Forms.CheckBox cbCreditSendAlert;
		public System.Windows.Forms.NumericUpDown nudCurrentCredit;
		private System.Windows.Forms.CheckBox cbLowCreditSendAlert;
		public System.Windows.Forms.NumericUpDown nudLowCreditThreshold;
		private System.Windows.Forms.Label lbUSD;
		private System.Windows.Forms.CheckBox cbAutoUpdateCredit;
		private System.Windows.Forms.ComboBox cbCreditUpdateAction;
		private System.Windows.Forms.Label lbEvery;
		public System.Windows.Forms.NumericUpDown nudCreditAdjustAmount;
		private System.Windows.Forms.Label lbDays;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Panel panUpdateCredit;
		private System.Windows.Forms.TabControl tcUserSettings;
		private System.Windows.Forms.TabPage tpCreditControl;
		private System.Windows.Forms.TabPage tpFileNameControl;
		private System.Windows.Forms.TabPage tpPageCountControl;
		/// <summary>
		/// Currency text placed in front of, or after, amounts on the credit tab's labels and
		/// buttons.
		/// </summary>
		public string GlobalCurrency = String.Empty;
		public System.Windows.Forms.NumericUpDown nudAdjustDays;
		private System.Windows.Forms.Label lbWarningText;
		/// <summary>
		/// Settings being edited. The `Populate*` methods read them at construction, and the
		/// `Refresh*` methods overwrite them when the form closes.
		/// </summary>
		public PrinterControl._tagUserSettings UserSettings;
		/// <summary>
		/// Printers offered on the access tab. They are only read, in `PopulatePrinterAccess`.
		/// </summary>
		public List<PrinterControl._tagPrinterSettings> ConfiguredPrinters;
		private System.Windows.Forms.CheckBox cbEnableFilenameControl;
		private System.Windows.Forms.GroupBox gbFilenameControl;
		private System.Windows.Forms.TextBox tbNoCreditMessage;
		private System.Windows.Forms.TextBox tbLowCreditMessage;
		private System.Windows.Forms.Button btnAddFilename;
		private System.Windows.Forms.Button btnDeleteFilename;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox gbFilenameSecurity;
		private System.Windows.Forms.RadioButton rbFilenameAllowPrinting;
		private System.Windows.Forms.RadioButton rbFilenameDenyPrinting;
		private System.Windows.Forms.TextBox tbFilenameMessage;
		private System.Windows.Forms.CheckBox cbFilenameSendMessage;
		private System.Windows.Forms.ListBox lboxFileNames;
		private System.Windows.Forms.Label lbFilenameHelp;
		private System.Windows.Forms.Button btnAddOneDollar;
		private System.Windows.Forms.Button btnAddFiveDollars;
		private System.Windows.Forms.Button btnAddTenDollars;
		private System.Windows.Forms.GroupBox gbPageCountControl;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.CheckBox cbEnablePageCountControl;
		private System.Windows.Forms.GroupBox gbPageCountSecurity;
		private System.Windows.Forms.TextBox tbPageCountMessage;
		private System.Windows.Forms.CheckBox cbPageCountSendMessage;
		private System.Windows.Forms.RadioButton rbPageCountAllowPrinting;
		private System.Windows.Forms.RadioButton rbPageCountDenyPrinting;
		public System.Windows.Forms.NumericUpDown nudPageCountThreshold;
		private System.Windows.Forms.Label lbPageCountThreshold;
		private System.Windows.Forms.Label lbPageCountHelp;
		private System.Windows.Forms.TabPage tpPrinterAccess;
		private System.Windows.Forms.PictureBox pbPrinterAccess;
		private System.Windows.Forms.Label lbText1;
		private System.Windows.Forms.CheckedListBox clbPrinterAccess;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label lbNextAdjustDate;

		/// <summary>
		/// The fields must be assigned before the `Populate*` calls, and those calls must come
		/// after `InitializeComponent`, because they need both the settings and the created
		/// controls.
		/// </summary>
		public frmUserSettings(PrinterControl._tagUserSettings UserSettings, String GlobalCurrency, List<PrinterControl._tagPrinterSettings> ConfiguredPrinters)
		{
			this.UserSettings = UserSettings;
			this.ConfiguredPrinters = ConfiguredPrinters;
			this.GlobalCurrency = GlobalCurrency;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Shows which user is being edited, using the name from the passed settings.
			this.lbTitle2.Text = "Define settings for user " + UserSettings.UserName;
			// Format dollars
			this.btnAddOneDollar.Text = "Add " + GlobalCurrency + " 1";
			// With a currency of "EUR" this label reads "EUR every", so the auto-update row reads
			// like "Increase credit by 5.00 EUR every 7 days."
			this.lbEvery.Text = GlobalCurrency + " every";
			this.lbUSD.Text = GlobalCurrency + ".";
			this.lbCurrentCredit.Text = "Current credit (" + GlobalCurrency + ")";
			this.btnAddFiveDollars.Text = "Add " + GlobalCurrency + " 5";
			this.btnAddTenDollars.Text = "Add " + GlobalCurrency + " 10";

			// Setting checkboxes during `Populate*` already fires handlers mid-load. The `Update*`
			// call after each `Populate*` sets the enabled states from the final loaded values.
			this.PopulateCreditControl();
			this.UpdateCreditControl();
			this.PopulateFilenameControl();
			this.UpdateFilenameControl();
			this.PopulatePageCountControl();
			this.UpdatePageCountControl();
			this.PopulatePrinterAccess();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUserSettings));
			this.panCaption = new System.Windows.Forms.Panel();
			this.lbTitle2 = new System.Windows.Forms.Label();
			this.lbTitle1 = new System.Windows.Forms.Label();
			this.pbPrinter = new System.Windows.Forms.PictureBox();
			this.gbLine = new System.Windows.Forms.GroupBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.tcUserSettings = new System.Windows.Forms.TabControl();
			this.tpCreditControl = new System.Windows.Forms.TabPage();
			this.gbCreditControl = new System.Windows.Forms.GroupBox();
			this.btnAddOneDollar = new System.Windows.Forms.Button();
			this.tbLowCreditMessage = new System.Windows.Forms.TextBox();
			this.tbNoCreditMessage = new System.Windows.Forms.TextBox();
			this.lbWarningText = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.panUpdateCredit = new System.Windows.Forms.Panel();
			this.lbNextAdjustDate = new System.Windows.Forms.Label();
			this.lbDays = new System.Windows.Forms.Label();
			this.lbEvery = new System.Windows.Forms.Label();
			this.nudCreditAdjustAmount = new System.Windows.Forms.NumericUpDown();
			this.cbCreditUpdateAction = new System.Windows.Forms.ComboBox();
			this.nudAdjustDays = new System.Windows.Forms.NumericUpDown();
			this.cbAutoUpdateCredit = new System.Windows.Forms.CheckBox();
			this.lbUSD = new System.Windows.Forms.Label();
			this.nudLowCreditThreshold = new System.Windows.Forms.NumericUpDown();
			this.cbLowCreditSendAlert = new System.Windows.Forms.CheckBox();
			this.cbCreditSendAlert = new System.Windows.Forms.CheckBox();
			this.nudCurrentCredit = new System.Windows.Forms.NumericUpDown();
			this.lbCurrentCredit = new System.Windows.Forms.Label();
			this.btnAddFiveDollars = new System.Windows.Forms.Button();
			this.btnAddTenDollars = new System.Windows.Forms.Button();
			this.cbEnableCreditControl = new System.Windows.Forms.CheckBox();
			this.tpFileNameControl = new System.Windows.Forms.TabPage();
			this.gbFilenameControl = new System.Windows.Forms.GroupBox();
			this.lbFilenameHelp = new System.Windows.Forms.Label();
			this.gbFilenameSecurity = new System.Windows.Forms.GroupBox();
			this.tbFilenameMessage = new System.Windows.Forms.TextBox();
			this.cbFilenameSendMessage = new System.Windows.Forms.CheckBox();
			this.rbFilenameAllowPrinting = new System.Windows.Forms.RadioButton();
			this.rbFilenameDenyPrinting = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btnAddFilename = new System.Windows.Forms.Button();
			this.lboxFileNames = new System.Windows.Forms.ListBox();
			this.btnDeleteFilename = new System.Windows.Forms.Button();
			this.cbEnableFilenameControl = new System.Windows.Forms.CheckBox();
			this.tpPageCountControl = new System.Windows.Forms.TabPage();
			this.gbPageCountControl = new System.Windows.Forms.GroupBox();
			this.nudPageCountThreshold = new System.Windows.Forms.NumericUpDown();
			this.lbPageCountThreshold = new System.Windows.Forms.Label();
			this.lbPageCountHelp = new System.Windows.Forms.Label();
			this.gbPageCountSecurity = new System.Windows.Forms.GroupBox();
			this.tbPageCountMessage = new System.Windows.Forms.TextBox();
			this.cbPageCountSendMessage = new System.Windows.Forms.CheckBox();
			this.rbPageCountAllowPrinting = new System.Windows.Forms.RadioButton();
			this.rbPageCountDenyPrinting = new System.Windows.Forms.RadioButton();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.cbEnablePageCountControl = new System.Windows.Forms.CheckBox();
			this.tpPrinterAccess = new System.Windows.Forms.TabPage();
			this.clbPrinterAccess = new System.Windows.Forms.CheckedListBox();
			this.pbPrinterAccess = new System.Windows.Forms.PictureBox();
			this.lbText1 = new System.Windows.Forms.Label();
			this.panCaption.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbPrinter)).BeginInit();
			this.tcUserSettings.SuspendLayout();
			this.tpCreditControl.SuspendLayout();
			this.gbCreditControl.SuspendLayout();
			this.panUpdateCredit.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudCreditAdjustAmount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudAdjustDays)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudLowCreditThreshold)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCurrentCredit)).BeginInit();
			this.tpFileNameControl.SuspendLayout();
			this.gbFilenameControl.SuspendLayout();
			this.gbFilenameSecurity.SuspendLayout();
			this.tpPageCountControl.SuspendLayout();
			this.gbPageCountControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudPageCountThreshold)).BeginInit();
			this.gbPageCountSecurity.SuspendLayout();
			this.tpPrinterAccess.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbPrinterAccess)).BeginInit();
			this.SuspendLayout();
			// 
			// panCaption
			// 
			this.panCaption.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panCaption.Controls.Add(this.lbTitle2);
			this.panCaption.Controls.Add(this.lbTitle1);
			this.panCaption.Controls.Add(this.pbPrinter);
			this.panCaption.Dock = System.Windows.Forms.DockStyle.Top;
			this.panCaption.Location = new System.Drawing.Point(0, 0);
			this.panCaption.Name = "panCaption";
			this.panCaption.Size = new System.Drawing.Size(460, 40);
			this.panCaption.TabIndex = 6;
			// 
			// lbTitle2
			// 
			this.lbTitle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbTitle2.Location = new System.Drawing.Point(16, 20);
			this.lbTitle2.Name = "lbTitle2";
			this.lbTitle2.Size = new System.Drawing.Size(364, 16);
			this.lbTitle2.TabIndex = 1;
			this.lbTitle2.Text = "Define settings for the current user";
			// 
			// lbTitle1
			// 
			this.lbTitle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbTitle1.Location = new System.Drawing.Point(16, 4);
			this.lbTitle1.Name = "lbTitle1";
			this.lbTitle1.Size = new System.Drawing.Size(80, 16);
			this.lbTitle1.TabIndex = 0;
			this.lbTitle1.Text = "User Settings";
			// 
			// pbPrinter
			// 
			this.pbPrinter.Image = ((System.Drawing.Image)(resources.GetObject("pbPrinter.Image")));
			this.pbPrinter.Location = new System.Drawing.Point(384, 4);
			this.pbPrinter.Name = "pbPrinter";
			this.pbPrinter.Size = new System.Drawing.Size(32, 32);
			this.pbPrinter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbPrinter.TabIndex = 0;
			this.pbPrinter.TabStop = false;
			// 
			// gbLine
			// 
			this.gbLine.Location = new System.Drawing.Point(8, 468);
			this.gbLine.Name = "gbLine";
			this.gbLine.Size = new System.Drawing.Size(444, 4);
			this.gbLine.TabIndex = 51;
			this.gbLine.TabStop = false;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(193, 480);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 50;
			this.btnClose.Text = "&Close";
			// 
			// tcUserSettings
			// 
			this.tcUserSettings.Controls.Add(this.tpCreditControl);
			this.tcUserSettings.Controls.Add(this.tpFileNameControl);
			this.tcUserSettings.Controls.Add(this.tpPageCountControl);
			this.tcUserSettings.Controls.Add(this.tpPrinterAccess);
			this.tcUserSettings.Location = new System.Drawing.Point(8, 44);
			this.tcUserSettings.Name = "tcUserSettings";
			this.tcUserSettings.SelectedIndex = 0;
			this.tcUserSettings.Size = new System.Drawing.Size(444, 420);
			this.tcUserSettings.TabIndex = 52;
			// 
			// tpCreditControl
			// 
			this.tpCreditControl.Controls.Add(this.gbCreditControl);
			this.tpCreditControl.Controls.Add(this.cbEnableCreditControl);
			this.tpCreditControl.Location = new System.Drawing.Point(4, 22);
			this.tpCreditControl.Name = "tpCreditControl";
			this.tpCreditControl.Size = new System.Drawing.Size(436, 394);
			this.tpCreditControl.TabIndex = 0;
			this.tpCreditControl.Text = "Credit Control";
			// 
			// gbCreditControl
			// 
			this.gbCreditControl.Controls.Add(this.btnAddOneDollar);
			this.gbCreditControl.Controls.Add(this.tbLowCreditMessage);
			this.gbCreditControl.Controls.Add(this.tbNoCreditMessage);
			this.gbCreditControl.Controls.Add(this.lbWarningText);
			this.gbCreditControl.Controls.Add(this.groupBox2);
			this.gbCreditControl.Controls.Add(this.groupBox1);
			this.gbCreditControl.Controls.Add(this.panUpdateCredit);
			this.gbCreditControl.Controls.Add(this.cbAutoUpdateCredit);
			this.gbCreditControl.Controls.Add(this.lbUSD);
			this.gbCreditControl.Controls.Add(this.nudLowCreditThreshold);
			this.gbCreditControl.Controls.Add(this.cbLowCreditSendAlert);
			this.gbCreditControl.Controls.Add(this.cbCreditSendAlert);
			this.gbCreditControl.Controls.Add(this.nudCurrentCredit);
			this.gbCreditControl.Controls.Add(this.lbCurrentCredit);
			this.gbCreditControl.Controls.Add(this.btnAddFiveDollars);
			this.gbCreditControl.Controls.Add(this.btnAddTenDollars);
			this.gbCreditControl.Location = new System.Drawing.Point(4, 32);
			this.gbCreditControl.Name = "gbCreditControl";
			this.gbCreditControl.Size = new System.Drawing.Size(428, 360);
			this.gbCreditControl.TabIndex = 1;
			this.gbCreditControl.TabStop = false;
			this.gbCreditControl.Text = "Credit Control";
			// 
			// btnAddOneDollar
			// 
			this.btnAddOneDollar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAddOneDollar.Location = new System.Drawing.Point(272, 16);
			this.btnAddOneDollar.Name = "btnAddOneDollar";
			this.btnAddOneDollar.Size = new System.Drawing.Size(92, 20);
			this.btnAddOneDollar.TabIndex = 2;
			this.btnAddOneDollar.Text = "Add USD 1";
			this.btnAddOneDollar.Click += new System.EventHandler(this.btnAddOneDollar_Click);
			// 
			// tbLowCreditMessage
			// 
			this.tbLowCreditMessage.Location = new System.Drawing.Point(8, 208);
			this.tbLowCreditMessage.MaxLength = 255;
			this.tbLowCreditMessage.Multiline = true;
			this.tbLowCreditMessage.Name = "tbLowCreditMessage";
			this.tbLowCreditMessage.Size = new System.Drawing.Size(412, 48);
			this.tbLowCreditMessage.TabIndex = 9;
			// 
			// tbNoCreditMessage
			// 
			this.tbNoCreditMessage.Location = new System.Drawing.Point(8, 116);
			this.tbNoCreditMessage.MaxLength = 255;
			this.tbNoCreditMessage.Multiline = true;
			this.tbNoCreditMessage.Name = "tbNoCreditMessage";
			this.tbNoCreditMessage.Size = new System.Drawing.Size(412, 48);
			this.tbNoCreditMessage.TabIndex = 6;
			// 
			// lbWarningText
			// 
			this.lbWarningText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbWarningText.ForeColor = System.Drawing.Color.Blue;
			this.lbWarningText.Location = new System.Drawing.Point(12, 48);
			this.lbWarningText.Name = "lbWarningText";
			this.lbWarningText.Size = new System.Drawing.Size(216, 32);
			this.lbWarningText.TabIndex = 74;
			this.lbWarningText.Text = "Printing is allowed so long as the credit is greater than zero.";
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(4, 264);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(416, 4);
			this.groupBox2.TabIndex = 72;
			this.groupBox2.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(4, 172);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(416, 4);
			this.groupBox1.TabIndex = 71;
			this.groupBox1.TabStop = false;
			// 
			// panUpdateCredit
			// 
			this.panUpdateCredit.Controls.Add(this.lbNextAdjustDate);
			this.panUpdateCredit.Controls.Add(this.lbDays);
			this.panUpdateCredit.Controls.Add(this.lbEvery);
			this.panUpdateCredit.Controls.Add(this.nudCreditAdjustAmount);
			this.panUpdateCredit.Controls.Add(this.cbCreditUpdateAction);
			this.panUpdateCredit.Controls.Add(this.nudAdjustDays);
			this.panUpdateCredit.Location = new System.Drawing.Point(4, 292);
			this.panUpdateCredit.Name = "panUpdateCredit";
			this.panUpdateCredit.Size = new System.Drawing.Size(420, 64);
			this.panUpdateCredit.TabIndex = 70;
			// 
			// lbNextAdjustDate
			// 
			this.lbNextAdjustDate.Location = new System.Drawing.Point(8, 40);
			this.lbNextAdjustDate.Name = "lbNextAdjustDate";
			this.lbNextAdjustDate.Size = new System.Drawing.Size(404, 16);
			this.lbNextAdjustDate.TabIndex = 6;
			// 
			// lbDays
			// 
			this.lbDays.Location = new System.Drawing.Point(364, 10);
			this.lbDays.Name = "lbDays";
			this.lbDays.Size = new System.Drawing.Size(48, 16);
			this.lbDays.TabIndex = 4;
			this.lbDays.Text = "days.";
			// 
			// lbEvery
			// 
			this.lbEvery.Location = new System.Drawing.Point(220, 12);
			this.lbEvery.Name = "lbEvery";
			this.lbEvery.Size = new System.Drawing.Size(64, 16);
			this.lbEvery.TabIndex = 2;
			this.lbEvery.Text = "USD every";
			// 
			// nudCreditAdjustAmount
			// 
			this.nudCreditAdjustAmount.DecimalPlaces = 2;
			this.nudCreditAdjustAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.nudCreditAdjustAmount.Increment = new System.Decimal(new int[] {
																					1,
																					0,
																					0,
																					131072});
			this.nudCreditAdjustAmount.Location = new System.Drawing.Point(132, 8);
			this.nudCreditAdjustAmount.Maximum = new System.Decimal(new int[] {
																				 100000,
																				 0,
																				 0,
																				 0});
			this.nudCreditAdjustAmount.Name = "nudCreditAdjustAmount";
			this.nudCreditAdjustAmount.Size = new System.Drawing.Size(84, 20);
			this.nudCreditAdjustAmount.TabIndex = 1;
			// 
			// cbCreditUpdateAction
			// 
			this.cbCreditUpdateAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCreditUpdateAction.Items.AddRange(new object[] {
																	  "Reset credit to",
																	  "Increase credit by"});
			this.cbCreditUpdateAction.Location = new System.Drawing.Point(8, 8);
			this.cbCreditUpdateAction.Name = "cbCreditUpdateAction";
			this.cbCreditUpdateAction.Size = new System.Drawing.Size(121, 21);
			this.cbCreditUpdateAction.TabIndex = 0;
			// 
			// nudAdjustDays
			// 
			this.nudAdjustDays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.nudAdjustDays.Location = new System.Drawing.Point(288, 8);
			this.nudAdjustDays.Maximum = new System.Decimal(new int[] {
																		  400,
																		  0,
																		  0,
																		  0});
			this.nudAdjustDays.Minimum = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.nudAdjustDays.Name = "nudAdjustDays";
			this.nudAdjustDays.Size = new System.Drawing.Size(72, 20);
			this.nudAdjustDays.TabIndex = 3;
			this.nudAdjustDays.Value = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			// 
			// cbAutoUpdateCredit
			// 
			this.cbAutoUpdateCredit.Location = new System.Drawing.Point(8, 272);
			this.cbAutoUpdateCredit.Name = "cbAutoUpdateCredit";
			this.cbAutoUpdateCredit.Size = new System.Drawing.Size(116, 20);
			this.cbAutoUpdateCredit.TabIndex = 10;
			this.cbAutoUpdateCredit.Text = "Auto update credit";
			this.cbAutoUpdateCredit.CheckedChanged += new System.EventHandler(this.cbAutoUpdateCredit_CheckedChanged);
			// 
			// lbUSD
			// 
			this.lbUSD.Location = new System.Drawing.Point(320, 188);
			this.lbUSD.Name = "lbUSD";
			this.lbUSD.Size = new System.Drawing.Size(56, 16);
			this.lbUSD.TabIndex = 67;
			this.lbUSD.Text = "USD.";
			// 
			// nudLowCreditThreshold
			// 
			this.nudLowCreditThreshold.DecimalPlaces = 2;
			this.nudLowCreditThreshold.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.nudLowCreditThreshold.Increment = new System.Decimal(new int[] {
																					1,
																					0,
																					0,
																					131072});
			this.nudLowCreditThreshold.Location = new System.Drawing.Point(224, 184);
			this.nudLowCreditThreshold.Maximum = new System.Decimal(new int[] {
																				  100000,
																				  0,
																				  0,
																				  0});
			this.nudLowCreditThreshold.Name = "nudLowCreditThreshold";
			this.nudLowCreditThreshold.Size = new System.Drawing.Size(92, 20);
			this.nudLowCreditThreshold.TabIndex = 8;
			// 
			// cbLowCreditSendAlert
			// 
			this.cbLowCreditSendAlert.Location = new System.Drawing.Point(8, 184);
			this.cbLowCreditSendAlert.Name = "cbLowCreditSendAlert";
			this.cbLowCreditSendAlert.Size = new System.Drawing.Size(208, 20);
			this.cbLowCreditSendAlert.TabIndex = 7;
			this.cbLowCreditSendAlert.Text = "Send low credit warning message at";
			this.cbLowCreditSendAlert.CheckedChanged += new System.EventHandler(this.cbLowCreditSendAlert_CheckedChanged);
			// 
			// cbCreditSendAlert
			// 
			this.cbCreditSendAlert.Location = new System.Drawing.Point(8, 96);
			this.cbCreditSendAlert.Name = "cbCreditSendAlert";
			this.cbCreditSendAlert.Size = new System.Drawing.Size(280, 16);
			this.cbCreditSendAlert.TabIndex = 5;
			this.cbCreditSendAlert.Text = "Send warning message when credit reaches zero.";
			this.cbCreditSendAlert.CheckedChanged += new System.EventHandler(this.cbCreditSendAlert_CheckedChanged);
			// 
			// nudCurrentCredit
			// 
			this.nudCurrentCredit.DecimalPlaces = 2;
			this.nudCurrentCredit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.nudCurrentCredit.Increment = new System.Decimal(new int[] {
																			   1,
																			   0,
																			   0,
																			   131072});
			this.nudCurrentCredit.Location = new System.Drawing.Point(136, 20);
			this.nudCurrentCredit.Maximum = new System.Decimal(new int[] {
																			 100000,
																			 0,
																			 0,
																			 0});
			this.nudCurrentCredit.Name = "nudCurrentCredit";
			this.nudCurrentCredit.Size = new System.Drawing.Size(92, 20);
			this.nudCurrentCredit.TabIndex = 1;
			// 
			// lbCurrentCredit
			// 
			this.lbCurrentCredit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbCurrentCredit.Location = new System.Drawing.Point(8, 24);
			this.lbCurrentCredit.Name = "lbCurrentCredit";
			this.lbCurrentCredit.Size = new System.Drawing.Size(120, 16);
			this.lbCurrentCredit.TabIndex = 0;
			this.lbCurrentCredit.Text = "Current credit (USD)";
			// 
			// btnAddFiveDollars
			// 
			this.btnAddFiveDollars.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAddFiveDollars.Location = new System.Drawing.Point(272, 36);
			this.btnAddFiveDollars.Name = "btnAddFiveDollars";
			this.btnAddFiveDollars.Size = new System.Drawing.Size(92, 20);
			this.btnAddFiveDollars.TabIndex = 3;
			this.btnAddFiveDollars.Text = "Add USD 5";
			this.btnAddFiveDollars.Click += new System.EventHandler(this.btnAddFiveDollars_Click);
			// 
			// btnAddTenDollars
			// 
			this.btnAddTenDollars.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAddTenDollars.Location = new System.Drawing.Point(272, 56);
			this.btnAddTenDollars.Name = "btnAddTenDollars";
			this.btnAddTenDollars.Size = new System.Drawing.Size(92, 20);
			this.btnAddTenDollars.TabIndex = 4;
			this.btnAddTenDollars.Text = "Add USD 10";
			this.btnAddTenDollars.Click += new System.EventHandler(this.btnAddTenDollars_Click);
			// 
			// cbEnableCreditControl
			// 
			this.cbEnableCreditControl.Location = new System.Drawing.Point(12, 8);
			this.cbEnableCreditControl.Name = "cbEnableCreditControl";
			this.cbEnableCreditControl.Size = new System.Drawing.Size(156, 20);
			this.cbEnableCreditControl.TabIndex = 0;
			this.cbEnableCreditControl.Text = "Enable credit control";
			this.cbEnableCreditControl.CheckedChanged += new System.EventHandler(this.cbEnableCreditControl_CheckedChanged);
			// 
			// tpFileNameControl
			// 
			this.tpFileNameControl.Controls.Add(this.gbFilenameControl);
			this.tpFileNameControl.Controls.Add(this.cbEnableFilenameControl);
			this.tpFileNameControl.Location = new System.Drawing.Point(4, 22);
			this.tpFileNameControl.Name = "tpFileNameControl";
			this.tpFileNameControl.Size = new System.Drawing.Size(436, 394);
			this.tpFileNameControl.TabIndex = 2;
			this.tpFileNameControl.Text = "File Name Control";
			// 
			// gbFilenameControl
			// 
			this.gbFilenameControl.Controls.Add(this.lbFilenameHelp);
			this.gbFilenameControl.Controls.Add(this.gbFilenameSecurity);
			this.gbFilenameControl.Controls.Add(this.groupBox3);
			this.gbFilenameControl.Controls.Add(this.btnAddFilename);
			this.gbFilenameControl.Controls.Add(this.lboxFileNames);
			this.gbFilenameControl.Controls.Add(this.btnDeleteFilename);
			this.gbFilenameControl.Location = new System.Drawing.Point(4, 32);
			this.gbFilenameControl.Name = "gbFilenameControl";
			this.gbFilenameControl.Size = new System.Drawing.Size(428, 356);
			this.gbFilenameControl.TabIndex = 3;
			this.gbFilenameControl.TabStop = false;
			this.gbFilenameControl.Text = "File Name Control";
			// 
			// lbFilenameHelp
			// 
			this.lbFilenameHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbFilenameHelp.Location = new System.Drawing.Point(8, 20);
			this.lbFilenameHelp.Name = "lbFilenameHelp";
			this.lbFilenameHelp.Size = new System.Drawing.Size(412, 40);
			this.lbFilenameHelp.TabIndex = 80;
			this.lbFilenameHelp.Text = "List the file names you would like to monitor. You may opt to deny or allow print jobs that have these entries in the name field and send a message to the offending host.";
			// 
			// gbFilenameSecurity
			// 
			this.gbFilenameSecurity.Controls.Add(this.tbFilenameMessage);
			this.gbFilenameSecurity.Controls.Add(this.cbFilenameSendMessage);
			this.gbFilenameSecurity.Controls.Add(this.rbFilenameAllowPrinting);
			this.gbFilenameSecurity.Controls.Add(this.rbFilenameDenyPrinting);
			this.gbFilenameSecurity.Location = new System.Drawing.Point(8, 192);
			this.gbFilenameSecurity.Name = "gbFilenameSecurity";
			this.gbFilenameSecurity.Size = new System.Drawing.Size(412, 156);
			this.gbFilenameSecurity.TabIndex = 79;
			this.gbFilenameSecurity.TabStop = false;
			this.gbFilenameSecurity.Text = "Upon encountering a restricted file name...";
			// 
			// tbFilenameMessage
			// 
			this.tbFilenameMessage.Location = new System.Drawing.Point(8, 96);
			this.tbFilenameMessage.MaxLength = 255;
			this.tbFilenameMessage.Multiline = true;
			this.tbFilenameMessage.Name = "tbFilenameMessage";
			this.tbFilenameMessage.Size = new System.Drawing.Size(396, 48);
			this.tbFilenameMessage.TabIndex = 3;
			// 
			// cbFilenameSendMessage
			// 
			this.cbFilenameSendMessage.Location = new System.Drawing.Point(20, 72);
			this.cbFilenameSendMessage.Name = "cbFilenameSendMessage";
			this.cbFilenameSendMessage.Size = new System.Drawing.Size(196, 20);
			this.cbFilenameSendMessage.TabIndex = 2;
			this.cbFilenameSendMessage.Text = "Also, send the following message:";
			this.cbFilenameSendMessage.CheckedChanged += new System.EventHandler(this.cbFilenameSendMessage_CheckedChanged);
			// 
			// rbFilenameAllowPrinting
			// 
			this.rbFilenameAllowPrinting.Location = new System.Drawing.Point(20, 24);
			this.rbFilenameAllowPrinting.Name = "rbFilenameAllowPrinting";
			this.rbFilenameAllowPrinting.Size = new System.Drawing.Size(104, 20);
			this.rbFilenameAllowPrinting.TabIndex = 0;
			this.rbFilenameAllowPrinting.Text = "Allow printing";
			// 
			// rbFilenameDenyPrinting
			// 
			this.rbFilenameDenyPrinting.Location = new System.Drawing.Point(20, 44);
			this.rbFilenameDenyPrinting.Name = "rbFilenameDenyPrinting";
			this.rbFilenameDenyPrinting.Size = new System.Drawing.Size(104, 20);
			this.rbFilenameDenyPrinting.TabIndex = 1;
			this.rbFilenameDenyPrinting.Text = "Deny printing";
			// 
			// groupBox3
			// 
			this.groupBox3.Location = new System.Drawing.Point(6, 180);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(416, 4);
			this.groupBox3.TabIndex = 78;
			this.groupBox3.TabStop = false;
			// 
			// btnAddFilename
			// 
			this.btnAddFilename.Location = new System.Drawing.Point(340, 88);
			this.btnAddFilename.Name = "btnAddFilename";
			this.btnAddFilename.Size = new System.Drawing.Size(75, 23);
			this.btnAddFilename.TabIndex = 1;
			this.btnAddFilename.Text = "&Add...";
			this.btnAddFilename.Click += new System.EventHandler(this.btnAddFilename_Click);
			// 
			// lboxFileNames
			// 
			this.lboxFileNames.Location = new System.Drawing.Point(8, 64);
			this.lboxFileNames.Name = "lboxFileNames";
			this.lboxFileNames.Size = new System.Drawing.Size(320, 108);
			this.lboxFileNames.TabIndex = 0;
			// 
			// btnDeleteFilename
			// 
			this.btnDeleteFilename.Location = new System.Drawing.Point(340, 116);
			this.btnDeleteFilename.Name = "btnDeleteFilename";
			this.btnDeleteFilename.Size = new System.Drawing.Size(75, 23);
			this.btnDeleteFilename.TabIndex = 2;
			this.btnDeleteFilename.Text = "&Delete...";
			this.btnDeleteFilename.Click += new System.EventHandler(this.btnDeleteFilename_Click);
			// 
			// cbEnableFilenameControl
			// 
			this.cbEnableFilenameControl.Location = new System.Drawing.Point(12, 8);
			this.cbEnableFilenameControl.Name = "cbEnableFilenameControl";
			this.cbEnableFilenameControl.Size = new System.Drawing.Size(156, 20);
			this.cbEnableFilenameControl.TabIndex = 0;
			this.cbEnableFilenameControl.Text = "Enable file name control";
			this.cbEnableFilenameControl.CheckedChanged += new System.EventHandler(this.cbEnableFilenameControl_CheckedChanged);
			// 
			// tpPageCountControl
			// 
			this.tpPageCountControl.Controls.Add(this.gbPageCountControl);
			this.tpPageCountControl.Controls.Add(this.cbEnablePageCountControl);
			this.tpPageCountControl.Location = new System.Drawing.Point(4, 22);
			this.tpPageCountControl.Name = "tpPageCountControl";
			this.tpPageCountControl.Size = new System.Drawing.Size(436, 394);
			this.tpPageCountControl.TabIndex = 1;
			this.tpPageCountControl.Text = "Page Count Control";
			// 
			// gbPageCountControl
			// 
			this.gbPageCountControl.Controls.Add(this.nudPageCountThreshold);
			this.gbPageCountControl.Controls.Add(this.lbPageCountThreshold);
			this.gbPageCountControl.Controls.Add(this.lbPageCountHelp);
			this.gbPageCountControl.Controls.Add(this.gbPageCountSecurity);
			this.gbPageCountControl.Controls.Add(this.groupBox6);
			this.gbPageCountControl.Location = new System.Drawing.Point(4, 31);
			this.gbPageCountControl.Name = "gbPageCountControl";
			this.gbPageCountControl.Size = new System.Drawing.Size(428, 356);
			this.gbPageCountControl.TabIndex = 5;
			this.gbPageCountControl.TabStop = false;
			this.gbPageCountControl.Text = "Page Count Control";
			// 
			// nudPageCountThreshold
			// 
			this.nudPageCountThreshold.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.nudPageCountThreshold.Location = new System.Drawing.Point(152, 64);
			this.nudPageCountThreshold.Maximum = new System.Decimal(new int[] {
																				  10000,
																				  0,
																				  0,
																				  0});
			this.nudPageCountThreshold.Name = "nudPageCountThreshold";
			this.nudPageCountThreshold.Size = new System.Drawing.Size(76, 20);
			this.nudPageCountThreshold.TabIndex = 0;
			// 
			// lbPageCountThreshold
			// 
			this.lbPageCountThreshold.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbPageCountThreshold.Location = new System.Drawing.Point(12, 68);
			this.lbPageCountThreshold.Name = "lbPageCountThreshold";
			this.lbPageCountThreshold.Size = new System.Drawing.Size(136, 16);
			this.lbPageCountThreshold.TabIndex = 81;
			this.lbPageCountThreshold.Text = "Page count threshold";
			// 
			// lbPageCountHelp
			// 
			this.lbPageCountHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbPageCountHelp.Location = new System.Drawing.Point(8, 24);
			this.lbPageCountHelp.Name = "lbPageCountHelp";
			this.lbPageCountHelp.Size = new System.Drawing.Size(412, 32);
			this.lbPageCountHelp.TabIndex = 80;
			this.lbPageCountHelp.Text = "When a job exceeds the configured number of pages you may deny or allow printing " +
				"and send a warning message to the offending host.";
			// 
			// gbPageCountSecurity
			// 
			this.gbPageCountSecurity.Controls.Add(this.tbPageCountMessage);
			this.gbPageCountSecurity.Controls.Add(this.cbPageCountSendMessage);
			this.gbPageCountSecurity.Controls.Add(this.rbPageCountAllowPrinting);
			this.gbPageCountSecurity.Controls.Add(this.rbPageCountDenyPrinting);
			this.gbPageCountSecurity.Location = new System.Drawing.Point(8, 100);
			this.gbPageCountSecurity.Name = "gbPageCountSecurity";
			this.gbPageCountSecurity.Size = new System.Drawing.Size(412, 156);
			this.gbPageCountSecurity.TabIndex = 79;
			this.gbPageCountSecurity.TabStop = false;
			this.gbPageCountSecurity.Text = "Upon exceeding the configured page count...";
			// 
			// tbPageCountMessage
			// 
			this.tbPageCountMessage.Location = new System.Drawing.Point(8, 96);
			this.tbPageCountMessage.MaxLength = 255;
			this.tbPageCountMessage.Multiline = true;
			this.tbPageCountMessage.Name = "tbPageCountMessage";
			this.tbPageCountMessage.Size = new System.Drawing.Size(396, 48);
			this.tbPageCountMessage.TabIndex = 3;
			// 
			// cbPageCountSendMessage
			// 
			this.cbPageCountSendMessage.Location = new System.Drawing.Point(20, 72);
			this.cbPageCountSendMessage.Name = "cbPageCountSendMessage";
			this.cbPageCountSendMessage.Size = new System.Drawing.Size(196, 20);
			this.cbPageCountSendMessage.TabIndex = 2;
			this.cbPageCountSendMessage.Text = "Also, send the following message:";
			this.cbPageCountSendMessage.CheckedChanged += new System.EventHandler(this.cbPageCountSendMessage_CheckedChanged);
			// 
			// rbPageCountAllowPrinting
			// 
			this.rbPageCountAllowPrinting.Location = new System.Drawing.Point(20, 24);
			this.rbPageCountAllowPrinting.Name = "rbPageCountAllowPrinting";
			this.rbPageCountAllowPrinting.Size = new System.Drawing.Size(104, 20);
			this.rbPageCountAllowPrinting.TabIndex = 0;
			this.rbPageCountAllowPrinting.Text = "Allow printing";
			// 
			// rbPageCountDenyPrinting
			// 
			this.rbPageCountDenyPrinting.Location = new System.Drawing.Point(20, 44);
			this.rbPageCountDenyPrinting.Name = "rbPageCountDenyPrinting";
			this.rbPageCountDenyPrinting.Size = new System.Drawing.Size(104, 20);
			this.rbPageCountDenyPrinting.TabIndex = 1;
			this.rbPageCountDenyPrinting.Text = "Deny printing";
			// 
			// groupBox6
			// 
			this.groupBox6.Location = new System.Drawing.Point(6, 92);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(416, 4);
			this.groupBox6.TabIndex = 78;
			this.groupBox6.TabStop = false;
			// 
			// cbEnablePageCountControl
			// 
			this.cbEnablePageCountControl.Location = new System.Drawing.Point(12, 7);
			this.cbEnablePageCountControl.Name = "cbEnablePageCountControl";
			this.cbEnablePageCountControl.Size = new System.Drawing.Size(156, 20);
			this.cbEnablePageCountControl.TabIndex = 0;
			this.cbEnablePageCountControl.Text = "Enable page count control";
			this.cbEnablePageCountControl.CheckedChanged += new System.EventHandler(this.cbEnablePageCountControl_CheckedChanged);
			// 
			// tpPrinterAccess
			// 
			this.tpPrinterAccess.Controls.Add(this.clbPrinterAccess);
			this.tpPrinterAccess.Controls.Add(this.pbPrinterAccess);
			this.tpPrinterAccess.Controls.Add(this.lbText1);
			this.tpPrinterAccess.Location = new System.Drawing.Point(4, 22);
			this.tpPrinterAccess.Name = "tpPrinterAccess";
			this.tpPrinterAccess.Size = new System.Drawing.Size(436, 394);
			this.tpPrinterAccess.TabIndex = 3;
			this.tpPrinterAccess.Text = "Printer Access";
			// 
			// clbPrinterAccess
			// 
			this.clbPrinterAccess.CheckOnClick = true;
			this.clbPrinterAccess.Location = new System.Drawing.Point(9, 52);
			this.clbPrinterAccess.Name = "clbPrinterAccess";
			this.clbPrinterAccess.Size = new System.Drawing.Size(418, 334);
			this.clbPrinterAccess.TabIndex = 7;
			// 
			// pbPrinterAccess
			// 
			this.pbPrinterAccess.Image = ((System.Drawing.Image)(resources.GetObject("pbPrinterAccess.Image")));
			this.pbPrinterAccess.Location = new System.Drawing.Point(8, 8);
			this.pbPrinterAccess.Name = "pbPrinterAccess";
			this.pbPrinterAccess.Size = new System.Drawing.Size(32, 32);
			this.pbPrinterAccess.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbPrinterAccess.TabIndex = 6;
			this.pbPrinterAccess.TabStop = false;
			// 
			// lbText1
			// 
			this.lbText1.Location = new System.Drawing.Point(52, 8);
			this.lbText1.Name = "lbText1";
			this.lbText1.Size = new System.Drawing.Size(376, 36);
			this.lbText1.TabIndex = 5;
			this.lbText1.Text = "User has access only to the printers checked below. If you want to restrict acces" +
				"s to a certain printer simply uncheck the corresponding checkbox.";
			// 
			// frmUserSettings
			// 
			this.AcceptButton = this.btnClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(460, 513);
			this.Controls.Add(this.tcUserSettings);
			this.Controls.Add(this.gbLine);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.panCaption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmUserSettings";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "User Settings";
			this.Closed += new System.EventHandler(this.frmUserSettings_Closed);
			this.panCaption.ResumeLayout(false);
			this.panCaption.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbPrinter)).EndInit();
			this.tcUserSettings.ResumeLayout(false);
			this.tpCreditControl.ResumeLayout(false);
			this.gbCreditControl.ResumeLayout(false);
			this.gbCreditControl.PerformLayout();
			this.panUpdateCredit.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudCreditAdjustAmount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudAdjustDays)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudLowCreditThreshold)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCurrentCredit)).EndInit();
			this.tpFileNameControl.ResumeLayout(false);
			this.gbFilenameControl.ResumeLayout(false);
			this.gbFilenameSecurity.ResumeLayout(false);
			this.gbFilenameSecurity.PerformLayout();
			this.tpPageCountControl.ResumeLayout(false);
			this.gbPageCountControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudPageCountThreshold)).EndInit();
			this.gbPageCountSecurity.ResumeLayout(false);
			this.gbPageCountSecurity.PerformLayout();
			this.tpPrinterAccess.ResumeLayout(false);
			this.tpPrinterAccess.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbPrinterAccess)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Disabling `gbCreditControl` greys out every control inside it, while the children's own
		/// Enabled values are kept and apply again once the group is re-enabled. The low-credit
		/// threshold and the low-credit message both follow the same checkbox.
		/// </summary>
		private void UpdateCreditControl()
		{
			gbCreditControl.Enabled = cbEnableCreditControl.Checked;
			nudLowCreditThreshold.Enabled = cbLowCreditSendAlert.Checked;
			panUpdateCredit.Enabled = cbAutoUpdateCredit.Checked;
			tbNoCreditMessage.Enabled = cbCreditSendAlert.Checked;
			tbLowCreditMessage.Enabled = cbLowCreditSendAlert.Checked;
		}

		private void PopulateCreditControl()
		{
			this.cbEnableCreditControl.Checked = UserSettings.EnableCreditControl;

			// `NumericUpDown.Value` throws if the value is outside Minimum..Maximum. That range is
			// 0 to 100000 here, so a stored negative credit would fail in the constructor.
			this.nudCurrentCredit.Value = (decimal)UserSettings.Credit;
			this.cbCreditSendAlert.Checked = UserSettings.CreditSendAlert;
			this.tbNoCreditMessage.Text = UserSettings.NoCreditText;
			this.cbLowCreditSendAlert.Checked = UserSettings.LowCreditSendAlert;
			this.nudLowCreditThreshold.Value = (decimal)UserSettings.LowCreditThreshold;
			this.tbLowCreditMessage.Text = UserSettings.LowCreditText;

			// Checking `cbAutoUpdateCredit` on the next line also fires `UpdateCreditControl`,
			// which sets the same Enabled value.
			this.panUpdateCredit.Enabled = UserSettings.EnableAutoCredit;
			this.cbAutoUpdateCredit.Checked = UserSettings.EnableAutoCredit;

			// Index 0 is "Reset credit to" and index 1 is "Increase credit by".
			// `RefreshCreditControl` maps them back the same way.
			if (UserSettings.AutoCreditReset)
			{
				this.cbCreditUpdateAction.SelectedIndex = 0;
			}
			else
			{
				this.cbCreditUpdateAction.SelectedIndex = 1;
			}

			this.nudCreditAdjustAmount.Value = (decimal)UserSettings.AutoCreditAmount;
			// The stored day count must lie within 1 to 400, the range of `nudAdjustDays`.
			this.nudAdjustDays.Value = UserSettings.AutoAdjustDays;
			// `ToShortDateString` formats the date in the current culture.
			this.lbNextAdjustDate.Text = "Credit will be updated on " + 
				UserSettings.NextAdjustDate.ToShortDateString() + ".";

		}

		/// <summary>
		/// Mirrors `PopulateCreditControl`, copying each credit-tab control back into
		/// `UserSettings`.
		/// </summary>
		private void RefreshCreditControl()
		{
			UserSettings.EnableCreditControl = cbEnableCreditControl.Checked;

			UserSettings.Credit = (double)nudCurrentCredit.Value;
			UserSettings.CreditSendAlert = cbCreditSendAlert.Checked;
			UserSettings.NoCreditText = tbNoCreditMessage.Text;
			UserSettings.LowCreditSendAlert = this.cbLowCreditSendAlert.Checked;
			UserSettings.LowCreditThreshold = (double)nudLowCreditThreshold.Value;
			UserSettings.LowCreditText = tbLowCreditMessage.Text;
			
			// The next update is rescheduled from now only when automatic credit is turned on or
			// off or its interval changes; closing the dialog unchanged keeps the scheduled date.
			if (UserSettings.EnableAutoCredit != cbAutoUpdateCredit.Checked
				|| UserSettings.AutoAdjustDays != (int)nudAdjustDays.Value)
			{
				// Example: changing the interval from 7 to 30 days sets the next update to now
				// plus 30 days, keeping the current time of day.
				UserSettings.NextAdjustDate = DateTime.Now.AddDays((int)nudAdjustDays.Value);
			}
			// These assignments must follow the comparison above, which needs the old
			// `EnableAutoCredit` and `AutoAdjustDays` values.
			UserSettings.EnableAutoCredit = cbAutoUpdateCredit.Checked;
			UserSettings.AutoCreditReset = (cbCreditUpdateAction.SelectedIndex == 0);
			UserSettings.AutoCreditAmount = (double)nudCreditAdjustAmount.Value;
			UserSettings.AutoAdjustDays = (int)nudAdjustDays.Value;
		}


		/// <summary>
		/// All four credit checkboxes share this pattern: any toggle reapplies the whole enable
		/// logic.
		/// </summary>
		private void cbEnableCreditControl_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateCreditControl();
		}

		private void cbCreditSendAlert_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateCreditControl();
		}

		private void cbLowCreditSendAlert_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateCreditControl();
		}

		private void cbAutoUpdateCredit_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateCreditControl();
		}

		/// <summary>
		/// `Closed` fires however the form is closed, whatever its dialog result. So all four
		/// write-backs run on every close, and the form itself offers no way to discard edits.
		/// </summary>
		private void frmUserSettings_Closed(object sender, System.EventArgs e)
		{
			RefreshCreditControl();
			RefreshFilenameControl();
			RefreshPageCountControl();
            RefreshPrinterAccess();
		}

		/// <summary>
		/// As on the credit tab, disabling the group box disables the list, buttons and message box
		/// together.
		/// </summary>
		private void UpdateFilenameControl()
		{
			gbFilenameControl.Enabled = cbEnableFilenameControl.Checked;
			tbFilenameMessage.Enabled = cbFilenameSendMessage.Checked;
		}

		private void PopulateFilenameControl()
		{
			this.cbEnableFilenameControl.Checked = UserSettings.EnableFilenameControl;
			
			// Clearing first makes the list show exactly the stored names, in stored order.
			lboxFileNames.Items.Clear();
			foreach (string Filename in UserSettings.Filenames)
				lboxFileNames.Items.Add(Filename);
			
			// Exactly one radio button ends up checked, derived from the single
			// `FilenameDenyPrinting` flag.
			rbFilenameAllowPrinting.Checked = !UserSettings.FilenameDenyPrinting;
			rbFilenameDenyPrinting.Checked = UserSettings.FilenameDenyPrinting;
			cbFilenameSendMessage.Checked = UserSettings.FilenameSendAlert;
			tbFilenameMessage.Text = UserSettings.FilenameMessageText;
		}

		/// <summary>
		/// Replaces the stored name list with the list box items in display order. Repeated entries
		/// are kept.
		/// </summary>
		private void RefreshFilenameControl()
		{
			UserSettings.EnableFilenameControl = cbEnableFilenameControl.Checked;

			UserSettings.Filenames.Clear();
			foreach (string Filename in lboxFileNames.Items )
				UserSettings.Filenames.Add(Filename);

			// Deny is stored as "not allow", so deny is saved whenever the allow button is
			// unchecked.
			UserSettings.FilenameDenyPrinting = !rbFilenameAllowPrinting.Checked;
			UserSettings.FilenameSendAlert = cbFilenameSendMessage.Checked;
			UserSettings.FilenameMessageText = tbFilenameMessage.Text;
		}

		private void cbEnableFilenameControl_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateFilenameControl();
		}

		private void cbFilenameSendMessage_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateFilenameControl();
		}

		/// <summary>
		/// Opens `frmAddFilename` and adds its text to the list only on OK. Only an exactly empty
		/// string is rejected, so whitespace and repeated names are accepted.
		/// </summary>
		private void btnAddFilename_Click(object sender, System.EventArgs e)
		{
			frmAddFilename form;

			form = new frmAddFilename();
			if (form.ShowDialog() == DialogResult.OK)
			{
				if (form.tbFileName.Text != String.Empty)
				{
					lboxFileNames.Items.Add(form.tbFileName.Text);
				}
				else
				{
					MessageBox.Show("You cannot enter a blank string.",
						"Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			// A form shown with `ShowDialog` is not disposed on closing, so it is disposed here
			// explicitly.
			form.Dispose();
			form = null;
			UpdateFilenameControl();
		}

		private void btnDeleteFilename_Click(object sender, System.EventArgs e)
		{
			// `SelectedIndex` is -1 when no entry is selected, and nothing is deleted.
			if (lboxFileNames.SelectedIndex == -1)
				return;
			
			if (MessageBox.Show("Do you want to delete the string '" +
				lboxFileNames.SelectedItem.ToString() + "'?",
				"Printer Peer",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question)
				==DialogResult.No)
				return;

			// The list box is edited now, but `UserSettings.Filenames` changes only when the form
			// closes.
			lboxFileNames.Items.RemoveAt(lboxFileNames.SelectedIndex);
			UpdateFilenameControl();
		}

		/// <summary>
		/// The `Value` setter throws past Maximum (100000), and the empty catch leaves the credit
		/// unchanged. The same holds for the 5 and 10 buttons. For example, 99999.50 + 1 would be
		/// 100000.50, so the credit stays at 99999.50.
		/// </summary>
		private void btnAddOneDollar_Click(object sender, System.EventArgs e)
		{
			try 
			{
				nudCurrentCredit.Value += 1;
			}
			catch
			{}
		}

		private void btnAddFiveDollars_Click(object sender, System.EventArgs e)
		{
			try 
			{
				nudCurrentCredit.Value += 5;
			}
			catch
			{}
		}

		private void btnAddTenDollars_Click(object sender, System.EventArgs e)
		{
			try 
			{
				nudCurrentCredit.Value += 10;
			}
			catch
			{}
		}

		/// <summary>
		/// Same enable pattern as the filename tab: the group follows the enable checkbox, and the
		/// message box follows the send-message checkbox.
		/// </summary>
		private void UpdatePageCountControl()
		{
			gbPageCountControl.Enabled = cbEnablePageCountControl.Checked;
			tbPageCountMessage.Enabled = cbPageCountSendMessage.Checked;
		}

		private void PopulatePageCountControl()
		{
			cbEnablePageCountControl.Checked = UserSettings.EnablePageCountControl;
			// The stored threshold must lie within 0 to 10000, or setting `Value` throws.
			nudPageCountThreshold.Value = UserSettings.PageCountThreshold;
			rbPageCountAllowPrinting.Checked = !UserSettings.PageCountDenyPrinting;
			rbPageCountDenyPrinting.Checked = UserSettings.PageCountDenyPrinting;
			cbPageCountSendMessage.Checked = UserSettings.PageCountSendAlert;
			tbPageCountMessage.Text = UserSettings.PageCountMessageText;
		}

		private void RefreshPageCountControl()
		{
			UserSettings.EnablePageCountControl = cbEnablePageCountControl.Checked;
			// The control shows no decimal places, so the cast yields the whole page count the
			// user chose.
			UserSettings.PageCountThreshold = (int)nudPageCountThreshold.Value;
			UserSettings.PageCountDenyPrinting = !rbPageCountAllowPrinting.Checked;
			UserSettings.PageCountSendAlert = cbPageCountSendMessage.Checked;
			UserSettings.PageCountMessageText = tbPageCountMessage.Text;
		}

		private void cbEnablePageCountControl_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdatePageCountControl();
		}

		private void cbPageCountSendMessage_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdatePageCountControl();		
		}

		/// <summary>
		/// Lists every configured printer, checked unless its name exactly matches an entry in
		/// `DeniedPrinters`, using case-sensitive string equality. Denied names that match no
		/// configured printer are not shown.
		/// </summary>
		private void PopulatePrinterAccess()
		{
			bool Denied;
			foreach (_tagPrinterSettings Printer in ConfiguredPrinters)
			{
				Denied = false;
				foreach (string DeniedPrinter in UserSettings.DeniedPrinters)
				{
					if (Printer.PrinterName == DeniedPrinter)
					{
						Denied = true;
						break;
					}
				}
				this.clbPrinterAccess.Items.Add(Printer.PrinterName, !Denied);
			}
		}

		/// <summary>
		/// Rebuilds `DeniedPrinters` from the unchecked entries only. Denied names that were not
		/// listed in the box are therefore dropped on close.
		/// </summary>
		private void RefreshPrinterAccess()
		{
			this.UserSettings.DeniedPrinters.Clear();
			foreach (object objListEntry in this.clbPrinterAccess.Items)
			{
				// `IndexOf` finds the position of the entry, and `GetItemCheckState` reads the
				// check state at that position.
				if (this.clbPrinterAccess.GetItemCheckState((this.clbPrinterAccess.Items.IndexOf(objListEntry)))==CheckState.Unchecked)
				{
					this.UserSettings.DeniedPrinters.Add(objListEntry.ToString());													  
				}
			}
		}

	}
}
