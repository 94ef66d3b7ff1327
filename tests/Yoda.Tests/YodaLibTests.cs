/*
 * Checks the settings read by CConfig and a YODA base opened through LibSQL_YODA. The first test
 * reads the default values, then rebuilds the run folder with overriding keys and expects the new
 * values. The second test creates a company with contacts, an action and a custom record, and
 * reads each back by the company's id.
 */
using System;
using ELMERIA;
using YodaLib;
using Xunit;

namespace Yoda.Tests
{
    /// <summary>The settings and the YODA base made by CreateTables.</summary>
    public class YodaLibTests
    {
        [Fact]
        public void CConfig_ReadsTheShippedIni()
        {
            RunFolder.Make();
            Assert.Equal(CConfig.Custom.Standard, CConfig.Customized);
            Assert.True(CConfig.Compta);
            Assert.Equal(1, CConfig.Agenda);
            Assert.False(CConfig.WorkFlow);
            Assert.Equal("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=YODA.mdb", CConfig.GetValue("DIVERS", "Connection", ""));
            // Make is called again with key overrides, and the assertions below expect CConfig to
            // show the values from this latest call.
            RunFolder.Make("CUSTOM=BELVERA", "WORKFLOW=1");
            Assert.Equal(CConfig.Custom.Belvera, CConfig.Customized);
            Assert.True(CConfig.WorkFlow);
        }

        [Fact]
        public void Company_WithContactsActionAndCustomData_IsReadBack()
        {
            RunFolder.Make("WORKFLOW=1");
            LibSQL_YODA gp = RunFolder.NewBase();
            gp.Open(null);
            var c = new CCompany();
            c.Init();
            // The accents and the apostrophe make the lookup by name below check that such text is
            // stored and matched intact.
            c.Nom = "Société L'Étoile";
            c.ville = "Chambéry";
            c.prochainRV = new DateTime(2025, 1, 2, 9, 30, 0);
            Assert.Equal(0, gp.CreateCompany(c));
            // No other company is created in this test, so the highest id is taken as the one just
            // created.
            int id = gp.GetMaxID("t_societes");
            CCompany back = gp.GetCompanyByName("Société L'Étoile");
            Assert.Equal(id, back.id);
            Assert.Equal("Chambéry", back.ville);
            Assert.Equal(c.prochainRV, back.prochainRV);
            foreach (string nom in new[] { "Martin", "Durand" })
            {
                var k = new CContact();
                k.Init();
                k.nom = nom;
                k.id_societe = id;
                Assert.Equal(0, gp.CreateContact(k));
            }
            // Martin is inserted first, so the first contact is expected to be his.
            Assert.Equal("Martin", gp.GetFirstContact(id).nom);
            Assert.Equal(2, gp.GetCount("t_contacts"));
            Assert.Equal(0, gp.InsertAction(new CAction { id_societe = id, texte = "Rendez-vous" }));
            Assert.Equal("Rendez-vous", gp.GetAction(id).texte);
            Assert.Equal(0, gp.InsertCustom(new CCustom { id = id, champ2 = "2024" }));
            CCustom custom = gp.GetCustom(id);
            custom.champ15 = "01/02/2003";
            // Updating champ15 must leave champ2 as it was inserted, and the two reads below check
            // both.
            Assert.Equal(0, gp.UpdateCustom(custom));
            Assert.Equal("2024", gp.GetCustom(id).champ2);
            Assert.Equal("01/02/2003", gp.GetCustom(id).champ15);
            // This test creates only one company, so no row is expected at the next id and the
            // read gives null.
            Assert.Null(gp.GetCompany(id + 1));
            gp.Close();
        }
    }
}
