using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ELMERIA;
using YodaLib;
using Xunit;

namespace Yoda.Tests
{
    /// <summary>The company record (FormContact, its panel UC_Control and the customer tabs), as its callers open it.</summary>
    public class FormContactTests
    {
        static FormContactTests()
        {
            Application.Idle += YODA.Program.GridsFollowBindingSources;
        }

        /// <summary>A base with company 1 "ALPINE" (two contacts, a journal, a document, a sale) and company 2 "BORA".</summary>
        static LibSQL_YODA Base(params string[] ini)
        {
            RunFolder.Make(ini);
            LibSQL_YODA gp = RunFolder.NewBase();
            gp.Open(null);
            foreach (string nom in new[] { "ALPINE", "BORA" })
            {
                var c = new CCompany();
                c.Nom = nom;
                c.ville = "Chambery";
                c.cp = "73000";
                Assert.Equal(0, gp.CreateCompany(c));
            }
            foreach (string nom in new[] { "MARTIN", "DURAND" })
                Assert.Equal(0, gp.CreateContact(new CContact { nom = nom, prenom = "Paul", mail = nom.ToLower() + "@alpine.fr", tel1 = "0612345678", id_societe = 1 }));
            Assert.Equal(0, gp.InsertAction(new CAction { id_societe = 1, texte = "Premier contact" }));
            Directory.CreateDirectory("DOC");
            File.WriteAllText(Path.Combine("DOC", "0000010001_Lettre_A.txt"), "lettre");
            Assert.Equal(0, gp.InsertDocument(new CDocument("0000010001_Lettre_A.txt", "Lettre")));
            Assert.Equal(0, gp.InsertVente(new CVente { societe = 1, type = "Abonnement", date = DateTime.Today, montant = 120 }));
            gp.Close();
            return gp;
        }

        static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); YODA.Program.GridsFollowBindingSources(null, null); Thread.Sleep(10); }
        }

        /// <summary>As FormCompany.EditCompany: new FormContact, SetID, shown; once its data are in.</summary>
        static FormContact Open(int id)
        {
            var f = new FormContact();
            f.SetID(id);
            f.Show();
            YODA.Program.GridsFollowBindingSources(null, null);
            Pump(500);
            return f;
        }

        static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        static void Click(object form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        [Fact]
        public void Open_FillsPanelContactsJournalDocumentsAndSales()
        {
            Base();
            using (var closer = new DialogCloser())
            {
                FormContact f = Open(1);
                YODA.UC_Control panel = Get<YODA.UC_Control>(f, "companyControl1");
                Assert.Equal("ALPINE", panel.textBoxName.Text);
                Assert.Equal("Premier contact", Get<TextBox>(f, "textBoxActions").Text);
                Assert.Equal(3, Get<DataGridView>(f, "dataGridViewContacts").Rows.Count);
                Assert.Equal(1, Get<DataGridView>(f, "dataGridViewExchanges").Rows.Count);
                Assert.Equal(1, Get<DataGridView>(f, "dataGridViewSales").Rows.Count);
                Assert.Equal("2 Contacts ", Get<Label>(f, "labelContact").Text);
                f.Close();
                Assert.Empty(closer.Closed);
            }
        }
    }
}
