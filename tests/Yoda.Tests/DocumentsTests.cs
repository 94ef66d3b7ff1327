/*
 * Creates documents from the MODELE models and checks the files in DOC, the rows of t_documents
 * and the counter files. Each test starts from NewCompany, which makes a fresh run folder and a
 * base holding company 1. NewDocument drives the record window: its New button opens
 * F_DocumentChoice, which the DialogCloser fills and confirms, and the closed boxes and listed
 * names come back in a Made. ActionAuto calls F_Alarms' ActionAuto by reflection to make a
 * reminder without any window. Tests that change the file name format reset it in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELMERIA;
using NPOI.SS.UserModel;
using YODA;
using YodaLib;
using Xunit;
using static Yoda.Tests.Reflect;

namespace Yoda.Tests
{
    /// <summary>Documents made from the models: F_DocumentChoice opened from the record's Documents
    /// tab, and run without its window for the reminders of F_Alarms.</summary>
    public class DocumentsTests
    {
        /// <summary>
        /// Instance members of any access, for the reflection lookup of ActionAuto below.
        /// </summary>
        const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// Pumps messages for a given time instead of a fixed number of rounds, sleeping 20 ms
        /// between rounds. This lets windows shown from handlers open and close.
        /// </summary>
        static void Pump(int ms)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; System.Threading.Thread.Sleep(20)) Application.DoEvents();
        }

        /// <summary>A run folder with the company 1 (Alpine) and, when mail is not null, its contact.</summary>
        static void NewCompany(string mail, string pays = "France", params string[] ini)
        {
            // ini lines, such as PDF=1, are passed on to RunFolder.Make.
            RunFolder.Make(ini);
            var gp = RunFolder.NewBase();
            var c = new CCompany();
            c.Init();
            c.Nom = "Alpine"; c.adresse = "3 rue Haute"; c.cp = "38000"; c.ville = "Grenoble"; c.pays = pays;
            gp.Open(null);
            Assert.Equal(0, gp.CreateCompany(c));
            // A null mail makes no contact at all, while an empty string makes a contact without
            // mail. The reminder tests tell the two cases apart by ActionAuto's return value.
            if (mail != null)
                Assert.Equal(0, gp.CreateContact(new CContact { nom = "Durand", prenom = "Anne", mail = mail, tel1 = "0476000001", tel2 = "0600000002", listes = "VIP", id_societe = 1 }));
            gp.Close();
        }

        /// <summary>
        /// Boxes holds the texts DialogCloser closed and Listed the names in the record's exchanges
        /// grid; File gives a name's path under DOC.
        /// </summary>
        class Made
        {
            public List<string> Boxes;
            public List<string> Listed;
            public string File(string name) { return Path.Combine("DOC", name); }
        }

        /// <summary>Opens the record of company 1 as FormCompany does, clicks New on its Documents
        /// tab and, in F_DocumentChoice, picks the type and the model, types a comment, lets before
        /// set the rest and clicks Create. The boxes that follow are answered (Yes/OK, dialogs Cancel).</summary>
        static Made NewDocument(string type, string model, Action<F_DocumentChoice, DialogCloser> before = null)
        {
            // Added here and removed at the end with no prior removal, so every call must reach
            // the end to leave the handler unsubscribed.
            Application.Idle += YODA.Program.GridsFollowBindingSources;
            var record = new FormContact();
            record.SetID(1);
            record.Show();
            YODA.Program.GridsFollowBindingSources(null, EventArgs.Empty);
            // Waits until the exchanges source is bound, at most 100 rounds of 50 ms, before the
            // tab is chosen.
            for (int i = 0; i < 100 && Get<BindingSource>(record, "bindingSourceExchanges").DataSource == null; i++) Pump(50);
            Get<TabControl>(record, "tabControlFooter").SelectedTab = Get<TabPage>(record, "tabPageExchanges");
            var made = new Made();
            using (var closer = new DialogCloser())
            {
                // Registered before New is clicked. When F_DocumentChoice appears, this action
                // fills it and clicks Create from inside its dialog.
                closer.On<F_DocumentChoice>(dc =>
                {
                    var types = Get<ListBox>(dc, "listBoxType");
                    types.SelectedItem = type;
                    // Setting SelectedItem does not raise Click, so the handler is called by
                    // reflection to fill the model list for the chosen type.
                    Call(dc, "listBoxType_Click", types, EventArgs.Empty);
                    Get<ListBox>(dc, "listBoxModele").SelectedItem = model;
                    Get<TextBox>(dc, "textBoxComment").Text = "Essai " + model;
                    // before runs after the comment is typed and before Create, for example to
                    // tick the PDF box or queue a file answer with Next.
                    before?.Invoke(dc, closer);
                    Get<RButton>(dc, "buttonCreate").PerformClick();
                });
                Get<RButton>(record, "buttonNew").PerformClick();
                // Gives the boxes raised after Create 200 ms to be shown and closed.
                Pump(200);
                made.Boxes = closer.Closed;
            }
            // Read while the record is still open, after creation.
            made.Listed = Get<DataGridView>(record, "dataGridViewExchanges").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["nom"].Value).ToList();
            record.Close();
            Application.Idle -= YODA.Program.GridsFollowBindingSources;
            return made;
        }

        static List<string[]> DocumentRows()
        {
            var gp = new LibSQL_YODA();
            gp.SetYodaConnection(null);
            var t = new DataTable();
            // Reads the name and description of every document in creation order; a non-zero
            // return fails the test.
            Assert.Equal(0, gp.LoadTable("SELECT nom, description FROM t_documents ORDER BY id", t));
            return t.Rows.Cast<DataRow>().Select(r => new[] { (string)r[0], (string)r[1] }).ToList();
        }

        /// <summary>
        /// GetRow or GetCell returns null for an empty position, so a missing cell fails the test
        /// with an exception.
        /// </summary>
        static string Cell(ISheet sheet, int row, int col) { return sheet.GetRow(row).GetCell(col).StringCellValue; }

        [Fact]
        public void Text_ModelIsCopied_RowListedInTheRecord_AndTheCounterMovesOn()
        {
            NewCompany("anne@alpine.fr");
            Made made = NewDocument("texte.txt", "texte.txt");
            Assert.Empty(made.Boxes);
            // The text model is copied as it is, under the counter and the model name.
            Assert.Equal(File.ReadAllText(Path.Combine("MODELE", "texte.txt")), File.ReadAllText(made.File("0000000001_texte.txt")));
            Assert.Equal(new[] { "0000000001_texte.txt", "Essai texte.txt" }, DocumentRows().Single());
            Assert.Equal(new[] { "0000000001_texte.txt" }, made.Listed);
            // NextDocument.txt holds 1 after the first document, and the second one is named
            // 0000010001.
            Assert.Equal("1", File.ReadAllText("NextDocument.txt"));
            NewDocument("texte.txt", "texte.txt");
            Assert.True(File.Exists(made.File("0000010001_texte.txt")));
            // A copy named Note-Suivi.txt shows up as its own type and model and is created with
            // no box.
            File.Copy(Path.Combine("MODELE", "texte.txt"), Path.Combine("MODELE", "Note-Suivi.txt"));
            Assert.Empty(NewDocument("Note-Suivi.txt", "Note-Suivi.txt").Boxes);
            Assert.EndsWith("_Note-Suivi.txt", DocumentRows().Last()[0]);
        }

        [Fact]
        public void Excel_PlaceholdersTakeTheCompanyAndContactValues()
        {
            NewCompany("anne@alpine.fr");
            Made made = NewDocument("excel97.xls", "excel97.xls");
            Assert.Empty(made.Boxes);
            ISheet sheet;
            // NPOI reads the first sheet. Its cells are checked for the company name, postcode and
            // town, the contact's full name, second phone and mail, the document name without
            // extension and the date 30 days ahead.
            using (FileStream fs = File.OpenRead(made.File("0000000001_excel97.xls"))) sheet = WorkbookFactory.Create(fs).GetSheetAt(0);
            Assert.Equal("Alpine", Cell(sheet, 0, 0));
            Assert.Equal("38000 Grenoble", Cell(sheet, 2, 0));
            Assert.Equal("Anne Durand", Cell(sheet, 5, 1));
            Assert.Equal("0600000002", Cell(sheet, 7, 1));
            Assert.Equal("anne@alpine.fr", Cell(sheet, 8, 1));
            Assert.Equal("0000000001_excel97", Cell(sheet, 10, 1));
            Assert.Equal(DateTime.Now.AddDays(30).ToShortDateString(), Cell(sheet, 12, 1));
            Assert.Single(DocumentRows());
        }

        [Fact]
        public void ExcelWithPdf_ThePdfIsMadeBesideTheWorkbook()
        {
            // With PDF=1 and checkBoxPdf ticked, a PDF is made next to the workbook. Only the
            // workbook is recorded in t_documents, and PdfDocument.txt holds 1.
            NewCompany("anne@alpine.fr", "France", "PDF=1");
            Made made = NewDocument("excel2007.xlsx", "excel2007.xlsx", (dc, c) => Get<CheckBox>(dc, "checkBoxPdf").Checked = true);
            Assert.Empty(made.Boxes);
            Assert.Contains("(Alpine) '", File.ReadAllText(made.File("0000000001_excel2007.pdf")));
            Assert.True(File.Exists(made.File("0000000001_excel2007.xlsx")));
            Assert.Equal("1", File.ReadAllText("PdfDocument.txt"));
            Assert.Equal("0000000001_excel2007.xlsx", DocumentRows().Single()[0]);
        }

        [Fact]
        public void Word_InvoiceIsFilledAndShown_AndOpensANewSale()
        {
            NewCompany("anne@alpine.fr");
            Made made = NewDocument("FactureVDI.doc", "FactureVDI.doc");
            string doc = File.ReadAllText(made.File("0000000001_FactureVDI.doc"));
            // The filled text starts with FACTURE and the document name, and no § is left in it.
            Assert.StartsWith("FACTURE 0000000001_FactureVDI.doc\n", doc);
            Assert.Contains("A l'attention de Anne Durand\n3 rue Haute\n38000 Grenoble", doc);
            Assert.DoesNotContain("§", doc);
            // Creating this invoice also opens F_EditSale, whose box is among those closed.
            Assert.Contains(made.Boxes, b => b.StartsWith("F_EditSale"));
            RunFolder.StandinLog("xdg-open " + Path.GetFullPath(made.File("0000000001_FactureVDI.doc")));
        }

        [Fact]
        public void Outlook_MailIsPreparedForTheContact()
        {
            NewCompany("anne@alpine.fr");
            Made made = NewDocument("mail.msg", "mail.msg");
            Assert.Empty(made.Boxes);
            // The mail is written as an .eml in TEMP/Outbox, while t_documents records the .msg
            // name.
            string eml = File.ReadAllText(Path.Combine("TEMP", "Outbox", "0000000001_mail.eml"));
            Assert.Contains("To: anne@alpine.fr\r\nSubject: Document 0000000001_mail.msg\r\n", eml);
            Assert.Contains("Bonjour Anne Durand,", eml);
            Assert.Contains("la société Alpine,\r\n3 rue Haute, 38000 Grenoble.", eml);
            Assert.Equal("0000000001_mail.msg", DocumentRows().Single()[0]);
        }

        [Fact]
        public void Image_TheChosenPdfIsCopiedIn()
        {
            NewCompany("anne@alpine.fr");
            string scan = Path.GetFullPath("scan.pdf");
            File.WriteAllText(scan, "%PDF-1.4 scan");
            // The first try cancels the file dialog, so no file is made, an error box is shown and
            // no row is recorded.
            Assert.Contains("Erreur à la création du fichier 0000000001_image.pdf", NewDocument("image.pdf", "image.pdf").Boxes);
            Assert.Empty(DocumentRows());
            // Next queues the scan path as the answer to the file dialog, and the scan is copied
            // in under the counter name.
            Made made = NewDocument("image.pdf", "image.pdf", (dc, c) => c.Next(scan));
            Assert.Equal("%PDF-1.4 scan", File.ReadAllText(made.File("0000000001_image.pdf")));
            Assert.Equal("0000000001_image.pdf", DocumentRows().Single()[0]);
        }

        /// <summary>F_Alarms' automatic action (ActionAuto: InitForAction, Execute, then the new status).</summary>
        static int ActionAuto(string action, List<string> boxes)
        {
            var gp = new LibSQL_YODA();
            gp.SetYodaConnection(null);
            var alarms = new F_Alarms();
            alarms.Set(gp);
            using (var closer = new DialogCloser { Answer = DialogResult.OK })
            {
                // The overload is found by its exact parameters, string and int, and called with 1
                // as the int. OK answers any box, and the boxes are handed back through the list.
                int ret = (int)typeof(F_Alarms).GetMethod("ActionAuto", All, null, new[] { typeof(string), typeof(int) }, null).Invoke(alarms, new object[] { action, 1 });
                boxes.AddRange(closer.Closed);
                return ret;
            }
        }

        [Fact]
        public void AutomaticReminderMail_GoesToTheContact_AndRecordsTheDocumentAndStatus()
        {
            NewCompany("anne@alpine.fr", "0");
            var boxes = new List<string>();
            // A return of 0 and no box mean the mail was prepared; the document row gets an empty
            // description and the status becomes 4.Relancé1.
            Assert.Equal(0, ActionAuto("Mail Relance1cot VDI", boxes));
            Assert.Empty(boxes);
            string eml = File.ReadAllText(Path.Combine("TEMP", "Outbox", "0000000001_Relance1cot VDI.eml"));
            Assert.Contains("To: anne@alpine.fr\r\nSubject: Relance - cotisation VDI - Alpine\r\n", eml);
            Assert.Contains("Bonjour Anne Durand,", eml);
            Assert.Equal(new[] { "0000000001_Relance1cot VDI.msg", "" }, DocumentRows().Single());
            var gp = new LibSQL_YODA();
            gp.SetYodaConnection(null);
            gp.Open(null);
            Assert.Equal("4.Relancé1", gp.GetCompany(1).status);
            gp.Close();
        }

        [Fact]
        public void AutomaticReminderMail_NoContactMail_OrNoContact_MakesNothing()
        {
            NewCompany("");
            var boxes = new List<string>();
            // An empty mail returns 2 and no contact returns 1. Neither case makes the Outbox
            // folder or a document row.
            Assert.Equal(2, ActionAuto("Mail Relance1cot VDI", boxes));
            Assert.Equal(new[] { "Pas de mail pour cette société!" }, boxes);
            NewCompany(null);
            boxes.Clear();
            Assert.Equal(1, ActionAuto("Mail Relance1cot VDI", boxes));
            Assert.Equal(new[] { "Aucun contact pour cette société!" }, boxes);
            Assert.False(Directory.Exists(Path.Combine("TEMP", "Outbox")));
            Assert.Empty(DocumentRows());
        }

        [Fact]
        public void AutomaticInvoice_ModelFollowsTheSector_FilledAndPrinted()
        {
            NewCompany("anne@alpine.fr", "4");
            var boxes = new List<string>();
            var dc = new F_DocumentChoice();
            // The default name format is set on this instance before the action names the file.
            dc.SetFileNameFormat(CConfig.Custom.formatdefaut);
            // With pays 4, Print Facture picks FactureBSM.doc, fills it and sends it to Word's
            // print, with Error left at 0.
            dc.InitForAction(false, 1, "Print Facture");
            dc.Execute();
            Assert.Equal(0, dc.Error);
            string doc = File.ReadAllText(Path.Combine("DOC", "0000000001_FactureBSM.doc"));
            Assert.StartsWith("FACTURE 0000000001_FactureBSM.doc\n", doc);
            Assert.Contains("A l'attention de Anne Durand\n", doc);
            RunFolder.StandinLog("Word: print 0000000001_FactureBSM.doc");
            Assert.Equal("0000000001_FactureBSM.doc", DocumentRows().Single()[0]);
        }

        [Fact]
        public void DateFileNameFormat_SameModelTwiceADay_SecondIsRefused()
        {
            NewCompany("anne@alpine.fr");
            try
            {
                // Called on a throwaway instance, this changes the format used by the
                // F_DocumentChoice opened below. The finally puts CDocParams.m_Medicold back so
                // later tests get the default names.
                new F_DocumentChoice().SetFileNameFormat(CConfig.Custom.enableCustomized);
                // The name is the date as yyMMdd followed by 0001, the same for both creations of
                // the day, so the second one clashes.
                string name = DateTime.Now.ToString("yyMMdd") + "0001_excel97.xls";
                Assert.Empty(NewDocument("excel97.xls", "excel97.xls").Boxes);
                Assert.True(File.Exists(Path.Combine("DOC", name)));
                Made again = NewDocument("excel97.xls", "excel97.xls");
                Assert.Equal("Erreur à la création du fichier " + name, again.Boxes.Last());
                Assert.Equal(new[] { name }, again.Listed);
            }
            finally { CDocParams.m_Medicold = false; }
        }

        [Fact]
        public void WordDocxModel_IsNotATypeTheWindowMakes()
        {
            NewCompany("anne@alpine.fr");
            Made made = NewDocument("word2007.docx", "word2007.docx");
            // A .docx model is refused with two boxes and leaves no file, no row and no counter
            // file.
            Assert.Equal(new[] { "Ce type de fichier n'est pas pris en compte", "Erreur à la création du fichier 0000000001_word2007.docx" }, made.Boxes);
            Assert.Empty(Directory.GetFiles("DOC"));
            Assert.Empty(DocumentRows());
            Assert.False(File.Exists("NextDocument.txt"));
        }

        [Fact]
        public void MissingModelFolder_IsMadeWithTheSixModels()
        {
            RunFolder.Make();
            // With MODELE deleted, the constructor creates it again with the six models from the
            // run folder, listed by name.
            Directory.Delete("MODELE", true);
            var dc = new F_DocumentChoice();
            Assert.Equal(new[] { "excel2007.xlsx", "excel97.xls", "mail.msg", "texte.txt", "word2007.docx", "word97.doc" },
                Get<ListBox>(dc, "listBoxType").Items.Cast<string>());
            Assert.Equal(File.ReadAllBytes("excel97.xls"), File.ReadAllBytes(Path.Combine("MODELE", "excel97.xls")));
        }

        [Fact]
        public void ViewAndModify_OpenTheModelInItsProgram()
        {
            NewCompany("anne@alpine.fr");
            NewDocument("excel97.xls", "excel97.xls", (dc, c) =>
            {
                // View and Modify are clicked before Create; one opens the model in excel and the
                // other in explorer.
                Get<RButton>(dc, "rButtonView").PerformClick();
                Get<RButton>(dc, "buttonModifier").PerformClick();
            });
            // MyPath gives the folder with backslashes, which are turned to slashes here to match
            // the logged commands.
            string model = CDocParams.MyPath("MODELE").Replace('\\', '/') + "excel97.xls";
            RunFolder.StandinLog("excel.exe " + model, "explorer.exe " + model);
        }
    }
}
