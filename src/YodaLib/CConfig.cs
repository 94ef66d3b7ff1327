using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SoltiLib;

namespace YodaLib
{
    /// <summary>
    /// The program's settings, read from yoda.ini (current folder) by Open. Every setting is a
    /// static member; section and key names are not case-sensitive (the session reader's rule).
    /// </summary>
    public static class CConfig
    {
        /// <summary>Customer variants. Two spellings of one variant share one value.</summary>
        public enum Custom
        {
            NONE = 0, Standard = 0,
            SELTARIX = 1,
            BELVERA = 2, Belvera = 2,
            PRIRORIO = 3,
            SELTAREN, SYDEREN, HOP, MOIS, IXREFEN, SYDAVIA, SOLNODOR,
            FA_NPdC, FA_Thes, BraveLix, BraveLix2, Details,
            formatdefaut, enableCustomized
        }

        public const string VERSION = "9.0";

        /// <summary>The ini file itself; UC_Control reads labels straight from it.</summary>
        public static CSession m_Session = new CSession();

        public static bool DEBUG = false;
        public static Custom Customized = Custom.NONE;
        public static bool Groupe = false;
        public static bool Compta = false;
        public static bool Prospect = false;
        public static bool Cash = false;
        public static bool WorkFlow = false;
        public static bool UpperCase = false;
        public static int Ventes = 0;
        public static int Agenda = 0;
        public static int Todo1 = 0;
        public static int Todo2 = 7;
        public static int CheckConnection = 0;
        public static int Geocoding = 0;
        public static int PDF = 0;
        public static int Postal = 0;
        public static int TimeOutEdit = 10;
        public static int ImportCSV_UTF7 = 0;
        public static int ImportSocietes = 0;
        public static int TelephoneFormat = 0;
        public static string TelephoneCall = null;
        public static string ExternalDataBase = null;
        public static string ExcelViewer = "excel.exe";
        public static string DocumentsFolder = "";
        public static string GSM = "";
        public static string SpecialBtn2 = "", SpecialBtn3 = "", SpecialBtn4 = "";
        public static string SpecialBtn2Txt = "", SpecialBtn3Txt = "", SpecialBtn4Txt = "";
        public static string ProductsBase = null;
        public static string ProductsTable = null;
        public static string ProductsColumn = null;
        public static string ProductsApplication = null;
        public static string GoogleSearch = "http://www.google.fr";
        public static string GoogleMap = "http://maps.google.fr/maps?q=";
        public static string WebRequest = null;
        public static string GoogleMapUrl = "";
        public static string GoogleMapUsr = "";
        public static string GoogleMapPass = "";

        /// <summary>Loads the ini file and the settings; 0 = read, otherwise the session's error (defaults kept).</summary>
        public static int Open(string file)
        {
            m_Session = new CSession();
            int ret = m_Session.Open(file);

            DEBUG = GetBoolValue("DIVERS", "DEBUG", 0);
            Custom custom;
            if (Enum.TryParse(GetValue("DIVERS", "CUSTOM", "Standard"), true, out custom)) Customized = custom;
            Groupe = GetBoolValue("DIVERS", "GROUPE", 0);
            Compta = GetBoolValue("DIVERS", "COMPTA", 0);
            Prospect = GetBoolValue("DIVERS", "PROSPECT", 0);
            Cash = GetBoolValue("DIVERS", "CASH", 0);
            WorkFlow = GetBoolValue("DIVERS", "WORKFLOW", 0);
            UpperCase = GetBoolValue("DIVERS", "MAJUSCULES", 0);
            Ventes = GetIntValue("DIVERS", "VENTES", 0);
            Agenda = GetIntValue("DIVERS", "AGENDA", 0);
            Todo1 = GetIntValue("DIVERS", "TODO1", 0);
            Todo2 = GetIntValue("DIVERS", "TODO2", 7);
            CheckConnection = GetIntValue("DIVERS", "CHECK_CONNECTION", 0);
            Geocoding = GetIntValue("DIVERS", "GEOCODING", 0);
            PDF = GetIntValue("DIVERS", "PDF", 0);
            Postal = GetIntValue("DIVERS", "POSTAL", 0);
            TimeOutEdit = GetIntValue("DIVERS", "TIMEOUT_EDIT", 10);
            ImportCSV_UTF7 = GetIntValue("DIVERS", "IMPORT_UTF7", 0);
            ImportSocietes = GetIntValue("DIVERS", "IMPORT_SOCIETES", 0);
            ExternalDataBase = GetValue("DIVERS", "EXTERNAL_DATABASE", null);
            ExcelViewer = GetValue("DIVERS", "EXCEL_VIEWER", "excel.exe");
            DocumentsFolder = GetValue("DIVERS", "DOCUMENTS_FOLDER", "");
            GSM = GetValue("DIVERS", "GSM", "");

            TelephoneFormat = GetIntValue("CONTACTS", "TELEPHONE_FORMAT", 0);
            TelephoneCall = GetValue("CONTACTS", "TELEPHONE_CALL", null);
            SpecialBtn2 = GetValue("CONTACTS", "BOUTON2", "");
            SpecialBtn3 = GetValue("CONTACTS", "BOUTON3", "");
            SpecialBtn4 = GetValue("CONTACTS", "BOUTON4", "");
            SpecialBtn2Txt = GetValue("CONTACTS", "BOUTON2_TEXTE", "");
            SpecialBtn3Txt = GetValue("CONTACTS", "BOUTON3_TEXTE", "");
            SpecialBtn4Txt = GetValue("CONTACTS", "BOUTON4_TEXTE", "");

            ProductsBase = GetValue("PRODUITS", "BASE", null);
            ProductsTable = GetValue("PRODUITS", "TABLE", null);
            ProductsColumn = GetValue("PRODUITS", "COLONNE", null);
            ProductsApplication = GetValue("PRODUITS", "APPLICATION", null);

            GoogleSearch = GetValue("GOOGLE", "SEARCH", "http://www.google.fr");
            GoogleMap = GetValue("GOOGLE", "MAP", "http://maps.google.fr/maps?q=");
            WebRequest = GetValue("GOOGLE", "REQUEST", null);
            GoogleMapUrl = GetValue("GOOGLE", "FTP_URL", "");
            GoogleMapUsr = GetValue("GOOGLE", "FTP_USER", "");
            GoogleMapPass = GetValue("GOOGLE", "FTP_PASS", "");
            return ret;
        }

