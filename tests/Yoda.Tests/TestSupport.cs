using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Yoda.Tests
{
    /// <summary>
    /// A run folder as the start command prepares it (yoda.ini, TEMP, DOC, models, soltilib.dll),
    /// made the current folder, since the program works in its current folder.
    /// </summary>
    public static class RunFolder
    {
        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "Yoda.sln"))) d = Path.GetDirectoryName(d);
            return d;
        }

        /// <summary>Makes a new run folder and enters it; extra ini lines replace the shipped ones.</summary>
        public static string Make(params string[] iniLines)
        {
            // As the start command: the stand-in programs on PATH, logging in the run folder.
            Environment.SetEnvironmentVariable("YODA_STANDIN_LOG", null);
            string bin = Path.Combine(Root, "stubs", "bin");
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(bin))
                Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            string dir = Path.Combine(Path.GetTempPath(), "yodatest-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Path.Combine(dir, "TEMP"));
            foreach (string f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            string models = Path.Combine(Root, "models");
            if (Directory.Exists(models))
            {
                Directory.CreateDirectory(Path.Combine(dir, "MODELE"));
                foreach (string f in Directory.GetFiles(models))
                {
                    File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
                    File.Copy(f, Path.Combine(dir, "MODELE", Path.GetFileName(f)));
                }
            }
            List<string> ini = File.ReadAllLines(Path.Combine(Root, "src", "YODA", "yoda.ini")).ToList();
            foreach (string line in iniLines)
            {
                string key = line.Split('=')[0] + "=";
                int i = ini.FindIndex(l => l.StartsWith(key, StringComparison.OrdinalIgnoreCase));
                if (i >= 0) ini[i] = line; else ini.Insert(1, line);
            }
            File.WriteAllLines(Path.Combine(dir, "yoda.ini"), ini);
            Environment.CurrentDirectory = dir;
            YodaLib.CConfig.Open(@".\yoda.ini");
            return dir;
        }

        /// <summary>A fresh YODA base made by the program's own CreateTables.</summary>
        public static YodaLib.LibSQL_YODA NewBase()
        {
            var gp = new YodaLib.LibSQL_YODA();
            gp.SetYodaConnection(null);
            Assert.Equal(0, gp.Open(null));
            Assert.Equal(0, gp.CreateTables());
            gp.Close();
            return gp;
        }

        /// <summary>A sale of the company as the record's New button makes it: the sale editor, its fields ("montant=120") filled in, saved.</summary>
        public static void NewSale(YodaLib.LibSQL_YODA gp, int company, params string[] fields)
        {
            var f = new ELMERIA.F_EditSale();
            f.Set(new ELMERIA.CCompany { id = company }, gp);
            f.ModeModif(-1);
            f.Show();
            foreach (string field in fields) f.Controls["panelFields"].Controls[field.Split('=')[0]].Text = field.Split('=')[1];
            ((Button)f.Controls["buttonSave"]).PerformClick();
            Assert.Equal(DialogResult.OK, f.DialogResult);
        }
    }

    /// <summary>
    /// Answers the message boxes and dialogs that a screen opens while a test drives it: every form
    /// that is not in the kept list is closed (Yes/OK) a moment after it shows.
    /// </summary>
    public sealed class DialogCloser : IDisposable
    {
        readonly Timer m_Timer = new Timer { Interval = 150 };
        readonly HashSet<Form> m_Keep = new HashSet<Form>();
        public readonly List<string> Closed = new List<string>();
        public DialogResult Answer = DialogResult.Yes;
        /// <summary>Dialogs of these types are left to the test.</summary>
        public readonly HashSet<Type> KeepTypes = new HashSet<Type>();

        public DialogCloser(params Form[] keep)
        {
            foreach (Form f in Application.OpenForms) m_Keep.Add(f);
            foreach (Form f in keep) m_Keep.Add(f);
            m_Timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (!m_Keep.Contains(f) && !KeepTypes.Contains(f.GetType()) && f.Visible && f.Modal)
                    {
                        var text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        Closed.Add(text != null ? (string)text.GetValue(f) : f.GetType().Name + ":" + f.Text);
                        f.DialogResult = f.GetType().Name == "MessageBoxForm" ? Answer : DialogResult.Cancel;
                        f.Close();
                    }
            };
            m_Timer.Start();
        }

        public void Keep(Form f) { m_Keep.Add(f); }

        public void Dispose() { m_Timer.Stop(); m_Timer.Dispose(); }
    }
}
