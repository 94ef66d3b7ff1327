// Outlook mails made from a .msg model. NPOI reads no Outlook binary .msg, so a .msg model is kept
// here as plain text (UTF-8): header lines "Subject: ..." (and "To: ...") up to the first blank
// line, then the body, with the § placeholders. The mail window is the stand-in
// Stubs.Office.MailWindow (the prepared mail as a .eml file in TEMP/Outbox); Close saves the item
// back to its file in the same text form. Nothing is sent.
using System;
using System.IO;
using Stubs.Office;

namespace SoltiLib
{
    public class SoltiOutlook
    {
        public string m_ErrorMsg = "";
        private string m_FileName = null;
        private string m_To = "";
        private string m_Subject = "";
        private string m_Body = "";
        private MailWindow m_Window = null;

        /// <summary>
        /// Reads the mail from the file. 0 when done.
        /// </summary>
        public int Open(string FileName)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllText(FileName).Replace("\r\n", "\n").Split('\n');
            }
            catch (Exception e)
            {
                m_ErrorMsg = e.Message;
                return 1;
            }
            m_FileName = FileName;
            m_To = m_Subject = "";
            int i = 0;
            for (; i < lines.Length && lines[i] != ""; i++)
            {
                if (lines[i].StartsWith("Subject:", StringComparison.OrdinalIgnoreCase)) m_Subject = lines[i].Substring(8).Trim();
                else if (lines[i].StartsWith("To:", StringComparison.OrdinalIgnoreCase)) m_To = lines[i].Substring(3).Trim();
            }
            m_Body = string.Join("\r\n", lines, Math.Min(i + 1, lines.Length), lines.Length - Math.Min(i + 1, lines.Length));
            return 0;
        }

        public void Display()
        {
            if (m_Window == null) m_Window = new MailWindow(m_FileName);
            Update();
        }

        public void SetTargetAddress(string Address)
        {
            m_To = Address ?? "";
            Update();
        }

        /// <summary>
        /// True when the subject or the body holds a § placeholder.
        /// </summary>
        public bool ReplaceNeeded()
        {
            return m_Subject.Contains("§") || m_Body.Contains("§");
        }

        public void Replace(string Key, string Value)
        {
            m_Subject = m_Subject.Replace(Key, Value ?? "");
            m_Body = m_Body.Replace(Key, Value ?? "");
            Update();
        }

        /// <summary>
        /// Saves the mail to its file and closes its window. 0 when done.
        /// </summary>
        public int Close()
        {
            m_Window = null;
            try
            {
                File.WriteAllText(m_FileName, "To: " + m_To + "\r\nSubject: " + m_Subject + "\r\n\r\n" + m_Body);
                return 0;
            }
            catch (Exception e)
            {
                m_ErrorMsg = e.Message;
                return 1;
            }
        }

        private void Update()
        {
            try
            {
                if (m_Window != null) m_Window.Show(m_To, m_Subject, m_Body);
            }
            catch (Exception e)
            {
                m_ErrorMsg = e.Message;
            }
        }
    }
}
