// Replacement for System.Data.OleDb, which has no provider under Mono (its OleDbConnection
// constructor throws NotImplementedException). Same class names as the code calls.
// - A Jet data source (Provider=Microsoft.Jet.OLEDB.4.0; Data Source=X.mdb) is the SQLite file
//   X.mdb opened with Mono.Data.Sqlite; the Jet SQL is rewritten by JetSql and the values come
//   back with Jet's types (Int32 integers and counts, DateTime dates, string text).
// - An Excel data source (Extended Properties=Excel ...) is the workbook read and written with
//   NPOI (.xls or .xlsx); see ExcelBook.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace Stubs.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        string m_ConnectionString = "";
        string m_DataSource = "";
        ConnectionState m_State = ConnectionState.Closed;
        internal SqliteConnection Sqlite;
        internal ExcelBook Excel;

        static OleDbConnection()
        {
            SqliteFunction.RegisterFunction(typeof(JetFormatFunction));
        }

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString
        {
            get { return m_ConnectionString; }
            set
            {
                m_ConnectionString = value ?? "";
                DbConnectionStringBuilder b = new DbConnectionStringBuilder { ConnectionString = m_ConnectionString };
                object o;
                m_DataSource = b.TryGetValue("Data Source", out o) ? o.ToString().Trim() : "";
                IsExcel = b.TryGetValue("Extended Properties", out o) && o.ToString().IndexOf("Excel", StringComparison.OrdinalIgnoreCase) >= 0;
                Header = !IsExcel || o.ToString().Replace(" ", "").IndexOf("HDR=NO", StringComparison.OrdinalIgnoreCase) < 0;
            }
        }

        internal bool IsExcel;
        internal bool Header;
        public override string Database { get { return ""; } }
        public override string DataSource { get { return m_DataSource; } }
        public override string ServerVersion { get { return IsExcel ? "NPOI" : "SQLite " + SqliteConnection.SQLiteVersion; } }
        public override ConnectionState State { get { return m_State; } }
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

        /// <summary>The data source as a path of this system.</summary>
        internal string FilePath
        {
            get { return Path.DirectorySeparatorChar == '/' ? m_DataSource.Replace('\\', '/') : m_DataSource; }
        }

        public override void Open()
        {
            if (m_State == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
            if (m_DataSource.Length == 0) throw new InvalidOperationException("No Data Source in the connection string.");
            if (IsExcel)
                Excel = new ExcelBook(FilePath, Header);
            else
            {
                Sqlite = new SqliteConnection("Data Source=" + FilePath + ";Version=3;Default Timeout=10");
                Sqlite.Open();
            }
            m_State = ConnectionState.Open;
        }

        public override void Close()
        {
            if (Excel != null) Excel.Save();
            Excel = null;
            if (Sqlite != null) Sqlite.Dispose();
            Sqlite = null;
            m_State = ConnectionState.Closed;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (Sqlite == null) throw new NotSupportedException("Transactions need an open Jet base.");
            return Sqlite.BeginTransaction();
        }

        public new OleDbCommand CreateCommand() { return new OleDbCommand("", this); }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }

        /// <summary>The tables (Jet) or sheets (Excel: "Name$") of the base, in the TABLE_NAME column.</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (schema != OleDbSchemaGuid.Tables) throw new NotSupportedException("Only OleDbSchemaGuid.Tables");
            DataTable t = new DataTable("Tables");
            foreach (string c in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" }) t.Columns.Add(c);
            if (Excel != null)
                foreach (string name in Excel.SheetNames()) t.Rows.Add(null, null, name + "$", "TABLE");
            else
                using (DbDataReader r = new SqliteCommand("SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite%' ORDER BY name", Sqlite).ExecuteReader())
                    while (r.Read()) t.Rows.Add(null, null, r.GetString(0), "TABLE");
            return t;
        }
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public class OleDbException : DbException
    {
        public OleDbException(string message) : base(message) { }
    }
}
