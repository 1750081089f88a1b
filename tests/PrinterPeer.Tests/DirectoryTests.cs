/*
 * Checks two user-picker forms against real directory sources. The first test creates a local
 * group on the host with two users. The second starts the directory server under stubs/ldap
 * through its start script. Both tests show the form, read its list box, and compare the items in
 * order. The second test also selects items and clicks OK, then reads back the form's selection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static PrinterPeer.Tests.Reflect;

namespace PrinterPeer.Tests
{
	// The forms need DISPLAY. The directory stand-in is started here unless it runs already.
	public class DirectoryTests
	{
		[Fact]
		public void SelectMultipleUsersListsALocalGroupsUsers()
		{
			// A local group with one listed member and one user whose primary group it is (as root).
			Process.Start("sh", "-c \"groupadd -f ppprinting; id ppann || useradd -M -N -G ppprinting ppann; id ppbert || useradd -M -N -g ppprinting ppbert\" >/dev/null 2>&1").WaitForExit();
			using (frmSelectMultipleUsers form = new frmSelectMultipleUsers())
			{
				form.Show();
				ComboBox groups = Get<ComboBox>(form, "cbGroups");
				Assert.Contains("ppprinting", groups.Items.Cast<string>());
				groups.SelectedItem = "ppprinting";
				// Assert.Equal compares the two sequences in order, so the users must come back
				// sorted as ppann, ppbert.
				Assert.Equal(new[] { "ppann", "ppbert" }, form.lboxUsers.Items.Cast<string>());
			}
		}

		[Fact]
		public void SelectActiveDirectoryUsersListsTheDomainsUsersAndGivesBackThoseSelected()
		{
			string start = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../stubs/ldap/start.sh"));
			using (Process p = Process.Start("bash", start))
			{
				p.WaitForExit();
				Assert.Equal(0, p.ExitCode);
			}
			using (frmSelectActiveDirectoryUsers form = new frmSelectActiveDirectoryUsers())
			{
				form.Show();
				ListBox users = Get<ListBox>(form, "lboxUsers");
				Assert.Equal(new[] { "alice", "bob", "carol" }, users.Items.Cast<string>());
				// Selecting indexes 0 and 2 picks alice and carol and skips bob, so the result
				// shows that only selected items are returned.
				users.SetSelected(0, true);
				users.SetSelected(2, true);
				Get<Button>(form, "btnOK").PerformClick();
				Assert.Equal(new[] { "alice", "carol" }, form.SelectedActiveDirectoryUsers.Cast<string>());
			}
		}
	}
}
