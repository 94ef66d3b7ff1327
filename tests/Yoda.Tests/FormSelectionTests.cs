/*
 * Tests the requests window and the paid-members count window on a small base of four companies
 * inserted by SQL. Click and Call run a button click or a handler by reflection and then Pump, so
 * assertions see grids after their queued events. Open closes any requests window left open before
 * creating a new one, so lookups in Application.OpenForms find a single instance. Message texts
 * are collected by DialogCloser, and closer.Next supplies what the next prompt or file dialog
 * gets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ELMERIA;
using YodaLib;
using Xunit;
using static Yoda.Tests.Reflect;

namespace Yoda.Tests
{
    /// <summary>The requests window (FormSelection) and the paid-members count (F_Beldatia).</summary>
    public class FormSelectionTests
    {
        static void Click(object form, string button) { Get<Button>(form, button).PerformClick(); Pump(); }

        /// <summary>
        /// Calls the handler by reflection with a null sender and EventArgs.Empty unless other args
        /// are given.
        /// </summary>
        static void Call(object form, string handler, EventArgs e = null)
        {
            Reflect.Call(form, handler, null, e ?? EventArgs.Empty);
            Pump();
        }

        static void Pump()
        {
            // A fixed five passes of about 20 ms, roughly 100 ms in all, each draining messages
            // and binding grids.
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                YODA.Program.GridsFollowBindingSources(null, EventArgs.Empty);
                System.Threading.Thread.Sleep(20);
            }
        }

        static List<string> Ids(DataGridView grid)
        {
            // The first column holds the id. ToString turns each id into text so the lists compare
            // as strings; an empty cell would throw here.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToList();
        }

        static LibSQL_YODA SmallBase()
        {
            LibSQL_YODA gp = RunFolder.NewBase();
            gp.Open(null);
            // Rows get ids 1 to 4 in this order. Three are paid and one is a prospect; the first
            // name holds a comma, which the comma-separated export turns into a space, and the
            // fourth holds an apostrophe, doubled below for the SQL string.
            string[,] rows = { { "Alpine, SA", "Boulangerie", "7.Payé", "2023-03-01", "75001" }, { "Bretagne", "Boulangerie", "7.Payé", "2024-06-01", "92100" },
                { "Cassis", "Boucherie", "7.Payé", "2022-01-15", "13260" }, { "L'Eure", "Traiteur", "1.Prospect", "2022-01-01", "27000" } };
            for (int i = 0; i < rows.GetLength(0); i++)
                Assert.Equal(0, gp.NonQuery("INSERT INTO t_societes (nom, activite, status, dernierRV, cp, effectif, opened) VALUES ('"
                    + rows[i, 0].Replace("'", "''") + "', '" + rows[i, 1] + "', '" + rows[i, 2] + "', #" + rows[i, 3] + "#, '" + rows[i, 4] + "', '10', '0')"));
            gp.Close();
            return gp;
        }

        /// <summary>Opens the window as FormCompany does (new + Show); Pump makes grids follow as Main's Idle handler does.</summary>
        static FormSelection Open()
        {
            // Leftover windows from earlier tests are closed first, so
            // OfType<FormSelection>().Single() elsewhere finds just the new one.
            foreach (FormSelection old in Application.OpenForms.OfType<FormSelection>().ToList()) old.Close();
            var f = new FormSelection();
            f.Show();
            Pump();
            return f;
        }

        [Fact]
        public void RequestButton_OpensTheWindow_OnTheCompanies()
        {
            RunFolder.Make();
            int rows = -1;
            // Runs the main window and clicks its request button. With no companies in the base,
            // the window opens on an empty grid.
            Ui.Run((main, c) =>
            {
                Call(main, "buttonSqlRequest_Click");
                FormSelection sel = Application.OpenForms.OfType<FormSelection>().Single();
                rows = Get<DataGridView>(sel, "dataGridView1").Rows.Count;
                sel.Close();
            });
            Assert.Equal(0, rows);
        }

        [Fact]
        public void Filters_BuildTheRequest_ThatRunsIntoTheGrid_AndTheHistory()
        {
            RunFolder.Make();
            SmallBase();
            FormSelection f = Open();
            using (var closer = new DialogCloser())
            {
                // With automatic requests on, the SQL is rebuilt from the ticked filters. Postal
                // codes 75 to 92 keep 75001 and 92100 and drop 13260 and 27000, so with the paid
                // status and the bakery activity, ids 1 and 2 remain.
                Get<CheckBox>(f, "checkBoxRequeteAuto").Checked = true;
                Get<CheckBox>(f, "checkBoxCode").Checked = true;
                Get<TextBox>(f, "textBoxCP1").Text = "75";
                Get<TextBox>(f, "textBoxCP2").Text = "92";
                Get<CheckBox>(f, "checkBoxStatut").Checked = true;
                Get<CheckBox>(f, "checkBoxActivity").Checked = true;
                ListBox status = Get<ListBox>(f, "listBoxStatut"), activity = Get<ListBox>(f, "listBoxActivity");
                // The status list is filled from the distinct values in the base.
                Assert.Equal(new[] { "1.Prospect", "7.Payé" }, status.Items.Cast<string>().OrderBy(s => s));
                status.SelectedItem = "7.Payé";
                activity.SelectedItem = "Boulangerie";
                Click(f, "buttonSearch");
                DataGridView grid = Get<DataGridView>(f, "dataGridView1");
                Assert.Equal(new[] { "1", "2" }, Ids(grid).OrderBy(s => s));
                Assert.Equal("2", Get<Label>(f, "labelCount").Text);
                string sql = Get<TextBox>(f, "textBoxRequest").Text;
                Assert.Contains("activite = 'Boulangerie'", sql);
                // the first pick, with the status list still empty, was warned of
                Assert.Contains("Selectionnez un critère ou décochez la liste", closer.Closed);
                // A request that runs is written as the first line of TEMP/Requests.txt.
                Assert.Equal(sql, File.ReadAllLines(@"TEMP/Requests.txt")[0]);

                // picked in the history, the request comes back into the box
                Get<CheckBox>(f, "checkBoxRequeteAuto").Checked = false;
                Get<TextBox>(f, "textBoxRequest").Text = "";
                // Picking the first history entry puts that request back into the empty box.
                Get<ComboBox>(f, "comboBoxFileReq").SelectedIndex = 0;
                Assert.Equal(sql, Get<TextBox>(f, "textBoxRequest").Text);
                f.Close();
            }
        }

        [Fact]
        public void Request_WithASyntaxErrorOrAnEmptyList_ShowsTheError_AndStaysOutOfTheHistory()
        {
            RunFolder.Make();
            SmallBase();
            FormSelection f = Open();
            using (var closer = new DialogCloser())
            {
                // A WHERE with nothing after it gives exactly one error message and no rows.
                Get<TextBox>(f, "textBoxRequest").Text = "SELECT id, nom FROM t_societes WHERE";
                Click(f, "buttonSearch");
                Assert.Single(closer.Closed);
                Assert.Equal(0, Get<DataGridView>(f, "dataGridView1").Rows.Count);
                // a ticked list with nothing picked gives "( )": warned, and the base refuses it
                Get<CheckBox>(f, "checkBoxRequeteAuto").Checked = true;
                Get<CheckBox>(f, "checkBoxCustom1").Checked = true;
                Click(f, "buttonSearch");
                Assert.Contains("( )", Get<TextBox>(f, "textBoxRequest").Text);
                Assert.Equal("Selectionnez un critère ou décochez la liste", closer.Closed[1]);
                Assert.Equal(3, closer.Closed.Count);
                Assert.False(File.Exists(@"TEMP/Requests.txt"));
                f.Close();
            }
        }

        [Fact]
        public void SavedRequest_IsReadBack_AsWritten_AndAutoBringsTheFiltersBack()
        {
            RunFolder.Make();
            SmallBase();
            FormSelection f = Open();
            using (var closer = new DialogCloser())
            {
                // The apostrophe is doubled as in SQL, and the file must give back exactly this
                // text.
                string sql = "SELECT id, nom FROM t_societes WHERE status = '7.Payé' AND nom <> 'L''Eure'";
                Get<TextBox>(f, "textBoxRequest").Text = sql;
                closer.Next("payes.req");
                Click(f, "buttonSave");
                Assert.True(File.Exists(@"REQUETES/payes.req"));
                Click(f, "buttonNouvelle");
                Assert.Equal("", Get<TextBox>(f, "textBoxRequest").Text);
                // Ticking automatic requests shows the filter group. Opening a saved request then
                // unticks it, so the file's text is not rebuilt from the filters.
                Get<CheckBox>(f, "checkBoxRequeteAuto").Checked = true;
                Assert.True(Get<GroupBox>(f, "groupBox1").Visible);
                closer.Next("payes.req");
                Click(f, "buttonOuvrir");
                Assert.Equal(sql, Get<TextBox>(f, "textBoxRequest").Text);
                Assert.False(Get<CheckBox>(f, "checkBoxRequeteAuto").Checked);
                Click(f, "buttonSearch");
                // The three paid companies; the one with the apostrophe is a prospect, so the nom
                // condition removes nothing more.
                Assert.Equal(3, Get<DataGridView>(f, "dataGridView1").Rows.Count);
                f.Close();
            }
        }

        [Fact]
        public void PrunedRows_LeaveTheExport_WhichGoesToGoogleMapsForm()
        {
            RunFolder.Make();
            SmallBase();
            FormSelection f = Open();
            using (var closer = new DialogCloser())
            {
                // Ordered by id, grid rows 1 and 3 are ids 2 and 4. Deleting them leaves 1 and 3
                // and reports 2 removed.
                Get<TextBox>(f, "textBoxRequest").Text = "SELECT id, nom, cp FROM t_societes ORDER BY id";
                Click(f, "buttonSearch");
                DataGridView grid = Get<DataGridView>(f, "dataGridView1");
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                grid.Rows[3].Selected = true;
                Click(f, "buttonDelete");
                Assert.Equal(new[] { "1", "3" }, Ids(grid));
                Assert.Contains("Adresses supprimées : 2", closer.Closed);

                // A comma separator is used. Opening after export starts the text editor on the
                // file and then the maps page, both checked in the launch log; the comma box's
                // state is kept in CB_SQL_Comma.txt.
                Get<CheckBox>(f, "checkBoxComma").Checked = true;
                Get<CheckBox>(f, "checkBoxOpen").Checked = true;
                string csv = Path.GetFullPath("carte.csv");
                closer.Next(csv);
                Click(f, "buttonEnregistrer");
                Assert.Equal(new[] { "id,nom,cp", "1,Alpine  SA,75001", "3,Cassis,13260" }, File.ReadAllLines(csv));
                RunFolder.StandinLog("NotePad.exe " + csv, "chrome.exe https://www.google.fr/maps/d/?hl=fr");
                Assert.True(SoltiLib.Persistant2.GetBool("CB_SQL_Comma.txt"));
                f.Close();
            }
        }

        [Fact]
        public void DoubleClickedRow_OpensThatCompany()
        {
            RunFolder.Make();
            SmallBase();
            FormSelection f = Open();
            DataGridView grid = Get<DataGridView>(f, "dataGridView1");
            grid.CurrentCell = grid.Rows[1].Cells[1];
            string company = null;
            using (var closer = new DialogCloser())
            {
                // the record is filled once its Load is through
                closer.On<FormContact>(fc =>
                {
                    // The record's name is filled only after its Load, so this waits up to 40
                    // pumps for it before reading.
                    for (int i = 0; i < 40 && fc.FormToCompany().Nom == ""; i++) Pump();
                    company = fc.FormToCompany().Nom;
                    fc.Close();
                });
                // the user's double click on the name of the second row (a text cell)
                Reflect.Call(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(1, 1));
            }
            Assert.Equal("Cassis", company);
            f.Close();
        }

        [Fact]
        public void BaseButton_SwitchesToAnotherLocalBase_AndShowsAServerRefusal()
        {
            RunFolder.Make();
            SmallBase();
            // A second base with its tables and one company, reached by typing its file name into
            // the base button's prompt.
            var other = new LibSQL_YODA();
            other.SetConnexionString("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=autre.mdb");
            Assert.Equal(0, other.CreateTables());
            Assert.Equal(0, other.NonQuery("INSERT INTO t_societes (nom) VALUES ('Autre')"));
            FormSelection f = Open();
            using (var closer = new DialogCloser())
            {
                closer.Next("autre.mdb");
                Click(f, "buttonBase");
                Assert.Equal("Connection Ok", closer.Closed.Single());
                Get<TextBox>(f, "textBoxRequest").Text = "SELECT id, nom FROM t_societes";
                Click(f, "buttonSearch");
                Assert.Equal("Autre", Get<DataGridView>(f, "dataGridView1").Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);
                try
                {
                    // on a server, the name typed is the server's: nothing answers there on port 80
                    SoltiSQL.LibSQL.IsSQL = true;
                    closer.Next("127.0.0.1");
                    Click(f, "buttonBase");
                    Assert.NotEqual("Connection Ok", closer.Closed.Last());
                    Assert.Contains("Data Source=127.0.0.1;", Get<LibSQL_YODA>(f, "m_GP").GetConnexionString());
                }
                finally { new LibSQL_YODA().SetYodaConnection(null); }
                Assert.False(SoltiSQL.LibSQL.IsSQL);
                f.Close();
            }
        }

        [Fact]
        public void CustomButton_RecreatesTheEmptyCustomTable()
        {
            RunFolder.Make();
            LibSQL_YODA gp = SmallBase();
            // A custom table with one row. The reset must leave it empty and still with all its
            // columns, up to champ19.
            Assert.Equal(0, gp.CreateTableCustom());
            Assert.Equal(0, gp.NonQuery("INSERT INTO t_custom (id, champ1) VALUES (1, 'x')"));
            FormSelection f = Open();
            using (var closer = new DialogCloser())
            {
                Click(f, "rButtonCustom");
                Assert.Equal("Reset table custom", closer.Closed.Single());
                f.Close();
            }
            Assert.Equal(0, gp.GetCount("t_custom"));
            Assert.NotNull(gp.ExecuteReader("SELECT champ19 FROM t_custom"));
        }

        [Fact]
        public void Beldatia_CountsPaidMembers_ByActivityAndLastMeetingBeforeADate()
        {
            RunFolder.Make();
            LibSQL_YODA gp = SmallBase();
            var f = new YODA.F_Beldatia();
            // Set must come before Show, so the window counts on this base from its first load.
            f.Set(gp);
            using (var closer = new DialogCloser())
            {
                f.Show();
                Pump();
                Label count = Get<Label>(f, "label1");
                // Only paid companies are counted, 3, while the activity list also holds the
                // prospect's activity, sorted.
                Assert.Equal("3 adhérents Payés", count.Text);
                ComboBox activity = Get<ComboBox>(f, "comboBox1");
                Assert.Equal(new[] { "Boucherie", "Boulangerie", "Traiteur" }, activity.Items.Cast<string>());
                activity.SelectedItem = "Boulangerie";
                Assert.Equal("2 adhérents Payés", count.Text);
                Get<CheckBox>(f, "checkBoxDate").Checked = true;
                Get<DateTimePicker>(f, "dateTimePicker1").Value = new DateTime(2023, 6, 1);
                // With the date filter on, only one of the two bakeries had its last meeting
                // before the picked day. The request writes that day with month and day unpadded.
                Click(f, "button2");
                Assert.Equal("1 adhérents Payés", count.Text);
                Assert.Contains("#2023-6-1#", f.m_Requete);
                Assert.Empty(closer.Closed);
                f.Close();
            }
        }
    }
}
