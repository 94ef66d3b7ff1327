// Part of the OLE DB replacement (see OleDbConnection.cs): an Excel data source as the Jet
// Excel driver shows it. A sheet is a table, its first row the column names (HDR=YES; with
// HDR=NO the columns are F1, F2...). Statements: CREATE TABLE, DROP TABLE (empties the sheet),
// INSERT INTO ... VALUES, SELECT * (or a column list) FROM [Sheet$]. The workbook is read and
// written with NPOI and saved when the connection closes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Stubs.OleDb
{
    internal sealed class ExcelBook
    {
        readonly string m_Path;
        readonly bool m_Header;
        readonly IWorkbook m_Book;
        bool m_Dirty;
        ICellStyle m_DateStyle;
        // Column kinds given by CREATE TABLE: 's' text, 'n' number, 'd' date, 'b' yes/no.
        readonly Dictionary<string, char> m_Kinds = new Dictionary<string, char>(StringComparer.OrdinalIgnoreCase);

        public ExcelBook(string path, bool header)
        {
            m_Path = path;
            m_Header = header;
            if (File.Exists(path))
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                    m_Book = WorkbookFactory.Create(fs);
            else if (path.EndsWith(".xls", StringComparison.OrdinalIgnoreCase))
                m_Book = new HSSFWorkbook();
            else
                m_Book = new XSSFWorkbook();
        }

        public void Save()
        {
            if (!m_Dirty) return;
            using (FileStream fs = new FileStream(m_Path, FileMode.Create, FileAccess.Write))
                m_Book.Write(fs);
            m_Dirty = false;
        }

        public IEnumerable<string> SheetNames()
        {
            for (int i = 0; i < m_Book.NumberOfSheets; i++) yield return m_Book.GetSheetName(i);
        }

        static string TableName(string s)
        {
            s = s.Trim().Trim('[', ']', '`', '\'', '"');
            int dollar = s.IndexOf('$');
            return dollar >= 0 ? s.Substring(0, dollar) : s;
        }

        ISheet Sheet(string table, bool mustExist = true)
        {
            ISheet sheet = m_Book.GetSheet(TableName(table));
            if (sheet == null)
                for (int i = 0; i < m_Book.NumberOfSheets; i++)
                    if (string.Equals(m_Book.GetSheetName(i), TableName(table), StringComparison.OrdinalIgnoreCase))
                        sheet = m_Book.GetSheetAt(i);
            if (sheet == null && mustExist) throw new OleDbException("La table '" + TableName(table) + "' est introuvable.");
            return sheet;
        }

        static bool IsEmpty(ISheet sheet)
        {
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                if (sheet.GetRow(r) != null && sheet.GetRow(r).Cells.Any(c => c.CellType != CellType.Blank)) return false;
            return true;
        }

        /// <summary>
        /// Only DROP TABLE, CREATE TABLE and INSERT INTO are recognised, and any other statement
        /// throws here. The Jet Excel driver also runs UPDATE on a sheet's rows.
        /// </summary>
        public int Execute(string sql, OleDbParameterCollection parameters)
        {
            Match m;
            if ((m = Regex.Match(sql, @"(?is)^\s*DROP\s+TABLE\s+(.+?)\s*;?\s*$")).Success)
            {
                ISheet sheet = Sheet(m.Groups[1].Value);
                for (int r = sheet.LastRowNum; r >= 0; r--)
                    if (sheet.GetRow(r) != null) sheet.RemoveRow(sheet.GetRow(r));
                m_Dirty = true;
                return 0;
            }
            if ((m = Regex.Match(sql, @"(?is)^\s*CREATE\s+TABLE\s+(.+?)\s*\((.*)\)\s*;?\s*$")).Success)
            {
                ISheet sheet = Sheet(m.Groups[1].Value, false);
                if (sheet != null && !IsEmpty(sheet)) throw new OleDbException("La table '" + TableName(m.Groups[1].Value) + "' existe déjà.");
                if (sheet == null) sheet = m_Book.CreateSheet(TableName(m.Groups[1].Value));
                IRow head = sheet.CreateRow(0);
                int col = 0;
                foreach (string def in Regex.Split(m.Groups[2].Value, @",(?![^(]*\))"))
                {
                    Match d = Regex.Match(def.Trim(), @"^(\[[^\]]+\]|\S+)\s*(\w*)");
                    string name = d.Groups[1].Value.Trim('[', ']');
                    string type = d.Groups[2].Value.ToUpperInvariant();
                    Type t = JetSql.TypeOf(type);
                    m_Kinds[sheet.SheetName + "." + name] = t == typeof(DateTime) ? 'd' : t == typeof(bool) ? 'b'
                        : t == typeof(string) || t == null ? 's' : 'n';
                    head.CreateCell(col++).SetCellValue(name);
                }
                m_Dirty = true;
                return 0;
            }
            if ((m = Regex.Match(sql, @"(?is)^\s*INSERT\s+INTO\s+(\[[^\]]+\]|\S+?)\s*(\((.*?)\))?\s*VALUES\s*\((.*)\)\s*;?\s*$")).Success)
            {
                ISheet sheet = Sheet(m.Groups[1].Value);
                List<string> heads = Headers(sheet);
                List<object> values = Values(m.Groups[4].Value, parameters);
                string[] cols = m.Groups[2].Success ? m.Groups[3].Value.Split(',').Select(c => c.Trim().Trim('[', ']')).ToArray()
                    : heads.Take(values.Count).ToArray();
                if (cols.Length != values.Count) throw new OleDbException("Le nombre de valeurs ne correspond pas au nombre de colonnes.");
                IRow row = sheet.CreateRow(IsEmpty(sheet) ? 0 : sheet.LastRowNum + 1);
                for (int i = 0; i < cols.Length; i++)
                {
                    int index = heads.FindIndex(h => string.Equals(h, cols[i], StringComparison.OrdinalIgnoreCase));
                    if (index < 0) throw new OleDbException("Colonne inconnue: " + cols[i]);
                    char kind;
                    if (!m_Kinds.TryGetValue(sheet.SheetName + "." + heads[index], out kind)) kind = ' ';
                    SetCell(row.CreateCell(index), values[i], kind);
                }
                m_Dirty = true;
                return 1;
            }
            throw new OleDbException("Instruction non reconnue par le pilote Excel: " + sql);
        }

        List<string> Headers(ISheet sheet)
        {
            List<string> heads = new List<string>();
            IRow head = m_Header ? sheet.GetRow(0) : null;
            int width = m_Header ? (head == null ? 0 : head.LastCellNum)
                : Enumerable.Range(0, sheet.LastRowNum + 1).Select(r => sheet.GetRow(r) == null ? 0 : (int)sheet.GetRow(r).LastCellNum).DefaultIfEmpty(0).Max();
            for (int i = 0; i < width; i++)
            {
                string name = head == null || head.GetCell(i) == null ? "" : head.GetCell(i).ToString().Trim();
                heads.Add(name.Length > 0 ? name : "F" + (i + 1));
            }
            return heads;
        }

        static List<object> Values(string text, OleDbParameterCollection parameters)
        {
            List<object> values = new List<object>();
            int param = 0;
            foreach (Match v in Regex.Matches(text, @"\s*('(?:[^']|'')*'|#[^#]*#|[^,]+?)\s*(,|$)"))
            {
                string s = v.Groups[1].Value;
                double n;
                DateTime d;
                if (s.StartsWith("'")) values.Add(s.Substring(1, s.Length - 2).Replace("''", "'"));
                else if (s.StartsWith("#") && JetSql.TryParseLiteral(s.Trim('#'), out d)) values.Add(d);
                else if (s == "?") values.Add(parameters[param++].Value);
                else if (s.Equals("NULL", StringComparison.OrdinalIgnoreCase)) values.Add(DBNull.Value);
                else if (s.Equals("TRUE", StringComparison.OrdinalIgnoreCase) || s.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
                    values.Add(s.Equals("TRUE", StringComparison.OrdinalIgnoreCase));
                else if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out n)) values.Add(n);
                else throw new OleDbException("Valeur incorrecte: " + s);
            }
            return values;
        }

        void SetCell(ICell cell, object v, char kind)
        {
            if (v == null || v is DBNull) return;
            if (kind == 's' || (kind == ' ' && v is string)) { cell.SetCellValue(Convert.ToString(v, CultureInfo.CurrentCulture)); return; }
            if (v is bool) { cell.SetCellValue((bool)v); return; }
            DateTime d;
            if (v is DateTime || (kind == 'd' && v is string && DateTime.TryParse((string)v, out d)))
            {
                if (m_DateStyle == null)
                {
                    m_DateStyle = m_Book.CreateCellStyle();
                    m_DateStyle.DataFormat = m_Book.CreateDataFormat().GetFormat("dd/mm/yyyy");
                }
                cell.SetCellValue(v is DateTime ? (DateTime)v : DateTime.Parse((string)v));
                cell.CellStyle = m_DateStyle;
                return;
            }
            double n;
            if (v is string && !double.TryParse((string)v, NumberStyles.Float, CultureInfo.CurrentCulture, out n)) cell.SetCellValue((string)v);
            else cell.SetCellValue(Convert.ToDouble(v, CultureInfo.CurrentCulture));
        }

        static object CellValue(ICell cell)
        {
            if (cell == null) return DBNull.Value;
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric: return DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
                case CellType.String: return cell.StringCellValue.Length == 0 ? (object)DBNull.Value : cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                default: return DBNull.Value;
            }
        }

        /// <summary>SELECT * | columns FROM [Sheet$]: one column per header cell, typed from its values.</summary>
        public DataTable Select(string sql)
        {
            // Nothing may follow the table name, so a WHERE, GROUP BY or ORDER BY clause fails
            // this match and throws. Jet runs such clauses.
            Match m = Regex.Match(sql, @"(?is)^\s*SELECT\s+(.*?)\s+FROM\s+(\[[^\]]+\]|'[^']+'|\S+)\s*;?\s*$");
            if (!m.Success) throw new OleDbException("Requête non reconnue par le pilote Excel: " + sql);
            ISheet sheet = Sheet(m.Groups[2].Value);
            List<string> heads = Headers(sheet);
            List<object[]> rows = new List<object[]>();
            for (int r = m_Header ? 1 : 0; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                object[] values = heads.Select((h, i) => row == null ? DBNull.Value : CellValue(row.GetCell(i))).ToArray();
                if (values.Any(v => !(v is DBNull))) rows.Add(values);
            }
            DataTable table = new DataTable(sheet.SheetName);
            for (int i = 0; i < heads.Count; i++)
            {
                List<Type> types = rows.Select(v => v[i]).Where(v => !(v is DBNull)).Select(v => v.GetType()).Distinct().ToList();
                Type t = types.Count == 1 ? types[0] : typeof(string);
                string name = heads[i];
                while (table.Columns.Contains(name)) name += "1";
                table.Columns.Add(name, t);
            }
            foreach (object[] values in rows)
                table.Rows.Add(values.Select((v, i) => v is DBNull || table.Columns[i].DataType != typeof(string) ? v : Convert.ToString(v, CultureInfo.CurrentCulture)).ToArray());
            string list = m.Groups[1].Value.Trim();
            if (list == "*") return table;
            // Only plain column names can be listed here; Jet also accepts expressions and aliases
            // in the list, which this code does not handle.
            string[] wanted = list.Split(',').Select(c => c.Trim().Trim('[', ']')).ToArray();
            return table.DefaultView.ToTable(false, wanted.Select(w => table.Columns[w].ColumnName).ToArray());
        }
    }
}
