/*
 * Covers three service-side parts: SettingsMonitor's reload on a witness file,
 * PrinterPeerService.OnStart with unusable settings, and LogManager's event log. The last two
 * tests point Mono's EventLog at a fresh folder through MONO_EVENTLOG_TYPE. They then read the
 * entry files written there and reset the variable afterwards. OnStart is protected on ServiceBase
 * and is invoked by reflection on a new service instance each time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using PrinterControl;
using Xunit;
using static PrinterPeer.Tests.Reflect;

namespace PrinterPeer.Tests
{
	public class ServiceTests
	{
		[Fact]
		public void SettingsMonitorReloadsWhenTheWitnessFileAppearsAndDeletesIt()
		{
			string file = Path.GetTempFileName();
			// Both managers share one file. The service copy saves an empty state, the other copy
			// adds john and saves, and only a reload lets the service copy see him.
			SettingsManager service = new SettingsManager(file);
			service.SaveToFile();
			SettingsMonitor monitor = new SettingsMonitor(service);
			SettingsManager console = new SettingsManager(file);
			console.Sett.Users.Add(new _tagUserSettings("john"));
			console.SaveToFile();
			string witness = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "$$$witness.____");
			File.WriteAllText(witness, string.Empty);

			// The loop polls up to 100 times with 50 ms sleeps, about 5 seconds, for the monitor
			// to delete the witness.
			for (int i = 0; i < 100 && File.Exists(witness); i++)
			{
				Thread.Sleep(50);
			}
			// Stopped, so that it leaves other tests' witness files alone.
			Get<System.Timers.Timer>(monitor, "SettingsTimer").Dispose();
			Assert.False(File.Exists(witness));
			Assert.True(service.IsKnownUser("john"));
		}

		[Fact]
		public void OnStartWithoutSettingsFilePrintersOrTheFirstPrinterWarnsAndStartsNothing()
		{
			string events = Path.Combine(Path.GetTempPath(), "pp-events-" + Guid.NewGuid().ToString("N"));
			// The local: type makes Mono's EventLog store entries as files under the given folder,
			// so the log can be read back without a system event log.
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + events);
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterPeer.config");
			MethodInfo onStart = typeof(ServiceBase).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance);
			File.Delete(file);
			// There are three starts: with no settings file, with a saved file that lists no
			// printers, and with one naming a printer that does not exist. Each must log its own
			// instance ID, and none may start monitoring.
			onStart.Invoke(new PrinterPeerService.PrinterPeerService(), new object[] { new string[0] });
			new SettingsManager(file).SaveToFile();
			onStart.Invoke(new PrinterPeerService.PrinterPeerService(), new object[] { new string[0] });
			SettingsManager missing = new SettingsManager(file);
			missing.Sett.Printers.Add(new _tagPrinterSettings("Missing" + Guid.NewGuid().ToString("N"), true));
			missing.SaveToFile();
			onStart.Invoke(new PrinterPeerService.PrinterPeerService(), new object[] { new string[0] });
			// Removing the file and clearing the variable keeps later tests from seeing this
			// test's settings or event folder.
			File.Delete(file);
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);

			string log = string.Join("\n", Directory.GetFiles(events, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText));
			Assert.Contains("InstanceID: 10001", log);
			Assert.Contains("InstanceID: 10002", log);
			Assert.Contains("InstanceID: 10003", log);
			Assert.DoesNotContain("Monitoring printer", log);
		}
	
		[Fact]
		public void EventLogTakesEntriesOnItsSourceAndEmptyLogClearsThem()
		{
			string events = Path.Combine(Path.GetTempPath(), "pp-events-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + events);
			Func<string[]> entries = () => Directory.GetFiles(events, "*.log", SearchOption.AllDirectories);
			try
			{
				LogManager.WriteLine("Hello from the tests.");
				Assert.Contains(entries(), f => File.ReadAllText(f).Contains("Source: Printer Peer") && File.ReadAllText(f).Contains("Hello from the tests."));
				LogManager.EmptyLog();
				Assert.Empty(entries());
			}
			finally
			{
				// The variable is reset in finally, so a failed assertion does not leave later
				// tests writing to this folder.
				Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
			}
		}
	}
}
