/*
 * Creates a document folder and fills it with six template files taken from the current directory.
 * MyPath returns that folder under DOC, creating and filling it only when it does not exist yet.
 */
using System;
using Stubs.OleDb;
using System.IO;
using System.Windows.Forms;

namespace YODA
{
    public class YodaExcelClass : SoltiLib.CExcelDoc
    {
        static public string InitModelDir(string DirPath)
        {
            string File = "";
            // The given path is made relative to the current directory, whereas InitModel uses its
            // path as given.
            DirPath = Environment.CurrentDirectory + "\\" + DirPath;
            try
            {
                File = DirPath;
                Directory.CreateDirectory(DirPath);
                // recopier les fichiers template
                File = "excel2007.xlsx"; System.IO.File.Copy(File, DirPath + "\\" + File);
                File = "excel97.xls";    System.IO.File.Copy(File, DirPath + "\\" + File);
                File = "word2007.docx";  System.IO.File.Copy(File, DirPath + "\\" + File);
                File = "word97.doc";     System.IO.File.Copy(File, DirPath + "\\" + File);
                File = "mail.msg";       System.IO.File.Copy(File, DirPath + "\\" + File);
                File = "texte.txt";      System.IO.File.Copy(File, DirPath + "\\" + File);
            }
            catch (Exception )
            {
                // File names the step that failed: the directory path if creation failed,
                // otherwise the template being copied.
                MessageBox.Show("Problème lors de la mise à jour de " + File);
            }
            return DirPath;
        }
        static public string InitModel(string DirPath)
        {
            string File = "";
            try
            {
                File = DirPath;
                Directory.CreateDirectory(DirPath);
                // recopier les fichiers template
                File = "excel2007.xlsx"; System.IO.File.Copy(File, DirPath + "\\" + File);
                File = "excel97.xls";    System.IO.File.Copy(File, DirPath + "\\" + File);
                File = "word2007.docx";  System.IO.File.Copy(File, DirPath + "\\" + File);
                File = "word97.doc";     System.IO.File.Copy(File, DirPath + "\\" + File);
                File = "mail.msg";       System.IO.File.Copy(File, DirPath + "\\" + File);
                File = "texte.txt";      System.IO.File.Copy(File, DirPath + "\\" + File);
            }
            catch (Exception)
            {
                MessageBox.Show("Problème lors de la mise à jour de " + File);
            }
            return DirPath;
        }

        static public string MyPath()
        {
                // The path ends with a separator, so callers can append a file name directly.
                string s = Environment.CurrentDirectory + "\\DOC\\";
                if (!Directory.Exists(s)) s = InitModel(s);
                return s;
        }

    }
}
