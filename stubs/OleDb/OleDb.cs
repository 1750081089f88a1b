// Stands in for System.Data.OleDb with Microsoft Jet (absent here; Mono's OleDb throws): the
// members the code calls, handed on to Mono.Data.Sqlite on the file named by Data Source.
// Like Jet: '?' parameters by position, Now(), Date/Time columns read back as DateTime (stored
// as julian days).
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal class OleDbConnection
	{
		internal SqliteConnection Sqlite;
		public string ConnectionString { get; }

		static OleDbConnection()
		{
			SqliteFunction.RegisterFunction(typeof(OleDbNow));
		}

		public OleDbConnection(string ConnectionString)
		{
			this.ConnectionString = ConnectionString;
			DbConnectionStringBuilder b = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
			b.Remove("Provider");
			b["DateTimeFormat"] = "JulianDay";
			b["FailIfMissing"] = "True";
			Sqlite = new SqliteConnection(b.ConnectionString);
		}

		public void Open() { OleDbException.Run(() => { Sqlite.Open(); return 0; }); }
		public void Close() { Sqlite.Close(); }
	}

	internal class OleDbCommand
	{
		private SqliteCommand Cmd;
		public OleDbConnection Connection { get; }
		public SqliteParameterCollection Parameters { get { return Cmd.Parameters; } }

		public OleDbCommand(string sql, OleDbConnection Connection)
		{
			this.Connection = Connection;
			Cmd = new SqliteCommand(sql, Connection.Sqlite);
		}

		public int ExecuteNonQuery() { return OleDbException.Run(Cmd.ExecuteNonQuery); }
		public object ExecuteScalar() { return OleDbException.Run(Cmd.ExecuteScalar); }
		public DbDataReader ExecuteReader() { return OleDbException.Run(Cmd.ExecuteReader); }
	}

	internal class OleDbDataAdapter
	{
		private string Sql, ConnectionString;

		public OleDbDataAdapter(string sql, string ConnectionString)
		{
			Sql = sql;
			this.ConnectionString = ConnectionString;
		}

		public int Fill(DataSet ds, string Table)
		{
			return OleDbException.Run(() => new SqliteDataAdapter(Sql, new OleDbConnection(ConnectionString).Sqlite).Fill(ds, Table));
		}
	}

	internal class OleDbException : DbException
	{
		private OleDbException(SqliteException e) : base(e.Message, e) { }

		internal static T Run<T>(Func<T> f)
		{
			try { return f(); }
			catch (SqliteException e) { throw new OleDbException(e); }
		}
	}

	// Jet's Now(): the local time, in julian days like the stored dates.
	[SqliteFunction(Name = "Now", Arguments = 0, FuncType = FunctionType.Scalar)]
	internal class OleDbNow : SqliteFunction
	{
		public override object Invoke(object[] args) { return DateTime.Now.ToOADate() + 2415018.5; }
	}
}
