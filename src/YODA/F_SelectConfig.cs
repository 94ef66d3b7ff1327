/*
 * Copies the settings file, the database and the top level of the TEMP folder between the working
 * folder and time-stamped subfolders of ARCHIVES. It also lists those subfolders. Archiving and
 * restoring both go through CopyAll, with source and target swapped. After an archive the list is
 * refilled, so the new folder shows at the top. Restoring acts only on a selected entry, and only
 * after the user confirms.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SoltiLib;
using YodaLib;

namespace YODA
{
    /// <summary>
    /// Archives of the settings and data: "Archiver" copies yoda.ini, YODA.mdb and the files of
    /// TEMP (the saved choices of the windows) into ARCHIVES\&lt;date&gt;; the list shows the archives,
    /// newest first, and "Restaurer" copies the chosen one back (taken into account on restart).
    /// </summary>
    public class F_SelectConfig : Form
    {
        /// <summary>
        /// This path and TEMP are relative, so they resolve against the process's current directory
        /// and not the executable's folder.
        /// </summary>
        const string ARCHIVES = "ARCHIVES";
        static readonly string[] FILES = { "yoda.ini", "YODA.mdb" };
        const string TEMP = "TEMP";

        private ListBox listBoxArchives;
        private RButton buttonArchive;
        private RButton buttonRestore;
        private RButton buttonClose;

        public F_SelectConfig()
        {
            listBoxArchives = new ListBox { Location = new Point(12, 12), Size = new Size(260, 200), IntegralHeight = false };
            buttonArchive = new RButton { Text = "Archiver", Location = new Point(284, 12), Size = new Size(100, 30) };
            buttonRestore = new RButton { Text = "Restaurer", Location = new Point(284, 50), Size = new Size(100, 30) };
            buttonClose = new RButton { Text = "Fermer", Location = new Point(284, 182), Size = new Size(100, 30), DialogResult = DialogResult.Cancel };
            buttonArchive.Click += buttonArchive_Click;
            buttonRestore.Click += buttonRestore_Click;
            // A double-click runs the same handler as Restaurer. It still asks for confirmation
            // and does nothing when no entry is selected.
            listBoxArchives.DoubleClick += buttonRestore_Click;
            Controls.AddRange(new Control[] { listBoxArchives, buttonArchive, buttonRestore, buttonClose });
            // Escape closes the form through buttonClose, whose DialogResult is Cancel.
            CancelButton = buttonClose;
            ClientSize = new Size(396, 224);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Archives des paramètres et des données";
            SoltiDesign.MyToolTip().SetToolTip(buttonArchive, "Effectue une archive des paramètres et des données");
            FillList();
        }

        public void SetColors(Color back, Color buttons)
        {
            // A colour taken from a control over a tab page can be transparent, which a form refuses.
            if (back.A == 255) BackColor = back;
            buttonArchive.BackColor = buttonRestore.BackColor = buttonClose.BackColor = buttons;
        }

        void FillList()
        {
            listBoxArchives.Items.Clear();
            if (!Directory.Exists(ARCHIVES)) return;
            string[] dirs = Directory.GetDirectories(ARCHIVES);
            // The names use the fixed-width yyyy_MM_dd_HH_mm_ss form, most significant field
            // first. Sorting them as text and then reversing puts the latest first: a later year
            // or month always sorts after an earlier one. Any other subfolder of ARCHIVES is
            // listed too.
            Array.Sort(dirs);
            Array.Reverse(dirs);
            foreach (string dir in dirs) listBoxArchives.Items.Add(Path.GetFileName(dir));
        }

        private void buttonArchive_Click(object sender, EventArgs e)
        {
            // Two archives made within the same second share this folder, and the second
            // overwrites the first's files, because CopyAll copies with overwrite.
            string dir = Path.Combine(ARCHIVES, DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss"));
            try
            {
                CopyAll(".", dir);
                MessageBox.Show("Archive effectuée : " + dir);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossible d'archiver : " + ex.Message);
            }
            // The list is refilled even after a failure, so a partly written folder still appears.
            FillList();
        }

        private void buttonRestore_Click(object sender, EventArgs e)
        {
            if (listBoxArchives.SelectedIndex < 0) return;
            string dir = Path.Combine(ARCHIVES, (string)listBoxArchives.SelectedItem);
            if (!Tools.MyQuestion(this, "Restaurer l'archive " + listBoxArchives.SelectedItem + " ? Les paramètres et les données actuels seront remplacés.",
                "Restore the archive " + listBoxArchives.SelectedItem + "? The current settings and data will be replaced.")) return;
            try
            {
                // Archive files overwrite the live ones in the working folder. Files present now
                // but absent from the archive are left as they are.
                CopyAll(dir, ".");
                MessageBox.Show("Archive restaurée : relancez l'application");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossible de restaurer : " + ex.Message);
            }
        }

        // The ini, the base and the files of TEMP, from one folder to the other (those that exist).
        static void CopyAll(string from, string to)
        {
            // CreateDirectory also creates ARCHIVES itself on the first archive, and does nothing
            // if the folder already exists.
            Directory.CreateDirectory(to);
            foreach (string name in FILES)
                if (File.Exists(Path.Combine(from, name))) File.Copy(Path.Combine(from, name), Path.Combine(to, name), true);
            string temp = Path.Combine(from, TEMP);
            // Without a TEMP folder in the source, the target's TEMP is left untouched.
            if (!Directory.Exists(temp)) return;
            Directory.CreateDirectory(Path.Combine(to, TEMP));
            // Only files directly in TEMP are copied; its subfolders are not.
            foreach (string file in Directory.GetFiles(temp))
                File.Copy(file, Path.Combine(to, TEMP, Path.GetFileName(file)), true);
        }
    }
}
