using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Solti;
using SoltiLib;
using SoltiSQL;
using ELMERIA;
using YodaLib;

namespace YODA
{
    /// <summary>
    /// The CSV imports of the Tools window. Files are ';'-separated text, read as UTF-8 (UTF-7 when
    /// CConfig.ImportCSV_UTF7 is set), in the layouts that FormExportImport's help texts give.
    /// Return of the Input* methods: 0 = done or cancelled, otherwise an error code.
    /// </summary>
    public static class CImportCsv
    {
        public const string IGNORE = "(ignorée)";
        /// <summary>The fields a column can go to (F_Import offers them, the fixed formats use them).</summary>
        public static readonly string[] FIELDS = { IGNORE, "ID", "Société", "Site web", "Activité", "CA", "Effectif",
            "Statut", "Dernier RV", "Prochain RV", "Adresse", "Code postal", "Ville", "Pays", "Documents", "Action",
            "Nom", "Prénom", "Poste", "Mail", "Tel1", "Tel2", "Listes", "ID société" };

        // ID; Nom; Website; Activite; CA; Effectif; Status; Dernier RV; Prochain RV; Adresse; Code postal; Ville; Pays; Document, Action
        static readonly string[] FORMAT_COMPANIES = { "ID", "Société", "Site web", "Activité", "CA", "Effectif", "Statut",
            "Dernier RV", "Prochain RV", "Adresse", "Code postal", "Ville", "Pays", "Documents", "Action" };
        // ID; Nom; Prénom; Poste; Mail; Tel1; Tel2; Listes; ID_societe (the contact's own id is not kept)
        static readonly string[] FORMAT_CONTACTS = { IGNORE, "Nom", "Prénom", "Poste", "Mail", "Tel1", "Tel2", "Listes", "ID société" };
        // Société; Site Web; Activite; CA; Effectif; Status; Dernier RV; Prochain RV; Adresse; Code postal; Ville; Pays,
        // Documents; Nom; Prenom; Poste; Mail; Tel1; Tel2; Listes; Action
        static readonly string[] FORMAT_FULL = { "Société", "Site web", "Activité", "CA", "Effectif", "Statut",
            "Dernier RV", "Prochain RV", "Adresse", "Code postal", "Ville", "Pays", "Documents",
            "Nom", "Prénom", "Poste", "Mail", "Tel1", "Tel2", "Listes", "Action" };

        const int REJECTED = -1;
        const int SKIPPED = -2;

        static LibSQL_YODA m_GP = new LibSQL_YODA();
        // Company id in an imported file -> its id in the base, so that a contacts file imported
        // after its companies file points at the companies just created.
        static Dictionary<int, int> m_CompanyIds = new Dictionary<int, int>();
        static string m_LastName = null;
        static int m_LastId = 0;

        public static void SetYodaConnection(string Connection)
        {
            m_GP.SetYodaConnection(Connection);
        }

        /// <summary>Asks for a file: 0 = chosen (FileName set), 1 = cancelled, 2 = file missing.</summary>
        public static int SelectCsvFile(OpenFileDialog Dialog, ref string FileName)
        {
            Dialog.Filter = "Fichiers CSV (*.csv)|*.csv|Fichiers texte (*.txt)|*.txt|Tous fichiers (*.*)|*.*";
            Dialog.FileName = "";
            if (Dialog.ShowDialog() != DialogResult.OK) return 1;
            if (!File.Exists(Dialog.FileName)) return 2;
            FileName = Dialog.FileName;
            return 0;
        }

        public static string[] ReadLines(string FileName)
        {
            Encoding Enc = (CConfig.ImportCSV_UTF7 == 0) ? Encoding.UTF8 : Encoding.UTF7;
            return File.ReadAllLines(FileName, Enc);
        }

        /// <summary>Companies (true) or contacts (false) file.</summary>
        public static int InputCsv(OpenFileDialog Dialog, bool Companies)
        {
            return InputFormat(Dialog, Companies ? FORMAT_COMPANIES : FORMAT_CONTACTS);
        }

        /// <summary>One line per contact with its company; the lines of one company follow each other.</summary>
        public static int InputCsvFull(OpenFileDialog Dialog)
        {
            return InputFormat(Dialog, FORMAT_FULL);
        }

