/*
 * Shows the company table in a grid and drives the form's searches, edits, deletes, printing,
 * export, backups and side windows. The constructor reads the debug, write-access and ini settings
 * and sets the connection string. Form1_Load then restores the search-box history, checks the
 * action table, lays out and renames the search controls, loads the default query and runs the
 * backup, which runs at most once per half-day. Each search control maps to a case number that
 * Search turns into a query, and RefreshFromDB loads that query into a fresh DataTable shown
 * through bindingSource1. Actions that change data reload m_LastLoadRequest afterwards, and
 * CloseYoda saves the history and column widths before closing.
 */
namespace ELMERIA
{
    using SoltiDoc;
    using SoltiLib;
    using SoltiSQL;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Text;
    using System.Windows.Forms;
    using YODA;
    using YodaLib;

    public class FormCompany : Form
    {
        /// <summary>
        /// Data-access object shared by the whole form and passed to some child windows through
        /// their Set calls. Most methods call Open before their queries and Close after them, but
        /// RefreshFromDB and ShowToDo call LoadTable1 without that bracket.
        /// </summary>
        private LibSQL_YODA m_GP = new LibSQL_YODA();
        /// <summary>
        /// Files that keep each search box's typed history between runs. Form1_Load reads them back
        /// on every run except the first, and CloseYoda writes all nine before closing. They sit
        /// under the TEMP folder of the current directory.
        /// </summary>
        private string COMBO_FILE_COMPANY = ".\\TEMP\\Combo1.txt";
        private string COMBO_FILE_CONTACT = ".\\TEMP\\Combo2.txt";
        private string COMBO_FILE_ACTION = ".\\TEMP\\Combo3.txt";
        private string COMBO_FILE_ACTIVITE = ".\\TEMP\\Combo4.txt";
        private string COMBO_FILE_STATUS = ".\\TEMP\\Combo5.txt";
        private string COMBO_FILE_MAIL = ".\\TEMP\\Combo6.txt";
        private string COMBO_FILE_COUNTRY = ".\\TEMP\\Combo7.txt";
        private string COMBO_FILE_CA = ".\\TEMP\\Combo8.txt";
        private string COMBO_FILE_EFFECTIF = ".\\TEMP\\Combo9.txt";
        /// <summary>
        /// Text file that buttonPrint_Click rewrites on each print and then hands to CFilePrinter.
        /// The path is relative to the current directory.
        /// </summary>
        private string FILE_NAME = ".\\societes.txt";
        /// <summary>
        /// Company count below which TestProtection lets the user through without a licence. At 50
        /// companies or more the licence is checked.
        /// </summary>
        private int MAX_PRODUCTS_FREE = 50;
        /// <summary>
        /// Passed to Tools.LoadComboBox and LoadComboBox3 as the last argument for each history
        /// box.
        /// </summary>
        private int MAX_PRODUCTS_USER = 200;
        /// <summary>
        /// Base query for the Refresh button and the first load. The constructor appends the sort
        /// order only when yoda.ini opened. With ALPHA set the query ends in "ORDER BY nom ASC",
        /// otherwise in "ORDER BY id DESC".
        /// </summary>
        private string m_DefaultLoadRequest = "select * from t_societes";
        /// <summary>
        /// Query reloaded after the tools window, deletes and the request window. Search cases 0, 1
        /// and 8 and CreateCompany overwrite it, while the other searches leave it alone. A later
        /// reload can therefore show a different list than the one on screen.
        /// </summary>
        private string m_LastLoadRequest = "select * from t_societes";
        public bool m_French = true;
        private bool abort = false;
        /// <summary>
        /// When true, CloseYoda skips its "quit?" confirmation. Read from the Exit key of the
        /// Divers section.
        /// </summary>
        private bool m_FastExit = false;
        /// <summary>
        /// Set when the UMIH key is non-zero. RefreshFromDB then hides the "ca" column on the first
        /// display.
        /// </summary>
        private bool m_Beldatia = false;
        /// <summary>
        /// Read from VERBOSE. Form1_Load only asks about a second running instance when this is
        /// true.
        /// </summary>
        private bool m_Verbose = false;
        /// <summary>
        /// Read from ALPHA. It chooses name order over newest-first in the default query and in
        /// CreateCompany, and decides which end of the grid gets selected after a creation.
        /// </summary>
        private bool m_Alpha = false;
        /// <summary>
        /// Designer size of the form, recorded by the constructor right after InitializeComponent.
        /// </summary>
        private Size m_InitialWindow = new Size(0, 0);
        private Size m_BigWindow = new Size(0, 0);
        /// <summary>
        /// True for the whole of Form1_Load. While it is set SearchFromCombo does nothing, so combo
        /// events raised while the boxes are filled run no query.
        /// </summary>
        private bool m_Loading = false;
        /// <summary>
        /// Configured header texts, filled for indexes 0 to 13 in Form1_Load and read by
        /// RenameButton. A null entry keeps the designer caption.
        /// </summary>
        private string[] m_ColumnHeader = new string[20];
        /// <summary>
        /// Background-colour helpers for the status, CA and staff-count columns. They are created
        /// and loaded in Form1_Load before the first query, and dataGridView1_CellPainting calls
        /// them for each data cell of those columns.
        /// </summary>
        private CColorColumn m_StatusColumn;
        private CColorColumn m_CaColumn;
        private CColorColumn m_EffectifColumn;
        private const int WINDOW_X = 0x430;
        private const int WINDOW_Y = 610;
        private bool m_DebugMode = false;
        /// <summary>
        /// Pixel gap that MoveXControl leaves after each visible search button.
        /// </summary>
        private int X_SPACE = 8;
        /// <summary>
        /// Set by Form1_Load on a first run so that CloseYoda can remind the user to create a
        /// shortcut.
        /// </summary>
        private bool m_FirstRun = false;
        /// <summary>
        /// Makes RefreshFromDB run its caption and column setup once, on the first load only.
        /// </summary>
        private bool m_FirstDisplay = true;
        /// <summary>
        /// Starts at Minimized so that the first Normal or Maximized resize differs from it and
        /// runs the sizing code.
        /// </summary>
        private FormWindowState LastWindowState = FormWindowState.Minimized;
        private bool m_FirstRefresh = true;
        /// <summary>
        /// Shared reader, so AnalyseRow continues from the line where AnalyseImpots found a marker.
        /// </summary>
        private StreamReader m_Reader = null;
        /// <summary>
        /// Grid column indexes painted by dataGridView1_CellPainting. They are static, and the
        /// constructor adds one to each when CConfig.Groupe is on, because a group column then
        /// comes second. CA moves from 4 to 5, staff count from 5 to 6, and status from 6 to 7.
        /// </summary>
        private static int COLUMN_CA = 4;
        private static int COLUMN_EFFECTIF = 5;
        private static int COLUMN_STATUS = 6;
        private IContainer components = null;
        private DataGridView dataGridView1;
        private BindingSource bindingSource1;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private ComboBox comboBoxContact;
        private ComboBox comboBoxSociete;
        private ComboBox comboBoxMail;
        private ComboBox comboBoxAction;
        private FlowLayoutPanel flowLayoutPanel1;
        private ComboBox comboBoxOther;
        private TextBox textBoxPostal;
        private ComboBox comboBoxActivity;
        private ComboBox comboBoxStatus;
        private PictureBox pictureBoxLogo;
        private ComboBox comboBoxGroup;
        private ComboBox comboBoxCountry;
        private ComboBox comboBoxID;
        private Label labelCount;
        private RButton buttonCA;
        private ComboBox comboBoxCA;
        private RButton buttonRefresh;
        private RButton buttonQuit;
        private RButton buttonNew;
        private RButton buttonTools;
        private RButton buttonHelp;
        private RButton buttonRequest;
        private RButton buttonToDo;
        private RButton buttonMailing;
        private RButton buttonPrint;
        private RButton buttonAction;
        private RButton buttonActivity;
        private RButton buttonStatus;
        private RButton buttonSociete;
        private RButton buttonContact;
        private RButton buttonMail;
        private RButton buttonOther;
        private RButton buttonPostal;
        private RButton buttonExport;
        private RButton buttonGroup;
        private RButton buttonCountry;
        private RButton buttonDelete;
        private RButton buttonID;
        private RButton buttonEffectif;
        private ComboBox comboBoxEffectif;
        private RButton rButtonProspect;
        private RButton rButtonCompta;
        private RButton ButtonDetails;
        private ComboBox comboBoxDetails;

        public FormCompany()
        {
            // A debug.txt file in the current directory turns on tracing into that same file, and
            // its path is shown once.
            string fileName = Environment.CurrentDirectory + @"\debug.txt";
            if (File.Exists(fileName))
            {
                this.m_DebugMode = true;
                CLog.FileName = fileName;
                CLog.Trace("Mode DEBUG");
                MessageBox.Show(fileName);
            }
            // Write test in the current directory. When it fails the form only warns and goes on
            // loading.
            if (!this.IsReadWrite())
            {
                MessageBox.Show("Pas de droit d'écriture à cet emplacement!\r\nContactez 01.23.45.67.89 pour une aide à l'installation");
            }
            // Checks that soltilib.dll is in the current directory. Application.Exit only asks the
            // message loops to end, so the rest of the constructor still runs.
            if (!File.Exists(@".\soltilib.dll"))
            {
                MessageBox.Show("Le fichier Soltilib.dll n'est pas installé");
                Application.Exit();
            }
            if (this.m_DebugMode)
                CLog.Trace("InitializeComponent");
            this.InitializeComponent();
            // Recorded before any sizing code runs, so it holds the designer size.
            this.m_InitialWindow = base.Size;
            if (CConfig.DEBUG)
                MessageBox.Show("Initial Windows X = " + this.m_InitialWindow.Width + " Y = " + this.m_InitialWindow.Height);
            if (this.m_DebugMode)
                CLog.Trace("Open YODA.ini");
            // The grid stays bound to bindingSource1 for the life of the form. RefreshFromDB only
            // swaps the binding source's DataSource.
            this.dataGridView1.DataSource = this.bindingSource1;
            // The settings block below runs only when Open returns 0. Any other result leaves the
            // default query unsorted and the column indexes unshifted.
            int iniResult = CConfig.Open(@".\yoda.ini");
            if (this.m_DebugMode)
                CLog.Trace("yoda.ini OK");
            CConfig.ChangeAppearance(this);
            if (this.m_DebugMode)
                CLog.Trace("Get Connection");
            // Jet OLE DB connection to YODA.mdb in the current directory, passed as the default
            // when the Connection key of DIVERS is read.
            string conString = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=YODA.mdb";
            conString = CConfig.GetValue("DIVERS", "Connection", conString);
            this.m_GP.SetConnexionString(conString);
            if (this.m_DebugMode)
                CLog.Trace("Start");
            this.Text = " YODA (C) Vendco 2020 - v " + CConfig.VERSION;
            if (iniResult == 0)
            {
                string entity = CConfig.GetValue("Divers", "ENTITE");
                this.m_Alpha = CConfig.GetBoolValue("DIVERS", "ALPHA", 0);
                if (this.m_Alpha)
                    this.m_DefaultLoadRequest = this.m_DefaultLoadRequest + " ORDER BY nom ASC";
                else
                    this.m_DefaultLoadRequest = this.m_DefaultLoadRequest + " ORDER BY id DESC";
                if (CConfig.GetIntValue("Divers", "UMIH", 0) != 0)
                {
                    this.m_Beldatia = true;
                }
                // The shift happens after the ini opened, and Form1_Load later builds the three
                // CColorColumn helpers from the shifted values.
                if (CConfig.Groupe)
                {
                    COLUMN_CA++;
                    COLUMN_EFFECTIF++;
                    COLUMN_STATUS++;
                }
            }
            // These settings are read whether or not the ini opened.
            this.m_FastExit = CConfig.GetBoolValue("Divers", "Exit", 0);
            // Window colour for the grid, read from FENETRES in the Societes section, with a
            // built-in default.
            Color color = CConfig.GetColorValue("Societes", "FENETRES", 15663086);
            DGV.ChangeColor(this.dataGridView1, color);
            this.m_Verbose = CConfig.GetBoolValue("Divers", "VERBOSE", 0);
            CLog.Start();
        }

        /// <summary>
        /// Puts choice at the top of a history box unless the box already holds it. When the box
        /// has more than 20 entries, the entry at index 19 (0x13) is removed first. With 21
        /// entries, the removal leaves 20 and the insert brings the count back to 21.
        /// </summary>
        private void AddToCombo(ComboBox CB, string choice)
        {
            int count = CB.Items.Count;
            if (CB.Items.Contains(choice))
                return;
            if (count > 20)
                CB.Items.RemoveAt(0x13);
            CB.Items.Insert(0, choice);
        }

        /// <summary>
        /// Reads the downloaded page line by line. Each line containing labelPair starts a block
        /// that AnalyseRow reads from the same shared reader.
        /// </summary>
        private void AnalyseImpots(string FileName)
        {
            // The reader is kept in a field so that AnalyseRow reads on from the marker line. When
            // AnalyseRow returns, this loop resumes after that row's closing tag.
            this.m_Reader = new StreamReader(FileName);
            while (!this.m_Reader.EndOfStream)
            {
                string line = this.m_Reader.ReadLine();
                if (line.Contains("labelPair"))
                    this.AnalyseRow();
            }
            this.m_Reader.Close();
        }

        /// <summary>
        /// Reads lines until one contains "&lt;/tr&gt;" or the stream ends, showing the text of the
        /// first tag pair on each line. For "&lt;td&gt;Total&lt;/td&gt;", splitting on '&lt;' and
        /// '&gt;' gives "", "td", "Total", "/td", "", so parts[2] is "Total". A line with fewer
        /// than three parts shows nothing.
        /// </summary>
        private void AnalyseRow()
        {
            while (!this.m_Reader.EndOfStream)
            {
                string line = this.m_Reader.ReadLine();
                if (line.Contains("</tr>"))
                    return;
                string[] parts = line.Split(new char[] { '<', '>' });
                if (parts.Length > 2)
                    MessageBox.Show(parts[2]);
            }
        }

