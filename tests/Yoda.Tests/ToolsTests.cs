/*
 * Drives the contact-base tools window and the main window's export as a user would, reaching
 * private controls and methods through Get and Call, and answering every message box or dialog
 * through DialogCloser, whose Closed list gathers the texts shown. Each test first builds a run
 * folder and base (RunFolder.Make, NewBase, or SmallBase with its two companies and three
 * contacts). It then opens a window with Tools, Main, Export or General, clicks buttons and checks
 * the result through LibSQL_YODA queries, written files or those texts. The tests share the
 * current directory, its yoda.ini and the Application.Idle handler, so the base must exist before
 * a window opens. Server runs a local FTP server or geocoder script on a free loopback port for
 * the tests that send files or ask for coordinates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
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
    /// <summary>A server program of this machine on a free port of 127.0.0.1, stopped on Dispose.</summary>
    sealed class Server : IDisposable
    {
        /// <summary>
        /// The child process started by the constructor; Dispose kills it.
        /// </summary>
        readonly System.Diagnostics.Process m_Process;
        /// <summary>
        /// Loopback port chosen by the constructor and given to the program's arguments.
        /// </summary>
        public readonly int Port;

        public Server(string program, string arguments)
        {
            // Binding to port 0 makes the system choose an unused port. Its number is read from
            // the endpoint and the listener is stopped so the child program can bind that port.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            Port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The arguments are a format string whose {0} receives the port, e.g. "-p {0}" becomes
            // "-p 40123". Output is redirected and read asynchronously below so the child's pipes
            // are drained while it runs.
            m_Process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(program, string.Format(arguments, Port))
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            m_Process.BeginErrorReadLine();
            m_Process.BeginOutputReadLine();
            // Tries to connect up to 100 times with 100 ms pauses, about ten seconds, and returns
            // once the server accepts. If it never answers, the constructor still ends without an
            // error and the test fails later.
            for (int i = 0; i < 100; i++)
            {
                try { using (new System.Net.Sockets.TcpClient("127.0.0.1", Port)) return; }
                catch (System.Net.Sockets.SocketException) { System.Threading.Thread.Sleep(100); }
            }
        }

        /// <summary>
        /// Waiting for the exit ensures the server has stopped before the caller checks the files
        /// it received.
        /// </summary>
        public void Dispose() { m_Process.Kill(); m_Process.WaitForExit(); }
    }

    /// <summary>The tools window, its imports and the exports (FormTools, UserControlToolsGen, FormExportImport, CExport).</summary>
    public class ToolsTests
    {
        /// <summary>Clicks the button as a user does, on its tab page.</summary>
        static void Click(object form, string button)
        {
            // Every TabPage above the button is brought to the front in its TabControl, including
            // nested tabs. This matters because Button.PerformClick raises Click only when the
            // button can be selected, which requires it to be visible. DoEvents lets the tab
            // change take effect before the click.
            Button b = Get<Button>(form, button);
            for (Control c = b.Parent; c != null; c = c.Parent)
                if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
            Application.DoEvents();
            b.PerformClick();
        }

        static List<object> Read(string sql)
        {
            // Returns the values of all rows as one flat list, row after row and column after
            // column, e.g. "SELECT nom, ville" over two companies gives four items.
            return new LibSQL_YODA().ExecuteReader(sql);
        }

        static void Exec(string sql)
        {
            // The statement must return 0, as the base's calls do on success in these tests; any
            // other value fails the test.
            Assert.Equal(0, new LibSQL_YODA().NonQuery(sql));
        }

        /// <summary>A base with Alpha (Annecy: Martin, Durand, an action) and Beta (Bourg: Petit).</summary>
        static void SmallBase(params string[] ini)
        {
            // The ini lines are passed to RunFolder.Make, e.g. "CUSTOM=..." or "Serveur=...", so
            // the same base can be built under another configuration.
            RunFolder.Make(ini);
            LibSQL_YODA gp = RunFolder.NewBase();
            gp.Open(null);
            // The companies are created in this order, so Alpha gets id 1 and Beta id 2. The
            // contacts below depend on this, because they take their company id from the third
            // field.
            foreach (string nom in new[] { "Alpha", "Beta" })
            {
                var c = new CCompany();
                c.Init();
                c.Nom = nom;
                c.ville = nom == "Alpha" ? "Annecy" : "Bourg";
                c.adresse = "1 rue " + nom;
                c.cp = nom == "Alpha" ? "74000" : "01000";
                c.dernierRV = c.prochainRV = new DateTime(2024, 5, 6);
                Assert.Equal(0, gp.CreateCompany(c));
            }
            foreach (string[] k in new[] { new[] { "Martin", "Anne", "1" }, new[] { "Durand", "Paul", "1" }, new[] { "Petit", "Zoe", "2" } })
            {
                var ct = new CContact();
                ct.Init();
                ct.nom = k[0];
                ct.prenom = k[1];
                // The mail is the lowercased first name, then "@", then the lowercased last name
                // and ".fr". The phone number ends with the company id, e.g. "…47 02" for Beta's
                // contact, which the phone search test finds with "4702".
                ct.mail = k[1].ToLower() + "@" + k[0].ToLower() + ".fr";
                ct.tel1 = "04 50 10 47 0" + k[2];
                ct.listes = "A";
                ct.id_societe = int.Parse(k[2]);
                Assert.Equal(0, gp.CreateContact(ct));
            }
            // Company 1 gets an action whose text holds a CRLF; the exports show how that line
            // break is written.
            Assert.Equal(0, gp.InsertAction(new CAction { id_societe = 1, texte = "Appel\r\nRV" }));
            // The connection is closed so each window opened afterwards reads the base through its
            // own connection.
            gp.Close();
        }

        /// <summary>The main window as Main starts it, once its list is loaded.</summary>
        static FormCompany Main()
        {
            // Removing before adding keeps exactly one copy of the handler across tests; removing
            // a handler that is not attached does nothing.
            Application.Idle -= YODA.Program.GridsFollowBindingSources;
            Application.Idle += YODA.Program.GridsFollowBindingSources;
            var main = new FormCompany();
            // Any box raised while the window loads is answered No.
            using (new DialogCloser { Answer = DialogResult.No })
            {
                main.Show();
                // Polls for up to 100 × 20 ms, about two seconds, until the load flag is off and
                // the grid has rows. DoEvents lets the load run on this thread.
                for (int i = 0; i < 100 && (Get<bool>(main, "m_Loading") || Get<DataGridView>(main, "dataGridView1").Rows.Count == 0); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
            }
            return main;
        }

        /// <summary>The main window's Export button with these answers; the texts of the boxes shown.</summary>
        static List<string> Export(Action<DataGridView> select, params object[] steps)
        {
            FormCompany main = Main();
            // The callback may change the grid selection before Export runs. The contact exports
            // write only the contacts of the selected companies.
            if (select != null) select(Get<DataGridView>(main, "dataGridView1"));
            // The steps are given to the dialogs in the order they open. In these tests a "#" step
            // names the option to pick in the export form, followed by the path or the form action
            // for the next dialog.
            using (var a = new DialogCloser(steps))
            {
                Click(main, "buttonExport");
                // The main window is closed inside the using block, so boxes raised on closing are
                // also answered and gathered.
                main.Close();
                return a.Closed;
            }
        }

        /// <summary>The tools window as the main window's Tools button opens it (shown here without blocking).</summary>
        static FormTools Tools()
        {
            Application.Idle -= YODA.Program.GridsFollowBindingSources;
            Application.Idle += YODA.Program.GridsFollowBindingSources;
            var tools = new FormTools();
            // French messages are chosen so the texts asserted below match.
            tools.m_French = true;
            // Show rather than ShowDialog keeps the test running. DoEvents lets the form's load
            // fill its grids before the caller reads them.
            tools.Show();
            Application.DoEvents();
            return tools;
        }

        /// <summary>As the start command does for the other spellings of a file name.</summary>
        static void SymLink(string target, string link)
        {
            // With a link named in the other case, a file opened under either spelling resolves to
            // the same file on a case-sensitive file system. The target is resolved from the
            // link's own folder, here the current one.
            System.Diagnostics.Process.Start("ln", "-s " + target + " " + link).WaitForExit();
        }

        static Server Ftp(string dir)
        {
            // "site" and "carto" are the upload folders the HTML and map exports write to, and
            // which the tests read back.
            Directory.CreateDirectory(Path.Combine(dir, "site"));
            Directory.CreateDirectory(Path.Combine(dir, "carto"));
            // The FTP server listens on the chosen port, with write permission (-w) and the given
            // folder as its root (-d).
            return new Server("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p {0} -w -d " + dir);
        }

        [Fact]
        public void Tables_ShowTheCompaniesTheContactsAndTheChosenTable()
        {
            SmallBase();
            FormTools tools = Tools();
            // The binding source holds the two companies and the contacts grid holds the three
            // contacts; the new-row placeholder is not counted.
            Assert.Equal(2, Get<BindingSource>(tools, "bindingSource1").Count);
            Assert.Equal(3, Get<DataGridView>(tools, "dataGridViewContacts").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
            Assert.Equal("Petit", Get<DataGridView>(tools, "dataGridViewContacts").Rows[2].Cells["nom"].Value);
            Assert.Equal("listes", Get<DataGridView>(tools, "dataGridViewContacts").Columns[7].HeaderText);
            // Both Text and SelectedItem are set, so the combo box picks the "actions" table as a
            // choice from its list and the custom grid loads it.
            Get<ComboBox>(tools, "comboBoxTable").Text = "actions";
            Get<ComboBox>(tools, "comboBoxTable").SelectedItem = "actions";
            Application.DoEvents();
            Assert.Equal("Appel\r\nRV", Get<DataGridView>(tools, "dataGridViewCustom").Rows[0].Cells["texte"].Value);
            // A table name typed and confirmed with Enter, through the protected OnKeyPress, also
            // loads that table, here one with an "upflow" column.
            Get<ComboBox>(tools, "comboBoxTable").Text = "bank";
            Call(Get<ComboBox>(tools, "comboBoxTable"), "OnKeyPress", new KeyPressEventArgs('\r'));
            Application.DoEvents();
            Assert.True(Get<DataGridView>(tools, "dataGridViewCustom").Columns.Contains("upflow"));
            tools.Close();
        }

        [Fact]
        public void Tables_ButtonsRefreshSaveFilterMailsAndDelete()
        {
            SmallBase();
            FormTools tools = Tools();
            DataGridView companies = Get<DataGridView>(tools, "dataGridViewCompany");
            DataGridView contacts = Get<DataGridView>(tools, "dataGridViewContacts");
            // The base is changed behind the window's back, so only the Refresh button can show
            // Gamma as the third company row.
            Exec("INSERT INTO t_societes (nom) VALUES ('Gamma')");
            // A space is put before "@" in all three mails, so the mail check below reports three
            // spaces removed.
            Exec("UPDATE t_contacts SET mail = REPLACE(mail, '@', ' @')");
            Click(tools, "buttonRefresh");
            Assert.Equal("Gamma", companies.Rows[2].Cells["nom"].Value);
            companies.Rows[0].Cells["ville"].Value = "Lyon";
            Click(tools, "buttonSaveModif1");
            // The default DialogCloser answer confirms each deletion, as the Clear test shows by
            // contrast with an explicit No.
            using (var a = new DialogCloser())
            {
                Click(tools, "buttonMail");
                Assert.Contains("3 caractères espace supprimés", a.Closed);
                companies.ClearSelection();
                companies.Rows[2].Selected = true;
                Click(tools, "buttonSupprimerSociete");
                contacts.ClearSelection();
                contacts.Rows[2].Selected = true;
                Click(tools, "buttonSupprimerContact");
                contacts.ClearSelection();
                contacts.Rows[1].Selected = true;
                // A Delete key press on the contacts grid asks the same confirmation as the delete
                // button.
                Call(contacts, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                // Skip(1) passes over the mail check's message and leaves the three confirmations
                // in the order they were asked.
                Assert.Equal(new[] { "Voulez-vous supprimer Gamma ?", "Voulez-vous supprimer Petit ?", "Voulez-vous supprimer Durand ?" }, a.Closed.Skip(1));
            }
            tools.Close();
            // The edited city was saved by buttonSaveModif1 and Gamma is gone. Of the contacts,
            // only the first remains, with its mail cleaned.
            Assert.Equal(new object[] { "Alpha", "Lyon", "Beta", "Bourg" }, Read("SELECT nom, ville FROM t_societes ORDER BY id").ToArray());
            Assert.Equal(new object[] { "Martin", "anne@martin.fr" }, Read("SELECT nom, mail FROM t_contacts").ToArray());
        }

        [Fact]
        public void Renumber_ClosesTheGapsOfCompanyIds_AndMovesTheirContacts()
        {
            SmallBase();
            // Deleting company 1 and its contacts leaves a gap, so Beta (id 2) should become id 1
            // and its contact should follow.
            Exec("DELETE FROM t_societes WHERE id = 1");
            Exec("DELETE FROM t_contacts WHERE id_societe = 1");
            FormTools tools = Tools();
            using (var a = new DialogCloser())
            {
                Click(tools, "buttonClean");
                Assert.Contains("Changement ID société 2 devient 1", a.Closed);
            }
            tools.Close();
            Assert.Equal(new object[] { 1, "Beta" }, Read("SELECT id, nom FROM t_societes").ToArray());
            Assert.Equal(new object[] { "Petit" }, Read("SELECT nom FROM t_contacts WHERE id_societe = 1").ToArray());
            // Renumbering first writes one dated copy of the base into Sauvegarde.
            Assert.Single(Directory.GetFiles("Sauvegarde", "YODA_*.mdb"));
        }

        [Fact]
        public void Clear_AfterYes_EmptiesTheBaseAndMakesItsTablesAgain_AfterNo_KeepsIt()
        {
            SmallBase();
            FormTools tools = Tools();
            // Answering No to the confirmation leaves both companies in place.
            using (var a = new DialogCloser { Answer = DialogResult.No }) Click(tools, "buttonClear");
            Assert.Equal(2, new LibSQL_YODA().GetCount("t_societes"));
            using (var a = new DialogCloser())
            {
                Click(tools, "buttonClear");
                Assert.Equal(new[] { "Voulez-vous supprimer toutes les données ?" }, a.Closed);
            }
            tools.Close();
            // After Yes, every table listed is recreated empty.
            foreach (string t in new[] { "t_societes", "t_contacts", "t_actions", "t_ventes", "t_documents" })
                Assert.Equal(0, new LibSQL_YODA().GetCount(t));
        }

        [Fact]
        public void Orphans_AreDeleted_AndTheMissingCompanyIdsListed()
        {
            SmallBase();
            // Only the company is deleted, so its two contacts become orphans. Beta's contact
            // keeps its link and survives.
            Exec("DELETE FROM t_societes WHERE id = 1");
            FormTools tools = Tools();
            using (var a = new DialogCloser())
            {
                Click(tools, "buttonOrphelin");
                Assert.Contains("2 orphelins", a.Closed);
            }
            Assert.Equal(new object[] { "Petit" }, Read("SELECT nom FROM t_contacts").ToArray());
            DataGridView missing = Get<DataGridView>(tools, "dataGridViewCompany");
            // The missing company id is listed in the companies grid, in a "Manquants" column, as
            // text.
            Assert.Equal("1", missing.Rows[0].Cells["Manquants"].Value);
            tools.Close();
        }

        [Fact]
        public void Import_CompaniesThenContactsCsv_InTheHelpTextLayouts_AreReadBackFromTheBase()
        {
            RunFolder.Make();
            RunFolder.NewBase();
            // The companies file has a header and uses the field order of the help text. Its ids 7
            // and 8 are not kept: the companies get ids 1 and 2 in file order, as the assertions
            // below show.
            File.WriteAllLines("societes.csv", new[] { "ID;Nom;Website;Activite;CA;Effectif;Status;Dernier RV;Prochain RV;Adresse;Code postal;Ville;Pays;Document;Action",
                "7;Gamma;www.gamma.fr;Bois;100;5;1.Prospect;01/02/2024;;3 place;73000;Chambery;France;;Devis envoyé",
                "8;Delta;;;;;;;;;;;;;" });
            // The contacts file has no header. Its last field is the company id from the companies
            // file, and the third contact points to 99, which was never imported.
            File.WriteAllLines("contacts.csv", new[] { "1;Roux;Lea;Gérante;lea@gamma.fr;04 79 00 00 01;;AB;7", "2;Noir;Max;;;;;;8", "3;Blanc;Ida;;;;;;99" });
            FormTools tools = Tools();
            // Each import click takes two steps: the layout option to tick, then the file chosen.
            // The first pair is used for companies, the second for contacts.
            using (var a = new DialogCloser("#checkBoxCSV0", Path.GetFullPath("societes.csv"), "#radioButtonCSV1", Path.GetFullPath("contacts.csv")))
            {
                Click(tools, "buttonImport");
                Click(tools, "buttonImport");
                Assert.Contains("2 lignes importées", a.Closed);
                Assert.Contains("2 lignes importées\r\nLignes rejetées : 3", a.Closed);
            }
            tools.Close();
            // Empty fields of the Delta line come back as empty strings, not nulls.
            Assert.Equal(new object[] { 1, "Gamma", "www.gamma.fr", "Chambery", 2, "Delta", "", "" },
                Read("SELECT id, nom, website, ville FROM t_societes ORDER BY id").ToArray());
            // The contacts' company references 7 and 8 were translated to the new ids 1 and 2.
            Assert.Equal(new object[] { "Roux", "Gérante", "AB", 1, "Noir", "", "", 2 },
                Read("SELECT nom, poste, listes, id_societe FROM t_contacts ORDER BY id").ToArray());
            // The Action column of the companies file became an action of the new company 1.
            Assert.Equal("Devis envoyé", new LibSQL_YODA().GetAction(1).texte);
        }

        [Fact]
        public void Import_Special_MapsTheColumnsTheUserChooses()
        {
            RunFolder.Make();
            RunFolder.NewBase();
            File.WriteAllLines("liste.txt", new[] { "Ville,Entreprise,Contact", "Lyon,Epsilon,Vert" });
            FormTools tools = Tools();
            using (var a = new DialogCloser((Action<Form>)(f =>
            {
                // Index 1 of the separator list is the comma this file uses, and the header box
                // makes the first line give the column names.
                Get<ComboBox>(f, "comboBoxSep").SelectedIndex = 1;
                Get<CheckBox>(f, "checkBoxHeader").Checked = true;
                Click(f, "buttonFile");
                DataGridView cols = Get<DataGridView>(f, "dataGridViewColumns");
                // The third column of the mapping grid receives the base field for each file
                // column, e.g. the file's "Entreprise" goes to "Société".
                cols.Rows[0].Cells[2].Value = "Ville";
                cols.Rows[1].Cells[2].Value = "Société";
                cols.Rows[2].Cells[2].Value = "Nom";
                Click(f, "buttonImport");
                f.Close();
            }), Path.GetFullPath("liste.txt")))
                Click(tools, "buttonSpecialImport");
            File.WriteAllLines("ca.csv", new[] { "RAISON;CA", "Epsilon;500" });
            // LoadSpecial is called directly with a file whose RAISON column names an existing
            // company; the CA value updates that company's turnover instead of adding a row.
            using (new DialogCloser()) Call(tools, "LoadSpecial", Path.GetFullPath("ca.csv"));
            tools.Close();
            Assert.Equal(new object[] { "Epsilon", "Lyon", "500" }, Read("SELECT nom, ville, ca FROM t_societes").ToArray());
            Assert.Equal(new object[] { "Vert", 1 }, Read("SELECT nom, id_societe FROM t_contacts").ToArray());
        }

        [Fact]
        public void ExportExcel_WritesBothSheets_AndTheExcelImportShowsThemBack_AndSavesThemInTheEmptiedBase()
        {
            SmallBase();
            // The second contact is removed before the export, so the book and the reimported base
            // hold only two contacts.
            Exec("DELETE FROM t_contacts WHERE nom = 'Durand'");
            string book = Path.GetFullPath("base.xls");
            List<string> texts = Export(null, "#checkBoxExcel", book);
            Assert.Contains(book + " enregistré", texts);
            // The Excel export also writes Actions.txt, numbering actions on five digits.
            Assert.Contains("Action 00001", File.ReadAllText("Actions.txt"));
            FormTools tools = Tools();
            // The base is emptied, so the ids and rows checked at the end can come only from the
            // book.
            using (new DialogCloser()) Click(tools, "buttonClear");
            // buttonExcel only loads the book into the grids; nothing is written to the base
            // before buttonImportExcel, which it makes visible.
            using (new DialogCloser(book)) Click(tools, "buttonExcel");
            Application.DoEvents();
            DataGridView companies = Get<DataGridView>(tools, "dataGridViewCompany");
            DataGridView contacts = Get<DataGridView>(tools, "dataGridViewContacts");
            Assert.Equal("Alpha", companies.Rows[0].Cells["nom"].Value);
            Assert.Equal("Appel\r\nRV", companies.Rows[0].Cells["actions"].Value);
            Assert.Equal(new object[] { "Martin", "Petit" }, contacts.Rows.Cast<DataGridViewRow>().Take(2).Select(r => r.Cells["nom"].Value).ToArray());
            Assert.Equal("2", Convert.ToString(contacts.Rows[1].Cells["id_societe"].Value));
            Assert.True(Get<Button>(tools, "buttonImportExcel").Visible);
            Click(tools, "buttonImportExcel");
            tools.Close();
            Assert.Equal(new object[] { 1, "Alpha", "Annecy", 2, "Beta", "Bourg" }, Read("SELECT id, nom, ville FROM t_societes ORDER BY id").ToArray());
            Assert.Equal(new object[] { "Martin", "anne@martin.fr", 1, "Petit", "zoe@petit.fr", 2 }, Read("SELECT nom, mail, id_societe FROM t_contacts ORDER BY id").ToArray());
        }

        [Fact]
        public void Export_CsvLayouts_FromTheMainWindow_WriteEachContactUnderItsCompany()
        {
            SmallBase();
            string dir = Path.GetFullPath(".") + "/";
            // The full layout writes one line per contact and repeats its company's fields on each
            // line, in the main grid's order, here Beta before Alpha. Dates use the current
            // culture's DateTime text. The action's CRLF is written as "§§" behind an apostrophe,
            // on the company's first contact only.
            Export(null, "#checkBoxCSV0", dir + "full.csv");
            Assert.Equal(new[] {
                "id;nom;website;activite;ca;effectif;status;dernierRV;prochainRV;adresse;cp;ville;pays;documents;nom;prenom;poste;mail;tel1;tel2;listes;actions",
                "2;Beta;;;;;;" + new DateTime(2024, 5, 6) + ";" + new DateTime(2024, 5, 6) + ";1 rue Beta;01000;Bourg;;;Petit;Zoe;;zoe@petit.fr;04 50 10 47 02;;A;",
                "1;Alpha;;;;;;" + new DateTime(2024, 5, 6) + ";" + new DateTime(2024, 5, 6) + ";1 rue Alpha;74000;Annecy;;;Martin;Anne;;anne@martin.fr;04 50 10 47 01;;A;'Appel§§RV",
                "1;Alpha;;;;;;" + new DateTime(2024, 5, 6) + ";" + new DateTime(2024, 5, 6) + ";1 rue Alpha;74000;Annecy;;;Durand;Paul;;paul@durand.fr;04 50 10 47 01;;A;;" },
                File.ReadAllLines(dir + "full.csv", System.Text.Encoding.Default));
            // The mail layout writes one address per line after its header.
            Export(null, "#radioButtonCSV2", dir + "mails.csv");
            Assert.Equal(new[] { "zoe@petit.fr", "anne@martin.fr", "paul@durand.fr" }, File.ReadAllLines(dir + "mails.csv").Skip(1).ToArray());
            // The Gmail layout has a "Company" column at index 6 and one line per contact: header
            // plus three lines.
            Export(null, "#radioButtonGmail", dir + "gmail.csv");
            Assert.Equal("Petit;Zoe;zoe@petit.fr;04 50 10 47 02;;A;Beta;;1 rue Beta;01000;Bourg;;", File.ReadAllLines(dir + "gmail.csv")[1]);
            Assert.Equal(6, Array.IndexOf(File.ReadAllLines(dir + "gmail.csv")[0].Split(';'), "Company"));
            Assert.Equal(4, File.ReadAllLines(dir + "gmail.csv").Length);
            Export(null, "#radioButtonCustom4", dir + "adresses.csv");
            Assert.Equal(3, File.ReadAllLines(dir + "adresses.csv").Length);
            // With both companies selected, the name layout lists all three contacts. The BOM is
            // trimmed because these files begin with one.
            Export(g => { g.Rows[0].Selected = true; g.Rows[1].Selected = true; }, "#radioButtonCSV1", dir + "noms.csv");
            Assert.Equal(new[] { "Mail;Nom;Prenom", "anne@martin.fr;Martin;Anne", "paul@durand.fr;Durand;Paul", "zoe@petit.fr;Petit;Zoe" }, File.ReadAllLines(dir + "noms.csv").Select(l => l.TrimStart('\uFEFF')).ToArray());
        }

        [Fact]
        public void Export_Html_WritesTheLetterPages_AndSendsThemByFtp()
        {
            string run;
            SmallBase();
            run = Path.GetFullPath(".");
            string ftpRoot = Path.Combine(run, "ftp");
            // The export reads "Yoda.ini" while the run folder has "yoda.ini", hence the link.
            SymLink("yoda.ini", "Yoda.ini");
            using (Server ftp = Ftp(ftpRoot))
            {
                // The FTP address in the ini is moved to the port of the server just started.
                string ini = File.ReadAllText("yoda.ini").Replace("127.0.0.1:2121", "127.0.0.1:" + ftp.Port);
                File.WriteAllText("yoda.ini", ini);
                Directory.CreateDirectory("web");
                // The HTML export writes one page per letter into "web". The form action clicks
                // Send so the pages are uploaded before the form closes.
                Export(null, "#radioButtonHTML", Path.GetFullPath("web"), (Action<Form>)(f => { Click(f, "buttonSend"); f.Close(); }));
            }
            Assert.Contains("anne@martin.fr", File.ReadAllText(Path.Combine("web", "A.html")));
            // A letter with no company still gets its page, holding a notice.
            Assert.Contains("Aucune société à la lettre C", File.ReadAllText(Path.Combine("web", "C.html")));
            // The uploaded page under "site" must be identical to the local one.
            Assert.Equal(File.ReadAllText(Path.Combine("web", "B.html")), File.ReadAllText(Path.Combine(ftpRoot, "site", "B.html")));
        }

        [Fact]
        public void Export_GeocodeurAuto_WritesGooglePhp_SendsItByFtp_AndOpensTheMap()
        {
            SmallBase();
            // Only Alpha and the inserted Gamma have coordinates. The assertions show that Beta,
            // without any, is left out of the map.
            new LibSQL_YODA().UpdateCompanyLatLong(1, 45.8992, 6.1294);
            // Gamma's activity holds double quotes and a "$", so the generated PHP must escape
            // both with a backslash.
            Exec("INSERT INTO t_societes (nom, activite, Latitude, Longitude) VALUES ('Gamma', 'Bar \"Le Sud\" $', 46, 5)");
            string ftpRoot = Path.GetFullPath("ftp");
            using (Server ftp = Ftp(ftpRoot))
            {
                File.WriteAllText("yoda.ini", File.ReadAllText("yoda.ini").Replace("127.0.0.1:2121", "127.0.0.1:" + ftp.Port));
                // The ini is re-read so the new FTP port is used without restarting.
                CConfig.Open(@".\yoda.ini");
                List<string> texts = Export(null, "#radioButtonBatchGeoAuto");
                Assert.Contains("Envoyé!", texts);
            }
            string php = File.ReadAllText(Path.Combine(ftpRoot, "carto", "google.php"));
            // The PHP sent to the "carto" folder must equal the google.php left in the run folder.
            Assert.Equal(File.ReadAllText("google.php"), php);
            Assert.Contains("\"45.8992,6.1294,Alpha,divers,1 rue Alpha,74000,Annecy\"", php);
            Assert.DoesNotContain("Beta", php);
            Assert.Contains("\"46,5,Gamma,Bar \\\"Le Sud\\\" \\$,", php);
            // The run log must show the browser opened on the local server's address.
            RunFolder.StandinLog("chrome.exe http://127.0.0.1:");
        }

        [Fact]
        public void Export_Geocodeur_WritesTheMyMapsCsv_AndOpensMyMaps()
        {
            SmallBase();
            // Alpha gets a turnover and a status, so its line carries the status that Beta's
            // leaves empty.
            Exec("UPDATE t_societes SET ca = '100', status = '2.Client' WHERE id = 1");
            // One CSV line per company, in the main grid's order, after an English header.
            Export(null, "#radioButtonBatchGeo", Path.GetFullPath("geo.csv"));
            Assert.Equal(new[] { "adresse,cp,ville,pays,nom,activite,id,statut", "1 rue Beta,01000,Bourg,,Beta,,2,,", "1 rue Alpha,74000,Annecy,,Alpha,,1,2.Client," },
                File.ReadAllLines("geo.csv").Select(l => l.TrimStart('\uFEFF')).ToArray());
            RunFolder.StandinLog("chrome.exe https://www.google.fr/maps/d/?hl=fr");
        }

        [Fact]
        public void Export_Server_CopiesTheBaseToMariaDB()
        {
            // The "Serveur" ini line points the export at the MariaDB connection string used by
            // the other library tests.
            SmallBase("Serveur=" + LibSQLTests.MariaDB);
            // The null step answers the dialog that follows the option with no path.
            List<string> texts = Export(null, "#radioButtonsynchro", null);
            Assert.Contains(texts, t => t.EndsWith("tables exportées sur le serveur"));
            // The copied rows are read back directly from MariaDB, with contacts in id order and
            // their company ids unchanged.
            var my = new SoltiSQL.LibSQL();
            my.SetConnexionString(LibSQLTests.MariaDB);
            Assert.Equal(new object[] { "Martin", 1, "Durand", 1, "Petit", 2 }, my.ExecuteReader("SELECT nom, id_societe FROM t_contacts ORDER BY id").ToArray());
        }

        [Fact]
        public void Export_CompaniesDump_WritesTheTableAsCsv()
        {
            SmallBase();
            Export(null, "#radioButtonCSV_Companies");
            string[] lines = File.ReadAllLines("t_societes.csv");
            // The companies dump begins with a BOM, then the column names in table order.
            Assert.StartsWith("\uFEFFid;nom;website;", lines[0]);
            Assert.StartsWith("2;Beta;", lines[2]);
        }

        [Fact]
        public void Export_Belnenor_WritesTheSelectedCompaniesWithTheirCustomFields_AndStopsAtOneWithout()
        {
            // The CUSTOM ini line enables the custom fields used by this export.
            SmallBase("CUSTOM=BELVERA");
            // Custom fields for company 2 only: the street is built from champ0 to champ2 and the
            // town is champ4.
            new LibSQL_YODA().InsertCustom(new CCustom { id = 2, champ0 = "12", champ1 = "rue", champ2 = "Haute", champ4 = "Léon" });
            // Row 0 of the main grid is Beta, so the file holds the header and one line.
            Export(g => g.Rows[0].Selected = true, "#radioButtonLandeRo", Path.GetFullPath("b.csv"));
            string[] lines = File.ReadAllLines("b.csv");
            Assert.Equal(2, lines.Length);
            // The street parts are joined with spaces and the two visit dates follow in
            // day/month/year form.
            Assert.StartsWith("2;;Beta;;;;;12 rue Haute;Léon;06/05/2024;06/05/2024;", lines[1]);
            // With Alpha selected too, the export stops at the company without custom fields and
            // names its id.
            List<string> texts = Export(g => { g.Rows[0].Selected = true; g.Rows[1].Selected = true; }, "#radioButtonLandeRo", Path.GetFullPath("b2.csv"));
            Assert.Contains("Pas de custom pour 1", texts);
        }

        [Fact]
        public void Export_Cancelled_WritesNothing_AndAnEmptySelectionWritesOnlyTheTitle()
        {
            SmallBase();
            // Cancelling the export form with no option chosen raises no box at all.
            List<string> texts = Export(null, (Action<Form>)(f => Click(f, "buttonCancel")));
            Assert.Empty(texts);
            // Picking the companies dump and then cancelling must not write its file.
            Export(null, (Action<Form>)(f => { Get<RadioButton>(f, "radioButtonCSV_Companies").Checked = true; Click(f, "buttonCancel"); }));
            Assert.False(File.Exists("t_societes.csv"));
            // A null path makes the full layout report an inaccessible file in the current folder.
            texts = Export(null, "#checkBoxCSV0", null);
            Assert.Contains("Le fichier n'est pas accessible : .\\", texts);
            // With no company selected, the names layout still writes its header line.
            Export(g => g.ClearSelection(), "#radioButtonCSV1", Path.GetFullPath("noms.csv"));
            Assert.Equal(new[] { "Mail;Nom;Prenom" }, File.ReadAllLines("noms.csv").Select(l => l.TrimStart('\uFEFF')).ToArray());
        }

        [Fact]
        public void Import_LineWithMissingColumns_TakesEmptyFields_AndACancelledFileImportsNothing()
        {
            RunFolder.Make();
            RunFolder.NewBase();
            // The first line has only two fields; the missing ones are read as empty. The second
            // has an empty name and only a value in the fourteenth column.
            File.WriteAllLines("full.csv", new[] { "Zeta;www.zeta.fr", ";;;;;;;;;;;;;Orphan" });
            FormTools tools = Tools();
            // The second import gets a null file, as if the file dialog were cancelled.
            using (var a = new DialogCloser("#radioButtonCSV2", Path.GetFullPath("full.csv"), "#radioButtonCSV2", null))
            {
                Click(tools, "buttonImport");
                Assert.Contains("1 lignes importées\r\nLignes rejetées : 2", a.Closed);
                Click(tools, "buttonImport");
                // A cancelled file must not produce any box starting with "Erreur".
                Assert.DoesNotContain(a.Closed, t => t.StartsWith("Erreur"));
            }
            tools.Close();
            Assert.Equal(new object[] { "Zeta", "www.zeta.fr", "" }, Read("SELECT nom, website, ville FROM t_societes").ToArray());
            // The contact field on the second line created no contact.
            Assert.Equal(0, new LibSQL_YODA().GetCount("t_contacts"));
        }

        [Fact]
        public void ImportProduct_CreateMode_LinksTheActionAndContactToTheNewCompany_PastABlankLine()
        {
            // IMPORT_SOCIETES=1 sets the product import's create mode.
            SmallBase("IMPORT_SOCIETES=1");
            // One line: company name and website, twelve more separators, then action text,
            // contact name and first name. The trailing blank line must be passed over.
            File.WriteAllText("p.csv", "Alpha;www.alpha2.fr" + new string(';', 12) + "Rappel;Neuf;Jean\r\n\r\n");
            CImportProduct.Set(new LibSQL_YODA());
            using (new DialogCloser())
                Assert.Equal(0, CImportProduct.LoadFile(Path.GetFullPath("p.csv"), null, ';'));
            // Create mode made a third company even though Alpha exists, and both the action and
            // the contact point to its id 3.
            Assert.Equal(new object[] { 3, 3 }, Read("SELECT id_societe FROM t_actions WHERE texte = 'Rappel' UNION ALL SELECT id_societe FROM t_contacts WHERE nom = 'Neuf'").ToArray());
        }

        [Fact]
        public void PhoneSearch_FromTheMainWindow_ListsTheContactsEndingWithTheFourDigits()
        {
            SmallBase();
            FormCompany main = Main();
            // Four digits typed in the search box and Enter, through the form's own handler,
            // search phone numbers by their ending.
            Get<ComboBox>(main, "comboBoxOther").Text = "4702";
            Call(main, "comboBoxOther_KeyPress", null, new KeyPressEventArgs('\r'));
            Application.DoEvents();
            DataGridView grid = Get<DataGridView>(main, "dataGridView1");
            // Only the third contact's number ends in "4702", so exactly one row is shown.
            Assert.Equal("Petit", grid.Rows[0].Cells["nom"].Value);
            Assert.Equal(1, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
            using (var a = new DialogCloser())
            {
                // A number with no match shows a message instead.
                Get<ComboBox>(main, "comboBoxOther").Text = "9999";
                Call(main, "comboBoxOther_KeyPress", null, new KeyPressEventArgs('\r'));
                Assert.Contains("Aucun numéro de téléphone ne correspond", a.Closed);
            }
            main.Close();
        }

        [Fact]
        public void Geocoding_OneCompanyAndAll_AskTheGeocoderAndStoreTheCoordinates()
        {
            // The geocoder script receives the port as its only argument and answers for Alpha's
            // address. The assertions show it gives no result for Beta.
            using (var geo = new Server("/usr/bin/python3", Path.Combine(RunFolder.Root, "stubs", "geocoder", "geocoder.py") + " {0}"))
            {
                SmallBase();
                // The geocoder address in the ini is moved to the script's port and the ini is
                // re-read.
                File.WriteAllText("yoda.ini", File.ReadAllText("yoda.ini").Replace("127.0.0.1:8089", "127.0.0.1:" + geo.Port));
                CConfig.Open(@".\yoda.ini");
                var gp = new LibSQL_YODA();
                gp.Open(null);
                // geocodage returns 0 on success and stores the latitude and longitude.
                Assert.Equal(0, FormTools.geocodage(gp, gp.GetCompany(1)));
                Assert.Equal(new PointF(45.8992f, 6.1294f), gp.GetCompanyCoordinates(1));
                // The coordinates are reset to zero so the whole-base run must find them again.
                gp.UpdateCompanyLatLong(1, 0, 0);
                gp.Close();
                FormTools tools = Tools();
                using (var a = new DialogCloser())
                {
                    Click(tools.userControlToolsGen1, "buttonGeoCode");
                    // Of the two companies, one is geocoded and one fails; the failure is written
                    // to Geocodage.txt as id and name.
                    Assert.Contains("1 OK\r\n1 erreurs", a.Closed);
                }
                tools.Close();
                Assert.Equal(new PointF(45.8992f, 6.1294f), new LibSQL_YODA().GetCompanyCoordinates(1));
                Assert.Equal("2 Beta", File.ReadAllText("Geocodage.txt").Trim());
            }
        }

        /// <summary>The Général tab of the tools window, its button clicked with these answers; the texts shown.</summary>
        static List<string> General(string button, params object[] steps)
        {
            // Opens the tools window, clicks one button of its Général control with these dialog
            // answers, closes the window and returns every text shown.
            FormTools tools = Tools();
            using (var a = new DialogCloser(steps))
            {
                Click(tools.userControlToolsGen1, button);
                tools.Close();
                return a.Closed;
            }
        }

        [Fact]
        public void General_IniExplorerAndLogs_OpenInTheirPrograms()
        {
            RunFolder.Make();
            RunFolder.NewBase();
            string dir = Path.GetFullPath(".").TrimEnd('/');
            General("buttonConfig");
            General("buttonFiles");
            General("buttonLogs");
            // RunFolder.StandinLog returns the log of the programs the buttons started.
            string log = RunFolder.StandinLog("log.txt");
            // Mono hands Process.Start's arguments through a shell-like split that drops the
            // backslashes of the Windows paths: only the programs and file names are checked.
            Assert.Matches("notepad.exe " + dir + ".*YODA.ini", log);
            Assert.Contains("Explorer.exe " + dir, log);
            Assert.Matches("notepad.exe .*Temp.*log.txt", log);
        }

        [Fact]
        public void General_Colours_AreSavedInTheIni()
        {
            RunFolder.Make();
            RunFolder.NewBase();
            General("buttonColors", (Action<Form>)(f =>
            {
                // The colour form's "Enregistrer" button has no field name here, so it is found by
                // its text.
                f.Controls.OfType<Button>().First(b => b.Text == "Enregistrer").PerformClick();
                f.Close();
            }));
            Assert.Contains("[APPARENCE]", File.ReadAllText("yoda.ini"));
        }

        [Fact]
        public void General_ArchivesAndBackup_CopyTheIniAndTheBase()
        {
            SmallBase();
            // The base is opened under "Yoda.mdb" as well, hence the link to "YODA.mdb".
            SymLink("YODA.mdb", "Yoda.mdb");
            Main().Close();
            // The archive step copies the ini into one new folder under ARCHIVES.
            General("buttonArchives", (Action<Form>)(f => { Click(f, "buttonArchive"); f.Close(); }));
            string archive = Directory.GetDirectories("ARCHIVES").Single();
            Assert.Equal(File.ReadAllText("yoda.ini"), File.ReadAllText(Path.Combine(archive, "yoda.ini")));
            DateTime d = DateTime.Now;
            // The backup name uses unpadded numbers, e.g. month 5 and day 6 give "_5_6".
            string backup = "YODA_" + d.Year + "_" + d.Month + "_" + d.Day + ".mdb";
            Assert.Contains("Sauvegarde .\\Sauvegarde\\" + backup + " OK", General("buttonBackUp"));
            Exec("INSERT INTO t_societes (nom) VALUES ('Gamma')");
            // A second backup on the same day reuses the name. Afterwards the copy must match the
            // base with Gamma added, so the first copy was replaced.
            Assert.Contains("Sauvegarde .\\Sauvegarde\\" + backup + " OK", General("buttonBackUp"));
            Assert.Equal(File.ReadAllBytes("YODA.mdb"), File.ReadAllBytes(Path.Combine("Sauvegarde", backup)));
        }

        [Fact]
        public void General_FileFilter_DropsTheBlankLines()
        {
            RunFolder.Make();
            RunFolder.NewBase();
            File.WriteAllText("notes.txt", "a\r\n\r\n\r\nb\n\nc");
            General("buttonFileFilter", Path.GetFullPath("notes.txt"));
            // Empty lines are removed whatever their line ending; the remaining lines keep their
            // own endings, "\r\n" or "\n".
            Assert.Equal("a\r\nb\nc", File.ReadAllText("notes.txt"));
        }

        [Fact]
        public void General_MailCheck_StripsSpacesAndListsTheBadAddresses()
        {
            SmallBase();
            Exec("UPDATE t_contacts SET mail = 'anne @martin.fr' WHERE id = 1");
            Exec("UPDATE t_contacts SET mail = 'zoe-petit' WHERE id = 3");
            General("buttonMail");
            // The report lists the address without "@" and then the count of spaces removed; the
            // address with a space is corrected in the base.
            Assert.Equal(new[] { "zoe-petit", "1 caractères espace supprimés" }, File.ReadAllLines(Path.Combine("TEMP", "checkmails.txt")));
            Assert.Equal(new object[] { "anne@martin.fr" }, Read("SELECT mail FROM t_contacts WHERE id = 1").ToArray());
        }

        [Fact]
        public void General_SqlScript_RunsItsStatements_AndReportsTheFailedOnes()
        {
            SmallBase();
            File.WriteAllLines("script.sql", new[] { "UPDATE t_societes SET ville = 'Paris' WHERE id = 1;", "UPDATE t_nothing SET x = 1;" });
            List<string> texts = General("buttonSQL", Path.GetFullPath("script.sql"));
            // The script runs line by line: the first line succeeds, and the second is reported
            // with its number and the error.
            Assert.Contains(texts, t => t.StartsWith("Execution de 1 lignes OK\r\nLigne 2: "));
            Assert.Equal(new object[] { "Paris" }, Read("SELECT ville FROM t_societes WHERE id = 1").ToArray());
        }

        [Fact]
        public void General_DuplicateContactsAndSalesChecks()
        {
            SmallBase();
            // This contact reuses the second contact's mail, so the duplicate check removes it.
            Exec("INSERT INTO t_contacts (nom, mail, id_societe) VALUES ('Martin2', 'paul@durand.fr', 1)");
            // two contacts without mail
            Exec("INSERT INTO t_contacts (nom, mail, id_societe) VALUES ('Sans1', '', 1)");
            Exec("INSERT INTO t_contacts (nom, id_societe) VALUES ('Sans2', 1)");
            Exec("INSERT INTO t_ventes (id_societe, montant, reel) VALUES (2, 50, 0)");
            // Alpha in debt with a paid sale and one in progress: no error
            Exec("UPDATE t_societes SET status = 'DETTE' WHERE id = 1");
            Exec("INSERT INTO t_ventes (id_societe, montant, reel) VALUES (1, 30, 30)");
            Exec("INSERT INTO t_ventes (id_societe, montant, reel) VALUES (1, 20, 0)");
            // The two contacts with an empty or null mail are both kept; only a shared non-empty
            // mail counts as a duplicate.
            General("buttonDoublons");
            Assert.Equal(new object[] { "Martin", "Durand", "Petit", "Sans1", "Sans2" }, Read("SELECT nom FROM t_contacts ORDER BY id").ToArray());
            List<string> texts = General("rButtonSales");
            // Beta has an unpaid sale without the DETTE status, so it is listed with the amount.
            // Alpha, in debt with an unpaid sale, is not.
            Assert.Equal(new[] { "2;Beta;50;" }, File.ReadAllLines("Erreur_PasStatutDette.csv"));
            Assert.Contains("Aucune erreur", texts);
            // a company in debt without any sale is listed
            Exec("INSERT INTO t_societes (nom, status) VALUES ('Gamma', 'DETTE')");
            General("rButtonSales");
            // A company in debt with no sale is listed with a total of 0.
            Assert.Equal(new[] { "3;Gamma;0;" }, File.ReadAllLines("Erreur_StatutPasVente.csv"));
        }

        [Fact]
        public void General_SeltarixGroup_ShowsOnlyForSeltarix_AndItsCotisationsSetTheTurnover()
        {
            SmallBase();
            FormTools tools = Tools();
            // Without the CUSTOM ini line, the group stays hidden.
            Assert.False(Get<GroupBox>(tools.userControlToolsGen1, "groupBoxSeltarix").Visible);
            tools.Close();
            SmallBase("CUSTOM=SELTARIX");
            File.WriteAllLines("cotis.csv", new[] { "RAISON SOCIALE;MONTANT", "Alpha;150" });
            // The contribution file names companies in "RAISON SOCIALE" and sets their turnover
            // from "MONTANT", stored as text.
            List<string> texts = General("buttonSpecial", Path.GetFullPath("cotis.csv"));
            Assert.Contains("1 lignes importées", texts);
            Assert.Equal(new object[] { "150" }, Read("SELECT ca FROM t_societes WHERE id = 1").ToArray());
        }
    }
}
