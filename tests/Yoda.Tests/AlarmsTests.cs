/*
 * Drives the to-do window through the main window's button, on a fresh base for each test, and
 * checks what it does: the calendar of coming meetings, the four to-do texts that are saved,
 * copied and printed, and the dunning workflow grid with its filters, automatic actions, query and
 * CSV export. Base opens, fills and closes the base, so every later read must reopen it, as Status
 * does on each call. ShowToDo runs the test's lambda on F_Alarms while the window is up and closes
 * the main window afterwards, so assertions on controls go inside the lambda and assertions on the
 * base go after it. The workflow tests start with RunFolder.Make("WORKFLOW=1"), and Base writes
 * the custom date only when CConfig.WorkFlow holds. The last tests call CWorkFlow's status and
 * action mapping directly, with dates that Days counts back from today.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ELMERIA;
using YODA;
using YodaLib;
using Xunit;
using static Yoda.Tests.Reflect;

namespace Yoda.Tests
{
    /// <summary>The to-do list and the dunning workflow (F_Alarms, UC_Calendar, CWorkFlow), opened as FormCompany opens them.</summary>
    public class AlarmsTests
    {
        /// <summary>A base with one company per line: name, status, sector, subscription date (champ5), next meeting, contact mail (null: no contact).</summary>
        static LibSQL_YODA Base(params object[][] companies)
        {
            LibSQL_YODA gp = RunFolder.NewBase();
            // Filling needs the base open, and it is closed again before returning, so callers get
            // a closed base.
            gp.Open(null);
            for (int i = 0; i < companies.Length; i++)
            {
                object[] c = companies[i];
                // c[2] goes into pays, which the workflow screens show as the sector. The
                // (DateTime) cast needs c[4] to be a boxed DateTime, so a string there throws
                // InvalidCastException.
                CCompany comp = new CCompany { Nom = (string)c[0], status = (string)c[1], pays = (string)c[2], prochainRV = (DateTime)c[4] };
                // The custom and contact rows use id i + 1, so the order of the lines must match
                // the ids the fresh base gives, starting at 1.
                Assert.Equal(0, gp.CreateCompany(comp));
                // champ5 is the date that the export shows as cotisation, and it is written only
                // with the workflow on.
                if (CConfig.WorkFlow) Assert.Equal(0, gp.InsertCustom(new CCustom { id = i + 1, champ5 = (string)c[3] }));
                // A null mail adds no contact at all, while an empty string adds a contact without
                // a mail; the no-mail test relies on both cases.
                if (c[5] != null) Assert.Equal(0, gp.CreateContact(new CContact { nom = "Martin", prenom = "Paul", mail = (string)c[5], id_societe = i + 1 }));
            }
            gp.Close();
            return gp;
        }

        static void Click(object form, string button)
        {
            // PerformClick does nothing on a button that cannot be selected, such as a hidden or
            // disabled one, so a click that did not happen shows only in later assertions.
            Get<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// The main window's "A faire" button: drive runs on F_Alarms once it shows (with the box
        /// answerer), then the window is closed if drive left it open. Returns the boxes answered.
        /// </summary>
        static List<string> ShowToDo(Action<F_Alarms, DialogCloser> drive)
        {
            // The handler is hooked only for this run and is removed before the main window
            // closes, so later tests start without it.
            Application.Idle += YODA.Program.GridsFollowBindingSources;
            FormCompany m = new FormCompany();
            // Boxes raised while the main window opens are answered No by a closer of their own,
            // so they never enter the list that is returned.
            using (new DialogCloser { Answer = DialogResult.No })
                m.Show();
            using (var closer = new DialogCloser())
            {
                // This is registered before the click, so drive runs on the window that the click
                // opens.
                closer.On<F_Alarms>(a => drive(a, closer));
                Click(m, "buttonToDo");
                Application.Idle -= YODA.Program.GridsFollowBindingSources;
                m.Close();
                return closer.Closed;
            }
        }

        static Dictionary<string, string> Actions(F_Alarms a)
        {
            // Skips the grid's new-row placeholder. A company name listed twice would make
            // ToDictionary throw, and the casts expect string cells.
            return Get<DataGridView>(a, "dataGridView1").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .ToDictionary(r => (string)r.Cells["nom"].Value, r => (string)r.Cells["action"].Value);
        }

        static void Select(F_Alarms a, params string[] noms)
        {
            DataGridView g = Get<DataGridView>(a, "dataGridView1");
            // Clearing first leaves only the named rows selected; names missing from the grid are
            // ignored.
            g.ClearSelection();
            foreach (DataGridViewRow r in g.Rows)
                if (!r.IsNewRow && noms.Contains((string)r.Cells["nom"].Value)) r.Selected = true;
        }

        static string Status(LibSQL_YODA gp, string nom)
        {
            // Base hands back a closed base, so each lookup opens and closes it again.
            gp.Open(null);
            string s = gp.GetCompanyByName(nom).status;
            gp.Close();
            return s;
        }

        static string Days(int n)
        {
            // Gives the date n days before today in the current culture's short format, which is
            // the same form Base stores in champ5; for example, Days(100) is today minus 100 days.
            return DateTime.Today.AddDays(-n).ToShortDateString();
        }

        /// <summary>PDF files that the CUPS PDF queue writes after since (waits a few seconds; Mono gives no job title).</summary>
        static string[] Printed(DateTime since)
        {
            string dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            // Polls up to 100 times with 100 ms between passes, about ten seconds in all, and
            // returns the first pass that finds a PDF written at or after since.
            for (int i = 0; i < 100; i++)
            {
                string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, "*.pdf").Where(f => File.GetLastWriteTime(f) >= since).ToArray() : new string[0];
                if (files.Length > 0) return files;
                System.Threading.Thread.Sleep(100);
            }
            return new string[0];
        }

        /// <summary>
        /// Tomorrow at 10:00, which falls inside the coming days that the calendar and main list
        /// show.
        /// </summary>
        static readonly DateTime Soon = DateTime.Today.AddDays(1).AddHours(10);

        [Fact]
        public void Calendar_ComingMeetingsListed_PickedMeetingOpensThatCompany_NothingPickedOpensNone()
        {
            RunFolder.Make();
            // Alpha tomorrow and Beta in three days fall in the coming week; Gamma, 40 days ahead,
            // does not, so only the first two are expected.
            Base(new object[] { "Alpha", "1.Prospect", "0", "", Soon, null },
                 new object[] { "Beta", "1.Prospect", "0", "", DateTime.Today.AddDays(3).AddHours(14), null },
                 new object[] { "Gamma", "1.Prospect", "0", "", DateTime.Today.AddDays(40), null });
            List<string> shown = null, listed = null;
            var boxes = ShowToDo((a, c) =>
            {
                // the main list shows the companies met in the coming days (TODO2=7)
                listed = Ui.Names(Application.OpenForms.OfType<FormCompany>().Single());
                UC_Calendar cal = Get<UC_Calendar>(a, "calendarControl1");
                ListBox list = Get<ListBox>(cal, "listBoxMeetings");
                shown = list.Items.Cast<object>().Select(o => o.ToString()).ToList();
                // Index 1 is Beta, because the list is asserted below to put Alpha first, so the
                // double-click should open Beta.
                list.SelectedIndex = 1;
                Call(cal, "listBoxMeetings_DoubleClick", list, EventArgs.Empty);
                Assert.False(a.Visible);
            });
            Assert.Equal(new[] { "Alpha", "Beta" }, listed);
            Assert.Equal(2, shown.Count);
            Assert.EndsWith("Alpha", shown[0]);
            Assert.EndsWith("Beta", shown[1]);
            Assert.Contains(boxes, b => b.StartsWith("FormContact"));
            var gp = new LibSQL_YODA();
            gp.Open(null);
            // The expected list is flat: name, then opened, for each row in id order. Only Beta,
            // the company that was picked, shows opened as "1".
            Assert.Equal(new object[] { "Alpha", "0", "Beta", "1", "Gamma", "0" }, gp.ExecuteReader("SELECT nom, opened FROM t_societes ORDER BY id"));
            gp.Close();

            // Starts non-null, so the Null assertion proves that GetCompanyName ran and returned
            // null.
            string picked = "";
            boxes = ShowToDo((a, c) =>
            {
                // With nothing picked, button2 leads to no company name and to no FormContact box.
                Click(a, "button2");
                picked = a.GetCompanyName();
            });
            Assert.Null(picked);
            Assert.DoesNotContain(boxes, b => b.StartsWith("FormContact"));
        }

        [Fact]
        public void ToDo_SavedInBase_ReadAgain_Copied_Printed()
        {
            RunFolder.Make();
            LibSQL_YODA gp = Base();
            // One second back, so a PDF stamped in the same second as the start still passes the
            // >= check in Printed.
            DateTime start = DateTime.Now.AddSeconds(-1);
            string clip = null;
            ShowToDo((a, c) =>
            {
                Assert.Contains(Get<TabControl>(a, "tabControl1").TabPages.Cast<TabPage>(), t => t.Name == "tabPageList");
                // Each box gets a two-line text with \r\n, which must come back unchanged both
                // from the base and from the clipboard.
                for (int i = 1; i <= 4; i++) Get<TextBox>(a, "textBoxTodo" + i).Text = "Tâche " + i + "\r\nappeler l'agence";
                Click(a, "buttonEnregistrer");
                Click(a, "buttonCopy");
                // Read right after the copy and while the window is still open; it must hold box 1
                // only.
                clip = Clipboard.GetText();
                Click(a, "button1");
            });
            gp.Open(null);
            Assert.Equal("Tâche 3\r\nappeler l'agence", gp.GetToDo(3));
            gp.Close();
            Assert.Equal("Tâche 1\r\nappeler l'agence", clip);
            Assert.NotEmpty(Printed(start));
            string[] read = null;
            // A second window on the same base, so the texts can only come from what was saved,
            // not from the first window.
            ShowToDo((a, c) => read = Enumerable.Range(1, 4).Select(i => Get<TextBox>(a, "textBoxTodo" + i).Text).ToArray());
            Assert.Equal("Tâche 4\r\nappeler l'agence", read[3]);
        }

        [Fact]
        public void ToDo_MissingTable_IsOfferedAndMadeWithTheTexts()
        {
            RunFolder.Make();
            LibSQL_YODA gp = Base();
            gp.Open(null);
            // Without t_todo the boxes open empty and the first save fails, which leads to the
            // offer to create the table.
            gp.DropTable("t_todo");
            gp.Close();
            var boxes = ShowToDo((a, c) =>
            {
                Assert.Equal("", Get<TextBox>(a, "textBoxTodo1").Text);
                Get<TextBox>(a, "textBoxTodo2").Text = "relancer";
                Click(a, "button2");
            });
            // The failed save is reported before the offer to create the table. After that, the
            // text of box 2 ends up in the base and box 1 stays empty.
            Assert.Contains(boxes, b => b.StartsWith("Impossible de sauvegarde la liste"));
            Assert.Contains("Voulez-vous créer la table To Do ?", boxes);
            gp.Open(null);
            Assert.Equal("relancer", gp.GetToDo(2));
            Assert.Equal("", gp.GetToDo(1));
            gp.Close();
        }

        static LibSQL_YODA WorkflowBase()
        {
            RunFolder.Make("WORKFLOW=1");
            // Every company has a contact with a mail. Alpha was invoiced 100 days ago in sector
            // 4, Beta is a trainee, Gamma a prospect, Delta was first reminded 10 days ago in
            // sector 2, and Epsilon is invited in sector 4.
            return Base(new object[] { "Alpha", "3.Facturé", "4", Days(100), Soon, "alpha@example.org" },
                        new object[] { "Beta", "8.STAGIAIRE", "1", Days(100), Soon, "beta@example.org" },
                        new object[] { "Gamma", "1.Prospect", "0", Days(5), Soon, "gamma@example.org" },
                        new object[] { "Delta", "4.Relancé1", "2", Days(10), Soon, "delta@example.org" },
                        new object[] { "Epsilon", "2.Invité", "4", Days(5), Soon, "epsilon@example.org" });
        }

        [Fact]
        public void Workflow_GridShowsNextActions_AndItsFilters()
        {
            WorkflowBase();
            var seen = new List<object>();
            ShowToDo((a, c) =>
            {
                // With the workflow on, the plain to-do tab is gone and the status filter button
                // shows.
                Assert.DoesNotContain(Get<TabControl>(a, "tabControl1").TabPages.Cast<TabPage>(), t => t.Name == "tabPageList");
                Assert.True(Get<Button>(a, "buttonStatuts").Visible);
                var act = Actions(a);
                // The name at the end follows the sector: 4 gives BSM and 2 gives SELTARIX. Alpha,
                // invoiced 100 days ago, is due its first reminder, and Delta, reminded 10 days
                // ago, its second.
                Assert.Equal("Mail Relance1cot BSM", act["Alpha"]);
                Assert.Equal("RAS", act["Beta"]);
                Assert.Equal("Mail Invitation", act["Gamma"]);
                Assert.Equal("Mail Relance2cot SELTARIX", act["Delta"]);
                Assert.Equal("Print Facture", act["Epsilon"]);
                Assert.Equal("anniversaire", Get<DataGridView>(a, "dataGridView1").Columns["champ15"].HeaderText);
                Assert.Equal(new[] { "1.Prospect", "2.Invité", "3.Facturé", "4.Relancé1", "8.STAGIAIRE" }, Get<ComboBox>(a, "comboBoxStatuts").Items.Cast<string>());
                ComboBox statut = Get<ComboBox>(a, "comboBoxStatuts"), secteur = Get<ComboBox>(a, "comboBoxSecteur"), logic = Get<ComboBox>(a, "comboBoxLogic");
                // After each filter the grid's names are recorded in order, and the expected lists
                // below match these steps one to one.
                statut.Text = "3.Facturé";
                Click(a, "buttonStatuts");
                seen.Add(Actions(a).Keys.ToArray());
                statut.Text = "";
                // With the status cleared, sector 4 alone keeps Alpha and Epsilon.
                secteur.Text = "4";
                Click(a, "buttonSecteur");
                seen.Add(Actions(a).Keys.ToArray());
                // HORS turns the sector filter to the companies outside sector 4: Beta in 1, Gamma
                // in 0 and Delta in 2.
                logic.Text = "HORS";
                Click(a, "buttonSecteur");
                seen.Add(Actions(a).Keys.ToArray());
                logic.Text = "ET";
                // Epsilon is the only company with status 2.Invité.
                statut.Text = "2.Invité";
                Click(a, "buttonStatuts");
                seen.Add(Actions(a).Keys.ToArray());
                // buttonAlarms lists all five again. buttonActionsOnly then drops Beta, whose
                // action is RAS, and a second click keeps the same four, so it does not toggle
                // back.
                Click(a, "buttonAlarms");
                seen.Add(Actions(a).Keys.ToArray());
                Click(a, "buttonActionsOnly");
                seen.Add(Actions(a).Keys.ToArray());
                Click(a, "buttonActionsOnly");
                seen.Add(Actions(a).Keys.ToArray());
            });
            Assert.Equal(new object[] {
                new[] { "Alpha" },
                new[] { "Alpha", "Epsilon" },
                new[] { "Beta", "Gamma", "Delta" },
                new[] { "Epsilon" },
                new[] { "Alpha", "Beta", "Gamma", "Delta", "Epsilon" },
                new[] { "Alpha", "Gamma", "Delta", "Epsilon" },
                new[] { "Alpha", "Gamma", "Delta", "Epsilon" } }, seen);
        }

        [Fact]
        public void Workflow_ActionAuto_MailsOrPrintsTheInvoice_ThenWritesTheNewStatus()
        {
            LibSQL_YODA gp = WorkflowBase();
            DateTime start = DateTime.Now.AddSeconds(-1);
            var boxes = ShowToDo((a, c) =>
            {
                // Alpha gets its first reminder mail and Epsilon its printed invoice. Alpha's next
                // action then turns into the second reminder, because its status moved to
                // 4.Relancé1.
                Select(a, "Alpha", "Epsilon");
                Click(a, "buttonAuto");
                Assert.Equal("Mail Relance2cot BSM", Actions(a)["Alpha"]);
                // Beta's action is RAS, so its status stays 8.STAGIAIRE and the success count
                // stays at 2.
                Select(a, "Beta");
                Click(a, "buttonAuto");
                // Checks that the window's base connection is closed once the actions are done.
                Assert.Null(Get<object>(Get<LibSQL_YODA>(a, "m_GP"), "m_Connexion"));
            });
            Assert.Contains("2 actions ont été executées avec succès", boxes);
            Assert.Equal("8.STAGIAIRE", Status(gp, "Beta"));
            Assert.Equal("4.Relancé1", Status(gp, "Alpha"));
            Assert.Equal("3.Facturé", Status(gp, "Epsilon"));
            // The mail is an .eml file in TEMP/Outbox, named after the action. The invoice is a
            // .doc in DOC carrying 0005, Epsilon's id 5, and both are counted in t_documents.
            string eml = File.ReadAllText(Directory.GetFiles(Path.Combine("TEMP", "Outbox"), "*Relance1cot BSM.eml").Single());
            Assert.Contains("To: alpha@example.org", eml);
            Assert.Single(Directory.GetFiles("DOC", "*0005_FactureBSM.doc"));
            Assert.NotEmpty(Printed(start));
            gp.Open(null);
            Assert.Equal(2, gp.GetCount("t_documents"));
            gp.Close();
        }

        [Fact]
        public void Workflow_ActionAuto_CompanyWithoutMailOrContact_KeepsItsStatus()
        {
            RunFolder.Make("WORKFLOW=1");
            // Alpha has a contact with an empty mail and Beta has no contact; Beta's sector is
            // then set to NULL in the base.
            LibSQL_YODA gp = Base(new object[] { "Alpha", "3.Facturé", "4", Days(100), Soon, "" },
                                  new object[] { "Beta", "1.Prospect", "1", Days(100), Soon, null });
            gp.NonQuery("UPDATE t_societes SET pays = NULL WHERE nom = 'Beta'");
            var boxes = ShowToDo((a, c) =>
            {
                Select(a, "Alpha");
                Click(a, "buttonAuto");
                Select(a, "Beta");
                Click(a, "buttonAuto");
                Select(a, "Alpha", "Beta");
                Click(a, "buttonAuto");
            });
            // Each single selection asks first and then reports the missing mail or missing
            // contact. Beta, a prospect, would still be invited even with no sector.
            Assert.Equal(new[] { "Voulez-vous faire Mail Relance1cot BSM pour Alpha ? ", "Pas de mail pour cette société!",
                "Voulez-vous faire Mail Invitation pour Beta ? ", "Aucun contact pour cette société!" }, boxes.Take(4));
            // The run with both companies selected ends with no success, no status change and no
            // Outbox folder.
            Assert.Equal("0 actions ont été executées avec succès", boxes.Last());
            Assert.Equal("3.Facturé", Status(gp, "Alpha"));
            Assert.Equal("1.Prospect", Status(gp, "Beta"));
            Assert.False(Directory.Exists(Path.Combine("TEMP", "Outbox")));
        }

        [Fact]
        public void Workflow_Requete_ListsTheCompaniesToRemind_InOrOutsideSector4()
        {
            WorkflowBase();
            var seen = new List<object>();
            var boxes = ShowToDo((a, c) =>
            {
                foreach (string b in new[] { "buttonSecteur4", "buttonHorsSecteur4", "buttonCancel" })
                {
                    // The dialog handler is set before buttonRequête opens the dialog. Secteur4
                    // keeps Alpha, HorsSecteur4 keeps Delta, and Cancel keeps both and reports
                    // "Choix incorrect : 0".
                    c.On<F_RequeteBeldatia>(f => Click(f, b));
                    Click(a, "buttonRequête");
                    seen.Add(Actions(a).Keys.ToArray());
                }
            });
            Assert.Equal(new object[] { new[] { "Alpha" }, new[] { "Delta" }, new[] { "Alpha", "Delta" } }, seen);
            Assert.Equal(new[] { "Choix incorrect : 0" }, boxes);
        }

        [Fact]
        public void Workflow_Export_WritesTheGridWithItsActions()
        {
            WorkflowBase();
            string file = Path.Combine(Environment.CurrentDirectory, "alarmes.csv");
            ShowToDo((a, c) =>
            {
                c.Next(file);
                Click(a, "buttonExport");
            });
            string[] lines = File.ReadAllLines(file);
            // Fields are separated by semicolons. Alpha's row has the champ5 date as cotisation,
            // empty anniversaire and PE, sector 4, and its computed action.
            Assert.Equal("id;nom;status;cotisation;anniversaire;PE;secteur;action", lines[0]);
            Assert.Equal("1;Alpha;3.Facturé;" + Days(100) + ";;;4;Mail Relance1cot BSM", lines[1]);
        }

        [Theory]
        [InlineData("3.Facturé", 2, "0", "RAS")]
        [InlineData("3.Facturé", 3, "1", "Mail Relance1cot VDI")]
        [InlineData("3.Facturé", 3, "7", "Mail Relance1cot SELTARIX")]
        [InlineData("4.Relancé1", 4, "4", "RAS")]
        [InlineData("4.Relancé1", 5, "4", "Mail Relance2cot BSM")]
        [InlineData("5.Relancé2", 6, "0", "RAS")]
        [InlineData("5.Relancé2", 7, "0", "Mail Relance3cot VDI")]
        [InlineData("6.Relancé3", 8, "", "RAS")]
        [InlineData("6.Relancé3", 9, "", "Mail Radié SELTARIX")]
        [InlineData("7.Payé", 350, "4", "RAS")]
        [InlineData("7.Payé", 351, "4", "Invité")]
        [InlineData("0.Inconnu", 400, "4", "")]
        [InlineData("1.Prospect", 0, "4", "Mail Invitation")]
        [InlineData("2.Invité", 0, "4", "Print Facture")]
        [InlineData("8.STAGIAIRE", 400, "4", "RAS")]
        [InlineData("9.Radié", 400, "4", "")]
        public void GetActionFromStatus_EachStatusBeforeAndAfterItsDelay(string status, int days, string sector, string action)
        {
            // In these cases the sector names the target of the action: 4 gives BSM, 0 and 1 give
            // VDI, and 7 or an empty sector give SELTARIX.
            Assert.Equal(action, CWorkFlow.GetActionFromStatus(status, Days(days), sector));
        }

        [Fact]
        public void GetActionFromStatus_UnparseableOrMissingDate()
        {
            // Both cases use a status that would otherwise act: a date that does not parse yields
            // an error text, and an empty date yields "Pas d'action".
            Assert.Equal("Status: Date incorrecte", CWorkFlow.GetActionFromStatus("3.Facturé", "pas de date", "4"));
            Assert.Equal("Pas d'action", CWorkFlow.GetActionFromStatus("3.Facturé", "", "4"));
        }

        [Fact]
        public void GetStatusFromAction_IsTheStatusAfterEachActionOfTheWorkflow()
        {
            string[] statuses = { "1.Prospect", "2.Invité", "3.Facturé", "4.Relancé1", "5.Relancé2", "6.Relancé3" };
            // Days(400) is past every delay in the table, so each status yields its action, and
            // GetStatusFromAction maps that action to the next step; 6.Relancé3 ends at 9.Radié.
            var after = statuses.Select(s => CWorkFlow.GetStatusFromAction(CWorkFlow.GetActionFromStatus(s, Days(400), "1"))).ToArray();
            Assert.Equal(new[] { "2.Invité", "3.Facturé", "4.Relancé1", "5.Relancé2", "6.Relancé3", "9.Radié" }, after);
        }
    }
}
