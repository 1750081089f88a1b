/*
 * A dialog that lists archived log tables from an OLE DB database and returns the one chosen by
 * the caller. The list always begins with an entry for the live log, followed by the TableName of
 * each row in Archives. Selecting an entry sets CurrentTable, which the caller reads after OK or a
 * double-click. Delete... drops the selected archive table, removes its Archives row and reloads
 * the list.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using PrinterControl;

namespace PrinterPeer
{	
	public class frmSelectArchive : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ListBox lbArchives;
		private System.Windows.Forms.Button btnDelete;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Connection used for every query in this form; the constructor sets it before Load runs.
		/// </summary>
		public string ConnectionString;
		private System.Windows.Forms.Panel panCaption;
		private System.Windows.Forms.Label lbTitle2;
		private System.Windows.Forms.Label lbTitle1;
		private System.Windows.Forms.GroupBox gbLine;
		/// <summary>
		/// Table to view: "PrintLog" for the live log, otherwise an archive table name.
		/// </summary>
		public string CurrentTable;

		public frmSelectArchive(string ConnectionString)
		{
			InitializeComponent();
			this.ConnectionString = ConnectionString;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectArchive));
			this.btnOK = new System.Windows.Forms.Button();
			this.lbArchives = new System.Windows.Forms.ListBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.panCaption = new System.Windows.Forms.Panel();
			this.lbTitle2 = new System.Windows.Forms.Label();
			this.lbTitle1 = new System.Windows.Forms.Label();
			this.gbLine = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.panCaption.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(69, 248);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "&OK";
			// 
			// lbArchives
			// 
			this.lbArchives.Location = new System.Drawing.Point(8, 48);
			this.lbArchives.Name = "lbArchives";
			this.lbArchives.Size = new System.Drawing.Size(224, 173);
			this.lbArchives.TabIndex = 0;
			this.lbArchives.DoubleClick += new System.EventHandler(this.lbArchives_DoubleClick);
			this.lbArchives.SelectedIndexChanged += new System.EventHandler(this.lbArchives_SelectedIndexChanged);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(264, 4);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(32, 32);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox2.TabIndex = 10;
			this.pictureBox2.TabStop = false;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(177, 248);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(240, 64);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(75, 23);
			this.btnDelete.TabIndex = 1;
			this.btnDelete.Text = "&Delete...";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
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
			this.panCaption.Size = new System.Drawing.Size(320, 40);
			this.panCaption.TabIndex = 16;
			// 
			// lbTitle2
			// 
			this.lbTitle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle2.Location = new System.Drawing.Point(16, 20);
			this.lbTitle2.Name = "lbTitle2";
			this.lbTitle2.Size = new System.Drawing.Size(220, 16);
			this.lbTitle2.TabIndex = 1;
			this.lbTitle2.Text = "Select the archive you want to view.";
			// 
			// lbTitle1
			// 
			this.lbTitle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle1.Location = new System.Drawing.Point(16, 4);
			this.lbTitle1.Name = "lbTitle1";
			this.lbTitle1.Size = new System.Drawing.Size(80, 16);
			this.lbTitle1.TabIndex = 0;
			this.lbTitle1.Text = "Select Archive";
			// 
			// gbLine
			// 
			this.gbLine.Location = new System.Drawing.Point(8, 232);
			this.gbLine.Name = "gbLine";
			this.gbLine.Size = new System.Drawing.Size(304, 4);
			this.gbLine.TabIndex = 45;
			this.gbLine.TabStop = false;
			// 
			// frmSelectArchive
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(320, 283);
			this.Controls.Add(this.gbLine);
			this.Controls.Add(this.panCaption);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lbArchives);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelectArchive";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Archive";
			this.Load += new System.EventHandler(this.frmSelectArchive_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.panCaption.ResumeLayout(false);
			this.panCaption.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmSelectArchive_Load(object sender, System.EventArgs e)
		{
			PopulateArchiveList();
		}

		/// <summary>
		/// Reads all Archives rows and rebuilds the list. If the query fails, the error is logged
		/// and shown, and the list keeps its previous contents.
		/// </summary>
		private void PopulateArchiveList()
		{
			OleDbDataAdapter da = new OleDbDataAdapter("SELECT * FROM Archives", this.ConnectionString);
			DataSet ds = new DataSet();
			try
			{
				da.Fill(ds, "Archives");
			}
			catch(OleDbException ex)
			{
				LogManager.WriteLine(ex.Message, System.Diagnostics.EventLogEntryType.Error, 11011);
				MessageBox.Show("Error trying to retrieve archive list.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			this.lbArchives.Items.Clear();
			// Index 0 always stands for the live log; the selection handler and btnDelete_Click
			// rely on this position.
			lbArchives.Items.Add("[Current Log]");
			foreach(DataRow dr in ds.Tables["Archives"].Rows)
			{
				lbArchives.Items.Add(dr["TableName"]);
			}
			// Clear left no selection, so setting index 0 raises SelectedIndexChanged and resets
			// CurrentTable to "PrintLog".
			lbArchives.SelectedIndex = 0;
		}

		private void lbArchives_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lbArchives.SelectedIndex == 0)
			{
				this.CurrentTable = "PrintLog";
				return;
			}
				
			// Any index above 0 is an archive table name taken straight from the list entry.
			this.CurrentTable = (string)lbArchives.Items[lbArchives.SelectedIndex];
		}

		/// <summary>
		/// A double-click accepts the current selection, just as OK does.
		/// </summary>
		private void lbArchives_DoubleClick(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Drops the selected archive table and its Archives row, then lists the archives again.
		/// The live log at index 0 is never deleted.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (lbArchives.SelectedIndex < 1)
				return;
			string TableName = (string)lbArchives.Items[lbArchives.SelectedIndex];
			if (MessageBox.Show("Do you want to delete the archive " + TableName + "? This action cannot be undone.", "Printer Peer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;

			OleDbConnection Conn = new OleDbConnection(this.ConnectionString);
			try
			{
				Conn.Open();
				// A table name cannot be a parameter; this one was read from Archives.
				new OleDbCommand("DROP TABLE [" + TableName + "]", Conn).ExecuteNonQuery();
				// The row is removed only after the table drop succeeds; if the drop throws, the
				// Archives row stays listed.
				OleDbCommand OLECom = new OleDbCommand("DELETE FROM Archives WHERE TableName = ?", Conn);
				OLECom.Parameters.AddWithValue("@TableName", TableName);
				OLECom.ExecuteNonQuery();
			}
			catch(OleDbException ex)
			{
				LogManager.WriteLine(ex.Message, System.Diagnostics.EventLogEntryType.Error, 11014);
				MessageBox.Show("Error trying to delete the archive.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Conn.Close();
			}
			// The list is reloaded even after an error, so it shows what is actually in Archives.
			PopulateArchiveList();
		}
	}
}
