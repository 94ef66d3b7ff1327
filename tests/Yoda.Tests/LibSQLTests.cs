/*
 * Runs one set of checks on LibSQL against two back ends: a test.mdb in a fresh run folder,
 * reached through a Jet OLE DB connection string, and a MariaDB server reached through the MariaDB
 * constant. Fill rebuilds t_test with two rows. CheckRules reads them back through NonQuery, both
 * ExecuteReader overloads, GetValue and GetCount. The last test checks that Open and Close calls
 * nest. The assertions expect 0 on success and a positive code on failure.
 */
using System;
using System.Collections.Generic;
using SoltiSQL;
using Xunit;

namespace Yoda.Tests
{
    /// <summary>LibSQL over the Jet replacement (SQLite) and over MariaDB.</summary>
    public class LibSQLTests
    {
        public const string MariaDB = "Database=yoda_test;Data Source=127.0.0.1;User Id=yoda;Password=yoda;Port=3306";

        /// <summary>
        /// Making a fresh run folder first means test.mdb is created inside that test's own folder.
        /// No Open is called here.
        /// </summary>
        static LibSQL Jet()
        {
            RunFolder.Make();
            var db = new LibSQL();
            db.SetConnexionString("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=test.mdb");
            return db;
        }

        static void Fill(LibSQL db)
        {
            // The result of the DROP is not checked, because in a fresh folder the table may not
            // exist yet.
            db.NonQuery("DROP TABLE t_test");
            Assert.Equal(0, db.NonQuery("CREATE TABLE t_test (id COUNTER, nom TEXT(64), jour DATETIME, montant DOUBLE)"));
            // The #…# literals are Jet date syntax. CheckRules relies on row A falling before
            // 2024-03-31 and row B after it.
            Assert.Equal(0, db.NonQuery("INSERT INTO t_test (nom, jour, montant) VALUES ('A', #2024-03-05#, 1.5)"));
            Assert.Equal(0, db.NonQuery("INSERT INTO t_test (nom, jour, montant) VALUES ('B', #2024-04-05#, 2)"));
        }

        static void CheckRules(LibSQL db)
        {
            Fill(db);
            // bad SQL: an error code and its message
            Assert.True(db.NonQuery("INSERT INTO t_nothing VALUES (1)") > 0);
            Assert.False(string.IsNullOrEmpty(db.ErrorMsg));
            // column 0 of each row, the slots after the last row stay null
            object[] output = new object[10];
            // This overload puts column 0 of each row into output, up to 5 rows. With two rows,
            // slots 0 and 1 get ids and slot 2 stays null.
            Assert.Equal(0, db.ExecuteReader("SELECT id FROM t_test ORDER BY id", output, 5));
            Assert.IsType<int>(output[0]);
            Assert.IsType<int>(output[1]);
            Assert.Null(output[2]);
            // a Jet #date# query, ids and COUNT(*) as Int32, dates as DateTime
            List<object> rows = db.ExecuteReader("SELECT id, nom, jour, montant FROM t_test WHERE jour > #2024-03-31# ORDER BY id");
            Assert.Equal(4, rows.Count);
            Assert.IsType<int>(rows[0]);
            Assert.Equal("B", rows[1]);
            Assert.Equal(new DateTime(2024, 4, 5), rows[2]);
            Assert.Equal(2.0, Convert.ToDouble(rows[3]));
            // The result is cast straight to int, so COUNT(*) must come back as Int32 on both back
            // ends.
            Assert.Equal(2, (int)db.GetValue("SELECT COUNT(*) FROM t_test", true));
            Assert.Equal(2, db.GetCount("t_test"));
            // A query with no matching rows gives an empty list, not null.
            Assert.Equal(0, db.ExecuteReader("SELECT id FROM t_test WHERE nom = 'Z'").Count);
        }

        [Fact]
        public void Jet_ErrorsReaderDatesAndTypes() { CheckRules(Jet()); }

        [Fact]
        public void MariaDB_ErrorsReaderDatesAndTypes()
        {
            var db = new LibSQL();
            db.SetConnexionString(MariaDB);
            // Here an explicit Open spans the whole of CheckRules and is ended by the Close below.
            Assert.Equal(0, db.Open(null));
            CheckRules(db);
            db.Close();
        }

        [Fact]
        public void Jet_LoadTable1_FillsAndOpenCloseNest()
        {
            LibSQL db = Jet();
            Fill(db);
            // Two Opens and then one Close must leave the base usable. Three Closes follow in all,
            // one more than the Opens, and the LoadTable1 after them must still return an error
            // code.
            Assert.Equal(0, db.Open(null));
            Assert.Equal(0, db.Open(null));
            db.Close();
            var table = new System.Data.DataTable();
            Assert.Equal(0, db.LoadTable1("SELECT * FROM t_test", table));
            Assert.Equal(2, table.Rows.Count);
            db.Close();
            db.Close();
            // A query on a missing table gives a positive error code rather than throwing.
            Assert.True(db.LoadTable1("SELECT * FROM t_nothing", table) > 0);
        }
    }
}
