using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELMERIA;
using YodaLib;
using Xunit;

namespace Yoda.Tests
{
    /// <summary>The program's start, as a user runs it.</summary>
    public class StartTests
    {
        /// <summary>Runs Main; once the main window shows its list, reads it and closes the window.</summary>
        public static DataGridView RunMain(Action<FormCompany> whenShown = null)
        {
            DataGridView grid = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                FormCompany main = Application.OpenForms.OfType<FormCompany>().FirstOrDefault();
                if (main == null || !main.Visible || Application.OpenForms.Cast<Form>().Any(f => f.Modal)) return;
                timer.Stop();
                grid = Field<DataGridView>(main, "dataGridView1");
                whenShown?.Invoke(main);
                main.Close();
            };
            timer.Start();
            using (var closer = new DialogCloser { Answer = DialogResult.No })
                typeof(YODA.CWorkFlow).Assembly.EntryPoint.Invoke(null, null);
            timer.Dispose();
            return grid;
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void Main_MakesTheBaseOnFirstStart_AndTheListLoads()
        {
            RunFolder.Make();
            DataGridView grid = RunMain();
            Assert.NotNull(grid);
            Assert.Equal(0, grid.Rows.Count);
            var gp = new LibSQL_YODA();
            gp.Open(null);
            var c = new ELMERIA.CCompany();
            c.Init();
            c.Nom = "Alpine";
            Assert.Equal(0, gp.CreateCompany(c));
            gp.Close();
            grid = RunMain();
            Assert.Equal(1, grid.Rows.Count);
            Assert.Equal("Alpine", grid.Rows[0].Cells["nom"].Value);
        }
    }
}
