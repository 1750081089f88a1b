-- The print log (PrinterPeer.mdb) for the OleDb stand-in: sqlite3 PrinterPeer.mdb < PrinterPeer.sql
-- PrintLog holds the columns PrinterMonitor.RecordData inserts; Archives names the archive tables.
CREATE TABLE PrintLog (Hash DOUBLE, PrinterName TEXT, MachineName TEXT, UserName TEXT,
	Document TEXT, DataType TEXT, Priority INT, TotalPages INT, PagesPrinted INT, JobSize INT,
	Copies INT, PrintQuality INT, Color BIT, Duplex TEXT, Submitted DATETIME, Denied BIT,
	DenialReason TEXT, JobCost DOUBLE);
CREATE TABLE Archives (TableName TEXT);
