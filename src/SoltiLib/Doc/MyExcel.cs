using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Stubs.OleDb;

namespace SoltiDoc
{
    /// <summary>A workbook written as an OLE DB data source: one sheet a table.</summary>
    public class MyExcel
    {
        /// <summary>The OLE DB connection string of a workbook (.xlsx: ACE 12.0, else Jet Excel 8.0), first row = column names.</summary>
        public string ConnectExcel(string FileName)
        {
            if (FileName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) || FileName.EndsWith(".xlsm", StringComparison.OrdinalIgnoreCase))
                return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + FileName + ";Extended Properties=\"Excel 12.0 Xml;HDR=YES\"";
            return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + FileName + ";Extended Properties=\"Excel 8.0;HDR=YES\"";
        }

        /// <summary>
        /// Replaces the sheet: DropTable (a missing sheet is no error), CreateTable, then for each
        /// row InsertTable (which ends with "values (") completed with one '?' a value and ")", the
        /// row's values passed as parameters. Mask gives the kind of each value by position:
        /// 'i' number, 'S' text, 'd' date.
        /// 0 = done, 1 = workbook not opened, 2 = sheet not written (the message is shown).
        /// </summary>
        public int UpdateExcel(OleDbConnection Connexion, string DropTable, string CreateTable, string InsertTable, string Mask, DataTable Table)
        {
            try
            {
                Connexion.Open();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return 1;
            }
            try
            {
                OleDbCommand cmd = new OleDbCommand(DropTable, Connexion);
                try { cmd.ExecuteNonQuery(); }
                catch (OleDbException) { }
                cmd.CommandText = CreateTable;
                cmd.ExecuteNonQuery();
                // A query "t.*, x.col" gives its joined column last: when the table has more
                // columns than the sheet, the sheet's last column takes the table's last one.
                int last = Table.Columns.Count > Mask.Length ? Table.Columns.Count - 1 : Mask.Length - 1;
                StringBuilder sql = new StringBuilder(InsertTable);
                for (int i = 0; i < Mask.Length; i++)
                    sql.Append(i > 0 ? ", ?" : "?");
                cmd.CommandText = sql.Append(")").ToString();
                foreach (DataRow row in Table.Rows)
                {
                    cmd.Parameters.Clear();
                    for (int i = 0; i < Mask.Length; i++)
                    {
                        int c = i == Mask.Length - 1 ? last : i;
                        cmd.Parameters.AddWithValue("p" + i, Value(c < Table.Columns.Count ? row[c] : DBNull.Value, Mask[i]));
                    }
                    cmd.ExecuteNonQuery();
                }
                return 0;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return 2;
            }
            finally
            {
                Connexion.Close();
            }
        }

        /// <summary>The value as the kind of its column: a number, a date, a text (DBNull when it reads as none).</summary>
        static object Value(object v, char kind)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            double n;
            DateTime d;
            switch (kind)
            {
                case 'i':
                    if (v is IConvertible && !(v is string) && !(v is DateTime) && !(v is bool))
                        return Convert.ToDouble(v, CultureInfo.InvariantCulture);
                    return double.TryParse(v.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out n)
                        ? (object)n : DBNull.Value;
                case 'd':
                    if (v is DateTime) return v;
                    return DateTime.TryParse(v.ToString(), out d) ? (object)d : DBNull.Value;
                default:
                    return Convert.ToString(v);
            }
        }
    }
}