        /// <summary>Addresses Prenom.Nom@Societe.xxx: a contact, and its company named after the domain.</summary>
        public static int InputCsvMail(OpenFileDialog Dialog)
        {
            string[] Lines = SelectLines(Dialog);
            if (Lines == null) return 0;
            return Import(m_GP, Lines, false, ';', delegate (string[] Fields)
            {
                int Ret = REJECTED;
                foreach (string Field in Fields)
                    foreach (string Word in Field.Split(',', ' ', '\t'))
                    {
                        string Mail = Word.Trim('<', '>', '"', ' ');
                        int At = Mail.IndexOf('@');
                        if (At < 1) continue;
                        string[] Names = Mail.Substring(0, At).Split('.');
                        string[] Domain = Mail.Substring(At + 1).Split('.');
                        CCompany Company = new CCompany();
                        Company.Init();
                        Company.Nom = Domain.Length > 1 ? Domain[Domain.Length - 2] : Domain[0];
                        if (CConfig.UpperCase) Company.Nom = Company.Nom.ToUpper();
                        Company.Website = "www." + Mail.Substring(At + 1);
                        int ID = SaveCompany(m_GP, Company, true);
                        if (ID < 0) return 1;
                        CContact Contact = new CContact();
                        Contact.Init();
                        Contact.prenom = Names.Length > 1 ? Names[0] : "";
                        Contact.nom = Names.Length > 1 ? string.Join(" ", Names, 1, Names.Length - 1) : Names[0];
                        Contact.mail = Mail;
                        Contact.id_societe = ID;
                        if (m_GP.CreateContact(Contact) != 0) return 1;
                        Ret = 0;
                    }
                return Ret;
            });
        }

        /// <summary>SELTARIX file: Nom; champ0; champ1; ... written into the company's custom record (t_custom).</summary>
        public static int InputCustom(OpenFileDialog Dialog)
        {
            string[] Lines = SelectLines(Dialog);
            if (Lines == null) return 0;
            return Import(m_GP, Lines, false, ';', delegate (string[] Fields)
            {
                CCompany Company = m_GP.GetCompanyByName(Get(Fields, 0));
                if (Company == null) return REJECTED;
                CCustom Custom = m_GP.GetCustom(Company.id);
                if (Custom == null) return REJECTED;
                for (int i = 1; i < Fields.Length; i++)
                {
                    string Name = "champ" + (i - 1).ToString();
                    System.Reflection.FieldInfo F = typeof(CCustom).GetField(Name);
                    System.Reflection.PropertyInfo P = typeof(CCustom).GetProperty(Name);
                    if (F != null) F.SetValue(Custom, Convert.ChangeType(Fields[i], F.FieldType));
                    else if (P != null) P.SetValue(Custom, Convert.ChangeType(Fields[i], P.PropertyType), null);
                }
                return m_GP.UpdateCustom(Custom);
            });
        }

        /// <summary>"Special": a file of any layout, through the custom-format import window.</summary>
        public static int InputSpecialRobin(OpenFileDialog Dialog)
        {
            F_Import MyImport = new F_Import();
            MyImport.Set(m_GP);
            MyImport.ShowDialog();
            return 0;
        }

        /// <summary>Code zones: Zone; Code postal (table t_codezone).</summary>
        public static int InputBelvera(OpenFileDialog Dialog)
        {
            string[] Lines = SelectLines(Dialog);
            if (Lines == null) return 0;
            int Zone, CP;
            bool Header = Lines.Length > 0 && !int.TryParse(Get(SplitLine(Lines[0], ';'), 0), out Zone);
            return Import(m_GP, Lines, Header, ';', delegate (string[] Fields)
            {
                if (!int.TryParse(Get(Fields, 0), out Zone) || !int.TryParse(Get(Fields, 1), out CP)) return REJECTED;
                m_GP.InsertCodeZone(Zone, CP);
                return (m_GP.GetCodeZone(Get(Fields, 1), false) == Zone) ? 0 : REJECTED;
            });
        }

        /// <summary>Turnover per company: Nom; CA.</summary>
        public static int InputCA(OpenFileDialog Dialog)
        {
            string FileName = "";
            int err = SelectCsvFile(Dialog, ref FileName);
            if (err == 1) return 0;
            if (err != 0) return err;
            return LoadSpecial(FileName);
        }

