using System;

namespace ELMERIA
{
    /// <summary>One document of the DOC folder, a row of t_documents (file name, date, description).</summary>
    public class CDocument
    {
        public int m_ID;
        public string m_FileName;
        public DateTime m_Date = DateTime.Now;
        public string m_Description;

        public CDocument(string FileName, string Description)
        {
            m_FileName = FileName;
            m_Description = Description;
        }
    }
}
