using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace SoltiLib
{
    /// <summary>Files: lines, folder listings, temporary names, backups of the base.</summary>
    public static class SoltiFile
    {
        /// <summary>The path with this system's separator: the files write Windows paths (a\b),
        /// which Mono does not always map (File.Exists("TEMP\\x") is false there).</summary>
        internal static string Native(string path)
        {
            return Path.DirectorySeparatorChar == '\\' || path == null ? path : path.Replace('\\', '/');
        }

        /// <summary>The lines of the file; none when it is missing or unreadable.</summary>
        internal static string[] ReadLines(string file)
        {
            try { return File.ReadAllLines(Native(file)); }
            catch (Exception) { return new string[0]; }
        }

        /// <summary>Writes the lines, making the file's folder if needed. 0 = written.</summary>
        internal static int WriteLines(string file, IEnumerable<string> lines)
        {
            try
            {
                file = Native(file);
                string dir = Path.GetDirectoryName(file);
                if (dir.Length != 0) Directory.CreateDirectory(dir);
                File.WriteAllLines(file, lines);
                return 0;
            }
            catch (Exception) { return 1; }
        }

        /// <summary>The next line (ended by \n, a trailing \r dropped), at most max characters
        /// (the rest of a longer line is the next line); null at the end of the file.</summary>
        public static string MyReadLine(StreamReader reader, int max)
        {
            StringBuilder sb = new StringBuilder();
            int c = reader.Read();
            if (c < 0) return null;
            while (c >= 0 && c != '\n')
            {
                sb.Append((char)c);
                if (sb.Length >= max) break;
                c = reader.Read();
            }
            if (sb.Length > 0 && sb[sb.Length - 1] == '\r') sb.Length--;
            return sb.ToString();
        }

        /// <summary>The files of dir matching pattern, sorted, as bare names (NamesOnly) or full
        /// paths; null when the folder is missing or nothing matches.</summary>
        public static List<string> DirToList(string dir, string pattern, bool NamesOnly)
        {
            dir = Native(dir);
            if (!Directory.Exists(dir)) return null;
            List<string> list = Directory.GetFiles(dir, pattern).Select(f => NamesOnly ? Path.GetFileName(f) : f)
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
            return list.Count == 0 ? null : list;
        }

        /// <summary>Fills the list box (emptied first) with the files; returns their count.</summary>
        public static int DirToList(ListBox box, string dir, string pattern, bool NamesOnly)
        {
            box.Items.Clear();
            List<string> list = DirToList(dir, pattern, NamesOnly);
            if (list != null) box.Items.AddRange(list.ToArray());
            return box.Items.Count;
        }

        /// <summary>A new file name (without extension) in the system's temporary folder.</summary>
        public static string GetTempName(string prefix)
        {
            return Path.Combine(Path.GetTempPath(), prefix + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff"));
        }

        /// <summary>Copies the file into the folder Sauvegarde beside it, under a dated name
        /// (YODA_2024-03-05_143000.mdb). 0 = copied.</summary>
        public static int Sauvegarde(string file)
        {
            try
            {
                file = Native(file);
                if (!File.Exists(file)) return 1;
                string dir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), "Sauvegarde");
                Directory.CreateDirectory(dir);
                string name = Path.GetFileNameWithoutExtension(file) + "_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss")
                    + Path.GetExtension(file);
                File.Copy(file, Path.Combine(dir, name), true);
                return 0;
            }
            catch (Exception) { return 1; }
        }
    }

    /// <summary>Backup of the base.</summary>
    public static class SoltiBackup
    {
        /// <summary>Copies the base to a dated backup each time it is called (SoltiFile.Sauvegarde). 0 = done.</summary>
        public static int SauvegardeAlways(string file) { return SoltiFile.Sauvegarde(file); }
    }

    /// <summary>Texts and numbers kept in small files (the path as given, from the current folder).</summary>
    public static class Persistant
    {
        public static int Set(string file, string text)
        {
            try { File.WriteAllText(SoltiFile.Native(file), text); return 0; }
            catch (Exception) { return 1; }
        }

        /// <summary>The whole file; "" when it cannot be read.</summary>
        public static string GetAll(string file)
        {
            try { return File.ReadAllText(SoltiFile.Native(file)); }
            catch (Exception) { return ""; }
        }

        /// <summary>Adds inc to the number kept in the file (0 when missing) and returns the new number.</summary>
        public static int Add(string file, int inc)
        {
            int n = Tools.ConvToInt(GetAll(file)) + inc;
            Set(file, n.ToString());
            return n;
        }
    }

    /// <summary>Settings and counters kept in small files: numbers, texts, yes/no (1/0).</summary>
    public static class Persistant2
    {
        /// <summary>The number in the file; 0 when missing.</summary>
        public static int GetInt(string file) { return Tools.ConvToInt(Persistant.GetAll(file)); }

        public static int Set(string file, string value) { return Persistant.Set(file, value); }

        public static bool GetBool(string file) { return GetInt(file) != 0; }

        public static int SetBool(string file, bool value) { return Set(file, value ? "1" : "0"); }

        public static int Add(string file, int inc) { return Persistant.Add(file, inc); }
    }

    /// <summary>The save dialogs of the exports. 0 = a file was chosen (FD.FileName), 1 = cancelled, -1 = error.</summary>
    public static class Browse
    {
        public static int CSVWrite(SaveFileDialog FD, string dir) { return Write(FD, dir, "Fichier CSV (*.csv)|*.csv", "csv"); }

        public static int HTMLWrite(SaveFileDialog FD, string dir) { return Write(FD, dir, "Page HTML (*.html)|*.html", "html"); }

        public static int ExcelWrite(SaveFileDialog FD, string dir)
        {
            return Write(FD, dir, "Classeur Excel (*.xls)|*.xls|Classeur Excel (*.xlsx)|*.xlsx", "xls");
        }

        static int Write(SaveFileDialog FD, string dir, string filter, string ext)
        {
            try
            {
                FD.Filter = filter;
                FD.FilterIndex = 1;
                FD.DefaultExt = ext;
                FD.InitialDirectory = Path.GetFullPath(SoltiFile.Native(dir));
                return FD.ShowDialog() == DialogResult.OK && FD.FileName.Length != 0 ? 0 : 1;
            }
            catch (Exception) { return -1; }
        }
    }

    /// <summary>The stylesheet of the exported web pages (classes menu, soc, contact).</summary>
    public static class HtmlClass
    {
        /// <summary>0 = written.</summary>
        public static int CreateCss(string file)
        {
            return Persistant.Set(file,
                "body { font-family: Arial, sans-serif; font-size: 10pt; background-color: #FFFFFF; }\r\n" +
                ".menu { margin: 8px 0; padding: 4px; background-color: #EEFFEE; font-weight: bold; }\r\n" +
                ".menu a { margin: 0 4px; color: #006600; text-decoration: none; }\r\n" +
                ".soc { margin-top: 12px; padding: 4px; border-top: 1px solid #999999; font-weight: bold; }\r\n" +
                ".contact { margin-left: 16px; font-weight: normal; }\r\n");
        }
    }

    /// <summary>The application log (FileName, temp\log.txt unless set) and other appended logs.</summary>
    public static class CLog
    {
        public static string FileName = "temp\\log.txt";

        public static void Start() { Trace("Start " + Environment.MachineName); }

        /// <summary>Ends the session in the log; a second call writes nothing.</summary>
        public static void Exit()
        {
            if (m_Started) Trace("Exit");
            m_Started = false;
        }

        static bool m_Started;

        /// <summary>Appends one dated line to the log.</summary>
        public static void Trace(string text)
        {
            m_Started = true;
            MyLog(text, FileName, true);
        }

        /// <summary>Appends the text and a line break to the file, after the date and time if Dated.</summary>
        public static void MyLog(string text, string file, bool Dated = false)
        {
            try { File.AppendAllText(SoltiFile.Native(file), (Dated ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") : "") + text + "\r\n"); }
            catch (Exception) { }
        }
    }

    public static class SoltiDate
    {
        /// <summary>The date written in the text, one year later (a membership's next anniversary);
        /// DateTime.MinValue when the text is not a date.</summary>
        public static DateTime AddOneYearToStringDate(string text)
        {
            DateTime d;
            if (DateTime.TryParse(text, out d) || DateTime.TryParse(text, new CultureInfo("fr-FR"), DateTimeStyles.None, out d))
                return d.AddYears(1);
            return DateTime.MinValue;
        }
    }
}
