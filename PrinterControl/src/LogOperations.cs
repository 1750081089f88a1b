/*
 * Maintains the PrintLog table in the Jet database PrinterPeer.mdb beside the program. It can
 * empty the table, delete rows older than a number of days, or move rows from before the current
 * period into a per-period archive table. Archive tables are recorded in the Archives table, so a
 * later run for the same period appends to the existing table instead of creating it again. Each
 * method opens the shared connection for its own commands, not across calls.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;

namespace PrinterControl
{
    public class LogOperations
    {
        public string ConnectionString;
        private OleDbConnection Conn;

        public LogOperations()
        {
            // The path is built from the application base directory, so it does not depend on the
            // process's working directory.
            this.ConnectionString =
                "Provider=Microsoft.Jet.OLEDB.4.0; Data Source='" +
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "PrinterPeer.mdb") + "'";
            Conn = new OleDbConnection(ConnectionString);
        }

        public void CleanUpLog()
        {
            OleDbCommand OLECom = new OleDbCommand("DELETE FROM PrintLog",
                Conn);
            Conn.Open();
            try
            {
                OLECom.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        /// <summary>
        /// Jet subtracts dates as a number of days, so Days is compared as Days - 1. For example,
        /// Days 30 deletes rows whose Submitted time is 29 or more days before now, counting
        /// fractional days.
        /// </summary>
        public void CleanUpLog(int Days)
        {
            OleDbCommand OLECom
                = new OleDbCommand("DELETE FROM PrintLog WHERE (Now() - Submitted) >= " +
                    (Days - 1), Conn);
            Conn.Open();
            try
            {
                OLECom.ExecuteNonQuery();
            }
            finally
            {
                Conn.Close();
            }
        }

        // Moves the rows submitted before the current day, week (from Monday), month or year
        // into a table named after the previous period (PrintLog_20261212, PrintLog_W20261207,
        // PrintLog_202611, PrintLog_2025) listed in Archives; with Export, also writes that
        // table as XML into the Archives folder.
        public void ArchiveLog(_tagArchivingTypes ArchivingType, bool Export)
        {
            // atNone has value 4, which would fall outside the four-entry arrays below, so it must
            // return here.
            if (ArchivingType == _tagArchivingTypes.atNone)
            {
                return;
            }

            // The enum value indexes each array below, so the entries are ordered daily, weekly,
            // monthly, yearly to match atDaily through atYearly.
            int i = (int)ArchivingType;
            DateTime Today = DateTime.Today;
            // Start is the first moment of the current period. For weekly, (DayOfWeek + 6) % 7
            // counts days since Monday: Sunday (0) gives 6, Wednesday (3) gives 2, so a Wednesday
            // the 16th yields Monday the 14th. AddDays(1 - Day) and AddDays(1 - DayOfYear) give
            // the first of the month and the first of the year.
            DateTime Start = new DateTime[] { Today, Today.AddDays(-(((int)Today.DayOfWeek + 6) % 7)),
                Today.AddDays(1 - Today.Day), Today.AddDays(1 - Today.DayOfYear) }[i];
            // Previous is only used for the table name. For monthly archiving in March, Start is
            // the first of March, Previous is the first of February, and the table is named with
            // February's yyyyMM.
            DateTime Previous = new DateTime[] { Start.AddDays(-1), Start.AddDays(-7),
                Start.AddMonths(-1), Start.AddYears(-1) }[i];
            // The quoted 'W' is a literal, so a weekly table name never equals a daily name with
            // the same digits.
            string Table = "PrintLog_" + Previous.ToString(new string[] { "yyyyMMdd", "'W'yyyyMMdd",
                "yyyyMM", "yyyy" }[i], CultureInfo.InvariantCulture);

            OleDbCommand OLECom = new OleDbCommand("SELECT COUNT(*) FROM PrintLog WHERE Submitted < ?", Conn);
            OLECom.Parameters.AddWithValue("@Start", Start);
            Conn.Open();
            // With no rows older than Start, the method returns before any table is created or
            // registered.
            if (Convert.ToInt32(OLECom.ExecuteScalar()) == 0)
            {
                Conn.Close();
                return;
            }

            // A job submitted before Start but logged later joins the existing table.
            OLECom = new OleDbCommand("SELECT COUNT(*) FROM Archives WHERE TableName = ?", Conn);
            OLECom.Parameters.AddWithValue("@TableName", Table);
            if (Convert.ToInt32(OLECom.ExecuteScalar()) == 0)
            {
                // The table name is concatenated because identifiers cannot be parameters. The
                // columns follow the same order as PrintLog's insert list, which the positional
                // SELECT * copy below relies on.
                new OleDbCommand("CREATE TABLE " + Table + " (Hash DOUBLE, PrinterName TEXT, "
                    + "MachineName TEXT, UserName TEXT, Document TEXT, DataType TEXT, Priority INT, "
                    + "TotalPages INT, PagesPrinted INT, JobSize INT, Copies INT, PrintQuality INT, "
                    + "Color BIT, Duplex TEXT, Submitted DATETIME, Denied BIT, DenialReason TEXT, "
                    + "JobCost DOUBLE)", Conn).ExecuteNonQuery();
                OLECom = new OleDbCommand("INSERT INTO Archives (TableName) VALUES (?)", Conn);
                OLECom.Parameters.AddWithValue("@TableName", Table);
                OLECom.ExecuteNonQuery();
            }

            // The copy must run before the delete, and both use the same Start, so only the rows
            // just copied are removed.
            foreach (string SQL in new string[] { "INSERT INTO " + Table + " SELECT * FROM PrintLog WHERE Submitted < ?",
                "DELETE FROM PrintLog WHERE Submitted < ?" })
            {
                OLECom = new OleDbCommand(SQL, Conn);
                OLECom.Parameters.AddWithValue("@Start", Start);
                OLECom.ExecuteNonQuery();
            }
            Conn.Close();

            if (Export)
            {
                DataSet ds = new DataSet();
                // The export reads the whole archive table, including rows appended by earlier
                // runs, through a new connection built from ConnectionString after Conn is closed.
                // CreateDirectory does nothing if the folder already exists.
                new OleDbDataAdapter("SELECT * FROM " + Table, ConnectionString).Fill(ds, Table);
                string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Archives");
                Directory.CreateDirectory(Folder);
                ds.WriteXml(Path.Combine(Folder, Table + ".xml"));
            }
        }
    }
}
