/*
 * Shows a fixed-size modal dialog with one text box for a document name. OK and Cancel close it
 * only through their DialogResult values, also reached by Enter and Escape, and no code checks or
 * trims the text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrinterPeer
{
	/// <summary>
	/// Asks for a document name, or a part of one, that the user's print jobs are checked for.
	/// After OK, the caller reads tbFileName.
	/// </summary>
	public class frmAddFilename : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panCaption;
		private System.Windows.Forms.Label lbTitle2;
		private System.Windows.Forms.Label lbTitle1;
		private System.Windows.Forms.PictureBox pbFileName;
		private System.Windows.Forms.Label lbFileName;
		/// <summary>
		/// Public so the caller can read it after OK; input is capped at 100 characters.
		/// </summary>
		public System.Windows.Forms.TextBox tbFileName;
		private System.Windows.Forms.GroupBox gbLine;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;

		public frmAddFilename()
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
		/// <summary>
		/// AcceptButton and CancelButton make Enter and Escape close the dialog with OK or Cancel
		/// without any click handler.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddFilename));
			this.panCaption = new System.Windows.Forms.Panel();
			this.lbTitle2 = new System.Windows.Forms.Label();
			this.lbTitle1 = new System.Windows.Forms.Label();
			this.pbFileName = new System.Windows.Forms.PictureBox();
			this.lbFileName = new System.Windows.Forms.Label();
			this.tbFileName = new System.Windows.Forms.TextBox();
			this.gbLine = new System.Windows.Forms.GroupBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panCaption.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbFileName)).BeginInit();
			this.SuspendLayout();
			// 
			// panCaption
			// 
			this.panCaption.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panCaption.Controls.Add(this.lbTitle2);
			this.panCaption.Controls.Add(this.lbTitle1);
			this.panCaption.Controls.Add(this.pbFileName);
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
			this.lbTitle2.Size = new System.Drawing.Size(240, 16);
			this.lbTitle2.TabIndex = 1;
			this.lbTitle2.Text = "Type a document name or a part of it.";
			// 
			// lbTitle1
			// 
			this.lbTitle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle1.Location = new System.Drawing.Point(16, 4);
			this.lbTitle1.Name = "lbTitle1";
			this.lbTitle1.Size = new System.Drawing.Size(160, 16);
			this.lbTitle1.TabIndex = 0;
			this.lbTitle1.Text = "Add Document Name";
			// 
			// pbFileName
			// 
			this.pbFileName.Image = ((System.Drawing.Image)(resources.GetObject("pbFileName.Image")));
			this.pbFileName.Location = new System.Drawing.Point(280, 4);
			this.pbFileName.Name = "pbFileName";
			this.pbFileName.Size = new System.Drawing.Size(32, 32);
			this.pbFileName.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbFileName.TabIndex = 2;
			this.pbFileName.TabStop = false;
			// 
			// lbFileName
			// 
			this.lbFileName.Location = new System.Drawing.Point(8, 60);
			this.lbFileName.Name = "lbFileName";
			this.lbFileName.Size = new System.Drawing.Size(80, 16);
			this.lbFileName.TabIndex = 5;
			this.lbFileName.Text = "Document name";
			// 
			// tbFileName
			// 
			this.tbFileName.Location = new System.Drawing.Point(88, 56);
			this.tbFileName.MaxLength = 100;
			this.tbFileName.Name = "tbFileName";
			this.tbFileName.Size = new System.Drawing.Size(224, 20);
			this.tbFileName.TabIndex = 0;
			// 
			// gbLine
			// 
			this.gbLine.Location = new System.Drawing.Point(8, 92);
			this.gbLine.Name = "gbLine";
			this.gbLine.Size = new System.Drawing.Size(304, 4);
			this.gbLine.TabIndex = 6;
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
			// frmAddFilename
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 143);
			this.Controls.Add(this.gbLine);
			this.Controls.Add(this.panCaption);
			this.Controls.Add(this.lbFileName);
			this.Controls.Add(this.tbFileName);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAddFilename";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Document Name";
			this.panCaption.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbFileName)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
