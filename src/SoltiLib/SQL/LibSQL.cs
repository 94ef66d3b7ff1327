using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using MySqlConnector;
using Stubs.OleDb;

namespace SoltiSQL
{
    /// <summary>
    /// Access to one database: a Jet base (OLE DB connection string) or a MySQL/MariaDB server.
    /// Return convention of the int methods: 0 = done, above 0 = error (ErrorMsg tells which).
    /// Every method opens the base itself when it is not open, and closes it again after.
    /// </summary>
    public class LibSQL
    {
        /// <summary>True when the YODA base is on a server (MySQL, MariaDB).</summary>
        public static bool IsSQL;
        public string ErrorMsg = "";
        protected string m_ConnexionString;
        DbConnection m_Connexion;

        /// <summary>A server string (Database=...;Data Source=...;User Id=...) has no OLE DB provider.</summary>
        bool Server
        {
            get { return m_ConnexionString != null && m_ConnexionString.IndexOf("Provider", StringComparison.OrdinalIgnoreCase) < 0; }
        }

        /// <summary>
        /// Sets the base used from now on (an open connection is closed). The string given to the
        /// YODA base (a derived class) tells whether YODA runs on a server, hence IsSQL; the other
        /// bases (products, stock) are plain LibSQL and leave it alone.
        /// </summary>
        public virtual int SetConnexionString(string conn)
        {
            Close();
            m_ConnexionString = conn;
            if (GetType() != typeof(LibSQL)) IsSQL = Server;
            return 0;
        }

        public string GetConnexionString() { return m_ConnexionString; }

        /// <summary>Opens the base (conn = null: the current connection string); nested calls allowed.</summary>
        public int Open(string conn = null)
        {
            if (conn != null && conn != m_ConnexionString) SetConnexionString(conn);
            if (m_Connexion != null) return 0;
            if (string.IsNullOrEmpty(m_ConnexionString))
            {
                ErrorMsg = "Aucune base de données n'est définie";
                return 1;
            }
            try
            {
                m_Connexion = Server ? (DbConnection)new MySqlConnection(m_ConnexionString) : new OleDbConnection(m_ConnexionString);
                m_Connexion.Open();
                return 0;
            }
            catch (Exception e)
            {
                ErrorMsg = e.Message;
                m_Connexion = null;
                return 1;
            }
        }

        public void Close()
        {
            if (m_Connexion != null) m_Connexion.Dispose();
            m_Connexion = null;
        }

        /// <summary>Shows the last error; Error(0) (a result that is not an error) shows nothing.</summary>
        public void Error(int err = -1)
        {
            if (err == 0) return;
            MessageBox.Show(ErrorMsg, err > 0 ? "Erreur " + err : "Erreur");
        }

        /// <summary>Runs work on the open base, opening it for the time of the call when needed.</summary>
        T Run<T>(Func<T> work, T failed)
        {
            bool opened = m_Connexion == null;
            if (opened && Open() != 0) return failed;
            ErrorMsg = "";
            try
            {
                return work();
            }
            catch (Exception e)
            {
                ErrorMsg = e.Message;
                return failed;
            }
            finally
            {
                if (opened) Close();
            }
        }

        DbCommand Command(string sql, object[] values)
        {
            if (values == null) values = new object[] { null };
            if (Server)
            {
                MySqlCommand my = new MySqlCommand(JetSql.ToMySql(sql), (MySqlConnection)m_Connexion);
                for (int i = 0; i < values.Length; i++) my.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
                return my;
            }
            OleDbCommand jet = new OleDbCommand(sql, (OleDbConnection)m_Connexion);
            foreach (object v in values) jet.Parameters.Add(new OleDbParameter("", v ?? DBNull.Value));
            return jet;
        }

        /// <summary>Server integers as Jet gives them: Int32 (a MySQL COUNT is Int64).</summary>
        static object JetValue(object v)
        {
            if (v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue) return (int)(long)v;
            if (v is uint && (uint)v <= int.MaxValue) return (int)(uint)v;
            if (v is ulong && (ulong)v <= int.MaxValue) return (int)(ulong)v;
            return v;
        }

