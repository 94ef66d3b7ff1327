/*
 * Imports a delimited text file of companies, one per line, into the database through m_GP,
 * turning each parsed line into a company, an action that carries a free-text column, and a
 * contact. Set must supply m_GP before LoadFile is called. LoadFile opens the connection, reads a
 * copy of the file, and for each line calls CompanyFromText and then ContactFromText. Both parsers
 * share m_Columns and m_Token with GetNext, so they must run one after the other on the same line.
 * m_LineCount is also read by the progress thread that LoadFile starts every 500 stored lines.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ELMERIA;
using SoltiLib;
using SoltiSQL;
using Solti;
using System.IO;
using YodaLib;

namespace YODA
{
    static public class CImportProduct
    {
        const int MAX_IMPORT = 20000;
        /// <summary>
        /// Database access used by LoadFile and InsertCompany; it stays null until Set is called.
        /// </summary>
        static private LibSQL_YODA m_GP = null;
        /// <summary>
        /// Starts at 1 and rises only after a company line has been stored, so header, empty and
        /// unparsed lines are not counted.
        /// </summary>
        static private int m_LineCount = 0;
        static private Thread m_Thread = null;
        /// <summary>
        /// Maps a logical field position to a token index in the current line; -1 means the field
        /// is absent from the file.
        /// </summary>
        static List<int> m_Columns = null;
        /// <summary>
        /// Tokens of the line being parsed, read by GetNext.
        /// </summary>
        static string[] m_Token = null;
        /// <summary>
        /// Last parse error text, rebuilt by CompanyFromText and ContactFromText when a field
        /// fails.
        /// </summary>
        static string m_ErrorMsg = "";
      
        static public void Set(LibSQL_YODA GP)
        {
            m_GP = GP;
        }


        static public void LaunchThread()
        {
           
            // Each call starts a new thread, and the previous one is not kept.
            m_Thread=new Thread(new ThreadStart(MethodeThread));
            m_Thread.Start();
        }


        static public  void MethodeThread()
        {
            // Runs on its own thread, so the import loop does not wait for the OK button. It reads
            // m_LineCount when the box is built, which may be later than the launch.
            MessageBox.Show("Importation de " + (m_LineCount - 1).ToString() + " enregistrements réussie");
        }

 
        static bool IsHeaderProduct(string Line)
        {
          // A first line counts as a header only when it contains both words; the check is a plain
          // substring match anywhere in the line.
          if(!Line.Contains("Famille"))        return false;
          if(!Line.Contains("Mini"))           return false;
          return true;
        }
      

        /// <summary>
        /// Returns the code from CreateCompany. A positive code first shows the failing line number
        /// and the database error, then returns the code unchanged.
        /// </summary>
        static int  InsertCompany(ELMERIA.CCompany Company,string  Line)
        {
            int n = 0;

            // 1 Try to create company
            n = m_GP.CreateCompany(Company);
            if (n > 0)
            {   // 1.1 create failed
                Solti.Local.MsgBox("Erreur sur la ligne " +m_LineCount.ToString()+"\r\n","Error line\r\n", Line);
                Solti.Local.MsgBox(m_GP.ErrorMsg);
                return n;
            }
            return n;
        }
        static string MessageFilter(string Line)
        {
            // Vertical tabs (line breaks within a cell) become spaces.
            Line = Line.Replace("\v", " ");
            // Quotes of either kind become spaces, so no quote character reaches the stored text.
            Line = Line.Replace("'", " ");
            Line = Line.Replace("\"", " ");
            return Line;
        }
      
        static private string GetNext(int col)
        {
            // col is a logical field position that Columns maps to a token index; with the default
            // identity map, col 3 reads token 3. An index past the end of m_Columns throws, and
            // the callers catch that.
            int colnum = m_Columns[col];
            if (colnum == -1) return "";
            // A line with fewer tokens than the mapped index yields an empty field rather than an
            // exception.
            if (colnum >= m_Token.Length) return "";
            return m_Token[colnum];
        }

        static public CCompany CompanyFromText(string Line, int Num, List<int> Columns, char Sep, ref CAction Action)
        {
            m_Columns = Columns;
            CCompany Company = new CCompany();
            m_Token = Line.Split(Sep);
            if (m_Token.Length == 0) return null;
            int n = 0; 
            int  nCol = m_Token.Length;

            try
            {
                // When CConfig.Groupe is set, every later field shifts by one position, which is
                // why ContactFromText starts at 15 instead of 14.
                if (CConfig.Groupe)         Company.Groupe =     GetNext(n++);
                Company.Nom   =          GetNext(n++);
                Company.Website =             GetNext(n++);
                Company.activite = GetNext(n++);
                Company.ca =       GetNext(n++);
                Company.effectif = GetNext(n++);
                Company.status =   GetNext(n++);
                // These two positions are skipped without reading, but they still count toward the
                // 14 (or 15) positions before the contact fields.
                n++;// lien
                n++;// groupesociete
                Company.adresse = GetNext(n++);
                Company.cp =      GetNext(n++);
                Company.ville =   GetNext(n++);
                Company.pays =    GetNext(n++);
                Company.documents = GetNext(n++);
                // The last company position holds the action text, which is returned through the
                // ref parameter.
                Action.texte    = GetNext(n++);

            }
            catch
            {
                // n already points past the failing position, because n++ runs before GetNext
                // does. The first message is then replaced, so only the field or missing-column
                // text plus the line survive.
                m_ErrorMsg = "Format incorrect ligne " + Num.ToString() + " colonne " + n.ToString()+"\r\n";
                if(nCol>n)      m_ErrorMsg = "Champ " + m_Token[n].ToString() + " incorrect\r\n";
                else             m_ErrorMsg = "Colonne " + n.ToString() + " manquante\r\n";
                m_ErrorMsg  += Line+"\r\n";
                Company = null;
            }
            return Company;
        }
        static public CContact ContactFromText(string Line, int Num, List<int> Columns, char Sep)
        {
            m_Columns = Columns;
            CContact Contact = new CContact();
            m_Token = Line.Split(Sep);
            if (m_Token.Length == 0) return null;
            // Contact fields follow the company positions: nom at 14, prenom at 15 and so on up to
            // listes at 20, or 15 to 21 with Groupe.
            int n = 14;
            if (CConfig.Groupe) n = 15;
            int nCol = m_Token.Length;
            try
            {
                Contact.nom     = GetNext(n++);
                Contact.prenom  =  GetNext(n++);
                Contact.poste   =  GetNext(n++);
                Contact.poste = SoltiLib.Tools.CutString(Contact.poste, 48);
                Contact.mail    =  GetNext(n++);
                Contact.tel1    =  GetNext(n++);
                Contact.tel1 = SoltiLib.Tools.CutString(Contact.tel1, SoltiTel.MAX_LENGTH);
                Contact.tel2    =  GetNext(n++);
                Contact.tel2 = SoltiLib.Tools.CutString(Contact.tel2, SoltiTel.MAX_LENGTH);
                Contact.listes  =  GetNext(n++);
                Contact.listes = SoltiLib.Tools.CutString(Contact.listes, 24);
            }
            catch
            {
                m_ErrorMsg = "Format incorrect ligne " + Num.ToString() + " colonne " + n.ToString() + "\r\n";
                if (nCol > n) m_ErrorMsg = "Champ " + m_Token[n].ToString() + " incorrect\r\n";
                else m_ErrorMsg = "Colonne " + n.ToString() + " manquante\r\n";
                m_ErrorMsg += Line + "\r\n";
                Contact = null;
            }
            return Contact;
        }
        static public int LoadFile(string Name, List<int> Format,char Separator)
        {
            // Returns 0 on a normal end, 1 when an exception stops the import, or the positive
            // code from Open.
            int n = 0;// ret
            int nFailed = 0;
            m_LineCount = 1;
            string Line = "";
            int nDouble = 0;
            if (Format == null)
            {
                // With no format, the identity map of 30 positions reads each field from the token
                // of the same index, which covers the 21 positions used with Groupe.
                Format = new List<int>();
                for (int i = 0; i < 30; i++) Format.Add(i);
            }
            // 1 Open file
            n = m_GP.Open();
            if (n > 0) return n;

            System.IO.StreamReader sr = null;
            try
            {
                // The source is copied over any previous TEMP/import.txt and the copy is read. The
                // TEMP folder under the current directory must exist, or File.Copy throws and the
                // catch ends the import.
                string Temp = "TEMP/import.txt";
                File.Copy(Name, Temp, true);
                // CConfig.ImportCSV_UTF7 equal to 0 selects UTF-8; any other value selects UTF-7.
                if (CConfig.ImportCSV_UTF7 == 0)
                    sr = new System.IO.StreamReader(Temp, System.Text.Encoding.UTF8);
                else
                    sr = new System.IO.StreamReader(Temp, System.Text.Encoding.UTF7);
                while (true)
                {
                    Line = SoltiFile.MyReadLine(sr, 13000);
                    if (Line == null) break;
                    // An empty line, such as a trailing blank row, holds no company.
                    if (Line.Length == 0) continue;
                    if (Line[0] < '0' && Line[0] != Separator) MessageBox.Show("" + Line[0]);

                    // Only the first line can be a header, since m_LineCount stays 1 until a
                    // company is stored; a header line is skipped, not imported.
                    if (m_LineCount == 1 && IsHeaderProduct(Line))
                    {
                        if(Line.Contains("Id"))
                        {
                           MessageBox.Show("Les identifiants de la colonne 'Id' sont ignorés");
                        }
                        
                    }
                    else
                    {
                        Line = MessageFilter(Line);
                        CAction Action = new CAction(); 
                        CCompany Company = CompanyFromText(Line, m_LineCount, Format, Separator, ref Action);
                        if (Company == null)
                        {
                            Solti.Local.MsgBox("Impossible d'analyser la société");
                            // nFailed is tested before it rises, so four unparsed lines are
                            // tolerated and the fifth stops the loop.
                            if (nFailed++ > 3) 
                            {
                                break;
                            }
                        }
                        if (Company != null)
                        {
                            // Merge mode (ImportSocietes 0) reuses a company with the same Nom and
                            // counts it in nDouble; any other value always creates a new company.
                            if (CConfig.ImportSocietes == 0)// MERGE
                            {
                                 CCompany CompanyPointed = m_GP.GetCompanyByName(Company.Nom);
                                if (CompanyPointed == null)
                                   n = m_GP.CreateCompany(Company);
                                else
								{
                                	nDouble++;
								}
                            }
                            else
                                n = m_GP.CreateCompany(Company);
                            if (n != 0)
                            {
                                m_GP.Error();
                                Solti.Local.MsgBox("Impossible de créer la société" + "\r\n" + Line);
                                break;
                            }

                            // The database id: in merge mode the company found by name, else the
                            // one just created, the highest id, even when the name is already used.
                            Company = CConfig.ImportSocietes == 0 ? m_GP.GetCompanyByName(Company.Nom) : m_GP.GetCompany(m_GP.GetMaxID("t_societes"));
                            // insert action
                            Action.id_societe = Company.id;
                            // Every stored line inserts one action, even when the text field is
                            // empty.
                            m_GP.InsertAction(Action);


                            // The value before the increment is tested, so the thread starts at
                            // the 500th, 1000th and later stored lines. After the 500th line
                            // m_LineCount holds 501, which the message shows as 500.
                            if ((m_LineCount++) % 500 == 0)
                                LaunchThread();

                            // A contact is created for each parsed line, with empty fields where
                            // the file has none, and is linked to the company just stored or
                            // matched.
                            CContact Contact = ContactFromText(Line, m_LineCount, Format, Separator);
                            if (Contact != null)
                            {
                                // 3 si contact à importer
                                CCompany CompanyContact = m_GP.GetCompany(Company.id);
                                Contact.id_societe = CompanyContact.id;

                                n = m_GP.CreateContact(Contact);
                                if (n != 0)
                                {
                                    m_GP.Error();
                                    Solti.Local.MsgBox("Impossible de créer le contact" + "\r\n" + Line);
                                    break;
                                }

                            }
                        }
                    }
                }

                sr.Close();
                n = 0;
            }
            catch(Exception e)
            {
                // An exception ends the whole import: the reader is closed, the message and the
                // last line read are shown, and the result is 1.
                if (sr != null) sr.Close();
                Solti.Local.MsgBox("Erreur ","Error ", e.Message);
                MessageBox.Show(Line);
                n = 1;
            }
            m_GP.Close();
            // m_LineCount began at 1, so after three stored lines it holds 4, and this step leaves
            // 3, the number reported.
            m_LineCount--;
            if (n == 0)         Solti.Local.MsgBox(m_LineCount.ToString()+" lignes importées",m_LineCount.ToString()+"lines imported","");
			if(CConfig.ImportSocietes == 0)
			{
				// nDouble counts the lines whose company name already existed in merge mode.
				MessageBox.Show(nDouble.ToString()+" contacts sont ajoutés à une enteprise existante");
			}
            return n;
        }
      

    }
}