        /// <summary>Cotisations: Raison sociale; montant into the company's CA. Lines holding RAISON are titles.</summary>
        public static int LoadSpecial(string FileName)
        {
            string[] Lines;
            try
            {
                Lines = ReadLines(FileName);
            }
            catch (Exception Exp)
            {
                Local.MsgBox("Erreur ", "Error ", Exp.Message);
                return 1;
            }
            return Import(m_GP, Lines, false, ';', delegate (string[] Fields)
            {
                if (string.Join(";", Fields).Contains("RAISON")) return SKIPPED;
                CCompany Company = m_GP.GetCompanyByName(Get(Fields, 0));
                if (Company == null || Fields.Length < 2) return REJECTED;
                Company.ca = Fields[1];
                return m_GP.UpdateCompany(Company);
            });
        }

        /// <summary>
        /// Imports lines whose columns go to the fields in Map (values of FIELDS). A line with a
        /// Société makes or finds that company; without one, its contact goes to the company "ID
        /// société" names. Used by the fixed formats and by F_Import.
        /// </summary>
        public static int ImportLines(LibSQL_YODA GP, string[] Lines, string[] Map, char Sep, bool Header)
        {
            m_LastName = null;
            return Import(GP, Lines, Header, Sep, delegate (string[] Fields) { return ImportLine(GP, Map, Fields); });
        }

        static int InputFormat(OpenFileDialog Dialog, string[] Map)
        {
            string[] Lines = SelectLines(Dialog);
            if (Lines == null) return 0;
            bool Header = Lines.Length > 0 && IsHeader(Map, SplitLine(Lines[0], ';'));
            return ImportLines(m_GP, Lines, Map, ';', Header);
        }

        static string[] SelectLines(OpenFileDialog Dialog)
        {
            string FileName = "";
            if (SelectCsvFile(Dialog, ref FileName) != 0) return null;
            try
            {
                return ReadLines(FileName);
            }
            catch (Exception Exp)
            {
                Local.MsgBox("Le fichier n'est pas accessible : ", "File cannot be accessed", Exp.Message);
                return null;
            }
        }

        /// <summary>A title line: a number column that holds no number, or the Société column holding its title.</summary>
        static bool IsHeader(string[] Map, string[] Fields)
        {
            int n;
            for (int i = 0; i < Map.Length; i++)
            {
                if ((Map[i] == "ID" || Map[i] == "ID société") && !int.TryParse(Get(Fields, i), out n)) return true;
                if (Map[i] == "Société" && (string.Compare(Get(Fields, i), "Société", true) == 0
                    || string.Compare(Get(Fields, i), "Societe", true) == 0)) return true;
            }
            return false;
        }

        /// <summary>
        /// Runs ImportLine on each non-empty line (the first skipped when Header) inside one
        /// Open/Close. ImportLine returns 0 = imported, REJECTED = line left out (reported),
        /// SKIPPED = title line, above 0 = base error, which stops the import.
        /// </summary>
        static int Import(LibSQL_YODA GP, string[] Lines, bool Header, char Sep, Func<string[], int> ImportLine)
        {
            int err = GP.Open();
            if (err != 0)
            {
                GP.Error();
                return err;
            }
            int Count = 0;
            List<string> Rejected = new List<string>();
            try
            {
                for (int i = Header ? 1 : 0; i < Lines.Length; i++)
                {
                    if (Lines[i].Trim().Length == 0) continue;
                    int Ret = ImportLine(SplitLine(Lines[i], Sep));
                    if (Ret == 0) Count++;
                    else if (Ret == REJECTED) Rejected.Add((i + 1).ToString());
                    else if (Ret != SKIPPED)
                    {
                        GP.Error();
                        Local.MsgBox("Erreur ligne ", "Error line ", (i + 1).ToString() + "\r\n" + Lines[i]);
                        err = 2;
                        break;
                    }
                }
            }
            catch (Exception Exp)
            {
                Local.MsgBox("Erreur ", "Error ", Exp.Message);
                err = 1;
            }
            GP.Close();
            string Fr = Count.ToString() + " lignes importées";
            string En = Count.ToString() + " lines imported";
            if (Rejected.Count > 0)
            {
                Fr += "\r\nLignes rejetées : " + string.Join(", ", Rejected.ToArray());
                En += "\r\nRejected lines: " + string.Join(", ", Rejected.ToArray());
            }
            Local.MsgBox(Fr, En);
            return err;
        }

