/*
 * Runs the built installer and native-image programs from bin/ as separate mono processes and
 * checks their console output and the files they leave behind. Each test first runs stubs/setup.sh
 * through the constructor. The Run helper captures stdout, and Installer prefixes the quoted
 * ServiceInstaller.exe path. Eventually polls for effects that appear after a process returns. The
 * last test installs the service and drives frmSettings' start, restart and stop handlers through
 * reflection. It then uninstalls the service, so registration state does not carry over.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PrinterControl;
using PrinterPeer;
using Xunit;
using static PrinterPeer.Tests.Reflect;

namespace PrinterPeer.Tests
{
	// ServiceInstaller.exe and NativeImageGenerator.exe run as processes on the programs in bin/,
	// through the InstallUtil and Ngen stand-ins that stubs/setup.sh puts into Mono's runtime folder.
	public class InstallerTests
	{
		/// <summary>
		/// Three levels up from the test binaries' folder is the repository root, which holds bin/
		/// and stubs/.
		/// </summary>
		static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../.."));
		static readonly string Bin = Path.Combine(Root, "bin");
		/// <summary>
		/// The installer leaves this file while the service is registered, and the file's content
		/// is the path of the service executable.
		/// </summary>
		const string Registered = "/var/lib/printerpeer/services/Printer Peer Service";

		public InstallerTests()
		{
			// xunit builds a new instance for each test, so the setup script runs again before
			// every test.
			Run("sh", Path.Combine(Root, "stubs/setup.sh"));
		}

		static string Run(string program, string arguments)
		{
			ProcessStartInfo psi = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
			using (Process p = Process.Start(psi))
			{
				// Reading all output before WaitForExit stops the child from blocking on a full
				// pipe while the parent waits for it to exit.
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}

		static string Installer(string argument)
		{
			return Run("mono", "\"" + Path.Combine(Bin, "ServiceInstaller.exe") + "\" " + argument);
		}

		// Waits for what a tool or the service does in its own time.
		static bool Eventually(Func<bool> condition)
		{
			// The loop polls up to 600 times with 100 ms sleeps, about 60 seconds. A final check
			// decides the result, so a timeout returns false instead of throwing.
			for (int i = 0; i < 600 && !condition(); i++)
				Thread.Sleep(100);
			return condition();
		}

		[Fact]
		public void InstallRegistersTheServiceAndUninstallRemovesIt()
		{
			// Done. is printed once InstallUtil has finished (its own output comes in between).
			Assert.Matches(@"(?s)^Installing Printer Peer Service\.\.\. .*\bDone\.\s*$", Installer("Install"));
			Assert.True(File.Exists(Registered));
			Assert.Equal(Path.Combine(Bin, "PrinterPeerService.exe"), File.ReadAllText(Registered));

			// Together with "Install" here and "install" later, "UNINSTALL" shows that the action
			// argument is matched without regard to case.
			Assert.Matches(@"(?s)^Uninstalling Printer Peer Service\.\.\. .*\bDone\.\s*$", Installer("UNINSTALL"));
			Assert.False(File.Exists(Registered));
		}

		[Fact]
		public void NoArgumentPrintsTheUsageAndAnUnknownOneNothingToDo()
		{
			Assert.Contains("Please specify action to perform ('install' or 'uninstall')", Installer(""));
			// An empty argument gives the usage text, while any word other than the two actions
			// gives the nothing-to-do message.
			Assert.Contains("Invalid parameter. Nothing to do.", Installer("remove"));
		}

		[Fact]
		public void NativeImageGeneratorLeavesANativeImageOfEachFile()
		{
			string[] files = { "PrinterPeer.exe", "PrinterControl.dll", "PrinterPeerService.exe", "ReportBuilder.dll" };
			// Deleting old images first means that any .so found afterwards was produced by this
			// run.
			foreach (string f in files)
				File.Delete(Path.Combine(Bin, f + ".so"));

			Assert.Contains("Done.", Run("mono", "\"" + Path.Combine(Bin, "NativeImageGenerator.exe") + "\""));
			foreach (string f in files)
			{
				// Passing f as the message names the file whose image never appeared.
				Assert.True(Eventually(() => File.Exists(Path.Combine(Bin, f + ".so"))), f);
				File.Delete(Path.Combine(Bin, f + ".so"));
			}
		}
	
		[Fact]
		public void ServiceStatusTabStartsRestartsAndStopsTheInstalledService()
		{
			Installer("install");
			Assert.True(Eventually(() => File.Exists(Registered)));
			// A GUID-named config file in the temp folder keeps the form from reading or
			// overwriting any other test's settings.
			using (frmSettings form = new frmSettings(new SettingsManager(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config")), 10, true, SettingsTab.tabNone))
			{
				form.Show();
				Label status = Get<Label>(form, "lbServiceStatus");
				// Each poll calls UpdateServiceStatus before reading the label, so the comparison
				// sees the service's current state and not a stale value.
				Func<string, bool> shows = text =>
				{
					Call(form, "UpdateServiceStatus");
					return status.Text == "Service Status: " + text;
				};
				Assert.True(Eventually(() => shows("Stopped")));

				Call(form, "btnStartService_Click", null, EventArgs.Empty);
				Assert.True(Eventually(() => shows("Running")));
				// A lock file that is missing or unreadable yields null. FileNotFoundException
				// derives from IOException, so the catch covers it.
				Func<string> lockPid = () => { try { return File.ReadAllText("/tmp/PrinterPeerService.lock"); } catch (IOException) { return null; } };
				string pid = lockPid();
				Call(form, "btnRestartService_Click", null, EventArgs.Empty);
				// Requiring different lock-file content proves that a new instance wrote the lock,
				// not merely that the old one kept running.
				Assert.True(Eventually(() => shows("Running") && lockPid() != pid));
				Call(form, "btnStopService_Click", null, EventArgs.Empty);
				Assert.True(Eventually(() => shows("Stopped")));
			}
			Installer("uninstall");
			Assert.True(Eventually(() => !File.Exists(Registered)));
		}
	}
}
