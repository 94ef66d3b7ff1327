/*
 * Reads and writes the YODA base's tables (companies, contacts, actions journal, custom fields,
 * sales, documents, to-do texts, code zones and bank lines) through SQL with "?" parameters, and
 * creates the tables the current settings need. Each reader builds a SELECT from a column list,
 * takes rows from ReadRows, treats a null result as a failed read, and converts cells with Str,
 * Int, Dbl and Date by position. Each writer builds its values in the same order as its column
 * list, so the "?" marks from Marks line up with them. The connection is resolved once, in the
 * constructor, from a static connection shared by every object, then the configuration, then the
 * local default. The CConfig settings (Groupe, Customized, WorkFlow, Cash) decide both which
 * tables and columns are created and which columns are read, so they must agree with the base's
 * actual layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ELMERIA;
using SoltiSQL;

namespace YodaLib
{
    /// <summary>
    /// The YODA base: companies (t_societes), contacts, actions journal, custom fields, sales,
    /// documents, to-do list, code zones and bank lines, and the creation of its tables.
    /// A new object is already pointed at the YODA base ([DIVERS] Connection of yoda.ini, or the
    /// local YODA.mdb). A method opens the base for its work and closes it again, unless the caller
    /// has opened it (it then stays open).
    /// Return convention: 0 = done, above 0 = error (ErrorMsg); getters give null when missing.
    /// </summary>
    public class LibSQL_YODA : LibSQL
    {
        /// <summary>
        /// Jet OLE DB connection to YODA.mdb, a relative path resolved from the working directory;
        /// it is used only when neither SetYodaConnection nor the configuration gives another
        /// connection.
        /// </summary>
        public const string YODA_CONNECTION = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=YODA.mdb";

        // Connection given to SetYodaConnection, shared by every later object.
        static string s_YodaConnection = null;
        // Set by SetCustomized; unset, t_custom is made for a customer variant or the workflow.
        bool? m_Customized = null;

        // t_societes: id, [groupe], nom ... documents, opened, Latitude, Longitude.
        static readonly string[] COMPANY = { "nom", "website", "activite", "ca", "effectif", "status", "dernierRV", "prochainRV", "adresse", "cp", "ville", "pays", "documents" };
        /// <summary>
        /// ReadContacts reads these columns by index after id (r[1] to r[8]), and ContactValues
        /// gives its values in this same order. CreateContact and InsertContact count them as
        /// Marks(8) and Marks(9), so a column added here must be added in all those places.
        /// </summary>
        const string CONTACT = "nom, prenom, poste, mail, tel1, tel2, listes, id_societe";
        /// <summary>
        /// GetVente reads these columns by position r[1] to r[8], with id at r[0], so this order
        /// and its index list must change together.
        /// </summary>
        const string VENTE = "id_societe, type, jour, montant, reel, quantite, commentaire, facture";
        /// <summary>
        /// ReadBank, InsertBank and UpdateSaleBank all follow this order. The six columns explain
        /// Marks(6), and the six values passed before the id in UpdateSaleBank.
        /// </summary>
        const string BANK = "jour, vente, societe, montant, upflow, payzen";
        /// <summary>The columns of t_bank and t_expenses, as they are made.</summary>
        const string BANK_TABLE = "ID COUNTER, jour DATETIME, vente TEXT(255), societe TEXT(200), montant DOUBLE, upflow TEXT(8), payzen TEXT(8)";

        /// <summary>
        /// The connection is fixed here, once, so an object made before a later SetYodaConnection
        /// call keeps its old connection until it calls SetYodaConnection itself.
        /// </summary>
        public LibSQL_YODA()
        {
            SetConnexionString(YodaConnection());
        }

        /// <summary>
        /// The order of precedence is the connection given to SetYodaConnection, then [DIVERS]
        /// Connection, then YODA_CONNECTION.
        /// </summary>
        static string YodaConnection()
        {
            return s_YodaConnection ?? CConfig.GetValue("DIVERS", "Connection", YODA_CONNECTION);
        }

        /// <summary>Points this object at the YODA base; conn = null: the configured one.</summary>
        public int SetYodaConnection(string conn)
        {
            // A null argument leaves the stored connection alone, so the call just points this
            // object back at whatever is in force. A non-null argument goes into the static field
            // and is used by every object built afterwards.
            if (conn != null) s_YodaConnection = conn;
            return SetConnexionString(YodaConnection());
        }

        /// <summary>Whether the customer table t_custom belongs to the base (CreateTables).</summary>
        public void SetCustomized(bool customized)
        {
            // Once set, this value replaces the configuration test in CreateTables (Customized not
            // NONE, or WorkFlow) that decides on t_custom.
            m_Customized = customized;
        }

        // ---------------------------------------------------------------- tables

        /// <summary>
        /// Creates the tables that the settings in force need and the base lacks (all of them in an
        /// empty base; the program calls it at each start). The five main tables count in the result.
        /// </summary>
        public int CreateTables()
        {
            // The groupe column exists only if CConfig.Groupe was on when the table was made.
            // CompanyColumns and ReadCompany test Groupe at run time, so the setting must match
            // the table. The columns opened, Latitude and Longitude are outside COMPANY and are
            // written only by CreateCompany and UpdateCompanyLatLong.
            int err = CreateMissing("t_societes", "id COUNTER, " + (CConfig.Groupe ? "groupe TEXT(32), " : "")
                + "nom TEXT(64), website TEXT(64), activite TEXT(128), ca TEXT(32), effectif TEXT(32), status TEXT(16), "
                + "dernierRV DATETIME, prochainRV DATETIME, adresse TEXT(128), cp TEXT(8), ville TEXT(64), pays TEXT(64), "
                + "documents TEXT(255), opened TEXT(1), Latitude DOUBLE, Longitude DOUBLE");
            err += CreateMissing("t_contacts", "id COUNTER, nom TEXT(64), prenom TEXT(64), poste TEXT(48), mail TEXT(64), "
                + "tel1 TEXT(24), tel2 TEXT(24), listes TEXT(24), id_societe LONG");
            // t_actions and t_documents go through their public creators, so the same column
            // definition applies whether they are made here or called on their own.
            err += Has("t_actions") ? 0 : CreateTableAction();
            err += CreateMissing("t_ventes", "id COUNTER, id_societe LONG, type TEXT(64), jour DATETIME, montant DOUBLE, "
                + "reel DOUBLE, quantite LONG, commentaire TEXT(255), facture TEXT(128)");
            err += Has("t_documents") ? 0 : CreateTableDocuments();

            // A SetCustomized value wins over the configuration. For example, SetCustomized(false)
            // leaves t_custom uncreated even with WorkFlow on.
            if ((m_Customized ?? (CConfig.Customized != CConfig.Custom.NONE || CConfig.WorkFlow)) && !Has("t_custom")) CreateTableCustom();
            // From here on the results are not added to err, so these tables never change the
            // return value.
            if (!Has("t_todo")) CreateTableToDo();
            CreateMissing("t_bank", BANK_TABLE);
            CreateMissing("t_expenses", BANK_TABLE);
            if (CConfig.Cash)
                CreateMissing("t_cash", "id COUNTER, id_societe LONG, jour DATETIME, produit TEXT(128), quantite LONG, montant DOUBLE");
            CConfig.Custom custom = CConfig.Customized;
            // Code zones are made only for the MOIS and BELVERA variants; GetCodeZone and
            // InsertCodeZone depend on this table.
            if ((custom == CConfig.Custom.MOIS || custom == CConfig.Custom.BELVERA) && !Has("t_codezone")) CreateTableCodeZone();
            if (custom == CConfig.Custom.BELVERA || custom == CConfig.Custom.PRIRORIO
                || custom == CConfig.Custom.BraveLix || custom == CConfig.Custom.BraveLix2)
            {
                CreateMissing("t_produits", "id COUNTER, id_societe LONG, produit TEXT(128)");
                CreateMissing("t_utilises", "id COUNTER, id_societe LONG, utilise TEXT(128)");
                CreateMissing("t_achats", "id COUNTER, id_societe LONG, achat TEXT(128)");
            }
            // err is the sum of the five results added above, so it is 0 only when each of those
            // five is 0.
            return err;
        }

        /// <summary>Whether the base has the table.</summary>
        bool Has(string table)
        {
            // Any count of 0 or more, including an empty table, counts as present; only a negative
            // count means the table is missing.
            return GetCount(table) >= 0;
        }

        int CreateMissing(string table, string columns)
        {
            // An existing table is left as it is, even if its columns differ from the ones given.
            return Has(table) ? 0 : CreateTable(table, columns);
        }

        public int CreateTableAction()
        {
            return CreateTable("t_actions", "id COUNTER, id_societe LONG, texte MEMO");
        }

        public int CreateTableDocuments()
        {
            return CreateTable("t_documents", "id COUNTER, nom TEXT(255), jour DATETIME, description TEXT(255)");
        }

        public int CreateTableCustom()
        {
            // id is LONG, not COUNTER: a custom row takes the id given by InsertCustom rather than
            // one made by the base.
            string cols = "id LONG";
            // With FIELDS = 3 this gives "id LONG, champ0 TEXT(255), champ1 TEXT(255), champ2
            // TEXT(255)", the same names that ChampFields and ChampColumns use.
            for (int i = 0; i < CCustom.FIELDS; i++) cols += ", champ" + i + " TEXT(255)";
            return CreateTable("t_custom", cols);
        }

        public int CreateTableToDo()
        {
            // id is a plain LONG, so the caller picks the text number n, and UpdateToDo decides
            // between inserting and updating.
            return CreateTable("t_todo", "id LONG, texte MEMO");
        }

        public int CreateTableCodeZone()
        {
            return CreateTable("t_codezone", "id COUNTER, pays LONG, cp LONG");
        }

        /// <summary>Empties the bank credits: t_bank is dropped and made again.</summary>
        public int CreateBankCredit()
        {
            // The result of DropTable is not checked, so a missing t_bank is simply made. Every
            // earlier row is lost.
            DropTable("t_bank");
            return CreateTable("t_bank", BANK_TABLE);
        }

        /// <summary>Empties the bank expenses: t_expenses is dropped and made again.</summary>
        public int CreateBankExpenses()
        {
            DropTable("t_expenses");
            return CreateTable("t_expenses", BANK_TABLE);
        }

        /// <summary>CREATE TABLE in Jet types; on a server the types become MySQL's.</summary>
        int CreateTable(string table, string columns)
        {
            // Columns are written in Jet types. For example "id COUNTER, nom TEXT(64)" becomes "id
            // INT NOT NULL AUTO_INCREMENT PRIMARY KEY, nom VARCHAR(64)" on a server.
            string sql = "CREATE TABLE " + table + " (" + columns + ")";
            if (IsSQL)
            {
                // The \b anchors limit each replacement to a whole type word, so names that
                // contain it, such as LONGTEXT made from MEMO, are left alone.
                sql = Regex.Replace(sql, @"\bCOUNTER\b", "INT NOT NULL AUTO_INCREMENT PRIMARY KEY");
                sql = Regex.Replace(sql, @"\bLONG\b", "INT");
                sql = Regex.Replace(sql, @"\bMEMO\b", "LONGTEXT");
                sql = Regex.Replace(sql, @"\bTEXT\((\d+)\)", "VARCHAR($1)");
            }
            return NonQuery(sql);
        }

        // ---------------------------------------------------------------- companies

        static string CompanyColumns()
        {
            // When Groupe is on, groupe comes first, matching the order of CompanyValues and the
            // index walk in ReadCompany.
            return (CConfig.Groupe ? "groupe, " : "") + string.Join(", ", COMPANY);
        }

        static List<object> CompanyValues(CCompany c)
        {
            List<object> values = new List<object>();
            // Null strings go in as "", so no text column gets a NULL from this code. The two
            // dates are passed as they are.
            if (CConfig.Groupe) values.Add(c.Groupe ?? "");
            values.AddRange(new object[] { c.Nom ?? "", c.Website ?? "", c.activite ?? "", c.ca ?? "", c.effectif ?? "",
                c.status ?? "", c.dernierRV, c.prochainRV, c.adresse ?? "", c.cp ?? "", c.ville ?? "", c.pays ?? "", c.documents ?? "" });
            return values;
        }

        CCompany ReadCompany(string where, params object[] values)
        {
            // ORDER BY id makes the lowest id win when the WHERE clause matches several rows, as
            // GetCompanyByName can.
            List<object[]> rows = ReadRows("SELECT id, " + CompanyColumns() + " FROM t_societes WHERE " + where + " ORDER BY id", values);
            if (rows == null || rows.Count == 0) return null;
            object[] r = rows[0];
            // The running index moves by one when Groupe is on: Nom is r[2] then, and r[1] without
            // it.
            int i = 0;
            CCompany c = new CCompany();
            c.id = Int(r[i++]);
            if (CConfig.Groupe) c.Groupe = Str(r[i++]);
            c.Nom = Str(r[i++]); c.Website = Str(r[i++]); c.activite = Str(r[i++]); c.ca = Str(r[i++]);
            c.effectif = Str(r[i++]); c.status = Str(r[i++]); c.dernierRV = Date(r[i++]); c.prochainRV = Date(r[i++]);
            c.adresse = Str(r[i++]); c.cp = Str(r[i++]); c.ville = Str(r[i++]); c.pays = Str(r[i++]);
            c.documents = Str(r[i++]);
            return c;
        }

        public CCompany GetCompany(int id)
        {
            return ReadCompany("id = ?", id);
        }

        /// <summary>The company of exactly that name (the first one when several), or null.</summary>
        public CCompany GetCompanyByName(string name)
        {
            // A null name is searched as "", which matches only companies stored with an empty
            // name.
            return ReadCompany("nom = ?", name ?? "");
        }

        /// <summary>Adds the company (closed: opened = '0'); its id is the base's, not set back in c.</summary>
        public int CreateCompany(CCompany c)
        {
            List<object> values = CompanyValues(c);
            // There are 13 marks, or 14 with groupe; opened is the literal '0' and not a
            // parameter.
            return NonQueryParams("INSERT INTO t_societes (" + CompanyColumns() + ", opened) VALUES ("
                + Marks(values.Count) + ", '0')", values.ToArray());
        }

        /// <summary>Writes the company's fields over row c.id (opened and coordinates untouched).</summary>
        public int UpdateCompany(CCompany c)
        {
            List<object> values = CompanyValues(c);
            values.Add(c.id);
            // Replace turns "groupe, nom, website" into "groupe = ?, nom = ?, website" and the
            // appended " = ?" completes the last column. c.id is added last because it fills the
            // WHERE mark.
            return NonQueryParams("UPDATE t_societes SET " + CompanyColumns().Replace(",", " = ?,") + " = ? WHERE id = ?", values.ToArray());
        }

        public int SetStatus(int id, string status)
        {
            // A null status is written as "".
            return NonQueryParams("UPDATE t_societes SET status = ? WHERE id = ?", status ?? "", id);
        }

        public int UpdateCompanyLatLong(int id, double latitude, double longitude)
        {
            // Only the coordinates change; GetCompanyCoordinates reads them back.
            return NonQueryParams("UPDATE t_societes SET Latitude = ?, Longitude = ? WHERE id = ?", latitude, longitude, id);
        }

        /// <summary>Latitude (X) and longitude (Y) of the company; 0 where none.</summary>
        public PointF GetCompanyCoordinates(int id)
        {
            List<object[]> rows = ReadRows("SELECT Latitude, Longitude FROM t_societes WHERE id = ?", id);
            // A missing company gives (0, 0), which cannot be told apart from stored zero
            // coordinates.
            if (rows == null || rows.Count == 0) return new PointF(0, 0);
            // The conversion to float keeps about seven significant digits of each stored double.
            return new PointF((float)Dbl(rows[0][0]), (float)Dbl(rows[0][1]));
        }

        // ---------------------------------------------------------------- contacts

        List<CContact> ReadContacts(string where, params object[] values)
        {
            // The null from a failed read is passed on: GetContact and GetFirstContact turn it
            // into null, GetAllContacts into an empty list.
            List<object[]> rows = ReadRows("SELECT id, " + CONTACT + " FROM t_contacts WHERE " + where + " ORDER BY id", values);
            if (rows == null) return null;
            List<CContact> contacts = new List<CContact>();
            foreach (object[] r in rows)
            {
                CContact c = new CContact();
                c.id = Int(r[0]); c.nom = Str(r[1]); c.prenom = Str(r[2]); c.poste = Str(r[3]); c.mail = Str(r[4]);
                c.tel1 = Str(r[5]); c.tel2 = Str(r[6]); c.listes = Str(r[7]); c.id_societe = Int(r[8]);
                contacts.Add(c);
            }
            return contacts;
        }

        static object[] ContactValues(CContact c)
        {
            // The values follow CONTACT's order, with id_societe last, and never include the
            // contact's own id.
            return new object[] { c.nom ?? "", c.prenom ?? "", c.poste ?? "", c.mail ?? "", c.tel1 ?? "", c.tel2 ?? "", c.listes ?? "", c.id_societe };
        }

        public CContact GetContact(int id)
        {
            List<CContact> contacts = ReadContacts("id = ?", id);
            // The id is read as a WHERE value, so no row gives null rather than an error.
            return (contacts == null || contacts.Count == 0) ? null : contacts[0];
        }

        /// <summary>The company's contact of lowest id, or null.</summary>
        public CContact GetFirstContact(int idSociete)
        {
            List<CContact> contacts = ReadContacts("id_societe = ?", idSociete);
            // ReadContacts sorts by id, so contacts[0] is the one added first when ids come from
            // the base.
            return (contacts == null || contacts.Count == 0) ? null : contacts[0];
        }

        /// <summary>All contacts of a company (an empty list when none or on error).</summary>
        public List<CContact> GetAllContacts(int idSociete)
        {
            return ReadContacts("id_societe = ?", idSociete) ?? new List<CContact>();
        }

        /// <summary>Adds the contact under a new id given by the base.</summary>
        public int CreateContact(CContact c)
        {
            // Eight marks, one for each column of CONTACT; the base gives the id.
            return NonQueryParams("INSERT INTO t_contacts (" + CONTACT + ") VALUES (" + Marks(8) + ")", ContactValues(c));
        }

        /// <summary>Adds the contact under its own id c.id.</summary>
        public int InsertContact(CContact c)
        {
            // The id goes first, ahead of the eight contact values, to match "id, " before CONTACT
            // in the column list.
            List<object> values = new List<object> { c.id };
            values.AddRange(ContactValues(c));
            return NonQueryParams("INSERT INTO t_contacts (id, " + CONTACT + ") VALUES (" + Marks(9) + ")", values.ToArray());
        }

        public int UpdateContact(CContact c)
        {
            // The collection initializer adds c.id after the eight values, where it fills the
            // WHERE mark.
            List<object> values = new List<object>(ContactValues(c)) { c.id };
            return NonQueryParams("UPDATE t_contacts SET " + CONTACT.Replace(",", " = ?,") + " = ? WHERE id = ?", values.ToArray());
        }

        // ---------------------------------------------------------------- actions journal

        /// <summary>The actions journal of a company, or null.</summary>
        public CAction GetAction(int idSociete)
        {
            // Only the first row, the lowest id, is returned: one journal per company is expected.
            List<object[]> rows = ReadRows("SELECT id, id_societe, texte FROM t_actions WHERE id_societe = ? ORDER BY id", idSociete);
            if (rows == null || rows.Count == 0) return null;
            return new CAction { id = Int(rows[0][0]), id_societe = Int(rows[0][1]), texte = Str(rows[0][2]) };
        }

        public int InsertAction(CAction a)
        {
            // The base gives the id; a.id is not used.
            return NonQueryParams("INSERT INTO t_actions (id_societe, texte) VALUES (?, ?)", a.id_societe, a.texte ?? "");
        }

        /// <summary>Writes the journal text of company a.id_societe.</summary>
        public int UpdateAction(CAction a)
        {
            // The row is found by id_societe and not by a.id, so every journal row of that company
            // gets this text.
            return NonQueryParams("UPDATE t_actions SET texte = ? WHERE id_societe = ?", a.texte ?? "", a.id_societe);
        }

        // ---------------------------------------------------------------- custom fields

        static readonly FieldInfo[] CHAMPS = ChampFields();

        /// <summary>
        /// CCustom must have a public instance field for each name champ0 to champ(FIELDS-1);
        /// Type.GetField returns null for a missing one, and that null ends up in the array.
        /// </summary>
        static FieldInfo[] ChampFields()
        {
            FieldInfo[] fields = new FieldInfo[CCustom.FIELDS];
            for (int i = 0; i < fields.Length; i++) fields[i] = typeof(CCustom).GetField("champ" + i);
            return fields;
        }

        static string ChampColumns()
        {
            // With FIELDS = 3 this gives "champ0, champ1, champ2", the order CHAMPS uses for
            // reading and writing.
            string cols = "champ0";
            for (int i = 1; i < CCustom.FIELDS; i++) cols += ", champ" + i;
            return cols;
        }

        /// <summary>The custom fields of company id, or null.</summary>
        public CCustom GetCustom(int id)
        {
            // Column 0 is id, so field i is read from rows[0][i + 1].
            List<object[]> rows = ReadRows("SELECT id, " + ChampColumns() + " FROM t_custom WHERE id = ?", id);
            if (rows == null || rows.Count == 0) return null;
            CCustom c = new CCustom { id = Int(rows[0][0]) };
            for (int i = 0; i < CHAMPS.Length; i++) CHAMPS[i].SetValue(c, Str(rows[0][i + 1]));
            return c;
        }

        public int InsertCustom(CCustom c)
        {
            List<object> values = new List<object> { c.id };
            // Each champ field is cast to string, and a null field is written as "".
            foreach (FieldInfo f in CHAMPS) values.Add((string)f.GetValue(c) ?? "");
            return NonQueryParams("INSERT INTO t_custom (id, " + ChampColumns() + ") VALUES (" + Marks(values.Count) + ")", values.ToArray());
        }

        public int UpdateCustom(CCustom c)
        {
            List<object> values = new List<object>();
            foreach (FieldInfo f in CHAMPS) values.Add((string)f.GetValue(c) ?? "");
            values.Add(c.id);
            // Same Replace pattern as UpdateCompany: "champ0 = ?, champ1 = ?" and so on, with the
            // id last for the WHERE mark.
            return NonQueryParams("UPDATE t_custom SET " + ChampColumns().Replace(",", " = ?,") + " = ? WHERE id = ?", values.ToArray());
        }

        // ---------------------------------------------------------------- sales (t_ventes)

        public CVente GetVente(int id)
        {
            // Positions follow "id, " + VENTE; a NULL jour becomes DateTime.Now through Date.
            List<object[]> rows = ReadRows("SELECT id, " + VENTE + " FROM t_ventes WHERE id = ?", id);
            if (rows == null || rows.Count == 0) return null;
            object[] r = rows[0];
            return new CVente { id = Int(r[0]), societe = Int(r[1]), type = Str(r[2]), date = Date(r[3]), montant = Dbl(r[4]),
                reel = Dbl(r[5]), quantite = Int(r[6]), commentaire = Str(r[7]), facture = Str(r[8]) };
        }

        public int UpdateVenteComment(int id, string commentaire)
        {
            return NonQueryParams("UPDATE t_ventes SET commentaire = ? WHERE id = ?", commentaire ?? "", id);
        }

        /// <summary>Marks the sale paid (reel = montant); 1 when there is no such sale.</summary>
        public int CloseVente(int id)
        {
            // The sale is read first so a missing id returns 1 with a message; the UPDATE alone
            // would just change no row.
            if (GetVente(id) == null)
            {
                ErrorMsg = "Vente " + id + " introuvable";
                return 1;
            }
            // reel is copied from montant inside the SQL, so the amount comes from the row itself
            // and not from the sale read above.
            return NonQueryParams("UPDATE t_ventes SET reel = montant WHERE id = ?", id);
        }

        // ---------------------------------------------------------------- documents

        public int InsertDocument(CDocument d)
        {
            // The base gives the id; d.m_ID is not updated, so a caller that needs it must read it
            // back.
            return NonQueryParams("INSERT INTO t_documents (nom, jour, description) VALUES (?, ?, ?)", d.m_FileName ?? "", d.m_Date, d.m_Description ?? "");
        }

        public CDocument GetDocument(int id)
        {
            List<object[]> rows = ReadRows("SELECT id, nom, jour, description FROM t_documents WHERE id = ?", id);
            if (rows == null || rows.Count == 0) return null;
            // The constructor takes the name and description; the id and date are set afterwards
            // from columns 0 and 2.
            return new CDocument(Str(rows[0][1]), Str(rows[0][3])) { m_ID = Int(rows[0][0]), m_Date = Date(rows[0][2]) };
        }

        public int UpdateDocument(CDocument d)
        {
            // The date is not part of the update; only the name and description change.
            return NonQueryParams("UPDATE t_documents SET nom = ?, description = ? WHERE id = ?", d.m_FileName ?? "", d.m_Description ?? "", d.m_ID);
        }

        /// <summary>Removes the document's row; the file stays.</summary>
        public int DeleteDocument(int id)
        {
            // Only the row goes; the file named in nom stays on disk.
            return NonQueryParams("DELETE FROM t_documents WHERE id = ?", id);
        }

        // ---------------------------------------------------------------- to-do list (4 texts)

        public string GetToDo(int n)
        {
            // No row and a failed read both give null; a stored NULL text gives "".
            List<object[]> rows = ReadRows("SELECT texte FROM t_todo WHERE id = ?", n);
            return (rows == null || rows.Count == 0) ? null : Str(rows[0][0]);
        }

        public int InsertToDo(int n, string text)
        {
            // Fails if row n already exists only if the table enforces unique ids, which
            // CreateTableToDo does not declare; UpdateToDo checks first.
            return NonQueryParams("INSERT INTO t_todo (id, texte) VALUES (?, ?)", n, text ?? "");
        }

        /// <summary>Writes text n (added when the row is missing); above 0 when the table is missing.</summary>
        public int UpdateToDo(int n, string text)
        {
            // This is an upsert: null means the read failed, so it stops with 1 without trying an
            // insert.
            List<object[]> rows = ReadRows("SELECT id FROM t_todo WHERE id = ?", n);
            if (rows == null) return 1;
            if (rows.Count == 0) return InsertToDo(n, text);
            return NonQueryParams("UPDATE t_todo SET texte = ? WHERE id = ?", text ?? "", n);
        }

        // ---------------------------------------------------------------- code zones

        /// <summary>The zone (sector) of a postal code, 0 when none; verbose shows a failed read.</summary>
        public int GetCodeZone(string cp, bool verbose)
        {
            // The postal code is read as a number: " 75001 " gives 75001, "06000" gives 6000, the
            // same way InsertCodeZone stores an int. Text such as "B-1000" gives 0 without any
            // query.
            int postal;
            if (!int.TryParse((cp ?? "").Trim(), out postal)) return 0;
            // The pays column holds the zone number, as InsertCodeZone writes it there.
            List<object[]> rows = ReadRows("SELECT pays FROM t_codezone WHERE cp = ?", postal);
            if (rows == null)
            {
                // A message box appears only when verbose is set; otherwise a failed read looks
                // the same as no zone.
                if (verbose) MessageBox.Show(ErrorMsg);
                return 0;
            }
            // When one code has several rows, only the first returned one counts.
            return rows.Count == 0 ? 0 : Int(rows[0][0]);
        }

        public int InsertCodeZone(int zone, int cp)
        {
            // The zone goes into the pays column, which GetCodeZone reads back.
            return NonQueryParams("INSERT INTO t_codezone (pays, cp) VALUES (?, ?)", zone, cp);
        }

        // ---------------------------------------------------------------- bank (t_bank, t_expenses)

        CSale ReadBank(string table, string where, params object[] values)
        {
            // ORDER BY ID makes the first of several matching lines win.
            List<object[]> rows = ReadRows("SELECT ID, " + BANK + " FROM " + table + " WHERE " + where + " ORDER BY ID", values);
            if (rows == null || rows.Count == 0) return null;
            object[] r = rows[0];
            // A DateTime jour is written as "yyyy/MM/dd", the first format BankDate tries, so a
            // line read here can be passed back to UpdateSaleBank. montant is read as a double and
            // turned into a decimal.
            return new CSale { id = Int(r[0]), date = r[1] is DateTime ? ((DateTime)r[1]).ToString("yyyy/MM/dd") : Str(r[1]),
                vente = Str(r[2]), company = Str(r[3]), montant = (decimal)Dbl(r[4]), upflow = Str(r[5]), payzen = Str(r[6]) };
        }

        /// <summary>The line of that day and label; the date is "yyyy/MM/dd" or a date in the local format.</summary>
        CSale FindBank(string table, string date, string label)
        {
            // An unreadable date gives null, as if no line matched.
            DateTime day;
            if (!BankDate(date, out day)) return null;
            // The range [day, day + 1) matches any time on that day. The label is compared for
            // exact equality with the societe column.
            return ReadBank(table, "jour >= ? AND jour < ? AND societe = ?", day, day.AddDays(1), label ?? "");
        }

        int InsertBank(string table, CSale s)
        {
            DateTime day;
            // An unreadable date is stored as NULL and not as the current time; a null vente
            // becomes "0".
            object jour = BankDate(s.date, out day) ? (object)day : DBNull.Value;
            return NonQueryParams("INSERT INTO " + table + " (" + BANK + ") VALUES (" + Marks(6) + ")",
                jour, s.vente ?? "0", s.company ?? "", (double)s.montant, s.upflow ?? "", s.payzen ?? "");
        }

        static bool BankDate(string s, out DateTime day)
        {
            // The invariant formats come first, so "yyyy/M/d" also takes one-digit months and
            // days. Other text falls back to DateTime.TryParse, which uses the current culture's
            // format.
            if (DateTime.TryParseExact(s, new[] { "yyyy/MM/dd", "yyyy/M/d" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out day)
                || DateTime.TryParse(s, out day))
            {
                // The time is dropped so FindBank's range starts at midnight and stored days
                // compare equal.
                day = day.Date;
                return true;
            }
            return false;
        }

        public CSale GetSaleBank(string date, string label)
        {
            return FindBank("t_bank", date, label);
        }

        public CSale GetSaleBankByID(int id)
        {
            return ReadBank("t_bank", "ID = ?", id);
        }

        public int InsertSaleBank(CSale s)
        {
            return InsertBank("t_bank", s);
        }

        /// <summary>Writes every field of bank line s.id.</summary>
        public int UpdateSaleBank(CSale s)
        {
            DateTime day;
            // Same date rule as InsertBank: an unreadable s.date turns the stored day to NULL.
            object jour = BankDate(s.date, out day) ? (object)day : DBNull.Value;
            // The six BANK values come first and s.id last, for the WHERE mark.
            return NonQueryParams("UPDATE t_bank SET " + BANK.Replace(",", " = ?,") + " = ? WHERE ID = ?",
                jour, s.vente ?? "0", s.company ?? "", (double)s.montant, s.upflow ?? "", s.payzen ?? "", s.id);
        }

        public CSale GetExpenseBank(string date, string label)
        {
            return FindBank("t_expenses", date, label);
        }

        public int InsertExpenseBank(CSale s)
        {
            return InsertBank("t_expenses", s);
        }

        // ---------------------------------------------------------------- values

        static string Marks(int n)
        {
            // new string[n] holds only nulls, which Join writes as empty. For n = 3, Join gives ",
            // , ", Replace gives "?, ?, ", and the final "?" makes "?, ?, ?".
            return string.Join(", ", new string[n]).Replace(",", "?,") + "?";
        }

        static string Str(object o)
        {
            // NULL cells and DBNull both give "", so a reader never returns a null string.
            return (o == null || o is DBNull) ? "" : o.ToString();
        }

        static int Int(object o)
        {
            // NULL and DBNull give 0, so a missing id_societe reads as 0.
            return (o == null || o is DBNull) ? 0 : Convert.ToInt32(o);
        }

        static double Dbl(object o)
        {
            // NULL and DBNull give 0, the same as a stored zero amount.
            return (o == null || o is DBNull) ? 0 : Convert.ToDouble(o);
        }

        /// <summary>A date of the base; now when there is none (the date pickers need one).</summary>
        static DateTime Date(object o)
        {
            // A stored DateTime is used as it is; any other value is parsed as text in the current
            // culture, and unreadable text falls back to the current time.
            if (o is DateTime) return (DateTime)o;
            DateTime d;
            return DateTime.TryParse(Str(o), out d) ? d : DateTime.Now;
        }
    }
}
