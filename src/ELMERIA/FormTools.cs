/*
 * Provides maintenance tools over the company and contact tables. The constructor binds three
 * grids to their own binding sources, and the refresh methods reload those sources from the
 * database through the shared m_GP object. Handlers delete selected rows, renumber company ids,
 * drop and recreate tables, report orphan contacts and gaps in company ids, run several import and
 * export formats, and strip spaces from mail addresses. Many handlers wrap their m_GP calls in
 * Open(null) and Close(), then call RefreshAll so the grids show the result. Texts are chosen by
 * m_French or through the bilingual Local.Msg and Local.MsgBox helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Stubs.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Text;
using System.Windows.Forms;

using Solti;
using SoltiLib;
using SoltiDoc;
using SoltiSQL;
using YODA;

using YodaLib;

namespace ELMERIA
{
    public partial class FormTools : Form
    {
        const string COMBO_FILE_REQUEST = ".\\SQL.txt";
        /// <summary>
        /// The same query text is passed to LoadTable1 when the grid is filled and to UpdateTable1
        /// when its edits are written back, so both sides work on the same column set.
        /// </summary>
        const string m_RequestCompany = "select * from t_societes";
        const string m_RequestContacts = "select * from t_contacts";

        /// <summary>
        /// Shared by every database step in this form. Callers that change data usually open it
        /// with Open(null) and close it afterwards, while the refresh methods call LoadTable1 and
        /// LoadTable directly.
        /// </summary>
        LibSQL_YODA m_GP = new LibSQL_YODA();
        CExportMySQL m_export = new CExportMySQL();
        /// <summary>
        /// Read by Init, which runs from the constructor, so a value set on the new instance only
        /// relabels the buttons if Init is called again; FormTools_Load reads it afresh to pick the
        /// tooltip language.
        /// </summary>
        public bool m_French = true;
        /// <summary>
        /// Changes the wording of the renumbering and LoadSpecial messages, and is passed on to the
        /// import dialog.
        /// </summary>
        public bool m_Collectivity = false;
        /// <summary>
        /// These four labels are filled in RefreshContacts from the session, with fixed defaults
        /// when a stored value is not valid.
        /// </summary>
        public string m_Poste;
        public string m_label_CA;
        public string m_label_Effectif;
        public string m_id_societe;
        /// <summary>
        /// Set to true in RefreshContacts when the Divers/HTML configuration value is non-zero; no
        /// shown code sets it back to false. It is passed to the export format dialog.
        /// </summary>
        bool m_HTML = false;
        CSession m_Session = new CSession();
        /// <summary>
        /// Path of the last mailing file; set by ExportMail and SelectionMailing, and emptied when
        /// SelectionMailing cannot write its file.
        /// </summary>
        public string m_MailsFile = "";
        public FormTools()
        {
            InitializeComponent();
            // Init needs the designer-created controls, so it must come after InitializeComponent.
            Init(true);
        }
        /// <summary>
        /// Binds each grid to its own binding source once, so later loads only replace the data
        /// behind a source. The Excel validation button stays hidden until an Excel import has
        /// filled the grids. Passing false hides the form.
        /// </summary>
        public void Init(bool visible)
        {
            buttonImportExcel.Visible = false;
            dataGridViewCompany.DataSource = bindingSource1;
            dataGridViewContacts.DataSource = bindingSource2;
            dataGridViewCustom.DataSource = bindingSource3;

            m_GP.SetYodaConnection(null);
            CImportCsv.SetYodaConnection(null);

            if (!visible) Visible = false;
            if (!m_French) InitEnglish();
            CConfig.ChangeAppearance(this);
            try
            {
                // When Init runs from the constructor the combo has no items yet, because they are
                // added in FormTools_Load, so this assignment throws and the empty catch ignores
                // it. On a later call it selects the second item.
                comboBoxTable.SelectedIndex = 1;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Relabels only the form title and seven buttons; other buttons keep their French text.
        /// </summary>
        void InitEnglish()
        {
            Text = "Tools";
            buttonRefresh.Text = "Refresh";
            buttonClean.Text = "Clean";
            buttonClear.Text = "Clear";
            buttonExcel.Text = "Excel import";
            buttonImportExcel.Text = "Save imports";

            buttonClose.Text = "Close";
            buttonSupprimerSociete.Text = "Delete";
            buttonSupprimerContact.Text = "Delete";
        }

        string[] m_ColumnHeader = new string[30];

        /// <summary>
        /// Sizes the form from the close button position: with the button at (1268, 43) the form
        /// becomes 1418 wide and 223 high.
        /// </summary>
        void MakeBigSize()
        {
            Rectangle rect = Screen.GetWorkingArea(this);
            Width = buttonClose.Location.X + 150;
            Height = buttonClose.Location.Y + 180;
        }

        private void FormTools_Load(object sender, EventArgs e)
        {
            // Runs before the combo is filled, so RefreshCustom returns at once on the empty combo
            // text and only the company and contact grids load here.
            RefreshAll();

            ToolTip tooltip = SoltiDesign.MyToolTip();
            if (m_French)
            {
                tooltip.SetToolTip(
                    this.buttonClean,
                    "Nettoie les doublons et les solitaires");

                tooltip.SetToolTip(
                    this.buttonClear,
                    "Vide la base");

                tooltip.SetToolTip(
                    this.buttonRefresh,
                    "Rafraîchit l'affichage");

                tooltip.SetToolTip(
                   this.buttonClose,
                   "Retourne à l'écran d'accueil");

                tooltip.SetToolTip(
                   this.buttonSupprimerContact,
                   "Supprime le contact");

                tooltip.SetToolTip(
                   this.buttonSupprimerSociete,
                   "Supprime la société");

                tooltip.SetToolTip(
                   this.buttonOrphelin,
                   "Supprime les contacts sans société");

                tooltip.SetToolTip(
                   this.buttonImport,
                   "Importe des données^aux formats GSM");

                tooltip.SetToolTip(
                   this.buttonSpecialImport,
                   "Importe des données à un format quelconque");

                tooltip.SetToolTip(
                   this.buttonSaveModif1,
                   "Sauvegarde les modifications de la table");
                tooltip.SetToolTip(
                   this.buttonSaveModif2,
                   "Sauvegarde les modifications de la table");
            }
            else
            {
                tooltip.SetToolTip(
                    this.buttonClean,
                    "Clean up data base");

                tooltip.SetToolTip(
                    this.buttonClear,
                    "Erase all data");

                tooltip.SetToolTip(
                    this.buttonRefresh,
                    "Rafresh data");

                tooltip.SetToolTip(
                  this.buttonExcel,
                  "Import Excel file");

                tooltip.SetToolTip(
                    this.buttonImportExcel,
                    "Save Excel imports");

                tooltip.SetToolTip(
                   this.buttonClose,
                   "Return to company display");

                tooltip.SetToolTip(
                 this.buttonSupprimerContact,
                 "Delete contact");

                tooltip.SetToolTip(
                   this.buttonSupprimerSociete,
                   "Delete company");

                tooltip.SetToolTip(
                   this.buttonOrphelin,
                   "Delete orphan contacts");
            }
            // Each item is appended to "t_" by RefreshCustom to form a table name. The "custom"
            // item exists only for non-standard configurations, which shifts the index of every
            // later item by one; index 1 is "contacts" in both lists.
            comboBoxTable.Items.Add("actions");
            comboBoxTable.Items.Add("contacts");
            if (CConfig.Customized != CConfig.Custom.Standard) comboBoxTable.Items.Add("custom");
            comboBoxTable.Items.Add("documents");
            comboBoxTable.Items.Add("societes");
            comboBoxTable.Items.Add("ventes");
            // Raises SelectedIndexChanged, whose handler calls RefreshCustom, so the third grid is
            // loaded with t_contacts at this point.
            comboBoxTable.SelectedIndex = 1;
            CenterToScreen();
        }
        /// <summary>
        /// A positive result from LoadTable1 is treated as failure and shows m_GP.ErrorMsg.
        /// </summary>
        public void RefreshCompany()
        {
            if (m_GP.LoadTable1(m_RequestCompany, bindingSource1) > 0)
            {
                MessageBox.Show(m_GP.ErrorMsg);
                return;
            }
        }
        /// <summary>
        /// Loads the contacts, then updates the customization flag and the HTML flag, and finally
        /// renames grid headers. The French branch also renames company columns 4 and 5, so the
        /// company grid must already be loaded, as RefreshAll ensures by calling RefreshCompany
        /// first.
        /// </summary>
        private void RefreshContacts()
        {
            if (m_GP.LoadTable1(m_RequestContacts, bindingSource2) > 0)
            {
                MessageBox.Show(m_GP.ErrorMsg);
                return;
            }
            m_GP.SetCustomized(CConfig.Customized != CConfig.Custom.Standard);
            if (CConfig.GetIntValue("Divers", "HTML", 0) != 0)
            {
                m_HTML = true;
            }

            // With fewer than eight contact columns no header is renamed.
            if (dataGridViewContacts.Columns.Count < 8) return;
            // Any exception while renaming, such as a column index beyond the grid, is swallowed
            // by the empty catch, and the headers not yet renamed keep their loaded names.
            try
            {
                if (Local.IsFrench())
                {
                    // Each label comes from the session and falls back to a fixed name when
                    // Tools.IsValidString rejects it; the label is also kept in a public field.
                    m_Poste = m_Session.GetValue("Contacts", "COLONNE3");
                    if (!Tools.IsValidString(m_Poste)) m_Poste = "poste";
                    dataGridViewContacts.Columns[3].HeaderText = m_Poste;

                    m_label_CA = m_Session.GetValue("Societes", "COLONNE5");
                    if (!Tools.IsValidString(m_label_CA)) m_label_CA = "CA";
                    dataGridViewCompany.Columns[4].HeaderText = m_label_CA;

                    m_label_Effectif = m_Session.GetValue("Societes", "COLONNE6");
                    if (!Tools.IsValidString(m_label_Effectif)) m_label_Effectif = "effectif";
                    dataGridViewCompany.Columns[5].HeaderText = m_label_Effectif;

                    m_id_societe = m_Session.GetValue("Contacts", "COLONNE7");
                    if (!Tools.IsValidString(m_id_societe)) m_id_societe = "id_societe";
                    dataGridViewContacts.Columns[8].HeaderText = m_id_societe;
                }
                else
                {
                    dataGridViewContacts.Columns[0].HeaderText = "ID";
                    dataGridViewContacts.Columns[1].HeaderText = "Lastname";
                    dataGridViewContacts.Columns[2].HeaderText = "Name";
                    dataGridViewContacts.Columns[3].HeaderText = "Position";
                    dataGridViewContacts.Columns[4].HeaderText = "Mail";
                    dataGridViewContacts.Columns[5].HeaderText = "tel1";
                    dataGridViewContacts.Columns[6].HeaderText = "tel2";
                    dataGridViewContacts.Columns[7].HeaderText = "Emailing";
                    dataGridViewContacts.Columns[8].HeaderText = "Company_ID";
                }

            }
            catch
            {
            }


       }
        /// <summary>
        /// The combo text is concatenated into the query, so it must have at least three
        /// characters, all letters, digits or underscores. For example "ventes" gives "select *
        /// from t_ventes", while an empty text or "t-x" makes the method return without loading.
        /// </summary>
        private void RefreshCustom()
        {
            if (comboBoxTable.Text.Length < 3) return;
            if (!comboBoxTable.Text.All(c => char.IsLetterOrDigit(c) || c == '_')) return;
            string req = "select * from t_" + comboBoxTable.Text;

            // A new table is bound each time, even when the load fails, so on error the third grid
            // shows an empty table and the message.
            DataTable dt = new DataTable();
            int err = m_GP.LoadTable(req, dt);
            bindingSource3.DataSource = dt;
            if (err > 0) MessageBox.Show(m_GP.ErrorMsg);
        }
        /// <summary>
        /// The order matters: RefreshContacts renames company columns, so RefreshCompany has to run
        /// before it.
        /// </summary>
        public void RefreshAll()
        {
            RefreshCompany();
            RefreshContacts();
            RefreshCustom();
        }

        /// <summary>
        /// Hooked to the refresh button.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            RefreshAll();
        }
        /// <summary>
        /// Returns null when Browse.ExcelWrite reports a non-zero result; ExportExcel stops on
        /// null.
        /// </summary>
        string SaveFile()
        {
            string path = @".\";
            if (Browse.ExcelWrite(saveFileDialog1, path) != 0)
            {
                Local.MsgBox("Le fichier n'est pas accessible : ",
                    "File cannot be accessed",
                    path);
                return null;
            }
            return saveFileDialog1.FileName;
        }

        /// <summary>
        /// A failed save only shows a message; the caller carries on, so buttonClean_Click_1
        /// renumbers even when the backup could not be made.
        /// </summary>
        void Sauvegarde(string MdbFile)
        {

            if (SoltiFile.Sauvegarde(MdbFile) != 0)
                Local.MsgBox("Impossible de sauvegarder la base\n",
                    "Cannot save data base");
        }

        /// <summary>
        /// Runs on the thread started by LaunchThread and reports m_ImportCount, which LoadSpecial
        /// sets.
        /// </summary>
        public void MethodeThread()
        {
            MessageBox.Show("Importation de " + m_ImportCount.ToString() + " sociétés réussie");
        }

        Thread m_Thread = null;

        /// <summary>
        /// Each call replaces m_Thread with a new thread and starts it at once.
        /// </summary>
        public void LaunchThread()
        {
            // Create the thread object. This does not start the thread.
            m_Thread = new Thread(this.MethodeThread);
            // Start the thread.
            m_Thread.Start();
        }
        /// <summary>
        /// Reset and counted by LoadSpecial, one per successful update; read by MethodeThread.
        /// </summary>
        int m_ImportCount = 0;
        public int BrowseCSV(OpenFileDialog MyOpenDialog, ref string FilePath)
        {
            // RestoreDirectory makes the dialog put the process working directory back after it
            // closes, which matters because other code here uses relative paths such as
            // ".\\Mailing.csv".
            MyOpenDialog.RestoreDirectory = true;
            DialogResult result = MyOpenDialog.ShowDialog();

            // Show the dialog and process the result
            if (result == DialogResult.Cancel) return 1;

            // If the result if OK then open the new input file and
            // let it be the input file
            string file = MyOpenDialog.FileName;

            // Check if file exist
            if (!File.Exists(file)) return 2;

            // On success, the chosen full file path is returned through FilePath. A return of 1
            // means cancel, and 2 means the file is missing.
            FilePath = file;
            return 0;
        }
        /// <summary>
        /// Returns element 0 of the grid's selected rows collection, or null when nothing is
        /// selected.
        /// </summary>
        private DataGridViewRow GetSelectedRow(DataGridView DGV)
        {
            DataGridViewSelectedRowCollection MyRows = DGV.SelectedRows;
            if (MyRows == null) return null;
            if (MyRows.Count == 0) return null;
            return MyRows[0];
        }
        /// <summary>
        /// Returns 0 both when no row is selected and when the first cell value is null, since
        /// Convert.ToInt32 turns null into 0.
        /// </summary>
        private int GetSelectedID(DataGridView DGV)
        {
            DataGridViewRow MyRow = GetSelectedRow(DGV);
            if (MyRow == null) return 0;
            DataGridViewCell MyCell = MyRow.Cells[0];
            if (MyCell == null) return 0;
            return Convert.ToInt32(MyCell.Value);
        }

        void MsgLineEmpty(int i)
        {
            Local.MsgBox("Ligne vide : ",
                "Empty line : ",
                i.ToString());
        }

        /// <summary>
        /// Asks for confirmation before deleting, and does not open the database itself, so the
        /// caller must have m_GP open, as button4_Click does around its loop.
        /// </summary>
        void DeleteCompany(string Name, int ID)
        {
            string question = Local.Msg("Voulez-vous supprimer ",
                "Do you want to delete ");
            if (!Tools.MyQuestion(this,
                question + Name + " ?", false)) return;
            int err = m_GP.Delete("t_societes", (uint)ID);
            if (err != 0)
                Local.MsgBox("Erreur",
                    "Error");
        }

        /// <summary>
        /// Takes the id from cell 0 and the displayed name from cell 1; a null name casts to null,
        /// while a DBNull value makes the string cast throw.
        /// </summary>
        void DeleteCompany(DataGridViewRow row)
        {
            int ID = Convert.ToInt32(row.Cells[0].Value);
            DeleteCompany((string)row.Cells[1].Value, ID);
        }
        /// <summary>
        /// Opens the database once for the whole selection and asks once per selected company
        /// before deleting it, then reloads every grid.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection MyRows = dataGridViewCompany.SelectedRows;
            if (MyRows == null || (MyRows.Count == 0))
            {
                MessageBox.Show("Selectionnez une ou plusieurs sociétés!");
                return;
            }
            m_GP.Open(null);
            foreach (DataGridViewRow Row in MyRows)
            {
                if (Row == null) return;
                int indice = Convert.ToInt32(Row.Cells[0].Value);
                DeleteCompany(Row);
            }
            m_GP.Close();
            RefreshAll();
        }

        /// <summary>
        /// Builds the question from the name when cell 1 holds a string, and from the id otherwise,
        /// for example "Voulez-vous supprimer 17 ?". It opens and closes m_GP itself, which lets
        /// the Delete key handler call it alone.
        /// </summary>
        void DeleteContact(DataGridViewRow MyRow)
        {

            int idContact = Convert.ToInt32(MyRow.Cells[0].Value);

            string question = "Voulez-vous supprimer ";
            if (MyRow.Cells[1].Value is string)
            {
                string Name = (string)MyRow.Cells[1].Value;
                question = question + Name + " ?";
            }
            else
            {
                question = question + idContact.ToString() + " ?";
            }
            if (!Tools.MyQuestion(this,
                question, false)) return;

            m_GP.Open(null);
            int err = m_GP.Delete("t_contacts", (uint)idContact);
            m_GP.Close();
            if (err != 0)
                Local.MsgBox("Erreur",
                    "Error");
        }
        /// <summary>
        /// Same pattern as button4_Click for the contact grid: one confirmation per selected
        /// contact, then RefreshAll.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection MyRows = dataGridViewContacts.SelectedRows;
            if (MyRows == null || (MyRows.Count == 0))
            {
                MessageBox.Show("Selectionnez un ou plusieurs contacts!");
                return;
            }
            m_GP.Open(null);
            foreach (DataGridViewRow Row in MyRows)
            {
                if (Row == null) return;
                int indice = Convert.ToInt32(Row.Cells[0].Value);
                DeleteContact(Row);
            }
            m_GP.Close();
            RefreshAll();
        }

        /// <summary>
        /// Renumbers companies to 1, 2, 3, and so on, and carries each change over to the contacts
        /// that point at the company. For example, sorted ids 1, 3, 7 leave row 0 alone, move
        /// company 3 to 2 with its contacts, then move 7 to 3; the id 3 is free by then because ids
        /// are handled in ascending order.
        /// </summary>
        private void buttonClean_Click_1(object sender, EventArgs e)
        {
            int err = 0;
            int changes = 0;

            // The database file is saved before any id is rewritten. The grid is then reloaded and
            // put in id order, so that no target id is still held by a later row.
            Sauvegarde(Tools.m_DataSource);
            RefreshAll();
            bindingSource1.Sort = "id";
            m_GP.Open(null);
            // Rows are read through the grid after the sort, so row i is the i-th smallest id.
            int nlignes = dataGridViewCompany.Rows.Count;
            for (int i = 0; i < nlignes; i++)
            {
                DataGridViewRow MyRow = dataGridViewCompany.Rows[i];
                if (MyRow.Cells[0] == null)
                {
                    MsgLineEmpty(i);
                    continue;
                }
                if (MyRow.Cells[0].Value == null)
                {
                    MsgLineEmpty(i);
                    continue;
                }
                int id_old = 0;
                // A cell value that cannot be converted leaves id_old at 0. Since seq is at least
                // 1, such a row is still renumbered, using "where id = 0".
                SafeCopy.Int(ref id_old, MyRow.Cells[0].Value);
                int seq = i + 1;
                if (id_old != seq)
                {
                    // The test uses the count before the increment, so only the first ten changes
                    // show a message box and the eleventh and later changes are applied silently.
                    if (changes++ < 10)
                    {
                        string FrenchInfo = "Changement ID société " + id_old.ToString() +
                            " devient " + seq.ToString();
                        if (m_Collectivity)
                            FrenchInfo = "Changement ID organisme " + id_old.ToString() +
                                " devient " + seq.ToString();

                        string EnglishInfo = "Changing company ID " + id_old.ToString() +
                            " becomes " + seq.ToString();
                        Local.MsgBox(
                            FrenchInfo,
                            EnglishInfo);
                    }

                    // Modifie dans la table des sociétés
                    MyRow.Cells[0].Value = seq;
                    // Rows are renumbered in id order so that row i gets id i+1, which is below
                    // the ids of the later rows. Companies are moved one at a time.
                    string nonquery = "UPDATE t_societes SET id = " + seq.ToString() +
                        " where id = " + id_old.ToString();
                    err = m_GP.NonQuery(nonquery);
                    if (err > 0)
                    {
                        MessageBox.Show(nonquery + "\n" + m_GP.ErrorMsg);
                        // A failed update stops the loop but keeps every earlier change; the
                        // connection is still closed and the grids reloaded below. If the contact
                        // update fails, the company has already moved.
                        break;
                    }

                    // Modifie dans la table des contacts
                    nonquery = "UPDATE t_contacts SET id_societe = " + seq.ToString() +
                        " where id_societe = " + id_old.ToString();
                    err = m_GP.NonQuery(nonquery);
                    if (err > 0)
                    {
                        MessageBox.Show(nonquery + "\n" + m_GP.ErrorMsg);
                        break;
                    }
                }
            }

            m_GP.Close();
            RefreshAll();
        }

        /// <summary>
        /// After confirmation, drops every data table and recreates them with CreateTables, then
        /// reloads the now empty grids.
        /// </summary>
        private void buttonClear_Click_1(object sender, EventArgs e)
        {
            int err = 0;

            string question = Local.Msg(
                "Voulez-vous supprimer toutes les données ?",
                "Do you want to delete all data ? ");

            if (!Tools.MyQuestion(this, question, false))
                return;


            err = m_GP.Open(null);
            if (err > 0)
            {
                Local.MsgBox("Impossible d'ouvrir la base",
                    "Cannot open data base");
                return;
            }

            // Only the five core drops add to err; the t_custom drop and the
            // configuration-specific drops are not counted.
            err = m_GP.DropTable("t_societes");
            err += m_GP.DropTable("t_contacts");
            err += m_GP.DropTable("t_actions");
            err += m_GP.DropTable("t_ventes");
            err += m_GP.DropTable("t_documents");
            m_GP.DropTable("t_custom");
            // BraveLix and BraveLix2 drop the same three extra tables and Belvera drops
            // t_codezone; other configurations drop no extra table.
            switch (CConfig.Customized)
            {
                case CConfig.Custom.BraveLix:
                    m_GP.DropTable("t_produits");
                    m_GP.DropTable("t_achats");
                    m_GP.DropTable("t_utilises");
                    break;
                case CConfig.Custom.BraveLix2:
                    m_GP.DropTable("t_produits");
                    m_GP.DropTable("t_achats");
                    m_GP.DropTable("t_utilises");
                    break;
                case CConfig.Custom.Belvera:
                    m_GP.DropTable("t_codezone");
                    break;

            }
            
                

            // A drop failure is reported but creation is still attempted.
            if (err > 0)
                Local.MsgBox("Impossible de supprimer les tables",
                    "Cannot delete tables");

            err = m_GP.CreateTables();
            if (err > 0)
                Local.MsgBox("Impossible de créer les tables",
                    "Cannot create tables");

            m_GP.Close();

            RefreshAll();
        }

        /// <summary>
        /// Builds the whole help text in both languages, and Local.MsgBox shows one of them.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            string FrenchMsg =
              "Pour exporter: \n";
            FrenchMsg +=
                "- rafraichir puis Exporter la base\n\n";
            FrenchMsg +=
                "Pour importer: \n";
            FrenchMsg +=
                "- faire une exportation par sécurité\n";
            FrenchMsg +=
                "- vider les tables\n";
            FrenchMsg +=
                "- importer un fichier excel au même format que l'exportation\n";
            FrenchMsg +=
                "- sauver les données importées\n\n";
            FrenchMsg +=
                "Remarque: \n";
            FrenchMsg +=
                "- il est possible - mais dangereux - de supprimer ou modifier des données dans cet écran\n";

            string EnglishMsg =
                "To export: \n";
            EnglishMsg +=
                "- rafresh display and export data base\n\n";
            EnglishMsg +=
               "To import: \n";
            EnglishMsg +=
                "- make an export to save current data\n";
            EnglishMsg +=
                "- clear tables\n";
            EnglishMsg +=
                "- import an Excel file, made from a sample of Excel export\n";
            EnglishMsg +=
               "- save imported data\n\n";
            EnglishMsg +=
               "Warning: \n";
            EnglishMsg +=
               "- it is possible but dangerous to manually change data from these tables\n";
            Local.MsgBox(FrenchMsg, EnglishMsg);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Runs in two phases. After a yes, it deletes every contact whose id_societe matches no
        /// company id. Then, in every case but the early return below, it lists the gaps in the
        /// company ids in the company grid and the contacts that point into those gaps in the
        /// contact grid.
        /// </summary>
        private void buttonOrphelin_Click_1(object sender, EventArgs e)
        {
            bool del = Tools.MyQuestion(
                this,
                "Voulez-vous supprimer les orphelins ? ",
                false);
            if (del)
            {
                if (del)
                {
                    string req = @"SELECT ID from t_contacts WHERE id_societe NOT IN (SELECT ID from t_societes);";
                    m_GP.Open(null);
                    // A null result is read as no orphans and ends the handler; an empty list
                    // shows "0 orphelins" and goes on.
                    List<object> result = m_GP.ExecuteReader(req);
                    if (result == null)
                    {
                        m_GP.Close();
                        MessageBox.Show("Aucun orphelin");
                        return;
                    }
                    MessageBox.Show(result.Count + " orphelins");
                    foreach (var contactId in result)
                    {
                        // Each returned id is converted with Tools.ConvToInt and then cast to uint
                        // for Delete.
                        m_GP.Delete("t_contacts", (uint)Tools.ConvToInt(contactId));

                    }
                    m_GP.Close();
                }
                else return;
            }
            int err = m_GP.Open(null);
            if (err > 0)
            {
                Local.MsgBox("Impossible d'ouvrir la base",
                    "Cannot open data base");
                return;
            }
            // Fixed buffer that ExecuteReader fills; the loops below stop at the first null slot,
            // so a result longer than 1000 entries is not all seen.
            object[] ids = new object[1000];
            List<uint> manquants = new List<uint>();
            string requete = "select * from t_societes order by id";
            err = m_GP.ExecuteReader(requete, ids, 5000);
            if (err > 0)
                MessageBox.Show(m_GP.ErrorMsg);
            // seq starts at 0, so ids below the first company are missing too: a first id of 3
            // records 1 and 2. A repeated id adds nothing because the inner loop is then empty.
            int seq = 0;
            int idsoc = 0;
            for (int i = 0; i < ids.Length; i++)
            {
                if (ids[i] == null) break;
                idsoc = Tools.ConvToInt(ids[i]);
                // This detects a gap in the ordered id list and records every missing id of it.
                // For example, ids 1, 2, 5 give seq 2 then idsoc 5, so 3 and 4 are recorded.
                for (int m = seq + 1; m < idsoc; m++)
                    manquants.Add((uint)m);
                seq = idsoc;
            }
            // The grid is unbound so that a column and rows can be added by hand.
            dataGridViewCompany.DataSource = null;
            dataGridViewCompany.Columns.Add("Manquants", "ID societes");
            foreach (uint n in manquants) dataGridViewCompany.Rows.Add(new object[] { n.ToString() });
            dataGridViewCompany.Refresh();

            List<uint> orphelins = new List<uint>();
            List<uint> parents = new List<uint>();
            foreach (uint n in manquants)
            {
                requete = "select id from t_contacts where id_societe = " + n.ToString();
                // The buffer is cleared before each reuse because scanning stops at the first
                // null; leftovers from a longer earlier result would otherwise be read as more
                // contact ids.
                for (int i = 0; i < ids.Length; i++)
                    ids[i] = null;
                err = m_GP.ExecuteReader(requete, ids, 1000);
                if (err > 0)
                    MessageBox.Show(m_GP.ErrorMsg);
                for (int i = 0; i < ids.Length; i++)
                {
                    if (ids[i] == null) break;
                    orphelins.Add((uint)Tools.ConvToInt(ids[i]));
                    // parents is kept at the same index as orphelins, and the display loop reads
                    // them together through k.
                    parents.Add(n);
                }
            }
            dataGridViewContacts.DataSource = null;
            dataGridViewContacts.Columns.Add("Orphelins", "ID Orphelins");
            dataGridViewContacts.Columns.Add("Pere", "ID Pere");
            int k = 0;
            foreach (uint o in orphelins)
            {
                dataGridViewContacts.Rows.Add(new object[] { o.ToString(), parents[k] });
                k++;
            }

            dataGridViewContacts.Refresh();
            m_GP.Close();
        }
        private void comboBoxRequest_KeyUp(object sender, KeyEventArgs e)
        {
        }
        private void buttonRequest_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Writes the edited company table back with the same query it was loaded from; the binding
        /// source must hold a DataTable for the cast to succeed.
        /// </summary>
        private void buttonSaveModifCompany_Click(object sender, EventArgs e)
        {
            m_GP.Open(null);
            m_GP.UpdateTable1(m_RequestCompany, (DataTable)bindingSource1.DataSource);
            m_GP.Close();
        }

        /// <summary>
        /// Finds contacts whose tel1 or tel2 ends with the given last four digits, stored with a
        /// space after the second digit. For example "1047" becomes "10 47" and matches '%10 47'.
        /// Only exactly four digits pass the check, so only digits and that space reach the query.
        /// </summary>
        public void TelephoneSearch(DataGridView DGV, BindingSource Source, string sNum)
        {
            string fourLastNumbers = sNum;
            if (fourLastNumbers.Length != 4 || !fourLastNumbers.All(char.IsDigit))
            {
                MessageBox.Show("Rentrez 4 chiffres sans ponctuation (1047, 2456, etc...) ");
                return;
            }
            string FilterNum = fourLastNumbers.Insert(2, " ");
            string Request = "select * from t_contacts where ";
            Request += " (tel1 like '%" + FilterNum + "') ";
            Request += " OR (tel2 like '%" + FilterNum + "') ";


            if (m_GP.LoadTable1(Request, Source) > 0)
            {
                MessageBox.Show(m_GP.ErrorMsg);
                return;
            }

            // The result count is read from the grid, so this assumes the grid is bound to the
            // given source.
            if (DGV.Rows.Count < 1)
            {
                MessageBox.Show("Aucun numéro de téléphone ne correspond");
                return;
            }
        }
        private void buttonTelephone_Click(object sender, EventArgs e)
        {
            SoltiMessageForm MyForm = new SoltiMessageForm();
            string FourNumbers = MyForm.GetString2(
                "Entrez les 4 derniers chiffres du No de téléphone cherché",
                "");
            TelephoneSearch(dataGridViewContacts, bindingSource2, FourNumbers);
        }

        /// <summary>
        /// The true argument selects the company variant of InputCsv, and
        /// buttonImportContacts_Click_1 passes false for contacts.
        /// </summary>
        private void buttonImportSociete_Click_1(object sender, EventArgs e)
        {
            CImportCsv.InputCsv(
                openFileDialog1, true);

            RefreshAll();
        }

        private void buttonImportContacts_Click_1(object sender, EventArgs e)
        {
            CImportCsv.InputCsv(
                openFileDialog1, false);

            RefreshAll();
        }

        /// <summary>
        /// Only loads the Excel data into the two grids; nothing reaches the database until the
        /// validation button, shown here, is clicked.
        /// </summary>
        private void buttonImportExcel_Click(object sender, EventArgs e)
        {
            CImport.ImportExcel(
                dataGridViewCompany,
                dataGridViewContacts,
                bindingSource1,
                bindingSource2,
                openFileDialog1);
            buttonImportExcel.Visible = true;
        }

        /// <summary>
        /// Saves companies first and saves contacts only if that succeeded, then hides the button
        /// and reloads both grids from the database, which discards grid content that was not
        /// saved.
        /// </summary>
        private void buttonValiderImportExcel_Click(object sender, EventArgs e)
        {
            m_GP.Open(null);
            int err = m_GP.UpdateTable1(m_RequestCompany, (DataTable)bindingSource1.DataSource);
            if (err == 0) err = m_GP.UpdateTable1(m_RequestContacts, (DataTable)bindingSource2.DataSource);
            m_GP.Close();
            if (err > 0) MessageBox.Show(m_GP.ErrorMsg);
            buttonImportExcel.Visible = false;
            RefreshAll();
        }

        /// <summary>
        /// Shows the format dialog modally, then runs the importer chosen by the returned code.
        /// Code 1 only shows a message and leaves err at 0, codes 4 and 18 both call InputCsvFull,
        /// and any unlisted code sets err to 33, which is reported. The wait cursor covers the
        /// import.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            FormExportImport MyImport = new FormExportImport();
            MyImport.m_Import = true;
            MyImport.m_Collectivity = m_Collectivity;
            MyImport.ShowDialog();

            Cursor.Current = Cursors.WaitCursor;
            int err = 0;

            switch (MyImport.GetFormat())
            {
                case 1:
                    MessageBox.Show("Non disponible");
                    break;
                case 2:
                    err = CImportCsv.InputCsv(
                        openFileDialog1,
                        true);
                    break;
                case 3:
                    err = CImportCsv.InputCsv(
                       openFileDialog1, false);
                    break;
                case 4:
                    err = CImportCsv.InputCsvFull(
                        openFileDialog1);
                    break;
                case 5:
                    err = CImportCsv.InputCsvMail(
                        openFileDialog1);
                    break;
                case 7:
                    err = CImportCsv.InputCustom(
                        openFileDialog1);
                    break;
                case 9:
                    err = CImportCsv.InputSpecialRobin(
                        openFileDialog1);
                    break;
                case 10:
                    err = CImportCsv.InputBelvera(
                       openFileDialog1);
                    break;
                case 14:
                    err = CImportCsv.InputCA(
                       openFileDialog1);
                    break;
                case 18:
                    err = CImportCsv.InputCsvFull(
                        openFileDialog1);
                    break;
                default:
                    err = 33;
                    break;

            }
            if (err != 0)
                MessageBox.Show("Erreur à l'importation: " + err.ToString());
            Cursor.Current = Cursors.Default;
            RefreshAll();
        }

        /// <summary>
        /// Rebuilds an Excel sheet for the companies. The CREATE and INSERT texts list the same
        /// columns in the same order, and the mask holds one letter per column, i for the int id, S
        /// for text and d for dates. Without Groupe that is 15 columns and the 15-letter mask
        /// "iSSSSSSddSSSSSS"; with Groupe the groupe column and one more S are added.
        /// </summary>
        public int ExportSocietes(
            MyExcel MyExcel,
            string FileName,
            string TableName,
            DataTable MyTable)
        {
            CSession MySession = new CSession();
            int err = MySession.Open(@".\yoda.ini");
            // The CA and headcount column names come from yoda.ini, defaulting to "CA" and
            // "Effectif", so the sheet uses the same labels as the grids.
            string CA = MySession.GetValue("Societes", "COLONNE5", "CA");
            string Effectif = MySession.GetValue("Societes", "COLONNE6", "Effectif");

            OleDbConnection Connexion = new OleDbConnection(MyExcel.ConnectExcel(FileName));
            string DropTable = "DROP table " + TableName;

            string CreateTable = "CREATE TABLE " + TableName + " (id int,";

            string InsertTable = "INSERT INTO " + TableName + " (id, ";

            // le schéma logique de la table est variable
            string mask = "i";

            if (CConfig.Groupe)
            {
                CreateTable += " groupe char(32),";
                InsertTable += " groupe,";
                if (CConfig.Groupe)
                    mask += "S";
            }
            CreateTable +=
                " nom char(32), website char(64), activite char(64),  ";
            InsertTable +=
                 " nom, website, activite,  ";
            mask += "SSS";
            CreateTable +=
                CA + " char(32),  " +
                Effectif + " char(32), status char(32),";
            InsertTable +=
                CA + ",  " + Effectif + ", status,";
            mask += "SSS";
            CreateTable +=
                "dernierRV date, prochainRV date, adresse char(64), cp char(8), ville char(64),";
            InsertTable +=
                "dernierRV, prochainRV, adresse, cp, ville,";
            mask += "ddSSS";
            CreateTable +=
                "pays char(64), documents char(128), actions text)";
            InsertTable +=
                "pays, documents, actions)";
            mask += "SSS";
            // The INSERT text stops after "values (" and is handed with the mask to
            // MyExcel.UpdateExcel.
            InsertTable +=
                "  values (";

            err = MyExcel.UpdateExcel(
                Connexion,
                DropTable,
                CreateTable,
                InsertTable,
                mask,
                MyTable);
            return err;
        }
        /// <summary>
        /// Same scheme as ExportSocietes for contacts: nine columns and the nine-letter mask
        /// "iSSSSSSSi". The position and company-id column names are read through CConfig, with
        /// defaults "poste" and "id_societe".
        /// </summary>
        public int ExportContacts(
            MyExcel MyExcel,
            string FileName,
            string TableName,
            DataTable MyTable)
        {
            string Poste = CConfig.GetValue("Contacts", "COLONNE3");
            if (!Tools.IsValidString(Poste)) Poste = "poste";
            string idSoc = CConfig.GetValue("Contacts", "COLONNE7");
            if (!Tools.IsValidString(idSoc)) idSoc = "id_societe";

            OleDbConnection Connexion = new OleDbConnection(MyExcel.ConnectExcel(FileName));

            string CreateTable = "CREATE TABLE " + TableName + " (id int, nom char(32),prenom char(32), ";
            CreateTable += Poste + " char(32), mail char(64), tel1 char(32), tel2 char(32), listes char(32),";
            CreateTable += idSoc + " int)";

            string InsertTable = "INSERT INTO " + TableName + " (id, nom, prenom, ";
            InsertTable += Poste + ", mail, tel1, tel2, listes," + idSoc + ")";
            InsertTable += " values (";

            string DropTable = "DROP table " + TableName;

            // le schéma logique de la table est variable
            string mask = "iSS";

            mask += "SSSS";

            mask += "Si";



            return MyExcel.UpdateExcel(
                Connexion,
                DropTable,
                CreateTable,
                InsertTable,
                mask,
                MyTable);
        }
        /// <summary>
        /// Writes Actions.txt next to the Excel file. For each company whose action text is longer
        /// than two characters it writes a header with the id padded to five digits, for example 42
        /// gives "Action 00042", followed by the text. It returns 0 in every case that reaches the
        /// end.
        /// </summary>
        public int ExportActions(string FileName)
        {

            string directory = Path.GetDirectoryName(FileName);

            string actionsFilename = directory + "\\Actions.txt";
            StreamWriter actionsWriter = new StreamWriter(actionsFilename);


            m_GP.Open(null);
            List<object> results = m_GP.ExecuteReader("SELECT id FROM t_societes");
            // Each returned object is unboxed straight to int.
            foreach (int id in results)
            {
                CAction action = m_GP.GetAction(id);
                if (action != null && action.texte.Length > 2)
                {
                    actionsWriter.WriteLine("Action " + id.ToString("00000") + " ----------------------------------");
                    actionsWriter.WriteLine(action.texte);
                }
            }

            m_GP.Close();
            actionsWriter.Close();
            return 0;
        }
        /// <summary>
        /// Asks for a file, then exports companies, together with their action text, to it. Only if
        /// that export returns 0 does it write the actions file and the contacts sheet and show the
        /// saved message; the contacts result does not affect the message.
        /// </summary>
        private void ExportExcel()
        {
            int err = 0;

            string FileName = SaveFile();
            if (FileName == null) return;

            MyExcel MyExcel = new MyExcel();


            DataTable dataTable = new DataTable();

            // A left join, so companies without a t_actions row are written with an empty
            // actions column.
            string Request =
                "Select t_societes.*, t_actions.texte from t_societes left join t_actions on t_societes.id = t_actions.Id_Societe";
            m_GP.Open(null);
            m_GP.LoadTable(Request, dataTable);
            m_GP.Close();


            err = ExportSocietes(MyExcel, FileName, "t_societes", dataTable);

            if (err == 0)
            {
                err = ExportActions(FileName);

                Request = "Select * from t_contacts";
                m_GP.Open(null);
                dataTable = new DataTable();
                m_GP.LoadTable(Request, dataTable);
                m_GP.Close();

                err = ExportContacts(MyExcel, FileName, "t_contacts", dataTable);

                string FrenchMsg =
                    FileName + " enregistré";
                string EnglishMsg =
                    FileName + " saved";
                if (m_French)
                    MessageBox.Show(FrenchMsg);
                else
                    MessageBox.Show(EnglishMsg);
            }
        }

        /// <summary>
        /// Returns 0 without any work when the company has no valid address. Otherwise it geocodes
        /// "adresse cp ville", returns 1 when no coordinates come back, and else returns the result
        /// of storing latitude and longitude, calling GP.Error on a non-zero result.
        /// </summary>
        public static int geocodage(LibSQL_YODA GP, CCompany Company)
        {
            int err = 0;
            if (Tools.IsValidString(Company.adresse))
            {
                // Calculate lat and long
                string Address = Company.adresse + " " + Company.cp + " " + Company.ville;
                GoogleGeocoder Geocoder = new GoogleGeocoder();
                Coordinates coord = Geocoder.Geocode(Address);
                if (coord == null)
                {
                    return 1;
                }
                err = GP.UpdateCompanyLatLong(
                    Company.id,
                    Tools.ConvToDouble(coord.Latitude),
                    Tools.ConvToDouble(coord.Longitude));
                if (err != 0) GP.Error();
            }
            return err;
        }

        /// <summary>
        /// Exports the contact grid to .\Mailing.csv in TXT_Mail mode, remembers the file name
        /// CExport reports, and returns the grid's row count.
        /// </summary>
        public int ExportMail()
        {
            CExport.ExportCSV(
                dataGridViewContacts,
                ".\\Mailing.csv", CExport.ExportMode.TXT_Mail,
                dataGridViewCompany, null);
            m_MailsFile = CExport.m_FileName;
            return dataGridViewContacts.RowCount;
        }
        /// <summary>
        /// Builds an OR chain with one LIKE test per chosen list. For example lists A and C give
        /// "WHERE  listes like '%A%'  OR  listes like '%C%' ", which matches a contact whose listes
        /// value contains either letter. With all five flags false, the request ends at "WHERE "
        /// with no condition.
        /// </summary>
        public int SelectionMailing(bool listA, bool listB, bool listC, bool listD, bool listE)
        {
            string list = "";
            if (listA) list += "A";
            if (listB) list += "B";
            if (listC) list += "C";
            if (listD) list += "D";
            if (listE) list += "E";

            bool Or = false;
            string request = "SELECT mail from t_contacts WHERE ";



            if (listA)
            {
                request += " listes like '%A%' ";
                Or = true;
            }
            if (listB)
            {
                if (Or) request += " OR ";
                request += " listes like '%B%' ";
                Or = true;
            }
            if (listC)
            {
                if (Or) request += " OR ";
                request += " listes like '%C%' ";
                Or = true;
            }
            if (listD)
            {
                if (Or) request += " OR ";
                request += " listes like '%D%' ";
                Or = true;
            }
            if (listE)
            {
                if (Or) request += " OR ";
                request += " listes like '%E%' ";
                Or = true;
            }

            // An open failure shows the error and returns 0, as a null result does below.
            if (m_GP.Open(null) != 0)
            {
                m_GP.Error();
                return 0;
            }
            List<string> results = m_GP.ExecReadStringColumn(request);
            m_GP.Close();

            if (results == null) return 0;

            // Write csv files
            try
            {
                // Writes one address per line and overwrites any earlier file. On failure the file
                // path is emptied and 0 is returned.
                m_MailsFile = ".\\Mailing.csv";
                StreamWriter writer = new StreamWriter(m_MailsFile);
                foreach (string mail in results)
                    writer.WriteLine(mail);
                writer.Close();
            }
            catch (Exception Exp)
            {
                Local.MsgBox("Erreur ", "Error ", Exp.Message);
                m_MailsFile = "";
                return 0;
            }

            // The count returned is the number of addresses written to the file.
            return results.Count;
        }
        int TableToCsv(string TableName, string FileName)
        {
            MessageBox.Show("Table To CSV");
            return 0;
        }
        /// <summary>
        /// Reads the URL, user and password from the FTP section of Yoda.ini and passes them with
        /// the file path to the modal F_FTP dialog.
        /// </summary>
        void ExportFTP(string FilePath)
        {

            CSession MySession = new CSession();
            MySession.Open(@".\Yoda.ini");
            string url = MySession.GetValue("FTP", "URL");
            string user = MySession.GetValue("FTP", "USER");
            string pass = MySession.GetValue("FTP", "PASS");

            F_FTP MyForm = new F_FTP();
            MyForm.Set(FilePath, url, user, pass);
            MyForm.ShowDialog();
        }

        /// <summary>
        /// Shows the format dialog, then runs the chosen export. The Excel case ignores DGV and
        /// always exports from the database. The HTML case offers an FTP upload only when a path
        /// came back. The default case passes the contact grid, DGV and the custom grid to
        /// ExportYODA.
        /// </summary>
        public void Export(DataGridView DGV)
        {
            string FilePath;
            FormExportImport MyFormat = new FormExportImport();
            MyFormat.m_HTML = m_HTML;
            MyFormat.m_Customized = (int)CConfig.Customized;

            FilePath = null;
            MyFormat.ShowDialog();
            CExport.ExportMode format = MyFormat.GetExportFormat();

            switch (format)
            {
                case CExport.ExportMode.Excel:
                    ExportExcel();
                    break;
                case CExport.ExportMode.HTML:
                    FilePath = CExport.ExportHTML(dataGridViewContacts, folderBrowserDialog1, DGV);
                    if (FilePath != null) ExportFTP(FilePath);
                    break;
                case CExport.ExportMode.CSV_Companies:
                    MessageBox.Show("Copier table to CSV");
                    if (SoltiSqlDump.CopyTableToCsv(m_GP.GetConnexionString(), "t_societes", ";", ";") != 0) MessageBox.Show("Erreur Dump");
                    break;
                case CExport.ExportMode.Geocodeur:
                    CExport.ExportYODA(dataGridViewContacts,
                        saveFileDialog1, CExport.ExportMode.Geocodeur, DGV, null);
                    Tools.Launcher("chrome.exe", "https://www.google.fr/maps/d/?hl=fr");
                    break;
                case CExport.ExportMode.GeocodeurAuto:
                    CExport.ExportYODA(dataGridViewContacts,
                    saveFileDialog1, CExport.ExportMode.GeocodeurAuto, DGV, null);
                    string CartoURL = CConfig.GoogleMapUrl.Replace("ftp://", "http://");
                    CartoURL = CartoURL.Replace("FTP://", "HTTP://");
                    Tools.Launcher("chrome.exe", CartoURL);
                    break;
                case CExport.ExportMode.Synchro:
                    new CExportMySQL().ExportDataBase(this);
                    break;
                case CExport.ExportMode.None:
                    break;
                case CExport.ExportMode.BelnenorEco_20:
                    CExport.ExportBelnenor(DGV, saveFileDialog1);
                    break;
                case CExport.ExportMode.CSV_Name:
                    CExport.ExportCSVNamesMails(DGV, saveFileDialog1);
                    break;

                default:
                    CExport.ExportYODA(
                        dataGridViewContacts,
                        saveFileDialog1,
                        format,
                        DGV,
                        dataGridViewCustom);
                    break;
            }
            // Opens whatever file name saveFileDialog1 last held, whichever export case ran.
            if (MyFormat.m_OpenFile)
                Tools.Launcher(saveFileDialog1.FileName, true);
        }
        /// <summary>
        /// Reads a semicolon-separated file in UTF-7, skips lines containing "RAISON", and sets the
        /// CA of the company whose nom equals the first field to the second field. Single quotes
        /// are doubled for the SQL literal, so O'Neil becomes O''Neil. The first failed update
        /// stops the loop, and the count message is shown on every path.
        /// </summary>
        int LoadSpecial(string FileName)
        {
            int err = 0;
            m_ImportCount = 0;
            try
            {
                StreamReader reader = new StreamReader(
                    FileName,
                    Encoding.UTF7);
                while (true)
                {
                    string line = reader.ReadLine();
                    if (line == null) break;
                    if (line.Contains("RAISON")) continue;
                    string[] tokens = line.Split(';');
                    if (tokens.Length > 1)
                    {
                        string rs = tokens[0];
                        string ca = tokens[1];
                        rs = rs.Replace("'", "''");
                        ca = ca.Replace("'", "''");
                        string request = "UPDATE t_societes SET CA='" + ca + "' WHERE nom = '" + rs + "';";
                        err = m_GP.NonQuery(request);
                        if (err != 0)
                        {
                            MessageBox.Show(m_GP.ErrorMsg);
                            break;
                        }
                        // Counts each update that returned 0, whether or not a company matched the
                        // name.
                        m_ImportCount++;
                    }
                }
                reader.Close();
                err = 0;
            }
            catch (Exception Exp)
            {
                Local.MsgBox("Erreur ", "Error ", Exp.Message);
                err = 1;
            }
            if (m_Collectivity)
                Local.MsgBox(m_ImportCount.ToString() + " organismes importés",
                    m_ImportCount.ToString() + " imported companies");
            else
                Local.MsgBox(m_ImportCount.ToString() + " sociétés importées",
                    m_ImportCount.ToString() + " imported companies");
            return err;
        }

        /// <summary>
        /// Opens the modal F_Import dialog and hands it the shared m_GP.
        /// </summary>
        private void buttonSpecialImport_Click_1(object sender, EventArgs e)
        {

            F_Import MyImport = new F_Import();

            MyImport.Set(m_GP);
            MyImport.ShowDialog();
        }

        private void buttonMail_Click_1(object sender, EventArgs e)
        {
            int NMail = 0;

            m_GP.Open(null);
            int maxId = m_GP.GetMaxID("t_contacts");
            // Contacts are fetched by id from 0 to the highest id. Null results are skipped.
            for (int i = 0; i <= maxId; i++)
            {
                CContact MyContact = m_GP.GetContact(i);
                if (MyContact != null)
                {
                    if (Tools.IsValidString2(MyContact.mail))
                    {
                        if (MyContact.mail.Contains(" "))
                        {
                            MyContact.mail = MyContact.mail.Replace(" ", "");
                            m_GP.UpdateContact(MyContact);
                            NMail++;
                        }
                    }
                }
            }
            m_GP.Close();
            MessageBox.Show(NMail.ToString() + " caractères espace supprimés");
        }

        /// <summary>
        /// Rewrites the chosen file with doubled line breaks collapsed. Each pass halves a run of
        /// breaks, so two passes turn up to four consecutive "\r\n" into one; five become two.
        /// </summary>
        private void buttonFileFilter_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Tous fichiers |*.*";
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
            StreamReader MyReader = new StreamReader(openFileDialog1.FileName);
            string FileText = MyReader.ReadToEnd();
            MyReader.Close();
            FileText = FileText.Replace("\r\n\r\n", "\r\n");
            FileText = FileText.Replace("\n\n", "\n");
            FileText = FileText.Replace("\r\r", "\r");

            FileText = FileText.Replace("\r\n\r\n", "\r\n");
            FileText = FileText.Replace("\n\n", "\n");
            FileText = FileText.Replace("\r\r", "\r");



            // The file is deleted first, so the appending writer creates it again holding only the
            // filtered text.
            System.IO.File.Delete(openFileDialog1.FileName);
            StreamWriter MyWriter = new StreamWriter(openFileDialog1.FileName, true);
            MyWriter.Write(FileText);
            MyWriter.Close();

        }

        /// <summary>
        /// Exports with the company grid as the grid argument.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            Export(dataGridViewCompany);
        }

        private void comboBoxTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshCustom();
        }

        /// <summary>
        /// This is the handler the designer hooks to the table combo.
        /// </summary>
        private void comboBoxTable_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            RefreshCustom();
        }

        private void dataGridView2_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {

        }

        private void comboBoxTable_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Carriage return, so pressing Enter loads a table name typed into the combo.
            if (e.KeyChar != (char)13) return;
            RefreshCustom();
        }

        /// <summary>
        /// The Delete key removes only the first selected contact, after the confirmation inside
        /// DeleteContact; the grid is not reloaded here.
        /// </summary>
        private void dataGridView2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DataGridViewRow MyRow = GetSelectedRow(dataGridViewContacts);
                if (MyRow == null) return;
                DeleteContact(MyRow);
            }

        }

        /// <summary>
        /// Reads a company from a chosen XML file and creates it in the database; contacts are left
        /// for the user to add. Only the database step and the message sit inside the try, after
        /// the file has been read and deserialized.
        /// </summary>
        private void RButtonXML_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.ShowDialog();
            string xml = Persistant.GetAll(ofd.FileName);
            CCompany importcompany = new CCompany();
            importcompany = importcompany.Deserialize(xml);
            try
            {
                m_GP.Open(null);
                m_GP.CreateCompany(importcompany);
                m_GP.Close();
                MessageBox.Show("Import " + importcompany.Nom + "\r\nImportez les contacts (Ctrl-Copy) depuis la fiche");
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }

        }

        /// <summary>
        /// Opens the accounting form without blocking this one.
        /// </summary>
        private void rButton1_Click(object sender, EventArgs e)
        {
            F_Compta MyForm = new F_Compta();
            MyForm.Show();
        }
    }
}
