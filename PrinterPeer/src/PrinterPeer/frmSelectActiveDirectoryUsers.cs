/*
 * Dialog that fills a sorted multi-select list with the account names of user objects found by a
 * directory search. On OK it copies the selected names into a public list for the caller. The
 * search runs synchronously during Load behind a placeholder line, and OK stays disabled until at
 * least one name is selected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.DirectoryServices;

namespace PrinterPeer
{
	/// <summary>
	/// Lists the user accounts of the default domain. After OK, the caller reads
	/// SelectedActiveDirectoryUsers.
	/// </summary>
	public class frmSelectActiveDirectoryUsers : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panCaption;
		private System.Windows.Forms.Label lbTitle2;
		private System.Windows.Forms.Label lbTitle1;
		private System.Windows.Forms.PictureBox pbUsers;
		private System.Windows.Forms.Label lbSelectUsers;
		private System.Windows.Forms.ListBox lboxUsers;
		private System.Windows.Forms.GroupBox gbLine;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Filled only by the OK click handler. The caller reads it after ShowDialog returns OK.
		/// </summary>
		public ArrayList SelectedActiveDirectoryUsers = new ArrayList();

		public frmSelectActiveDirectoryUsers()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectActiveDirectoryUsers));
			this.panCaption = new System.Windows.Forms.Panel();
			this.lbTitle2 = new System.Windows.Forms.Label();
			this.lbTitle1 = new System.Windows.Forms.Label();
			this.pbUsers = new System.Windows.Forms.PictureBox();
			this.lbSelectUsers = new System.Windows.Forms.Label();
			this.lboxUsers = new System.Windows.Forms.ListBox();
			this.gbLine = new System.Windows.Forms.GroupBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panCaption.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbUsers)).BeginInit();
			this.SuspendLayout();
			// 
			// panCaption
			// 
			this.panCaption.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.panCaption.Controls.Add(this.lbTitle2);
			this.panCaption.Controls.Add(this.lbTitle1);
			this.panCaption.Controls.Add(this.pbUsers);
			this.panCaption.Dock = System.Windows.Forms.DockStyle.Top;
			this.panCaption.Location = new System.Drawing.Point(0, 0);
			this.panCaption.Name = "panCaption";
			this.panCaption.Size = new System.Drawing.Size(374, 40);
			this.panCaption.TabIndex = 3;
			// 
			// lbTitle2
			// 
			this.lbTitle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle2.Location = new System.Drawing.Point(16, 20);
			this.lbTitle2.Name = "lbTitle2";
			this.lbTitle2.Size = new System.Drawing.Size(280, 16);
			this.lbTitle2.TabIndex = 1;
			this.lbTitle2.Text = "Select one or more users of the Active Directory";
			// 
			// lbTitle1
			// 
			this.lbTitle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbTitle1.Location = new System.Drawing.Point(16, 4);
			this.lbTitle1.Name = "lbTitle1";
			this.lbTitle1.Size = new System.Drawing.Size(200, 16);
			this.lbTitle1.TabIndex = 0;
			this.lbTitle1.Text = "Select Active Directory Users";
			// 
			// pbUsers
			// 
			this.pbUsers.Image = ((System.Drawing.Image)(resources.GetObject("pbUsers.Image")));
			this.pbUsers.Location = new System.Drawing.Point(308, 4);
			this.pbUsers.Name = "pbUsers";
			this.pbUsers.Size = new System.Drawing.Size(32, 32);
			this.pbUsers.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbUsers.TabIndex = 2;
			this.pbUsers.TabStop = false;
			// 
			// lbSelectUsers
			// 
			this.lbSelectUsers.Location = new System.Drawing.Point(8, 52);
			this.lbSelectUsers.Name = "lbSelectUsers";
			this.lbSelectUsers.Size = new System.Drawing.Size(352, 16);
			this.lbSelectUsers.TabIndex = 4;
			this.lbSelectUsers.Text = "Select one or more users (Use SHIFT / CTRL for a multiple selection)";
			// 
			// lboxUsers
			// 
			this.lboxUsers.Location = new System.Drawing.Point(8, 72);
			this.lboxUsers.Name = "lboxUsers";
			this.lboxUsers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lboxUsers.Size = new System.Drawing.Size(356, 199);
			this.lboxUsers.Sorted = true;
			this.lboxUsers.TabIndex = 0;
			this.lboxUsers.SelectedIndexChanged += new System.EventHandler(this.lboxUsers_SelectedIndexChanged);
			// 
			// gbLine
			// 
			this.gbLine.Location = new System.Drawing.Point(8, 280);
			this.gbLine.Name = "gbLine";
			this.gbLine.Size = new System.Drawing.Size(356, 4);
			this.gbLine.TabIndex = 5;
			this.gbLine.TabStop = false;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(96, 292);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(204, 292);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			// 
			// frmSelectActiveDirectoryUsers
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(374, 325);
			this.Controls.Add(this.lbSelectUsers);
			this.Controls.Add(this.lboxUsers);
			this.Controls.Add(this.gbLine);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.panCaption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelectActiveDirectoryUsers";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Active Directory Users";
			this.Load += new System.EventHandler(this.frmSelectActiveDirectoryUsers_Load);
			this.panCaption.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbUsers)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// A failed search leaves the list empty and shows why.
		/// </summary>
		private void frmSelectActiveDirectoryUsers_Load(object sender, System.EventArgs e)
		{
			lboxUsers.Items.Add( "<< Retrieving user list. Please wait. >>" );
			// Lets the placeholder line paint before the blocking directory search starts.
			Application.DoEvents();
			try
			{
				ArrayList Users = GetUsers();
				// Cleared only after the whole search has succeeded, so the placeholder stays
				// visible until then.
				lboxUsers.Items.Clear();
				foreach (string user in Users)
				{
					lboxUsers.Items.Add(user);
				}
			}
			catch (Exception ex)
			{
				lboxUsers.Items.Clear();
				MessageBox.Show("Error trying to retrieve the Active Directory users: " + ex.Message, "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The sAMAccountName of every user account in the default domain.
		/// </summary>
		private ArrayList GetUsers()
		{
			ArrayList Users = new ArrayList();
			// Matches objects that are both person and user, and loads only sAMAccountName.
			DirectorySearcher ds = new DirectorySearcher(new DirectoryEntry(), "(&(objectCategory=person)(objectClass=user))", new string[] { "sAMAccountName" });
			foreach (SearchResult sr in ds.FindAll())
			{
				// A result lacking the attribute is skipped, because reading index 0 of an empty
				// value collection would throw.
				if (sr.Properties["sAMAccountName"].Count > 0)
				{
					Users.Add(sr.Properties["sAMAccountName"][0].ToString());
				}
			}
			return Users;
		}

		private void lboxUsers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			btnOK.Enabled = lboxUsers.SelectedItems.Count > 0;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Runs before the form closes with OK, so the list is complete when ShowDialog
			// returns.
			foreach (string user in lboxUsers.SelectedItems)
			{
				SelectedActiveDirectoryUsers.Add(user);
			}
		}
	}
}