        List<object[]> Rows(string sql, object[] values, int max = int.MaxValue)
        {
            List<object[]> rows = new List<object[]>();
            using (DbCommand c = Command(sql, values))
            using (DbDataReader r = c.ExecuteReader())
                while (rows.Count < max && r.Read())
                {
                    object[] row = new object[r.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = JetValue(r.GetValue(i));
                    rows.Add(row);
                }
            return rows;
        }

        DbDataAdapter Adapter(string sql)
        {
            if (Server) return new MySqlDataAdapter(JetSql.ToMySql(sql), (MySqlConnection)m_Connexion);
            return new OleDbDataAdapter(sql, (OleDbConnection)m_Connexion);
        }

        public int NonQuery(string sql) { return NonQueryParams(sql); }

        /// <summary>Every value of every row, row by row; an empty list when no row, null on error.</summary>
        public List<object> ExecuteReader(string sql)
        {
            return Run(() => Rows(sql, new object[0]).SelectMany(r => r).ToList(), null);
        }

        /// <summary>Column 0 of row i into output[i], at most max rows; 0 = done.</summary>
        public int ExecuteReader(string sql, object[] output, int max)
        {
            return Run(() =>
            {
                List<object[]> rows = Rows(sql, new object[0], Math.Min(max, output.Length));
                for (int i = 0; i < rows.Count; i++) output[i] = rows[i][0];
                return 0;
            }, 1);
        }

        /// <summary>Every value of every row as text, row by row; null on error.</summary>
        public List<string> GetMyStringList(string sql)
        {
            List<object> values = ExecuteReader(sql);
            return values == null ? null : values.Select(v => v is DBNull ? "" : Convert.ToString(v)).ToList();
        }

        /// <summary>Every non-null value of every row as an int; null on error.</summary>
        public List<int> GetMyIntList(string sql)
        {
            List<object> values = ExecuteReader(sql);
            return values == null ? null : values.Where(v => !(v is DBNull)).Select(v => Convert.ToInt32(v)).ToList();
        }

        /// <summary>Column 0 of every row as text; null on error.</summary>
        public List<string> ExecReadStringColumn(string sql)
        {
            return Run(() => Rows(sql, new object[0]).Select(r => r[0] is DBNull ? "" : Convert.ToString(r[0])).ToList(), null);
        }

        /// <summary>Runs the statement and returns its first row (null when none or on error).</summary>
        public object[] ExecReadLine(string sql)
        {
            return Run(() => Rows(sql, new object[0], 1).FirstOrDefault(), null);
        }

        /// <summary>The first value of the first row, or null; DBNullAsNull: a NULL value comes back as null too.</summary>
        public object GetValue(string sql, bool DBNullAsNull)
        {
            return Run(() =>
            {
                object[] row = Rows(sql, new object[0], 1).FirstOrDefault();
                if (row == null || row.Length == 0) return null;
                return DBNullAsNull && row[0] is DBNull ? null : row[0];
            }, null);
        }

        /// <summary>Number of rows of the table, -1 on error.</summary>
        public int GetCount(string table)
        {
            return Run(() => Convert.ToInt32(Rows("SELECT COUNT(*) FROM " + table, new object[0])[0][0]), -1);
        }

        /// <summary>The highest id of the table, 0 when empty, -1 on error.</summary>
        public int GetMaxID(string table)
        {
            return Run(() =>
            {
                object v = Rows("SELECT MAX(id) FROM " + table, new object[0])[0][0];
                return v is DBNull ? 0 : Convert.ToInt32(v);
            }, -1);
        }

        public int Delete(string table, uint id) { return NonQueryParams("DELETE FROM " + table + " WHERE id = ?", (int)id); }
        public int DropTable(string table) { return NonQuery("DROP TABLE " + table); }

        /// <summary>Loads column 0 of the rows into the combo's list (clear: empty it first); NULLs are left out.</summary>
        public int FillComboBox2(ComboBox combo, string sql, bool clear)
        {
            return Run(() =>
            {
                List<object[]> rows = Rows(sql, new object[0]);
                if (clear) combo.Items.Clear();
                foreach (object[] row in rows)
                    if (!(row[0] is DBNull)) combo.Items.Add(Convert.ToString(row[0]));
                return 0;
            }, 1);
        }

        /// <summary>Adds the rows of the query to the table (its rows are kept).</summary>
        public int LoadTable(string sql, DataTable table)
        {
            return Run(() => { Adapter(sql).Fill(table); return 0; }, 1);
        }

        /// <summary>Loads the rows of the query into the table in place of its former rows.</summary>
        public int LoadTable1(string sql, DataTable table)
        {
            table.Clear();
            return LoadTable(sql, table);
        }

        /// <summary>Loads the rows of the query into a new table that becomes the source's data.</summary>
        public int LoadTable1(string sql, BindingSource bs)
        {
            DataTable table = new DataTable();
            int err = LoadTable(sql, table);
            if (err == 0) bs.DataSource = table;
            return err;
        }

        /// <summary>Writes the changes of a table loaded with sql (one base table with a key) back to the base.</summary>
        public int UpdateTable1(string sql, DataTable table)
        {
            return Run(() =>
            {
                DbDataAdapter adapter = Adapter(sql);
                DbCommandBuilder builder = Server ? (DbCommandBuilder)new MySqlCommandBuilder((MySqlDataAdapter)adapter)
                    : new OleDbCommandBuilder((OleDbDataAdapter)adapter);
                adapter.Update(table);
                return 0;
            }, 1);
        }

        /// <summary>Runs a statement whose values are '?' parameters, in order; 0 = done.</summary>
        protected int NonQueryParams(string sql, params object[] values)
        {
            return Run(() =>
            {
                using (DbCommand c = Command(sql, values)) c.ExecuteNonQuery();
                return 0;
            }, 1);
        }

        /// <summary>Rows of a query whose values are '?' parameters, in order (Jet types); null on error.</summary>
        protected List<object[]> ReadRows(string sql, params object[] values)
        {
            return Run(() => Rows(sql, values), null);
        }
    }
}
