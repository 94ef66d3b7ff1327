using System;
using System.IO;
using System.Windows.Forms;
using SoltiSQL;

namespace YodaLib
{
    /// <summary>Helpers of the YODA screens: the remote backup and a new journal entry.</summary>
    public static class YodaTools
    {
        /// <summary>
        /// Remote backup: copies YODA.mdb to the folder of [DIVERS] Sauvegarde (a network or
        /// synchronised drive) as YODA_&lt;year&gt;_&lt;month&gt;_&lt;day&gt;.mdb, replacing that day's copy.
        /// Nothing to do (0) without that folder, for a server base, or when that folder is the
        /// start's own backup folder Sauvegarde, which already holds a copy. 0 = done, 2 = copy failed.
        /// </summary>
        public static int SauvegardeDistante(Form owner)
        {
            string folder = CConfig.GetValue("DIVERS", "Sauvegarde");
            if (LibSQL.IsSQL || string.IsNullOrEmpty(folder)) return 0;
            if (Path.GetFullPath(folder.Replace('\\', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar)) == Path.GetFullPath("Sauvegarde")) return 0;
            DateTime now = DateTime.Now;
            string name = folder + "\\YODA_" + now.Year + "_" + now.Month + "_" + now.Day + ".mdb";
            try
            {
                File.Copy("YODA.mdb", name, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, "Sauvegarde distante " + name + " impossible\r\n" + ex.Message);
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Starts a new entry at the top of a journal: a line with the date and time, the caret
        /// after it, the former entries below.
        /// </summary>
        public static void NewTextItem(TextBox box)
        {
            string head = DateTime.Now.ToString("dd/MM/yyyy HH:mm") + " : ";
            string old = box.Text;
            box.Text = head + "\r\n" + (old.Length > 0 ? "\r\n" + old : "");
            box.Focus();
            box.SelectionStart = head.Length;
            box.SelectionLength = 0;
        }
    }
}
