using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELMERIA;
using YODA;
using YodaLib;
using Xunit;

namespace Yoda.Tests
{
    /// <summary>
    /// Answers the modal forms a tools job opens, in order: message boxes get Answer (their texts
    /// are kept in Texts); every other modal form takes the next step: a path chooses that file
    /// or folder in a file dialog, "#name" ticks that box of the form and clicks its first
    /// button named buttonExport/buttonOK, null cancels (closes) the form.
    /// </summary>
    sealed class Answers : IDisposable
    {
        readonly Timer m_Timer = new Timer { Interval = 100 };
        readonly Queue<string> m_Steps;
        readonly HashSet<Form> m_Seen = new HashSet<Form>();
        public readonly List<string> Texts = new List<string>();
        public DialogResult Answer = DialogResult.Yes;

        public Answers(params string[] steps)
        {
            m_Steps = new Queue<string>(steps);
            foreach (Form f in Application.OpenForms) m_Seen.Add(f);
            m_Timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Visible && f.Modal && m_Seen.Add(f)) Take(f);
            };
            m_Timer.Start();
        }

        static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (fi != null) return fi.GetValue(o);
            }
            return null;
        }

        void Take(Form f)
        {
            if (f.GetType().Name == "MessageBoxForm")
            {
                Texts.Add((string)Field(f, "msgbox_text"));
                f.DialogResult = Answer;
                f.Close();
                return;
            }
            string step = m_Steps.Count > 0 ? m_Steps.Dequeue() : null;
            Texts.Add(f.GetType().Name + ":" + f.Text);
            object owner = f.GetType().Name == "DialogForm" ? Field(f, "owner") : null;
            if (step != null && owner is FileDialog)
            {
                ((ComboBox)Field(owner, "fileNameComboBox")).Text = step;
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
                return;
            }
            if (step != null && owner is FolderBrowserDialog)
            {
                ((FolderBrowserDialog)owner).SelectedPath = step;
                f.DialogResult = DialogResult.OK;
                return;
            }
            if (step != null && step.StartsWith("#"))
            {
                Control box = f.Controls.Find(step.Substring(1), true)[0];
                if (box is RadioButton) ((RadioButton)box).Checked = true; else ((CheckBox)box).Checked = true;
                Control ok = f.Controls.Find("buttonExport", true).Concat(f.Controls.Find("buttonOK", true)).First();
                ((Button)ok).PerformClick();
                return;
            }
            f.DialogResult = DialogResult.Cancel;
            f.Close();
        }

        public void Dispose() { m_Timer.Stop(); m_Timer.Dispose(); }
    }

    /// <summary>The tools window, its imports and the exports (FormTools, UserControlToolsGen, FormExportImport, CExport).</summary>
    public class ToolsTests
    {
        static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        static void Click(object form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        /// <summary>A base with two companies, two contacts for the first, one for the second, and an action.</summary>
        static LibSQL_YODA SmallBase(params string[] ini)
        {
            RunFolder.Make(ini);
            LibSQL_YODA gp = RunFolder.NewBase();
            gp.Open(null);
            foreach (string nom in new[] { "Alpha", "Beta" })
            {
                var c = new CCompany();
                c.Init();
                c.Nom = nom;
                c.ville = nom == "Alpha" ? "Annecy" : "Bourg";
                c.adresse = "1 rue " + nom;
                c.cp = nom == "Alpha" ? "74000" : "01000";
                Assert.Equal(0, gp.CreateCompany(c));
            }
            foreach (string[] k in new[] { new[] { "Martin", "Anne", "1" }, new[] { "Durand", "Paul", "1" }, new[] { "Petit", "Zoe", "2" } })
            {
                var ct = new CContact();
                ct.Init();
                ct.nom = k[0];
                ct.prenom = k[1];
                ct.mail = k[1].ToLower() + "@" + k[0].ToLower() + ".fr";
                ct.tel1 = "04 50 10 47 0" + k[2];
                ct.id_societe = int.Parse(k[2]);
                Assert.Equal(0, gp.CreateContact(ct));
            }
            Assert.Equal(0, gp.InsertAction(new CAction { id_societe = 1, texte = "Appel\r\nRV" }));
            gp.Close();
            return gp;
        }

        /// <summary>The main window as Main starts it, once its list is loaded.</summary>
        static FormCompany Main()
        {
            Application.Idle -= YODA.Program.GridsFollowBindingSources;
            Application.Idle += YODA.Program.GridsFollowBindingSources;
            var main = new FormCompany();
            using (new DialogCloser { Answer = DialogResult.No })
            {
                main.Show();
                for (int i = 0; i < 100 && (StartTests.Field<bool>(main, "m_Loading") || Get<DataGridView>(main, "dataGridView1").Rows.Count == 0); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
            }
            return main;
        }

        [Fact]
        public void Probe()
        {
            SmallBase();
            var t = new FormTools();
            t.RefreshAll();
            var g = Get<DataGridView>(t, "dataGridViewContacts");
            var bs = Get<BindingSource>(t, "bindingSource2");
            Console.WriteLine("PROBE rows " + g.Rows.Count + " cols " + g.Columns.Count + " bs " + bs.Count + " ctx " + (g.BindingContext != null));
            g.DataSource = null; g.DataSource = bs;
            Console.WriteLine("PROBE2 rows " + g.Rows.Count + " cols " + g.Columns.Count);
            var g2 = new DataGridView(); g2.DataSource = bs;
            Console.WriteLine("PROBE3 rows " + g2.Rows.Count + " cols " + g2.Columns.Count);
        }

        [Fact]
        public void Export_CsvWithoutActions_FromTheMainWindow_WritesEachContactUnderItsCompany()
        {
            SmallBase();
            string file = Path.GetFullPath("export.csv");
            FormCompany main = Main();
            using (var a = new Answers("#radioButtonCSV_Noact", file))
            {
                Click(main, "buttonExport");
                main.Close();
                Assert.Contains("Enregistré 3 lignes dans le fichier " + file, a.Texts);
            }
            string[] lines = File.ReadAllLines(file);
            File.WriteAllLines("/tmp/i9-export.csv", lines);
            Assert.Equal(4, lines.Length);
        }
    }
}
