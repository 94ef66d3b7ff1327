using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SoltiLib
{
    /// <summary>
    /// An ini file ([SECTION], KEY=value lines) read and written. Section and key names are
    /// compared without case. Save writes every line back (comments and unknown lines kept),
    /// in the encoding the file was read with (UTF-8, or Latin-1 for an ANSI file).
    /// </summary>
    public class CSession
    {
        string m_FileName;
        Encoding m_Encoding = new UTF8Encoding(false);
        readonly List<string> m_Lines = new List<string>();

        /// <summary>Reads the file. 0 = read; 1 = missing (the session starts empty; Save creates it).</summary>
        public int Open(string file)
        {
            m_FileName = file = SoltiFile.Native(file);
            m_Lines.Clear();
            if (!File.Exists(file)) return 1;
            byte[] bytes = File.ReadAllBytes(file);
            string text;
            try { text = new UTF8Encoding(false, true).GetString(bytes); }
            catch (DecoderFallbackException)
            {
                m_Encoding = Encoding.GetEncoding(28591);
                text = m_Encoding.GetString(bytes);
            }
            if (text.Length > 0 && text[0] == '\uFEFF') { text = text.Substring(1); m_Encoding = new UTF8Encoding(true); }
            m_Lines.AddRange(text.Replace("\r\n", "\n").Split('\n'));
            if (m_Lines[m_Lines.Count - 1].Length == 0) m_Lines.RemoveAt(m_Lines.Count - 1);
            return 0;
        }

        /// <summary>The value (trimmed), or null when the section or key is missing.</summary>
        public string GetValue(string section, string key)
        {
            int i = Find(section, key, out int end);
            return i < 0 ? null : m_Lines[i].Substring(m_Lines[i].IndexOf('=') + 1).Trim();
        }

        /// <summary>The value, or def when missing or empty.</summary>
        public string GetValue(string section, string key, string def)
        {
            string s = GetValue(section, key);
            return string.IsNullOrEmpty(s) ? def : s;
        }

        /// <summary>The value as a whole number, or def when missing or not a number.</summary>
        public int GetIntValue(string section, string key, int def)
        {
            return int.TryParse(GetValue(section, key), out int n) ? n : def;
        }

        /// <summary>Sets the value in memory (the section and key are added when missing); Save writes it.</summary>
        public void Set(string section, string key, string value)
        {
            int i = Find(section, key, out int end);
            if (i >= 0) { m_Lines[i] = m_Lines[i].Substring(0, m_Lines[i].IndexOf('=') + 1) + value; return; }
            if (end < 0)
            {
                m_Lines.Add("[" + section + "]");
                end = m_Lines.Count;
            }
            m_Lines.Insert(end, key + "=" + value);
        }

        /// <summary>Writes the file back. 0 = written.</summary>
        public int Save()
        {
            try
            {
                File.WriteAllText(m_FileName, string.Join("\r\n", m_Lines) + "\r\n", m_Encoding);
                return 0;
            }
            catch (Exception) { return 1; }
        }

        // The line of the key, or -1; end: where a new key of the section goes (after its last
        // non-blank line), -1 when the section is missing.
        int Find(string section, string key, out int end)
        {
            end = -1;
            bool inSection = false;
            for (int i = 0; i < m_Lines.Count; i++)
            {
                string line = m_Lines[i].Trim();
                if (line.StartsWith("["))
                {
                    inSection = line.TrimEnd(']').Substring(1).Trim().Equals(section, StringComparison.OrdinalIgnoreCase);
                    if (inSection) end = i + 1;
                    continue;
                }
                if (!inSection) continue;
                if (line.Length != 0 && !line.StartsWith(";")) end = i + 1;
                int eq = line.IndexOf('=');
                if (eq > 0 && line.Substring(0, eq).Trim().Equals(key, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }
    }
}
