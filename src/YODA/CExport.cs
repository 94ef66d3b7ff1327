/*
 * Writes company and contact rows from WinForms grids to files: semicolon-separated text in
 * several layouts, a PHP array of coordinates, one HTML page per starting character, and a column
 * layout whose labels come from CConfig. ExportYODA picks the target path and routes to
 * ExportGMail or ExportCSV. ExportCSV opens the shared writer m_SW and sets m_Option; SaveHeader
 * and SaveCompanyFromContact then write through that writer, and the MakeLine helpers build one
 * text line per grid row. Because m_SW and m_Option are static, these two methods rely on a caller
 * setting both first, and overlapping exports would share them. The HTML and database-based
 * exports read through m_GP, calling Open before their queries and Close after.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Solti;
using SoltiLib;
using ELMERIA;
using YodaLib;
using SoltiSQL;

namespace YODA
{
    public static class CExport
    {
        /// <summary>
        /// Selects both the header and the line layout. None and SELTARIX1 share the value 0, so
        /// every comparison with None is also true for SELTARIX1, and a switch can hold only one
        /// case label for that value.
        /// </summary>
        public enum ExportMode : int
        {
            None = 0,
            SELTARIX1 = 0,
            SELTARIX2 = 1,
            SELTARIX3 = 2,
            Adresses = 3,
            Geocodeur = 4,
            GeocodeurAuto = 5,
            CSV_All_No_Action = 6,
            CSV_All_Action = 7,
            CSV_Name = 8,
            TXT_Mail = 9,
            CSV_GMail = 10,
            HTML = 11,
            Excel = 12,
            Synchro = 13,
            CSV_Companies = 14,
            BelnenorEco_20 = 15,
        }

        /// <summary>
        /// The ten digits and 26 capital letters, in the order HtmlHeader writes its menu links;
        /// HtmlHeader reads indexes 0 to 35.
        /// </summary>
        private static char[] Letters = new char[36] { '0','1','2','3','4','5','6','7','8','9','A','B','C','D','E','F','G','H','I','J','K','L','M','N','O','P','Q','R','S','T','U','V','W','X','Y','Z'};
		/// <summary>
		/// A single instance shared by every method here; each user calls Open before its queries
		/// and Close after them.
		/// </summary>
		private static LibSQL_YODA m_GP = new LibSQL_YODA();		
        /// <summary>
        /// Chooses the French or the English wording of the "saved N lines" message in ExportCSV
        /// and ExportGMail.
        /// </summary>
        public static bool   m_French = true;        
        /// <summary>
        /// Set by ExportCSV before SaveHeader and SaveCompanyFromContact read it, and left set
        /// after the export ends.
        /// </summary>
        public static ExportMode m_Option = ExportMode.None;
		/// <summary>
		/// Shared by ExportCSV, SaveHeader, SaveCompanyFromContact, ExportBelnenor and
		/// ExportCSVNamesMails; each export that opens it closes it at the end but leaves the
		/// reference non-null.
		/// </summary>
		public static StreamWriter m_SW = null; 
		private static string action = ""; 
        /// <summary>
        /// Path of the last file written by ExportCSV or ExportGMail; ExportCSV passes it to the
        /// upload step.
        /// </summary>
        public static string	m_FileName = "";
		/// <summary>
		/// Holds the last status from SaveHeader or from the upload in ExportCSV.
		/// </summary>
		private static int err;
        private static int m_LastCompanyID=0;
        #region Export
        /// <summary>
        /// Joins cells 1 to 7 (nom, prenom, poste, mail, tel1, tel2, listes), each followed by ";",
        /// to match the contact columns that SaveHeader writes; cell 0 is left out. A null cell
        /// gives an empty field, so cells "A", null, "B" start the line with "A;;B;".
        /// </summary>
        public static string MakeLineFromRowContact0(DataGridViewRow row)
        {
			// Seven separators, the same count a filled row produces, so the filler line that
			// SaveCompanyFromContact writes for a company without contacts keeps its columns
			// aligned.
			if (row == null) return ";;;;;;;";
		string s = "";

		object nom = row.Cells[1].Value;
		object prenom = row.Cells[2].Value;
		object poste = row.Cells[3].Value;
		object mail = row.Cells[4].Value;
		object tel1 = row.Cells[5].Value;
		object tel2 = row.Cells[6].Value;
		object listes = row.Cells[7].Value;
			if (nom != null) s += nom.ToString();
			s += ";";
			if (prenom != null) s += prenom.ToString();
			s += ";";
			if (poste != null) s += poste.ToString();
			s += ";";
			if (mail != null) s += mail.ToString();
			s += ";";
			if (tel1 != null) s += tel1.ToString();
			s += ";";
			if (tel2 != null) s += tel2.ToString();
			s += ";";
			if (listes != null) s += listes.ToString();
			s += ";";
			return s;
		}
		
        

        /// <summary>
        /// Gives "mail;nom;prenom" with no trailing separator and no line break.
        /// </summary>
        public static string MakeLineFromRowContact1(DataGridViewRow row)
        {
            if (row == null) return "";
		string s = "";
            try
            {
	object mail = row.Cells[4].Value;
                if (mail != null) s += mail.ToString();
                object nom = row.Cells[1].Value;
                object prenom = row.Cells[2].Value;
                s += ";";
			
                if (nom != null) s = s + nom.ToString() + ";";
                if (prenom != null) s += prenom.ToString();
            }
            catch
            {
                // On an exception, shows the contact's cell 0 value and returns whatever text was
                // built before the failure.
                MessageBox.Show("Erreur sur le contact ID " + row.Cells[0].Value.ToString());
            }
            return s;
        }

        /// <summary>
        /// Gives the mail cell followed by CRLF, or "" when mail is null. TXT_Mail writes it with
        /// Write, so each address still ends its own line, and the IsValidString2 check in
        /// SaveCompanyFromContact skips the empty results.
        /// </summary>
        public static string MakeLineFromRowContact2(DataGridViewRow row)
        {
            if (row == null) return "";
		string s = "";

		object mail = row.Cells[4].Value;
			if (mail != null) s = s + mail.ToString() + "\r\n";
            return s;
        }

        /// <summary>
        /// Appends the value's text, or nothing for null, and always a ";", so a null value still
        /// keeps its column.
        /// </summary>
        private static void AddObject(ref string Line, object obj)
        {
            if (obj != null) Line = Line + obj.ToString(); 
            Line = Line + ";";
        }

        /// <summary>
        /// Six fields in the order nom, prenom, mail, tel1, tel2, listes; poste (cell 3) is
        /// skipped. They fill the first six columns of ExportGMail's header. There is no null
        /// check, so row must not be null.
        /// </summary>
        public static string MakeLineFromRowContact3(DataGridViewRow row)
        {
            string s = "";
            AddObject(ref s, row.Cells[1].Value);
            AddObject(ref s, row.Cells[2].Value);
            AddObject(ref s, row.Cells[4].Value);
            AddObject(ref s, row.Cells[5].Value);
            AddObject(ref s, row.Cells[6].Value);
            AddObject(ref s, row.Cells[7].Value);
            return s;
        }

        /// <summary>
        /// Same as AddObject, but the text is HTML-encoded so characters such as "&lt;" and "&amp;"
        /// display literally. A ";" is still appended inside each cell.
        /// </summary>
        private static void AddObjectHtml(ref string Line, object obj)
        {
            if (obj != null) Line = Line + System.Net.WebUtility.HtmlEncode(obj.ToString());
            Line = Line + ";";
        }

        /// <summary>
        /// One table row holding the same six fields as MakeLineFromRowContact3, each in its own
        /// td.
        /// </summary>
        public static string MakeLineFromRowContact4(DataGridViewRow row)
        {
            string s = "";

            s += "<tr>";
            s += "<td>";
            AddObjectHtml(ref s, row.Cells[1].Value);
            s += "</td><td>";
            AddObjectHtml(ref s, row.Cells[2].Value);
            s += "</td><td>";
            AddObjectHtml(ref s, row.Cells[4].Value);
            s += "</td><td>";
            AddObjectHtml(ref s, row.Cells[5].Value);
            s += "</td><td>";
            AddObjectHtml(ref s, row.Cells[6].Value);
            s += "</td><td>";
            AddObjectHtml(ref s, row.Cells[7].Value);
            s += "</td>";
            s += "</tr>";
            return s;
        }

        /// <summary>
        /// Picks the contact layout for a mode. The None case also serves SELTARIX1, since both
        /// equal 0. HTML, Excel, Synchro and every mode not listed (Geocodeur, GeocodeurAuto,
        /// CSV_Companies, BelnenorEco_20) return "".
        /// </summary>
        public static string MakeLineFromRowContact(DataGridViewRow row, ExportMode Mode)
        {
            string s = "";
            switch (Mode)
            {
                case ExportMode.None: s = MakeLineFromRowContact0(row); break;
                case ExportMode.SELTARIX2: s = MakeLineFromRowContact0(row); break;
                case ExportMode.SELTARIX3: s = MakeLineFromRowContact0(row); break;
                case ExportMode.CSV_All_Action: s = MakeLineFromRowContact0(row); break;
                case ExportMode.CSV_All_No_Action: s = MakeLineFromRowContact0(row); break;
                case ExportMode.Adresses: s = MakeLineFromRowContact0(row); break;

                case ExportMode.CSV_Name: s = MakeLineFromRowContact1(row); break;

                case ExportMode.TXT_Mail: s = MakeLineFromRowContact2(row); break;
                    
                case ExportMode.CSV_GMail: s = MakeLineFromRowContact3(row); break;
                    
                case ExportMode.HTML: break;
                    
                case ExportMode.Excel: break;
                    
                case ExportMode.Synchro: break;
            }
            return s;
        }

		/// <summary>
		/// Fourteen fields, read by column name in the order of the company header in SaveHeader,
		/// each ending with ";". The ?. calls turn a null cell into an empty field. The "id",
		/// "dernierRV" and "prochainRV" cells use plain ToString, so they must hold a value; a
		/// DBNull.Value prints as "".
		/// </summary>
		public static string MakeLineFromRowCompany(DataGridViewRow row)
        {
            string Line="";
            Line=Line+row.Cells["id"].Value.ToString()+";";
            Line=Line+row.Cells["nom"].Value?.ToString()+";";
            Line=Line+row.Cells["website"].Value?.ToString()+";";
            Line=Line+row.Cells["activite"].Value?.ToString()+";";
            Line=Line+row.Cells["ca"].Value?.ToString()+";";
            Line=Line+row.Cells["effectif"].Value?.ToString()+";";
            Line=Line+row.Cells["status"].Value?.ToString()+";";
            
            Line=Line+row.Cells["dernierRV"].Value.ToString()+";";
            Line=Line+row.Cells["prochainRV"].Value.ToString()+";";

            Line=Line+row.Cells["adresse"].Value?.ToString()+";";
            Line=Line+row.Cells["cp"].Value?.ToString()+";";
            Line=Line+row.Cells["ville"].Value?.ToString()+";";
            Line=Line+row.Cells["pays"].Value?.ToString()+";";
            Line=Line+row.Cells["documents"].Value?.ToString()+";";
            return Line;
        }

		
        /// <summary>
        /// Six company fields that fill the Company to Home Country columns of ExportGMail's
        /// header, after the six contact fields.
        /// </summary>
        public static string MakeLineFromRowCompanyGMail(DataGridViewRow row)
        {
            string Line="";
            Line=Line+row.Cells["nom"].Value?.ToString()+";";
            Line=Line+row.Cells["website"].Value?.ToString()+";";
            Line=Line+row.Cells["adresse"].Value?.ToString()+";";
            Line=Line+row.Cells["cp"].Value?.ToString()+";";
            Line=Line+row.Cells["ville"].Value?.ToString()+";";
            Line=Line+row.Cells["pays"].Value?.ToString()+";";
            return Line;
        }

		
        /// <summary>
        /// Creates or overwrites the file with StreamWriter's default encoding. On failure it shows
        /// the path and the error and returns null.
        /// </summary>
        private static StreamWriter OpenFileWriter(string FileName)
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(FileName);
            }
            catch (Exception E)
            {
                MessageBox.Show("Impossible d'ouvrir le fichier "+FileName+"\r\n"+E.Message);
            }
            return sw;
        }

        /// <summary>
        /// Overwrites the file (append false) as UTF-8; with Encoding.UTF8 the writer emits a
        /// byte-order mark at the start. A null path, such as one from a cancelled dialog, makes
        /// the constructor throw, so the error message is shown and the caller gets null.
        /// </summary>
        private static StreamWriter OpenFileWriterUTF8(string FileName)
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(FileName, false, System.Text.Encoding.UTF8 );
            }
            catch (Exception E)
            {
                MessageBox.Show("Impossible d'ouvrir le fichier " + FileName + "\r\n" + E.Message);
            }
            return sw;
        }


        /// <summary>
        /// Scans DGVCustom for rows whose cell 0 equals CompanyID and joins every cell of each
        /// match with ";". When more than one row matches, their fields are concatenated.
        /// </summary>
        private static string MakeLineFromCustom(DataGridView DGV, int CompanyID, bool Anniv)
        {
            string Line = "";
            for (int i = 0; i < DGV.Rows.Count; i++)
            {
                DataGridViewRow row = DGV.Rows[i];
                // The scan ends at the first null row or null id, so rows after it are never
                // examined. Cell 0 must hold a boxed int, or the cast throws.
                if (row == null) break;
                if (row.Cells[0].Value == null) break;
                if ((int)row.Cells[0].Value == CompanyID)
                {
                    for (int j = 0; j < row.Cells.Count; j++)
                    {
                        // When Anniv is set, column 16 is read as a string, passed through
                        // SoltiDate.AddOneYearToStringDate and written as a short date.
                        if (Anniv && j == 16)
                        {
                            string s = (string)row.Cells[j].Value;
                            Line = Line + SoltiDate.AddOneYearToStringDate(s).ToShortDateString() + ";";
                            continue;
                        }
                        // Every other cell must be non-null; a DBNull value prints as "".
                        Line = Line + row.Cells[j].Value.ToString() + ";";
                    }
                }
            }
            return Line;
        }

        /// <summary>
        /// Comma-separated header that matches MakeLineGeo after its separators are converted.
        /// </summary>
        private static string MakeHeaderGeo()
        {
            return "adresse,cp,ville,pays,nom,activite,id,statut";
        }

        /// <summary>
        /// Opens a PHP block. The column names sit inside a line comment, so they are not code;
        /// SaveHeader then writes "$myList=array(" and ExportCSV closes with "); ?&gt;".
        /// </summary>
        private static string MakeHeaderGeoAuto()
        {
            return "<?php //lattitude,longitude,nom";
        }

        /// <summary>
        /// Builds the row for CompanyID in the order adresse (9), cp (10), ville (11), pays (12),
        /// nom (1), activite (3), id (0), statut (6). Line is assigned, not appended, so when
        /// several rows match only the last one is kept.
        /// </summary>
        private static string MakeLineGeo(DataGridView DGV, int CompanyID)
        {
            string Line = "";
            for (int i = 0; i < DGV.Rows.Count; i++)
            {
                DataGridViewRow row = DGV.Rows[i];
                if (row == null) break;
                if (row.Cells[0].Value == null) break;
                if ((int)row.Cells[0].Value == CompanyID)
                {
                    //adresse, cp, ville, pays, nom, activite, id, statut
                    Line = row.Cells[9].Value.ToString() + ";";
                    string Cp = row.Cells[10].Value.ToString();
                    // Postcodes made only of zeros, or a zero with a trailing space or dot, become
                    // a single space; any other value passes through unchanged.
                    if (Cp == "0 ") Cp = " ";
                    if (Cp == "0.") Cp = " ";
                    if (Cp == "0") Cp = " ";
                    if (Cp == "00") Cp = " ";
                    if (Cp == "00 ") Cp = " ";
                    if (Cp == "000") Cp = " ";
                    if (Cp == "0000") Cp = " ";
                    if (Cp == "00000") Cp = " ";
                    Line = Line + Cp + ";";
                    Line = Line + row.Cells[11].Value.ToString() + ";" + row.Cells[12].Value.ToString() + ";" + row.Cells[1].Value.ToString() + ";" + row.Cells[3].Value.ToString() + ";" + row.Cells[0].Value.ToString() + ";" + row.Cells[6].Value.ToString();
                }
            }
            // Commas inside the data turn into spaces first, so only the converted semicolons act
            // as separators afterwards: address "1, rue X" with cp "00000" becomes "1 rue X, ,…".
            Line = Line.Replace(",", " ");
            Line = Line.Replace(";", ",");
            return Line;
        }

        /// <summary>The text escaped for a PHP double-quoted string, so that it reads back the same.</summary>
        private static string PhpText(string s)
        {
            // Backslashes are doubled first, so the backslashes added for quotes and dollars are
            // not doubled again: a"b$c becomes a\"b\$c. A null input gives null.
            return s?.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("$", "\\$");
        }

        /// <summary>
        /// For each matching row with a valid Latitude and Longitude, appends one quoted PHP string
        /// "lat;lon;name;activity;address;cp;city". A row missing either coordinate is skipped, a
        /// missing Activite becomes "divers" and a missing Adresse becomes "". cp must be non-null,
        /// since it uses plain ToString.
        /// </summary>
        private static string MakeLineGeoAuto(DataGridView DGV, int CompanyID)
        {
            string Line = "";
            for (int i = 0; i < DGV.Rows.Count; i++)
            {
                DataGridViewRow row = DGV.Rows[i];
                if (row == null) break;
                if (row.Cells[0].Value == null) break;
                if ((int)row.Cells[0].Value == CompanyID)
                {
                    object Lat = row.Cells["Latitude"].Value;
                    if (!SoltiLib.Tools.IsValidString2(Lat)) continue;
                    object Lon = row.Cells["Longitude"].Value;
                    if (!SoltiLib.Tools.IsValidString2(Lon)) continue;
                    object Act = row.Cells["Activite"].Value;
                    if (!SoltiLib.Tools.IsValidString2(Act)) Act = "divers";
                    object Adresse = row.Cells["Adresse"].Value;
                    object cp = row.Cells["Cp"].Value;
                    object ville = row.Cells["Ville"].Value;
                    if (!SoltiLib.Tools.IsValidString2(Adresse)) Adresse = "";

                    Line = Line + "\""+Lat.ToString() + ";" + Lon.ToString() + ";" + PhpText(row.Cells[1].Value.ToString());
                    Line=Line+";"+PhpText(Act.ToString())+ ";" + PhpText(Adresse.ToString()) + ";" + PhpText(cp.ToString()) + ";" + PhpText(ville?.ToString()) + "\"";
                }
            }
            // Every comma turns into a dot, so a coordinate written as 48,85 reads 48.85; commas
            // in names or addresses become dots too. Semicolons then turn into the commas that
            // separate the fields inside the quoted string.
            Line = Line.Replace(",", ".");
            Line = Line.Replace(";", ",");
            return Line;
        }
		
        /// <summary>
        /// Writes the company header followed by the contact header on one line, since the company
        /// part ends with ";". CSV_All_Action adds ";actions". Geocodeur, GeocodeurAuto and
        /// BelnenorEco_20 replace the company header and drop the contact columns. Returns 1
        /// without writing when m_SW is null, otherwise 0.
        /// </summary>
        public static int SaveHeader(string FileName, DataGridView DGVCustom = null)
        {
            if (m_SW == null) return 1;
            string Line= "id;nom;website;activite;ca;effectif;status;dernierRV;prochainRV;adresse;cp;ville;";
            Line +="pays;documents;";
            if (m_Option == ExportMode.BelnenorEco_20) Line = MakeHeaderBelnenor();
			if (m_Option == ExportMode.GeocodeurAuto) Line = MakeHeaderGeoAuto();
			if (m_Option == ExportMode.Geocodeur) Line = MakeHeaderGeo();
            m_SW.Write(Line);
            if (m_Option != ExportMode.GeocodeurAuto && m_Option != ExportMode.Geocodeur && m_Option != ExportMode.BelnenorEco_20)
            {
                Line = "nom;prenom;poste;mail;tel1;tel2;listes";
                m_SW.Write(Line);
            }
            if (m_Option == ExportMode.CSV_All_Action) m_SW.Write(";actions");
            m_SW.WriteLine("");
			// Written after the newline, so the entries that SaveCompanyFromContact writes next
			// fall inside the PHP array.
			if (m_Option == ExportMode.GeocodeurAuto) m_SW.Write("$myList=array(");
            return 0;
        }

        /// <summary>
        /// True for None (and so SELTARIX1), SELTARIX2 and SELTARIX3. These modes put the
        /// custom-grid fields between the company fields and the contact fields.
        /// </summary>
        private static bool IsSELTARIX(ExportMode Option)
        {
            if (Option == ExportMode.None) return true;
            else if (Option == ExportMode.SELTARIX2) return true;
            else if (Option == ExportMode.SELTARIX3) return true;
            else return false;
        }

        /// <summary>
        /// False only for Adresses, Geocodeur and GeocodeurAuto, which write one line per company
        /// and no contact fields.
        /// </summary>
        private static bool WithContacts(ExportMode Option)
        {
            if (Option == ExportMode.Adresses) return false;
            else if (Option == ExportMode.Geocodeur) return false;
            else if (Option == ExportMode.GeocodeurAuto) return false;
            else return true;
        }

        /// <summary>
        /// For each company it builds the company line for the current mode, plus the custom fields
        /// and first action text when those apply. In contact modes it scans the contact grid for
        /// rows whose id_societe matches and writes one line per contact; a company with no match
        /// gets one line with empty contact fields. Returns the number of lines written, or 0 when
        /// m_SW is null.
        /// </summary>
        public static int SaveCompanyFromContact(DataGridView DGVContacts, string FileName, DataGridView DGV, DataGridView DGVCustom = null)
        {			
			int NumLinesSaved=0;
            if (m_SW == null) return 0;

            int LenCompanies = DGV.Rows.Count;
            // More than one selected row is needed to limit the export to the selection; with zero
            // or one selected, every row is used.
            bool SelectedRows = DGV.SelectedRows.Count > 1;
            if (SelectedRows) LenCompanies = DGV.SelectedRows.Count;

            // The last contact row is left out; in a grid that allows new rows, that row is the
            // empty placeholder. Unlike the companies, a single selected contact already limits
            // the scan to the selection.
            int LenContacts = DGVContacts.Rows.Count-1;
            bool SelectedRowsContacts = DGVContacts.SelectedRows.Count != 0;
            if (SelectedRowsContacts) LenContacts = DGVContacts.SelectedRows.Count;

            // For BelnenorEco_20, m_GP stays open for the whole loop and is closed after it.
            if (m_Option == ExportMode.BelnenorEco_20) m_GP.Open(null);

            for (int i = 0; i < LenCompanies; i++)
            {
                bool OneContact = false;
                string CompanyLine = "";
				// Reset for every company. It starts empty, and after the first contact line it
				// becomes ";", so later contacts of the same company get an empty actions column
				// instead of repeating the text.
				string action=""; 
                int CompanyID = 0;
                object IdValue;
                if (SelectedRows) IdValue = DGV.SelectedRows[i].Cells["id"].Value;
                else IdValue = DGV.Rows[i].Cells["id"].Value;

                // A null id ends the whole loop, which stops it at the placeholder row. The cell
                // must hold a boxed int, or the cast throws.
                if (IdValue == null) break;
                CompanyID = (int)IdValue;
                // Modes not listed here (such as CSV_Name and TXT_Mail) leave CompanyLine as "",
                // so their lines carry only contact fields.
                if (m_Option == ExportMode.None || IsSELTARIX(m_Option) || m_Option == ExportMode.Adresses || m_Option == ExportMode.Geocodeur || m_Option == ExportMode.GeocodeurAuto || m_Option == ExportMode.CSV_All_No_Action || m_Option == ExportMode.CSV_All_Action || m_Option == ExportMode.BelnenorEco_20)
                {
                    if (m_Option == ExportMode.GeocodeurAuto) CompanyLine = MakeLineGeoAuto(DGV, CompanyID);
                    else if (m_Option == ExportMode.Geocodeur) CompanyLine = MakeLineGeo(DGV, CompanyID);
                    else
                    {

                        if (SelectedRows) CompanyLine = MakeLineFromRowCompany(DGV.SelectedRows[i]);
                        else CompanyLine = MakeLineFromRowCompany(DGV.Rows[i]);
                    }
                }
                if (CompanyLine == null) continue;

                string CustomLine = null;
                // Anniv is true for every mode except None and SELTARIX1.
                if (DGVCustom != null) CustomLine = MakeLineFromCustom(DGVCustom, CompanyID, m_Option != ExportMode.None);
                // Only the first texte row for the company is used. CR and LF each become "§" so
                // the text stays on one line, and a "'" is put in front: "a\r\nb" becomes "'a§§b".
                // The contact part ends with ";", so the text lands in the actions column.
                if (m_Option == ExportMode.CSV_All_Action)
                {
                    m_GP.Open(null);
                    List<string> Texts = m_GP.GetMyStringList("Select texte from t_actions where id_societe = " + CompanyID.ToString());
                    if (Texts != null && Texts.Count > 0)
                    {
                        action = Texts[0].Replace("\r", "§");
                        action = "'" + action.Replace("\n", "§");
                    }
                    m_GP.Close();
                }

                if (WithContacts(m_Option))
                {
                    // parcours de la grille des contacts
                    for (int cntt = 0; cntt < LenContacts; cntt++)
                    {
                        String Line = "";
                        DataGridViewRow RowContact = null;
                        if (SelectedRowsContacts) RowContact = DGVContacts.SelectedRows[cntt];
                        else RowContact = DGVContacts.Rows[cntt];

                        // id_societe must hold a boxed int, or the cast throws.
                        if ((int)RowContact.Cells["id_societe"].Value == CompanyID)
                        {
                            OneContact = true;
                            Line = MakeLineFromRowContact(RowContact, m_Option);
                            // CSV_Name and TXT_Mail write only the contact part, with Write;
                            // TXT_Mail relies on its own CRLF and skips empty results.
                            if (m_Option == ExportMode.CSV_Name) m_SW.Write(Line);
                            else if (m_Option == ExportMode.TXT_Mail)
                            {
                                if (SoltiLib.Tools.IsValidString2(Line)) m_SW.Write(Line);
                            }
                            else if (IsSELTARIX(m_Option)) m_SW.WriteLine(CompanyLine + CustomLine + Line + action);
                            else m_SW.WriteLine(CompanyLine + Line + action);
                            NumLinesSaved++;
                            
                            // SELTARIX3 keeps only the first matching contact. The break also
                            // skips the reset of action, and OneContact is already true, so no
                            // filler line follows.
                            if (m_Option == ExportMode.SELTARIX3)
                            {
                                break;// seul le premier contact 
                            }
                            action = ";";
                        }
                    }
                    // For the modes that use MakeLineFromRowContact0, the filler carries seven
                    // empty fields, keeping the columns aligned.
                    if (OneContact == false)
                    {
                        string SpareLine = MakeLineFromRowContact(null, m_Option);
                        m_SW.WriteLine(CompanyLine + SpareLine + action);
                        NumLinesSaved++;
                    }
                }
                else		// uniquement pour les societes
                {
                    // Empty results are skipped: for example, a GeocodeurAuto company without
                    // coordinates gives "". GeocodeurAuto puts a comma between array entries but
                    // not after the entry at the last index. The other company-only modes end each
                    // line with an extra ",".
                    if (SoltiLib.Tools.IsValidString(CompanyLine))
                    {
						if (m_Option == ExportMode.GeocodeurAuto)
						{
							if(i<LenCompanies-1) m_SW.WriteLine(CompanyLine+",");
							else m_SW.WriteLine(CompanyLine);
						}
						else m_SW.WriteLine(CompanyLine + ","+action);
                        NumLinesSaved++;
                    }
                }
            }
            if (m_Option == ExportMode.BelnenorEco_20) m_GP.Close();
            return NumLinesSaved;
        }

        /// <summary>
        /// Opens the file as UTF-8, sets m_Option and writes the header, then the rows, then closes
        /// the file and shows the line count. For GeocodeurAuto it also closes the PHP array and,
        /// when a GoogleMapUrl is configured, uploads the file.
        /// </summary>
        public static void ExportCSV(DataGridView DGVContacts, string FileName, ExportMode Mode, DataGridView DGV, DataGridView DGVCustom = null)
        {
            string extra = "";
            m_SW = OpenFileWriterUTF8(FileName);
            if (m_SW == null) return;
            m_Option = Mode;
            int LenCompanies = DGV.Rows.Count;
            bool SelectedRows = DGV.SelectedRows.Count > 1;
            if (SelectedRows) LenCompanies = DGV.SelectedRows.Count;

            int LenContacts = DGVContacts.Rows.Count-1;
            bool SelectedRowsContacts = DGVContacts.SelectedRows.Count != 0;
            if (SelectedRowsContacts) LenContacts = DGVContacts.SelectedRows.Count;

            // A non-zero status shows a message but does not stop the export.
            err=SaveHeader(FileName);
            if (err != 0) MessageBox.Show("Erreur export CSV");
            Cursor.Current = Cursors.WaitCursor;
            int NumExported=SaveCompanyFromContact(DGVContacts,FileName, DGV);
            Cursor.Current = Cursors.Default;
            // Closes the "$myList=array(" from SaveHeader and the "<?php" block opened by the
            // header.
            if (m_Option == ExportMode.GeocodeurAuto) m_SW.WriteLine("); ?>");
			m_SW.Close();

			// Set after the file is closed and before the upload reads it.
			m_FileName = FileName;
			
            string s = "Enregistré " + NumExported.ToString() + " lignes dans le fichier " + FileName;
            string s2 = "Saved " + NumExported.ToString() + " lines in file " + FileName;
            if (m_French)
                MessageBox.Show(s);
            else
                MessageBox.Show(s2);

            if (Tools.IsValidString2(extra))
            {
                StreamWriter sw = new StreamWriter(@".\ErreursMail.txt");
                sw.Write(extra);
                sw.Close();
                Tools.Launcher(@".\ErreursMail.txt", true);
            }
			if (m_Option == ExportMode.GeocodeurAuto)
			{
			// The upload runs only when CConfig.GoogleMapUrl passes IsValidString and uses the
			// credentials from CConfig; only a zero status from SendFile shows "Envoyé!".
			if(Tools.IsValidString(CConfig.GoogleMapUrl))
			{
			F_FTP F=new F_FTP();
			F.Set(m_FileName,CConfig.GoogleMapUrl,CConfig.GoogleMapUsr,CConfig.GoogleMapPass);
			err=F.SendFile(FileName);
			if(err==0) MessageBox.Show("Envoyé!");
			
			}
			}

        }

        /// <summary>
        /// Writes its own 12-column header, then, for each company, one line per matching contact
        /// with the contact fields first and the company fields after. A company without contacts
        /// writes nothing. Lines end with "\n" rather than CRLF.
        /// </summary>
        public static void ExportGMail(DataGridView DGVContacts, string FileName,DataGridView DGVCompany)
        {            
            StreamWriter sw = OpenFileWriterUTF8(FileName);
            if (sw == null) return;

            int CptLines = 0;

            // NewRowIndex is -1 when the grid shows no new row; otherwise the last row is that
            // placeholder and is left out. A selection of more than one row replaces this count.
            int LenCompanies = DGVCompany.NewRowIndex < 0 ? DGVCompany.Rows.Count : DGVCompany.Rows.Count-1;
            bool SelectedRows = DGVCompany.SelectedRows.Count > 1;
            if (SelectedRows) LenCompanies = DGVCompany.SelectedRows.Count;

            int LenContacts = DGVContacts.Rows.Count-1;
            bool SelectedRowsContacts = DGVContacts.SelectedRows.Count != 0;
            if (SelectedRowsContacts) LenContacts = DGVContacts.SelectedRows.Count;
            sw.Write("First Name;Last Name;E-mail Address;Primary Phone;Mobile Phone;Group Membership;");
            sw.Write("Company;URL;Home Address;Home Address Po Box;Home City;Home Country;\r\n");

            for (int i = 0; i < LenCompanies; i++)
            {
                DataGridViewRow RowCompany = SelectedRows ? DGVCompany.SelectedRows[i] : DGVCompany.Rows[i];
                string CompanyLine = MakeLineFromRowCompanyGMail(RowCompany);                
                // The id cell must hold a boxed int, or the cast throws.
                int CompanyID = (int)RowCompany.Cells["id"].Value;
                for (int cntt = 0; cntt < LenContacts; cntt++)
                {
                    string Line = "";
                    DataGridViewRow RowContact = null;
                    if (SelectedRowsContacts) RowContact = DGVContacts.SelectedRows[cntt];
                    else RowContact = DGVContacts.Rows[cntt];

                    if ((int)RowContact.Cells["id_societe"].Value == CompanyID)
                    {
                        Line = MakeLineFromRowContact(RowContact, ExportMode.CSV_GMail);
                        // Six contact fields and six company fields, each ending with ";", so
                        // every line has a trailing empty field after the 12 columns.
                        sw.Write(Line + CompanyLine + "\n");
                        CptLines++;
                    }
                }
            }
            sw.Close();
            
			m_FileName = FileName;
			
            string s = "Enregistré " + CptLines.ToString() + " lignes dans le fichier " + FileName;
            string s2 = "Saved " + CptLines.ToString() + " lines in file " + FileName;
            if (m_French)
                MessageBox.Show(s);
            else
                MessageBox.Show(s2);
        }
        #endregion

        /// <summary>
        /// Dots are removed from the phone ("01.23.45" becomes "012345"), and the names are cut to
        /// 10 characters before encoding, so the cut never splits an entity. Tel, Name and Surname
        /// must be non-null. Writes the name, a mailto link and a tel link, and always returns 0.
        /// </summary>
        private static int MakeItemHTML(StreamWriter sw, string Name, string Surname, string Tel, string Mail)
        {
            Tel = Tel.Replace(".", "");
            if (Name.Length > 10) Name = Name.Remove(10);
            if (Surname.Length > 10) Surname = Surname.Remove(10);
            string HName = System.Net.WebUtility.HtmlEncode(Name);
            string HSurname = System.Net.WebUtility.HtmlEncode(Surname);
            string HMail = System.Net.WebUtility.HtmlEncode(Mail);
            string HTel = System.Net.WebUtility.HtmlEncode(Tel);
            sw.Write(HName + " " + HSurname + "<br/><br/>");
            sw.Write("<a href=\"mailto:" + HMail + "\">" + HMail + "</a><br/>\r\n");
            sw.Write("<a href=\"tel:" + HTel + "\">" + HTel + "</a>\r\n");
            sw.Write("<br/>\r\n");
            return 0;
        }

        /// <summary>
        /// The page head sets UTF-8, noindex and the style1.css link, then a menu with the current
        /// short date and 36 links, 0.html to Z.html. The link equal to FirstLetter is bold, and
        /// '*' matches no link, so the index page bolds none.
        /// </summary>
        private static string HtmlHeader(char FirstLetter)
        {
            string s = "<html>\r\n";
            s = s + "<head>\r\n";
            s = s + "<meta name=\"robots\" content=\"noindex\">\r\n";
            s = s + "<meta charset=\"UTF-8\">\r\n";
            s = s + "<link href=\"style1.css\" rel=\"Stylesheet\" />";
            s = s + "</head>\r\n";
            s = s + "<body>\r\n";
            s = s + "<div class=\"menu\">\r\n";
            s = s + "www.contact-pages.example<br/>";
            s = s+DateTime.Now.ToShortDateString() +"<br/>";
            s = s + "<br/>\r\n";
            for (int i = 0; i < 36; i++)
            {
                s = s + "<a href=\""+Letters[i] + ".html\">";
                if (Letters[i] == FirstLetter) s = s + "<b>" + Letters[i] + "</b>";
                else s = s + Letters[i];
                s = s + "</a>";
                s = s + "\r\n";
            }
            s = s + "</div>\r\n";
            s = s + "<br />";
            s = s + "<br />\r\n";
            return s;
        }

        /// <summary>
        /// Looks the company up by name and writes nothing if it is not found. It then reads up to
        /// 1000 contact ids ordered by nom; a result above zero from ExecuteReader is treated as an
        /// error, which shows ErrorMsg and writes nothing.
        /// </summary>
        private static void CompanyToHTML(DataGridView DGVContacts, StreamWriter sw, string CompanyName)
        {
            CCompany c = m_GP.GetCompanyByName(CompanyName);
            if (c == null) return;

            object[] ids = new object[1000];
            string req = "SELECT id FROM t_contacts WHERE id_societe=  " + c.id.ToString() + " ORDER BY nom";
            if (m_GP.ExecuteReader(req, ids, 1000) > 0)
            {
                MessageBox.Show(m_GP.ErrorMsg);
                return;
            }
            // Each "''" pair becomes "'", then the name is cut to 12 characters and HTML-encoded,
            // in that order, so the cut never splits an entity.
            CompanyName = CompanyName.Replace("''", "'");
            if (CompanyName.Length > 12) CompanyName = CompanyName.Remove(12);
            CompanyName = System.Net.WebUtility.HtmlEncode(CompanyName);
            sw.Write("<div class=\"soc\">"+CompanyName+"<br/>\r\n");
            sw.Write("<div class=\"contact\">");
            int cpt = 0;
            // Stops at the first empty slot or at the first id for which GetContact returns null.
            for (int i = 0; i < ids.Length; i++)
            {
                if (ids[i]==null) break;
                int id=(int)ids[i];
                CContact contact = m_GP.GetContact(id);
                if (contact == null) break;
                MakeItemHTML(sw, contact.nom, contact.prenom, contact.tel1, contact.mail);
                cpt++;
            }
            if (cpt == 0) sw.Write("Aucun contacts pour la société " + CompanyName + "!");
            sw.Write("</div>\r\n");
            sw.Write("</div>");
        }

        /// <summary>
        /// Writes style1.css and an index.html that holds only the menu. It then writes one page
        /// per character, 0 to 9 and A to Z, each listing up to 1000 companies whose name starts
        /// with that character, through CompanyToHTML. A failed Open only shows a message; a failed
        /// query shows ErrorMsg and returns, so later pages are not rewritten.
        /// </summary>
        public static void GridsToHTML(DataGridView DGVContacts, string PathName, DataGridView DGVCompany)
        {

            int Max = DGVCompany.Rows.Count-1;
            bool Sel = DGVCompany.SelectedRows.Count != 0;
            if (Sel) Max = DGVCompany.SelectedRows.Count;
            int err = HtmlClass.CreateCss("style1.css");
            string HtmlFilePath = PathName + "\\index.html";
            StreamWriter sw = new StreamWriter(HtmlFilePath, false,System.Text.Encoding.UTF8);
            if (sw == null) return;
            sw.WriteLine(HtmlHeader('*'));
            sw.WriteLine("</body></html>\r\n");
            sw.Close();
			m_GP.SetYodaConnection(null); 

            // After '9' the counter jumps to 'A', skipping ":;<=>?@", which have no page. The
            // break after 'Z' is what ends the loop.
            for (char c = '0'; c <= 'Z';)
            {
                string HtmlFile = PathName +"\\"+ c.ToString() + ".html";
                sw = new StreamWriter(HtmlFile, false, System.Text.Encoding.UTF8);
                if (sw == null) return;
                string txt = Path.GetFileName(HtmlFile);
                sw.WriteLine(HtmlHeader(c));
                object[] names = new object[1000];
                
                err=m_GP.Open(null);
                if (err != 0) MessageBox.Show("Erreur GridsToHTML");
                string req = "SELECT nom FROM t_societes WHERE nom LIKE '" + c.ToString() + "%' ORDER BY nom";
                err = m_GP.ExecuteReader(req, names, 1000);
                if (err > 0)
                {
                    MessageBox.Show(m_GP.ErrorMsg);
                    m_GP.Close();
                    sw.Close();
                    return;
                }
                int cpt = 0;
                for (int i = 0; i < names.Length; i++)
                {
                    if (names[i]==null) break;
                    string s = (string)names[i];
                    // An empty name is looked up as "SansNom".
                    if (s.Length == 0) s = "SansNom";
                    CompanyToHTML(DGVContacts, sw, s);
                    cpt++;
                }
                m_GP.Close();
                if (cpt == 0) sw.Write("Aucune société à la lettre " + c.ToString() + " !");
                sw.WriteLine("</body></html>\r\n");
                sw.Close();
                if (c == 'Z') break;
                if (c == '9') c = 'A';
                else c++;
            }

            MessageBox.Show("Les fichiers de " + PathName + " sont prêts à être publiés sur votre site Web");

        }

        /// <summary>
        /// Works like GridsToHTML but reports a status instead of a closing message. It returns 1
        /// when the index writer is null, 2 when a page writer is null or a query fails, and 0
        /// after all 36 pages. A failed Open shows a message only when Open returns exactly 1.
        /// </summary>
        public static int GridsToHTML2(DataGridView DGVContacts, string PathName, DataGridView DGVCompany)
        {

            int Max = DGVCompany.Rows.Count-1;
            bool Sel = DGVCompany.SelectedRows.Count != 0;
            if (Sel) Max = DGVCompany.SelectedRows.Count;
            int err = HtmlClass.CreateCss("style1.css");
            string HtmlFilePath = PathName + "\\index.html";
            StreamWriter sw = new StreamWriter(HtmlFilePath, false, System.Text.Encoding.UTF8);
            if (sw == null) return 1;
            sw.WriteLine(HtmlHeader('*'));
            sw.WriteLine("</body></html>\r\n");
            sw.Close();
			m_GP.SetYodaConnection(null); 

            for (char c = '0'; c <= 'Z';)
            {
                string HtmlFile = PathName +"\\"+ c.ToString() + ".html";
                sw = new StreamWriter(HtmlFile, false, System.Text.Encoding.UTF8);
                if (sw == null) return 2;
                string txt = Path.GetFileName(HtmlFile);
                sw.WriteLine(HtmlHeader(c));
                object[] names = new object[1000];
                
                err=m_GP.Open(null);
                if (err == 1) MessageBox.Show("Erreur GridsToHTML2");
                string req = "SELECT nom FROM t_societes WHERE nom LIKE '" + c.ToString() + "%' ORDER BY nom";
                err = m_GP.ExecuteReader(req, names, 1000);
                if (err > 0)
                {
                    MessageBox.Show(m_GP.ErrorMsg);
                    m_GP.Close();
                    sw.Close();
                    return 2;
                }
                int cpt = 0;
                for (int i = 0; i < names.Length; i++)
                {
                    if (names[i]==null) break;
                    string s = (string)names[i];
                    if (s.Length == 0) s = "SansNom";
                    CompanyToHTML(DGVContacts, sw, s);
                    cpt++;
                }
                m_GP.Close();
                if (cpt == 0) sw.Write("Aucune société à la lettre " + c.ToString() + " !");
                sw.WriteLine("</body></html>\r\n");
                sw.Close();
                if (c == 'Z') break;
                if (c == '9') c = 'A';
                else c++;
            }
            return 0;
        }

        /// <summary>
        /// Returns null when the folder dialog is cancelled; otherwise it writes the pages and
        /// returns the chosen folder.
        /// </summary>
        public static string ExportHTML(DataGridView DGVContacts,FolderBrowserDialog FolderDialog,DataGridView DGVCompany)
        {
            if (FolderDialog.ShowDialog() != DialogResult.OK) return null;
            GridsToHTML(DGVContacts, FolderDialog.SelectedPath, DGVCompany);
            return FolderDialog.SelectedPath;
        }

        /// <summary>
        /// Skips the dialog and returns GridsToHTML2's status.
        /// </summary>
        public static int ExportHTML2(DataGridView DGVContacts, string DirPath, DataGridView DGVCompany)
        {
            return GridsToHTML2(DGVContacts, DirPath, DGVCompany);
        }

        /// <summary>
        /// HTML asks for a path with SaveFileHTML, GeocodeurAuto always writes google.php in the
        /// current directory without asking, and every other mode uses the CSV dialog. A null path
        /// stops here. CSV_GMail goes to ExportGMail; every other mode, HTML included, goes to
        /// ExportCSV.
        /// </summary>
        public static void ExportYODA(DataGridView DGVContacts, SaveFileDialog saveFileDialog1, ExportMode Mode, DataGridView DGVCompany, DataGridView DGVCustom = null)
        {
            string PathName=null;

            if (Mode == ExportMode.HTML) PathName=SaveFileHTML(saveFileDialog1);
            else if (Mode == ExportMode.GeocodeurAuto) PathName=Environment.CurrentDirectory + "\\google.php";
            else PathName=SaveFileDialogCSV(saveFileDialog1);
            if (PathName == null) return;

            if (Mode == ExportMode.CSV_GMail)
                ExportGMail(DGVContacts, PathName,DGVCompany);
            else
                ExportCSV(DGVContacts, PathName, Mode, DGVCompany, DGVCustom);
        }
		
		/// <summary>
		/// Fourteen columns, each ending with ";", mixing fixed labels with labels read from the
		/// "Societes" and "CUSTOM" sections of CConfig. They pair by position with the fourteen
		/// fields of MakeBelnenorLine.
		/// </summary>
		private static string MakeHeaderBelnenor()
		{
			string Line = "ID; Groupe;"+
			CConfig.GetValue("Societes","COL_SOCIETE")+";"+
			CConfig.GetValue("Societes","COL_WEBSITE")+";"+
			CConfig.GetValue("Societes","COL_CA")+";"+
			"No Devis;"+
			"No Facture;"+
			"Adresse Chantier; "+
			"Resp de chantier; "+
			CConfig.GetValue("CUSTOM","LABEL7")+";"+
			CConfig.GetValue("CUSTOM","LABEL8")+";"+
			CConfig.GetValue("CUSTOM","LABEL11")+";"+
			CConfig.GetValue("CUSTOM","LABEL12")+";"+
      CConfig.GetValue("CUSTOM","LABEL13")+";";
			return Line;
		}
		
		/// <summary>
		/// Company and Custom must be non-null. champ0, champ1 and champ2 share one field, joined
		/// by spaces. In the "dd/MM/yyyy" format, "/" is replaced by the current culture's date
		/// separator.
		/// </summary>
		private static string MakeBelnenorLine(CCompany Company,CCustom Custom)
		{
			string Line = Company.id.ToString() + ";"+
			Company.Groupe +";"+
			Company.Nom+";"+
			Company.Website+";"+
			Company.ca+";"+
			Company.effectif+";"+
			Company.status+";"+
			Custom.champ0+" "+Custom.champ1+" "+Custom.champ2+";"+
			Custom.champ4+";"+
			Company.dernierRV.ToString("dd/MM/yyyy")+";"+
			Company.prochainRV.ToString("dd/MM/yyyy")+";"+
			Custom.champ11+";"+
			Custom.champ12+";"+
			Custom.champ13+";";
			
			return Line;
		}
		
		/// <summary>
		/// Writes the header, then one line per selected row, whatever the selection count. At the
		/// first company with no custom record it shows the id, closes the file with the lines
		/// written so far and returns without the count message. Cell 0 must hold a boxed int.
		/// </summary>
		public static void ExportBelnenor(DataGridView DGV, SaveFileDialog FD)
		{
			string PathName=SaveFileDialogCSV(FD);       
			m_SW=OpenFileWriterUTF8(PathName);
			if (m_SW == null) return;
			int LenCompanies = DGV.Rows.Count;
            bool SelectedRows = DGV.SelectedRows.Count > 1;
            if (SelectedRows) LenCompanies = DGV.SelectedRows.Count;
			string Line=MakeHeaderBelnenor();
			m_SW.WriteLine(Line);
      int nlines = 0;
			m_GP.Open(null);
			foreach (DataGridViewRow Row in DGV.SelectedRows)
			{
				int id = (int)Row.Cells[0].Value;
				CCustom Custom=m_GP.GetCustom(id);
				if(Custom==null)
				{
					MessageBox.Show("Pas de custom pour "+id.ToString());
					m_SW.Close();
					m_GP.Close();
					return;
				}
				CCompany Company=m_GP.GetCompany(id);
				string CompanyLine=MakeBelnenorLine(Company,Custom);
				m_SW.WriteLine(CompanyLine);
                nlines++;
			}
			m_SW.Close();
			m_GP.Close();
            string s = "Enregistré " + nlines.ToString() + " lignes dans le fichier " + PathName;
            MessageBox.Show(s);
		}

    /// <summary>
    /// Each query returns a flat list that is read three values at a time as mail, nom, prenom; a
    /// line is written on every third value. For example, [m1,n1,p1,m2,n2,p2] gives two lines, and
    /// an incomplete final group is dropped.
    /// </summary>
    public static void ExportCSVNamesMails(DataGridView DGV, SaveFileDialog FD)
    {
      string PathName = SaveFileDialogCSV(FD);
      m_SW = OpenFileWriterUTF8(PathName);
      if (m_SW == null) return;
      int LenCompanies = DGV.Rows.Count;
      bool SelectedRows = DGV.SelectedRows.Count > 1;
      if (SelectedRows) LenCompanies = DGV.SelectedRows.Count;
      m_SW.WriteLine("Mail;Nom;Prenom");
      int nlines = 0;
      m_GP.Open(null);
      foreach (DataGridViewRow Row in DGV.SelectedRows)
      {
        int id = (int)Row.Cells[0].Value;
        string Req = "SELECT mail, nom, prenom FROM t_contacts WHERE id_societe=" + id.ToString();
        List<string> Values = m_GP.GetMyStringList(Req);
        int i = 0;
        string mail = "";
        string nom = "";
        string prenom = "";
        foreach (string s in Values)
        {
          switch (i % 3)
          {
            case 0: mail = s; break;
            case 1: nom = s; break;
            case 2: prenom = s; m_SW.WriteLine(mail + ";" + nom + ";" + prenom); nlines++; break;
          }
          i++;
        }
      }
      m_SW.Close();
      m_GP.Close();
      MessageBox.Show("Enregistré " + nlines.ToString() + " lignes dans le fichier " + PathName);
    }


    #region Utils
    /// <summary>
    /// Starts the dialog in ".\"; a non-zero status from Browse.CSVWrite shows a French and an
    /// English message with that folder and returns null, otherwise the chosen file name is
    /// returned.
    /// </summary>
    public static string SaveFileDialogCSV(SaveFileDialog FD)
        {
            string Dir = @".\";
            if (Browse.CSVWrite(FD, Dir) != 0)
            {
                Local.MsgBox("Le fichier n'est pas accessible : ", "File cannot be accessed", Dir);
                return null;
            }
            return FD.FileName;
        }

        /// <summary>
        /// Same as SaveFileDialogCSV, but through Browse.HTMLWrite.
        /// </summary>
        public static string SaveFileHTML(SaveFileDialog FD)
        {
            string Dir = @".\";
            if (Browse.HTMLWrite(FD, Dir) != 0)
            {
                Local.MsgBox("Le fichier n'est pas accessible : ", "File cannot be accessed", Dir);
                return null;
            }
            return FD.FileName;
        }
        #endregion
    }
}
