/*
 * Copies a local Jet base, read through OleDb, into a MySQL or MariaDB base named in a connection
 * string the user types. ExportDataBase stops when the YODA base is already on a server, opens
 * both connections, creates the target base if needed and hands each Jet table name to CopyTable.
 * CopyTable reads one table's schema and rows, derives a MySQL type per column, recreates the
 * table and inserts its rows in one transaction. An exception anywhere ends the loop with a
 * message and 2, and tables already committed stay on the server.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MySqlConnector;
using Stubs.OleDb;

using Solti;
using SoltiLib;
using SoltiSQL;

using YodaLib;

namespace ELMERIA
{
    /// <summary>
    /// "Export serveur": copies every table of the local YODA base (Jet) into a MySQL/MariaDB
    /// base, which is made if missing; each table there is dropped and written again.
    /// </summary>
    public class CExportMySQL
    {
        /// <summary>Asks for the server's connection string (default: yoda.ini [DIVERS] Serveur); 0 = done.</summary>
        public int ExportDataBase(Form Owner)
        {
            LibSQL_YODA yoda = new LibSQL_YODA();
            // The connection is set before LibSQL.IsSQL is tested and before GetConnexionString
            // opens the Jet base below.
            yoda.SetYodaConnection(null);
            if (LibSQL.IsSQL)
            {
                MessageBox.Show(Owner, "La base YODA est déjà sur un serveur");
                return 1;
            }
            SoltiMessageForm dlg = new SoltiMessageForm();
            string server = dlg.GetString2("Chaîne de connexion du serveur MySQL (Database=...;Data Source=...;User Id=...;Password=...)",
                CConfig.GetValue("DIVERS", "Serveur", ""));
            // When Tools.IsValidString rejects the entry, 1 is returned before any connection is
            // opened.
            if (!Tools.IsValidString(server)) return 1;
            int count = 0;
            try
            {
                // The base name is taken out so the server connection can open even when that base
                // does not exist yet, e.g. "Database=yoda;Data Source=srv;..." opens with no base,
                // then creates and selects `yoda`.
                MySqlConnectionStringBuilder target = new MySqlConnectionStringBuilder(server);
                string database = target.Database;
                target.Database = "";
                using (OleDbConnection jet = new OleDbConnection(yoda.GetConnexionString()))
                using (MySqlConnection my = new MySqlConnection(target.ConnectionString))
                {
                    jet.Open();
                    my.Open();
                    new MySqlCommand("CREATE DATABASE IF NOT EXISTS `" + database + "`", my).ExecuteNonQuery();
                    // From here on, every command CopyTable sends runs in the target base.
                    my.ChangeDatabase(database);
                    // Each row of the OleDb Tables schema gives one TABLE_NAME; count reaches the
                    // message only when no table failed.
                    foreach (DataRow t in jet.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null).Rows)
                    {
                        CopyTable(jet, my, (string)t["TABLE_NAME"]);
                        count++;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, from opening, creating the base or copying a table, gives 2.
                MessageBox.Show(Owner, "Erreur export serveur: " + e.Message);
                return 2;
            }
            MessageBox.Show(Owner, count + " tables exportées sur le serveur");
            return 0;
        }

        /// <summary>
        /// Recreates one Jet table on the server with the same column names, derived types and
        /// primary key, then copies all its rows; both connections must be open and my already on
        /// the target base.
        /// </summary>
        static void CopyTable(OleDbConnection jet, MySqlConnection my, string name)
        {
            OleDbCommand select = new OleDbCommand("SELECT * FROM [" + name + "]", jet);
            DataTable schema;
            // KeyInfo makes the schema table carry IsKey and IsAutoIncrement, read below;
            // SchemaOnly reads no rows.
            using (OleDbDataReader r = select.ExecuteReader(CommandBehavior.KeyInfo | CommandBehavior.SchemaOnly))
                schema = r.GetSchemaTable();
            DataTable table = new DataTable();
            new OleDbDataAdapter(select).Fill(table);

            string defs = "";
            string keys = "";
            foreach (DataRow s in schema.Rows)
            {
                // Schema rows and the filled DataTable's columns are matched by column name.
                DataColumn c = table.Columns[(string)s["ColumnName"]];
                Type t = c.DataType;
                int size = Convert.ToInt32(s["ColumnSize"]);
                // Length of the longest string in the column; 0 when no value is a string or the
                // table is empty.
                int longest = table.Rows.Cast<DataRow>().Select(r => r[c] is string ? ((string)r[c]).Length : 0).DefaultIfEmpty(0).Max();
                // Any type not listed, text included, falls to the last test: VARCHAR(255) when
                // the declared size is 1 to 255 and no value is longer, e.g. size 50 with at most
                // 40 characters gives VARCHAR(255), size 0 or a 300-character value gives
                // LONGTEXT.
                string type = t == typeof(int) ? "INT" : t == typeof(short) ? "SMALLINT" : t == typeof(byte) ? "TINYINT UNSIGNED"
                    : t == typeof(long) ? "BIGINT" : t == typeof(bool) ? "TINYINT(1)" : t == typeof(double) ? "DOUBLE"
                    : t == typeof(float) ? "FLOAT" : t == typeof(decimal) ? "DECIMAL(19,4)" : t == typeof(DateTime) ? "DATETIME"
                    : t == typeof(byte[]) ? "LONGBLOB" : size > 0 && size <= 255 && longest <= 255 ? "VARCHAR(255)" : "LONGTEXT";
                if ((bool)s["IsAutoIncrement"]) type += " NOT NULL AUTO_INCREMENT";
                // Key columns gather in schema order into one primary key, e.g. `a` then `b` gives
                // PRIMARY KEY (`a`, `b`).
                if ((bool)s["IsKey"]) keys += (keys.Length > 0 ? ", " : "") + "`" + c.ColumnName + "`";
                defs += (defs.Length > 0 ? ", " : "") + "`" + c.ColumnName + "` " + type;
            }
            if (keys.Length > 0) defs += ", PRIMARY KEY (" + keys + ")";
            // Dropping first means rows already on the server under this name are replaced by the
            // Jet rows.
            new MySqlCommand("DROP TABLE IF EXISTS `" + name + "`", my).ExecuteNonQuery();
            new MySqlCommand("CREATE TABLE `" + name + "` (" + defs + ")", my).ExecuteNonQuery();

            // Parameters are named by ordinal (@p0, @p1, ...), so column names never appear in
            // parameter names.
            string insert = "INSERT INTO `" + name + "` (" + string.Join(", ", table.Columns.Cast<DataColumn>().Select(c => "`" + c.ColumnName + "`"))
                + ") VALUES (" + string.Join(", ", table.Columns.Cast<DataColumn>().Select(c => "@p" + c.Ordinal)) + ")";
            // One transaction per table; the CREATE TABLE above runs outside it, so a failed
            // insert is not committed and leaves the new table empty.
            using (MySqlTransaction tx = my.BeginTransaction())
            {
                foreach (DataRow row in table.Rows)
                {
                    // Every column is inserted, auto-numbered ones too, so the Jet ids are kept as
                    // they are.
                    MySqlCommand cmd = new MySqlCommand(insert, my, tx);
                    foreach (DataColumn c in table.Columns) cmd.Parameters.AddWithValue("@p" + c.Ordinal, row[c]);
                    cmd.ExecuteNonQuery();
                }
                tx.Commit();
            }
        }
    }
}
