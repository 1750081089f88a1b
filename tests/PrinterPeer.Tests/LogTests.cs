/*
 * Tests LogOperations.CleanUpLog against the SQLite print log in the base directory.
 * FixBaseDirectory must run before any log access, because the log path is built by plain
 * concatenation. Record writes rows through the monitor's own insert method on an object whose
 * constructor never ran. Scalar reads single values back with a separate connection.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using Mono.Data.Sqlite;
using PrinterControl;
using Xunit;

namespace PrinterPeer.Tests
{
	public class LogTests
	{
		public LogTests()
		{
			FixBaseDirectory();
		}

		// xunit gives the test domain, under Mono, a base directory without the trailing '/' that
		// the code's BaseDirectory + "PrinterPeer.mdb" expects.
		internal static void FixBaseDirectory()
		{
			AppDomainSetup s = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy",
				BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
			// The check makes repeated calls harmless; the constructor here and MonitorTests both
			// call it, and the slash is added only once.
			if (!s.ApplicationBase.EndsWith("/"))
			{
				s.ApplicationBase += "/";
			}
		}

		// Logs a finished job through PrinterMonitor's own RecordData (its INSERT), without
		// running its constructor (which starts the spooler timer).
		internal static void Record(string Document, DateTime Submitted)
		{
			// Fields of an uninitialized object stay at their defaults, so the connection string
			// the insert needs is set by reflection on the next line.
			PrinterMonitor pm = (PrinterMonitor)FormatterServices.GetUninitializedObject(typeof(PrinterMonitor));
			typeof(PrinterMonitor).GetField("ConnectionString", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(pm, new LogOperations().ConnectionString);
			PrinterSpooler.JobInfo ji = new PrinterSpooler.JobInfo { PrinterName = "Laser", UserName = "john",
				Document = Document, TotalPages = 2, Copies = 1, Duplex = 1, Submitted = Submitted, JobCost = 0.5 };
			Reflect.Call(pm, "RecordData", ji);
		}

		internal static object Scalar(string Sql)
		{
			// No separator is inserted between the base directory and the file name, which is why
			// the trailing '/' must already be there.
			using (SqliteConnection c = new SqliteConnection("Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "PrinterPeer.mdb"))
			{
				c.Open();
				return new SqliteCommand(Sql, c).ExecuteScalar();
			}
		}

		[Fact]
		public void CleanUpLogWithDaysRemovesOnlyTheOlderJobs()
		{
			// The log is emptied first because the count assertions assume only this test's rows
			// exist.
			new LogOperations().CleanUpLog();
			Record("new.doc", DateTime.UtcNow);
			Record("old.doc", DateTime.UtcNow.AddDays(-10));
			Assert.Equal(2L, Scalar("SELECT COUNT(*) FROM PrintLog"));

			// With 5 days, the 10-day-old row goes and the row from now stays, so one row remains:
			// new.doc.
			new LogOperations().CleanUpLog(5);
			Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM PrintLog"));
			Assert.Equal("new.doc", Scalar("SELECT Document FROM PrintLog"));
		}

		[Fact]
		public void CleanUpLogEmptiesTheLog()
		{
			Record("a.doc", DateTime.UtcNow);
			new LogOperations().CleanUpLog();
			Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM PrintLog"));
		}
	}
}
