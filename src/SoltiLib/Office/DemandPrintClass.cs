using System;
using System.IO;
using System.Windows.Forms;

namespace SoltiLib
{
    /// <summary>
    /// Excel lists made from a model: a model named without folder is taken from the MODELE
    /// folder of the current folder.
    /// </summary>
    public class DemandPrintClass
    {
        /// <summary>
        /// Copies the model to FileName, opens and shows it; null on error (message shown).
        /// </summary>
        public CExcelDoc CreateDocument(string Model, string FileName)
        {
            if (!File.Exists(Model)) Model = Path.Combine(Environment.CurrentDirectory, "MODELE", Model);
            CExcelDoc xls = new CExcelDoc();
            if (xls.StartExcelDocument(Model, FileName) != 0)
            {
                MessageBox.Show("Impossible de créer " + FileName + " à partir de " + Model + "\r\n" + xls.m_Message);
                return null;
            }
            xls.ShowDocument();
            return xls;
        }
    }
}
