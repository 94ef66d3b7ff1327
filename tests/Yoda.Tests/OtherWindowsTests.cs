/*
 * Drives the windows that the main window opens, through Ui.Run, which hands each test the main
 * window and a DialogCloser. c.On registers an action for a modal window of a given type, and the
 * returned list holds the message texts the assertions look for. Each test prepares a run folder,
 * sometimes with extra ini lines such as PROSPECT=1, and seeds the base. It then clicks controls
 * found by field name through Reflect.Get. Last, it checks the result in the base, in yoda.ini or
 * in files written to the run folder.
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
    /// <summary>The windows that the main window opens: e-mailing, admission, web page, help, licence code.</summary>
    public class OtherWindowsTests
    {
        /// <summary>
        /// Modeless windows are not answered by the DialogCloser, so the test fetches the first
        /// open window of the type. First throws if none is open.
        /// </summary>
        static T Shown<T>() where T : Form { return Application.OpenForms.OfType<T>().First(); }

        [Fact]
        public void Mailing_WritesTheAddressesOfTheChosenListsToMailingCsv()
        {
            Ui.Folder();
            Ui.Seed();
            string count = null;
            List<string> boxes = Ui.Run((m, c) =>
            {
                Ui.Click(m, "buttonMailing");
                F_Mailing f = Shown<F_Mailing>();
                // The first click, with no list ticked, must raise the "Choisissez au moins une
                // liste" message. The second click, after the first list is ticked, fills
                // labelCount and writes Mailing.csv.
                Ui.Click(f, "buttonSelect");
                Get<CheckBox[]>(f, "m_Lists")[0].Checked = true;
                Ui.Click(f, "buttonSelect");
                count = Get<Label>(f, "labelCount").Text;
                f.Close();
            });
            Assert.Contains("Choisissez au moins une liste", boxes);
            Assert.Equal("2 adresse(s)", count);
            // The lines are sorted before they are compared, so the order in which Mailing.csv is
            // written does not matter.
            Assert.Equal(new[] { "anne@bois.example", "paul@alpine.example" }, File.ReadAllLines("Mailing.csv").OrderBy(l => l));
        }

        [Fact]
        public void Admission_EntersAProspectWithItsContact_AndRefusesAKnownName()
        {
            // PROSPECT=1 replaces the shipped ini line. With it, rButtonProspect must be visible
            // and must open F_Prospect.
            Ui.Folder("PROSPECT=1");
            Ui.Seed();
            List<string> boxes = Ui.Run((m, c) =>
            {
                Assert.True(Get<Button>(m, "rButtonProspect").Visible);
                // The action is registered before the click below, because it must be in place
                // when the modal window appears.
                c.On<YODA.F_Prospect>(f =>
                {
                    Get<TextBox>(f, "textBoxSociete").Text = "Dauphin";
                    Get<TextBox>(f, "textBoxNom").Text = "ROUX";
                    Get<TextBox>(f, "textBoxMail").Text = "roux@dauphin.example";
                    Ui.Click(f, "buttonSave");
                    // Alpine is already in the seeded base, so this second save must be refused
                    // with the "existe déjà" message.
                    Get<TextBox>(f, "textBoxSociete").Text = "Alpine";
                    Ui.Click(f, "buttonSave");
                    f.Close();
                });
                Ui.Click(m, "rButtonProspect");
            });
            Assert.Contains("Dauphin enregistrée", boxes);
            Assert.Contains("Alpine existe déjà", boxes);
            // The prospect gets the status "1.Prospect", and its contact is linked through
            // id_societe to the new company's id.
            Assert.Equal("1.Prospect", Ui.Value("SELECT status FROM t_societes WHERE nom = 'Dauphin'"));
            Assert.Equal("roux@dauphin.example", Ui.Value("SELECT t_contacts.mail FROM t_contacts, t_societes WHERE t_societes.nom = 'Dauphin' AND id_societe = t_societes.id"));
        }

        [Fact]
        public void Impots_OpensTheExternalDataBaseInTheBrowserWindow()
        {
            // With EXTERNAL_DATABASE set, the same button is labelled Impots and opens the browser
            // window. The test reads only that window's title.
            Ui.Folder("EXTERNAL_DATABASE=http://127.0.0.1:9/impots");
            Ui.Seed();
            string url = null, button = null;
            Ui.Run((m, c) =>
            {
                button = Get<Button>(m, "rButtonProspect").Text;
                c.On<YODA.F_WebBrowser>(f => { url = f.Text; f.Close(); });
                Ui.Click(m, "rButtonProspect");
            });
            Assert.Equal("Impots", button);
            Assert.Equal("http://127.0.0.1:9/impots", url);
        }

        [Fact]
        public void Help_ShowsTheManualAndSavesTheBase()
        {
            Ui.Folder();
            Ui.Seed();
            var buttons = new List<string>();
            List<string> boxes = Ui.Run((m, c) =>
            {
                Ui.Click(m, "buttonHelp");
                SoltiLib.SoltiHelp help = Shown<SoltiLib.SoltiHelp>();
                // The help window's buttons sit in its first child control. Their texts are
                // compared in control order against the full list below.
                List<Button> all = help.Controls[0].Controls.OfType<Button>().ToList();
                buttons.AddRange(all.Select(b => b.Text));
                // all[0] is the manual button. Its launch is seen only through the log written by
                // the programs on PATH.
                all[0].PerformClick();
                all.First(b => b.Text == "Sauvegarder la base").PerformClick();
                help.Close();
            });
            Assert.Equal(new[] { "Manuel (PDF)", "Site Internet", "Sauvegarder la base", "Paramètres yoda.ini", "Mise à jour", "Fermer" }, buttons);
            // The program launches the viewer separately, so this waits up to 10 s for the command
            // line to reach the log.
            RunFolder.StandinLog("explorer.exe yoda.pdf");
            Assert.Contains("Base sauvegardée", boxes);
            // Exactly one copy of the base, named yoda_*.mdb, must be in the Sauvegarde folder.
            Assert.Single(Directory.GetFiles("Sauvegarde", "yoda_*.mdb"));
        }

        [Fact]
        public void LicenceCode_RefusesAWrongNumber_AndCancelSavesNothing()
        {
            Ui.Folder();
            LibSQL_YODA gp = Ui.Seed();
            gp.Open(null);
            // The 47 extra companies are added before the program starts. With them, editing a
            // company shows InputCodeForm, as the action below expects.
            for (int i = 0; i < 47; i++) Ui.Company(gp, "S" + i, "", "", "", "", "", "", "", "", "");
            gp.Close();
            List<string> boxes = Ui.Run((m, c) =>
            {
                c.On<InputCodeForm>(f =>
                {
                    // The code "abc" must be refused with a message, and Cancel then closes the
                    // window without saving anything.
                    Get<TextBox>(f, "textBoxCode").Text = "abc";
                    Ui.Click(f, "buttonOK");
                    Ui.Click(f, "buttonCancel");
                });
                Ui.Select(m, "Alpine");
                m.EditCompany();
            });
            Assert.Contains("No de licence incorrect", boxes);
            Assert.DoesNotContain("L'application va redémarrer", boxes);
            // CConfig is reopened so that the file is reread: no Licence1 key was written, and the
            // company's opened flag is still 0.
            CConfig.Open(@".\yoda.ini");
            Assert.Null(CConfig.GetValue("Divers", "Licence1"));
            Assert.Equal("0", Ui.Value("SELECT opened FROM t_societes WHERE id = 1"));
        }
    }
}