        /// <summary>
        /// Each search button passes its case number to SearchFromCombo. Search lists what each
        /// number queries.
        /// </summary>
        private void buttonAction_Click(object sender, EventArgs e)
        {
            this.SearchFromCombo(4, this.comboBoxAction);
        }

        private void buttonActivity_Click(object sender, EventArgs e)
        {
            this.SearchFromCombo(6, this.comboBoxActivity);
        }

        private void buttonCountry_Click(object sender, EventArgs e)
        {
            this.SearchFromCombo(9, this.comboBoxCountry);
        }

        private void ButtonCA_Click(object sender, EventArgs e)
        {
            this.SearchFromCombo(10, this.comboBoxCA);
        }

        private void buttonContact_Click(object sender, EventArgs e)
        {
            this.SearchFromCombo(2, this.comboBoxContact);
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            this.DeleteCompany();
        }

        private void buttonExplore_Click(object sender, EventArgs e)
        {
            this.EditWebSite();
        }

        private void button7_Click_1(object sender, EventArgs e)
        {
            this.EditCompany();
        }

        private void button6_Click(object sender, EventArgs e)
        {
            this.EditCompany();
        }

        private void ButtonEffectif_Click(object sender, EventArgs e)
        {
            this.SearchFromCombo(11, this.comboBoxEffectif);
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            // With Ctrl held, each selected row's id from cell 0 goes to ExportXML inside one
            // Open/Close pair, and the cast needs the cell to hold a boxed int. Without Ctrl,
            // FormTools exports the grid as shown.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                this.m_GP.Open(null);
                int count = this.dataGridView1.SelectedRows.Count;
                for (int i = 0; i < count; i++)
                {
                    int companyId = (int) this.dataGridView1.SelectedRows[i].Cells[0].Value;
                    this.ExportXML(companyId);
                }
                this.m_GP.Close();
            }
            else
            {
                // RefreshAll runs on the FormTools instance before Export, and the tools window
                // itself is not shown.
                FormTools tools = new FormTools();
                tools.RefreshAll();
                tools.Export(this.dataGridView1);
            }
        }

        private void buttonGroup_Click(object sender, EventArgs e)
        {
            this.SearchFromCombo(8, this.comboBoxGroup);
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // Ctrl+Help shows the current connection string instead of the help window.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                MessageBox.Show(this.m_GP.GetConnexionString());
            else
                this.EditHelp();
        }

        private void buttonID_Click(object sender, EventArgs e)
        {
            this.SearchFromCombo(0, this.comboBoxID);
        }

        private void buttonInvisible_Click(object sender, EventArgs e)
        {
        }

        private void buttonMail_Click(object sender, EventArgs e)
        {
            this.SearchFromCombo(3, this.comboBoxMail);
        }

        private void buttonMailing_Click_1(object sender, EventArgs e)
        {
            // The mailing window opens without blocking this form.
            F_Mailing mailing = new F_Mailing();
            mailing.Show();
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            this.CreateCompany(null);
        }

        private void buttonOther_Click(object sender, EventArgs e)
        {
            this.SearchOther();
        }

        private void buttonPostal_Click(object sender, EventArgs e)
        {
            this.SearchPostal();
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // Prints only the selected rows. With none selected, the user is told to select some
            // or press Ctrl-A.
            int count = this.dataGridView1.SelectedRows.Count;
            if (count == 0)
            {
                MessageBox.Show("Sélectionnez les sociétés à imprimer ou Ctrl-A");
            }
            else
            {
                if (Tools.MyQuestion(this, "Voulez-vous imprimer les " + count + " sociétés ? ", false))
                {
                    // Each selected row goes into the file as a line of underscores, then its
                    // 1-based number, then one line per cell formatted by
                    // CFilePrinter.FormattedLine with 64 (0x40) as the second argument. A null
                    // cell ends that row's output early.
                    StreamWriter writer = new StreamWriter(this.FILE_NAME);
                    int columnCount = this.dataGridView1.Columns.Count;
                    int rowNumber = 0;
                    for (int i = 0; i < count; i++)
                    {
                        rowNumber++;
                        writer.WriteLine("_____________________________________________________________");
                        writer.WriteLine(rowNumber.ToString());
                        for (int j = 0; j < columnCount; j++)
                        {
                            object value = this.dataGridView1.SelectedRows[i].Cells[j].Value;
                            if (value == null)
                                break;
                            writer.WriteLine(CFilePrinter.FormattedLine(value.ToString(), 0x40));
                        }
                    }
                    writer.Close();
                    CFilePrinter printer = new CFilePrinter();
                    // A non-zero result from Print shows an error message. The completion message
                    // follows in either case.
                    if (printer.Print(this.FILE_NAME) != 0)
                        MessageBox.Show("Erreur pendant l'impression");
                    MessageBox.Show("Impression terminée");
                }
            }
        }

        private void buttonQuit_Click(object sender, EventArgs e)
        {
            this.CloseYoda();
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            // Refresh always reloads the default query and drops the current search.
            this.RefreshFromDB(this.m_DefaultLoadRequest);
        }

        private void buttonSociete_Click(object sender, EventArgs e)
        {
            this.SearchCompany();
        }

