/*
 * Lets the user pick a local group and then one or more of its member accounts, both read through
 * WMI. Load fills the group box. Each group change reruns the member query and refills the list,
 * and the list's selection enables or disables OK. Callers read the chosen names from the public
 * lboxUsers. Query failures are swallowed, so they show up only as empty lists.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.DirectoryServices;
using Microsoft.Win32;
using System.Management;

namespace PrinterPeer
{
	public class frmSelectMultipleUsers : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panCaption;
		private System.Windows.Forms.Label lbTitle2;
		private System.Windows.Forms.Label lbTitle1;
		private System.Windows.Forms.PictureBox pbPrinter;
		private System.Windows.Forms.GroupBox gbLine;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.ListBox lboxUsers;
		private System.Windows.Forms.Timer tmTimer;
		private System.Windows.Forms.Label lbSelectUserGroup;
		private System.Windows.Forms.Label lbSelectUsers;
		private System.Windows.Forms.ComboBox cbGroups;
		private System.ComponentModel.IContainer components;

		public frmSelectMultipleUsers()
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


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectMultipleUsers));
			this.panCaption = new System.Windows.Forms.Panel();
			this.lbTitle2 = new System.Windows.Forms.Label();
			this.lbTitle1 = new System.Windows.Forms.Label();
			this.pbPrinter = new System.Windows.Forms.PictureBox();
			this.gbLine = new System.Windows.Forms.GroupBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lboxUsers = new System.Windows.Forms.ListBox();
			this.tmTimer = new System.Windows.Forms.Timer(this.components);
			this.cbGroups = new System.Windows.Forms.ComboBox();
			this.lbSelectUserGroup = new System.Windows.Forms.Label();
			this.lbSelectUsers = new System.Windows.Forms.Label();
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
			this.panCaption.Size = new System.Drawing.Size(374, 40);
			this.panCaption.TabIndex = 7;
			// 
			// lbTitle2
			// 
			this.lbTitle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbTitle2.Location = new System.Drawing.Point(16, 20);
			this.lbTitle2.Name = "lbTitle2";
			this.lbTitle2.Size = new System.Drawing.Size(248, 16);
			this.lbTitle2.TabIndex = 1;
			this.lbTitle2.Text = "Select a group then one or more users";
			// 
			// lbTitle1
			// 
			this.lbTitle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbTitle1.Location = new System.Drawing.Point(16, 4);
			this.lbTitle1.Name = "lbTitle1";
			this.lbTitle1.Size = new System.Drawing.Size(128, 16);
			this.lbTitle1.TabIndex = 0;
			this.lbTitle1.Text = "Select Multiple Users";
			// 
			// pbPrinter
			// 
			this.pbPrinter.Image = ((System.Drawing.Image)(resources.GetObject("pbPrinter.Image")));
			this.pbPrinter.Location = new System.Drawing.Point(308, 4);
			this.pbPrinter.Name = "pbPrinter";
			this.pbPrinter.Size = new System.Drawing.Size(32, 32);
			this.pbPrinter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbPrinter.TabIndex = 0;
			this.pbPrinter.TabStop = false;
			// 
			// gbLine
			// 
			this.gbLine.Location = new System.Drawing.Point(8, 280);
			this.gbLine.Name = "gbLine";
			this.gbLine.Size = new System.Drawing.Size(356, 4);
			this.gbLine.TabIndex = 54;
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
			// lboxUsers
			// 
			this.lboxUsers.Location = new System.Drawing.Point(8, 96);
			this.lboxUsers.Name = "lboxUsers";
			this.lboxUsers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lboxUsers.Size = new System.Drawing.Size(356, 173);
			this.lboxUsers.TabIndex = 0;
			this.lboxUsers.SelectedIndexChanged += new System.EventHandler(this.lboxUsers_SelectedIndexChanged);
			// 
			// tmTimer
			// 
			this.tmTimer.Enabled = true;
			this.tmTimer.Interval = 50;
			this.tmTimer.Tick += new System.EventHandler(this.tmTimer_Tick);
			// 
			// cbGroups
			// 
			this.cbGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbGroups.Location = new System.Drawing.Point(116, 48);
			this.cbGroups.Name = "cbGroups";
			this.cbGroups.Size = new System.Drawing.Size(248, 21);
			this.cbGroups.TabIndex = 55;
			this.cbGroups.SelectedIndexChanged += new System.EventHandler(this.cbGroups_SelectedIndexChanged);
			// 
			// lbSelectUserGroup
			// 
			this.lbSelectUserGroup.Location = new System.Drawing.Point(8, 52);
			this.lbSelectUserGroup.Name = "lbSelectUserGroup";
			this.lbSelectUserGroup.Size = new System.Drawing.Size(100, 16);
			this.lbSelectUserGroup.TabIndex = 56;
			this.lbSelectUserGroup.Text = "Select user group:";
			// 
			// lbSelectUsers
			// 
			this.lbSelectUsers.Location = new System.Drawing.Point(8, 76);
			this.lbSelectUsers.Name = "lbSelectUsers";
			this.lbSelectUsers.Size = new System.Drawing.Size(352, 16);
			this.lbSelectUsers.TabIndex = 57;
			this.lbSelectUsers.Text = "Select one or more users (Use SHIFT / CTRL for a multiple selection)";
			// 
			// frmSelectMultipleUsers
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(374, 325);
			this.Controls.Add(this.lbSelectUsers);
			this.Controls.Add(this.lbSelectUserGroup);
			this.Controls.Add(this.cbGroups);
			this.Controls.Add(this.lboxUsers);
			this.Controls.Add(this.gbLine);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.panCaption);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelectMultipleUsers";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Multiple Users";
			this.Load += new System.EventHandler(this.frmSelectMultipleUsers_Load);
			this.panCaption.ResumeLayout(false);
			this.panCaption.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbPrinter)).EndInit();
			this.ResumeLayout(false);

		}

		void frmSelectMultipleUsers_Load(object sender, EventArgs e)
		{
			lboxUsers.Items.Add( "<< Retrieving group list. Please wait. >>" );
			// Lets the placeholder paint before the group query blocks the UI thread.
			Application.DoEvents();

			foreach(string group in GetGroups()) {
				cbGroups.Items.Add( group );
			}

			// A failed group query gives no groups, and then nothing to select.
			if (cbGroups.Items.Count > 0)
				cbGroups.SelectedIndex = 0;
			// Setting index 0 has already run the change handler. This call still clears the
			// placeholder when there are no groups; cbGroups.Text is then empty and no users are
			// listed.
			PopulateUsers();
		}

		void PopulateUsers()
		{
			lboxUsers.Items.Clear();
			lboxUsers.Items.Add( "<< Retrieving user list. Please wait. >>" );
			// Runs synchronously. The placeholder is removed as soon as the query returns.
			ArrayList Users = GetUsers( cbGroups.Text );
			lboxUsers.Items.Clear();
			foreach(string user in Users) {
				lboxUsers.Items.Add( user );
			}
		}

        ArrayList GetGroups() {
            ArrayList Groups = new ArrayList();
            SelectQuery query = new SelectQuery("SELECT * FROM Win32_Group");
            ManagementObjectSearcher mos = new ManagementObjectSearcher(query);

            // Any WMI error ends the loop silently and returns the names gathered before it.
            try {
                foreach (ManagementObject o in mos.Get()) {
                    Groups.Add( o.GetPropertyValue("Name").ToString() );
                }
            }
            catch (Exception) {
            }
            return Groups;
        }

        static string EscapeWql( string value )
        {
            if (value == null) return "";
            // Backslashes are doubled before quotes are escaped, so the backslash added for a
            // quote is not doubled again. For example, a"b becomes a\"b, and C:\x becomes C:\\x.
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        ArrayList GetUsers( string Group )
        {
            ArrayList Users = new ArrayList();
            // Uses the local machine name as the group's domain and follows Win32_GroupUser links
            // to Win32_UserAccount objects.
            RelatedObjectQuery query = new RelatedObjectQuery("ASSOCIATORS OF {Win32_Group.Domain=\"" + EscapeWql(Environment.MachineName) + "\",Name=\"" + EscapeWql(Group) + "\"} WHERE ResultClass = Win32_UserAccount AssocClass = Win32_GroupUser");
            ManagementObjectSearcher mos = new ManagementObjectSearcher(query);

            try {
                foreach (ManagementObject o in mos.Get()) {
                    Users.Add( o.GetPropertyValue("Name").ToString() );
                }
            }
            catch (Exception) {
            }
            return Users;
        }

 		void tmTimer_Tick(object sender, EventArgs e)
		{
			// Turns itself off on the first tick, 50 ms after start; it does nothing else.
			tmTimer.Enabled = false;
		}

		void cbGroups_SelectedIndexChanged(object sender, EventArgs e)
		{
			PopulateUsers();
			// The refilled list has no selection, so OK is disabled here.
			btnOK.Enabled = lboxUsers.SelectedItems.Count > 0;
		}

		void lboxUsers_SelectedIndexChanged(object sender, EventArgs e)
		{
			btnOK.Enabled = lboxUsers.SelectedItems.Count > 0;
		}
	}

	public class _tagDomainUser
	{
		public string Caption="", Description="", Name="";

		public _tagDomainUser( string Caption, string Description, string Name )
		{
			this.Caption = Caption; 
			this.Description = Description;
			this.Name = Name;
		}

		/// <summary>
		/// ListBox and ComboBox show this text for the item.
		/// </summary>
		public override string ToString()
		{
			return Caption;
		}
	}
}
