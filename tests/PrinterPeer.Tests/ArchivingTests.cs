/*
 * Checks LogOperations.ArchiveLog against the shared database. Each test resets the log to one job
 * from now and one from forty days back. It then checks which table holds each document and what
 * Archives lists.
 */
using System;
using System.IO;
using PrinterControl;
using Xunit;

namespace PrinterPeer.Tests
{
	public class ArchivingTests
	{
		public ArchivingTests()
		{
			LogTests.FixBaseDirectory();
		}

		/// <summary>
		/// Drops the table the test expects first, so an archive left by an earlier run can't
		/// satisfy its assertions.
		/// </summary>
		private static void NewLog(string Table)
		{
			new LogOperations().CleanUpLog();
			LogTests.Scalar("DROP TABLE IF EXISTS " + Table);
			LogTests.Scalar("DELETE FROM Archives");
			LogTests.Record("this month.doc", DateTime.UtcNow);
			LogTests.Record("older.doc", DateTime.UtcNow.AddDays(-40));
		}

		[Fact]
		public void MonthlyArchivingMovesEarlierMonthsToAListedTableAndExportsIt()
		{
			string Table = "PrintLog_" + DateTime.Today.AddMonths(-1).ToString("yyyyMM");
			string Xml = AppDomain.CurrentDomain.BaseDirectory + "Archives/" + Table + ".xml";
			NewLog(Table);
			File.Delete(Xml);

			new LogOperations().ArchiveLog(_tagArchivingTypes.atMonthly, true);

			Assert.Equal("this month.doc", LogTests.Scalar("SELECT group_concat(Document) FROM PrintLog"));
			Assert.Equal("older.doc", LogTests.Scalar("SELECT group_concat(Document) FROM " + Table));
			Assert.Equal(Table, LogTests.Scalar("SELECT group_concat(TableName) FROM Archives"));
			Assert.Contains("<Document>older.doc</Document>", File.ReadAllText(Xml));
		}

		[Fact]
		public void NoArchivingLeavesTheLog()
		{
			NewLog("PrintLog_None");
			new LogOperations().ArchiveLog(_tagArchivingTypes.atNone, true);
			// Scalar gives SQLite's COUNT as a long, hence 2L.
			Assert.Equal(2L, LogTests.Scalar("SELECT COUNT(*) FROM PrintLog"));
			Assert.Equal(0L, LogTests.Scalar("SELECT COUNT(*) FROM Archives"));
		}
	}
}
