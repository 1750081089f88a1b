/*
 * Shows a modal reminder for an evaluation copy and lets the user either keep evaluating or open
 * the online store and exit the application. Load turns the stored day counts into text, and Paint
 * turns them into a bar behind the days label. The form refuses to close until Continue sets
 * LegitimateClosing. Continue stays disabled until one of the radio buttons changes state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrinterPeer
{
	public class frmRegister : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbText1;
		private System.ComponentModel.IContainer components = null;
		private int DaysRemaining;
		private int TotalDays;
		private bool TimeLimitedLicense;
		private System.Windows.Forms.Panel panCaption;
		private System.Windows.Forms.Label lbTitle2;
		private System.Windows.Forms.Label lbTitle1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label lbDaysRemaining;
		private System.Windows.Forms.RadioButton rbContinueEvaluation;
		private System.Windows.Forms.GroupBox gbSeparator1;
		internal System.Windows.Forms.RadioButton rbBuyNow;
		private System.Windows.Forms.Label lbText2;
		private System.Windows.Forms.GroupBox gbSeparator2;
		private System.Windows.Forms.Button btnContinue;
		private System.Windows.Forms.GroupBox gbSeparator3;
		/// <summary>
		/// Only the Continue click sets this; while it is false, every close request is canceled.
		/// </summary>
		bool LegitimateClosing;

		public frmRegister( int DaysRemaining, int TotalDays, bool TimeLimitedLicense )
		{
			InitializeComponent();
			this.DaysRemaining = DaysRemaining;
			this.TotalDays  = TotalDays ;
			this.TimeLimitedLicense = TimeLimitedLicense;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRegister));
			this.btnContinue = new System.Windows.Forms.Button();
			this.lbText1 = new System.Windows.Forms.Label();
			this.panCaption = new System.Windows.Forms.Panel();
			this.lbTitle2 = new System.Windows.Forms.Label();
			this.lbTitle1 = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.lbDaysRemaining = new System.Windows.Forms.Label();
			this.rbContinueEvaluation = new System.Windows.Forms.RadioButton();
			this.gbSeparator1 = new System.Windows.Forms.GroupBox();
			this.gbSeparator2 = new System.Windows.Forms.GroupBox();
			this.rbBuyNow = new System.Windows.Forms.RadioButton();
			this.lbText2 = new System.Windows.Forms.Label();
			this.gbSeparator3 = new System.Windows.Forms.GroupBox();
			this.panCaption.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// btnContinue
			// 
			this.btnContinue.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnContinue.Enabled = false;
			this.btnContinue.Location = new System.Drawing.Point(356, 256);
			this.btnContinue.Name = "btnContinue";
			this.btnContinue.Size = new System.Drawing.Size(80, 24);
			this.btnContinue.TabIndex = 0;
			this.btnContinue.Text = "&Continue >";
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			// 
			// lbText1
			// 
			this.lbText1.Location = new System.Drawing.Point(32, 124);
			this.lbText1.Name = "lbText1";
			this.lbText1.Size = new System.Drawing.Size(420, 44);
			this.lbText1.TabIndex = 1;
			this.lbText1.Text = "You are allowed to test this demo version free of charge. Some features of the fu" +
				"ll version are crippled. The program will cease to function when the expiration" +
				" period is over.";
			// 
			// panCaption
			// 
			this.panCaption.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panCaption.Controls.Add(this.lbTitle2);
			this.panCaption.Controls.Add(this.lbTitle1);
			this.panCaption.Controls.Add(this.pictureBox2);
			this.panCaption.Dock = System.Windows.Forms.DockStyle.Top;
			this.panCaption.Location = new System.Drawing.Point(0, 0);
			this.panCaption.Name = "panCaption";
			this.panCaption.Size = new System.Drawing.Size(470, 56);
			this.panCaption.TabIndex = 9;
			// 
			// lbTitle2
			// 
			this.lbTitle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbTitle2.ForeColor = System.Drawing.Color.Red;
			this.lbTitle2.Location = new System.Drawing.Point(16, 28);
			this.lbTitle2.Name = "lbTitle2";
			this.lbTitle2.Size = new System.Drawing.Size(404, 16);
			this.lbTitle2.TabIndex = 12;
			// 
			// lbTitle1
			// 
			this.lbTitle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbTitle1.ForeColor = System.Drawing.Color.Red;
			this.lbTitle1.Location = new System.Drawing.Point(16, 12);
			this.lbTitle1.Name = "lbTitle1";
			this.lbTitle1.Size = new System.Drawing.Size(404, 16);
			this.lbTitle1.TabIndex = 11;
			this.lbTitle1.Text = "Printer Peer Demo";
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(424, 12);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(32, 32);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox2.TabIndex = 13;
			this.pictureBox2.TabStop = false;
			// 
			// lbDaysRemaining
			// 
			this.lbDaysRemaining.BackColor = System.Drawing.Color.Transparent;
			this.lbDaysRemaining.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lbDaysRemaining.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbDaysRemaining.ForeColor = System.Drawing.Color.Black;
			this.lbDaysRemaining.Location = new System.Drawing.Point(18, 68);
			this.lbDaysRemaining.Name = "lbDaysRemaining";
			this.lbDaysRemaining.Size = new System.Drawing.Size(435, 20);
			this.lbDaysRemaining.TabIndex = 10;
			this.lbDaysRemaining.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lbDaysRemaining.UseMnemonic = false;
			// 
			// rbContinueEvaluation
			// 
			this.rbContinueEvaluation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rbContinueEvaluation.Location = new System.Drawing.Point(20, 96);
			this.rbContinueEvaluation.Name = "rbContinueEvaluation";
			this.rbContinueEvaluation.Size = new System.Drawing.Size(140, 20);
			this.rbContinueEvaluation.TabIndex = 11;
			this.rbContinueEvaluation.Text = "Continue evaluation";
			this.rbContinueEvaluation.CheckedChanged += new System.EventHandler(this.rbContinueEvaluation_CheckedChanged);
			// 
			// gbSeparator1
			// 
			this.gbSeparator1.Location = new System.Drawing.Point(32, 112);
			this.gbSeparator1.Name = "gbSeparator1";
			this.gbSeparator1.Size = new System.Drawing.Size(420, 8);
			this.gbSeparator1.TabIndex = 12;
			this.gbSeparator1.TabStop = false;
			// 
			// gbSeparator2
			// 
			this.gbSeparator2.Location = new System.Drawing.Point(31, 188);
			this.gbSeparator2.Name = "gbSeparator2";
			this.gbSeparator2.Size = new System.Drawing.Size(420, 8);
			this.gbSeparator2.TabIndex = 15;
			this.gbSeparator2.TabStop = false;
			// 
			// rbBuyNow
			// 
			this.rbBuyNow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rbBuyNow.Location = new System.Drawing.Point(19, 172);
			this.rbBuyNow.Name = "rbBuyNow";
			this.rbBuyNow.Size = new System.Drawing.Size(140, 20);
			this.rbBuyNow.TabIndex = 14;
			this.rbBuyNow.Text = "Buy Now!";
			this.rbBuyNow.CheckedChanged += new System.EventHandler(this.rbBuyNow_CheckedChanged);
			// 
			// lbText2
			// 
			this.lbText2.Location = new System.Drawing.Point(31, 200);
			this.lbText2.Name = "lbText2";
			this.lbText2.Size = new System.Drawing.Size(420, 32);
			this.lbText2.TabIndex = 13;
			this.lbText2.Text = "You will be directed to the Printer Peer online store, where you can use your cre" +
				"dit card to purchase the full version. ";
			// 
			// gbSeparator3
			// 
			this.gbSeparator3.Location = new System.Drawing.Point(7, 240);
			this.gbSeparator3.Name = "gbSeparator3";
			this.gbSeparator3.Size = new System.Drawing.Size(456, 8);
			this.gbSeparator3.TabIndex = 16;
			this.gbSeparator3.TabStop = false;
			// 
			// frmRegister
			// 
			this.AcceptButton = this.btnContinue;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(470, 289);
			this.ControlBox = false;
			this.Controls.Add(this.gbSeparator3);
			this.Controls.Add(this.gbSeparator2);
			this.Controls.Add(this.rbBuyNow);
			this.Controls.Add(this.lbText2);
			this.Controls.Add(this.gbSeparator1);
			this.Controls.Add(this.rbContinueEvaluation);
			this.Controls.Add(this.lbDaysRemaining);
			this.Controls.Add(this.panCaption);
			this.Controls.Add(this.lbText1);
			this.Controls.Add(this.btnContinue);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRegister";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Registration Reminder";
			this.TopMost = true;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmRegister_Paint);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRegister_Closing);
			this.Load += new System.EventHandler(this.frmRegister_Load);
			this.panCaption.ResumeLayout(false);
			this.panCaption.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Builds the subtitle from the executable's product version, so 2.1 build 40 reads
		/// "Version 2.1 Build 40 ...".
		/// </summary>
		void frmRegister_Load(object sender, EventArgs e)
		{
			System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Windows.Forms.Application.ExecutablePath);

			string ver = "Version ";
			ver += info.ProductMajorPart.ToString() + "." + info.ProductMinorPart.ToString() + " Build " + info.ProductBuildPart.ToString();
			ver += " for Windows NT/2000/XP/2003";

			this.lbTitle2.Text = ver;

			if (TimeLimitedLicense) {
				if (DaysRemaining > 0)
					lbDaysRemaining.Text = "You have " + DaysRemaining + " days of the evaluation period remaining.";
				else {
					lbDaysRemaining.Text = "Evaluation period is over.";
					rbContinueEvaluation.Enabled = false;
					// Checking this fires its CheckedChanged, which enables Continue without the
					// user doing anything.
					rbBuyNow.Checked = true;
				}
			} 
			else {
				lbDaysRemaining.Text = "You are evaluating Printer Peer.";
			}
		}

		void frmRegister_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = !LegitimateClosing;
		}

		void rbContinueEvaluation_CheckedChanged(object sender, EventArgs e)
		{
			btnContinue.Enabled = true;
		}

		void rbBuyNow_CheckedChanged(object sender, EventArgs e)
		{
			btnContinue.Enabled = true;
		}

		void btnContinue_Click(object sender, EventArgs e)
		{
			// This is set first because both Close and Application.Exit pass through the Closing
			// handler, which would otherwise cancel them.
			LegitimateClosing = true;
			if (rbContinueEvaluation.Checked) {
				this.Close();
			} 
			else {
				System.Diagnostics.Process.Start( "http://www.store.example/onlineorder.html" );
				Application.Exit();
			}
		}

		void frmRegister_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int x = lbDaysRemaining.Left;
			int y = lbDaysRemaining.Top;
			int h = lbDaysRemaining.Height;
			// Width of the shaded part, scaled to the label: 10 of 30 days on a 435-pixel label
			// gives 4350 / 30 = 145. Multiplying first keeps integer precision, and TotalDays must
			// be nonzero.
			int d = DaysRemaining * lbDaysRemaining.Width / this.TotalDays;
			e.Graphics.FillRectangle( new SolidBrush(Color.MistyRose), x, y, d, h );
			e.Graphics.FillRectangle( new SolidBrush(Color.White), x + d, y, lbDaysRemaining.Width - d, h );

		}
	}
}