        /// <summary>
        /// Ctrl+Request opens F_Beldatia on the shared database object. Otherwise the selection window
        /// opens without blocking and the last request is reloaded.
        /// </summary>
        private void buttonSqlRequest_Click(object sender, EventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                F_Beldatia beldatia = new F_Beldatia();
                beldatia.Set(this.m_GP);
                beldatia.ShowDialog();
            }
            else
            {
                FormSelection selection = new FormSelection();
                selection.Show();
                this.RefreshFromDB(this.m_LastLoadRequest);
            }
        }

        private void buttonStatus_Click(object sender, EventArgs e)
        {
            this.SearchFromCombo(7, this.comboBoxStatus);
        }

        private void buttonToDo_Click(object sender, EventArgs e)
        {
            this.ShowToDo();
        }

        private void buttonTools_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks, so the reload of m_LastLoadRequest runs after the tools window
            // closes and shows what it changed.
            FormTools tools = new FormTools();
            tools.m_French = this.m_French;
            tools.ShowDialog();
            this.RefreshFromDB(this.m_LastLoadRequest);
        }

        /// <summary>
        /// Returns 0 when SoltiDumpMySQL.dll is in the current directory and 1 otherwise.
        /// Sauvegarde calls it for SQL databases.
        /// </summary>
        private int BackupMySQL(int Stamp)
        {
            return ((!File.Exists("SoltiDumpMySQL.dll")) ? 1 : 0);
        }

        /// <summary>
        /// Handles double-clicks on data cells. The header row (RowIndex -1) and the row-header
        /// column (ColumnIndex -1) are ignored.
        /// </summary>
        private void CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;
            int columnIndex = e.ColumnIndex;
            if (columnIndex != -1)
            {
                // When a group column sits in second place, every later column moves one to the
                // right, so the index is shifted back. In the column order that UpdateRowFromDB
                // writes, 2 is then the website column and 13 the documents column in both
                // layouts.
                if (CConfig.Groupe)
                    columnIndex--;
                // The website column asks whether to open the site or the company form, and the
                // documents column opens the document path. Any other column opens the company
                // form.
                switch (columnIndex)
                {
                    case 2:
                        if (Tools.MyQuestion(this, "Ouvre le site Internet (Oui) sinon, ouvrir la fiche", "Open Website (Yes) or open company data (Non)"))
                        {
                            this.EditWebSite();
                            return;
                        }
                        this.EditCompany();
                        return;

                    case 13:
                        this.EditDocuments();
                        return;
                }
                this.EditCompany();
            }
        }

        /// <summary>
        /// With PROTECTION = 1, a confirmed quit renames the database file before closing. Ctrl+Quit
        /// renames it back, reloads the list and keeps the application open.
        /// </summary>
        private void CloseYoda()
        {
            if (CConfig.GetIntValue("DIVERS", "PROTECTION", 0) == 1)
            {
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    if (File.Exists(@".\YODA.dll"))
                    {
                        File.Move(@".\YODA.dll", @".\YODA.mdb");
                        this.RefreshFromDB(this.m_DefaultLoadRequest);
                    }
                    else
                        MessageBox.Show("Il n'y a pas de base protégée");
                    return;
                }
            }
            // With Ctrl held and a test file present at a fixed path, Quit instead shows each line
            // read by SoltiFile.MyReadLine along with its length. It then returns without closing.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control && File.Exists(@"c:\Vendco\test.txt"))
            {
                StreamReader reader = new StreamReader(@"c:\Vendco\test.txt", Encoding.UTF7, false);
                while (true)
                {
                    string line = SoltiFile.MyReadLine(reader, 13000);
                    if (line == null)
                    {
                        reader.Close();
                        return;
                    }
                    MessageBox.Show(line.Length.ToString() + ":" + line);
                }
            }
            // Asks for confirmation unless m_FastExit is set. A "No" returns before any file is
            // renamed or saved.
            if (!this.m_FastExit)
            {
                string message = Solti.Local.Msg("Voulez-vous quitter ? ", "Do you really want to close application ?");
                if (!Tools.MyQuestion(this, message, false))
                    return;
            }
            // The rename comes after the confirmation, so a cancelled quit leaves YODA.mdb in
            // place. A later Ctrl+Quit with PROTECTION on moves it back.
            if (CConfig.GetIntValue("DIVERS", "PROTECTION", 0) == 1)
                File.Move(@".\YODA.mdb", @".\YODA.dll");
            // The history is saved only on this path. Closing the window from its title bar goes
            // through FormCompany_FormClosing, which saves column widths but not the history and
            // does no renaming.
            Tools.SaveComboBox3(this.comboBoxSociete, this.COMBO_FILE_COMPANY);
            Tools.SaveComboBox3(this.comboBoxContact, this.COMBO_FILE_CONTACT);
            Tools.SaveComboBox3(this.comboBoxStatus, this.COMBO_FILE_STATUS);
            Tools.SaveComboBox3(this.comboBoxAction, this.COMBO_FILE_ACTION);
            Tools.SaveComboBox3(this.comboBoxActivity, this.COMBO_FILE_ACTIVITE);
            Tools.SaveComboBox3(this.comboBoxMail, this.COMBO_FILE_MAIL);
            Tools.SaveComboBox3(this.comboBoxCountry, this.COMBO_FILE_COUNTRY);
            Tools.SaveComboBox3(this.comboBoxCA, this.COMBO_FILE_CA);
            Tools.SaveComboBox3(this.comboBoxEffectif, this.COMBO_FILE_EFFECTIF);
            SoltiGrid.SaveColWidth3(this.dataGridView1, "societes");
            if (this.m_FirstRun)
            {
                MessageBox.Show("Installez un raccourci vers " + Environment.CurrentDirectory + "\\Yoda.exe\r\net copiez le sur le bureau pour relancer YODA la prochaine fois");
            }
            // base.Close raises FormClosing, which saves the column widths a second time, and
            // FormClosed, which calls CLog.Exit again.
            CLog.Exit();
            base.Close();
        }

        /// <summary>
        /// In each history box, Enter runs the same search as its button. Boxes that also have a
        /// SelectedIndexChanged handler run it when an entry is picked from the list.
        /// </summary>
        private void comboBoxAction_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchFromCombo(4, this.comboBoxAction);
        }

        private void comboBoxAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SearchFromCombo(4, this.comboBoxAction);
        }

        private void comboBoxActivity_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchFromCombo(6, this.comboBoxActivity);
        }

        private void comboBoxActivity_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SearchFromCombo(6, this.comboBoxActivity);
        }

        private void comboBoxCA_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchFromCombo(10, this.comboBoxCA);
        }

        /// <summary>
        /// Enter in the company box goes through SearchCompany, which can offer to create the
        /// company. Picking from its list only searches.
        /// </summary>
        private void comboBoxCompany_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchCompany();
        }

        private void comboBoxCompany_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SearchFromCombo(1, this.comboBoxSociete);
        }

        private void comboBoxContact_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchFromCombo(2, this.comboBoxContact);
        }

        private void comboBoxContact_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SearchFromCombo(2, this.comboBoxContact);
        }

        private void comboBoxCountry_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchFromCombo(9, this.comboBoxCountry);
        }

        private void comboBoxCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SearchFromCombo(9, this.comboBoxCountry);
        }

        private void comboBoxDetails_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchFromCombo(12, this.comboBoxDetails);
        }

        private void comboBoxDetails_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SearchFromCombo(12, this.comboBoxDetails);
        }

        private void comboBoxEffectif_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchFromCombo(11, this.comboBoxEffectif);
        }

        private void comboBoxGroup_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchFromCombo(8, this.comboBoxGroup);
        }

        private void comboBoxGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SearchFromCombo(8, this.comboBoxGroup);
        }

        private void comboBoxID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchFromCombo(0, this.comboBoxID);
        }

        private void comboBoxMail_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchFromCombo(3, this.comboBoxMail);
        }

        private void comboBoxMail_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SearchFromCombo(3, this.comboBoxMail);
        }

        /// <summary>
        /// Enter in this box goes through SearchOther, which sends text starting with a digit to
        /// the phone search. Picking from the list always runs the address search, case 5.
        /// </summary>
        private void comboBoxOther_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchOther();
        }

        private void comboBoxOther_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SearchFromCombo(5, this.comboBoxOther);
        }

        private void comboBoxStatus_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchFromCombo(7, this.comboBoxStatus);
        }

        private void comboBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SearchFromCombo(7, this.comboBoxStatus);
        }

        /// <summary>
        /// Inserts a company with only the given name first, then takes the highest id as the new
        /// id. This relies on no other insert happening between the two calls.
        /// </summary>
        private void CreateCompany(string Name)
        {
            // LicenseOK counts the companies and may refuse, in which case nothing is created.
            if (this.LicenseOK())
            {
                // The connection check only warns, so creation goes on even when it fails.
                this.CheckConnection();
                FormContact form = new FormContact();
                form.m_French = this.m_French;
                // A null name, as passed by the New button, becomes an empty name.
                if (Name == null)
                    Name = "";
                CCompany myCompany = new CCompany();
                myCompany.Nom = Name;
                // The Open and CreateCompany results are summed, so a non-zero result from either
                // skips the edit window and reports through Error(). The id is read before Close
                // in both cases.
                int errors = this.m_GP.Open(null);
                errors += this.m_GP.CreateCompany(myCompany);
                myCompany.id = this.m_GP.GetMaxID("t_societes");
                this.m_GP.Close();
                if (errors != 0)
                {
                    this.m_GP.Error();
                }
                else
                {
                    form.m_French = this.m_French;
                    form.SetDefaultCompany(myCompany);
                    this.RunEditWindow(form);
                    // After the edit window closes, the list is reloaded newest-first, or by name
                    // with ALPHA, and that query becomes the last request. In id order the new
                    // company is row 0; in name order the code selects the last row. With one row
                    // or none, nothing is selected.
                    this.m_LastLoadRequest = "select * from t_societes order by id DESC";
                    if (this.m_Alpha)
                        this.m_LastLoadRequest = "select * from t_societes order by nom";
                    this.RefreshFromDB(this.m_LastLoadRequest);
                    this.dataGridView1.ClearSelection();
                    int count = this.dataGridView1.Rows.Count;
                    if (count > 1)
                        this.dataGridView1.Rows[this.m_Alpha ? count - 1 : 0].Cells[1].Selected = true;
                }
            }
        }

        /// <summary>
        /// Deletes the company's contacts and then the company itself, inside one Open/Close pair.
        /// A failed Open only shows a message, and the deletes are still attempted.
        /// </summary>
        private void DeleteCompany(uint ID, string CompName)
        {
            int result = this.m_GP.Open(null);
            if (result != 0)
                MessageBox.Show("Erreur DeleteCompany");
            object[] output = new object[100];
            // Contact ids come back in a 100-slot buffer, and the loop stops at the first empty
            // slot, so at most 100 contacts are removed. The result of each contact delete is not
            // checked.
            this.m_GP.ExecuteReader("SELECT id FROM t_contacts WHERE id_societe = " + ID, output, 90);
            int contactCount = 0;
            for (int i = 0; i < 100; i++)
            {
                if (output[i] == null)
                    break;
                uint contactId = Convert.ToUInt32(output[i]);
                this.m_GP.Delete("t_contacts", contactId);
                contactCount++;
            }
            // Only the company delete's result decides the message: failure, success with the
            // number of contacts removed, or success with none.
            result = this.m_GP.Delete("t_societes", ID);
            this.m_GP.Close();
            if (result != 0)
                MessageBox.Show("Impossible de supprimer " + CompName);
            else if (contactCount > 0)
                MessageBox.Show(CompName + " a été supprimée avec " + contactCount + " contact(s)");
            else
                MessageBox.Show(CompName + " a été supprimée avec succès");
        }

        private void DeleteCompany()
        {
            // Holding Ctrl turns off both confirmations, so a multi-row delete runs without
            // questions.
            bool verbose = (Control.ModifierKeys & Keys.Control) != Keys.Control;
            int count = this.dataGridView1.SelectedRows.Count;
            // Rows are taken from the end of SelectedRows backwards. The list is reloaded once at
            // the end, not after each row.
            for (int i = 0; i < count; i++)
            {
                DataGridViewRow myRow = this.dataGridView1.SelectedRows[(count - i) - 1];
                if (myRow == null)
                    return;
                this.Delete(myRow, verbose);
            }
            this.RefreshFromDB(this.m_LastLoadRequest);
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            this.CellClick(sender, e);
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            this.CellClick(sender, e);
        }

        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right-click on a data row starts the configured external program for the selected
            // company; see EditSoda.
            if ((e.RowIndex >= 0) && (e.Button == MouseButtons.Right))
                this.EditSoda();
        }

        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            int rowIndex = e.RowIndex;
            if (rowIndex != -1)
            {
                // Only the three configured columns are coloured. A white result from a helper
                // counts as no colour, so the grid's own row colours, including the alternating
                // green, stay in place.
                int columnIndex = e.ColumnIndex;
                Color color = Color.White;
                if (columnIndex == COLUMN_CA)
                    color = this.m_CaColumn.GetCellColor(this.dataGridView1, columnIndex, rowIndex);
                if (columnIndex == COLUMN_EFFECTIF)
                    color = this.m_EffectifColumn.GetCellColor(this.dataGridView1, columnIndex, rowIndex);
                if (columnIndex == COLUMN_STATUS)
                    color = this.m_StatusColumn.GetCellColor(this.dataGridView1, columnIndex, rowIndex);
                if (color != Color.White)
                    e.CellStyle.BackColor = color;
            }
        }

        private void dataGridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Raccourci handles single-letter shortcuts. 'T' or 't' shows the phone numbers of the
            // current company's contacts.
            this.Raccourci(e.KeyChar);
        }

        private void dataGridView1_KeyUp(object sender, KeyEventArgs e)
        {
            // The Delete key on the grid runs the same multi-row delete as the Delete button.
            if (e.KeyCode == Keys.Delete)
                this.DeleteCompany();
        }

        private void Delete(DataGridViewRow MyRow, bool Verbose)
        {
            // The name comes from cell 1 and the id from cell 0. A row with no name is skipped
            // without a message.
            object value = MyRow.Cells[1].Value;
            if (value != null)
            {
                string name = value.ToString();
                // Verbose mode asks two questions, the second warning that the related data goes
                // too. A "No" to either leaves the row in place.
                if (Verbose)
                {
                    if (!Tools.MyQuestion(this, "Voulez-vous vraiment supprimer " + name + "?", false))
                        return;
                    if (!Tools.MyQuestion(this, "Toutes les données seront également supprimées.\r\nContinuer ? ", false))
                        return;
                }
                uint companyId = Convert.ToUInt32(MyRow.Cells[0].Value);
                this.DeleteCompany(companyId, name);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        public void EditCompany()
        {
            // The licence and connection checks come first, and a refused licence ends the edit.
            if (this.LicenseOK())
            {
                this.CheckConnection();
                // The selected row, not the clicked cell, decides which company opens.
                DataGridViewRow myRow = DGV.DGV_GetSelectedRow(this.dataGridView1);
                if (myRow != null)
                {
                    int index = myRow.Index;
                    int companyId = (int) myRow.Cells[0].Value;
                    this.m_GP.Open(null);
                    // The opened column serves as an edit flag. Any value other than "0" counts as
                    // already open, and the user may continue anyway. The flag is set to '1'
                    // before the edit window opens.
                    string opened = (string) this.m_GP.GetValue("select opened from t_societes where id = " + companyId, true);
                    if (opened != "0")
                    {
                        if (!Tools.MyQuestion(this, "La fiche est déjà ouverte\r\nVoulez-vous continuer", false))
                        {
                            this.m_GP.Close();
                            return;
                        }
                    }
                    this.m_GP.NonQuery("UPDATE t_societes SET opened = '1' where id = " + companyId);
                    this.m_GP.Close();
                    FormContact editForm = new FormContact();
                    editForm.m_French = this.m_French;
                    editForm.SetID(companyId);
                    // When column 8 is named id_societe, its value replaces the id from cell 0 as
                    // the company to edit.
                    string name = this.dataGridView1.Columns[8].Name;
                    if (name == "id_societe")
                        editForm.SetID((int) myRow.Cells[8].Value);
                    // RunEditWindow returns when the edit window closes. The company it hands back
                    // is written into the current grid row instead of re-running the query.
                    this.RunEditWindow(editForm);
                    CCompany myComp = editForm.FormToCompany();
                    if (myComp != null)
                        this.UpdateRowFromDB(myComp);
                }
            }
        }

        /// <summary>
        /// The documents cell holds a path opened through the shell. A launch failure only shows a message.
        /// </summary>
        private void EditDocuments()
        {
            DataGridViewRow myRow = DGV.DGV_GetSelectedRow(this.dataGridView1);
            if (myRow != null)
            {
                string text = "";
                SafeCopy.String(ref text, myRow.Cells["documents"].Value);
                try
                {
                    SoltiProcess.Start(text);
                }
                catch
                {
                    Solti.Local.MsgBox("Impossible d'atteindre le répertoire ", "Cannot reach directory", text);
                }
            }
        }

        private void EditHelp()
        {
            // Configures the help window with the manual name, a site address, the database and
            // ini file names, and the update package and script, using the form's colours.
            SoltiHelp help = new SoltiHelp();
            help.SetFrenchTexts(Solti.Local.IsFrench());
            help.Set("yoda.pdf", "http://www.vendco.example", "yoda.mdb", "yoda.ini", true);
            help.SetColors(base.BackColor, this.buttonHelp.BackColor);
            help.SetMajFile("YODA_MAJ.zip", "update_yoda.bat");
            help.Show();
        }

        private void EditSoda()
        {
            // Launches the program named by APPLICATION in DIVERS, with the company name from cell
            // 1 as its argument. Nothing happens when Tools.IsValidString rejects the key's value,
            // and a launch failure only shows the error text.
            DataGridViewRow myRow = DGV.DGV_GetSelectedRow(this.dataGridView1);
            if (myRow != null)
            {
                string companyName = "";
                SafeCopy.String(ref companyName, myRow.Cells[1].Value);
                string application = CConfig.GetValue("DIVERS", "APPLICATION", "");
                if (Tools.IsValidString(application))
                {
                    try
                    {
                        Process.Start(application, companyName);
                    }
                    catch (Exception exception)
                    {
                        Solti.Local.MsgBox("Impossible de lancer " + application, "Cannot start " + application, exception.Message);
                    }
                }
            }
        }

        private void EditWebSite()
        {
            // Passes the value of cell 2 to the browser executable as its argument. An empty cell
            // still starts the browser.
            DataGridViewRow myRow = DGV.DGV_GetSelectedRow(this.dataGridView1);
            if (myRow != null)
            {
                string webSite = "";
                SafeCopy.String(ref webSite, myRow.Cells[2].Value);
                try
                {
                    Process.Start("iexplore.exe", webSite);
                }
                catch (Exception exception)
                {
                    Solti.Local.MsgBox("Impossible de lancer ", "Cannot start explorer ", exception.Message);
                }
            }
        }

        private void ExportXML(int ID)
        {
            CCompany company = this.m_GP.GetCompany(ID);
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Set first so that nothing filled below triggers a search. It is cleared just before
            // MyResize.
            this.m_Loading = true;
            if (this.abort)
            {
                CLog.Exit();
                Application.Exit();
                Application.ExitThread();
                base.Close();
                return;
            }
            // The prospect button shows when prospects are enabled or an external database is
            // configured. In the second case it is captioned "Impots" and opens a browser on that
            // database (rButtonProspect_Click).
            this.rButtonProspect.Visible = CConfig.Prospect || (CConfig.ExternalDataBase != null);
            if (CConfig.ExternalDataBase != null)
                this.rButtonProspect.Text = "Impots";
            Solti.Local.SetLocal(0);
            // A second running instance is reported only in verbose mode. Answering Yes closes
            // this form; any other answer keeps both running.
            if (SoltiProcess.IsAlreadyStarted())
            {
                if (this.m_Verbose)
                {
                    string frenchText = "L'application est déja lancée!\r\nAbandonner ?";
                    string englishText = "Application already started!\r\nCancel ?";
                    DialogResult result = DialogResult.No;
                    if (this.m_French)
                        result = MessageBox.Show(frenchText, "Avertissement", MessageBoxButtons.YesNo);
                    else
                        result = MessageBox.Show(englishText, "Warning", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                        base.Close();
                }
            }
            // English captions are set only when m_French is false. As a public field, it must be
            // set before Load for that to matter.
            if (!this.m_French)
                this.InitEnglish();
            this.m_GP.SetYodaConnection(null);
            // A first run is detected from the backup stamp file that Sauvegarde writes after a
            // successful backup. While that file yields 0, every start counts as a first run.
            if (this.IsFirstRun())
            {
                this.m_FirstRun = true;
                string text = "Au premier lancement, l'aide YODA.pdf s'affiche automatiquement.\r\n";
                text = text + "Cliquez sur une ligne pour ouvrir la fiche d'une société";
                Solti.Local.MsgBox(text, "The first launching of YODA shows the help file Yoda.pdf.\r\nClick on a ine to open company form");
                SoltiHelp help = new SoltiHelp();
                help.Set("yoda.pdf", "http://www.vendco.example");
                help.ShowPDF();
                if (File.Exists(@".\Interop.IWshRuntimeLibrary.dll"))
                {
                    // The command line is stripped of quotes and of the space after ".exe" before
                    // it becomes the shortcut target.
                    string commandLine = Environment.CommandLine;
                    commandLine = commandLine.Replace("\"", "");
                    commandLine = commandLine.Replace(".exe ", ".exe");
                    MessageBox.Show("Installation d'un raccourci sur le bureau vers\r\n" + commandLine);
                    CShortCut shortCut = new CShortCut();
                    shortCut.Create(commandLine, "YODA");
                }
            }
            else
            {
                // History boxes are restored only on later runs. Three of them use LoadComboBox3
                // and the others LoadComboBox.
                Tools.LoadComboBox(this.comboBoxSociete, this.COMBO_FILE_COMPANY, true, this.MAX_PRODUCTS_USER);
                Tools.LoadComboBox(this.comboBoxContact, this.COMBO_FILE_CONTACT, true, this.MAX_PRODUCTS_USER);
                Tools.LoadComboBox(this.comboBoxAction, this.COMBO_FILE_ACTION, true, this.MAX_PRODUCTS_USER);
                Tools.LoadComboBox(this.comboBoxStatus, this.COMBO_FILE_STATUS, true, this.MAX_PRODUCTS_USER);
                Tools.LoadComboBox(this.comboBoxMail, this.COMBO_FILE_MAIL, true, this.MAX_PRODUCTS_USER);
                Tools.LoadComboBox(this.comboBoxCountry, this.COMBO_FILE_COUNTRY, true, this.MAX_PRODUCTS_USER);
                Tools.LoadComboBox3(this.comboBoxActivity, this.COMBO_FILE_ACTIVITE, true, this.MAX_PRODUCTS_USER);
                Tools.LoadComboBox3(this.comboBoxCA, this.COMBO_FILE_CA, true, this.MAX_PRODUCTS_USER);
                Tools.LoadComboBox3(this.comboBoxEffectif, this.COMBO_FILE_EFFECTIF, true, this.MAX_PRODUCTS_USER);
            }
            // The optional conversion of the action table happens here, before the first query
            // loads the grid.
            this.MiseAJour();
            for (int i = 0; i < 14; i++)
                this.m_ColumnHeader[i] = CConfig.GetColumnName("Societes", i, null);
            // The index follows the configured header order. The slot after the company button and
            // the slot after the country button have no button, and the group slot is taken only
            // when Groupe is on. The activity button therefore reads header 3 without groups and
            // header 4 with them.
            int index = 0;
            this.RenameButton(this.buttonID, index++);
            if (CConfig.Groupe)
                this.RenameButton(this.buttonGroup, index++);
            this.RenameButton(this.buttonSociete, index++);
            index++;
            this.RenameButton(this.buttonActivity, index++);
            this.RenameButton(this.buttonCA, index++);
            this.RenameButton(this.buttonEffectif, index++);
            this.RenameButton(this.buttonStatus, index++);
            this.RenameButton(this.buttonContact, index++);
            this.RenameButton(this.buttonMail, index++);
            this.RenameButton(this.buttonCountry, index++);
            index++;
            this.RenameButton(this.buttonAction, index++);
            this.RenameButton(this.buttonOther, index++);
            this.InitToolTip();
            if (File.Exists(@".\login.gif"))
                this.pictureBoxLogo.Image = Image.FromFile(@".\login.gif");
            else
                this.pictureBoxLogo.Visible = false;
            // Visibility is set before positioning, because MoveXControl gives hidden buttons no
            // space.
            this.buttonGroup.Visible = CConfig.Groupe;
            this.comboBoxGroup.Visible = CConfig.Groupe;
            this.comboBoxDetails.Visible = CConfig.Customized == CConfig.Custom.Details;
            // Positions start at x = 10, and each visible pair advances by its button width plus
            // X_SPACE. A 58-pixel ID button puts the next pair at 10 + 58 + 8 = 76. Each button
            // and its field share the same x.
            int x = 10;
            x = this.MoveXControl(this.buttonID, this.comboBoxID, x);
            x = this.MoveXControl(this.buttonGroup, this.comboBoxGroup, x);
            x = this.MoveXControl(this.buttonSociete, this.comboBoxSociete, x);
            x = this.MoveXControl(this.buttonActivity, this.comboBoxActivity, x);
            x = this.MoveXControl(this.buttonCA, this.comboBoxCA, x);
            x = this.MoveXControl(this.buttonStatus, this.comboBoxStatus, x);
            x = this.MoveXControl(this.buttonContact, this.comboBoxContact, x);
            x = this.MoveXControl(this.buttonMail, this.comboBoxMail, x);
            x = this.MoveXControl(this.buttonCountry, this.comboBoxCountry, x);
            x = this.MoveXControl(this.buttonPostal, this.textBoxPostal, x);
            x = this.MoveXControl(this.buttonAction, this.comboBoxAction, x);
            x = this.MoveXControl(this.buttonOther, this.comboBoxOther, x);
            x = this.MoveXControl(this.ButtonDetails, this.comboBoxDetails, x);
            // The colour helpers take the column indexes as shifted by the constructor, and they
            // load their colours before the first query, so painting finds them ready.
            this.m_StatusColumn = new CColorColumn("STATUS", COLUMN_STATUS);
            this.m_EffectifColumn = new CColorColumn("EFFECTIF", COLUMN_EFFECTIF);
            this.m_CaColumn = new CColorColumn("CA", COLUMN_CA);
            this.m_EffectifColumn.loadColor();
            this.m_CaColumn.loadColor();
            this.m_StatusColumn.loadColor();
            // The form is sized to the full working area before the first load.
            this.MakeBigSize();
            this.RefreshFromDB(this.m_DefaultLoadRequest);
            // Column widths are restored after the load, once the columns exist.
            SoltiGrid.LoadColWidth2(this.dataGridView1, "TEMP\\yodagrids.txt", "societes");
            this.rButtonCompta.Visible = CConfig.Compta;
            this.m_Loading = false;
            // ResizeYODA layout and then the backup run last, after m_Loading is cleared.
            this.MyResize();
            this.Sauvegarde();
        }

        private void FormCompany_FormClosed(object sender, FormClosedEventArgs e)
        {
            CLog.Exit();
        }

        private void FormCompany_FormClosing(object sender, FormClosingEventArgs e)
        {
            SoltiGrid.SaveColWidth3(this.dataGridView1, "societes");
        }

        private void FormCompany_Resize(object sender, EventArgs e)
        {
            if (this.m_FirstRefresh)
                this.m_FirstRefresh = false;
            // Only a change of window state triggers a resize. Minimising returns without updating
            // LastWindowState, so restoring to the state held before minimising returns early at
            // the equality test.
            if (base.WindowState == this.LastWindowState)
                return;
            if (base.WindowState == FormWindowState.Minimized)
                return;
            this.LastWindowState = base.WindowState;
            if (base.WindowState == FormWindowState.Maximized)
                this.MakeBigSize();
            if (base.WindowState == FormWindowState.Normal)
                this.MakeSmallSize();
        }

        private string GetLabel(string Name, string DefValue)
        {
            // Returns the Societes entry named Name from the ini, or DefValue when
            // Tools.IsValidString rejects it.
            string label = CConfig.GetValue("Societes", Name);
            if (!Tools.IsValidString(label))
                label = DefValue;
            return label;
        }

        private void InitEnglish()
        {
            // Only these captions are translated. The other search buttons keep their French or
            // configured text.
            this.buttonRefresh.Text = "Refresh";
            this.buttonQuit.Text = "Quit";
            this.buttonNew.Text = "New";
            this.buttonSociete.Text = "Company";
            this.buttonContact.Text = "Contact";
            this.buttonTools.Text = "Tools";
            this.buttonMail.Text = "Mail";
            this.buttonHelp.Text = "Help";
            this.buttonRequest.Text = "Request";
            this.buttonAction.Text = "Action";
            this.buttonToDo.Text = "To do";
        }

        private void InitToolTip()
        {
            // The French branch sets tips on most controls. The English branch covers fewer
            // controls and leaves the rest without tips.
            ToolTip toolTip = SoltiDesign.MyToolTip();
            if (Solti.Local.IsFrench())
            {
                toolTip.SetToolTip(this.buttonPrint, "Imprime la liste des sociétés sur l'imprimante par défaut");
                toolTip.SetToolTip(this.comboBoxSociete, "Entrez une partie du nom de la société cherchée");
                toolTip.SetToolTip(this.comboBoxActivity, "Entrez une partie de l'acivité cherchée");
                toolTip.SetToolTip(this.comboBoxContact, "Entrez une partie du nom du contact cherché");
                toolTip.SetToolTip(this.comboBoxMail, "Entrez une partie de l'adresse mail cherchée");
                toolTip.SetToolTip(this.textBoxPostal, "Entrez le code du département cherché");
                toolTip.SetToolTip(this.comboBoxAction, "Entrez une partie du texte de l'action cherchée");
                toolTip.SetToolTip(this.comboBoxStatus, "Entrez une partie du texte du statut cherché");
                toolTip.SetToolTip(this.comboBoxActivity, "Entrez une partie du texte de l'activité cherchée");
                toolTip.SetToolTip(this.comboBoxOther, "Entrez une partie de l'adresse, la ville, du pays ou 4 derniers chiffres de télephone cherché");
                toolTip.SetToolTip(this.buttonDelete, "Supprime une fiche société");
                toolTip.SetToolTip(this.buttonSociete, "Recherche dans les sociétés");
                toolTip.SetToolTip(this.buttonPostal, "Recherche dans les codes postaux");
                toolTip.SetToolTip(this.buttonContact, "Recherche dans les contacts");
                toolTip.SetToolTip(this.buttonMail, "Recherche dans les mails");
                toolTip.SetToolTip(this.buttonAction, "Recherche dans les actions");
                toolTip.SetToolTip(this.buttonOther, "Recherche dans les adresses, villes, pays et 4 derniers chiffres de télephone");
                toolTip.SetToolTip(this.buttonCA, "Recherche dans les CA");
                toolTip.SetToolTip(this.buttonStatus, "Recherche dans les status");
                toolTip.SetToolTip(this.buttonActivity, "Recherche dans les activités");
                toolTip.SetToolTip(this.buttonNew, "Créer une nouvelle société");
                toolTip.SetToolTip(this.buttonRefresh, "Rafraîchir l'affichage par défaut");
                toolTip.SetToolTip(this.buttonTools, "Outils experts");
                toolTip.SetToolTip(this.buttonMailing, "Envoi de mails groupés");
                toolTip.SetToolTip(this.buttonRequest, "Requêtes");
                toolTip.SetToolTip(this.buttonHelp, "Aide");
                toolTip.SetToolTip(this.buttonExport, "Extrait les données vers un fichier Excel");
                toolTip.SetToolTip(this.buttonQuit, "Quitte l'application et enregistre la largeur des colonnes");
                toolTip.SetToolTip(this.buttonToDo, "Quels sont les rendez-vous programmés ?");
            }
            else
            {
                toolTip.SetToolTip(this.buttonPrint, "Send the list of companies to the default printert");
                toolTip.SetToolTip(this.comboBoxSociete, "Enter the search pattern to find in company names");
                toolTip.SetToolTip(this.buttonPostal, "Enter the search pattern to find in Zip codes");
                toolTip.SetToolTip(this.comboBoxContact, "Enter the search pattern to find in contacts names");
                toolTip.SetToolTip(this.comboBoxMail, "Enter the search pattern to find in mail adresses");
                toolTip.SetToolTip(this.comboBoxAction, "Enter the search pattern to find in action text");
                toolTip.SetToolTip(this.buttonSociete, "Search into companies");
                toolTip.SetToolTip(this.buttonContact, "Search into contacts");
                toolTip.SetToolTip(this.buttonMail, "Search into mails");
                toolTip.SetToolTip(this.buttonAction, "Search into actions");
                toolTip.SetToolTip(this.buttonOther, "Search into adresses, cities, countries");
                toolTip.SetToolTip(this.buttonNew, "Create a new company");
                toolTip.SetToolTip(this.buttonRefresh, "Refresh data");
                toolTip.SetToolTip(this.buttonTools, "Advanced tools");
                toolTip.SetToolTip(this.buttonRequest, "Requests");
                toolTip.SetToolTip(this.buttonHelp, "Help");
                toolTip.SetToolTip(this.buttonQuit, "Quit");
                toolTip.SetToolTip(this.buttonToDo, "What actions are coming next ?");
            }
        }

        /// <summary>
        /// The grid's double-click goes to dataGridView1_CellClick, and its mouse click to
        /// dataGridView1_CellMouseClick, which acts on the right button only.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCompany));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonRefresh = new YodaLib.RButton();
            this.buttonQuit = new YodaLib.RButton();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.buttonNew = new YodaLib.RButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.comboBoxContact = new System.Windows.Forms.ComboBox();
            this.buttonSociete = new YodaLib.RButton();
            this.buttonContact = new YodaLib.RButton();
            this.buttonMail = new YodaLib.RButton();
            this.buttonAction = new YodaLib.RButton();
            this.buttonOther = new YodaLib.RButton();
            this.buttonPostal = new YodaLib.RButton();
            this.buttonActivity = new YodaLib.RButton();
            this.buttonStatus = new YodaLib.RButton();
            this.comboBoxSociete = new System.Windows.Forms.ComboBox();
            this.buttonTools = new YodaLib.RButton();
            this.comboBoxMail = new System.Windows.Forms.ComboBox();
            this.buttonHelp = new YodaLib.RButton();
            this.buttonRequest = new YodaLib.RButton();
            this.comboBoxAction = new System.Windows.Forms.ComboBox();
            this.buttonToDo = new YodaLib.RButton();
            this.buttonMailing = new YodaLib.RButton();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.buttonPrint = new YodaLib.RButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.labelCount = new System.Windows.Forms.Label();
            this.rButtonProspect = new YodaLib.RButton();
            this.buttonDelete = new YodaLib.RButton();
            this.buttonExport = new YodaLib.RButton();
            this.rButtonCompta = new YodaLib.RButton();
            this.comboBoxOther = new System.Windows.Forms.ComboBox();
            this.textBoxPostal = new System.Windows.Forms.TextBox();
            this.comboBoxActivity = new System.Windows.Forms.ComboBox();
            this.comboBoxStatus = new System.Windows.Forms.ComboBox();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.comboBoxGroup = new System.Windows.Forms.ComboBox();
            this.buttonGroup = new YodaLib.RButton();
            this.buttonCountry = new YodaLib.RButton();
            this.comboBoxCountry = new System.Windows.Forms.ComboBox();
            this.comboBoxID = new System.Windows.Forms.ComboBox();
            this.buttonID = new YodaLib.RButton();
            this.buttonCA = new YodaLib.RButton();
            this.comboBoxCA = new System.Windows.Forms.ComboBox();
            this.buttonEffectif = new YodaLib.RButton();
            this.comboBoxEffectif = new System.Windows.Forms.ComboBox();
            this.ButtonDetails = new YodaLib.RButton();
            this.comboBoxDetails = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles.None));
            this.buttonRefresh.Image = ((System.Drawing.Image)(resources.GetObject("buttonRefresh.Image")));
            this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRefresh.Location = new System.Drawing.Point(3, 176);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(110, 34);
            this.buttonRefresh.TabIndex = 4;
            this.buttonRefresh.Text = "Rafraichir ";
            this.buttonRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonQuit
            // 
            this.buttonQuit.Anchor = ((System.Windows.Forms.AnchorStyles.None));
            this.buttonQuit.Image = ((System.Drawing.Image)(resources.GetObject("buttonQuit.Image")));
            this.buttonQuit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonQuit.Location = new System.Drawing.Point(3, 496);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new System.Drawing.Size(110, 34);
            this.buttonQuit.TabIndex = 11;
            this.buttonQuit.Text = "Quitter";
            this.buttonQuit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonQuit.UseVisualStyleBackColor = true;
            this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(12, 60);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidth = 62;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(912, 523);
            this.dataGridView1.TabIndex = 3;
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseClick);
            this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.dataGridView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataGridView1_KeyPress);
            this.dataGridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyUp);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "*.*";
            // 
            // buttonNew
            // 
            this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles.None));
            this.buttonNew.Image = ((System.Drawing.Image)(resources.GetObject("buttonNew.Image")));
            this.buttonNew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonNew.Location = new System.Drawing.Point(3, 216);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(110, 34);
            this.buttonNew.TabIndex = 5;
            this.buttonNew.Text = "Nouveau";
            this.buttonNew.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // comboBoxContact
            // 
            this.comboBoxContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxContact.FormattingEnabled = true;
            this.comboBoxContact.Location = new System.Drawing.Point(457, 33);
            this.comboBoxContact.Name = "comboBoxContact";
            this.comboBoxContact.Size = new System.Drawing.Size(78, 24);
            this.comboBoxContact.TabIndex = 34;
            this.comboBoxContact.SelectedIndexChanged += new System.EventHandler(this.comboBoxContact_SelectedIndexChanged);
            this.comboBoxContact.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxContact_KeyPress);
            // 
            // buttonSociete
            // 
            this.buttonSociete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSociete.Location = new System.Drawing.Point(91, 5);
            this.buttonSociete.Name = "buttonSociete";
            this.buttonSociete.Size = new System.Drawing.Size(85, 24);
            this.buttonSociete.TabIndex = 13;
            this.buttonSociete.Text = "Société";
            this.buttonSociete.UseVisualStyleBackColor = true;
            this.buttonSociete.Click += new System.EventHandler(this.buttonSociete_Click);
            // 
            // buttonContact
            // 
            this.buttonContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonContact.Location = new System.Drawing.Point(457, 5);
            this.buttonContact.Name = "buttonContact";
            this.buttonContact.Size = new System.Drawing.Size(76, 24);
            this.buttonContact.TabIndex = 16;
            this.buttonContact.Text = "Contact";
            this.buttonContact.UseVisualStyleBackColor = true;
            this.buttonContact.Click += new System.EventHandler(this.buttonContact_Click);
            // 
            // buttonMail
            // 
            this.buttonMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMail.Location = new System.Drawing.Point(536, 5);
            this.buttonMail.Name = "buttonMail";
            this.buttonMail.Size = new System.Drawing.Size(74, 24);
            this.buttonMail.TabIndex = 17;
            this.buttonMail.Text = "Mail";
            this.buttonMail.UseVisualStyleBackColor = true;
            this.buttonMail.Click += new System.EventHandler(this.buttonMail_Click);
            // 
            // buttonAction
            // 
            this.buttonAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAction.Location = new System.Drawing.Point(713, 5);
            this.buttonAction.Name = "buttonAction";
            this.buttonAction.Size = new System.Drawing.Size(79, 24);
            this.buttonAction.TabIndex = 20;
            this.buttonAction.Text = "Action";
            this.buttonAction.UseVisualStyleBackColor = true;
            this.buttonAction.Click += new System.EventHandler(this.buttonAction_Click);
            // 
            // buttonOther
            // 
            this.buttonOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOther.Location = new System.Drawing.Point(797, 5);
            this.buttonOther.Name = "buttonOther";
            this.buttonOther.Size = new System.Drawing.Size(76, 24);
            this.buttonOther.TabIndex = 21;
            this.buttonOther.Text = "Partout";
            this.buttonOther.UseVisualStyleBackColor = true;
            this.buttonOther.Click += new System.EventHandler(this.buttonOther_Click);
            // 
            // buttonPostal
            // 
            this.buttonPostal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPostal.Location = new System.Drawing.Point(664, 5);
            this.buttonPostal.Name = "buttonPostal";
            this.buttonPostal.Size = new System.Drawing.Size(44, 24);
            this.buttonPostal.TabIndex = 19;
            this.buttonPostal.Text = "CP";
            this.buttonPostal.UseVisualStyleBackColor = true;
            this.buttonPostal.Click += new System.EventHandler(this.buttonPostal_Click);
            // 
            // buttonActivity
            // 
            this.buttonActivity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonActivity.Location = new System.Drawing.Point(181, 5);
            this.buttonActivity.Name = "buttonActivity";
            this.buttonActivity.Size = new System.Drawing.Size(70, 24);
            this.buttonActivity.TabIndex = 14;
            this.buttonActivity.Text = "Activité";
            this.buttonActivity.UseVisualStyleBackColor = true;
            this.buttonActivity.Click += new System.EventHandler(this.buttonActivity_Click);
            // 
            // buttonStatus
            // 
            this.buttonStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStatus.Location = new System.Drawing.Point(382, 5);
            this.buttonStatus.Name = "buttonStatus";
            this.buttonStatus.Size = new System.Drawing.Size(88, 24);
            this.buttonStatus.TabIndex = 15;
            this.buttonStatus.Text = "Statut";
            this.buttonStatus.UseVisualStyleBackColor = true;
            this.buttonStatus.Click += new System.EventHandler(this.buttonStatus_Click);
            // 
            // comboBoxSociete
            // 
            this.comboBoxSociete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxSociete.FormattingEnabled = true;
            this.comboBoxSociete.Location = new System.Drawing.Point(90, 32);
            this.comboBoxSociete.Name = "comboBoxSociete";
            this.comboBoxSociete.Size = new System.Drawing.Size(86, 24);
            this.comboBoxSociete.TabIndex = 31;
            this.comboBoxSociete.SelectedIndexChanged += new System.EventHandler(this.comboBoxCompany_SelectedIndexChanged);
            this.comboBoxSociete.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxCompany_KeyPress);
            // 
            // buttonTools
            // 
            this.buttonTools.Anchor = ((System.Windows.Forms.AnchorStyles.None));
            this.buttonTools.Image = ((System.Drawing.Image)(resources.GetObject("buttonTools.Image")));
            this.buttonTools.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonTools.Location = new System.Drawing.Point(3, 416);
            this.buttonTools.Name = "buttonTools";
            this.buttonTools.Size = new System.Drawing.Size(110, 34);
            this.buttonTools.TabIndex = 9;
            this.buttonTools.Text = "Outils";
            this.buttonTools.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonTools.UseVisualStyleBackColor = true;
            this.buttonTools.Click += new System.EventHandler(this.buttonTools_Click);
            // 
            // comboBoxMail
            // 
            this.comboBoxMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxMail.FormattingEnabled = true;
            this.comboBoxMail.Location = new System.Drawing.Point(542, 31);
            this.comboBoxMail.Name = "comboBoxMail";
            this.comboBoxMail.Size = new System.Drawing.Size(68, 24);
            this.comboBoxMail.TabIndex = 35;
            this.comboBoxMail.SelectedIndexChanged += new System.EventHandler(this.comboBoxMail_SelectedIndexChanged);
            this.comboBoxMail.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxMail_KeyPress);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles.None));
            this.buttonHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonHelp.Image = ((System.Drawing.Image)(resources.GetObject("buttonHelp.Image")));
            this.buttonHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelp.Location = new System.Drawing.Point(3, 3);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(110, 34);
            this.buttonHelp.TabIndex = 3;
            this.buttonHelp.Text = "Aide";
            this.buttonHelp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonRequest
            // 
            this.buttonRequest.Anchor = ((System.Windows.Forms.AnchorStyles.None));
            this.buttonRequest.Image = ((System.Drawing.Image)(resources.GetObject("buttonRequest.Image")));
            this.buttonRequest.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRequest.Location = new System.Drawing.Point(3, 336);
            this.buttonRequest.Name = "buttonRequest";
            this.buttonRequest.Size = new System.Drawing.Size(110, 34);
            this.buttonRequest.TabIndex = 8;
            this.buttonRequest.Text = "Requete";
            this.buttonRequest.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonRequest.UseVisualStyleBackColor = true;
            this.buttonRequest.Click += new System.EventHandler(this.buttonSqlRequest_Click);
            // 
            // comboBoxAction
            // 
            this.comboBoxAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxAction.FormattingEnabled = true;
            this.comboBoxAction.Location = new System.Drawing.Point(713, 33);
            this.comboBoxAction.Name = "comboBoxAction";
            this.comboBoxAction.Size = new System.Drawing.Size(80, 24);
            this.comboBoxAction.TabIndex = 38;
            this.comboBoxAction.SelectedIndexChanged += new System.EventHandler(this.comboBoxAction_SelectedIndexChanged);
            this.comboBoxAction.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxAction_KeyPress);
            // 
            // buttonToDo
            // 
            this.buttonToDo.Anchor = ((System.Windows.Forms.AnchorStyles.None));
            this.buttonToDo.Image = ((System.Drawing.Image)(resources.GetObject("buttonToDo.Image")));
            this.buttonToDo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonToDo.Location = new System.Drawing.Point(3, 56);
            this.buttonToDo.Name = "buttonToDo";
            this.buttonToDo.Size = new System.Drawing.Size(110, 34);
            this.buttonToDo.TabIndex = 1;
            this.buttonToDo.Text = "A faire";
            this.buttonToDo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonToDo.UseVisualStyleBackColor = true;
            this.buttonToDo.Click += new System.EventHandler(this.buttonToDo_Click);
            // 
            // buttonMailing
            // 
            this.buttonMailing.Anchor = ((System.Windows.Forms.AnchorStyles.None));
            this.buttonMailing.Image = ((System.Drawing.Image)(resources.GetObject("buttonMailing.Image")));
            this.buttonMailing.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonMailing.Location = new System.Drawing.Point(3, 376);
            this.buttonMailing.Name = "buttonMailing";
            this.buttonMailing.Size = new System.Drawing.Size(110, 34);
            this.buttonMailing.TabIndex = 10;
            this.buttonMailing.Text = "eMailing";
            this.buttonMailing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonMailing.UseVisualStyleBackColor = true;
            this.buttonMailing.Click += new System.EventHandler(this.buttonMailing_Click_1);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Anchor = ((System.Windows.Forms.AnchorStyles.None));
            this.buttonPrint.Image = ((System.Drawing.Image)(resources.GetObject("buttonPrint.Image")));
            this.buttonPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPrint.Location = new System.Drawing.Point(3, 136);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(110, 34);
            this.buttonPrint.TabIndex = 2;
            this.buttonPrint.Text = "Imprimer";
            this.buttonPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.buttonHelp);
            this.flowLayoutPanel1.Controls.Add(this.labelCount);
            this.flowLayoutPanel1.Controls.Add(this.buttonToDo);
            this.flowLayoutPanel1.Controls.Add(this.rButtonProspect);
            this.flowLayoutPanel1.Controls.Add(this.buttonPrint);
            this.flowLayoutPanel1.Controls.Add(this.buttonRefresh);
            this.flowLayoutPanel1.Controls.Add(this.buttonNew);
            this.flowLayoutPanel1.Controls.Add(this.buttonDelete);
            this.flowLayoutPanel1.Controls.Add(this.buttonExport);
            this.flowLayoutPanel1.Controls.Add(this.buttonRequest);
            this.flowLayoutPanel1.Controls.Add(this.buttonMailing);
            this.flowLayoutPanel1.Controls.Add(this.buttonTools);
            this.flowLayoutPanel1.Controls.Add(this.rButtonCompta);
            this.flowLayoutPanel1.Controls.Add(this.buttonQuit);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.flowLayoutPanel1.Location = new System.Drawing.Point(965, 74);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(127, 543);
            this.flowLayoutPanel1.TabIndex = 31;
            // 
            // labelCount
            // 
            this.labelCount.AutoSize = true;
            this.labelCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCount.Location = new System.Drawing.Point(2, 40);
            this.labelCount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(60, 13);
            this.labelCount.TabIndex = 45;
            this.labelCount.Text = "Compteur";
            // 
            // rButtonProspect
            // 
            this.rButtonProspect.Anchor = ((System.Windows.Forms.AnchorStyles.None));
            this.rButtonProspect.Image = ((System.Drawing.Image)(resources.GetObject("rButtonProspect.Image")));
            this.rButtonProspect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rButtonProspect.Location = new System.Drawing.Point(3, 96);
            this.rButtonProspect.Name = "rButtonProspect";
            this.rButtonProspect.Size = new System.Drawing.Size(110, 34);
            this.rButtonProspect.TabIndex = 46;
            this.rButtonProspect.Text = "Admission";
            this.rButtonProspect.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rButtonProspect.UseVisualStyleBackColor = true;
            this.rButtonProspect.Click += new System.EventHandler(this.rButtonProspect_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles.None));
            this.buttonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonDelete.Image")));
            this.buttonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDelete.Location = new System.Drawing.Point(3, 256);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(110, 34);
            this.buttonDelete.TabIndex = 6;
            this.buttonDelete.Text = "Supprimer";
            this.buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles.None));
            this.buttonExport.Image = ((System.Drawing.Image)(resources.GetObject("buttonExport.Image")));
            this.buttonExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonExport.Location = new System.Drawing.Point(3, 296);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(110, 34);
            this.buttonExport.TabIndex = 7;
            this.buttonExport.Text = "Exporter";
            this.buttonExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // rButtonCompta
            // 
            this.rButtonCompta.Anchor = ((System.Windows.Forms.AnchorStyles.None));
            this.rButtonCompta.Image = ((System.Drawing.Image)(resources.GetObject("rButtonCompta.Image")));
            this.rButtonCompta.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rButtonCompta.Location = new System.Drawing.Point(3, 456);
            this.rButtonCompta.Name = "rButtonCompta";
            this.rButtonCompta.Size = new System.Drawing.Size(110, 34);
            this.rButtonCompta.TabIndex = 47;
            this.rButtonCompta.Text = "Compta";
            this.rButtonCompta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rButtonCompta.UseVisualStyleBackColor = true;
            this.rButtonCompta.Click += new System.EventHandler(this.rButtonCompta_Click);
            // 
            // comboBoxOther
            // 
            this.comboBoxOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxOther.FormattingEnabled = true;
            this.comboBoxOther.Location = new System.Drawing.Point(797, 33);
            this.comboBoxOther.Name = "comboBoxOther";
            this.comboBoxOther.Size = new System.Drawing.Size(78, 24);
            this.comboBoxOther.TabIndex = 39;
            this.comboBoxOther.SelectedIndexChanged += new System.EventHandler(this.comboBoxOther_SelectedIndexChanged);
            this.comboBoxOther.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxOther_KeyPress);
            // 
            // textBoxPostal
            // 
            this.textBoxPostal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPostal.Location = new System.Drawing.Point(668, 33);
            this.textBoxPostal.Name = "textBoxPostal";
            this.textBoxPostal.Size = new System.Drawing.Size(42, 22);
            this.textBoxPostal.TabIndex = 37;
            this.textBoxPostal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPostal_KeyPress);
            // 
            // comboBoxActivity
            // 
            this.comboBoxActivity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxActivity.FormattingEnabled = true;
            this.comboBoxActivity.Location = new System.Drawing.Point(172, 33);
            this.comboBoxActivity.Name = "comboBoxActivity";
            this.comboBoxActivity.Size = new System.Drawing.Size(72, 24);
            this.comboBoxActivity.TabIndex = 32;
            this.comboBoxActivity.SelectedIndexChanged += new System.EventHandler(this.comboBoxActivity_SelectedIndexChanged);
            this.comboBoxActivity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxActivity_KeyPress);
            // 
            // comboBoxStatus
            // 
            this.comboBoxStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxStatus.FormattingEnabled = true;
            this.comboBoxStatus.Location = new System.Drawing.Point(394, 33);
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.comboBoxStatus.Size = new System.Drawing.Size(79, 24);
            this.comboBoxStatus.TabIndex = 33;
            this.comboBoxStatus.SelectedIndexChanged += new System.EventHandler(this.comboBoxStatus_SelectedIndexChanged);
            this.comboBoxStatus.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxStatus_KeyPress);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Location = new System.Drawing.Point(965, 5);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(103, 38);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxLogo.TabIndex = 42;
            this.pictureBoxLogo.TabStop = false;
            // 
            // comboBoxGroup
            // 
            this.comboBoxGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxGroup.FormattingEnabled = true;
            this.comboBoxGroup.Location = new System.Drawing.Point(38, 32);
            this.comboBoxGroup.Name = "comboBoxGroup";
            this.comboBoxGroup.Size = new System.Drawing.Size(77, 24);
            this.comboBoxGroup.TabIndex = 30;
            this.comboBoxGroup.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroup_SelectedIndexChanged);
            this.comboBoxGroup.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxGroup_KeyPress);
            // 
            // buttonGroup
            // 
            this.buttonGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonGroup.Location = new System.Drawing.Point(39, 5);
            this.buttonGroup.Name = "buttonGroup";
            this.buttonGroup.Size = new System.Drawing.Size(75, 24);
            this.buttonGroup.TabIndex = 12;
            this.buttonGroup.Text = "Groupe";
            this.buttonGroup.UseVisualStyleBackColor = true;
            this.buttonGroup.Click += new System.EventHandler(this.buttonGroup_Click);
            // 
            // buttonCountry
            // 
            this.buttonCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCountry.Location = new System.Drawing.Point(592, 5);
            this.buttonCountry.Name = "buttonCountry";
            this.buttonCountry.Size = new System.Drawing.Size(78, 24);
            this.buttonCountry.TabIndex = 18;
            this.buttonCountry.Text = "Pays";
            this.buttonCountry.UseVisualStyleBackColor = true;
            this.buttonCountry.Click += new System.EventHandler(this.buttonCountry_Click);
            // 
            // comboBoxCountry
            // 
            this.comboBoxCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxCountry.FormattingEnabled = true;
            this.comboBoxCountry.Location = new System.Drawing.Point(592, 33);
            this.comboBoxCountry.Name = "comboBoxCountry";
            this.comboBoxCountry.Size = new System.Drawing.Size(79, 24);
            this.comboBoxCountry.TabIndex = 36;
            this.comboBoxCountry.SelectedIndexChanged += new System.EventHandler(this.comboBoxCountry_SelectedIndexChanged);
            this.comboBoxCountry.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxCountry_KeyPress);
            // 
            // comboBoxID
            // 
            this.comboBoxID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxID.Location = new System.Drawing.Point(14, 33);
            this.comboBoxID.Name = "comboBoxID";
            this.comboBoxID.Size = new System.Drawing.Size(58, 24);
            this.comboBoxID.TabIndex = 44;
            this.comboBoxID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxID_KeyPress);
            // 
            // buttonID
            // 
            this.buttonID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonID.Location = new System.Drawing.Point(12, 5);
            this.buttonID.Name = "buttonID";
            this.buttonID.Size = new System.Drawing.Size(58, 24);
            this.buttonID.TabIndex = 43;
            this.buttonID.Text = "ID";
            this.buttonID.UseVisualStyleBackColor = true;
            this.buttonID.Click += new System.EventHandler(this.buttonID_Click);
            // 
            // buttonCA
            // 
            this.buttonCA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCA.Location = new System.Drawing.Point(248, 5);
            this.buttonCA.Name = "buttonCA";
            this.buttonCA.Size = new System.Drawing.Size(68, 24);
            this.buttonCA.TabIndex = 45;
            this.buttonCA.Text = "CA";
            this.buttonCA.UseVisualStyleBackColor = true;
            this.buttonCA.Click += new System.EventHandler(this.ButtonCA_Click);
            // 
            // comboBoxCA
            // 
            this.comboBoxCA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxCA.FormattingEnabled = true;
            this.comboBoxCA.Location = new System.Drawing.Point(248, 33);
            this.comboBoxCA.Name = "comboBoxCA";
            this.comboBoxCA.Size = new System.Drawing.Size(68, 24);
            this.comboBoxCA.TabIndex = 46;
            this.comboBoxCA.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxCA_KeyPress);
            // 
            // buttonEffectif
            // 
            this.buttonEffectif.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonEffectif.Location = new System.Drawing.Point(322, 5);
            this.buttonEffectif.Name = "buttonEffectif";
            this.buttonEffectif.Size = new System.Drawing.Size(88, 24);
            this.buttonEffectif.TabIndex = 47;
            this.buttonEffectif.Text = "Effectif";
            this.buttonEffectif.UseVisualStyleBackColor = true;
            this.buttonEffectif.Click += new System.EventHandler(this.ButtonEffectif_Click);
            // 
            // comboBoxEffectif
            // 
            this.comboBoxEffectif.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxEffectif.FormattingEnabled = true;
            this.comboBoxEffectif.Location = new System.Drawing.Point(324, 33);
            this.comboBoxEffectif.Name = "comboBoxEffectif";
            this.comboBoxEffectif.Size = new System.Drawing.Size(79, 24);
            this.comboBoxEffectif.TabIndex = 48;
            this.comboBoxEffectif.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxEffectif_KeyPress);
            // 
            // ButtonDetails
            // 
            this.ButtonDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonDetails.Location = new System.Drawing.Point(879, 5);
            this.ButtonDetails.Name = "ButtonDetails";
            this.ButtonDetails.Size = new System.Drawing.Size(76, 24);
            this.ButtonDetails.TabIndex = 49;
            this.ButtonDetails.Text = "Détails";
            this.ButtonDetails.UseVisualStyleBackColor = true;
            this.ButtonDetails.Click += new System.EventHandler(this.rButtonDetails_Click);
            // 
            // comboBoxDetails
            // 
            this.comboBoxDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxDetails.FormattingEnabled = true;
            this.comboBoxDetails.Location = new System.Drawing.Point(879, 33);
            this.comboBoxDetails.Name = "comboBoxDetails";
            this.comboBoxDetails.Size = new System.Drawing.Size(78, 24);
            this.comboBoxDetails.TabIndex = 50;
            this.comboBoxDetails.SelectedIndexChanged += new System.EventHandler(this.comboBoxDetails_SelectedIndexChanged);
            this.comboBoxDetails.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxDetails_KeyPress);
            // 
            // FormCompany
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1103, 668);
            this.Controls.Add(this.ButtonDetails);
            this.Controls.Add(this.comboBoxDetails);
            this.Controls.Add(this.buttonEffectif);
            this.Controls.Add(this.comboBoxEffectif);
            this.Controls.Add(this.buttonCA);
            this.Controls.Add(this.comboBoxCA);
            this.Controls.Add(this.comboBoxID);
            this.Controls.Add(this.buttonID);
            this.Controls.Add(this.comboBoxCountry);
            this.Controls.Add(this.buttonCountry);
            this.Controls.Add(this.comboBoxGroup);
            this.Controls.Add(this.buttonGroup);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.buttonActivity);
            this.Controls.Add(this.comboBoxActivity);
            this.Controls.Add(this.buttonStatus);
            this.Controls.Add(this.comboBoxStatus);
            this.Controls.Add(this.textBoxPostal);
            this.Controls.Add(this.buttonPostal);
            this.Controls.Add(this.buttonOther);
            this.Controls.Add(this.comboBoxOther);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.buttonAction);
            this.Controls.Add(this.comboBoxAction);
            this.Controls.Add(this.buttonMail);
            this.Controls.Add(this.comboBoxMail);
            this.Controls.Add(this.buttonContact);
            this.Controls.Add(this.comboBoxContact);
            this.Controls.Add(this.comboBoxSociete);
            this.Controls.Add(this.buttonSociete);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.MinimumSize = new System.Drawing.Size(912, 475);
            this.Name = "FormCompany";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "YODA  (C) vendco.example";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCompany_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCompany_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.FormCompany_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private bool IsFirstRun()
        {
            int lastBackup = Persistant2.GetInt(@".\LastBackUp.txt");
            return lastBackup == 0;
        }

        public bool IsReadWrite()
        {
            // Writes "12345" to test.txt in the current directory and reads it back. The result is
            // true only when the first line matches, and any exception, such as a denied write,
            // leaves it false. The test file stays in place.
            bool readWrite = false;
            try
            {
                StreamWriter writer = new StreamWriter(@".\test.txt");
                writer.Write("12345");
                writer.Close();
                StreamReader reader = new StreamReader(@".\test.txt");
                string line = reader.ReadLine();
                reader.Close();
                if (line == "12345")
                    readWrite = true;
            }
            catch
            {
            }
            return readWrite;
        }

        private bool LicenseOK()
        {
            // Counts the companies and lets TestProtection decide. A failed Open only shows a
            // message, and the count is still attempted.
            int num = this.m_GP.Open(null);
            if (num != 0)
                MessageBox.Show("Erreur accès base");
            int count = this.m_GP.GetCount("t_societes");
            this.m_GP.Close();
            return this.TestProtection(count);
        }

        public void MyResize()
        {
            // Hands ResizeYODA the top search buttons with the logo, their entry fields, the grid,
            // the side panel and the panel's buttons, each list in display order.
            ResizeYODA resizer = new ResizeYODA();
            List<Control> buttons = resizer.AddControl(new Control[] { this.buttonID, this.buttonGroup, this.buttonSociete, this.buttonActivity, this.buttonCA, this.buttonEffectif, this.buttonStatus, this.buttonContact, this.buttonMail, this.buttonCountry, this.buttonPostal, this.buttonAction, this.buttonOther, this.ButtonDetails, this.pictureBoxLogo });
            List<Control> fields = resizer.AddControl(new Control[] { this.comboBoxID, this.comboBoxGroup, this.comboBoxSociete, this.comboBoxActivity, this.comboBoxCA, this.comboBoxEffectif, this.comboBoxStatus, this.comboBoxContact, this.comboBoxMail, this.comboBoxCountry, this.textBoxPostal, this.comboBoxAction, this.comboBoxOther, this.comboBoxDetails });
            List<Control> panelButtons = resizer.AddControl(new Control[] { this.buttonHelp, this.buttonToDo, this.rButtonProspect, this.buttonPrint, this.buttonRefresh, this.buttonNew, this.buttonDelete, this.buttonExport, this.buttonRequest, this.buttonMailing, this.buttonTools, this.rButtonCompta, this.buttonQuit });
            resizer.MyResize(this.flowLayoutPanel1, buttons, fields, this.dataGridView1, panelButtons);
        }

        private void MakeBigSize()
        {
            // Uses the working area of the screen showing the form, which leaves out the taskbar.
            Rectangle workingArea = Screen.GetWorkingArea(this);
            this.MakeSize(workingArea.Width, workingArea.Height);
        }

        private void MakeSize(int W, int H)
        {
            // The grid takes the width less 180 pixels and the height less 110, always using the
            // 90-pixel top. The side panel starts 20 pixels right of the grid, at 90 from the top,
            // or at 50 when the logo is hidden. For a 1280 by 1024 area, the grid is 1100 by 914
            // and the panel sits at (1120, 90), sized 180 by 934.
            int top = 90;
            this.dataGridView1.Size = new Size(W - 180, (H - top) - 20);
            if (!this.pictureBoxLogo.Visible)
                top = 50;
            this.flowLayoutPanel1.Size = new Size(W - this.dataGridView1.Width, H - top);
            this.flowLayoutPanel1.Location = new Point((W - 180) + 20, top);
        }

        private void MakeSmallSize()
        {
            // Uses the form's outer size, borders and title bar included.
            this.MakeSize(base.Size.Width, base.Size.Height);
        }

        private void MiseAJour()
        {
            // Runs only when LibSQL.IsSQL is false, that is, for the Access file.
            if (!LibSQL.IsSQL)
            {
                // Past a fixed date, a licence expiry message appears on every start, and loading
                // continues.
                if (DateTime.Now > new DateTime(0x7e7, 3, 1))
                    MessageBox.Show("Votre licence est expirée.\r\n\r\n\r\nPour ne pas perdre vos données renvouvelez votre licence auprès de info@vendco.example");
                int converted = 0;
                int result = this.m_GP.Open(null);
                int actionCount = 0;
                // A failing count, such as on a missing table, leaves the count at 0 and leads to
                // the conversion offer.
                try
                {
                    actionCount = this.m_GP.GetCount("t_actions");
                }
                catch
                {
                }
                if (actionCount > 0)
                {
                    this.m_GP.Close();
                }
                else
                {
                    MessageBox.Show("Aucune action dans la base!");
                    if (!Tools.MyQuestion(this, "Voulez-vous convertir votre (ancienne) base ?", false))
                    {
                        this.m_GP.Close();
                    }
                    else
                    {
                        // The conversion creates the action table, then copies each company's old
                        // actions text into one action row linked by id_societe.
                        result = this.m_GP.CreateTableAction();
                        bool failed = false;
                        List<object> companyIds = this.m_GP.ExecuteReader("SELECT id FROM t_societes");
                        if (companyIds != null)
                        {
                            // The foreach casts each returned id to int, so the id column must
                            // come back as int.
                            foreach (int companyId in companyIds)
                            {
                                string query = "SELECT actions from t_societes WHERE id=" + companyId;
                                object actions = this.m_GP.GetValue(query, true);
                                if (actions != null)
                                {
                                    CAction action = new CAction {
                                        id_societe = companyId,
                                        texte = (string) actions
                                    };
                                    result = this.m_GP.InsertAction(action);
                                    if (result != 0)
                                    {
                                        this.m_GP.Error();
                                        failed = true;
                                    }
                                    else
                                    {
                                        converted++;
                                    }
                                }
                            }
                        }
                        // The column is dropped only when every insert succeeded, so that no action
                        // text is lost; failures are reported through Error().
                        if (!failed)
                        {
                            result = this.m_GP.NonQuery("ALTER TABLE t_societes DROP COLUMN actions");
                            if (result != 0)
                                this.m_GP.Error();
                        }
                        this.m_GP.Close();
                        // Only successful inserts are counted in the message.
                        MessageBox.Show(converted + " sociétés converties");
                    }
                }
            }
        }

        private void MoveUnder(Control C1, Control C2, int dx = 0)
        {
            // Places C1 100 pixels below C2, shifted right by dx.
            C1.Location = new Point(C2.Location.X + dx, C2.Location.Y + 100);
        }

        private void MoveXControl(Control Cx, int Pos)
        {
            // Moves one control to the given x and keeps its y.
            Cx.Location = new Point(Pos, Cx.Location.Y);
        }

        private int MoveXControl(Control Btn, Control Field, int Pos)
        {
            // A hidden button returns Pos unchanged, so neither it nor its field takes any space.
            // Otherwise both move to Pos and the next free x is returned.
            if (!Btn.Visible)
                return Pos;
            Btn.Location = new Point(Pos, Btn.Location.Y);
            Field.Location = new Point(Pos, Field.Location.Y);
            return Pos + Btn.Width + this.X_SPACE;
        }

        public static bool PingSynchrone(string who, int Duration = 500)
        {
            // Sends one ping with a 32-byte payload and Don't Fragment set, waiting Duration
            // milliseconds. The result is true only on a Success reply, and any exception, such as
            // an unknown host name, gives false.
            bool reachable = false;
            Ping ping = new Ping();
            PingOptions options = new PingOptions();
            options.DontFragment = true;
            string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
            byte[] buffer = Encoding.ASCII.GetBytes(data);
            int timeout = Duration;
            try
            {
                PingReply reply = ping.Send(who, timeout, buffer, options);
                if (reply.Status == IPStatus.Success)
                    reachable = true;
            }
            catch
            {
                reachable = false;
            }
            return reachable;
        }

        private void CheckConnection()
        {
            // Runs only when CConfig.CheckConnection is non-zero. That value is the ping timeout
            // in milliseconds, and the PING entry of DIVERS names the host, with a built-in
            // address as default. Both checks only warn.
            if (CConfig.CheckConnection != 0)
            {
                string currentDirectory = Environment.CurrentDirectory;
                if (!PingSynchrone(CConfig.GetValue("DIVERS", "PING", "172.217.22.131"), CConfig.CheckConnection))
                    MessageBox.Show("Vous n'êtes pas connecté");
                // Contains is case-sensitive, so only a lower-case folder name in the path
                // triggers the process check, which warns when GetProcID returns 0.
                if (Environment.CurrentDirectory.Contains("dropbox") && (SoltiProcess.GetProcID("DropBox") == 0))
                {
                    MessageBox.Show("DropBox n'est pas lancée sur l'ordinateur !");
                }
            }
        }

        public void Raccourci(char KeyChar)
        {
            switch (KeyChar)
            {
                case 'T':
                case 't':
                    this.Telephone();
                    break;
            }
        }

        private void rButtonDetails_Click(object sender, EventArgs e)
        {
            this.SearchFromCombo(12, this.comboBoxDetails);
        }

        private void RenameButton(Button Bt, int i)
        {
            // A null header keeps the designer caption.
            if (this.m_ColumnHeader[i] != null)
                Bt.Text = this.m_ColumnHeader[i];
        }

        private void ChangeButtonText(Button Btn, string Txt)
        {
            // Looks up "COL_" plus the key, for example COL_SOCIETE, and keeps the current caption
            // when GetLabel falls back.
            Btn.Text = this.GetLabel("COL_" + Txt, Btn.Text);
        }

        private void ChangeColText(DataGridViewColumn Col, string Txt)
        {
            Col.HeaderText = this.GetLabel("COL_" + Txt, Col.HeaderText);
        }

        private int RefreshFromDB(string Cmd)
        {
            // A new DataTable is made on each call, so the grid regenerates its columns from the
            // query result.
            DataTable dataTable = new DataTable();
            int result = this.m_GP.LoadTable1(Cmd, dataTable);
            // The binding happens before the error check. A result above 0 shows the error and
            // returns 0 instead of the column count.
            this.bindingSource1.DataSource = dataTable;
            if (result > 0)
            {
                MessageBox.Show("Erreur au rafraichissement " + this.m_GP.ErrorMsg);
                return 0;
            }
            // The column count is taken before the first-display setup and returned to the caller.
            int count = this.dataGridView1.Columns.Count;
            // One-time setup: configured captions for the search buttons, a read-only id column,
            // and the "ca" column hidden in m_Beldatia mode.
            if (this.m_FirstDisplay)
            {
                CSession session = new CSession();
                result = session.Open(@".\yoda.ini");
                this.ChangeButtonText(this.buttonGroup, "GROUPE");
                this.ChangeButtonText(this.buttonSociete, "SOCIETE");
                this.ChangeButtonText(this.buttonPostal, "CP");
                this.ChangeButtonText(this.buttonContact, "CONTACT");
                this.ChangeButtonText(this.buttonMail, "MAIL");
                this.ChangeButtonText(this.buttonAction, "ACTION");
                this.ChangeButtonText(this.buttonOther, "AUTRE");
                this.ChangeButtonText(this.buttonEffectif, "EFFECTIF");
                this.ChangeButtonText(this.buttonCA, "CA");
                this.ChangeButtonText(this.buttonStatus, "STATUT");
                this.ChangeButtonText(this.buttonActivity, "ACTIVITE");
                this.dataGridView1.Update();
                this.dataGridView1.Refresh();
                if (this.dataGridView1.Columns.Count > 0)
                {
                    this.dataGridView1.Columns[0].ReadOnly = true;
                }
                if (this.m_Beldatia)
                    this.dataGridView1.Columns["ca"].Visible = false;
                this.m_FirstDisplay = false;
            }
            // Headers are renamed on every call, because each new table regenerates the columns
            // with their database names. Matching is case-insensitive through ToUpper. The NOM
            // column takes its caption from COL_SOCIETE, and names not listed keep their database
            // name.
            foreach (DataGridViewColumn column in this.dataGridView1.Columns)
            {
                switch (column.Name.ToUpper())
                {
                    case "ID":
                        this.ChangeColText(column, "ID");
                        break;
                    case "WEBSITE":
                        this.ChangeColText(column, "WEBSITE");
                        break;
                    case "NOM":
                        this.ChangeColText(column, "SOCIETE");
                        break;
                    case "CP":
                        this.ChangeColText(column, "CP");
                        break;
                    case "CONTACT":
                        this.ChangeColText(column, "CONTACT");
                        break;
                    case "MAIL":
                        this.ChangeColText(column, "MAIL");
                        break;
                    case "ACTION":
                        this.ChangeColText(column, "ACTION");
                        break;
                    case "AUTRE":
                        this.ChangeColText(column, "AUTRE");
                        break;
                    case "CA":
                        this.ChangeColText(column, "CA");
                        break;
                    case "EFFECTIF":
                        this.ChangeColText(column, "EFFECTIF");
                        break;
                    case "STATUT":
                        this.ChangeColText(column, "STATUT");
                        break;
                    case "ACTIVITE":
                        this.ChangeColText(column, "ACTIVITE");
                        break;
                    case "DERNIERRV":
                        this.ChangeColText(column, "DERNIERRV");
                        break;
                    case "PROCHAINRV":
                        this.ChangeColText(column, "PROCHAINRV");
                        break;
                }
            }
            // The counter label shows the row count of the new result.
            this.labelCount.Text = this.dataGridView1.Rows.Count.ToString();
            return count;
        }

        public string GetMailFromYODA(string companyName)
        {
            // Finds the company by name, creating it after confirmation, then takes its first
            // contact. When none exists it creates a contact with an empty mail, so a new company
            // returns "". The method returns null only when the user declines creation.
            this.m_GP.Open(null);
            CCompany company = this.m_GP.GetCompanyByName(companyName);
            // The loop asks again whenever creation does not make the name findable. Declining
            // closes the connection and returns null.
            while (company == null)
            {
                if (!Tools.MyQuestion(this, "Voulez-vous créer " + companyName + " ?", false))
                {
                    this.m_GP.Close();
                    return null;
                }
                company = new CCompany();
                company.Init();
                company.Nom = companyName;
                this.m_GP.CreateCompany(company);
                company = this.m_GP.GetCompanyByName(companyName);
            }
            CContact contact = this.m_GP.GetFirstContact(company.id);
            if (contact == null)
            {
                contact = new CContact();
                contact.Init();
                contact.id_societe = company.id;
                contact.nom = companyName;
                contact.mail = "";
                this.m_GP.CreateContact(contact);
            }
            this.m_GP.Close();
            return contact.mail;
        }

        private int GetSelectedID()
        {
            // Returns 0 when no row is selected, otherwise the value of cell 0 converted to int.
            DataGridViewRow myRow = DGV.DGV_GetSelectedRow(this.dataGridView1);
            if (myRow == null)
                return 0;
            DataGridViewCell cell = myRow.Cells[0];
            if (cell == null)
                return 0;
            return Convert.ToInt32(cell.Value);
        }

        private void UpdateRowFromDB(CCompany Comp)
        {
            DataGridViewRow selectedRow = DGV.DGV_GetSelectedRow(this.dataGridView1);
            if (selectedRow != null)
            {
                // Searches the table behind the grid for the row whose first column equals the
                // company id. AcceptChanges first marks earlier edits as unchanged.
                DataTable dataSource = (DataTable) this.bindingSource1.DataSource;
                dataSource.AcceptChanges();
                foreach (DataRow row in dataSource.Rows)
                {
                    if (row[0] == null)
                        return;
                    if (row[0] is int)
                    {
                        int id = (int) row[0];
                        if (id == Comp.id)
                        {
                            // Fields are written in the table's column order, with the group
                            // inserted second when Groupe is on. The try ends the copy at the
                            // first failing write, such as a column-count or type mismatch, and
                            // keeps the fields already written.
                            int column = 0;
                            row[column++] = Comp.id;
                            if (CConfig.Groupe)
                                row[column++] = Comp.Groupe;
                            row[column++] = Comp.Nom;
                            row[column++] = Comp.Website;
                            row[column++] = Comp.activite;
                            try
                            {
                                row[column++] = Comp.ca;
                                row[column++] = Comp.effectif;
                                row[column++] = Comp.status;
                                row[column++] = Comp.dernierRV;
                                row[column++] = Comp.prochainRV;
                                row[column++] = Comp.adresse;
                                row[column++] = Comp.cp;
                                row[column++] = Comp.ville;
                                row[column++] = Comp.pays;
                                row[column++] = Comp.documents;
                            }
                            catch { }
                            this.dataGridView1.Enabled = false;
                            this.dataGridView1.Enabled = true;
                            return;
                        }
                    }
                }
            }
        }

        private void Sauvegarde()
        {
            int lastBackup = Persistant2.GetInt("LastBackup.txt");
            // The stamp names a half-day: twice the day of the year, plus one from 13:00 on. On
            // day 40 at 14:00 it is 81, and at 09:00 it is 80. A start whose stamp is already
            // stored skips both the backup and the to-do display.
            int day = DateTime.Now.DayOfYear;
            int stamp = day * 2;
            if (DateTime.Now.Hour > 12)
                stamp++;
            if (lastBackup == stamp)
                return;
            int result = 0;
            // SQL databases go to BackupMySQL, and the Access file goes to a copy of YODA.mdb.
            if (LibSQL.IsSQL)
                result = this.BackupMySQL(stamp);
            else
            {
                result = SoltiBackup.SauvegardeAlways("YODA.mdb");
                if (result != 0)
                    Solti.Local.MsgBox("Impossible de sauvegarder la base", "Cannot save data base");
            }
            // The remote backup's result replaces the local one's, so only it decides whether the
            // stamp is recorded. A failed local copy shows a message but does not block it.
            result = YodaTools.SauvegardeDistante(this);
            if (CConfig.GetIntValue("DIVERS", "TODO", 0) != 0)
                this.ShowToDo();
            if (result == 0)
                Persistant2.Set("LastBackup.txt", stamp.ToString());
        }

        private int SelectInDataGrid(string Name)
        {
            // Selects the first row whose name in cell 1 occurs inside Name and returns 0, or
            // returns 1 when none does. A row named "Abc" matches Name "Abc Ltd".
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                string rowName = row.Cells[1].Value.ToString();
                if (Name.Contains(rowName))
                {
                    this.dataGridView1.ClearSelection();
                    this.dataGridView1.Rows[row.Index].Selected = true;
                    return 0;
                }
            }
            return 1;
        }

        private void Search(int NumCombo, string Name)
        {
            string cmd = "";
            // Empty text asks the user to type something and runs no query.
            if (Name.Length < 1)
            {
                MessageBox.Show("Saisssez le texte cherché.\r\nIl sera mémorisé pour les prochaines recherches.");
            }
            else
            {
                // Single quotes are doubled for the SQL literals, so O'Neil becomes O''Neil.
                Name = Name.Replace("'", "''");
                // Case numbers: 0 id, 1 company name, 2 contact last or first name, 3 contact
                // mail, 4 action text, 5 address, city or country, 6 activity, 7 status, 8 group,
                // 9 country, 10 CA, 11 staff count, 12 the twelve custom fields champ0 to champ11.
                // Only cases 0, 1 and 8 update m_LastLoadRequest.
                switch (NumCombo)
                {
                    case 0:
                        int id;
                        // Text that is not a number leaves id at 0, so the query asks for ID = 0.
                        int.TryParse(Name, out id);
                        this.m_LastLoadRequest = "select * from t_societes where ID = " + id;
                        cmd = this.m_LastLoadRequest;
                        break;

                    case 1:
                        this.m_LastLoadRequest = "select * from t_societes where nom like '%" + Name + "%'";
                        cmd = this.m_LastLoadRequest;
                        break;

                    case 2:
                        cmd = ("SELECT t_societes.* FROM t_societes,t_contacts " + "WHERE ((t_contacts.nom like '%" + Name + "%')" + "OR (t_contacts.prenom like '%" + Name + "%'))") + " AND t_societes.id =id_societe";
                        break;

                    case 3:
                        cmd = ("SELECT t_societes.* FROM t_societes,t_contacts " + "WHERE t_contacts.mail like '%" + Name + "%'") + " AND t_societes.id =id_societe";
                        break;

                    case 4:
                        cmd = ("SELECT distinct t_societes.* FROM t_societes, t_actions " + "WHERE t_actions.texte like '%" + Name + "%'") + " AND t_societes.id =t_actions.id_societe";
                        break;

                    case 5:
                        cmd = "SELECT distinct * FROM t_societes " + " WHERE    (t_societes.adresse like '%" + Name + "%')" + "OR     (t_societes.ville like '%" + Name + "%')" + "OR     (t_societes.pays like '%" + Name + "%')";
                        break;

                    case 6:
                        cmd = "SELECT distinct * FROM t_societes WHERE     (activite like '%" + Name + "%')";
                        break;

                    case 7:
                        cmd = "SELECT distinct * FROM t_societes WHERE     (status like '%" + Name + "%')";
                        break;

                    case 8:
                        this.m_LastLoadRequest = "select * from t_societes where groupe like '%" + Name + "%'";
                        cmd = this.m_LastLoadRequest;
                        break;

                    case 9:
                        cmd = "SELECT * FROM t_societes WHERE     (pays like '%" + Name + "%')";
                        break;

                    case 10:
                        cmd = "SELECT distinct * FROM t_societes WHERE     (CA like '%" + Name + "%')";
                        break;

                    case 11:
                        cmd = "SELECT distinct * FROM t_societes WHERE     (Effectif like '%" + Name + "%')";
                        break;

                    case 12:
                        cmd = ("SELECT t_societes.* FROM t_societes, t_custom " + " WHERE (" + "(champ0 like '%" + Name + "%')") + " OR (champ1 like '%" + Name + "%')" + " OR (champ2 like '%" + Name + "%')" + " OR (champ3 like '%" + Name + "%')" + " OR (champ4 like '%" + Name + "%')" + " OR (champ5 like '%" + Name + "%')" + " OR (champ6 like '%" + Name + "%')" + " OR (champ7 like '%" + Name + "%')" + " OR (champ8 like '%" + Name + "%')" + " OR (champ9 like '%" + Name + "%')" + " OR (champ10 like '%" + Name + "%')" + " OR (champ11 like '%" + Name + "%')" + ") AND (t_societes.id = t_custom.id)";
                        break;
                }
                // None of the cases builds an ORDER BY, so newest-first order is appended to each
                // of them.
                if (!cmd.Contains("ORDER BY"))
                {
                    cmd = cmd + " ORDER BY t_societes.ID DESC";
                }
                this.RefreshFromDB(cmd);
            }
        }

        private void SearchFromCombo(int NumCombo, ComboBox CB)
        {
            // Runs the search with the box text, then calls Tools.UpdateCombo on the box. It does
            // nothing during Form1_Load.
            if (!this.m_Loading)
            {
                this.Search(NumCombo, CB.Text);
                Tools.UpdateCombo(CB);
            }
        }

        private void SearchCompany()
        {
            this.SearchFromCombo(1, this.comboBoxSociete);
            // After the name search, an empty grid leads to an offer to create a company with the
            // typed name.
            if (this.dataGridView1.RowCount != 0)
                return;
            if (!Tools.MyQuestion(this, "La fiche " + this.comboBoxSociete.Text + " n'existe pas, voulez-vous la créer ? ", true))
                return;
            CreateCompany(this.comboBoxSociete.Text);
        }

        private void SearchPostal()
        {
            // Matches postal codes that start with the typed text. The text box keeps no history.
            string cmd = "select * from t_societes where cp like '" + this.textBoxPostal.Text.Replace("'", "''") + "%'";
            cmd = cmd + " ORDER BY t_societes.ID DESC";
            this.RefreshFromDB(cmd);
        }

        private void SearchOther()
        {
            if (Tools.IsValidString(this.comboBoxOther.Text))
            {
                // Text starting with a digit goes to the phone search in FormTools, which works on
                // the grid and binding source directly. Other text runs the address search, case
                // 5.
                if (char.IsNumber(this.comboBoxOther.Text[0]))
                {
                    FormTools tools = new FormTools();
                    tools.TelephoneSearch(this.dataGridView1, this.bindingSource1, this.comboBoxOther.Text);
                }
                else
                {
                    this.SearchFromCombo(5, this.comboBoxOther);
                }
            }
        }

        private void SetLocalTexts()
        {
            // Takes the captions from numbered entries of the Solti.Local text table.
            this.buttonID.Text = Solti.Local.Text(1);
            this.buttonSociete.Text = Solti.Local.Text(2);
            this.buttonActivity.Text = Solti.Local.Text(3);
            this.buttonCA.Text = Solti.Local.Text(11);
            this.buttonStatus.Text = Solti.Local.Text(4);
            this.buttonContact.Text = Solti.Local.Text(5);
            this.buttonMail.Text = Solti.Local.Text(6);
            this.buttonCountry.Text = Solti.Local.Text(7);
            this.buttonPostal.Text = Solti.Local.Text(8);
            this.buttonAction.Text = Solti.Local.Text(9);
            this.buttonOther.Text = Solti.Local.Text(10);
            this.buttonHelp.Text = Solti.Local.Text(15);
            this.buttonToDo.Text = Solti.Local.Text(16);
            this.buttonPrint.Text = Solti.Local.Text(17);
            this.buttonRefresh.Text = Solti.Local.Text(18);
            this.buttonNew.Text = Solti.Local.Text(19);
            this.buttonDelete.Text = Solti.Local.Text(20);
            this.buttonExport.Text = Solti.Local.Text(21);
            this.buttonRequest.Text = Solti.Local.Text(22);
            this.buttonTools.Text = Solti.Local.Text(23);
            this.buttonMailing.Text = Solti.Local.Text(24);
            this.buttonQuit.Text = Solti.Local.Text(25);
        }

        private void RunEditWindow(FormContact EditForm)
        {
            SoltiDesign.ShowForm(this, EditForm);
        }

        private void ShowToDo()
        {
            string cmd = "select * from t_societes where ";
            DateTime start = DateTime.Now;
            start = start.AddDays(-((double) (CConfig.Todo1 + 1)));
            DateTime end = DateTime.Now;
            end = end.AddDays((double) CConfig.Todo2);
            // SQL servers take the dates in quotes, and Access takes them between # signs.
            if (LibSQL.IsSQL)
            {
                cmd = cmd + "(prochainRV > '" + Tools.DateSharpToSQL(start) + "') AND(prochainRV < '" + Tools.DateSharpToSQL(end) + "')";
            }
            else
            {
                cmd = cmd + "(prochainRV > #" + Tools.DateSharpToSQL(start) + "#) AND (prochainRV < #" + Tools.DateSharpToSQL(end) + "#)";
            }
            cmd = cmd + " ORDER BY prochainRV ASC " ;
            this.RefreshFromDB(cmd);
            // An empty result falls back to the full, unsorted list.
            if (this.dataGridView1.Rows.Count == 0)
                this.RefreshFromDB("select * from t_societes");
            // Bit 1 of Agenda opens the alarm calendar on the full company table. A company chosen
            // there is selected in the reloaded full list and opened.
            if ((CConfig.Agenda & 1) != 0)
            {
                F_Alarms alarms = new F_Alarms();
                DataTable table = new DataTable();
                if (this.m_GP.LoadTable1("select * from t_societes", table) > 0)
                {
                    MessageBox.Show(this.m_GP.ErrorMsg);
                }
                else
                {
                    alarms.SetCalendar(table);
                    alarms.InitCalendar();
                    alarms.Set(this.m_GP);
                    alarms.ShowDialog();
                    if (alarms.GetCompanyName() != null)
                    {
                        this.RefreshFromDB("select * from t_societes");
                        if (this.SelectInDataGrid(alarms.GetCompanyName()) != 0)
                            MessageBox.Show("Société introuvable dans la liste des sociétés");
                        else
                            this.EditCompany();
                    }
                }
            }
        }

        private void Telephone()
        {
            // Refuses a multiple selection. Otherwise it uses the current row.
            if (this.dataGridView1.SelectedRows.Count > 1)
            {
                MessageBox.Show("Vous devez choisir une seule ligne !");
            }
            else
            {
                string text = this.dataGridView1.CurrentRow.Cells[0].Value.ToString();
                int companyId = Convert.ToInt32(text);
                int num = this.m_GP.Open(null);
                object[] output = new object[100];
                // Uses the same 100-slot id buffer as DeleteCompany. Each contact with at least
                // one non-null phone adds a name block to the message, which is shown even when
                // empty.
                this.m_GP.ExecuteReader("SELECT id FROM t_contacts WHERE id_societe = " + companyId, output, 90);
                int count = 0;
                string message = "";
                for (int i = 0; i < 100; i++)
                {
                    if (output[i] == null)
                        break;
                    uint contactId = Convert.ToUInt32(output[i]);
                    CContact contact = this.m_GP.GetContact(Convert.ToInt32(contactId));
                    string nom = contact.nom;
                    string prenom = contact.prenom;
                    string tel1 = contact.tel1;
                    string tel2 = contact.tel2;
                    if ((tel1 != null) || (tel2 != null))
                    {
                        message = message + nom + " " + prenom + "\r\nTel1 : " + tel1 + "\r\nTel2 : " + tel2 + "\r\n \r\n";
                    }
                    count++;
                }
                MessageBox.Show(message);
                this.m_GP.Close();
            }
        }

        private bool TestProtection(int count)
        {
            // Only the French setup is restricted. Fewer than MAX_PRODUCTS_FREE companies, or a
            // licence value of 1 or more from Pro.Auto2, also pass.
            if (!Solti.Local.IsFrench())
                return true;
            if (count < this.MAX_PRODUCTS_FREE)
                return true;
            int licence = Pro.Auto2(@".\YODA.ini", "LICENCE", 13);
            if (licence >= 1)
                return true;
            string frenchText = "Demandez une licence pour plus de " + count + " sociétés";
            string englishText = "Ask for a license for more of " + count + " sociétés";
            Solti.Local.MsgBox(frenchText, englishText);
            // A code typed in InputCodeForm is saved as Licence1 in the Divers section and the
            // application restarts. The method still returns false, so the current action does not
            // run.
            bool flag = Tools.MyQuestion(this, "Vous avez déja un No de licence ?", "You already have a licence number ?");
            if (flag)
            {
                InputCodeForm codeForm = new InputCodeForm();
                codeForm.ShowDialog();
                if (codeForm.m_Code != 0)
                {
                    CSession session = new CSession();
                    int num = session.Open(@".\Yoda.ini");
                    int code = codeForm.m_Code;
                    session.Set("Divers", "Licence1", code.ToString());
                    session.Save();
                    MessageBox.Show("L'application va redémarrer");
                    SoltiProcess.Suicide(this, "YODA", 2000);
                    Application.Exit();
                }
            }
            return false;
        }

        private void textBoxPostal_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                this.SearchPostal();
        }

        private void WebPage(UriBuilder uriB)
        {
            // Downloads the page to Impots.txt in the current directory and parses it with
            // AnalyseImpots. ServicePointManager.SecurityProtocol is process-wide, so the protocol
            // list set here applies to every later web request of the program.
            using (WebClient client = new WebClient())
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                client.DownloadFile(uriB.Uri, "Impots.txt");
                this.AnalyseImpots("Impots.txt");
            }
        }

        private void rButtonProspect_Click(object sender, EventArgs e)
        {
            if (CConfig.ExternalDataBase != null)
            {
                F_WebBrowser browser = new F_WebBrowser();
                browser.Set(CConfig.ExternalDataBase);
                browser.ShowDialog();
            }
            else
            {
                F_Prospect prospect = new F_Prospect();
                prospect.Set(this.m_GP);
                prospect.ShowDialog();
                // base.Refresh only repaints the form. The grid data is not reloaded after the
                // prospect window closes.
                base.Refresh();
            }
        }

        private void rButtonCompta_Click(object sender, EventArgs e)
        {
            // Opens the accounting window without blocking this form.
            F_Compta compta = new F_Compta();
            compta.Show();
        }
    }
}
