/*
 * Starts the program as a user would, through Ui.Run, and checks what the main window and the
 * requests window show. The first test starts the program twice. The first start, in an empty
 * folder, leaves an empty list. Between starts the ini turns on CASH and CUSTOM=SELTARIX and a
 * company is added directly, so the second start must make t_cash and t_custom and list the
 * company. The second test checks that the buttons on the right lie inside their windows. It also
 * calls a grid's double-click handler, taken from the component's private event list, for a row
 * index past the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELMERIA;
using YodaLib;
using Xunit;
using static Yoda.Tests.Reflect;

namespace Yoda.Tests
{
    /// <summary>The program's start, as a user runs it.</summary>
    public class StartTests
    {
        [Fact]
        public void Main_MakesTheBaseOnFirstStart_AndTheTablesOfSettingsTurnedOnLater_AndTheListLoads()
        {
            RunFolder.Make();
            int rows = -1;
            string nom = null;
            Ui.Run((main, c) => rows = Get<DataGridView>(main, "dataGridView1").Rows.Count);
            Assert.Equal(0, rows);
            // The Replace calls only take effect if the shipped ini holds exactly CASH=0 and
            // CUSTOM=Standard.
            File.WriteAllText("yoda.ini", File.ReadAllText("yoda.ini").Replace("CASH=0", "CASH=1").Replace("CUSTOM=Standard", "CUSTOM=SELTARIX"));
            var gp = new LibSQL_YODA();
            gp.Open(null);
            var c = new ELMERIA.CCompany();
            c.Init();
            c.Nom = "Alpine";
            Assert.Equal(0, gp.CreateCompany(c));
            gp.Close();
            Ui.Run((main, c) =>
            {
                DataGridView grid = Get<DataGridView>(main, "dataGridView1");
                rows = grid.Rows.Count;
                nom = (string)grid.Rows[0].Cells["nom"].Value;
            });
            Assert.Equal(1, rows);
            Assert.Equal("Alpine", nom);
            gp.Open(null);
            // Both tables must exist after the second start and hold 0 rows.
            Assert.Equal(0, gp.GetCount("t_cash"));
            Assert.Equal(0, gp.GetCount("t_custom"));
            gp.Close();
        }

        /// <summary>
        /// Under Mono the maximized main window and the requests window open with their right-hand
        /// buttons inside them, and a double-click past a grid's last row leaves them open.
        /// </summary>
        [Fact]
        public void Windows_HoldTheirButtons_AndADoubleClickPastTheLastRowIsHarmless()
        {
            RunFolder.Make();
            // NewBase builds the tables up front, so both windows open on an existing empty base.
            RunFolder.NewBase();
            bool mainWhole = false, selectionWhole = false;
            Exception error = null;
            Ui.Run((main, c) =>
            {
                mainWhole = Inside(main, "buttonQuit");
                Get<Button>(main, "buttonRequest").PerformClick();
                FormSelection selection = Application.OpenForms.OfType<FormSelection>().Single();
                // DoEvents lets the requests window finish laying out before its button's position
                // is measured.
                Application.DoEvents();
                selectionWhole = Inside(selection, "buttonQuit");
                DataGridView grid = Get<DataGridView>(selection, "dataGridView1");
                // The grid's CellDoubleClick as raised for a row that is gone by the time it is handled.
                var events = (System.ComponentModel.EventHandlerList)typeof(System.ComponentModel.Component)
                    .GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
                // CellDoubleClickEvent is the private static key under which DataGridView stores
                // that handler. Indexing the event list returns the delegate that the window
                // attached.
                var doubleClick = (DataGridViewCellEventHandler)events[typeof(DataGridView).GetField("CellDoubleClickEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)];
                // Row index RowCount is one past the last row. Any exception is kept and asserted
                // null after the window has closed.
                try { doubleClick(grid, new DataGridViewCellEventArgs(0, grid.RowCount)); }
                catch (Exception e) { error = e; }
                selection.Close();
            });
            Assert.True(mainWhole);
            Assert.True(selectionWhole);
            Assert.Null(error);
        }

        /// <summary>
        /// Maps the button's client area to the screen and back into the form's client coordinates.
        /// A button cut off by the form's edge is not contained, and gives false.
        /// </summary>
        static bool Inside(Form f, string button)
        {
            Button b = Get<Button>(f, button);
            return f.ClientRectangle.Contains(f.RectangleToClient(b.RectangleToScreen(b.ClientRectangle)));
        }
    }
}
