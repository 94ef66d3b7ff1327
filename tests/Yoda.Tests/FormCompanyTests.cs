/*
 * xUnit tests that start the application's real entry point inside the test process and drive its
 * main company list window through private controls and handlers reached by reflection. Ui.Folder
 * prepares the run folder and ini, Ui.Seed fills a fresh base with three companies, contacts and
 * actions, and Ui.Run starts Main, waits on a WinForms timer until the list is idle, then hands
 * the window and a DialogCloser to the test body. After the body returns, Run closes every form
 * and returns the message boxes the closer collected. Settings live in the static CConfig, so
 * tests that change them through m_Session or ExternalDataBase set them back within the same run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ELMERIA;
using YodaLib;
using Xunit;
using static Yoda.Tests.Reflect;

namespace Yoda.Tests
{
    /// <summary>The main window as Main starts it, on a small base, driven as a user drives it.</summary>
    public static class Ui
    {
        /// <summary>A run folder (ini lines: KEY=value into [DIVERS], or whole [SECTION] blocks
        /// appended), the base made, three companies with contacts and actions, a backup stamp of
        /// today (no first run), the start command's spellings and stand-in programs.</summary>
        public static string Folder(params string[] ini)
        {
            // Counts the leading KEY=value lines up to the first line starting with "[". For
            // example, {"A=1", "[S]", "x=y"} gives n = 1: "A=1" goes to the [DIVERS] lines and the
            // two-line block is appended as written. A KEY=value placed after a section header
            // therefore lands in that section.
            int n = ini.TakeWhile(l => !l.StartsWith("[")).Count();
            string dir = RunFolder.Make(ini.Take(n).ToArray());
            File.AppendAllLines("yoda.ini", ini.Skip(n));
            // The ini is reopened after the append so that CConfig sees the appended sections
            // before the links are made.
            CConfig.Open(@".\yoda.ini");
            // Each entry is "link:target", and ln -sf target 'link' makes every other spelling
            // point at one real file, so each spelling opens the same data on a case-sensitive
            // file system. The backslash in ".\login.gif" is kept as part of a literal Unix file
            // name.
            foreach (var link in new[] { "LastBackUp.txt:LastBackup.txt", "Yoda.ini:yoda.ini", "YODA.ini:yoda.ini", "yoda.mdb:YODA.mdb", @".\login.gif:login.gif" })
                Sh("ln -sf " + link.Split(':')[1] + " '" + link.Split(':')[0] + "'");
            // Programs launched during a run append their command lines to standin.log in the run
            // folder, which RunFolder.StandinLog checks afterwards.
            Environment.SetEnvironmentVariable("YODA_STANDIN_LOG", Path.Combine(dir, "standin.log"));
            // Writing today's stamp makes startup take the path for an already-backed-up day; a
            // test deletes this file to force the first-run path.
            File.WriteAllText("LastBackup.txt", Stamp().ToString());
            return dir;
        }

        /// <summary>
        /// Runs one shell command and blocks until it exits. The command goes inside double quotes,
        /// so callers quote paths with single quotes.
        /// </summary>
        public static void Sh(string cmd) { System.Diagnostics.Process.Start("/bin/sh", "-c \"" + cmd + "\"").WaitForExit(); }

        /// <summary>
        /// Gives two values per day, one before and one after noon. For example, day 40 at 15:00
        /// gives 40 * 2 + 1 = 81, and day 40 at 12:30 gives 80, because the hour is 12, which is
        /// not &gt; 12.
        /// </summary>
        public static int Stamp() { return DateTime.Now.DayOfYear * 2 + (DateTime.Now.Hour > 12 ? 1 : 0); }

        public static LibSQL_YODA Seed()
        {
            // NewBase returns a connection object for an empty base. The same object is returned
            // closed, so callers can Open it again to add rows.
            LibSQL_YODA gp = RunFolder.NewBase();
            gp.Open(null);
            // Companies receive ids 1, 2 and 3 in insertion order, and the contacts, actions and
            // custom row below refer to them by those ids.
            Company(gp, "Alpine", "7.Payé", "3 Moyen", "2 PME", "1 rue Haute", "69001", "Lyon", "France", "http://alpine.example", "/tmp");
            Company(gp, "Bretagne Bois", "1.Prospect", "1 Petit", "1 TPE", "2 quai Ouest", "29200", "Brest", "France", "", "");
            Company(gp, "O'Neil", "5.Client", "5 Gros", "4 ETI", "3 Main Street", "D02", "Dublin", "Irlande", "", "");
            Contact(gp, 1, "MARTIN", "Paul", "paul@alpine.example", "04 72 11 22 33", "A");
            Contact(gp, 1, "DURAND", "Lise", "lise@alpine.example", "", "B");
            Contact(gp, 2, "LE GALL", "Anne", "anne@bois.example", "02 98 44 55 66", "AB");
            gp.InsertAction(new CAction { id_societe = 1, texte = "Relance devis" });
            gp.InsertAction(new CAction { id_societe = 3, texte = "Visite salon" });
            // Custom fields attach to company 2 through id; champ0 and champ11 are the values the
            // Details search matches.
            gp.InsertCustom(new CCustom { id = 2, champ0 = "Chêne", champ11 = "bois massif" });
            gp.Close();
            return gp;
        }

        /// <summary>
        /// Fills a CCompany after Init and requires CreateCompany to return 0. Activity and group
        /// depend on the name, so exactly one seeded company gets a different group from the other
        /// two, and a different one gets a different activity.
        /// </summary>
        public static void Company(LibSQL_YODA gp, string nom, string status, string ca, string eff, string adr, string cp, string ville,
            string pays, string web, string docs)
        {
            var c = new CCompany();
            c.Init();
            c.Nom = nom; c.status = status; c.ca = ca; c.effectif = eff; c.adresse = adr; c.cp = cp; c.ville = ville; c.pays = pays;
            c.Website = web; c.documents = docs; c.activite = nom == "O'Neil" ? "Pub" : "Menuiserie";
            c.Groupe = nom == "Alpine" ? "Montagne" : "Mer";
            Assert.Equal(0, gp.CreateCompany(c));
        }

        static void Contact(LibSQL_YODA gp, int soc, string nom, string prenom, string mail, string tel, string listes)
        {
            Assert.Equal(0, gp.CreateContact(new CContact { id_societe = soc, nom = nom, prenom = prenom, mail = mail, tel1 = tel, listes = listes }));
        }

        /// <summary>Runs Main; once the list shows, runs drive with the window and a closer that
        /// answers the boxes (Yes unless changed); the window is closed afterwards if still open.</summary>
        public static List<string> Run(Action<FormCompany, DialogCloser> drive, DialogResult atStart = DialogResult.No)
        {
            // The closer is assigned by the using statement before Main runs. The timer can only
            // tick inside Main's message loop, so the tick handler never sees null.
            DialogCloser closer = null;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                FormCompany main = Application.OpenForms.OfType<FormCompany>().FirstOrDefault();
                // Waits for a moment when the main window exists, is visible, has finished loading
                // (private m_Loading) and no modal box is up. Before that, the closer answers
                // startup boxes with atStart.
                if (main == null || !main.Visible || Get<bool>(main, "m_Loading") || Application.OpenForms.Cast<Form>().Any(f => f.Modal)) return;
                // Stopping first makes drive run only once, even though drive itself pumps
                // messages through modal boxes.
                timer.Stop();
                closer.Answer = DialogResult.Yes;
                drive(main, closer);
                // Releases Ctrl so a key left held by the body cannot change the Quit behaviour or
                // leak into the next test; then Yes lets any closing question end Main.
                Ctrl(false);
                closer.Answer = DialogResult.Yes;
                if (!main.IsDisposed) main.Close();
            };
            timer.Start();
            using (closer = new DialogCloser { Answer = atStart })
                typeof(YODA.CWorkFlow).Assembly.EntryPoint.Invoke(null, null);
            timer.Dispose();
            // Forms still open after Main returns are closed, and ToList copies the collection
            // first because closing a form removes it from OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            return closer.Closed;
        }

        /// <summary>Holds or releases the Ctrl key as Control.ModifierKeys sees it (Mono's X11 key table).</summary>
        public static void Ctrl(bool down)
        {
            // Reaches Mono's private XplatUI driver, then its Keyboard object, then the key state
            // byte array by reflection; writing 0x80 into the entry marks the key held and 0
            // releases it.
            Type xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            object driver = xplat.GetField("driver", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object keyboard = driver.GetType().GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            byte[] table = Get<byte[]>(keyboard, "key_state_table");
            table[0x11] = (byte)(down ? 0x80 : 0);
        }

        public static DataGridView Grid(FormCompany m) { return Get<DataGridView>(m, "dataGridView1"); }

        public static void Click(object form, string button) { Get<Button>(form, button).PerformClick(); }

        public static List<string> Names(FormCompany m)
        {
            // Names are sorted, so asserts compare result sets regardless of the grid's row order;
            // a row with a null name would throw here.
            return Grid(m).Rows.Cast<DataGridViewRow>().Select(r => r.Cells["nom"].Value.ToString()).OrderBy(n => n).ToList();
        }

        /// <summary>
        /// Clears the selection first so only the named row is selected, and makes a cell of that
        /// row current because handlers read CurrentRow. First throws when no row carries the name.
        /// </summary>
        public static void Select(FormCompany m, string nom)
        {
            DataGridView g = Grid(m);
            g.ClearSelection();
            DataGridViewRow row = g.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["nom"].Value == nom);
            g.CurrentCell = row.Cells[1];
            row.Selected = true;
        }

        /// <summary>
        /// Opens a separate connection for a single scalar read, so asserts can look at the base
        /// while the application holds its own connection.
        /// </summary>
        public static object Value(string sql)
        {
            var gp = new LibSQL_YODA();
            gp.SetYodaConnection(null);
            gp.Open(null);
            object v = gp.GetValue(sql, true);
            gp.Close();
            return v;
        }
    }

    public class FormCompanyTests
    {
        [Fact]
        public void Start_FirstRunBacksUp_ThenSettingsHistoriesWidthsAndLogoComeBack()
        {
            // The backup folder setting points at a temporary remote folder, and the [Societes]
            // block renames the company and contact captions.
            Ui.Folder("Sauvegarde=" + Path.Combine(Path.GetTempPath(), "yoda-remote"), "[Societes]", "COL_SOCIETE=Entreprise",
                "COLONNE7=Interlocuteur");
            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "yoda-remote"));
            Ui.Seed();
            // Removing the stamp file written by Folder makes this start a first run.
            File.Delete("LastBackup.txt");
            List<string> boxes = Ui.Run((m, c) =>
            {
                Get<ComboBox>(m, "comboBoxSociete").Text = "Alp";
                Ui.Click(m, "buttonSociete");
                Ui.Grid(m).Columns[1].Width = 222;
                Ui.Click(m, "buttonQuit");
            });
            // The first run shows its notice, logs the opening of yoda.pdf, writes today's stamp
            // and leaves one dated copy in Sauvegarde. A second copy goes to the remote folder,
            // named YODA_year_month_day.mdb without zero padding, for example YODA_2024_3_7.mdb.
            Assert.Contains(boxes, b => b.StartsWith("Au premier lancement"));
            RunFolder.StandinLog("yoda.pdf");
            Assert.Equal(Ui.Stamp().ToString(), File.ReadAllText("LastBackup.txt"));
            Assert.Single(Directory.GetFiles("Sauvegarde", "YODA_*.mdb"));
            DateTime d = DateTime.Now;
            Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), "yoda-remote", "YODA_" + d.Year + "_" + d.Month + "_" + d.Day + ".mdb")));
            // The last company search text is saved as the first line of Combo1.txt when Quit is
            // clicked.
            Assert.Equal("Alp", File.ReadAllLines("TEMP/Combo1.txt")[0]);

            // With a 20 by 10 GIF present at the second start, the logo box is expected to show.
            new Bitmap(20, 10).Save("login.gif", System.Drawing.Imaging.ImageFormat.Gif);
            // The second start must bring back the window title, the captions from the ini, the
            // saved search history, the column width of 222 and a count of all three companies.
            Ui.Run((m, c) =>
            {
                Assert.Equal(" YODA (C) Vendco 2020 - v " + CConfig.VERSION, m.Text);
                Assert.Equal("Entreprise", Get<Button>(m, "buttonSociete").Text);
                Assert.Equal("Entreprise", Ui.Grid(m).Columns["nom"].HeaderText);
                Assert.Equal("Interlocuteur", Get<Button>(m, "buttonContact").Text);
                Assert.Equal("Alp", Get<ComboBox>(m, "comboBoxSociete").Items[0]);
                Assert.Equal(222, Ui.Grid(m).Columns[1].Width);
                Assert.True(Get<PictureBox>(m, "pictureBoxLogo").Visible);
                Assert.Equal("3", Get<Label>(m, "labelCount").Text);
            });
            // The stamp now matches today, so the second start must not add another backup copy.
            Assert.Single(Directory.GetFiles("Sauvegarde", "YODA_*.mdb"));
        }

        [Fact]
        public void Start_ConvertsAnOldBaseWithActionsInTheCompanies()
        {
            Ui.Folder();
            LibSQL_YODA gp = RunFolder.NewBase();
            gp.Open(null);
            Ui.Company(gp, "Alpine", "", "", "", "", "", "", "", "", "");
            // Recreates an older layout: t_actions is dropped and the action text sits in a MEMO
            // column of t_societes. The doubled quote is SQL for one quote.
            gp.NonQuery("DROP TABLE t_actions");
            gp.NonQuery("ALTER TABLE t_societes ADD COLUMN actions MEMO");
            gp.NonQuery("UPDATE t_societes SET actions = 'Appel d''offre' WHERE id = 1");
            gp.Close();
            // atStart Yes accepts the boxes shown at startup, including the conversion; the
            // licence box is expected first.
            List<string> boxes = Ui.Run((m, c) => { }, DialogResult.Yes);
            Assert.Contains(boxes, b => b.StartsWith("Votre licence est expirée"));
            Assert.Contains("1 sociétés converties", boxes);
            Assert.Equal("Appel d'offre", Ui.Value("SELECT texte FROM t_actions WHERE id_societe = 1"));
            // After conversion, the action text sits in t_actions under company 1 with a single
            // quote, and the old column is emptied.
            Assert.Null(Ui.Value("SELECT actions FROM t_societes"));
        }

        [Fact]
        public void List_Refresh_AndStatusCaEffectifColours()
        {
            // Colours are keyed by the leading number of the value: status "7.Payé" maps to
            // 0x123456 and turnover "3 Moyen" to 0x00ff00. The run folder passes both through
            // RunFolder.Make as sections.
            Ui.Folder("[STATUS]", "7=0x123456", "[CA]", "3=0x00ff00");
            LibSQL_YODA gp = Ui.Seed();
            Ui.Run((m, c) =>
            {
                // Adds a fourth company while the window is open, through the seeding object, so
                // only Refresh can make it appear.
                gp.Open(null);
                Ui.Company(gp, "Dauphin", "", "", "", "", "", "", "", "", "");
                gp.Close();
                Ui.Click(m, "buttonRefresh");
                Assert.Equal("4", Get<Label>(m, "labelCount").Text);
                // The list shows the newest id first, so after the refresh the new company is row
                // 0 and company 1 is row 3, which is why alpine is 3.
                Assert.Equal("Dauphin", Ui.Grid(m).Rows[0].Cells["nom"].Value);
                int alpine = 3;
                Assert.Equal(Color.FromArgb(0x12, 0x34, 0x56), Paint(m, 6, alpine));
                Assert.Equal(Color.FromArgb(0, 0xff, 0), Paint(m, 4, alpine));
                // Company 2 has values with no configured colour; columns 6 and 5 are expected to
                // get the default 0xd0edff, and column 1 is left unpainted.
                Assert.Equal(ColorTranslator.FromHtml("0xd0edff"), Paint(m, 6, 2));
                Assert.Equal(ColorTranslator.FromHtml("0xd0edff"), Paint(m, 5, 2));
                Assert.Equal(Color.Empty, Paint(m, 1, alpine));
            });
        }

        /// <summary>
        /// Calls the private paint handler with a fresh style and reads back the colour it set.
        /// ToArgb rebuilds the colour, so Equal compares ARGB values rather than named-colour
        /// identity.
        /// </summary>
        static Color Paint(FormCompany m, int col, int row)
        {
            DataGridView g = Ui.Grid(m);
            var style = new DataGridViewCellStyle();
            var e = new DataGridViewCellPaintingEventArgs(g, null, Rectangle.Empty, Rectangle.Empty, row, col, DataGridViewElementStates.None,
                g.Rows[row].Cells[col].Value, null, "", style, null, DataGridViewPaintParts.All);
            Call(m, "dataGridView1_CellPainting", g, e);
            return style.BackColor.IsEmpty ? Color.Empty : Color.FromArgb(style.BackColor.ToArgb());
        }

        [Fact]
        public void Searches_EachFindsItsCompanies_AndHistoriesAreSavedOnQuit()
        {
            // GROUPE=1 enables the group search, and CUSTOM=Details names the custom field search
            // and its button.
            Ui.Folder("GROUPE=1", "CUSTOM=Details");
            Ui.Seed();
            var found = new Dictionary<string, string>();
            Ui.Run((m, c) =>
            {
                // Each entry is "search:text". The combo box name is "comboBox" plus the search
                // name, except for Société; the button name follows the same rule, except that
                // Details uses ButtonDetails.
                foreach (var s in new[] { "ID:1", "Société:Bois", "Contact:paul", "Mail:bois.example", "Action:salon", "Other:Dublin",
                    "Activity:Menuis", "Status:Payé", "Group:Mer", "Country:Irl", "CA:Gros", "Effectif:PME", "Details:massif" })
                {
                    string n = s.Split(':')[0];
                    ComboBox cb = Get<ComboBox>(m, n == "Société" ? "comboBoxSociete" : "comboBox" + n);
                    cb.Text = s.Split(':')[1];
                    Ui.Click(m, n == "Société" ? "buttonSociete" : n == "Details" ? "ButtonDetails" : "button" + n);
                    found[n] = string.Join(",", Ui.Names(m));
                    // Each search must also add its text to that combo box's history.
                    Assert.Contains(cb.Text, cb.Items.Cast<string>());
                }
                // A postal prefix of "29" is expected to match only company 2's code 29200.
                Get<TextBox>(m, "textBoxPostal").Text = "29";
                Ui.Click(m, "buttonPostal");
                found["CP"] = string.Join(",", Ui.Names(m));
                // "2233" is expected to match the phone written with spaces, "04 72 11 22 33". The
                // result rows are contacts, so the prenom column is read instead of company names.
                Get<ComboBox>(m, "comboBoxOther").Text = "2233";
                Ui.Click(m, "buttonOther");
                found["Tel"] = string.Join(",", Ui.Grid(m).Rows.Cast<DataGridViewRow>().Select(r => r.Cells["prenom"].Value));
                Ui.Click(m, "buttonQuit");
            });
            Assert.Equal("Alpine", found["ID"]);
            Assert.Equal("Bretagne Bois", found["Société"]);
            Assert.Equal("Alpine", found["Contact"]);
            Assert.Equal("Bretagne Bois", found["Mail"]);
            Assert.Equal("O'Neil", found["Action"]);
            Assert.Equal("O'Neil", found["Other"]);
            Assert.Equal("Alpine,Bretagne Bois", found["Activity"]);
            Assert.Equal("Alpine", found["Status"]);
            Assert.Equal("Bretagne Bois,O'Neil", found["Group"]);
            Assert.Equal("O'Neil", found["Country"]);
            Assert.Equal("O'Neil", found["CA"]);
            Assert.Equal("Alpine", found["Effectif"]);
            Assert.Equal("Bretagne Bois", found["Details"]);
            Assert.Equal("Bretagne Bois", found["CP"]);
            Assert.Equal("Paul", found["Tel"]);
            // Each search's last text is written as the first line of its own ComboN.txt file; the
            // map gives N for nine of the searches.
            foreach (var f in new[] { "1:Bois", "2:paul", "3:salon", "4:Menuis", "5:Payé", "6:bois.example", "7:Irl", "8:Gros", "9:PME" })
                Assert.Equal(f.Split(':')[1], File.ReadAllLines("TEMP/Combo" + f.Split(':')[0] + ".txt")[0]);
        }

        [Fact]
        public void Search_EmptyRunsNothing_QuoteIsDoubled_UnknownCompanyOffersCreation_PhoneNeedsFourDigits()
        {
            Ui.Folder();
            Ui.Seed();
            string opened = null;
            List<string> boxes = Ui.Run((m, c) =>
            {
                // With an empty text, the search shows a prompt box and leaves the three rows
                // untouched.
                Ui.Click(m, "buttonContact");
                Assert.Equal(3, Ui.Grid(m).Rows.Count);
                // The quote in "O'N" must reach SQL doubled; the later assert that no box starts
                // with "Erreur" checks this.
                Get<ComboBox>(m, "comboBoxSociete").Text = "O'N";
                Ui.Click(m, "buttonSociete");
                Assert.Equal(new[] { "O'Neil" }, Ui.Names(m));
                // Answering No declines creating the unknown company and also closes the phone
                // boxes that follow.
                c.Answer = DialogResult.No;
                Get<ComboBox>(m, "comboBoxSociete").Text = "Zèbre";
                Ui.Click(m, "buttonSociete");
                // "22" is shorter than four digits and is refused, while "9999" is searched and
                // matches nothing; each shows its own box.
                Get<ComboBox>(m, "comboBoxOther").Text = "22";
                Ui.Click(m, "buttonOther");
                Get<ComboBox>(m, "comboBoxOther").Text = "9999";
                Ui.Click(m, "buttonOther");
                c.Answer = DialogResult.Yes;
                c.On<FormContact>(f =>
                {
                    // Pumps messages for about one second (20 * 50 ms) so the form finishes
                    // loading before its fields are read.
                    for (int i = 0; i < 20; i++) { Thread.Sleep(50); Application.DoEvents(); }
                    opened = f.FormToCompany().Nom;
                    f.Close();
                });
                Get<ComboBox>(m, "comboBoxSociete").Text = "Zeta";
                Ui.Click(m, "buttonSociete");
            });
            Assert.Equal("Zeta", opened);
            Assert.Contains(boxes, b => b.StartsWith("Saisssez le texte cherché"));
            Assert.Contains("La fiche Zèbre n'existe pas, voulez-vous la créer ? ", boxes);
            Assert.Contains(boxes, b => b.StartsWith("Rentrez 4 chiffres"));
            Assert.Contains("Aucun numéro de téléphone ne correspond", boxes);
            Assert.DoesNotContain(boxes, b => b.StartsWith("Erreur"));
            // Three seeded companies plus Zeta; the declined company was not created.
            Assert.Equal(4, Convert.ToInt32(Ui.Value("SELECT COUNT(*) FROM t_societes")));
        }

        [Fact]
        public void NewOpenDelete_Companies()
        {
            Ui.Folder();
            Ui.Seed();
            var seen = new List<string>();
            List<string> boxes = Ui.Run((m, c) =>
            {
                // Each On call sets what happens when the next FormContact appears; here it
                // records the opening and closes the form at once.
                c.On<FormContact>(f => { seen.Add("new"); f.Close(); });
                Ui.Click(m, "buttonNew");
                // The new company shows as a fourth row with an empty name, which is why ""
                // appears in the final names.
                Assert.Equal(4, Ui.Grid(m).Rows.Count);
                Ui.Select(m, "Bretagne Bois");
                // Reads the opened flag while the form is up; the expected "open 1" shows that
                // opening a company sets its flag to 1.
                c.On<FormContact>(f => { seen.Add("open " + Ui.Value("select opened from t_societes where id = 2")); f.Close(); });
                Call(m, "dataGridView1_CellClick", Ui.Grid(m), new DataGridViewCellEventArgs(1, Ui.Grid(m).CurrentRow.Index));
                Ui.Select(m, "Bretagne Bois");
                // The flag is still set, so the second click asks whether to continue; No means no
                // form opens, and seen holds only two entries.
                c.Answer = DialogResult.No;
                Call(m, "dataGridView1_CellClick", Ui.Grid(m), new DataGridViewCellEventArgs(1, Ui.Grid(m).CurrentRow.Index));
                c.Answer = DialogResult.Yes;
                Ui.Select(m, "Alpine");
                // Adds a second selected row without clearing the first, so Delete removes both
                // selected companies.
                Ui.Grid(m).Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["nom"].Value == "O'Neil").Selected = true;
                Ui.Click(m, "buttonDelete");
                Assert.Equal(new[] { "", "Bretagne Bois" }, Ui.Names(m));
            });
            Assert.Equal(new[] { "new", "open 1" }, seen);
            Assert.Contains("La fiche est déjà ouverte\r\nVoulez-vous continuer", boxes);
            Assert.Contains("Alpine a été supprimée avec 2 contact(s)", boxes);
            Assert.Contains("O'Neil a été supprimée avec succès", boxes);
            // Deleting company 1 removed its two contacts, which leaves only company 2's contact.
            Assert.Equal(1, Convert.ToInt32(Ui.Value("SELECT COUNT(*) FROM t_contacts")));
        }

        [Fact]
        public void LicenceGate_From50Companies_RefusesAndSavesTheTypedCodeBeforeRestart()
        {
            string dir = Ui.Folder();
            LibSQL_YODA gp = Ui.Seed();
            gp.Open(null);
            // 3 seeded plus 47 added gives 50 companies, the count at which New must refuse.
            for (int i = 0; i < 47; i++) Ui.Company(gp, "S" + i, "", "", "", "", "", "", "", "", "");
            gp.Close();
            // A mono script is put first on PATH; it only appends its arguments to the log, so the
            // restart runs nothing.
            File.WriteAllText("mono", "#!/bin/sh\necho \"mono $*\" >> \"$YODA_STANDIN_LOG\"\n");
            Ui.Sh("chmod +x mono");
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            List<string> boxes;
            try
            {
                boxes = Ui.Run((m, c) =>
                {
                    // When the code form appears, 4711 is typed and confirmed; the form is driven
                    // through its own private controls.
                    c.On<InputCodeForm>(f => { Get<TextBox>(f, "textBoxCode").Text = "4711"; Ui.Click(f, "buttonOK"); });
                    Ui.Click(m, "buttonNew");
                });
            }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
            Assert.Contains("Demandez une licence pour plus de 50 sociétés", boxes);
            Assert.Contains("L'application va redémarrer", boxes);
            // The ini is reread from disk to prove the code was saved before the restart, not just
            // held in memory.
            CConfig.Open(@".\yoda.ini");
            Assert.Equal("4711", CConfig.GetValue("Divers", "Licence1"));
            Assert.Equal(50, Convert.ToInt32(Ui.Value("SELECT COUNT(*) FROM t_societes")));
            RunFolder.StandinLog("mono");
        }

        [Fact]
        public void Print_TheSelectedCompanies_ToTheDefaultPrinter()
        {
            string dir = Ui.Folder();
            // One second earlier than now, so a PDF written just after seeding still passes the
            // write-time check below despite coarse file times.
            DateTime start = DateTime.Now.AddSeconds(-1);
            Ui.Seed();
            List<string> boxes = Ui.Run((m, c) =>
            {
                Ui.Grid(m).ClearSelection();
                // With nothing selected, Print shows a prompt; after SelectAll it asks to print
                // the three companies.
                Ui.Click(m, "buttonPrint");
                Ui.Grid(m).SelectAll();
                Ui.Click(m, "buttonPrint");
            });
            Assert.Contains("Sélectionnez les sociétés à imprimer ou Ctrl-A", boxes);
            Assert.Contains("Voulez-vous imprimer les 3 sociétés ? ", boxes);
            Assert.DoesNotContain("Erreur pendant l'impression", boxes);
            Assert.Contains("Impression terminée", boxes);
            string text = File.ReadAllText("societes.txt");
            Assert.Contains("Bretagne Bois", text);
            Assert.Contains("http://alpine.example", text);
            // The PDF queue (CUPS, cups-pdf) writes the printed page into ~/PDF.
            string pdf = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF"), found = "";
            // Polls for at most 40 * 250 ms = 10 s and stops early once the printed text contains
            // the company name.
            for (int i = 0; i < 40 && !found.Contains("Bretagne Bois"); i++)
            {
                Thread.Sleep(250);
                foreach (string f in Directory.Exists(pdf) ? Directory.GetFiles(pdf, "*.pdf") : new string[0])
                    if (File.GetLastWriteTime(f) >= start)
                    {
                        // Each recent PDF is converted to text and appended, so a match in any of
                        // them is enough.
                        Ui.Sh("pdftotext '" + f + "' " + dir + "/page.txt");
                        if (File.Exists("page.txt")) found += File.ReadAllText("page.txt");
                    }
            }
            Assert.Contains("Bretagne Bois", found);
        }

        [Fact]
        public void WebsiteDocumentsApplicationAndTelephones_OfTheSelectedCompany()
        {
            // APPLICATION sets the program run with the company name on a right click.
            Ui.Folder("APPLICATION=notepad.exe");
            Ui.Seed();
            List<string> boxes = Ui.Run((m, c) =>
            {
                DataGridView g = Ui.Grid(m);
                Ui.Select(m, "Alpine");
                int row = g.CurrentRow.Index;
                // Column 2 and column 13 clicks, the right click on column 1 and the key 't' are
                // expected to start the three logged command lines and to show company 1's contact
                // phones in one box.
                Call(m, "dataGridView1_CellClick", g, new DataGridViewCellEventArgs(2, row));
                Call(m, "dataGridView1_CellClick", g, new DataGridViewCellEventArgs(13, row));
                Call(m, "dataGridView1_CellMouseClick", g, new DataGridViewCellMouseEventArgs(1, row, 0, 0,
                    new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
                Call(m, "dataGridView1_KeyPress", g, new KeyPressEventArgs('t'));
            });
            RunFolder.StandinLog("iexplore.exe http://alpine.example", "notepad.exe Alpine", "explorer.exe /tmp");
            // The box lists each contact of company 1 with name, Tel1 and Tel2, followed by a line
            // holding one space; an empty phone keeps its label.
            Assert.Contains("MARTIN Paul\r\nTel1 : 04 72 11 22 33\r\nTel2 : \r\n \r\nDURAND Lise\r\nTel1 : \r\nTel2 : \r\n \r\n", boxes);
        }

        [Fact]
        public void Buttons_OpenTheirWindows()
        {
            Ui.Folder("PROSPECT=1");
            Ui.Seed();
            var shown = new List<string>();
            List<string> boxes = Ui.Run((m, c) =>
            {
                // Records forms that are still open after the click returns and closes them. Modal
                // forms are answered by the closer during the click, and these appear among the
                // boxes as "FormName:" texts instead.
                Action<string> click = b =>
                {
                    var before = Application.OpenForms.Cast<Form>().ToList();
                    Ui.Click(m, b);
                    foreach (Form f in Application.OpenForms.Cast<Form>().Except(before).ToList()) { shown.Add(f.GetType().Name); f.Close(); }
                };
                click("buttonExport");
                click("buttonRequest");
                click("buttonTools");
                click("buttonMailing");
                click("rButtonCompta");
                click("rButtonProspect");
                click("buttonHelp");
                // With an external base address set, Prospect is expected to open a browser form
                // on that address instead of F_Prospect.
                CConfig.ExternalDataBase = "http://127.0.0.1:9/impots";
                click("rButtonProspect");
                CConfig.ExternalDataBase = null;
                // With Ctrl held, Request and Help take other paths: one shows the connection
                // string, the other shows F_Beldatia, according to the asserts. Run releases Ctrl
                // afterwards.
                Ui.Ctrl(true);
                click("buttonRequest");
                click("buttonHelp");
            });
            // Only four forms stay open after their clicks; Export, Tools and both Prospect
            // variants are modal.
            Assert.Equal(new[] { "FormSelection", "F_Mailing", "F_Compta", "SoltiHelp" }, shown);
            Assert.Contains(boxes, b => b.StartsWith("FormExportImport:"));
            Assert.Contains(boxes, b => b.StartsWith("FormTools:"));
            Assert.Contains(boxes, b => b.StartsWith("F_Prospect:"));
            Assert.Contains("F_WebBrowser:http://127.0.0.1:9/impots", boxes);
            Assert.Contains(boxes, b => b.StartsWith("F_Beldatia:"));
            Assert.Contains("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=YODA.mdb", boxes);
        }

        [Fact]
        public void CheckConnection_PingsTheSetAddress_AndWarnsWhenItDoesNotAnswer()
        {
            Ui.Folder("CHECK_CONNECTION=300", "PING=127.0.0.1");
            Ui.Seed();
            List<string> boxes = Ui.Run((m, c) =>
            {
                // The first check pings the loopback address from the ini and shows no box; the
                // second uses an address with an octet above 255, which cannot answer.
                Call(m, "CheckConnection");
                CConfig.m_Session.Set("DIVERS", "PING", "256.1.1.1");
                Call(m, "CheckConnection");
            });
            // Exactly one warning across both checks.
            Assert.Single(boxes, "Vous n'êtes pas connecté");
            Assert.True(FormCompany.PingSynchrone("127.0.0.1"));
        }

        [Fact]
        public void Quit_AsksFirst_AndWithProtectionHidesTheBase_CtrlQuitBringsItBack()
        {
            Ui.Folder("PROTECTION=1");
            Ui.Seed();
            bool closedOnNo = true;
            List<string> boxes = Ui.Run((m, c) =>
            {
                // Ctrl with protection on but no YODA.dll present gives the "no protected base"
                // box.
                Ui.Ctrl(true);
                Ui.Click(m, "buttonQuit");
                Ui.Ctrl(false);
                // Answering No to the quit question keeps the window, and protection has not yet
                // renamed the base.
                c.Answer = DialogResult.No;
                Ui.Click(m, "buttonQuit");
                closedOnNo = m.IsDisposed;
                Assert.True(File.Exists("YODA.mdb") && !File.Exists("YODA.dll"));
                // With protection off, Ctrl+Quit goes through the closer's No answer; protection
                // is switched back on before the next click.
                CConfig.m_Session.Set("DIVERS", "PROTECTION", "0");
                Ui.Ctrl(true);
                Ui.Click(m, "buttonQuit");
                CConfig.m_Session.Set("DIVERS", "PROTECTION", "1");
                // Hides the base by hand; Ctrl+Quit, with Ctrl still held, must rename it back to
                // YODA.mdb, and the list must still show three rows.
                File.Move("YODA.mdb", "YODA.dll");
                Ui.Click(m, "buttonQuit");
                Ui.Ctrl(false);
                Assert.True(File.Exists("YODA.mdb") && !File.Exists("YODA.dll"));
                Assert.Equal(3, Ui.Grid(m).Rows.Count);
                // Yes ends the session; Quit with protection renames YODA.mdb to YODA.dll as the
                // window closes.
                c.Answer = DialogResult.Yes;
                Ui.Click(m, "buttonQuit");
                Assert.True(m.IsDisposed || !m.Visible);
            });
            Assert.False(closedOnNo);
            Assert.Contains("Il n'y a pas de base protégée", boxes);
            // Three of the five Quit clicks reach the quit question.
            Assert.Equal(3, boxes.Count(b => b == "Voulez-vous quitter ? "));
            Assert.True(File.Exists("YODA.dll") && !File.Exists("YODA.mdb"));
        }
    }
}
