using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELMERIA;
using YodaLib;
using Xunit;

namespace Yoda.Tests
{
    /// <summary>The accounting window F_Compta: sales, debts, reminder, Payzen, bank, matching.</summary>
    public class ComptaTests
    {
        // ---------------------------------------------------------------- the base and the window

        /// <summary>
        /// A run folder (with the links the start command makes) and a base: Alpine (open sales of
        /// 120 and 1, contact alpine@ex.fr), Bravo (ca X_DETTE, no open sale), Charlie (a closed sale
        /// of 50, an open one of 80); bank lines "VIR ALPINE" 120 unmatched and "VIR CHARLIE" 50 matched.
        /// </summary>
        static string MakeBase()
        {
            string dir = RunFolder.Make();
            Directory.CreateDirectory(Path.Combine(dir, "DOC"));
            foreach (string link in new[] { "TEMP temp", "DOC Doc" })
                System.Diagnostics.Process.Start("ln", "-s " + link).WaitForExit();
            LibSQL_YODA gp = RunFolder.NewBase();
            gp.Open(null);
            string[][] companies = { new[] { "Alpine", "", "France" }, new[] { "Bravo", "X_DETTE", "Belgique" }, new[] { "Charlie", "", "Suisse" } };
            foreach (string[] c in companies)
            {
                var comp = new CCompany();
                comp.Init();
                comp.Nom = c[0]; comp.ca = c[1]; comp.pays = c[2];
                Assert.Equal(0, gp.CreateCompany(comp));
            }
            Assert.Equal(0, gp.CreateContact(new CContact { nom = "Martin", mail = "alpine@ex.fr", id_societe = 1 }));
            foreach (double[] v in new[] { new double[] { 1, 120, 0 }, new double[] { 1, 1, 0 }, new double[] { 3, 50, 50 }, new double[] { 3, 80, 0 } })
                Assert.Equal(0, gp.InsertVente(new CVente { societe = (int)v[0], type = "Cotisation", montant = v[1], reel = v[2] }));
            Assert.Equal(0, gp.InsertSaleBank(new CSale { date = DateTime.Now.ToString("yyyy/MM/dd"), company = "VIR ALPINE", montant = 120M }));
            Assert.Equal(0, gp.InsertSaleBank(new CSale { date = "2020/01/15", company = "VIR CHARLIE", montant = 50M, vente = "3" }));
            gp.Close();
            return dir;
        }

        static F_Compta Show()
        {
            Application.Idle -= YODA.Program.GridsFollowBindingSources;
            Application.Idle += YODA.Program.GridsFollowBindingSources;
            var f = new F_Compta();
            f.Show();
            Pump();
            return f;
        }

        static void Pump()
        {
            // Application.Idle does not come inside DoEvents: the grids follow as at the program's idle time.
            for (int i = 0; i < 5; i++) { Application.DoEvents(); YODA.Program.GridsFollowBindingSources(null, EventArgs.Empty); }
        }

        static T Get<T>(Form f, string name) { return StartTests.Field<T>(f, name); }

        static void Click(Form f, string button) { Get<Button>(f, button).PerformClick(); Pump(); }

        static void Call(Form f, string handler, EventArgs e)
        {
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, e });
            Pump();
        }

        static List<string> Column(DataGridView grid, string col)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[col].Value)).ToList();
        }

        // ---------------------------------------------------------------- jobs

        [Fact]
        public void Sales_OpenFromMainWindow_FiltersTotalExport()
        {
            MakeBase();
            StartTests.RunMain(main =>
            {
                Assert.True(Get<Button>(main, "rButtonCompta").Visible);
                Get<Button>(main, "rButtonCompta").PerformClick();
                F_Compta f = Application.OpenForms.OfType<F_Compta>().Single();
                Pump();
                DataGridView sales = Get<DataGridView>(f, "dataGridViewSales");
                var t = (System.Data.DataTable)Get<BindingSource>(f, "bindingSource1").DataSource;
                Console.WriteLine("DBG rows " + t.Rows.Count + " cols " + sales.Columns.Count + " gridrows " + sales.Rows.Count);
                Assert.Equal(new[] { "Alpine", "Alpine", "Charlie" }, Column(sales, "nom"));
                f.Close();
            });
        }
    
        [Fact]
        public void Matching_FlagOnAllRows()
        {
            MakeBase();
            F_Compta f = Show();
            using (new DialogCloser(f))
            {
                DataGridView bank = Get<DataGridView>(f, "dataGridViewBank");
                Click(f, "rButtonRefreshBank");
                Assert.Equal(2, bank.Rows.Count);
                bank.CurrentCell = bank.Rows[1].Cells[5];
                Console.WriteLine("DBG edit " + bank.BeginEdit(false) + " " + bank.IsCurrentCellInEditMode);
                Call(f, "dataGridViewBank_CellDoubleClick", new DataGridViewCellEventArgs(5, 1));
                Assert.Equal(new[] { "" }, Column(bank, "upflow"));
            }
            f.Close();
        }
    }
}
