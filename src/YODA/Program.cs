using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using YodaLib;

namespace YODA
{
    public static class Program
    {
        /// <summary>
        /// The program's start: the main window is the companies list. On first start the YODA
        /// base has no tables yet: they are made here.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Idle += GridsFollowBindingSources;
            CConfig.Open(@".\yoda.ini");
            LibSQL_YODA GP = new LibSQL_YODA();
            if (GP.Open(null) == 0 && GP.GetCount("t_societes") < 0) GP.CreateTables();
            GP.Close();
            ELMERIA.FormCompany main = new ELMERIA.FormCompany();
            Follow(main);
            Application.Run(main);
        }

        static readonly ConditionalWeakTable<Control, object> s_Grids = new ConditionalWeakTable<Control, object>();

        /// <summary>
        /// Under Mono a grid bound to a BindingSource does not follow a new DataSource of that
        /// BindingSource, as it does on Windows: such grids are bound again when it changes.
        /// </summary>
        public static void GridsFollowBindingSources(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms) Follow(f);
        }

        internal static void Follow(Control c)
        {
            DataGridView grid = c as DataGridView;
            BindingSource bs = grid == null ? null : grid.DataSource as BindingSource;
            object hooked;
            if (bs != null && !s_Grids.TryGetValue(grid, out hooked))
            {
                s_Grids.Add(grid, bs);
                EventHandler rebind = (s, a) => { grid.DataSource = null; grid.DataSource = bs; };
                bs.DataSourceChanged += rebind;
                if (grid.Columns.Count == 0 && bs.DataSource != null) rebind(bs, EventArgs.Empty);
            }
            // Under Mono, removing the selected page of a tab control shows none of the others,
            // where Windows shows the page that takes its place: that page is selected again.
            TabControl tabs = c as TabControl;
            if (tabs != null && !s_Grids.TryGetValue(tabs, out hooked))
            {
                s_Grids.Add(tabs, tabs);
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
    }
}
