/*
 * Drives a real PrinterMonitor against a printer queue folder under a temp spool directory, the
 * SQLite print log and a temp settings file. Each test adds users, then calls Start, which saves
 * the settings and builds the monitor. The test then drops job files into the queue. WaitForLog
 * polls until the expected log rows exist and the monitor's JobPool is empty, then asserts that
 * the queue folder is empty. Saved reloads the settings file to check credit and page counts, and
 * Messages reads messages.txt in the spool root for the notices sent to hosts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Mono.Data.Sqlite;
using PrinterControl;
using Xunit;
using static PrinterPeer.Tests.Reflect;

namespace PrinterPeer.Tests
{
	/// <summary>
	/// The printer monitor as the service runs it: a printer of the spooler stand-in's folder, a
	/// settings file and the output folder's print log.
	/// </summary>
	public class PrinterMonitorTests
	{
		/// <summary>
		/// The spool root is static and shared by every test of the class. Each instance makes its
		/// own random printer name, so queue folders and log rows stay apart.
		/// </summary>
		private static readonly string Spool = Path.Combine(Path.GetTempPath(), "pp-spool-" + Guid.NewGuid().ToString("N"));
		private readonly string Printer = "P" + Guid.NewGuid().ToString("N").Substring(0, 8);
		private readonly string SettingsFile = Path.GetTempFileName();
		private readonly SettingsManager Settings;
		private PrinterMonitor Monitor;

		public PrinterMonitorTests()
		{
			// The spool root goes into PRINTERPEER_SPOOL, and the printer's queue is a subfolder
			// named after the printer.
			Environment.SetEnvironmentVariable("PRINTERPEER_SPOOL", Spool);
			Directory.CreateDirectory(Path.Combine(Spool, Printer));
			Settings = new SettingsManager(SettingsFile);
			// A cost of 0.5 per page drives all the cost arithmetic below, for example 4 pages ×
			// 0.5 = 2.
			Settings.Sett.Printers.Add(new _tagPrinterSettings(Printer, true) { CostPerPage = 0.5 });
		}

		private _tagUserSettings AddUser(string Name)
		{
			_tagUserSettings us = new _tagUserSettings(Name, Settings.Sett.UserDefaultSettings);
			Settings.Sett.Users.Add(us);
			return us;
		}

		private string Job(string Name, string User, string Document, int Pages, string More = "")
		{
			string file = Path.Combine(Spool, Printer, Name);
			// A job file holds key=value lines. The machine is \\<printer>PC, and the notices in
			// messages.txt start with that name without the backslashes.
			File.WriteAllText(file, "user=" + User + "\nmachine=\\\\" + Printer + "PC\ndocument=" + Document
				+ "\npages=" + Pages + "\n" + More);
			return file;
		}

		private void Start()
		{
			// Users must be added before this call, because it writes the settings file that Saved
			// later reloads, and only then builds the monitor.
			Settings.SaveToFile();
			Monitor = new PrinterMonitor(Settings, Printer);
		}

		private static void WaitFor(Func<bool> Done)
		{
			// The loop polls up to 200 times with 50 ms sleeps, about 10 seconds. The final call
			// asserts, so a timeout fails the test.
			for (int i = 0; i < 200 && !Done(); i++)
			{
				Thread.Sleep(50);
			}
			Assert.True(Done());
		}

		// Waits until the jobs are logged and have left the monitor's pool (the settings are then saved).
		private Dictionary<string, string> WaitForLog(int Jobs)
		{
			// This is the monitor's own ArrayList, so Count is read live while jobs are still in
			// progress.
			ArrayList pool = Get<ArrayList>(Monitor, "JobPool");
			WaitFor(() => Log().Count == Jobs && pool.Count == 0);
			Assert.Empty(Directory.GetFiles(Path.Combine(Spool, Printer)));
			return Log();
		}

		// Document: Denied|DenialReason|TotalPages|PagesPrinted|Copies|JobCost, for this printer's rows.
		private Dictionary<string, string> Log()
		{
			Dictionary<string, string> rows = new Dictionary<string, string>();
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterPeer.mdb")))
			{
				conn.Open();
				// The printer name is letters and hex digits, so concatenating it into the SQL
				// cannot break the quoting. The filter drops other tests' rows.
				SqliteCommand cmd = new SqliteCommand("SELECT Document, Denied, DenialReason, TotalPages, PagesPrinted, Copies, JobCost FROM PrintLog WHERE PrinterName = '" + Printer + "'", conn);
				using (SqliteDataReader r = cmd.ExecuteReader())
				{
					while (r.Read())
					{
						// Rows are keyed by document name, and a later row with the same name
						// replaces the earlier one.
						rows[r.GetString(0)] = string.Join("|", r[1], r[2], r[3], r[4], r[5], r[6]);
					}
				}
			}
			return rows;
		}

		private SettingsManager Saved()
		{
			SettingsManager saved = new SettingsManager(SettingsFile);
			saved.LoadFromFile();
			return saved;
		}

		private string Messages()
		{
			return File.ReadAllText(Path.Combine(Spool, "messages.txt"));
		}

		[Fact]
		public void AllowedJobsArePrintedLoggedAndChargedAndDuplexHalvesTheCost()
		{
			_tagUserSettings john = AddUser("john");
			john.EnableCreditControl = true;
			john.Credit = 6;
			Start();
			// Simplex: 4 pages × 2 copies × 0.5 = 4. Duplex: 4 pages × 0.5 = 2, halved to 1. The
			// credit goes 6 − 4 − 1 = 1, and pages go 8 + 4 = 12.
			Job("1", "john", "Simplex.doc", 4, "copies=2\n");
			// A job still spooling is held, and checked once it is complete.
			string spooling = Job("2.tmp", "john", "Duplex.doc", 4, "duplex=2\n");
			// The monitor marks the .tmp job paused and does not log it. Renaming the file to "2"
			// completes it, and only then is it charged.
			WaitFor(() => File.ReadAllText(spooling).Contains("status=paused"));
			Assert.False(Log().ContainsKey("Duplex.doc"));
			File.Move(spooling, Path.Combine(Spool, Printer, "2"));

			Dictionary<string, string> log = WaitForLog(2);
			Assert.Equal("False||4|4|2|4", log["Simplex.doc"]);
			Assert.Equal("False||4|4|1|1", log["Duplex.doc"]);
			SettingsManager saved = Saved();
			Assert.Equal(1, saved.GetUserSettings("john").Credit);
			Assert.Equal(12u, saved.GetUserSettings("john").PagesPrinted);
			Assert.Equal(12u, saved.GetPrinterSettings(Printer).PagesPrinted);
			// The credit fell below the low credit threshold.
			Assert.Contains(Printer + "PC: WARNING: Your current credit is USD 1.\n", Messages());
		}

		[Fact]
		public void DeniedJobsAreCancelledAndLoggedWithTheirReason()
		{
			AddUser("nt");
			AddUser("barred").DeniedPrinters.Add(Printer);
			_tagUserSettings poor = AddUser("poor");
			poor.EnableCreditControl = true;
			poor.Credit = 1;
			_tagUserSettings names = AddUser("names");
			names.EnableFilenameControl = true;
			names.Filenames.Add("SECRET");
			_tagUserSettings pages = AddUser("pages");
			pages.EnablePageCountControl = true;
			pages.PageCountDenyPrinting = true;
			// Each case holds a user name, a page count and the denial reason expected in the log.
			// With 4 pages × 0.5 = 2, poor's job costs more than its credit of 1.
			string[][] cases =
			{
				new[] { "stranger", "1", "Unknown user." },
				new[] { "nt", "0", "Non-Windows NT user." },
				new[] { "barred", "1", "Access denied to printer " + Printer + "." },
				new[] { "poor", "4", "Current user credit (USD 1) is less than job cost (USD 2)." },
				new[] { "names", "1", "Document names containing SECRET are not allowed." },
				new[] { "pages", "21", "Number of pages is greater than the configured 20 page threshold." },
			};
			Start();
			for (int i = 0; i < cases.Length; i++)
			{
				// Every document is named secret-<user>, so log keys are unique. The names user is
				// still denied by the SECRET filter, which shows that the match ignores case.
				Job((i + 1).ToString(), cases[i][0], "secret-" + cases[i][0], int.Parse(cases[i][1]));
			}

			Dictionary<string, string> log = WaitForLog(cases.Length);
			foreach (string[] c in cases)
			{
				// The prefix checks the denied flag, the reason, the submitted pages and 0 pages
				// printed. The job cost is left unchecked.
				Assert.StartsWith("True|" + c[2] + "|" + c[1] + "|0|", log["secret-" + c[0]]);
			}
			// Denied jobs charge nothing: poor keeps credit 1, and the printer's page count stays
			// 0.
			Assert.Equal(1, Saved().GetUserSettings("poor").Credit);
			Assert.Equal(0u, Saved().GetPrinterSettings(Printer).PagesPrinted);
		}

		[Fact]
		public void AJobIsCheckedAfterThePrintersQueueWasGoneForAMoment()
		{
			AddUser("john");
			Start();
			// The spooler fails while the queue is gone.
			Directory.Delete(Path.Combine(Spool, Printer));
			// The pause gives the monitor time to run into the missing folder before the folder
			// comes back.
			Thread.Sleep(500);
			Directory.CreateDirectory(Path.Combine(Spool, Printer));
			Job("1", "john", "Back.doc", 1);

			// One page at 0.5 per page is logged as printed with cost 0.5.
			Assert.Equal("False||1|1|1|0.5", WaitForLog(1)["Back.doc"]);
		}

		[Fact]
		public async Task AlertReachesTheHostAndByEmailWhenNotificationsAreOn()
		{
			SmtpSink sink = new SmtpSink();
			Settings.Sett.SendUserNotifications = true;
			Settings.Sett.SMTPServer = "127.0.0.1";
			Settings.Sett.SMTPPort = sink.Port;
			Settings.Sett.UserNotificationsEmailAddress = "admin@example.org";
			Start();
			Job("1", "stranger", "a.doc", 1);

			string text = "PRINTING DENIED: You are not authorized to print on " + Printer + ".";
			// Racing the mail against a 10-second delay makes a missing mail fail the test instead
			// of hanging it.
			Assert.Same(sink.Received, await Task.WhenAny(sink.Received, Task.Delay(10000)));
			string mail = await sink.Received;
			Assert.Contains("RCPT TO:<admin@example.org>", mail);
			Assert.Contains("To host \\\\" + Printer + "PC: " + text, mail);
			Assert.Contains(Printer + "PC: " + text + "\n", Messages());
			// Waiting for the log lets the job finish and leave the pool before the test ends.
			WaitForLog(1);
		}
	}
}
