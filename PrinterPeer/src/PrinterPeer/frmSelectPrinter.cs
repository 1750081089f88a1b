/*
 * Dialog that lists printer names from PrinterSpooler.GetPrinters in a sorted list and lets the
 * user pick one with OK or a double-click. The caller then reads the choice through
 * GetSelectedPrinter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrinterControl;

namespace PrinterPeer
{
	/// <summary>
	/// Lists the spooler's printers, local and network. After OK, the caller reads
	/// GetSelectedPrinter().
	/// </summary>
	public class frmSelectPrinter : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panCaption;
		private System.Windows.Forms.Label lbTitle2;
		private System.Windows.Forms.Label lbTitle1;
		private System.Windows.Forms.PictureBox pbPrinter;
		private System.Windows.Forms.ListBox lboxPrinters;
		private System.Windows.Forms.GroupBox gbLine;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public frmSelectPrinter()
		{
			InitializeComponent();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectPrinter));
			this.panCaption = new System.Windows.Forms.Panel();
			this.lbTitle2 = new System.Windows.Forms.Label();
			this.lbTitle1 = new System.Windows.Forms.Label();
			this.pbPrinter = new System.Windows.Forms.PictureBox();
			this.lboxPrinters = new System.Windows.Forms.ListBox();
			this.gbLine = new System.Windows.Forms.GroupBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panCaption.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbPrinter)).BeginInit();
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
			this.panCaption.TabIndex = 3;
			// 
			// lbTitle2
			// 
			this.lbTitle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle2.Location = new System.Drawing.Point(16, 20);
			this.lbTitle2.Name = "lbTitle2";
			this.lbTitle2.Size = new System.Drawing.Size(240, 16);
			this.lbTitle2.TabIndex = 1;
			this.lbTitle2.Text = "Select the printer you want to monitor.";
			// 
			// lbTitle1
			// 
			this.lbTitle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle1.Location = new System.Drawing.Point(16, 4);
			this.lbTitle1.Name = "lbTitle1";
			this.lbTitle1.Size = new System.Drawing.Size(100, 16);
			this.lbTitle1.TabIndex = 0;
			this.lbTitle1.Text = "Select Printer";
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
			// lboxPrinters
			// 
			this.lboxPrinters.Location = new System.Drawing.Point(8, 48);
			this.lboxPrinters.Name = "lboxPrinters";
			this.lboxPrinters.Size = new System.Drawing.Size(304, 173);
			this.lboxPrinters.Sorted = true;
			this.lboxPrinters.TabIndex = 0;
			this.lboxPrinters.DoubleClick += new System.EventHandler(this.lboxPrinters_DoubleClick);
			this.lboxPrinters.SelectedIndexChanged += new System.EventHandler(this.lboxPrinters_SelectedIndexChanged);
			// 
			// gbLine
			// 
			this.gbLine.Location = new System.Drawing.Point(8, 232);
			this.gbLine.Name = "gbLine";
			this.gbLine.Size = new System.Drawing.Size(304, 4);
			this.gbLine.TabIndex = 4;
			this.gbLine.TabStop = false;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(69, 248);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(177, 248);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			// 
			// frmSelectPrinter
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 283);
			this.Controls.Add(this.gbLine);
			this.Controls.Add(this.panCaption);
			this.Controls.Add(this.lboxPrinters);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelectPrinter";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Printer";
			this.Load += new System.EventHandler(this.frmSelectPrinter_Load);
			this.panCaption.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbPrinter)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmSelectPrinter_Load(object sender, System.EventArgs e)
		{
			// Only the name of each PrinterInfo is kept, so GetSelectedPrinter returns a name and
			// not the info object.
			foreach (PrinterSpooler.PrinterInfo p in PrinterSpooler.GetPrinters(false))
			{
				lboxPrinters.Items.Add(p.PrinterName);
			}
		}

		/// <summary>
		/// OK is enabled only while a printer is selected, so the caller always gets a name.
		/// </summary>
		private void lboxPrinters_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			btnOK.Enabled = lboxPrinters.SelectedIndex != -1;
		}

		private void lboxPrinters_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click on empty space leaves nothing selected. Returning here keeps the
			// dialog open instead of closing with OK and no printer.
			if (lboxPrinters.SelectedIndex == -1)
				return;
			// Setting DialogResult ends the modal loop the same way the OK button does.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		public string GetSelectedPrinter()
		{
			// Returns null when no item is selected.
			return (string)lboxPrinters.SelectedItem;
		}
	}
}
