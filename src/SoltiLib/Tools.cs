using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SoltiLib
{
    /// <summary>
    /// Small general helpers: questions, conversions, strings, search histories of the combos,
    /// programs and documents started.
    /// </summary>
    public static class Tools
    {
        /// <summary>The Jet base file in use (backed up before the ids are renumbered).</summary>
        public static string m_DataSource = "YODA.mdb";

        /// <summary>A Yes/No question; true = Yes. DefaultYes puts the focus on Yes, else on No.</summary>
        public static bool MyQuestion(Control owner, string text, bool DefaultYes = false)
        {
            return MessageBox.Show(owner, text, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                DefaultYes ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        /// <summary>A Yes/No question in the current language (Solti.Local).</summary>
        public static bool MyQuestion(Control owner, string french, string english)
        {
            return MyQuestion(owner, Solti.Local.Msg(french, english), false);
        }

        public static bool IsValidString(string s) { return !string.IsNullOrEmpty(s); }

        /// <summary>False for null, DBNull, and an empty or blank text.</summary>
        public static bool IsValidString2(object o)
        {
            return o != null && o != DBNull.Value && o.ToString().Trim().Length != 0;
        }

        public static string CutString(string s, int max)
        {
            return s == null || s.Length <= max ? s : s.Substring(0, max);
        }

        public static bool ControlKeyPressed() { return (Control.ModifierKeys & Keys.Control) == Keys.Control; }

        /// <summary>0 for null, DBNull or a text that is not a whole number.</summary>
        public static int ConvToInt(object o)
        {
            if (o == null || o == DBNull.Value) return 0;
            if (o is string s) return int.TryParse(s.Trim(), out int n) ? n : 0;
            try { return Convert.ToInt32(o, CultureInfo.InvariantCulture); }
            catch { return 0; }
        }

        /// <summary>A number with '.' or ',' as decimal mark; 0 when not a number.</summary>
        public static double ConvToDouble(object o)
        {
            if (o == null || o == DBNull.Value) return 0;
            if (!(o is string)) { try { return Convert.ToDouble(o, CultureInfo.InvariantCulture); } catch { return 0; } }
            double.TryParse(((string)o).Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double d);
            return d;
        }

        /// <summary>An amount ("12,50", "12.50", "1 234,50" or a number); 0 when not an amount.</summary>
        public static decimal ConvToDecimal(object o)
        {
            if (o == null || o == DBNull.Value) return 0M;
            if (o is string s) return ParseAmount(s);
            try { return Convert.ToDecimal(o, CultureInfo.InvariantCulture); }
            catch { return 0M; }
        }

        /// <summary>An amount of a bank statement: quotes, signs, spaces, € and thousands marks
        /// ("-1.234,56", "\"+12,00 €\""); 0 for a text that is not an amount (the header).</summary>
        public static decimal ConvToDecimal2(string s)
        {
            return s == null ? 0M : ParseAmount(s.Replace("\"", "").Replace("€", "").Replace("+", ""));
        }

        // The last '.' or ',' is the decimal mark; any other one is a thousands mark.
        static decimal ParseAmount(string s)
        {
            s = new string(s.Where(c => !char.IsWhiteSpace(c)).ToArray());
            int mark = s.LastIndexOfAny(new[] { '.', ',' });
            if (mark >= 0)
                s = s.Substring(0, mark).Replace(".", "").Replace(",", "") + "." + s.Substring(mark + 1);
            decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d);
            return d;
        }

        /// <summary>yyyy-MM-dd HH:mm:ss: read by Jet inside #...# and by a server inside quotes.</summary>
        public static string DateSharpToSQL(DateTime date)
        {
            return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        // ---------- Search histories: one item a line ----------

        /// <summary>Puts the typed text at the head of the history, unless it is already there.</summary>
        public static void UpdateCombo(ComboBox cb)
        {
            string text = cb.Text;
            if (!IsValidString(text) || cb.Items.Contains(text)) return;
            cb.Items.Insert(0, text);
        }

        /// <summary>Writes the items, one a line (a line break inside an item becomes a space).</summary>
        public static int SaveComboBox(ComboBox cb, string file)
        {
            return SoltiFile.WriteLines(file, cb.Items.Cast<object>()
                .Select(i => i.ToString().Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ')));
        }

        /// <summary>Saves a search history (FormCompany's combos).</summary>
        public static int SaveComboBox3(ComboBox cb, string file) { return SaveComboBox(cb, file); }

        /// <summary>Loads the history in its order, at most max items; Clear empties the list first.</summary>
        public static int LoadComboBox(ComboBox cb, string file, bool Clear, int max)
        {
            return Fill(cb, ReadItems(file).Take(max), Clear);
        }

        /// <summary>Loads every item (FormSelection's requests).</summary>
        public static int LoadComboBox2(ComboBox cb, string file, bool Clear)
        {
            return Fill(cb, ReadItems(file), Clear);
        }

        /// <summary>Loads a list of values (activities, CA, headcounts) sorted, at most max items.</summary>
        public static int LoadComboBox3(ComboBox cb, string file, bool Clear, int max)
        {
            return Fill(cb, ReadItems(file).Take(max).OrderBy(s => s, StringComparer.CurrentCultureIgnoreCase), Clear);
        }

        static IEnumerable<string> ReadItems(string file)
        {
            return SoltiFile.ReadLines(file).Where(IsValidString).Distinct();
        }

        static int Fill(ComboBox cb, IEnumerable<string> items, bool Clear)
        {
            if (Clear) cb.Items.Clear();
            foreach (string s in items)
                if (!cb.Items.Contains(s)) cb.Items.Add(s);
            return cb.Items.Count;
        }

        // ---------- Programs and documents ----------

        /// <summary>Opens a document, folder or URL with its program, or starts a program;
        /// Verbose shows a message when it cannot. 0 = started.</summary>
        public static int Launcher(string target, bool Verbose = true)
        {
            return Started(SoltiProcess.Start(target, null), Verbose, target);
        }

        /// <summary>Starts a program with its arguments. 0 = started.</summary>
        public static int Launcher(string program, string arguments)
        {
            return Started(SoltiProcess.Start(program, arguments), true, program);
        }

        static int Started(int err, bool Verbose, string what)
        {
            if (err != 0 && Verbose) Solti.Local.MsgBox("Impossible de lancer ", "Cannot start ", what);
            return err;
        }
    }

    /// <summary>Copies a grid or text value into a field, leaving it as it was when the value is unusable.</summary>
    public static class SafeCopy
    {
        /// <summary>0 = copied; 1 = not a whole number (the field keeps its value).</summary>
        public static int Int(ref int target, object value)
        {
            if (value == null || value == DBNull.Value) return 1;
            if (value is int i) { target = i; return 0; }
            if (!int.TryParse(value.ToString().Trim(), out int n)) return 1;
            target = n;
            return 0;
        }

        /// <summary>Copies the text of the value; null or DBNull leaves the field unchanged.</summary>
        public static int String(ref string target, object value)
        {
            if (value == null || value == DBNull.Value) return 1;
            target = value.ToString();
            return 0;
        }

        /// <summary>Copies the text of the value; null or DBNull gives "".</summary>
        public static int String2(ref string target, object value)
        {
            target = value == null || value == DBNull.Value ? "" : value.ToString();
            return 0;
        }
    }
}
