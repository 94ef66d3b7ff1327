using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace SoltiLib
{
    /// <summary>DataGridView helpers: the selected row, colours, CSV files, the clipboard.</summary>
    public static class DGV
    {
        /// <summary>The colour of every other row.</summary>
        public static void ChangeColor(DataGridView grid, Color color)
        {
            grid.AlternatingRowsDefaultCellStyle.BackColor = color;
        }

        /// <summary>The first selected row (a whole row, or the row of the first selected cell);
        /// null when none is selected or it is the new-row line.</summary>
        public static DataGridViewRow DGV_GetSelectedRow(DataGridView grid)
        {
            DataGridViewRow row = grid.SelectedRows.Count > 0 ? grid.SelectedRows[0]
                : grid.SelectedCells.Count > 0 ? grid.SelectedCells[0].OwningRow : null;
            return row == null || row.IsNewRow ? null : row;
        }

        /// <summary>The value of column col in the selected row; null when no row or no value.</summary>
        public static object DGV_GetSelectedObject(DataGridView grid, int col)
        {
            object o = DGV_GetSelectedRow(grid)?.Cells[col].Value;
            return o == DBNull.Value ? null : o;
        }

        /// <summary>Puts the header text then the grid (tab-separated, with its column titles) on the clipboard.</summary>
        public static int DGV_CopyToClip(string header, DataGridView grid)
        {
            Clipboard.SetText(header + string.Join("\r\n", Lines(grid, true, "\t", false)) + "\r\n");
            return 0;
        }

        /// <summary>Writes the visible columns of the grid to a CSV file, with a title line if Header. 0 = written.</summary>
        public static int DGV_CopyToCSV2(string file, DataGridView grid, bool Header, string separator)
        {
            return SoltiFile.WriteLines(file, Lines(grid, Header, separator, false));
        }

        /// <summary>Writes the grid (titles and rows, or the selected rows only) to a CSV file. 0 = written.</summary>
        public static int ExportCSV(string file, DataGridView grid, bool SelectedOnly, char separator)
        {
            return SoltiFile.WriteLines(file, Lines(grid, true, separator.ToString(), SelectedOnly));
        }

        /// <summary>Writes the grid to a ';' CSV file, with a title line if Header. 0 = written.</summary>
        public static int ExportCSV2(bool Header, string file, DataGridView grid, bool SelectedOnly)
        {
            return SoltiFile.WriteLines(file, Lines(grid, Header, ";", SelectedOnly));
        }


        // The title line (if Header) then one line per row (the selected ones if SelectedOnly), in
        // the grid's order, visible columns in display order. A field holding the separator, a
        // quote or a '\n' is quoted (a lone '\r' is not).
        static IEnumerable<string> Lines(DataGridView grid, bool Header, string separator, bool SelectedOnly)
        {
            List<DataGridViewColumn> cols = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible)
                .OrderBy(c => c.DisplayIndex).ToList();
            Func<object, string> field = o =>
            {
                string s = o == null || o == DBNull.Value ? "" : o.ToString();
                return s.Contains(separator) || s.Contains("\"") || s.Contains("\n") ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
            };
            if (Header) yield return string.Join(separator, cols.Select(c => field(c.HeaderText)));
            foreach (DataGridViewRow row in grid.Rows)
                if (!row.IsNewRow && (!SelectedOnly || row.Selected))
                    yield return string.Join(separator, cols.Select(c => field(row.Cells[c.Index].Value)));
        }
    }

    /// <summary>Column widths of the grids, kept by name in TEMP\yodagrids.txt, one line a grid:
    /// name;width;width;...</summary>
    public static class SoltiGrid
    {
        const string FILE = "TEMP\\yodagrids.txt";

        public static void LoadColWidth3(DataGridView grid, string name) { LoadColWidth2(grid, FILE, name); }

        /// <summary>Gives the columns the widths saved under name (nothing when none were saved).</summary>
        public static void LoadColWidth2(DataGridView grid, string file, string name)
        {
            string[] widths = SoltiFile.ReadLines(file).Select(l => l.Split(';')).FirstOrDefault(f => f[0] == name);
            if (widths == null) return;
            for (int i = 0; i + 1 < widths.Length && i < grid.Columns.Count; i++)
                if (int.TryParse(widths[i + 1], out int w) && w > 0) grid.Columns[i].Width = w;
        }

        /// <summary>Saves the widths of the columns under name (a grid with no column saves nothing).</summary>
        public static void SaveColWidth3(DataGridView grid, string name)
        {
            if (grid.Columns.Count == 0) return;
            List<string> lines = SoltiFile.ReadLines(FILE).Where(l => l.Split(';')[0] != name).ToList();
            lines.Add(name + ";" + string.Join(";", grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Width)));
            SoltiFile.WriteLines(FILE, lines);
        }
    }
}