        static int ImportLine(LibSQL_YODA GP, string[] Map, string[] Fields)
        {
            CCompany Company = null;
            CContact Contact = new CContact();
            Contact.Init();
            bool HasContact = false;
            int FileID = 0, ID = 0;
            string Action = "";
            for (int i = 0; i < Map.Length; i++)
            {
                string V = Get(Fields, i);
                switch (Map[i])
                {
                    case IGNORE: break;
                    case "ID": int.TryParse(V, out FileID); break;
                    case "ID société": int.TryParse(V, out ID); break;
                    case "Action": Action = V; break;
                    case "Nom": Contact.nom = V; HasContact |= V.Length > 0; break;
                    case "Prénom": Contact.prenom = V; HasContact |= V.Length > 0; break;
                    case "Poste": Contact.poste = V; break;
                    case "Mail": Contact.mail = V; HasContact |= V.Length > 0; break;
                    case "Tel1": Contact.tel1 = V; break;
                    case "Tel2": Contact.tel2 = V; break;
                    case "Listes": Contact.listes = V; break;
                    default:
                        if (Company == null)
                        {
                            Company = new CCompany();
                            Company.Init();
                        }
                        SetCompany(Company, Map[i], V);
                        break;
                }
            }
            if (Company != null)
            {
                if (!Tools.IsValidString(Company.Nom)) return REJECTED;
                if (Company.Nom == m_LastName) ID = m_LastId;
                else ID = SaveCompany(GP, Company, false);
                if (ID < 0) return 1;
                m_LastName = Company.Nom;
                m_LastId = ID;
                if (FileID != 0) m_CompanyIds[FileID] = ID;
            }
            else
            {
                if (m_CompanyIds.ContainsKey(ID)) ID = m_CompanyIds[ID];
                if (GP.GetCompany(ID) == null) return REJECTED;
            }
            if (HasContact)
            {
                Contact.id_societe = ID;
                if (GP.CreateContact(Contact) != 0) return 1;
            }
            return SaveAction(GP, ID, Action);
        }

        static void SetCompany(CCompany Company, string Field, string V)
        {
            switch (Field)
            {
                case "Société": Company.Nom = CConfig.UpperCase ? V.ToUpper() : V; break;
                case "Site web": Company.Website = V; break;
                case "Activité": Company.activite = V; break;
                case "CA": Company.ca = V; break;
                case "Effectif": Company.effectif = V; break;
                case "Statut": Company.status = V; break;
                case "Dernier RV": Company.dernierRV = ToDate(V, Company.dernierRV); break;
                case "Prochain RV": Company.prochainRV = ToDate(V, Company.prochainRV); break;
                case "Adresse": Company.adresse = V; break;
                case "Code postal": Company.cp = V; break;
                case "Ville": Company.ville = V; break;
                case "Pays": Company.pays = V; break;
                case "Documents": Company.documents = V; break;
            }
        }

        /// <summary>
        /// The company's id in the base. With CConfig.ImportSocietes = 0 (or Merge) a company of the
        /// same name is kept and used; otherwise the company is created. -1 = base error.
        /// </summary>
        static int SaveCompany(LibSQL_YODA GP, CCompany Company, bool Merge)
        {
            if (Merge || CConfig.ImportSocietes == 0)
            {
                CCompany Found = GP.GetCompanyByName(Company.Nom);
                if (Found != null) return Found.id;
            }
            if (GP.CreateCompany(Company) != 0) return -1;
            return GP.GetMaxID("t_societes");
        }

        /// <summary>Adds the text to the company's action journal (the CSV export writes § for line breaks and a leading ').</summary>
        static int SaveAction(LibSQL_YODA GP, int ID, string Texte)
        {
            Texte = Texte.Replace("§", "\r\n").TrimStart('\'');
            if (Texte.Length == 0) return 0;
            CAction Action = GP.GetAction(ID);
            if (Action != null)
            {
                Action.texte += "\r\n" + Texte;
                GP.UpdateAction(Action);
                return 0;
            }
            Action = new CAction();
            Action.id_societe = ID;
            Action.texte = Texte;
            return GP.InsertAction(Action);
        }

        static DateTime ToDate(string V, DateTime Default)
        {
            DateTime D;
            if (DateTime.TryParse(V, out D)) return D;
            if (DateTime.TryParse(V, CultureInfo.GetCultureInfo("fr-FR"), DateTimeStyles.None, out D)) return D;
            return Default;
        }

        static string[] SplitLine(string Line, char Sep)
        {
            string[] T = Line.Split(Sep);
            for (int i = 0; i < T.Length; i++) T[i] = T[i].Trim().Trim('"');
            return T;
        }

        static string Get(string[] Fields, int i)
        {
            return i < Fields.Length ? Fields[i] : "";
        }
    }
}
