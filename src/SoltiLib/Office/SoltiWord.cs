// Word documents. A .docx is read and written with NPOI (XWPF). NPOI reads no Word 97 binary, so a
// .doc model is kept here as plain text (UTF-8) holding the § placeholders, and is read and written
// as text. The callers never save, so every change is written to the file at once. Showing the
// document and printing it go to the stand-ins of Stubs.Office.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.XWPF.UserModel;
using Stubs.Office;

namespace SoltiLib
{
    public class SoltiWord
    {
        public string m_ErrorMsg = "";
        private string m_FileName = null;
        private XWPFDocument m_Doc = null;
        private string m_Text = null;

        /// <summary>
        /// Opens the document, shown when Visible. 0 when done.
        /// </summary>
        public int Open(string FileName, bool Visible)
        {
            m_Doc = null;
            m_Text = null;
            try
            {
                if (FileName.EndsWith(".docx", StringComparison.OrdinalIgnoreCase))
                {
                    using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(FileName)))
                        m_Doc = new XWPFDocument(ms);
                }
                else m_Text = File.ReadAllText(FileName);
                m_FileName = FileName;
            }
            catch (Exception e)
            {
                m_ErrorMsg = e.Message;
                return 1;
            }
            if (Visible) Desktop.Show("xdg-open", FileName);
            return 0;
        }

        /// <summary>
        /// Replaces Key by Value in the whole document and saves. Returns the number of
        /// paragraphs changed (1 or 0 for a text document), -1 on error.
        /// </summary>
        public int Replace(string Key, string Value)
        {
            Value = Value ?? "";
            int count = 0;
            try
            {
                if (m_Text != null)
                {
                    if (!m_Text.Contains(Key)) return 0;
                    m_Text = m_Text.Replace(Key, Value);
                    File.WriteAllText(m_FileName, m_Text);
                    return 1;
                }
                if (m_Doc == null) return -1;
                foreach (XWPFParagraph p in Paragraphs()) count += Replace(p, Key, Value);
                if (count > 0)
                    using (FileStream fs = new FileStream(m_FileName, FileMode.Create, FileAccess.Write))
                        m_Doc.Write(fs);
            }
            catch (Exception e)
            {
                m_ErrorMsg = e.Message;
                return -1;
            }
            return count;
        }

        /// <summary>
        /// Prints the document's text on the default printer. 0 when done.
        /// </summary>
        public int Print()
        {
            List<string> lines = new List<string>();
            if (m_Text != null) lines.AddRange(m_Text.Replace("\r\n", "\n").Split('\n'));
            else if (m_Doc != null) foreach (XWPFParagraph p in Paragraphs()) lines.Add(p.Text);
            else return 1;
            m_ErrorMsg = TextPrinter.Print(Desktop.BaseName(m_FileName), lines) ?? "";
            return m_ErrorMsg == "" ? 0 : 2;
        }

        private IEnumerable<XWPFParagraph> Paragraphs()
        {
            foreach (XWPFParagraph p in m_Doc.Paragraphs) yield return p;
            foreach (XWPFTable t in m_Doc.Tables)
                foreach (XWPFTableRow r in t.Rows)
                    foreach (XWPFTableCell c in r.GetTableCells())
                        foreach (XWPFParagraph p in c.Paragraphs) yield return p;
        }

        /// <summary>
        /// Replaces in the runs; a key cut across runs makes the paragraph's text one run.
        /// </summary>
        private static int Replace(XWPFParagraph p, string Key, string Value)
        {
            if (!p.Text.Contains(Key)) return 0;
            IList<XWPFRun> runs = p.Runs;
            foreach (XWPFRun r in runs)
            {
                string t = r.GetText(0);
                if (t != null && t.Contains(Key)) r.SetText(t.Replace(Key, Value), 0);
            }
            if (p.Text.Contains(Key))
            {
                string all = p.Text.Replace(Key, Value);
                for (int i = runs.Count - 1; i > 0; i--) p.RemoveRun(i);
                runs[0].SetText(all, 0);
            }
            return 1;
        }
    }
}
