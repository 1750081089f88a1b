using System;
using System.Data.OleDb;

namespace PrinterControl
{
    public class LogOperations
    {
        public string ConnectionString;
        private OleDbConnection Conn;

        public LogOperations()
        {
            this.ConnectionString =
                "Provider=Microsoft.Jet.OLEDB.4.0; Data Source='" +
                AppDomain.CurrentDomain.BaseDirectory +
                "PrinterPeer.mdb'";
            Conn = new OleDbConnection(ConnectionString);
        }

        public void CleanUpLog()
        {
            OleDbCommand OLECom = new OleDbCommand("DELETE FROM PrintLog",
                Conn);
            Conn.Open();
            OLECom.ExecuteNonQuery();
            Conn.Close();
        }

        public void CleanUpLog(int Days)
        {
            OleDbCommand OLECom
                = new OleDbCommand("DELETE FROM PrintLog WHERE (Now() - Submitted) >= " +
                    (Days - 1), Conn);
            Conn.Open();
            OLECom.ExecuteNonQuery();
            Conn.Close();
        }
    }
}
