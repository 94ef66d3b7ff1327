using System;
using System.IO;
using ELMERIA;
using SoltiLib;

namespace YodaLib
{
    /// <summary>
    /// The files of a new document made from a model of the MODELE folder for a company.
    /// The new file is named prefix (6 characters) + company id on 4 digits + "_" + model name,
    /// e.g. 0000120042_Lettre_Relance.doc, and goes to the DOC folder. The prefix is the
    /// document counter NextDocument.txt (6 digits), or the date yyMMdd once m_Medicold is set.
    /// </summary>
    public class CDocParams
    {
        /// <summary>Date prefix instead of the counter (set for the enableCustomized variant).</summary>
        public static bool m_Medicold = false;

        /// <summary>Full path of the model.</summary>
        public string Model;
        /// <summary>Bare name of the new document (the name kept in t_documents).</summary>
        public string FileName;
        /// <summary>Full path of the new document.</summary>
        public string Path;

        public CDocParams(CCompany Company, string ModelName)
        {
            Model = MyPath("MODELE") + ModelName;
            string prefix = m_Medicold ? DateTime.Now.ToString("yyMMdd") : Persistant2.GetInt("NextDocument.txt").ToString("000000");
            FileName = prefix + Company.id.ToString("0000") + "_" + ModelName;
            string dir = MyPath("DOC");
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            Path = dir + FileName;
        }

        /// <summary>The folder of that name in the current folder, without a final separator.</summary>
        public static string GetPath(string Folder)
        {
            return Environment.CurrentDirectory + "\\" + Folder;
        }

        /// <summary>The folder of that name in the current folder, ending with a separator.</summary>
        public static string MyPath(string Folder)
        {
            return GetPath(Folder) + "\\";
        }
    }
}
