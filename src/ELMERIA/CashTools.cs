using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using YodaLib;

namespace ELMERIA
{
    /// <summary>
    /// Import of the sales written by the cash program (CASH.exe) into the company's cash sales
    /// (t_cash). Its exchange file (Cash_Yoda.csv) is ';'-separated: the first line names t_cash
    /// columns, each further line is one sale. Unknown columns are skipped; the row's company is
    /// the given one and its id is left to the base.
    /// </summary>
    public static class CashTools
    {
        const string SQL_CASH = "select * from t_cash";

        /// <summary>Number of sales imported, -1 on error (after a message).</summary>
        public static int ImportFile(LibSQL_YODA GP, string FileName, int IdSociete)
        {
            string[] Lines;
            try
            {
                Lines = File.ReadAllLines(FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossible de lire " + FileName + "\r\n" + ex.Message);
                return -1;
            }
            if (Lines.Length < 2) return 0;

            DataTable Table = new DataTable();
            int Ret = GP.LoadTable1(SQL_CASH, Table);
            if (Ret > 0)
            {
                MessageBox.Show(GP.ErrorMsg);
                return -1;
            }
            string[] Header = Lines[0].Split(';');
            int Count = 0;
            for (int i = 1; i < Lines.Length; i++)
            {
                if (Lines[i].Trim() == "") continue;
                string[] Values = Lines[i].Split(';');
                DataRow Row = Table.NewRow();
                for (int c = 0; c < Header.Length && c < Values.Length; c++)
                {
                    string Name = Header[c].Trim();
                    if (!Table.Columns.Contains(Name)) continue;
                    DataColumn Column = Table.Columns[Name];
                    if (Column.Ordinal == 0) continue;
                    object Value;
                    if (!F_EditSale.ToValue(Values[c], Column.DataType, out Value))
                    {
                        MessageBox.Show("Ligne " + (i + 1) + " : valeur incorrecte pour " + Name + " : " + Values[c]);
                        return -1;
                    }
                    Row[Column] = Value;
                }
                if (Table.Columns.Contains("id_societe"))
                    Row["id_societe"] = Convert.ChangeType(IdSociete, Table.Columns["id_societe"].DataType);
                Table.Rows.Add(Row);
                Count++;
            }
            Ret = GP.Open();
            if (Ret == 0 || Ret == 2) Ret = GP.UpdateTable1(SQL_CASH, Table);
            if (Ret > 0) GP.Error();
            GP.Close();
            if (Ret > 0) return -1;
            return Count;
        }
    }
}
