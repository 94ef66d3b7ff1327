/*
 * Shows companies from t_societes joined with t_custom in a grid and adds an "action" column
 * computed per row by CWorkFlow from status, champ5 and pays. The user can run that action through
 * F_DocumentChoice by hand or automatically, filter by status or sector, export to CSV, or pick a
 * company for the caller to open. A second tab holds a four-quadrant to-do list that is read and
 * saved through m_GP. Every grid reload goes MyRefreshWorkFlow, then PrepareGrid, then
 * PrepareActions, which also fills m_AlarmsList for button3_Click. FormAlarms_Load keeps just one
 * of the two tabs, chosen by CConfig.WorkFlow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;

using YodaLib;
using SoltiSQL;
using SoltiLib;

namespace YODA {
    public partial class F_Alarms : Form {
        /// <summary>
        /// Must be assigned through Set(LibSQL_YODA) or InitCombos before the form loads, because
        /// FormAlarms_Load calls Open on it directly.
        /// </summary>
        LibSQL_YODA m_GP = null;
        /// <summary>
        /// Set together with m_Found by buttonOpen_Click_1, so a caller can check m_Found after the
        /// form closes to learn whether a company was picked.
        /// </summary>
        public string m_CompanyName = "";
        public bool m_Found = false;

        /// <summary>
        /// Already ends in a WHERE condition, so every filter below just appends " AND ..."
        /// clauses. The column order matters: nom is cell 1, which buttonOpen_Click_1 and
        /// buttonAction_Click read by index.
        /// </summary>
        string m_CmdAll = "SELECT t_societes.id, nom, status, champ5, champ15, champ16, pays FROM t_societes, t_custom WHERE t_societes.id = t_custom.id";
        int[] m_ColWidth = { 30, 200, 70, 55, 80, 80, 50, 50, 50, 50, 50 };

        /// <summary>
        /// Row indices whose computed action is "RAS", in ascending order, as rebuilt by
        /// PrepareActions. They are only valid for the current row order, which is why a sort
        /// reruns PrepareActions.
        /// </summary>
        List<int> m_AlarmsList = new List<int>();

        /// <summary>
        /// A failed Open only shows a message; the status combo fill is still attempted afterwards.
        /// </summary>
        public void InitCombos(LibSQL_YODA GP) {

            m_GP = GP;
            int iRet = m_GP.Open();
            if (iRet != 0)
                MessageBox.Show("Erreur InitCombos FormAlarms");

            m_GP.FillComboBox2(comboBoxStatuts, "select distinct status from t_societes order by status", true);
            m_GP.Close();
        }
        /// <summary>
        /// One instance is reused for every export, so the previously chosen FileName is still set
        /// the next time the dialog opens.
        /// </summary>
        SaveFileDialog saveCsvDialog = new SaveFileDialog();

        public F_Alarms() {
            InitializeComponent();
            calendarControl1.Init();
            // Routes the calendar's close request through MyClose, so the to-do list is saved
            // however the window is closed.
            calendarControl1.SetCallBack(new UC_Calendar.MyDelegate(this.MyClose));
            // The grid stays bound to bindingSource1; later reloads only replace
            // bindingSource1.DataSource.
            dataGridView1.DataSource = bindingSource1;

            // pour les TOOL TIPS
            ToolTip tt = SoltiDesign.MyToolTip();
            tt.SetToolTip(buttonAction, "Execute manuellement l'action choisie");
            tt.SetToolTip(buttonAlarms, "Rafraîchit l'affichage");
            tt.SetToolTip(buttonAuto, "Execute automatiquement l'action, imprime et change le statut");
            tt.SetToolTip(buttonOpen, "Ouvre la fiche société choisie");
            tt.SetToolTip(buttonQuit, "Ferme cette fenêtre");
            tt.SetToolTip(buttonStatuts, "Affiche les sociétés ayant ce statut");

            CConfig.ChangeAppearance(this);
        }
        /// <summary>
        /// Both quit buttons and the calendar callback end here, so the to-do save always runs
        /// before Close.
        /// </summary>
        void MyClose() {

            //Sauvegarde de la liste des choses à faire
            SaveToDoList();

            //Fermeture de la fenêtre
            Close();
        }
        /// <summary>
        /// The calendar is reinitialised after receiving the grid so that it works on the new one.
        /// </summary>
        public void Set(DataGridView DGV) {
            calendarControl1.Set(DGV);
            calendarControl1.Init();
        }
        public void Set(LibSQL_YODA GP) {
            m_GP = GP;                       // pointeur vers la GP - Adresses
        }
        public string GetCompanyName() {
            return calendarControl1.m_CompanyName;
        }
        public void InitCalendar() {
            calendarControl1.Init();
        }
        public void SetCalendar( DataTable table) {
            calendarControl1.Set( table);
        }
        private void buttonQuit_Click(object sender, EventArgs e) {

            // Widths are stored under the key "alarmes", the same key PrepareGrid loads them from.
            SoltiGrid.SaveColWidth3(dataGridView1, "alarmes");

            MyClose();
        }

        void PrepareGrid() {

            // MyRefreshWorkFlow clears the columns first, so fewer than 5 columns means no table
            // was loaded and there are no named columns to rename.
            if (dataGridView1.Columns.Count < 5)
                return;

            dataGridView1.Columns["champ5"].HeaderText = "cotisation";
            dataGridView1.Columns["champ15"].HeaderText = "anniversaire";
            dataGridView1.Columns["champ16"].HeaderText = "PE";
            dataGridView1.Columns["pays"].HeaderText = "secteur";
            // The query gives 7 columns; "action" is added only while the count is below 8, so
            // running this again on the same data never adds a second action column.
            if(dataGridView1.Columns.Count<8)
                dataGridView1.Columns.Add("action" , "action");
            SoltiGrid.LoadColWidth2(dataGridView1, @"TEMP\yodagrids.txt", "alarmes");
        }
        /// <summary>
        /// Stops at the first row with a null status cell, such as the grid's new-row placeholder.
        /// A DBNull status returns at once, which leaves labelMessage unchanged.
        /// </summary>
        public void PrepareActions() {

            m_AlarmsList.Clear();

            // Prepare Colonne action
            int length = dataGridView1.Rows.Count;

            for (int i = 0; i < length; i++) {

                DataGridViewRow row = dataGridView1.Rows[i];
                if(row == null) {
                    break;
                }

                object val = row.Cells["status"].Value;
                if(val == null) {
                    break;
                }

                if (val is System.DBNull)
                    return;
                string status = val.ToString();

                // A DBNull champ5 turns into an empty string here.
                string champ5 = row.Cells["champ5"].Value.ToString();
                string action = "";
                val = row.Cells["pays"].Value;
                string pays = "";
                // Only a null Value skips this block; a DBNull pays still enters it and is handled
                // by SafeCopy.String2.
                if(val != null) {
                    SafeCopy.String2(ref pays, row.Cells["pays"].Value);   // peut être null!
                    action = CWorkFlow.GetActionFromStatus(status, champ5, pays);
                }

                if(val == null) {
                    break;
                }

                row.Cells["action"].Value = action;
                if(action == "RAS")
                    m_AlarmsList.Add(i);
            }

            // analyse des lignes marquées RAS
            int nActions = length - m_AlarmsList.Count;
            // length also counts rows after an early break. For example, 10 rows with 3 marked
            // "RAS" show "7 actions".
            this.labelMessage.Text = nActions.ToString() + " actions";
        }
        /// <summary>
        /// Clears the columns so that the old action column is dropped, then loads Cmd into a new
        /// DataTable. On error the message is shown and the grid stays empty. m_GP is not opened
        /// here.
        /// </summary>
        public void MyRefreshWorkFlow(string Cmd) {

            dataGridView1.Columns.Clear();

            DataTable dt = new DataTable();
            int iRet = this.m_GP.LoadTable1(Cmd, dt); // quey avec WHERE id=...
            if (iRet != 0) {
                MessageBox.Show(m_GP.ErrorMsg);
                return;
            } else {

                bindingSource1.DataSource = dt;
                PrepareGrid();
                PrepareActions();  // écrit les actions dans le grid
            }

        }

        private void buttonAlarms_Click(object sender, EventArgs e) {
            MyRefreshWorkFlow(m_CmdAll);
        }

        /// <summary>
        /// Lets the user choose the document in a modal dialog. The status is not changed here,
        /// unlike ActionAuto, and buttonAction_Click ignores the returned Error.
        /// </summary>
        int Action(string action, int ID) {

            F_DocumentChoice FormAction = new F_DocumentChoice();
            FormAction.SetFileNameFormat(CConfig.Custom.formatdefaut);  // format du Nom du fichier par défaut
            FormAction.InitForAction(false, ID, action);        // societeID, document
            FormAction.ShowDialog();                            // on passe par la fenêtre FormAction
            int iRet = FormAction.Error;
            FormAction.Dispose();
            return iRet;
        }

        /// <summary>
        /// Mise en oeuvre sans désigner le document, fait appel directement à  l'implementation dans la fenêtres FormAction
        /// Ecriture automatique du nouveau statut après l'action
        /// </summary>
        /// <param name="action"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        int ActionAuto(string action, int ID) {
            F_DocumentChoice FormAction = new F_DocumentChoice();
            FormAction.SetFileNameFormat(CConfig.Custom.formatdefaut);  // format du Nom du fichier
            FormAction.InitForAction(false, ID, action);        // societeID, document
            // Runs without showing the dialog. Any error returns before the status is touched.
            FormAction.Execute();
            int iRet = FormAction.Error;
            FormAction.Dispose();
            if (iRet != 0)
                return iRet;

            iRet = m_GP.Open();
            if (iRet != 0)
                return iRet;

            string status = null;
            // A null or "ERRR" result (an action that is not one of the workflow's, such as "RAS")
            // means this action has no follow-up status, so the stored status is left as it is.
            status = CWorkFlow.GetStatusFromAction(action);
            if (status != null && status != "ERRR") {
                iRet = m_GP.SetStatus(ID, status);
                if (iRet != 0)
                    MessageBox.Show("Erreur à l'écriture du nouveau statut: " + m_GP.ErrorMsg);
            }
            m_GP.Close();

            // Nonzero if the document step, the Open or the status write failed. When Open fails,
            // the method returns without calling Close.
            return iRet;
        }

        /// <summary>
        /// iRet only reflects Open, because GetToDo returns text, so all four quadrants load
        /// whenever Open succeeds.
        /// </summary>
        private void FormAlarms_Load(object sender, EventArgs e) {

            int iRet = m_GP.Open();
            if (iRet == 0)
                textBoxTodo1.Text = m_GP.GetToDo(1);
            if (iRet == 0)
                textBoxTodo2.Text = m_GP.GetToDo(2);
            if (iRet == 0)
                textBoxTodo3.Text = m_GP.GetToDo(3);
            if (iRet == 0)
                textBoxTodo4.Text = m_GP.GetToDo(4);
            m_GP.Close();

            // Exactly one tab survives: with WorkFlow on, the to-do tab is removed and the grid is
            // loaded; otherwise the workflow tab is removed.
            if (CConfig.WorkFlow)
                tabControl1.TabPages.Remove(tabPageList);

            if (!CConfig.WorkFlow)
                tabControl1.TabPages.Remove(tabPageWorkFlow);
            else {

                // rafraîchi le workflow trié sur les actions à faire
                MyRefreshWorkFlow( m_CmdAll);
                // "ET" combines the status and sector filters, "HORS" keeps the status and
                // excludes the sector, and the blank entry makes each button filter on its own
                // combo only.
                comboBoxLogic.Text = "";
                comboBoxLogic.Items.Add("  ");

                comboBoxLogic.Items.Add("ET");
                comboBoxLogic.Items.Add("HORS");

                // preparation des combobox
                iRet = m_GP.Open();
                if (iRet != 0)
                    MessageBox.Show("Erreur FormAlarms_Load");

                m_GP.FillComboBox2(comboBoxStatuts, "select distinct status from t_societes order by status", true);
                m_GP.FillComboBox2(comboBoxSecteur, "select distinct pays from t_societes order by pays", true);
                m_GP.Close();
            }
        }

        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {

            int iCol = e.ColumnIndex;
            if (iCol != 2)
                return;
            int iRow = e.RowIndex;
            if (iRow == -1) {
                return;
            }
        }

        private void buttonOpen_Click_1(object sender, EventArgs e) {

            DataGridViewRow row = DGV.DGV_GetSelectedRow(dataGridView1);
            if (row == null) {
                System.Windows.Forms.MessageBox.Show("Sélectionnez une ligne en cliquant à gauche");
                return;
            }
            // Cell 1 is nom, following the column order of m_CmdAll.
            string name = (string)row.Cells[1].Value;       // 1 donne le nom
            m_CompanyName = name;
            m_Found = true;
            calendarControl1.m_CompanyName = name;

            Close();
        }

        private void buttonAction_Click(object sender, EventArgs e) {

            DataGridViewRow row = DGV.DGV_GetSelectedRow(dataGridView1);
            if (row == null) {
                System.Windows.Forms.MessageBox.Show("Chosisisez une ligne");
                return;
            }

            string action = (string)row.Cells["action"].Value;
            string nom = (string)row.Cells[1].Value;                    // 1 donne le nom
            // The cast requires the id column to come back as Int32.
            int ID = (int)row.Cells["id"].Value;

            Action(action, ID);
        }

        // fait une action +l'écriture du nouveau statut
        private int ActionAuto(DataGridViewRow row, bool Verbose) {

            if (row == null) {
                System.Windows.Forms.MessageBox.Show("Choisissez une ligne");
                return 1;
            }

            string action = (string)row.Cells["action"].Value;
            string nom = (string)row.Cells["nom"].Value;
            int ID = (int)row.Cells["id"].Value;

            string pays = row.Cells["pays"].Value as string;

            if (Verbose) {
                if (!Tools.MyQuestion(this, "Voulez-vous faire " + action + " pour " + nom + " ? ", false))
                    return 1;
            }

            return ActionAuto(action, ID);         // execute,imprime , écrit nouveau statut
        }

        private void buttonAuto_Click(object sender, EventArgs e) {
            // One selected row asks for confirmation first. Several rows run without asking, and
            // count grows for every row whose action succeeded.
            if (dataGridView1.SelectedRows.Count == 1) {

                DataGridViewRow row = DGV.DGV_GetSelectedRow(dataGridView1);
                ActionAuto(row, true);
            }

            // faire l'action sur toutes les lignes selectionnées
            if (dataGridView1.SelectedRows.Count > 1) {

                int count = 0;
                for (int i = 0; i < dataGridView1.SelectedRows.Count; i++) {
                    DataGridViewRow row = dataGridView1.SelectedRows[i];
                    if (ActionAuto(row, false) == 0)
                        count++;
                }
                MessageBox.Show(count.ToString() + " actions ont été executées avec succès");
            }


            // apres la boucle  , rafraichissement
            MyRefreshWorkFlow(m_CmdAll);
        }

        /// <summary>
        /// Each combo adds a clause only when Tools.IsValidString accepts its text. Doubling quotes
        /// turns a value like l'Est into 'l''Est' inside the SQL literal.
        /// </summary>
        void CombinedSearchAND() {

            string cmd = m_CmdAll;

            if (Tools.IsValidString(comboBoxStatuts.Text)) {
                cmd = cmd + " AND status= '" + comboBoxStatuts.Text.Replace("'", "''") + "'";
            }
            if (Tools.IsValidString(comboBoxSecteur.Text)) {
                cmd = cmd + " AND pays= '" + comboBoxSecteur.Text.Replace("'", "''") + "'";
            }

            MyRefreshWorkFlow(cmd);
        }
        /// <summary>
        /// Same as CombinedSearchAND, except the sector clause becomes "AND NOT pays=", which
        /// excludes that sector.
        /// </summary>
        void CombinedSearchNOT() {

            string cmd = m_CmdAll;

            if (Tools.IsValidString(comboBoxStatuts.Text)) {
                cmd = cmd + " AND status= '" + comboBoxStatuts.Text.Replace("'", "''") + "'";
            }
            if (Tools.IsValidString(comboBoxSecteur.Text)) {
                cmd = cmd + " AND NOT pays= '" + comboBoxSecteur.Text.Replace("'", "''") + "'";
            }

            MyRefreshWorkFlow(cmd);
        }

        /// <summary>
        /// Without "ET" or "HORS", only the status combo is applied and the sector combo is
        /// ignored.
        /// </summary>
        private void buttonStatuts_Click(object sender, EventArgs e) {

            if (comboBoxLogic.Text == "ET") {
                CombinedSearchAND();
                return;
            } else if (comboBoxLogic.Text == "HORS") {
                CombinedSearchNOT();
                return;
            }
            string cmd = m_CmdAll;
            if (Tools.IsValidString(comboBoxStatuts.Text)) {
                cmd = cmd + " AND status= '" + comboBoxStatuts.Text.Replace("'", "''") + "'";
            }
            
            MyRefreshWorkFlow(cmd);
        }

        /// <summary>
        /// Without "ET" or "HORS", only the sector combo is applied and the status combo is
        /// ignored.
        /// </summary>
        private void buttonSecteur_Click(object sender, EventArgs e) {

            if (comboBoxLogic.Text == "ET") {
                CombinedSearchAND();
                return;
            } else if (comboBoxLogic.Text == "HORS") {
                CombinedSearchNOT();
                return;
            }

            string cmd = m_CmdAll;
            if (Tools.IsValidString(comboBoxSecteur.Text)) {
                cmd = cmd + " AND pays= '" + comboBoxSecteur.Text.Replace("'", "''") + "'";
            }
            MyRefreshWorkFlow(cmd);
        }

        private void comboBoxStatuts_SelectedIndexChanged(object sender, EventArgs e) {

        }
        private void comboBoxStatuts_SelectedValueChanged(object sender, EventArgs e) {

        }
        /// <summary>
        /// Writes the grid as currently shown, including the computed action column, as a
        /// semicolon-separated file.
        /// </summary>
        private void buttonPrint_Click(object sender, EventArgs e) {

            saveCsvDialog.Filter = "fichier csv (*.csv)|*.csv|All Files|*.*";

            if (saveCsvDialog.ShowDialog() != DialogResult.OK)
                return;

            DGV.ExportCSV(saveCsvDialog.FileName, dataGridView1, false, ';');
        }

        /// <summary>
        /// Sorting reorders the rows, so the actions and the RAS indices are recomputed against the
        /// new order.
        /// </summary>
        private void dataGridView1_Sorted(object sender, EventArgs e) {
            PrepareActions();
        }

        private void button2_Click(object sender, EventArgs e) {
            MyClose();
        }

        #region ToDo
        private void buttonEnregistrer_Click(object sender, EventArgs e) {

            SaveToDoList();
        }

        /// <summary>
        /// The four updates run in order and stop at the first failure. On failure the user may
        /// create the table. The inserts are gated only by the CreateTableToDo result, because
        /// their own results are not stored.
        /// </summary>
        void SaveToDoList() {
            m_GP.Open();

            int iRet = m_GP.UpdateToDo(1, textBoxTodo1.Text);
            if (iRet == 0)
                iRet = m_GP.UpdateToDo(2, textBoxTodo2.Text);
            if (iRet == 0)
                iRet = m_GP.UpdateToDo(3, textBoxTodo3.Text);
            if (iRet == 0)
                iRet = m_GP.UpdateToDo(4, textBoxTodo4.Text);

            if (iRet != 0) {

                MessageBox.Show("Impossible de sauvegarde la liste\r\n" + m_GP.ErrorMsg);

                // création de la table ToDo si elle n'existe pas
                if (Tools.MyQuestion(this, "Voulez-vous créer la table To Do ?", false)) {

                    iRet = m_GP.CreateTableToDo();
                    if (iRet == 0)
                        m_GP.InsertToDo(1, textBoxTodo1.Text);
                    if (iRet == 0)
                        m_GP.InsertToDo(2, textBoxTodo2.Text);
                    if (iRet == 0)
                        m_GP.InsertToDo(3, textBoxTodo3.Text);
                    if (iRet == 0)
                        m_GP.InsertToDo(4, textBoxTodo4.Text);
                }
            }
            m_GP.Close();
        }

        private void buttonCopy_Click(object sender, EventArgs e) {

            // Only the first quadrant, "Important et Urgent", is copied.
            Clipboard.Clear();
            Clipboard.SetText(textBoxTodo1.Text);
        }

        private void button1_Click(object sender, EventArgs e) {

            // PrintToDo
            CLinePrinter lp = new CLinePrinter("jhkjh", "ljkjlkj");
            // Each quadrant prints as the date and a heading in a very large font, then its text
            // in a medium font.
            lp.SetSize(CLinePrinter.FontSize.vlarge);
            lp.AddLine(DateTime.Now.ToLongDateString());
            lp.AddLine("Important et Urgent");
            lp.SetSize(CLinePrinter.FontSize.medium);
            lp.AddLine(textBoxTodo1.Text);
            lp.SetSize(CLinePrinter.FontSize.vlarge);
            lp.AddLine(DateTime.Now.ToLongDateString());
            lp.AddLine("Important et pas Urgent");
            lp.SetSize(CLinePrinter.FontSize.medium);
            lp.AddLine(textBoxTodo2.Text);
            lp.SetSize(CLinePrinter.FontSize.vlarge);
            lp.AddLine(DateTime.Now.ToLongDateString());
            lp.AddLine("Pas Important et Urgent");
            lp.SetSize(CLinePrinter.FontSize.medium);
            lp.AddLine(textBoxTodo3.Text);
            lp.SetSize(CLinePrinter.FontSize.vlarge);
            lp.AddLine(DateTime.Now.ToLongDateString());
            lp.AddLine("Pas Important et pas Urgent");
            lp.SetSize(CLinePrinter.FontSize.medium);
            lp.AddLine(textBoxTodo4.Text);
            lp.Print();
            lp.Dispose();
        }

        private void tabPageList_Click(object sender, EventArgs e) {

        }
        #endregion


        private void buttonAnniversaire_Click(object sender, EventArgs e) {

            // m_Choice is read once the modal dialog closes.
            F_RequeteBeldatia f = new F_RequeteBeldatia();
            f.ShowDialog();

            string cmd = m_CmdAll;
            // Keeps only the two statuses listed, to which the sector choice below is added.
            cmd += " AND ( status= '3.Facturé' OR status= '4.Relancé1')";           // a relancer
            switch (f.m_Choice) {
                case 1:
                    cmd += " AND pays='4'";        // secteur 4
                    break;
                case 2:
                    cmd += " AND pays<>'4'";        // hors secteur 4
                    break;
                // Any other choice only shows a message; the refresh still runs with the status
                // filter alone.
                default:
                    MessageBox.Show("Choix incorrect : " + f.m_Choice.ToString());
                    break;
            }
            MyRefreshWorkFlow(cmd);
            MyRefreshWorkFlow(cmd);             // bug désaffichage
        }

        private void button3_Click(object sender, EventArgs e) {
            
            int nAlarms = m_AlarmsList.Count;
            // Removes from the highest index down, because each removal shifts the later rows.
            // With {2, 5}, row 5 goes first; removing 2 first would move the old row 5 to index 4.
            for( int i = nAlarms-1; i>= 0; i--) {
                int rowIndex = m_AlarmsList[i];
                if( dataGridView1.Rows[rowIndex] != null)
                    dataGridView1.Rows.RemoveAt(rowIndex);
            }
            // The rows are gone, so their indices must not be removed again by a second click.
            m_AlarmsList.Clear();
        }
    }
}
