using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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

        /// <summary>The stand-in programs' log ($YODA_STANDIN_LOG, else TEMP/standin.log) once it holds
        /// every line given (the programs start apart; 10 s at most), checked.</summary>
        public static string StandinLog(params string[] lines)
        {
            string log = Environment.GetEnvironmentVariable("YODA_STANDIN_LOG") ?? Path.Combine("TEMP", "standin.log"), text = "";
            for (int i = 0; i < 100 && !lines.All(text.Contains); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                text = File.Exists(log) ? File.ReadAllText(log) : "";
            }
            foreach (string l in lines) Assert.Contains(l, text);
            return text;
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

    /// <summary>The fields and methods of any visibility that the tests read and call.</summary>
    public static class Reflect
    {
        /// <summary>The field, declared on the object's type or on a base type (Mono's dialog internals).</summary>
        public static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }
    }

    /// <summary>
    /// Answers the modal windows that a screen opens while a test drives it, each once (those open
    /// at the start are left alone): a message box gets Answer and its text goes to Closed; a window
    /// of a type given to On is handed to its action; any other takes the next step: an Action works
    /// the window, a text fills a file or folder dialog, a text prompt or picks that item of a list
    /// (then OK), "#name" ticks that box and clicks buttonExport; with no step (or null) the window
    /// is cancelled and "Type:Title" goes to Closed. A window left open by its action is cancelled.
    /// </summary>
    public sealed class DialogCloser : IDisposable
    {
        readonly Timer m_Timer;
        readonly HashSet<Form> m_Seen = new HashSet<Form>();
        readonly Queue<object> m_Steps = new Queue<object>();
        readonly List<KeyValuePair<Type, Action<Form>>> m_On = new List<KeyValuePair<Type, Action<Form>>>();
        public readonly List<string> Closed = new List<string>();
        public DialogResult Answer = DialogResult.Yes;

        public DialogCloser(params object[] steps)
        {
            Next(steps);
            foreach (Form f in Application.OpenForms) m_Seen.Add(f);
            m_Timer = Watch();
        }

        Timer Watch()
        {
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                m_Seen.RemoveWhere(f => !f.Visible);
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Visible && f.Modal && m_Seen.Add(f)) Take(f);
            };
            t.Start();
            return t;
        }

        public void Next(params object[] steps) { foreach (object s in steps) m_Steps.Enqueue(s); }

        public void On<T>(Action<T> act) where T : Form { m_On.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => act((T)f))); }

        void Take(Form f)
        {
            if (f.GetType().Name == "MessageBoxForm")
            {
                Closed.Add(Reflect.Get<string>(f, "msgbox_text"));
                Close(f, Answer);
                return;
            }
            int i = m_On.FindIndex(p => p.Key.IsInstanceOfType(f));
            object step = i >= 0 ? m_On[i].Value : m_Steps.Count > 0 ? m_Steps.Dequeue() : null;
            if (i >= 0) m_On.RemoveAt(i);
            object owner = f.GetType().Name == "DialogForm" ? Reflect.Get<object>(f, "owner") : null;
            string text = step as string;
            if (step is Action<Form> act)
            {
                // A timer does not tick again while it runs: a second one answers the windows the action opens.
                using (Watch()) act(f);
                if (f.Visible) Close(f, DialogResult.Cancel);
            }
            else if (text == null)
            {
                Closed.Add(f.GetType().Name + ":" + f.Text);
                Close(f, DialogResult.Cancel);
            }
            else if (owner is FileDialog)
            {
                Reflect.Get<ComboBox>(owner, "fileNameComboBox").Text = text;
                Reflect.Get<Button>(owner, "openSaveButton").PerformClick();
            }
            else if (owner is FolderBrowserDialog)
            {
                ((FolderBrowserDialog)owner).SelectedPath = text;
                f.DialogResult = DialogResult.OK;
            }
            else if (text.StartsWith("#"))
            {
                Control box = f.Controls.Find(text.Substring(1), true)[0];
                if (box is RadioButton) ((RadioButton)box).Checked = true; else ((CheckBox)box).Checked = true;
                ((Button)f.Controls.Find("buttonExport", true)[0]).PerformClick();
            }
            else
            {
                foreach (Control c in f.Controls)
                    if (c is ListBox) ((ListBox)c).SelectedItem = text; else if (c is TextBox) c.Text = text;
                f.DialogResult = DialogResult.OK;
            }
        }

        static void Close(Form f, DialogResult answer)
        {
            f.DialogResult = answer;
            f.Close();
        }

        public void Dispose() { m_Timer.Dispose(); }
    }
}
