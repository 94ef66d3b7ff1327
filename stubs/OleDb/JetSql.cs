// Part of the OLE DB replacement (see OleDbConnection.cs): the Jet SQL dialect that the
// program writes, rewritten for SQLite (the Jet base) or for a MySQL/MariaDB server, and the
// Jet types that the readers return.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Stubs.OleDb
{
    public static class JetSql
    {
        /// <summary>How a date is stored in the SQLite file: sorts and compares as text.</summary>
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        static readonly string[] m_LiteralFormats =
        {
            "yyyy-M-d", "yyyy-M-d H:m", "yyyy-M-d H:m:s", "yyyy/M/d", "yyyy/M/d H:m", "yyyy/M/d H:m:s",
            "M/d/yyyy", "M/d/yyyy H:m", "M/d/yyyy H:m:s", "M/d/yyyy h:m tt", "M/d/yyyy h:m:s tt",
            "M-d-yyyy", "M-d-yyyy H:m:s", "M/d/yy", "H:m", "H:m:s", "h:m tt", "h:m:s tt",
            "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF"
        };

        static readonly Dictionary<string, Type> m_Types = new Dictionary<string, Type>();

        static JetSql()
        {
            string[] spec =
            {
                "System.Int32:INTEGER INT LONG COUNTER AUTOINCREMENT IDENTITY INT4 MEDIUMINT",
                "System.Int16:SMALLINT SHORT INT2", "System.Byte:BYTE TINYINT INT1", "System.Int64:BIGINT",
                "System.Boolean:BIT YESNO LOGICAL LOGICAL1 BOOLEAN BOOL",
                "System.Double:DOUBLE FLOAT FLOAT8 NUMBER IEEEDOUBLE", "System.Single:REAL SINGLE FLOAT4 IEEESINGLE",
                "System.Decimal:CURRENCY MONEY DECIMAL NUMERIC DEC",
                "System.DateTime:DATETIME DATE TIME TIMESTAMP SMALLDATETIME",
                "System.Byte[]:BINARY VARBINARY LONGBINARY IMAGE GENERAL OLEOBJECT BLOB"
            };
            foreach (string s in spec)
            {
                string[] p = s.Split(':');
                foreach (string name in p[1].Split(' ')) m_Types[name] = Type.GetType(p[0]);
            }
        }

        /// <summary>The .NET type Jet gives a column declared with this type (null: not declared).</summary>
        public static Type TypeOf(string declared)
        {
            if (string.IsNullOrEmpty(declared)) return null;
            string word = Regex.Match(declared.ToUpperInvariant(), @"^\s*(\w+)").Groups[1].Value;
            Type t;
            return m_Types.TryGetValue(word, out t) ? t : typeof(string);
        }

        public static bool TryParseLiteral(string s, out DateTime d)
        {
            if (!DateTime.TryParseExact(s.Trim(), m_LiteralFormats, CultureInfo.InvariantCulture,
                DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out d)) return false;
            if (d.Year == 1) d = new DateTime(1899, 12, 30) + d.TimeOfDay;   // Jet's day zero
            return true;
        }

        /// <summary>A stored value read back as a date: text in any usual form, or a Jet day number.</summary>
        public static object ToDate(object v)
        {
            if (v is DateTime) return v;
            DateTime d;
            string s = v as string;
            if (s != null)
            {
                if (TryParseLiteral(s, out d) || DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
                    return d;
                return DBNull.Value;
            }
            try { return DateTime.FromOADate(Convert.ToDouble(v, CultureInfo.InvariantCulture)); }
            catch (Exception) { return DBNull.Value; }
        }

        /// <summary>A value read from SQLite converted to the Jet type of its column (t = null: an
        /// expression such as COUNT(*) or MAX(date): integers as Int32, stored dates as DateTime).</summary>
        public static object ToJet(object v, Type t)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            if (t == null)
            {
                if (v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue) return (int)(long)v;
                DateTime d;
                if (v is string && ((string)v).Length == DateFormat.Length
                    && DateTime.TryParseExact((string)v, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
                return v;
            }
            if (t == typeof(DateTime)) return ToDate(v);
            if (t == v.GetType() || t == typeof(byte[])) return v;
            if (t == typeof(bool) && v is string) return ((string)v).Trim() != "0" && ((string)v).Trim().ToLower() != "false";
            try { return Convert.ChangeType(v, t, CultureInfo.InvariantCulture); }
            catch (Exception) { return t == typeof(string) ? (object)v.ToString() : DBNull.Value; }
        }

        /// <summary>A parameter value as SQLite stores it (dates as sortable text).</summary>
        public static object ToStore(object v)
        {
            if (v == null) return DBNull.Value;
            if (v is DateTime) return ((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (v is bool) return (bool)v ? 1 : 0;
            if (v is decimal) return (double)(decimal)v;
            if (v is Enum) return Convert.ToInt32(v);
            return v;
        }

        /// <summary>Jet SQL for SQLite: #date# literals, TOP n, Jet DDL types.</summary>
        public static string ToSqlite(string sql) { return Translate(sql, false); }

        /// <summary>Jet SQL for MySQL/MariaDB: the same, [names] as `names`, '?' as @p0, @p1...</summary>
        public static string ToMySql(string sql) { return Translate(sql, true); }

        static string Translate(string sql, bool server)
        {
            List<string> lits = new List<string>();
            StringBuilder sb = new StringBuilder();
            int param = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                int j;
                string lit = null;
                DateTime d;
                if (c == '\'' || c == '"')
                {
                    for (j = i + 1; j < sql.Length; j++)
                    {
                        if (sql[j] != c) continue;
                        if (j + 1 < sql.Length && sql[j + 1] == c) { j++; continue; }
                        break;
                    }
                    if (j >= sql.Length) j = sql.Length - 1;
                    lit = sql.Substring(i, j - i + 1);
                    if (server) lit = lit.Replace("\\", "\\\\");
                }
                else if (c == '[' && (j = sql.IndexOf(']', i)) > 0)
                    lit = server ? "`" + sql.Substring(i + 1, j - i - 1) + "`" : sql.Substring(i, j - i + 1);
                else if (c == '#' && (j = sql.IndexOf('#', i + 1)) > 0 && TryParseLiteral(sql.Substring(i + 1, j - i - 1), out d))
                    lit = "'" + d.ToString(DateFormat, CultureInfo.InvariantCulture) + "'";
                else
                {
                    j = i;
                    if (server && c == '?') sb.Append("@p" + param++);
                    else sb.Append(c);
                }
                if (lit == null) continue;
                sb.Append("\u0001" + lits.Count + "\u0002");
                lits.Add(lit);
                i = j;
            }
            string s = sb.ToString();

            // LIMIT gives exactly n rows. Jet's TOP n with ORDER BY also returns every row tied
            // with the last one.
            Match m = Regex.Match(s, @"(?i)\bSELECT\s+(DISTINCT\s+)?TOP\s+(\d+)\s+");
            if (m.Success)
            {
                s = s.Remove(m.Index, m.Length).Insert(m.Index, "SELECT " + m.Groups[1].Value);
                s = s.TrimEnd().TrimEnd(';') + " LIMIT " + m.Groups[2].Value;
            }
            m = Regex.Match(s, @"(?is)^(\s*CREATE\s+TABLE\s+\S+\s*\()(.*)\)(\s*;?\s*)$");
            if (m.Success)
            {
                List<string> defs = SplitTopLevel(m.Groups[2].Value);
                bool counter = false;
                for (int k = 0; k < defs.Count; k++) defs[k] = ColumnDef(defs[k], server, ref counter);
                // A separate PRIMARY KEY clause is dropped because the counter column becomes the
                // key. In Jet a COUNTER column need not be the primary key, so a table keyed on
                // other columns loses that key here.
                if (counter) defs.RemoveAll(x => Regex.IsMatch(x, @"(?i)^\s*(CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY"));
                s = m.Groups[1].Value + string.Join(",", defs) + ")" + m.Groups[3].Value;
            }
            m = Regex.Match(s, @"(?is)^(\s*ALTER\s+TABLE\s+\S+\s+ADD\s+)(COLUMN\s+)?(?!CONSTRAINT\b|PRIMARY\b)(.*?)(\s*;?\s*)$");
            if (m.Success)
            {
                bool counter = false;
                s = m.Groups[1].Value + "COLUMN " + ColumnDef(m.Groups[3].Value, server, ref counter) + m.Groups[4].Value;
            }
            return Regex.Replace(s, "\u0001(\\d+)\u0002", x => lits[int.Parse(x.Groups[1].Value)]);
        }

        static List<string> SplitTopLevel(string body)
        {
            List<string> parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < body.Length; i++)
            {
                if (body[i] == '(') depth++;
                else if (body[i] == ')') depth--;
                else if (body[i] == ',' && depth == 0) { parts.Add(body.Substring(start, i - start)); start = i + 1; }
            }
            parts.Add(body.Substring(start));
            return parts;
        }

        static string ColumnDef(string def, bool server, ref bool counter)
        {
            Match m = Regex.Match(def, @"(?s)^(\s*\S+\s+)(\w+)(\s*\([^)]*\))?(.*)$");
            if (!m.Success || Regex.IsMatch(def, @"(?i)^\s*(CONSTRAINT|PRIMARY|UNIQUE|FOREIGN|CHECK)\b")) return def;
            string name = m.Groups[1].Value, type = m.Groups[2].Value.ToUpperInvariant(), size = m.Groups[3].Value, rest = m.Groups[4].Value;
            switch (type)
            {
                case "COUNTER": case "AUTOINCREMENT": case "IDENTITY":
                    counter = true;
                    rest = Regex.Replace(rest, @"(?i)(CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY|NOT\s+NULL", "");
                    return name + (server ? "INT NOT NULL AUTO_INCREMENT PRIMARY KEY" : "INTEGER PRIMARY KEY AUTOINCREMENT") + rest;
                case "MEMO": case "LONGTEXT": case "LONGCHAR": case "NOTE":
                    return name + "LONGTEXT" + rest + (server ? "" : " COLLATE NOCASE");
                case "TEXT": case "CHAR": case "VARCHAR": case "NCHAR": case "NVARCHAR": case "CHARACTER": case "ALPHANUMERIC": case "STRING":
                    // SQLite's NOCASE folds only ASCII letters, so 'é' and 'É' still compare as
                    // different here. Jet compares accented letters without regard to case.
                    if (!server) return name + type + size + rest + " COLLATE NOCASE";
                    return name + (size.Length > 0 ? "VARCHAR" + size : type == "TEXT" ? "LONGTEXT" : "VARCHAR(255)") + rest;
            }
            if (!server) return def;
            Type t = TypeOf(type);
            string my = t == typeof(int) ? "INT" : t == typeof(short) ? "SMALLINT" : t == typeof(byte) ? "TINYINT UNSIGNED"
                : t == typeof(bool) ? "TINYINT(1)" : type == "CURRENCY" || type == "MONEY" ? "DECIMAL(19,4)"
                : t == typeof(DateTime) ? "DATETIME" : t == typeof(double) ? "DOUBLE" : t == typeof(float) ? "FLOAT"
                : t == typeof(byte[]) ? "LONGBLOB" : type + size;
            return name + my + rest;
        }
    }

    /// <summary>Jet's Format(value, "pattern") for dates and numbers (VBA patterns: dd, mm, yyyy, hh, nn, ss).</summary>
    [SqliteFunction(Name = "FORMAT", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class JetFormatFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null || args[0] is DBNull) return DBNull.Value;
            // VBA's named formats such as "Short Date" or "Currency" are not recognised here.
            // Their letters go through the same replacement as a pattern.
            string pattern = Convert.ToString(args[1], CultureInfo.InvariantCulture) ?? "";
            object d = args[0] is string ? JetSql.ToDate(args[0]) : DBNull.Value;
            if (d is DateTime)
            {
                // "mm" always becomes the month here. In VBA's Format, m or mm right after h or hh
                // shows minutes, so "hh:mm" gives hour and month in this function.
                string p = Regex.Replace(pattern.ToLowerInvariant(), "yyyy|yy|mmmm|mmm|mm|m|dddd|ddd|dd|d|hh|h|nn|n|ss|s", x =>
                {
                    switch (x.Value)
                    {
                        case "mmmm": return "MMMM"; case "mmm": return "MMM"; case "mm": return "MM"; case "m": return "%M";
                        case "hh": return "HH"; case "h": return "%H"; case "nn": return "mm"; case "n": return "%m";
                        case "d": return "%d"; case "s": return "%s";
                        default: return x.Value;
                    }
                });
                return ((DateTime)d).ToString(p, CultureInfo.CurrentCulture);
            }
            double n;
            if (double.TryParse(Convert.ToString(args[0], CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out n))
                return n.ToString(pattern, CultureInfo.CurrentCulture);
            return Convert.ToString(args[0], CultureInfo.InvariantCulture);
        }
    }
}
