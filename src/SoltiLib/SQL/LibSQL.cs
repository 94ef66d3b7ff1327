using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace SoltiSQL
{
    /// <summary>
    /// Access to one database: a Jet base (OLE DB connection string) or a MySQL/MariaDB server.
    /// Return convention of the int methods: 0 = done, above 0 = error (ErrorMsg tells which).
    /// </summary>
    public class LibSQL
    {
        /// <summary>True when the YODA base is on a server (MySQL, MariaDB).</summary>
        public static bool IsSQL;
        public string ErrorMsg = "";
        protected string m_ConnexionString;

        public virtual int SetConnexionString(string conn) { throw new NotImplementedException(); }
        public string GetConnexionString() { throw new NotImplementedException(); }
        /// <summary>Opens the base (conn = null: the current connection string); nested calls allowed.</summary>
        public int Open(string conn = null) { throw new NotImplementedException(); }
        public void Close() { throw new NotImplementedException(); }
        public void Error(int err = 0) { throw new NotImplementedException(); }
        public int NonQuery(string sql) { throw new NotImplementedException(); }
        /// <summary>Every value of every row, row by row; an empty list when no row, null on error.</summary>
        public List<object> ExecuteReader(string sql) { throw new NotImplementedException(); }
        /// <summary>Column 0 of row i into output[i], at most max rows; 0 = done.</summary>
        public int ExecuteReader(string sql, object[] output, int max) { throw new NotImplementedException(); }
        /// <summary>The first value of the first row, or null.</summary>
        public object GetValue(string sql, bool b) { throw new NotImplementedException(); }
        public int GetCount(string table) { throw new NotImplementedException(); }
        public int GetMaxID(string table) { throw new NotImplementedException(); }
        public int Delete(string table, uint id) { throw new NotImplementedException(); }
        public int DropTable(string table) { throw new NotImplementedException(); }
        public int LoadTable(string sql, DataTable table) { throw new NotImplementedException(); }
        public int LoadTable1(string sql, DataTable table) { throw new NotImplementedException(); }
        public int LoadTable1(string sql, BindingSource bs) { throw new NotImplementedException(); }
        public int UpdateTable1(string sql, DataTable table) { throw new NotImplementedException(); }
        public List<string> ExecReadStringColumn(string sql) { throw new NotImplementedException(); }

        /// <summary>Runs a statement whose values are '?' parameters, in order; 0 = done.</summary>
        protected int NonQueryParams(string sql, params object[] values) { throw new NotImplementedException(); }
        /// <summary>Rows of a query whose values are '?' parameters, in order (Jet types); null on error.</summary>
        protected List<object[]> ReadRows(string sql, params object[] values) { throw new NotImplementedException(); }
    }
}
