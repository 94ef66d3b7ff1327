/*
 * Drives the accounting window F_Compta end to end on a fresh base from MakeBase. Each test builds
 * the run folder with its companies, sales and bank lines, then opens the window through Show. It
 * acts by button clicks or by calling named event handlers. It then checks grid columns, the
 * dialog texts DialogCloser collects, rows read back through LibSQL_YODA, and the files written.
 * Pump must follow every action, because the grids only follow their binding sources when
 * GridsFollowBindingSources runs. Rows and Column flatten results to strings so that asserts
 * compare plain lists.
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
            // Each pair makes a symbolic link in the current folder, temp to TEMP and Doc to DOC,
            // so code naming the folders in either case finds them on a case-sensitive file
            // system. The Relance tests expect explorer to get a path through Doc. WaitForExit
            // makes sure the links exist before the base is used.
            foreach (string link in new[] { "TEMP temp", "DOC Doc" })
                System.Diagnostics.Process.Start("ln", "-s " + link).WaitForExit();
            LibSQL_YODA gp = RunFolder.NewBase();
            gp.Open(null);
            // Each entry is name, ca and pays. Created in this order they get ids 1, 2 and 3,
            // which the contact (id_societe 1) and the sales below rely on.
            string[][] companies = { new[] { "Alpine", "", "France" }, new[] { "Bravo", "X_DETTE", "Belgique" }, new[] { "Charlie", "", "Suisse" } };
            foreach (string[] c in companies)
            {
                var comp = new CCompany();
                comp.Init();
                comp.Nom = c[0]; comp.ca = c[1]; comp.pays = c[2];
                // CreateCompany must return 0, so a failed insert stops the setup at once instead
                // of surfacing later as a wrong grid.
                Assert.Equal(0, gp.CreateCompany(comp));
            }
            Assert.Equal(0, gp.CreateContact(new CContact { nom = "Martin", mail = "alpine@ex.fr", id_societe = 1 }));
            // Each triple is company id, montant and reel; a sale whose reel equals its montant is
            // the closed one. So Alpine keeps 120 and 1 open, and Charlie has 50 closed and 80
            // open. The sales take ids 1 to 4 in this order, the ids the matching and comment
            // tests refer to.
            foreach (double[] v in new[] { new double[] { 1, 120, 0 }, new double[] { 1, 1, 0 }, new double[] { 3, 50, 50 }, new double[] { 3, 80, 0 } })
                RunFolder.NewSale(gp, (int)v[0], "type=Cotisation", "montant=" + v[1], "reel=" + v[2]);
            // Dated today, so an imported VIR ALPINE line of the same day is counted as already
            // recorded, and it falls in the current month.
            Assert.Equal(0, gp.InsertSaleBank(new CSale { date = DateTime.Now.ToString("yyyy/MM/dd"), company = "VIR ALPINE", montant = 120M }));
            // Dated 2020 and already tied to sale 3, so it counts as matched and lies outside the
            // current month's totals.
            Assert.Equal(0, gp.InsertSaleBank(new CSale { date = "2020/01/15", company = "VIR CHARLIE", montant = 50M, vente = "3", upflow = "non", payzen = "oui" }));
            gp.Close();
            return dir;
        }

        static F_Compta Show()
        {
            // Removing before adding keeps a single subscription to Idle however many times Show
            // is called in one test process.
            Application.Idle -= YODA.Program.GridsFollowBindingSources;
            Application.Idle += YODA.Program.GridsFollowBindingSources;
            var f = new F_Compta();
            f.Show();
            Pump();
            return f;
        }

        /// <summary>
        /// Five rounds, each a DoEvents followed by a direct call to GridsFollowBindingSources,
        /// give work posted by handlers time to finish before a test reads a grid.
        /// </summary>
        static void Pump()
        {
            // Application.Idle does not come inside DoEvents: the grids follow as at the program's idle time.
            for (int i = 0; i < 5; i++) { Application.DoEvents(); YODA.Program.GridsFollowBindingSources(null, EventArgs.Empty); }
        }

        /// <summary>
        /// Clicks the named button and pumps, so the grids reflect whatever the click loaded.
        /// </summary>
        static void Click(Form f, string button) { Get<Button>(f, button).PerformClick(); Pump(); }

        /// <summary>
        /// Calls the named handler through Reflect with the form as sender. This reproduces key
        /// presses and double clicks that PerformClick cannot give, then pumps.
        /// </summary>
        static void Call(Form f, string handler, EventArgs e)
        {
            Reflect.Call(f, handler, f, e);
            Pump();
        }

        /// <summary>
        /// Loads the query through a new LibSQL_YODA and joins each row's values with |. Values are
        /// written in the invariant culture, so a decimal such as -45.3 compares the same under any
        /// current culture.
        /// </summary>
        static List<string> Rows(string sql)
        {
            var table = new System.Data.DataTable();
            Assert.Equal(0, new LibSQL_YODA().LoadTable1(sql, table));
            return table.Rows.Cast<System.Data.DataRow>().Select(r => string.Join("|", r.ItemArray.Select(o => Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture)))).ToList();
        }

        /// <summary>
        /// Reads one column of the grid's rows as strings, skipping the new-row placeholder; a null
        /// cell becomes an empty string.
        /// </summary>
        static List<string> Column(DataGridView grid, string col)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => Convert.ToString(r.Cells[col].Value)).ToList();
        }

        // ---------------------------------------------------------------- sales, debts, reminders, Payzen, bank, matching, web sites

        [Fact]
        public void Sales_FromMainWindow_OpenClosedFiltersTotalExport()
        {
            MakeBase();
            List<string> open = null;
            // The accounting window is opened from the main window's rButtonCompta and taken as
            // the last open F_Compta.
            Ui.Run((main, c) =>
            {
                Assert.True(Get<Button>(main, "rButtonCompta").Visible);
                Get<Button>(main, "rButtonCompta").PerformClick();
                F_Compta compta = Application.OpenForms.OfType<F_Compta>().Last();
                Pump();
                open = Column(Get<DataGridView>(compta, "dataGridViewSales"), "nom");
                compta.Close();
            });
            // At first only open sales are listed: Alpine's 120 and 1 and Charlie's 80, not the
            // closed 50.
            Assert.Equal(new[] { "Alpine", "Alpine", "Charlie" }, open);
            // The rest as FormTools opens it, with no other dialog closer about.
            F_Compta f = Show();
            DataGridView sales = Get<DataGridView>(f, "dataGridViewSales");
            List<string> texts;
            using (var answers = new DialogCloser())
            {
                // With closed sales shown, all four amounts appear in id order.
                Click(f, "rButtonClosedSales");
                Assert.Equal(new[] { "120", "1", "50", "80" }, Column(sales, "montant"));
                Get<TextBox>(f, "textBoxClient").Text = "Char";
                // KeyPress comes before the key reaches Text, so the box still reads Char while
                // the handler gets l. After it, only Charlie's open sale of 80 is left.
                Call(f, "textBoxClient_KeyPress", new KeyPressEventArgs('l'));
                Assert.Equal(new[] { "80" }, Column(sales, "montant"));
                Get<TextBox>(f, "textBoxVenteMontant").Text = "12";
                // The amount box reads 12 with 0 pending, and only the sale of 120 is kept.
                Call(f, "textBoxVenteMontant_KeyPress", new KeyPressEventArgs('0'));
                Assert.Equal(new[] { "120" }, Column(sales, "montant"));
                Get<TextBox>(f, "textBoxVenteClient").Text = "1";
                // Enter in the client id box holding 1 fills the client name with Alpine and lists
                // both of its open sales.
                Call(f, "textBoxVenteClient_KeyPress", new KeyPressEventArgs('\r'));
                Assert.Equal("Alpine", Get<TextBox>(f, "textBoxClient").Text);
                Assert.Equal(new[] { "120", "1" }, Column(sales, "montant"));
                sales.SelectAll();
                // The total of the selected rows, 120 + 1 = 121, is shown in a box. The export
                // then asks whether to open the file, and DialogCloser closes both boxes.
                Click(f, "rButtonTotalDettes");
                Click(f, "rButtonExportVentes");
                texts = answers.Closed;
            }
            f.Close();
            Assert.Equal(new[] { "2 ventes\r\nTotal: 121", "Ouvrir le fichier" }, texts);
            // The export uses ; between fields, one line per listed sale, with an empty comment
            // last.
            Assert.Equal(new[] { "id;nom;type;montant;commentaire", "1;Alpine;Cotisation;120;", "2;Alpine;Cotisation;1;" }, File.ReadAllLines("ExportVentes.csv"));
            RunFolder.StandinLog("explorer.exe ExportVentes.csv");
        }

        [Fact]
        public void Sales_CommentEdited_CompanyOpened()
        {
            MakeBase();
            F_Compta f = Show();
            DataGridView sales = Get<DataGridView>(f, "dataGridViewSales");
            // The closer answers the comment prompt with paiera lundi.
            using (var answers = new DialogCloser("paiera lundi"))
            {
                sales.Rows[2].Selected = true;
                // Row 2 is Charlie's open sale with id 4: column 4 asks for the comment, and
                // column 1 of the same row opens the company's record.
                Call(f, "dataGridViewSales_CellDoubleClick", new DataGridViewCellEventArgs(4, 2));
                Call(f, "dataGridViewSales_CellDoubleClick", new DataGridViewCellEventArgs(1, 2));
            }
            // The stored comment is the short date, the machine name and the answer, joined by
            // spaces.
            string comment = DateTime.Now.ToShortDateString() + " " + Environment.MachineName + " paiera lundi";
            Assert.Equal(new[] { comment }, Rows("SELECT commentaire FROM t_ventes WHERE id = 4"));
            // The grid copy joins date, machine and the stored comment with colons.
            Assert.Equal(DateTime.Now.ToShortDateString() + ":" + Environment.MachineName + ":" + comment, sales.Rows[2].Cells[4].Value);
            FormContact contact = Application.OpenForms.OfType<FormContact>().Single();
            Assert.Equal("Charlie", contact.m_Company.Nom);
            contact.Close();
            f.Close();
        }

        [Fact]
        public void Debts_RemovedSetAndOneEuro_WithTheirLogLines()
        {
            MakeBase();
            // A log from an earlier start is written so the test can see that opening the window
            // deletes it.
            File.WriteAllText(Path.Combine("TEMP", "log.txt"), "Start before\r\n");
            F_Compta f = Show();
            Assert.False(File.Exists(Path.Combine("TEMP", "log.txt")));
            List<string> texts;
            using (var answers = new DialogCloser())
            {
                // The boxes come in this order: Bravo's DETTE is cleared as it has no open sale,
                // Alpine and Charlie are set in DETTE, then Alpine's open sale of 1 is reported as
                // a debt of one euro.
                Click(f, "rButtonVerifYoda1");
                Click(f, "rButtonVerifYoda2");
                Click(f, "rButtonVerifYoda3");
                texts = answers.Closed;
            }
            f.Close();
            Assert.Equal(new[] { "Aucune dette pour Bravo\r\nmise à jour", "1 suppression(s) du statut DETTE\r\nConsultez les logs",
                "2 sociétés ont été passées en  DETTE.\r\nConsultez les logs", "1 sociétés ont une DETTE de 1€\r\nConsultez les logs" }, texts);
            // Bravo's ca X_DETTE becomes X; Alpine and Charlie get ca _DET and status 1.A faire.
            Assert.Equal(new[] { "Alpine|_DET|1.A faire", "Bravo|X|", "Charlie|_DET|1.A faire" }, Rows("SELECT nom, ca, status FROM t_societes ORDER BY id"));
            string log = File.ReadAllText(Path.Combine("TEMP", "log.txt"));
            foreach (string line in new[] { "Fin DETTE pour la société Bravo", "Mise en DETTE Alpine", "Mise en DETTE Charlie", "Il reste une DETTE à 1€ pour la société Alpine" })
                Assert.Contains(line, log);
        }

        [Fact]
        public void Relance_OpensTheInvoice_MakesTheMail_WritesRelances()
        {
            string dir = MakeBase();
            // An empty file is enough; only the path handed to explorer is checked.
            File.WriteAllText(Path.Combine(dir, "DOC", "0000120001_GSM_Facture_2024.xlsx"), "");
            F_Compta f = Show();
            using (new DialogCloser())
            {
                Get<DataGridView>(f, "dataGridViewSales").Rows[0].Selected = true;
                Click(f, "rButtonRelance");
            }
            f.Close();
            // The expected path goes through the Doc link made by MakeBase.
            RunFolder.StandinLog("explorer.exe " + dir + "/Doc/0000120001_GSM_Facture_2024.xlsx");
            // The mail is written as an .eml in TEMP/Outbox, a .msg of the same name is placed in
            // DOC, and a RELANCE line goes to Relances.txt.
            string mail = File.ReadAllText(Path.Combine(dir, "TEMP", "Outbox", "0000000001_Mail_Relance-Comptable.eml"));
            Assert.Contains("To: alpine@ex.fr\r\nSubject: Facture impayée - Alpine", mail);
            Assert.True(File.Exists(Path.Combine(dir, "DOC", "0000000001_Mail_Relance-Comptable.msg")));
            Assert.Contains("\r\nRELANCE: Alpine", File.ReadAllText("Relances.txt"));
        }

        [Fact]
        public void Relance_SeveralInvoices_TheChosenOneOpensFromDoc()
        {
            string dir = MakeBase();
            // With two matching invoice files the window asks which one to open. The closer
            // answers with the 2024 file, the path expected below.
            foreach (string year in new[] { "2023", "2024" })
                File.WriteAllText(Path.Combine(dir, "DOC", "0000120001_GSM_Facture_" + year + ".xlsx"), "");
            F_Compta f = Show();
            using (new DialogCloser("0000120001_GSM_Facture_2024.xlsx"))
            {
                Get<DataGridView>(f, "dataGridViewSales").Rows[0].Selected = true;
                Click(f, "rButtonRelance");
            }
            f.Close();
            RunFolder.StandinLog("explorer.exe " + dir + "/Doc/0000120001_GSM_Facture_2024.xlsx");
        }

        [Fact]
        public void Payzen_LoadedSearchedByAmount_CompanyFoundFromMail()
        {
            string dir = MakeBase();
            string csv = Path.Combine(dir, "Listing_2024.csv");
            // A header, four payments and a line with too few fields. 95.5 uses a point and 105,00
            // a comma, and both are read as numbers, as the ±10% selection shows.
            File.WriteAllLines(csv, new[] { "Date;Montant;Mail;Ref", "01/09/2024;90;a@ex.fr;1", "02/09/2024;95.5;alpine@ex.fr;2", "03/09/2024;105,00;b@ex.fr;3", "04/09/2024;110;c@ex.fr;4", "bad;line" });
            F_Compta f = Show();
            DataGridView payzen = Get<DataGridView>(f, "dataGridViewPayzen");
            TextBox box = Get<TextBox>(f, "textBoxPayzen");
            using (new DialogCloser(csv))
            {
                Click(f, "rButtonPayzen");
                // The header line is loaded as row 0 and the short line is left out, so the
                // payments sit at indexes 1 to 4.
                Assert.Equal(new[] { "Mail", "a@ex.fr", "alpine@ex.fr", "b@ex.fr", "c@ex.fr" }, Column(payzen, "Libelle"));
                box.Text = "100";
                Call(f, "textBoxPayzen_KeyPress", new KeyPressEventArgs('\r'));
                // Strictly inside ±10%: 95.5 and 105 are selected, 90 and 110 are not.
                Assert.Equal(new[] { 2, 3 }, payzen.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i));
                // Lime marks a search that selected rows.
                Assert.Equal(System.Drawing.Color.Lime, box.BackColor);
                box.Text = "300";
                Call(f, "textBoxPayzen_KeyPress", new KeyPressEventArgs('\r'));
                // 300 gives a range of 270 to 330; no payment falls inside, and the box turns
                // yellow.
                Assert.Equal(System.Drawing.Color.Yellow, box.BackColor);
                Call(f, "dataGridViewPayzen_CellContentDoubleClick", new DataGridViewCellEventArgs(1, 2));
            }
            FormContact contact = Application.OpenForms.OfType<FormContact>().Single();
            Assert.Equal("Alpine", contact.m_Company.Nom);
            contact.Close();
            f.Close();
        }

        [Fact]
        public void Bank_Imported_ViewsTotalsExport_TablesRecreated()
        {
            string dir = MakeBase();
            // Each line has seven ;-separated fields, with the date second, the label fourth and
            // the amount last in French format.
            string csv = Path.Combine(dir, "Cyber_1.csv");
            string today = DateTime.Now.ToString("dd/MM/yyyy");
            // 1 234,50 is quoted and carries a space as thousands separator. PRLV EDF is negative,
            // so it goes to t_expenses instead of t_bank, and L'ONDE is stored as L_ONDE.
            File.WriteAllLines(csv, new[] { "Compte;Date opération;Date valeur;Libellé;Réf;Info;Montant",
                "1;" + today + ";x;VIR ALPINE;r;;120,00", "1;" + today + ";x;VIR L'ONDE;r;;\"1 234,50\"", "1;" + today + ";x;PRLV EDF;r;;-45,30", "court;ligne" });
            F_Compta f = Show();
            DataGridView bank = Get<DataGridView>(f, "dataGridViewBank");
            List<string> texts;
            // The closer answers the file dialog with the csv path.
            using (var answers = new DialogCloser(csv))
            {
                Click(f, "rButtonBank");
                // The header and the short line are skipped, VIR ALPINE of the same day is there already.
                Assert.Equal(new[] { "VIR ALPINE", "VIR L_ONDE" }, Column(bank, "societe"));
                Assert.Equal(new[] { "PRLV EDF|-45.3" }, Rows("SELECT societe, montant FROM t_expenses"));
                // The totals are 120 + 1234.5 + 50 = 1404.5 for the three bank lines and 120 +
                // 1234.5 = 1354.5 for this month, without Charlie's 2020 line.
                Click(f, "rButtonBankAll");
                Click(f, "rButtonBanckMonthly");
                Assert.Equal(new[] { "VIR ALPINE", "VIR L_ONDE" }, Column(bank, "societe"));
                Click(f, "rButtonRefreshBank");
                // The export writes ExportBanque.csv and asks whether to open it.
                bank.Rows[1].Selected = true;
                Click(f, "rButtonExport");
                Get<DataGridView>(f, "dataGridViewExpenses").SelectAll();
                // rButton1 totals the selected expense lines: the single line of -45,3.
                Click(f, "rButton1");
                // Both create questions are accepted, as the empty grid and the empty t_bank and
                // t_expenses show: the two tables are made again with no rows.
                Click(f, "rButtonCreateBank");
                Assert.Empty(Column(bank, "societe"));
                texts = answers.Closed;
            }
            f.Close();
            // Totals are written in the current culture.
            string sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // The expected texts are written with a comma and converted to the current culture's
            // decimal separator.
            Assert.Equal(new[] { "1 lignes ignorées car déja enregistrées", "3 lignes\r\nTotal: 1404,5", "2 lignes\r\nTotal: 1354,5", "Ouvrir le fichier",
                "1 lignes\r\nTotal: -45,3", "Etes-vous sûr de créer la banque des crédits ?", "Etes-vous sûr de créer la banque des dépenses ?" }
                .Select(t => t.Replace(",", sep)), texts);
            Assert.Equal("ID;jour;vente;societe;montant;upflow;payzen;Pays;Client", File.ReadAllLines("ExportBanque.csv")[0]);
            // The VIR CHARLIE line ends with the country and client name of its sale 3, each
            // followed by a space.
            Assert.EndsWith(";3;VIR CHARLIE;50;non;oui;Suisse ;Charlie ", File.ReadAllLines("ExportBanque.csv")[2]);
            Assert.Empty(Rows("SELECT * FROM t_bank"));
            Assert.Empty(Rows("SELECT * FROM t_expenses"));
        }

        [Fact]
        public void Matching_BankLineToSales_AndTheYesNoColumns()
        {
            MakeBase();
            F_Compta f = Show();
            DataGridView bank = Get<DataGridView>(f, "dataGridViewBank");
            DataGridView sales = Get<DataGridView>(f, "dataGridViewSales");
            List<string> texts;
            // The closer answers the sale number prompt with 1,2, so one bank line closes two
            // sales.
            using (var answers = new DialogCloser("1,2"))
            {
                // Mono begins an edit on a double click; the reload that follows must still work.
                bank.CurrentCell = bank.Rows[0].Cells[4];
                bank.BeginEdit(false);
                // Column 4 is the amount of VIR ALPINE; with the answer 1,2, sales 1 and 2 are
                // closed one after the other.
                Call(f, "dataGridViewBank_CellDoubleClick", new DataGridViewCellEventArgs(4, 0));
                Assert.Empty(Column(bank, "societe"));
                // Each double click reloads the unmatched lines only.
                foreach (int col in new[] { 5, 6, 3 })
                {
                    Click(f, "rButtonRefreshBank");
                    // Row 1 is VIR CHARLIE. Column 5 flips upflow from non to oui, column 6 flips
                    // payzen from oui to non, and column 3 only tells which columns can be
                    // clicked.
                    Call(f, "dataGridViewBank_CellDoubleClick", new DataGridViewCellEventArgs(col, 1));
                }
                Click(f, "rButtonRefreshBank");
                // buttonRefresh reloads the open sales, now only Charlie's 80 with id 4.
                Click(f, "buttonRefresh");
                Assert.Equal(new[] { "80" }, Column(sales, "montant"));
                sales.Rows[0].Selected = true;
                bank.ClearSelection();
                bank.Rows[1].Selected = true;
                // A right click on the sales grid asks to tie the selected sale to the selected
                // bank line, then closes sale 4.
                Call(f, "dataGridViewSales_MouseClick", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                texts = answers.Closed;
            }
            f.Close();
            Assert.Equal(new[] { "Vente 1 terminée", "Vente 2 terminée", "Cliquez sur les colonnes Montant, Upflow ou Payzen",
                "Associer la vente\r\nCharlie\r\nà\r\nVIR CHARLIE", "Vente 4 terminée" }, texts);
            // VIR ALPINE keeps the sales 1,2 as text, and VIR CHARLIE now points to sale 4 with
            // both flags flipped.
            Assert.Equal(new[] { "1,2|VIR ALPINE||", "4|VIR CHARLIE|oui|non" }, Rows("SELECT vente, societe, upflow, payzen FROM t_bank ORDER BY ID"));
            // Every sale now has reel equal to its montant, the closed state.
            Assert.Equal(new[] { "120", "1", "50", "80" }, Rows("SELECT reel FROM t_ventes ORDER BY id"));
        }

        [Fact]
        public void WebSites_CtrlPayzenAndCtrlBpda_ReachTheBrowser()
        {
            MakeBase();
            F_Compta f = Show();
            // Activate gives the window focus before the key is held.
            f.Activate();
            // xdotool holds Ctrl down, so the two buttons run with Ctrl pressed and open the
            // Payzen and bank web sites.
            Xdotool("keydown ctrl");
            // The key is released in finally, so a failing click does not leave Ctrl held for the
            // tests that follow.
            try
            {
                Pump();
                Click(f, "rButtonPayzen");
                Click(f, "rButtonBank");
            }
            finally { Xdotool("keyup ctrl"); }
            f.Close();
            RunFolder.StandinLog("iexplore.exe https://secure.payzen.eu/vads-merchant/", "iexplore.exe https://www.banquepopulaire.fr");
        }

        /// <summary>
        /// Waits for xdotool to exit, so the key state has changed before the next step.
        /// </summary>
        static void Xdotool(string args)
        {
            System.Diagnostics.Process.Start("xdotool", args).WaitForExit();
        }
    }
}
