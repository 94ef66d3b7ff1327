using System;
using System.Data;
using System.Windows.Forms;
using Stubs.OleDb;
using Solti;
using SoltiLib;
using SoltiDoc;
using SoltiSQL;
using YodaLib;

namespace YODA
{
    /// <summary>
    /// Excel import of the Tools window: a workbook in the format of FormTools' Excel export (sheets
    /// t_societes and t_contacts) is shown in the two grids, to be checked before "Valider import Excel" saves it.
    /// </summary>
    public static class CImport
    {
        /// <summary>0 = loaded, 1 = no file chosen, 2 = workbook unreadable.</summary>
        public static int ImportExcel(DataGridView DGVCompany, DataGridView DGVContacts,
            BindingSource SourceCompany, BindingSource SourceContacts, OpenFileDialog Dialog)
        {
            Dialog.Filter = "Fichiers Excel (*.xls;*.xlsx)|*.xls;*.xlsx";
            Dialog.FileName = "";
            if (Dialog.ShowDialog() != DialogResult.OK) return 1;

            MyExcel MyExcel = new MyExcel();
            OleDbConnection Connexion = new OleDbConnection(MyExcel.ConnectExcel(Dialog.FileName));
            // The two tables take the base's columns first, so that saving them (LibSQL.UpdateTable1)
            // finds every column of t_societes and t_contacts; the sheets' other columns are added.
            LibSQL_YODA GP = new LibSQL_YODA();
            DataTable Companies = new DataTable();
            DataTable Contacts = new DataTable();
            GP.LoadTable("select * from t_societes where id = 0", Companies);
            GP.LoadTable("select * from t_contacts where id = 0", Contacts);
            try
            {
                Connexion.Open();
                // The rows stay new (Added), so that saving the two tables inserts them into the base.
                new OleDbDataAdapter("select * from t_societes", Connexion) { AcceptChangesDuringFill = false }.Fill(Companies);
                new OleDbDataAdapter("select * from t_contacts", Connexion) { AcceptChangesDuringFill = false }.Fill(Contacts);
            }
            catch (Exception Exp)
            {
                Local.MsgBox("Impossible de lire le fichier Excel : ", "Cannot read the Excel file: ", Exp.Message);
                return 2;
            }
            finally
            {
                Connexion.Close();
            }
            SourceCompany.DataSource = Companies;
            SourceContacts.DataSource = Contacts;
            DGVCompany.DataSource = SourceCompany;
            DGVContacts.DataSource = SourceContacts;
            return 0;
        }
    }
}
