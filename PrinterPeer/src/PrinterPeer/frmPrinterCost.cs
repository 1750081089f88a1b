/*
 * Modal dialog that shows one printer's per-page cost in a numeric box, captioned with the printer
 * name and a currency label. It returns OK or Cancel so the caller can decide whether to read the
 * new value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrinterPeer
{
	/// <summary>
	/// Edits the cost of one page on a printer. The caller sets and reads nudCostPerPage.
	/// </summary>
	public class frmPrinterCost : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panCaption;
		private System.Windows.Forms.Label lbTitle2;
		private System.Windows.Forms.Label lbTitle1;
		private System.Windows.Forms.PictureBox pbPrinter;
		private System.Windows.Forms.Label lbCostPerPage;
		/// <summary>
		/// Public so the caller can set it before ShowDialog and read it afterwards. It keeps two
		/// decimals, steps by 0.01 and stays within the default minimum of 0 and the maximum of
		/// 1000.
		/// </summary>
		public System.Windows.Forms.NumericUpDown nudCostPerPage;
		private System.Windows.Forms.Label lbCurrency;
		private System.Windows.Forms.GroupBox gbLine;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The labels exist only after InitializeComponent has run, so their text is set
		/// afterwards.
		/// </summary>
		public frmPrinterCost(string PrinterName, string GlobalCurrency)
		{
			InitializeComponent();
			this.lbTitle2.Text = "Set the cost of a page printed on " + PrinterName + ".";
			this.lbCurrency.Text = GlobalCurrency;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrinterCost));
			this.panCaption = new System.Windows.Forms.Panel();
			this.lbTitle2 = new System.Windows.Forms.Label();
			this.lbTitle1 = new System.Windows.Forms.Label();
			this.pbPrinter = new System.Windows.Forms.PictureBox();
			this.lbCostPerPage = new System.Windows.Forms.Label();
			this.nudCostPerPage = new System.Windows.Forms.NumericUpDown();
			this.lbCurrency = new System.Windows.Forms.Label();
			this.gbLine = new System.Windows.Forms.GroupBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panCaption.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbPrinter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCostPerPage)).BeginInit();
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
			this.panCaption.Size = new System.Drawing.Size(320, 40);
			this.panCaption.TabIndex = 4;
			// 
			// lbTitle2
			// 
			this.lbTitle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle2.Location = new System.Drawing.Point(16, 20);
			this.lbTitle2.Name = "lbTitle2";
			this.lbTitle2.Size = new System.Drawing.Size(256, 16);
			this.lbTitle2.TabIndex = 1;
			// 
			// lbTitle1
			// 
			this.lbTitle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle1.Location = new System.Drawing.Point(16, 4);
			this.lbTitle1.Name = "lbTitle1";
			this.lbTitle1.Size = new System.Drawing.Size(120, 16);
			this.lbTitle1.TabIndex = 0;
			this.lbTitle1.Text = "Cost per Page";
			// 
			// pbPrinter
			// 
			this.pbPrinter.Image = ((System.Drawing.Image)(resources.GetObject("pbPrinter.Image")));
			this.pbPrinter.Location = new System.Drawing.Point(280, 4);
			this.pbPrinter.Name = "pbPrinter";
			this.pbPrinter.Size = new System.Drawing.Size(32, 32);
			this.pbPrinter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbPrinter.TabIndex = 2;
			this.pbPrinter.TabStop = false;
			// 
			// lbCostPerPage
			// 
			this.lbCostPerPage.Location = new System.Drawing.Point(8, 60);
			this.lbCostPerPage.Name = "lbCostPerPage";
			this.lbCostPerPage.Size = new System.Drawing.Size(80, 16);
			this.lbCostPerPage.TabIndex = 5;
			this.lbCostPerPage.Text = "Cost per page";
			// 
			// nudCostPerPage
			// 
			this.nudCostPerPage.DecimalPlaces = 2;
			this.nudCostPerPage.Increment = new decimal(new int[] {
			1,
			0,
			0,
			131072});
			this.nudCostPerPage.Location = new System.Drawing.Point(96, 56);
			this.nudCostPerPage.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.nudCostPerPage.Name = "nudCostPerPage";
			this.nudCostPerPage.Size = new System.Drawing.Size(80, 20);
			this.nudCostPerPage.TabIndex = 0;
			// 
			// lbCurrency
			// 
			this.lbCurrency.Location = new System.Drawing.Point(184, 60);
			this.lbCurrency.Name = "lbCurrency";
			this.lbCurrency.Size = new System.Drawing.Size(40, 16);
			this.lbCurrency.TabIndex = 6;
			// 
			// gbLine
			// 
			this.gbLine.Location = new System.Drawing.Point(8, 92);
			this.gbLine.Name = "gbLine";
			this.gbLine.Size = new System.Drawing.Size(304, 4);
			this.gbLine.TabIndex = 7;
			this.gbLine.TabStop = false;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(69, 108);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(177, 108);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			// 
			// frmPrinterCost
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 143);
			this.Controls.Add(this.gbLine);
			this.Controls.Add(this.panCaption);
			this.Controls.Add(this.lbCostPerPage);
			this.Controls.Add(this.nudCostPerPage);
			this.Controls.Add(this.lbCurrency);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPrinterCost";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Printer Cost";
			this.panCaption.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbPrinter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCostPerPage)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
