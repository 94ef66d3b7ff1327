using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace SoltiSQL
{
    /// <summary>Copies of a table out of its base.</summary>
    public static class SoltiSqlDump
    {
        /// <summary>
        /// Writes the whole table into "&lt;Table&gt;.csv" in the current folder: a line of column
        /// names joined by HeaderSeparator, then one line a row joined by Separator (a value
        /// holding the separator, a quote or a line break is quoted). 0 = done, 1 = table not
        /// read, 2 = file not written.
        /// </summary>
        public static int CopyTableToCsv(string Connexion, string Table, string HeaderSeparator, string Separator)
        {
            LibSQL db = new LibSQL();
            db.SetConnexionString(Connexion);
            DataTable table = new DataTable();
            if (db.LoadTable("SELECT * FROM " + Table, table) != 0) return 1;
            try
            {
                using (StreamWriter w = new StreamWriter(Table + ".csv", false, Encoding.UTF8))
                {
                    w.WriteLine(string.Join(HeaderSeparator, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                    foreach (DataRow row in table.Rows)
                        w.WriteLine(string.Join(Separator, row.ItemArray.Select(v => Field(v, Separator))));
                }
            }
            catch (Exception)
            {
                return 2;
            }
            return 0;
        }

        static string Field(object v, string Separator)
        {
            string s = v is DBNull ? "" : Convert.ToString(v);
            if (s.Contains(Separator) || s.Contains("\"") || s.Contains("\n") || s.Contains("\r"))
                s = "\"" + s.Replace("\"", "\"\"") + "\"";
            return s;
        }
    }
}
