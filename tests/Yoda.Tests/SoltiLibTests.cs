/*
 * Checks the general helpers one at a time. A CSession value saved to yoda.ini is read back by a
 * second instance, with section and key names matched whatever their case. Tools.DateSharpToSQL
 * output must work inside a Jet #date# literal. SoltiTel.Format groups French numbers, and
 * SoltiSmtp.CheckMail accepts or rejects addresses. Only the ini and date tests need a fresh run
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SoltiLib;
using SoltiSQL;
using Xunit;

namespace Yoda.Tests
{
    /// <summary>The general library: the ini file, Jet dates, telephone numbers and mail addresses.</summary>
    public class SoltiLibTests
    {
        [Fact]
        public void CSession_ValueSavedIsReadBackByTheNextOpen_WhateverTheCase()
        {
            RunFolder.Make();
            var s = new CSession();
            s.Open(@".\yoda.ini");
            s.Set("Divers", "Licence1", "1234");
            // Save returns 0 on success. Reading through a new object shows the value reached the
            // file and not only memory.
            Assert.Equal(0, s.Save());
            var s2 = new CSession();
            Assert.Equal(0, s2.Open(@".\yoda.ini"));
            Assert.Equal("1234", s2.GetValue("DIVERS", "LICENCE1"));
            // custom comes from the shipped ini copied into the run folder. The three-argument
            // GetValue returns its default when the key is missing.
            Assert.Equal("Standard", s2.GetValue("divers", "custom"));
            Assert.Equal("dft", s2.GetValue("DIVERS", "missing", "dft"));
        }

        [Fact]
        public void DateSharpToSQL_IsAcceptedInAJetDateLiteral()
        {
            RunFolder.Make();
            var db = new LibSQL();
            db.SetConnexionString("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=dates.mdb");
            Assert.Equal(0, db.NonQuery("CREATE TABLE t (id COUNTER, jour DATETIME)"));
            // The first date carries a time of 10:00. The < #2024-03-06# filter keeps only that
            // row, and it must come back with its time intact.
            Assert.Equal(0, db.NonQuery("INSERT INTO t (jour) VALUES (#" + Tools.DateSharpToSQL(new DateTime(2024, 3, 5, 10, 0, 0)) + "#)"));
            Assert.Equal(0, db.NonQuery("INSERT INTO t (jour) VALUES (#" + Tools.DateSharpToSQL(new DateTime(2024, 4, 5)) + "#)"));
            var rows = db.ExecuteReader("SELECT jour FROM t WHERE jour < #" + Tools.DateSharpToSQL(new DateTime(2024, 3, 6)) + "#");
            Assert.Equal(new List<object> { new DateTime(2024, 3, 5, 10, 0, 0) }, rows);
        }

        [Fact]
        public void Telephone_FrenchNumbersAreGrouped_TooLongIsRefused()
        {
            string tel = "0123456789";
            // Mode 1 groups the digits in pairs, and a result of 0 means the number was formatted.
            // Mode 0 leaves the text unchanged.
            Assert.Equal(0, SoltiTel.Format(ref tel, 1));
            Assert.Equal("01 23 45 67 89", tel);
            tel = "+33123456789";
            SoltiTel.Format(ref tel, 1);
            Assert.Equal("+33 1 23 45 67 89", tel);
            tel = "0123456789";
            SoltiTel.Format(ref tel, 0);
            Assert.Equal("0123456789", tel);
            // Text after the number cannot be formatted, and Format returns 1.
            tel = "01 23 45 67 89 poste 1234 bureau";
            Assert.Equal(1, SoltiTel.Format(ref tel, 1));
        }

        [Fact]
        public void CheckMail_GoodAndBadAddresses()
        {
            Assert.True(SoltiSmtp.CheckMail("jean.dupont@exemple.fr"));
            // Three addresses are rejected: one whose domain has no dot, one with a space before
            // the @, and the empty string.
            Assert.False(SoltiSmtp.CheckMail("jean.dupont@exemple"));
            Assert.False(SoltiSmtp.CheckMail("jean dupont@exemple.fr"));
            Assert.False(SoltiSmtp.CheckMail(""));
        }
    }
}
