using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using YodaLib;

namespace YODA
{
    public static class Program
    {
        /// <summary>
        /// The program's start: the main window is the companies list. The tables that the settings
        /// in force need and the base lacks (all of them on first start) are made here.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (s_Mono) Application.Idle += GridsFollowBindingSources;
            CConfig.Open(@".\yoda.ini");
            LibSQL_YODA GP = new LibSQL_YODA();
            if (GP.Open(null) == 0) GP.CreateTables();
            GP.Close();
            ELMERIA.FormCompany main = new ELMERIA.FormCompany();
            Follow(main);
            Application.Run(main);
        }

        static readonly bool s_Mono = Type.GetType("Mono.Runtime") != null;
        static readonly ConditionalWeakTable<Control, object> s_Hooked = new ConditionalWeakTable<Control, object>();
        static bool s_Rebinding;
        static readonly ConditionalWeakTable<DataGridView, object> s_DoubleClicks = new ConditionalWeakTable<DataGridView, object>();
        static readonly System.Reflection.MethodInfo s_OnCellContentDoubleClick = typeof(DataGridView).GetMethod("OnCellContentDoubleClick",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        /// <summary>
        /// Under Mono a grid bound to a BindingSource does not follow a new DataSource of that
        /// BindingSource, as it does on Windows: such grids are bound again when it changes.
        /// Their cells are not edited where only the code may start an edit.
        /// </summary>
        public static void GridsFollowBindingSources(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms) Follow(f);
        }

        public static void Follow(Control c)
        {
            if (!s_Mono) return;
            // Under Mono a maximized window opens smaller than the screen while its controls are laid
            // out for the whole screen: it opens as a normal window over the screen's working area.
            Form form = c as Form;
            object hooked;
            if (form != null && !s_Hooked.TryGetValue(form, out hooked))
            {
                s_Hooked.Add(form, form);
                if (form.WindowState == FormWindowState.Maximized)
                {
                    form.WindowState = FormWindowState.Normal;
                    form.StartPosition = FormStartPosition.Manual;
                    form.Bounds = Screen.PrimaryScreen.WorkingArea;
                }
                form.Load += (s, a) => HoldControls(form);
            }
            DataGridView grid = c as DataGridView;
            BindingSource bs = grid == null ? null : grid.DataSource as BindingSource;
            if (grid != null && !s_DoubleClicks.TryGetValue(grid, out hooked))
            {
                s_DoubleClicks.Add(grid, grid);
                grid.CellDoubleClick += RaiseCellContentDoubleClick;
            }
            if (bs != null && !s_Hooked.TryGetValue(grid, out hooked))
            {
                s_Hooked.Add(grid, bs);
                EventHandler rebind = (s, a) =>
                {
                    s_Rebinding = true;
                    try { grid.DataSource = null; grid.DataSource = bs; }
                    finally { s_Rebinding = false; }
                };
                bs.DataSourceChanged += rebind;
                // Mono starts editing a cell clicked twice even when only the code may start it
                // (EditProgrammatically, and no code here does); such an edit breaks the next reload.
                if (grid.EditMode == DataGridViewEditMode.EditProgrammatically) grid.CellBeginEdit += (s, a) => a.Cancel = true;
                grid.Rows.CollectionChanged += (s, a) => RemoveBoundItem(grid, bs, a);
                if (grid.Columns.Count == 0 && bs.DataSource != null) rebind(bs, EventArgs.Empty);
            }
            // Under Mono, removing the selected page of a tab control shows none of the others,
            // where Windows shows the page that takes its place: that page is selected again.
            TabControl tabs = c as TabControl;
            if (tabs != null && !s_Hooked.TryGetValue(tabs, out hooked))
            {
                s_Hooked.Add(tabs, tabs);
                tabs.ControlRemoved += (s, a) =>
                {
                    int page = tabs.SelectedIndex;
                    if (page < 0 || tabs.SelectedTab.Visible) return;
                    tabs.SelectedIndex = -1;
                    tabs.SelectedIndex = page;
                };
            }
            foreach (Control child in c.Controls) Follow(child);
        }

        /// <summary>
        /// Mono lays a form's controls out for its larger default font, while a form that sets its
        /// own size when it loads (FormSelection) keeps that size: the window grows to hold its
        /// controls, with their left margin on the right, within the screen.
        /// </summary>
        static void HoldControls(Form form)
        {
            int right = 0, bottom = 0, margin = int.MaxValue;
            foreach (Control child in form.Controls)
            {
                right = Math.Max(right, child.Right);
                bottom = Math.Max(bottom, child.Bottom);
                margin = Math.Min(margin, child.Left);
            }
            if (margin == int.MaxValue) return;
            System.Drawing.Rectangle area = Screen.PrimaryScreen.WorkingArea;
            int width = Math.Min(area.Width, Math.Max(form.ClientSize.Width, right + margin) + form.Width - form.ClientSize.Width);
            int height = Math.Min(area.Height, Math.Max(form.ClientSize.Height, bottom + margin) + form.Height - form.ClientSize.Height);
            form.Size = new System.Drawing.Size(width, height);
        }

        /// <summary>
        /// Mono never raises CellContentDoubleClick for a text cell; Windows does when its text is
        /// double-clicked: it is raised here from the cell's double click.
        /// </summary>
        static void RaiseCellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.RowIndex < grid.RowCount && e.ColumnIndex < grid.ColumnCount && grid[e.ColumnIndex, e.RowIndex] is DataGridViewTextBoxCell)
                s_OnCellContentDoubleClick.Invoke(grid, new object[] { e });
        }

        /// <summary>True when the grid itself drops its rows to follow its source (Mono's own binding).</summary>
        static bool FromBinding()
        {
            foreach (System.Diagnostics.StackFrame frame in new System.Diagnostics.StackTrace().GetFrames())
            {
                System.Reflection.MethodBase m = frame.GetMethod();
                if (m != null && (m.DeclaringType == typeof(DataGridView) || m.DeclaringType == typeof(BindingSource) || m.DeclaringType == typeof(CurrencyManager))
                    && (m.Name.Contains("Bind") || m.Name.Contains("List") || m.Name.Contains("Reset")))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// On Windows, Rows.Remove on a bound grid deletes the row's item from its source; Mono only
        /// drops the grid row, and the grid then shows the source's items shifted. The item is
        /// deleted here, without telling the grid, which has already dropped its row.
        /// </summary>
        static void RemoveBoundItem(DataGridView grid, BindingSource bs, System.ComponentModel.CollectionChangeEventArgs a)
        {
            DataGridViewRow row = a.Element as DataGridViewRow;
            int rows = grid.Rows.Count - (grid.AllowUserToAddRows ? 1 : 0);
            if (s_Rebinding || a.Action != System.ComponentModel.CollectionChangeAction.Remove || row == null || grid.DataSource != bs || FromBinding()
                || rows >= bs.Count || row.Index < 0 || row.Index >= bs.Count) return;
            bs.RaiseListChangedEvents = false;
            try { bs.RemoveAt(row.Index); }
            finally { bs.RaiseListChangedEvents = true; }
        }
    }
}
