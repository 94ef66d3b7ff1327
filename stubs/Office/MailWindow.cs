// Stand-in for Outlook's mail window: nothing is sent. The mail prepared from a model is written,
// each time it changes, as a .eml text file (To, Subject, body; X-Unsent: 1 so that a mail program
// opens it as a draft) in TEMP/Outbox of the current folder, named after the item's file. Its
// showing is recorded in the stand-in log.
using System;
using System.IO;
using System.Text;

namespace Stubs.Office
{
    public class MailWindow
    {
        private string m_Eml;

        public MailWindow(string ItemFile)
        {
            m_Eml = Path.Combine(Environment.CurrentDirectory, "TEMP", "Outbox", Path.GetFileNameWithoutExtension(Desktop.BaseName(ItemFile)) + ".eml");
            Desktop.Log("Outlook: mail " + m_Eml);
        }

        public void Show(string To, string Subject, string Body)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(m_Eml));
            string s = "X-Unsent: 1\r\nTo: " + To + "\r\nSubject: " + Subject + "\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n" + Body;
            File.WriteAllText(m_Eml, s, new UTF8Encoding(false));
        }
    }
}
