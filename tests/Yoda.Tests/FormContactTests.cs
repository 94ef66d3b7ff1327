/*
 * Drives the company record window end to end against a fresh base built for each test. Base
 * creates the run folder and seeds two companies, two contacts of company 1, a journal entry, a
 * document and a sale. Each test then opens the window through Open, sets controls or clicks
 * buttons found by name through the Reflect helpers, and checks three things: the grids, the
 * message texts a DialogCloser collected, and the rows Rows reads back from the base. Ini appends
 * to the configuration written by Base, so it is called after Base. Some tests start python3
 * scripts on local ports and check what they logged.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ELMERIA;
using YodaLib;
using Xunit;
using static Yoda.Tests.Reflect;

namespace Yoda.Tests
{
    /// <summary>The company record (FormContact, its panel UC_Control and the customer tabs), as its callers open it.</summary>
    public class FormContactTests
    {
        /// <summary>
        /// Hooks the grid-binding handler onto Application.Idle once for the whole class, so grids
        /// follow their binding sources whenever the message loop goes idle, including during the
        /// Application.DoEvents calls in Pump.
        /// </summary>
        static FormContactTests()
        {
            Application.Idle += YODA.Program.GridsFollowBindingSources;
        }

        /// <summary>Adds a section to the run folder's yoda.ini and reads it again.</summary>
        static void Ini(string section, params string[] lines)
        {
            // Appends rather than overwrites, so the settings RunFolder.Make wrote stay in force;
            // the leading line break keeps the new header off the file's last line. CConfig.Open
            // then rereads the whole file, so the appended keys apply to forms opened afterwards.
            File.AppendAllText("yoda.ini", "\r\n[" + section + "]\r\n" + string.Join("\r\n", lines) + "\r\n");
            CConfig.Open(@".\yoda.ini");
        }

        /// <summary>
        /// Runs the query on a new connection and fails the test unless LoadTable returns 0, the
        /// success code checked throughout these tests; the filled table is returned for direct
        /// cell checks such as Rows[0][0].
        /// </summary>
        static DataTable Rows(string sql)
        {
            var t = new DataTable();
            Assert.Equal(0, new LibSQL_YODA().LoadTable(sql, t));
            return t;
        }

        /// <summary>A base with company 1 "ALPINE" (two contacts, a journal, a document, a sale) and company 2 "BORA".</summary>
        static LibSQL_YODA Base(params string[] ini)
        {
            // The ini lines given to Base go to RunFolder.Make, so a test's settings are written
            // before the base exists and before any window reads them.
            RunFolder.Make(ini);
            LibSQL_YODA gp = RunFolder.NewBase();
            gp.Open(null);
            // Created in this order, the companies get ids 1 and 2, and the tests address them by
            // those numbers; a third company created later gets id 3.
            foreach (string nom in new[] { "ALPINE", "BORA" })
            {
                var c = new CCompany();
                c.Nom = nom;
                c.adresse = "1 rue du Lac";
                c.ville = "Chambery";
                c.cp = "73000";
                Assert.Equal(0, gp.CreateCompany(c));
            }
            // Both contacts belong to company 1. Its contact grid therefore holds two data rows
            // plus the new-row line (3 rows, label "2 Contacts "), while company 2 starts with
            // only the new-row line.
            foreach (string nom in new[] { "MARTIN", "DURAND" })
                Assert.Equal(0, gp.CreateContact(new CContact { nom = nom, prenom = "Paul", mail = nom.ToLower() + "@alpine.fr", tel1 = "0612345678", id_societe = 1 }));
            Assert.Equal(0, gp.InsertAction(new CAction { id_societe = 1, texte = "Premier contact" }));
            // The file is written into DOC before its record is inserted. Its name starts with a
            // ten-digit prefix, the same shape the window gives new documents in
            // Documents_New_Open_Describe_Delete.
            Directory.CreateDirectory("DOC");
            File.WriteAllText(Path.Combine("DOC", "0000010001_Lettre_A.txt"), "lettre");
            Assert.Equal(0, gp.InsertDocument(new CDocument("0000010001_Lettre_A.txt", "Lettre")));
            // A single sale with montant 120; Sales_NewAndModify reads it back as the first amount
            // ordered by id.
            RunFolder.NewSale(gp, 1, "type=Abonnement", "montant=120");
            gp.Close();
            return gp;
        }

        /// <summary>
        /// Waits by wall-clock time rather than by a count of passes. Each pass drains the message
        /// queue, binds the grids directly and sleeps 10 ms, so Pump(500) makes roughly fifty
        /// passes.
        /// </summary>
        static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); YODA.Program.GridsFollowBindingSources(null, null); Thread.Sleep(10); }
        }

        /// <summary>As FormCompany.EditCompany: new FormContact, SetID, shown; once its data are in.</summary>
        static FormContact Open(int id)
        {
            // SetID comes before Show, in the order FormCompany.EditCompany uses, so that Load
            // already knows which company to fill.
            var f = new FormContact();
            f.SetID(id);
            f.Show();
            // One direct binding makes the grids readable at once; Pump(500) then lets queued Load
            // work finish before the test reads any control.
            YODA.Program.GridsFollowBindingSources(null, null);
            Pump(500);
            return f;
        }

        static void Click(object form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        [Fact]
        public void Open_FillsPanelContactsJournalDocumentsAndSales()
        {
            Base();
            // DialogCloser closes every message box and keeps its text in Closed, so an empty
            // Closed at the end proves the record opened and closed without a single message.
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                YODA.UC_Control panel = Get<YODA.UC_Control>(f, "companyControl1");
                Assert.Equal("ALPINE", panel.textBoxName.Text);
                Assert.Equal("Premier contact", Get<TextBox>(f, "textBoxActions").Text);
                // 3 rows are two contacts plus the new-row line. The document and sales grids show
                // exactly one row each, the seeded document and the seeded sale.
                Assert.Equal(3, Get<DataGridView>(f, "dataGridViewContacts").Rows.Count);
                Assert.Equal(1, Get<DataGridView>(f, "dataGridViewExchanges").Rows.Count);
                Assert.Equal(1, Get<DataGridView>(f, "dataGridViewSales").Rows.Count);
                // Compared exactly, trailing space included, so a change to the label's format
                // fails here.
                Assert.Equal("2 Contacts ", Get<Label>(f, "labelContact").Text);
                f.Close();
                Assert.Empty(closer.Closed);
            }
        }

        [Fact]
        public void Open_RemembersFooterTabAndColumnWidths()
        {
            Base("VENTES=0");
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                Get<TabControl>(f, "tabControlFooter").SelectedIndex = 1;
                Get<DataGridView>(f, "dataGridViewContacts").Columns[1].Width = 222;
                // Saving first leaves nothing pending, so Fermer raises no save question and
                // Closed stays empty. The tab index and column width must survive into a brand-new
                // window instance.
                Click(f, "buttonEnregistrer");
                Click(f, "buttonFermer");
                Solti.Local.SetLocal(1);
                f = Open(1);
                Solti.Local.SetLocal(0);
                Assert.Empty(closer.Closed);
                // Both values are read from the second window, so they come from what the first
                // one stored, not from controls still alive.
                Assert.Equal(1, Get<TabControl>(f, "tabControlFooter").SelectedIndex);
                Assert.Equal(222, Get<DataGridView>(f, "dataGridViewContacts").Columns[1].Width);
                f.Close();
            }
        }

        [Fact]
        public void Save_WritesCompanyContactsAndJournal()
        {
            Base();
            // With TELEPHONE_FORMAT=1, save rewrites numbers in pairs. The typed tel2 "0479123456"
            // becomes "04 79 12 34 56", and the seeded tel1 "0612345678" becomes "06 12 34 56 78",
            // though tel1 was never edited.
            Ini("CONTACTS", "TELEPHONE_FORMAT=1");
            // The next meeting is written straight into the base with an Access # date literal.
            // Neither save touches the meeting pickers, so the stored value must come back
            // unchanged.
            new LibSQL_YODA().NonQuery("UPDATE t_societes SET prochainRV = #2031-05-06 17:40:00# where id = 1");
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                Get<YODA.UC_Control>(f, "companyControl1").textBoxAdresse.Text = "3 place Centrale";
                DataGridView grid = Get<DataGridView>(f, "dataGridViewContacts");
                // Cells are addressed by column name, so the edit lands in the tel2 column
                // whatever the column order.
                grid.Rows[0].Cells["tel2"].Value = "0479123456";
                Get<TextBox>(f, "textBoxActions").Text = "Devis envoyé";
                Click(f, "buttonEnregistrer");
                f.Close();
                // Reopens and saves again without any edit, so the meeting value must also survive
                // a save of what the window loaded, not only of what was typed.
                f = Open(1);
                Click(f, "buttonEnregistrer");
                f.Close();
                Assert.Empty(closer.Closed);
            }
            Assert.Equal(new DateTime(2031, 5, 6, 17, 40, 0), Rows("select prochainRV from t_societes where id = 1").Rows[0][0]);
            Assert.Equal("3 place Centrale", Rows("select adresse from t_societes where id = 1").Rows[0][0]);
            DataTable c = Rows("select tel1, tel2 from t_contacts where id = 1");
            Assert.Equal("06 12 34 56 78", c.Rows[0][0]);
            Assert.Equal("04 79 12 34 56", c.Rows[0][1]);
            Assert.Equal("Devis envoyé", Rows("select texte from t_actions where id_societe = 1").Rows[0][0]);
        }

        [Fact]
        public void Save_OfANewCompany_RefusesATakenName_AndCreatesAFreeOne()
        {
            Base("CUSTOM=HOP");
            using (var closer = new DialogCloser())
            {
                var f = new FormContact();
                // SetDefaultCompany leaves the window without an id, so save takes the creation
                // path; the name given is company 1's, which save must refuse.
                f.SetDefaultCompany(new CCompany { Nom = "ALPINE" });
                f.Show();
                Pump(500);
                // A company not yet created shows only one top tab; after a successful creation a
                // second one appears (asserted below).
                Assert.Equal(1, Get<TabControl>(f, "tabControlTop").TabPages.Count);
                Click(f, "buttonEnregistrer");
                // The refusal produces two message boxes, and both are in Closed.
                Assert.Contains("Le nom de société ALPINE existe déja", closer.Closed);
                Assert.Contains("Sauvegarde impossible", closer.Closed);
                Get<YODA.UC_Control>(f, "companyControl1").textBoxName.Text = "CIME";
                Get<TextBox>(f, "textBoxActions").Text = "Nouveau client";
                Click(f, "buttonEnregistrer");
                // The free name is created under the next id, 3, shown at once in the id box
                // without reopening the window.
                Assert.Equal("3", Get<YODA.UC_Control>(f, "companyControl1").textBoxID.Text);
                Assert.Equal(2, Get<TabControl>(f, "tabControlTop").TabPages.Count);
                f.Close();
            }
            Assert.Equal("CIME", Rows("select nom from t_societes where id = 3").Rows[0][0]);
            Assert.Equal("Nouveau client", Rows("select texte from t_actions where id_societe = 3").Rows[0][0]);
        }

        [Fact]
        public void Save_Geocodes_WhenGeocodingIsSet()
        {
            // GEOCODING=1 makes save geocode the address, and GEOCODER points the request at local
            // port 18089, where the python3 script started below answers.
            Base("GEOCODING=1", "GEOCODER=http://127.0.0.1:18089/maps/api/geocode/json");
            using (var server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("python3",
                "\"" + Path.Combine(RunFolder.Root, "stubs", "geocoder", "geocoder.py") + "\" 18089") { UseShellExecute = false, RedirectStandardError = true }))
            using (var closer = new DialogCloser())
            {
                try
                {
                    // One second gives the script time to start listening before save sends its
                    // request.
                    Thread.Sleep(1000);
                    FormContact f = Open(1);
                    Click(f, "buttonEnregistrer");
                    f.Close();
                }
                finally { server.Kill(); }
            }
            // Precision 3 compares the stored latitude only to the third decimal place.
            Assert.Equal(45.5646, Convert.ToDouble(Rows("select Latitude from t_societes where id = 1").Rows[0][0]), 3);
        }

        [Fact]
        public void Save_WritesTheCustomerTab_AndItsAnniversaryDate()
        {
            // With CUSTOM=SELTARIX, the customer tab tabPageCustom1 is among the top tabs, as
            // asserted just below.
            Base("CUSTOM=SELTARIX");
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                YODA.UC_CustomData1 custom = Get<YODA.UC_CustomData1>(f, "customDataControl1");
                Assert.True(Get<TabControl>(f, "tabControlTop").TabPages.Contains(Get<TabPage>(f, "tabPageCustom1")));
                // The custom fields are child controls named champ0, champ1 and so on, found by
                // name inside the custom control.
                custom.Controls["champ0"].Text = "D-2024-7";
                custom.dateTimePickerAnniversary.Value = new DateTime(2025, 3, 14);
                custom.dateTimePickerAnniversary.Checked = true;
                Click(f, "buttonEnregistrer");
                f.Close();
                Assert.Empty(closer.Closed);
            }
            // champ15 holds the anniversary as short-date text in the current culture, so the
            // expectation is built with the same ToShortDateString. Save also writes that day to
            // dernierRV, compared by its Date part only.
            DataTable c = Rows("select champ0, champ15 from t_custom where id = 1");
            Assert.Equal("D-2024-7", c.Rows[0][0]);
            Assert.Equal(new DateTime(2025, 3, 14).ToShortDateString(), c.Rows[0][1]);
            Assert.Equal(new DateTime(2025, 3, 14), ((DateTime)Rows("select dernierRV from t_societes where id = 1").Rows[0][0]).Date);
        }

        [Fact]
        public void Save_SendsTheNextMeeting_ToOutlookAndGoogleCalendar()
        {
            Base("AGENDA=7");
            string log = Path.Combine(Environment.CurrentDirectory, "TEMP", "calendar.log");
            // Calendar requests go to local port 18091, where the python3 script writes each
            // request into the log read at the end; the variable is cleared in finally so later
            // tests are unaffected.
            Environment.SetEnvironmentVariable("YODA_GOOGLE_CALENDAR", "http://127.0.0.1:18091/calendar/v3/calendars/primary/events");
            using (var server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("python3",
                "\"" + Path.Combine(RunFolder.Root, "stubs", "google", "calendar_standin.py") + "\" 18091 \"" + log + "\"") { UseShellExecute = false }))
            using (var closer = new DialogCloser())
            {
                try
                {
                    Thread.Sleep(1000);
                    FormContact f = Open(1);
                    YODA.UC_Control panel = Get<YODA.UC_Control>(f, "companyControl1");
                    // The calendar file name combines the day of dateTimePickerNext with the hour
                    // and minute of dateTimePickerTime (14:30 gives 1430). The first picker's own
                    // time of day does not appear in it.
                    Get<DateTimePicker>(panel, "dateTimePickerNext").Value = new DateTime(2031, 5, 6, 17, 40, 0);
                    Get<DateTimePicker>(panel, "dateTimePickerTime").Value = new DateTime(2031, 5, 6, 14, 30, 0);
                    Click(f, "buttonEnregistrer");
                    f.Close();
                    Assert.Empty(closer.Closed);
                }
                finally { server.Kill(); Environment.SetEnvironmentVariable("YODA_GOOGLE_CALENDAR", null); }
            }
            Assert.Contains("2031-05-06", File.ReadAllText(log));
            // Exactly one calendar file in TEMP/Calendar matches that day and time, so one save
            // writes one file.
            Assert.Single(Directory.GetFiles(Path.Combine("TEMP", "Calendar"), "20310506-1430-*.ics"));
        }

        [Fact]
        public void Save_MOIS_StoresTheSectorOfANewPostalCode()
        {
            Base("CUSTOM=MOIS");
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                YODA.UC_Control panel = Get<YODA.UC_Control>(f, "companyControl1");
                // The first save has an empty postal code and the second a new one, both with
                // country 5. Only the new code's row in t_codezone is checked, and it must carry
                // that country.
                panel.textBoxCP.Text = "";
                Get<ComboBox>(panel, "comboBoxCountry").Text = "5";
                Click(f, "buttonEnregistrer");
                panel.textBoxCP.Text = "74000";
                Get<ComboBox>(panel, "comboBoxCountry").Text = "5";
                Click(f, "buttonEnregistrer");
                f.Close();
            }
            Assert.Equal(5, Convert.ToInt32(Rows("select pays from t_codezone where cp = 74000").Rows[0][0]));
        }

        [Fact]
        public void Close_AsksToSavePendingEdits_AndClearsTheOpenedFlag()
        {
            Base();
            // The opened flag is set to '1' directly in the base; closing the window must put '0'
            // back.
            new LibSQL_YODA().NonQuery("UPDATE t_societes SET opened = '1' where id = 1");
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                Get<TextBox>(f, "textBoxActions").Text = "Rappeler lundi";
                // The journal text is unsaved, so Fermer asks whether to save. The answer
                // DialogCloser gives leads to a save, as the journal text read back from the base
                // shows.
                Click(f, "buttonFermer");
                Assert.Contains("Voulez-vous enregistrer les modifications ? ", closer.Closed);
                // After the question is answered, the window is no longer visible.
                Assert.False(f.Visible);
            }
            Assert.Equal("Rappeler lundi", Rows("select texte from t_actions where id_societe = 1").Rows[0][0]);
            Assert.Equal("0", Rows("select opened from t_societes where id = 1").Rows[0][0]);
        }

        [Fact]
        public void DeleteContact_RemovesTheSelectedOne_AfterConfirmation()
        {
            Base();
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                DataGridView grid = Get<DataGridView>(f, "dataGridViewContacts");
                // Delete acts on the selected row, not on the current cell, so the selection is
                // cleared first and only row 1, the second contact, is selected.
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                Click(f, "buttonSupprimer");
                Assert.Contains("Voulez-vous supprimer DURAND ?", closer.Closed);
                // The label drops from 2 to 1, and the whole t_contacts table keeps one row, since
                // company 2 had no contacts.
                Assert.Equal("1 Contacts ", Get<Label>(f, "labelContact").Text);
                f.Close();
            }
            Assert.Equal(1, Rows("select * from t_contacts").Rows.Count);
        }

        [Fact]
        public void NextAndPrevious_ShowTheNeighbourCompanies()
        {
            Base();
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                YODA.UC_Control panel = Get<YODA.UC_Control>(f, "companyControl1");
                // Next moves from company 1 to company 2 and reloads everything. Only the new-row
                // line is left in contacts, and the journal box no longer holds company 1's entry.
                Click(f, "buttonNext");
                Assert.Equal("BORA", panel.textBoxName.Text);
                Assert.Equal(1, Get<DataGridView>(f, "dataGridViewContacts").Rows.Count);
                Assert.DoesNotContain("Premier contact", Get<TextBox>(f, "textBoxActions").Text);
                // On the last company Next stays put, and Previous then brings company 1 back
                // along with its journal.
                Click(f, "buttonNext");
                Assert.Equal("BORA", panel.textBoxName.Text);
                Click(f, "buttonPrevious");
                Assert.Equal("ALPINE", panel.textBoxName.Text);
                Assert.Equal("Premier contact", Get<TextBox>(f, "textBoxActions").Text);
                f.Close();
                Assert.Empty(closer.Closed);
            }
        }

        [Fact]
        public void Journal_NewEntry_Find_AndMailHeaderKeyword()
        {
            Base();
            using (var closer = new DialogCloser())
            {
                // Company 2 has no journal entry, so the journal starts from whatever the window
                // puts there.
                FormContact f = Open(2);
                TextBox box = Get<TextBox>(f, "textBoxActions");
                // buttonNew acts on the selected footer tab. On the default journal tab it starts
                // a new entry beginning with today's date in dd/MM/yyyy.
                Click(f, "buttonNew");
                Assert.StartsWith(DateTime.Now.ToString("dd/MM/yyyy"), box.Text);
                box.Text += "\r\nDe : Jean Dupont [jean.dupont@voilerie.fr]";
                // The next input prompt gets this word typed in; it becomes the search term for
                // Ctrl+F.
                closer.Next("Dupont");
                // Keeps Control reported as held down while the key handler and the special button
                // run; finally releases it even if an assertion fails.
                Ui.Ctrl(true);
                try
                {
                    // Calls the key handler by reflection with Ctrl+F. It asks for the word, finds
                    // it in the journal and leaves it selected.
                    Call(f, "textBoxActions_KeyUp", box, new KeyEventArgs(Keys.F | Keys.Control));
                    Assert.Equal("Dupont", box.SelectedText);
                    // Selects from the "De :" mail header to the end. buttonSpecial1 builds a
                    // contact from the selection: the first name is lowercased, the last name
                    // uppercased (in the mail too), and the mail's domain goes into the web box.
                    box.Select(box.Text.IndexOf("De :"), box.Text.Length - box.Text.IndexOf("De :"));
                    Click(f, "buttonSpecial1");
                }
                finally { Ui.Ctrl(false); }
                Assert.Contains("Prénom: jean\r\nNom: DUPONT\r\nMail: jean.DUPONT@voilerie.fr", closer.Closed);
                Assert.Equal("voilerie.fr", Get<YODA.UC_Control>(f, "companyControl1").textBoxWeb.Text);
                // The log of launched programs must show GSM.exe called with the journal table,
                // the client label and company 2's name.
                RunFolder.StandinLog("GSM.exe t_journal:Client:BORA");
                f.Close();
            }
        }

        [Fact]
        public void Documents_New_Open_Describe_Delete()
        {
            Base();
            // A model in MODELE that the document choice dialog can create a new document from.
            File.WriteAllText(Path.Combine("MODELE", "Lettre_Relance.txt"), "Relance");
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                Get<TabControl>(f, "tabControlFooter").SelectedIndex = 1;
                DataGridView grid = Get<DataGridView>(f, "dataGridViewExchanges");
                // When F_DocumentChoice appears, this action creates a document from the model and
                // closes the dialog, standing in for the user's choice.
                closer.On<YODA.F_DocumentChoice>(d => { d.CreateDoc("Lettre_Relance.txt"); d.Close(); });
                Click(f, "buttonNew");
                Pump(300);
                // 2 rows: the new document comes first (row 0) and the seeded one moves to row 1.
                // The new name gets the same ten-digit prefix form, ending in 0001 before the
                // model name.
                Assert.Equal(2, grid.Rows.Count);
                string made = (string)grid.Rows[0].Cells[1].Value;
                Assert.EndsWith("0001_Lettre_Relance.txt", made);

                grid.CurrentCell = grid.Rows[1].Cells[1];
                // Double-clicking the name column (1) opens the seeded file; the launch log must
                // show its name.
                Call(f, "dataGridViewExchanges_MouseDoubleClick", grid, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                RunFolder.StandinLog("0000010001_Lettre_A.txt");

                // Double-clicking column 3 asks for a description instead. The next prompt gets
                // "Lettre relue", and it is written to document 1's row.
                grid.CurrentCell = grid.Rows[1].Cells[3];
                closer.Next("Lettre relue");
                Call(f, "dataGridViewExchanges_MouseDoubleClick", grid, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Pump(200);
                Assert.Equal("Lettre relue", Rows("select description from t_documents where id = 1").Rows[0][0]);

                grid.CurrentCell = grid.Rows[1].Cells[1];
                // Delete removes the document under the current cell, the seeded one. The grid
                // keeps 1 row and the record leaves t_documents.
                Call(f, "dataGridViewExchanges_KeyUp", grid, new KeyEventArgs(Keys.Delete));
                Pump(200);
                Assert.Equal(1, grid.Rows.Count);
                Click(Get<YODA.UC_Control>(f, "companyControl1"), "buttonDocuments");
                Assert.Equal("", Get<YODA.UC_Control>(f, "companyControl1").textBoxDocuments.Text);
                f.Close();
            }
            Assert.Empty(Rows("select * from t_documents where id = 1").Rows);
        }

        [Fact]
        public void Sales_NewAndModify_ThroughTheSaleEditor()
        {
            Base();
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                Get<TabControl>(f, "tabControlFooter").SelectedIndex = 2;
                DataGridView grid = Get<DataGridView>(f, "dataGridViewSales");
                // The first editor opened gets montant 250 and is saved. The next On replaces this
                // action before the second editor opens.
                closer.On<F_EditSale>(d => { Get<Panel>(d, "panelFields").Controls["montant"].Text = "250"; Click(d, "buttonSave"); });
                Click(f, "buttonNew");
                Pump(300);
                Assert.Equal(2, grid.Rows.Count);
                grid.CurrentCell = grid.Rows[0].Cells[1];
                closer.On<F_EditSale>(d => { Get<Panel>(d, "panelFields").Controls["montant"].Text = "300"; Click(d, "buttonSave"); });
                // Double-clicking row 0, the new sale, reopens it with 300. The amounts by id then
                // read 120 and 300: the seeded sale is untouched and 250 was replaced.
                Call(f, "dataGridViewSales_CellDoubleClick", grid, new DataGridViewCellEventArgs(1, 0));
                Pump(300);
                f.Close();
            }
            DataTable v = Rows("select montant from t_ventes where id_societe = 1 order by id");
            Assert.Equal(new[] { 120.0, 300.0 }, v.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r[0])));
        }

        [Fact]
        public void Cash_ImportsTheSaleOfTheCashProgram_AndProductsCallTheirProgram()
        {
            Base("CASH=1");
            // Both programs are copied into the run folder, where the window starts them; t_cash
            // is created by hand to receive the imported sale.
            File.Copy(Path.Combine(RunFolder.Root, "stubs", "bin", "Cash.exe"), "Cash.exe");
            File.Copy(RunFolder.Root + "/stubs/bin/PRODUITS.exe", "PRODUITS.exe");
            new LibSQL_YODA().NonQuery("CREATE TABLE t_cash (id COUNTER, id_societe LONG, jour DATETIME, produit TEXT(128), quantite LONG, montant DOUBLE)");
            var prod = new SoltiSQL.LibSQL();
            prod.SetConnexionString("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=PRODUITS.mdb");
            Assert.Equal(0, prod.NonQuery("CREATE TABLE t_parc (id COUNTER, client TEXT(64), modele TEXT(64))"));
            Assert.Equal(0, prod.NonQuery("INSERT INTO t_parc (client, modele) VALUES ('ALPINE', 'MX-2')"));
            // The PRODUITS section points at a separate base: table t_parc, whose client column is
            // matched against the company name, and the program to launch.
            Ini("PRODUITS", "BASE=PRODUITS.mdb", "TABLE=t_parc", "COLONNE=client", "APPLICATION=PRODUITS.exe");
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                TabControl tabs = Get<TabControl>(f, "tabControlFooter");
                Solti.Local.SetLocal(1);
                tabs.SelectedTab = Get<TabPage>(f, "tabPageCash");
                Solti.Local.SetLocal(0);
                // The cash program reads this variable as product;quantity;amount. buttonNew on
                // the cash tab starts it, and the window imports the sale into t_cash.
                Environment.SetEnvironmentVariable("YODA_CASH_SALE", "Carnet;3;24.90");
                Click(f, "buttonNew");
                DataGridView cash = Get<DataGridView>(f, "dataGridViewCash");
                // Waits up to 60 pumps of 100 ms, about six seconds, for the imported row to
                // appear.
                for (int i = 0; i < 60 && cash.Rows.Count == 0; i++) Pump(100);
                Environment.SetEnvironmentVariable("YODA_CASH_SALE", null);
                Assert.Contains("Vente cash detectée", closer.Closed);
                Assert.DoesNotContain("Erreur 2334", closer.Closed);
                // The values are compared with their types: quantity as an int (3) and amount as a
                // double (24.9).
                Assert.Equal(new object[] { "Carnet", 3, 24.9 }, new[] { "produit", "quantite", "montant" }.Select(c => cash.Rows[0].Cells[c].Value).ToArray());

                tabs.SelectedTab = Get<TabPage>(f, "tabPageProducts");
                DataGridView products = Get<DataGridView>(f, "dataGridViewProducts");
                // The products tab lists t_parc rows whose client equals company 1's name, so the
                // one inserted row shows its model.
                Assert.Equal("MX-2", products.Rows[0].Cells["modele"].Value);
                Click(f, "buttonNew");
                products.CurrentCell = products.Rows[0].Cells[1];
                Call(f, "dataGridViewProducts_CellDoubleClick", products, new DataGridViewCellEventArgs(1, 0));
                // buttonNew on this tab launches the products program with CREATE and the company
                // name, and a double-click with MODIF.
                RunFolder.StandinLog("PRODUITS.exe CREATE:ALPINE", "PRODUITS.exe MODIF:ALPINE");
                f.Close();
            }
        }

        [Fact]
        public void Print_SendsTheRecordToTheDefaultPrinter()
        {
            Base();
            // One second early, so a PDF stamped within the same second as the click is still
            // counted as new.
            DateTime start = DateTime.Now.AddSeconds(-1);
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                Click(f, "buttonPrint");
                f.Close();
                Assert.Empty(closer.Closed);
            }
            // The PDF queue (CUPS, cups-pdf) writes the printed page into ~/PDF.
            string pdf = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF"), found = "";
            // Polls up to 40 times 250 ms, about ten seconds, until the first contact's name
            // appears. Each newer PDF is converted with pdftotext and its text appended to found,
            // so repeated conversions only add text.
            for (int i = 0; i < 40 && !found.Contains("MARTIN"); i++)
            {
                Thread.Sleep(250);
                foreach (string p in Directory.Exists(pdf) ? Directory.GetFiles(pdf, "*.pdf") : new string[0])
                    if (File.GetLastWriteTime(p) >= start)
                    {
                        Ui.Sh("pdftotext '" + p + "' page.txt");
                        if (File.Exists("page.txt")) found += File.ReadAllText("page.txt");
                    }
            }
            Assert.Contains("ALPINE", found);
            Assert.Contains("1 rue du Lac", found);
            Assert.Contains("MARTIN", found);
        }

        [Fact]
        public void SpecialButtons_GoogleSearch_AndPanelWebButtons()
        {
            Base();
            // BOUTON3 set to GOOGLE, with a caption, shows buttonSpecial3, while buttonSpecial2,
            // which has no setting, stays hidden.
            Ini("CONTACTS", "BOUTON3=GOOGLE", "BOUTON3_TEXTE=Google");
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                Assert.True(Get<Button>(f, "buttonSpecial3").Visible);
                Assert.False(Get<Button>(f, "buttonSpecial2").Visible);
                DataGridView grid = Get<DataGridView>(f, "dataGridViewContacts");
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                // Searches for the selected contact: last and first name joined by + in the query.
                Click(f, "buttonSpecial3");
                RunFolder.StandinLog("https://google.fr/search?q=MARTIN+Paul");
                f.Close();
            }
        }

        [Fact]
        public void MailAndTelephone_ReachTheMailProgramAndThePhone()
        {
            Base();
            // TELEPHONE_CALL sets the prefix the phone button puts before the number.
            Ini("CONTACTS", "TELEPHONE_CALL=tel:");
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                DataGridView grid = Get<DataGridView>(f, "dataGridViewContacts");
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                grid.CurrentCell = grid.Rows[0].Cells[1];
                // The mail program is opened with a mailto for the selected contact's address,
                // followed by ";".
                Click(f, "buttonMail");
                RunFolder.StandinLog("explorer.exe mailto:martin@alpine.fr;");
                // The phone number gets the prefix, and its leading 0 becomes +33: "0612345678" is
                // dialled as +33612345678.
                Click(f, "buttonTelephone");
                RunFolder.StandinLog("explorer.exe tel:+33612345678");
                f.Close();
            }
        }

        [Fact]
        public void Save_ReportsABadMailAndATooLongPhone_AndStartsTheMissingJournal()
        {
            Base();
            // A contact of company 2 with a doubled @ and a twenty-digit phone, which save must
            // report.
            new LibSQL_YODA().CreateContact(new CContact { nom = "LEROY", mail = "marc@@bora", tel1 = "06 12 34 56 78 90 12 34 56 78", id_societe = 2 });
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(2);
                // Company 2 has no journal, so opening starts one with today's date; the save
                // below stores it.
                Assert.StartsWith(DateTime.Now.ToString("dd/MM/yyyy"), Get<TextBox>(f, "textBoxActions").Text);
                // Both problems are reported as messages, but the save still goes through. The
                // mail is stored as typed, and the new journal entry is written.
                Click(f, "buttonEnregistrer");
                Assert.Contains("Mail incorrect: marc@@bora", closer.Closed);
                Assert.Contains("Telephone trop long: 06 12 34 56 78 90 12 34 56 78", closer.Closed);
                f.Close();
            }
            Assert.Equal("marc@@bora", Rows("select mail from t_contacts where nom = 'LEROY'").Rows[0][0]);
            Assert.StartsWith(DateTime.Now.ToString("dd/MM/yyyy"), (string)Rows("select texte from t_actions where id_societe = 2").Rows[0][0]);
        }
    }
}