        /// <summary>The value of a key, null or empty when missing.</summary>
        public static string GetValue(string section, string key)
        {
            return m_Session.GetValue(section, key);
        }

        /// <summary>The value of a key, or def when missing or empty.</summary>
        public static string GetValue(string section, string key, string def)
        {
            string val = m_Session.GetValue(section, key);
            return string.IsNullOrEmpty(val) ? def : val;
        }

        public static int GetIntValue(string section, string key, int def)
        {
            int val;
            string s = GetValue(section, key);
            if (s != null && int.TryParse(s.Trim(), out val)) return val;
            return def;
        }

        public static bool GetBoolValue(string section, string key, int def)
        {
            return GetIntValue(section, key, def) != 0;
        }

        /// <summary>A colour written 0xRRGGBB, #RRGGBB or as a decimal number; def is an RGB number.</summary>
        public static Color GetColorValue(string section, string key, int def)
        {
            int rgb = def;
            string s = GetValue(section, key);
            if (s != null)
            {
                s = s.Trim();
                int val;
                if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase) || s.StartsWith("#"))
                {
                    if (int.TryParse(s.Substring(s[0] == '#' ? 1 : 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out val)) rgb = val;
                }
                else if (int.TryParse(s, out val)) rgb = val;
            }
            return Color.FromArgb(255, (rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
        }

        /// <summary>Caption of column index (0 = id) of a table, key COLONNE&lt;index&gt; of the section, or def.</summary>
        public static string GetColumnName(string section, int index, string def)
        {
            return GetValue(section, "COLONNE" + index, def);
        }

        /// <summary>
        /// Makes the window's grids follow their binding sources under Mono (YODA.Program.Follow), then
        /// applies the colours of section APPARENCE: FENETRES to the window (the keys ColorSelectForm writes), BOUTONS to its RButtons.
        /// Without these keys the window keeps its own colours.
        /// </summary>
        public static void ChangeAppearance(Form form)
        {
            // Every form calls this from its constructor: its grids follow their binding sources
            // under Mono from here on, also in a form used without being shown (FormTools for the
            // exports) or that loads its list before the first Idle.
            YODA.Program.Follow(form);
            if (!string.IsNullOrEmpty(GetValue("APPARENCE", "FENETRES")))
                form.BackColor = GetColorValue("APPARENCE", "FENETRES", 0xFFFFFF);
            if (!string.IsNullOrEmpty(GetValue("APPARENCE", "BOUTONS")))
                ColorButtons(form.Controls, GetColorValue("APPARENCE", "BOUTONS", 0xFFFFFF));
        }

        static void ColorButtons(Control.ControlCollection controls, Color color)
        {
            foreach (Control control in controls)
            {
                if (control is RButton) control.BackColor = color;
                ColorButtons(control.Controls, color);
            }
        }
    }
}
