using System;
using System.IO;
using System.Windows.Forms;
using PrinterControl;

namespace PrinterPeer
{
	/// <summary>
	/// Checks the licence, reminds a demo user, asks for the password when one is set, then opens
	/// the main window.
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			LicenseCare.LicenseChecker lc = new LicenseCare.LicenseChecker(AppDomain.CurrentDomain.BaseDirectory + GlobalItems.LicenseFile, GlobalItems.DSAParameters);
			// Without a licence that allows running, only the licence window opens, as a dialog so
			// that its Cancel button closes it. A licence it copies into the program folder is read
			// at the next start.
			if (!lc.RunAllowed)
			{
				new frmLicenseTracker(lc).ShowDialog();
				return;
			}
			if (lc.TimeLimitedLicense())
			{
				frmRegister Reminder = new frmRegister(lc.GetDaysRemaining(), Convert.ToInt32(lc.License.GetValueByKey("ValidForDays")), true);
				Reminder.ShowDialog();
				// Buy Now opens the store page and ends the program; Application.Exit alone does not
				// stop Main from going on.
				if (Reminder.rbBuyNow.Checked)
					return;
			}

			// The same file the service reads; a missing one leaves the defaults.
			string SettingsFile = AppDomain.CurrentDomain.BaseDirectory + "PrinterPeer.config";
			SettingsManager Settings = new SettingsManager(SettingsFile);
			if (File.Exists(SettingsFile))
			{
				Settings.LoadFromFile();
			}

			// An empty password authenticates only when no password is set.
			if (!Settings.AuthenticatePassword(string.Empty))
			{
				frmPassword form = new frmPassword();
				if (form.ShowDialog() != DialogResult.OK)
					return;
				if (!Settings.AuthenticatePassword(form.tbPassword.Text))
				{
					MessageBox.Show("The password is not correct.", "Printer Peer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}

			int UserLimit = Convert.ToInt32(lc.License.GetValueByKey("UserLimit"));
			bool ProVersion = false;
			try
			{
				string Pro = lc.License.GetValueByKey("ProVersion");
				ProVersion = (Pro == "True") || (Pro == "1");
			}
			catch
			{
			}
			Application.Run(new frmMain(Settings, UserLimit, ProVersion, lc));
		}
	}
}
