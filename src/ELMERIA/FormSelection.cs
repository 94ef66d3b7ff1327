/*
 * A Windows form for selecting companies: it builds a SQL query from criteria, runs it and shows
 * the rows in a grid. When the Auto box is checked, each list selection rebuilds the query through
 * BuildRequest. Otherwise the text in textBoxRequest is run as typed, opened from a .req file or
 * picked from the history combo. RefreshFromDB binds each result to dataGridView1 through
 * bindingSource1. From there the rows can be deleted from view, exported to CSV or opened for
 * editing. Every database call goes through the m_GP object, which opens and closes the connection
 * around each use.
 */
using System ;
using System.Collections.Generic ;
using System.ComponentModel ;
using System.Data ;
using System.Drawing ;
using System.Linq ;
using System.Text ;
using System.Windows.Forms ;
using System.IO ;

using SoltiLib ;
using YodaLib ;
using SoltiSQL ;

namespace ELMERIA
{
    public partial class FormSelection : Form
    {
        /// <summary>
        /// Opened on Yoda.ini in the constructor and used only for reading settings: the DIVERS
        /// flags and the SOCIETES column label.
        /// </summary>
        private CSession MySession = new CSession();
        /// <summary>
        /// Relative path of the query history file. The combo is loaded from it on Load and saved
        /// back after each successful search, capped at 30 entries.
        /// </summary>
        private const string FILE_COMBO_REQ = "TEMP\\Requests.txt" ;
        /// <summary>
        /// Run at startup and by the Refresh button. Its first column is id, which EditCompany
        /// reads as an Int32 from cell 0.
        /// </summary>
        string m_DefaultLoadRequest = "SELECT id, nom, status, adresse, cp, ville, activite from t_societes order by ID DESC";
        private LibSQL_YODA m_GP = new LibSQL_YODA();
        /// <summary>
        /// Replaced in the constructor by the REQUETES folder under the current directory. The open
        /// and save dialogs create it if it is missing.
        /// </summary>
        string REQ_DIR = ".";
        /// <summary>
        /// 0 to 3, taken from the DIVERS flags. Below 2, the purchase, used and product criteria
        /// are hidden.
        /// </summary>
        int m_Customized  = 0;
        /// <summary>
        /// Holds the query last built, loaded or defaulted. BuildRequest rewrites it completely
        /// each time.
        /// </summary>
        string m_LastReq = "";
 
        Size m_Size = new Size();
        public FormSelection()
        {
            InitializeComponent();
            // Taken from the current directory at construction, so a later change of directory
            // does not move the query folder.
            REQ_DIR = Environment.CurrentDirectory + "\\REQUETES";
            MySession.Open(".\\Yoda.ini");
            // These three checks run in order and each can overwrite the last, so when several keys
            // are set the last non-zero one wins, giving a value from 0 to 3.
            if (MySession.GetIntValue("DIVERS", "SELTARIX", 0) != 0) m_Customized = 1;
            if (MySession.GetIntValue("DIVERS", "BELVERA", 0) != 0) m_Customized = 2;
            if (MySession.GetIntValue("DIVERS", "PRIRORIO", 0) != 0) m_Customized = 3;
            // The label comes from the SOCIETES section with "Effectif" as the default, replacing
            // the designer text. The list below always queries the effectif column, whatever the
            // label says.
            checkBoxCustom1.Text = MySession.GetValue("SOCIETES", "COLONNE5", "Effectif");
            // With m_Customized 0 or 1 these checkboxes stay unchecked, so BuildRequest never adds
            // their tables or joins.
            if (m_Customized < 2)
            {
                checkBoxAchats.Visible = false;
                checkBoxUtilises.Visible = false;
                checkBoxProduit.Visible = false;
                listBoxAchats.Visible = false;
                listBoxUtilises.Visible = false;
                listBoxProduit.Visible = false;
            }
            m_LastReq = m_DefaultLoadRequest;
            dataGridView1.DataSource = bindingSource1;
            CConfig.ChangeAppearance(this);
        }

        private void FormSelection_Load(object sender, EventArgs e) {
            // The connection is set before the first query, so the default request can run
            // immediately.
            m_GP.SetYodaConnection(null);
            RefreshFromDB(m_LastReq);
            checkBoxComma.Checked = Persistant2.GetBool("CB_SQL_Comma.txt");
            // Fills the history combo from FILE_COMBO_REQ.
            SoltiLib.Tools.LoadComboBox2(comboBoxFileReq, FILE_COMBO_REQ, false);
            Width = 1050;
            Height = 650;
            // Set after the size is fixed, so the window cannot shrink below 1050 by 650.
            MinimumSize = this.Size;
        }
        /// <summary>
        /// Returns 0 on success, or 1 or 2 after showing m_GP.ErrorMsg. On success the grid shows
        /// the new table through bindingSource1, which the constructor bound to dataGridView1.
        /// </summary>
        private int RefreshFromDB(string Cmd)
        {
            DataTable dt = new DataTable();

            int ret = m_GP.LoadTable1(Cmd, dt);
            bindingSource1.DataSource = dt;

            if (ret > 0) {
                MessageBox.Show(m_GP.ErrorMsg);
                return 1;
            }
            ret = m_GP.LoadTable1(Cmd, (DataTable)bindingSource1.DataSource);
            if (ret > 0) {
                MessageBox.Show(m_GP.ErrorMsg);
                return 2;
            }

            dataGridView1.Update();
            dataGridView1.Refresh();
            // The designer already makes the whole grid read-only; this also locks the first
            // column, the id.
            if (dataGridView1.Columns.Count > 0) dataGridView1.Columns[0].ReadOnly = true;
            // AllowUserToAddRows is false in the designer, so this count holds no blank new row.
            labelCount.Text = dataGridView1.Rows.Count.ToString();
            return 0;
        }

        private void buttonRefresh_Click(object sender, EventArgs e) {
            RefreshFromDB(m_DefaultLoadRequest);
        }

        /// <summary>
        /// Clears the list and refills it from a query that returns one column. It reads at most
        /// 1000 values and stops at the first null slot. On a reader error it shows the message,
        /// closes the connection and leaves the list empty.
        /// </summary>
        private void FillMyList(ListBox myList, string Req) {
            m_GP.Open(null);
            myList.Items.Clear();
            object[] values = new object[1000];
            int ret = m_GP.ExecuteReader(Req, values, 1000);
            if (ret > 0)
            {
                MessageBox.Show(m_GP.ErrorMsg);
                m_GP.Close();
                return;
            }
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] == null) break;
                // Only strings and ints are added, and ints become strings. GetSelectionString
                // casts items with "as string", so every item it reads back is a string.
                if (values[i] is string) myList.Items.Add(values[i]);
                if(values[i]is int) myList.Items.Add(values[i].ToString());
            }
            m_GP.Close();
        }



        /// <summary>
        /// Shows or hides all four postal-code fields together. GetSelectionStringCP reads their
        /// text only when this box is checked.
        /// </summary>
        private void checkBoxCode_CheckedChanged_1(object sender, EventArgs e)
        {
            labelCP1.Visible = checkBoxCode.Checked;
            textBoxCP1.Visible = checkBoxCode.Checked;
            labelCP2.Visible = checkBoxCode.Checked;
            textBoxCP2.Visible = checkBoxCode.Checked;
            labelCP3.Visible = checkBoxCode.Checked;
            textBoxCP3.Visible = checkBoxCode.Checked;
            labelCP4.Visible = checkBoxCode.Checked;
            textBoxCP4.Visible = checkBoxCode.Checked;
        }

        private void checkBoxStatut_CheckedChanged(object sender, EventArgs e) {
            listBoxStatut.Visible = checkBoxStatut.Checked;
            // Each check re-queries the distinct values and clears any earlier selection. The
            // other criterion handlers below follow the same pattern.
            if (checkBoxStatut.Checked)
                FillMyList(listBoxStatut, "select distinct status from t_societes");
        }

        private void checkBoxProduit_CheckedChanged(object sender, EventArgs e) {
            listBoxProduit.Visible = checkBoxProduit.Checked;
            if (checkBoxProduit.Checked)
                FillMyList(listBoxProduit, "select distinct produit from t_produits");
        }

        private void checkBoxActivity_CheckedChanged(object sender, EventArgs e) {
            listBoxActivity.Visible = checkBoxActivity.Checked;
            if (checkBoxActivity.Checked)
            FillMyList(listBoxActivity, "select distinct activite from t_societes");

        }

        private void checkBoxUtilises_CheckedChanged(object sender, EventArgs e) {
            listBoxUtilises.Visible = checkBoxUtilises.Checked;
            if (checkBoxUtilises.Checked)
                FillMyList(listBoxUtilises, "select distinct utilise from t_utilises");
        }

        private void checkBoxAchats_CheckedChanged(object sender, EventArgs e) {
            listBoxAchats.Visible = checkBoxAchats.Checked;
            if (checkBoxAchats.Checked)
                FillMyList(listBoxAchats, "select distinct achat from t_achats");
        }

        private void checkBoxCustom1_CheckedChanged(object sender, EventArgs e) {
            listBoxCustom1.Visible = checkBoxCustom1.Checked;
            if (checkBoxCustom1.Checked)
                FillMyList(listBoxCustom1, "select distinct effectif from t_societes");
        }
        /// <summary>
        /// Doubles each single quote, so that a value like O'Brien becomes O''Brien inside a quoted
        /// SQL literal.
        /// </summary>
        private static string EscapeSql(string value) {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// The first box is used even when empty, unless another box is filled. All boxes empty
        /// give like '%', which matches every non-null cp. For example, CP1 "75" and CP2 "92" give
        /// (cp like '75%') OR (cp like '92%'), CP1 empty and CP2 "92" give (FALSE) OR (cp like '92%').
        /// </summary>
        private string GetSelectionStringCP() {
            // Starts from the first box even when it is empty. The check below replaces this start
            // only when a later box has text.
            string condition = " (t_societes.cp like '" + EscapeSql(textBoxCP1.Text) + "%') ";
            if (!Tools.IsValidString(textBoxCP1.Text) && (Tools.IsValidString(textBoxCP2.Text) || Tools.IsValidString(textBoxCP3.Text) || Tools.IsValidString(textBoxCP4.Text)))
                condition = " (FALSE) ";
            if(Tools.IsValidString(textBoxCP2.Text)) 
                condition += " OR (t_societes.cp like '" + EscapeSql(textBoxCP2.Text) + "%') "; 
            if(Tools.IsValidString(textBoxCP3.Text)) 
                condition += " OR (t_societes.cp like '" + EscapeSql(textBoxCP3.Text) + "%') ";
            if (Tools.IsValidString(textBoxCP4.Text))
                condition += " OR (t_societes.cp like '" + EscapeSql(textBoxCP4.Text) + "%') ";
            return condition;
        }
        private string GetSelection(ListBox lst, string Field)
        {
            string condition = " ";
            for (int i = 0; i < lst.SelectedIndices.Count; i++)
            {
                String value = lst.Items[lst.SelectedIndices[i]] as string;
                condition += Field + " = " + value;
                if (i < lst.SelectedIndices.Count - 1)
                    condition += " OR ";
            }
            return condition;
        }
        /// <summary>
        /// ORs one equality per selected item. For example, selecting "A" and "B" for activite
        /// gives " activite = 'A' OR activite = 'B'". With no selection the result is a single
        /// space, which BuildRequest detects as "( )".
        /// </summary>
        private string GetSelectionString(ListBox lst, string Field)
        {
            string condition = " ";
            for (int i = 0; i < lst.SelectedIndices.Count; i++)
            {
                String value = lst.Items[lst.SelectedIndices[i]] as string;
                condition += Field + " = '" + EscapeSql(value) + "'";
                if (i < lst.SelectedIndices.Count - 1)
                    condition += " OR ";
            }
            return condition;
        }
        /// <summary>
        /// Builds the query in a fixed order: columns, tables, join conditions, then seven
        /// parenthesised groups joined by AND. An unchecked criterion becomes TRUE, so it filters
        /// nothing. The result is written to both m_LastReq and textBoxRequest.
        /// </summary>
        private void BuildRequest() {
            m_LastReq = "SELECT t_societes.id, nom, status, adresse, cp, ville, activite";
            // The extra columns follow the base seven in the order effectif, produit, utilise,
            // achat, so t_societes.id stays in column 0.
            if (checkBoxCustom1.Checked) m_LastReq += ",  effectif";
            if (checkBoxProduit.Checked)
                m_LastReq += ",  produit";
            if (checkBoxUtilises.Checked)
                m_LastReq += ", utilise";
            if (checkBoxAchats.Checked)
                m_LastReq += ", achat";
            // FROM clause
            m_LastReq += " FROM t_societes";
            if (checkBoxProduit.Checked)
                m_LastReq += ", t_produits";
            if (checkBoxUtilises.Checked)
                m_LastReq += ", t_utilises";
            if (checkBoxAchats.Checked)
                m_LastReq += ", t_achats";
            // Each join condition below ends in AND, which links it to the first criterion group.
            m_LastReq += " WHERE ";
            if (checkBoxUtilises.Checked)
                m_LastReq += "  (t_societes.id = t_utilises.id_societe) AND";
            if (checkBoxProduit.Checked)
                m_LastReq += "  (t_societes.id = t_produits.id_societe) AND";
            if (checkBoxAchats.Checked)
                m_LastReq += "  (t_societes.id = t_achats.id_societe) AND";

            // The postal-code group always comes first and has no AND before it, so the groups
            // need no leading-operator checks.
            m_LastReq += " (";
            if (checkBoxCode.Checked)
            {
                m_LastReq += GetSelectionStringCP();
            }
            else m_LastReq += " TRUE ";

            m_LastReq += ") AND (";
            if (checkBoxActivity.Checked)
                m_LastReq += GetSelectionString(listBoxActivity, "activite");
            else m_LastReq += " TRUE ";
            m_LastReq += ") AND (";
            if (checkBoxStatut.Checked)
                m_LastReq += GetSelectionString(listBoxStatut, "status");
            else m_LastReq += " TRUE ";
            m_LastReq += ") AND (";
            if (checkBoxCustom1.Checked)
                m_LastReq += GetSelectionString(listBoxCustom1, "effectif");
            else m_LastReq += " TRUE ";
            m_LastReq += ") AND (";
            if (checkBoxUtilises.Checked)
                m_LastReq += GetSelectionString(listBoxUtilises, "utilise");
            else m_LastReq += " TRUE ";
            m_LastReq += ") AND (";
            if (checkBoxProduit.Checked)
                m_LastReq += GetSelectionString(listBoxProduit, "produit");
            else m_LastReq += " TRUE ";
            m_LastReq += ") AND (";
            if (checkBoxAchats.Checked)
                m_LastReq += GetSelectionString(listBoxAchats, "achat");
            else m_LastReq += " TRUE ";
            m_LastReq += ");";
            // "( )" appears when a criterion is checked but nothing is selected in its list. The
            // user is warned, but the query is still shown as built.
            if (m_LastReq.Contains("( )")) MessageBox.Show("Selectionnez un critère ou décochez la liste");
            textBoxRequest.Text = m_LastReq;
        }
        private void buttonSearch_Click(object sender, EventArgs e) {
            // In Auto mode the query is rebuilt first. Either way, the text box is what runs, so
            // manual edits count only when Auto is off.
            if (checkBoxRequeteAuto.Checked) BuildRequest();
            if (RefreshFromDB(textBoxRequest.Text) == 0) { 
                Solti.Local.Popup(this, "OK"); 
                // The newest query goes first. After the insert, 31 entries lose index 30, which
                // leaves 30.
                comboBoxFileReq.Items.Insert(0, textBoxRequest.Text);
                if (comboBoxFileReq.Items.Count > 30) comboBoxFileReq.Items.RemoveAt(30);
                Tools.SaveComboBox(comboBoxFileReq, FILE_COMBO_REQ);
            }
        }
        /// <summary>
        /// Writes the text box to a .req file in REQ_DIR. After the dialog, whether or not anything
        /// was saved, it hides the criteria and makes the text box read-only, coloured like the
        /// form.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e) {
            if (!Directory.Exists(REQ_DIR)) Directory.CreateDirectory(REQ_DIR);
            this.saveFileDialog1.FileName = "Requete";
            this.saveFileDialog1.InitialDirectory = REQ_DIR;
            this.saveFileDialog1.Filter = "fichier requete (*.req)|*.req";
            this.saveFileDialog1.FilterIndex = 1;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                string FileName = saveFileDialog1.FileName;
                try {
                    // StreamWriter writes UTF-8 by default, which matches the UTF-8 reader in
                    // buttonOuvrir_Click.
                    StreamWriter wr = new StreamWriter(FileName);
                    wr.Write(textBoxRequest.Text);
                    wr.Close();
                    // The shown name is the full path with every ".req" removed.
                    labelName.Text = FileName.Replace(".req", "");
                }
                catch (Exception er) { MessageBox.Show(er.Message); }
            }
            groupBox1.Visible = false;
            textBoxRequest.ReadOnly = true;
            textBoxRequest.BackColor = this.BackColor;
        }
        /// <summary>
        /// Free = true means the text is edited by hand: Auto is unchecked, the criteria are hidden
        /// and the text box is editable. Setting Checked raises checkBoxRequeteAuto_CheckedChanged,
        /// which calls this again with the same value, so the two stay in step.
        /// </summary>
        private void ConfigRequestBox(bool Free) {
            checkBoxRequeteAuto.Checked = ! Free;
            groupBox1.Visible = !Free;
            textBoxRequest.ReadOnly = !Free;
        }
        private void buttonOuvrir_Click(object sender, EventArgs e) {
            if (!Directory.Exists(REQ_DIR)) Directory.CreateDirectory(REQ_DIR);
            openFileDialog1.FileName = "Requete";
            openFileDialog1.InitialDirectory = REQ_DIR;
            openFileDialog1.Filter = "fichiers req (*.req)|*.req|tous (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;

            string FileName = openFileDialog1.FileName;
            try {
                StreamReader rd = new StreamReader(FileName, Encoding.UTF8);
                if (rd != null) {
                    m_LastReq = rd.ReadToEnd();
                    rd.Close();
                    textBoxRequest.Text = m_LastReq;
                    labelName.Text = FileName.Replace(".req", "");
                }
                // Switching to free mode stops a search from rebuilding the query and overwriting
                // the loaded text.
                ConfigRequestBox(true);
            }
            catch (Exception er) { MessageBox.Show(er.Message); }
        }
        private void buttonQuit_Click(object sender, EventArgs e) {
            Close();
        }
        /// <summary>
        /// Clears the query and switches to free mode so a new query can be typed.
        /// </summary>
        private void buttonNouvelle_Click(object sender, EventArgs e) {
            textBoxRequest.Text = "";
            labelName.Text = "Nouvelle requête";
            ConfigRequestBox(true);
        }
        /// <summary>
        /// The designer also wires listBoxStatut to this handler, so a status selection rebuilds
        /// the query too.
        /// </summary>
        private void listBoxProduit_SelectedIndexChanged(object sender, EventArgs e) {
            BuildRequest();
        }

        private void listBoxActivity_SelectedIndexChanged(object sender, EventArgs e) {
            BuildRequest();
        }

        private void listBoxUtilises_SelectedIndexChanged(object sender, EventArgs e) {
            BuildRequest();
        }

        private void listBoxAchats_SelectedIndexChanged(object sender, EventArgs e) {
            BuildRequest();
        }

        private void listBoxCustom1_SelectedIndexChanged(object sender, EventArgs e) {
            BuildRequest();
        }

        /// <summary>
        /// Collects the selected rows first and removes them afterwards, because removing inside
        /// the index loop would shift the rows still to be checked. Nothing here calls m_GP.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e) {
            List<DataGridViewRow> toDelete = new List<DataGridViewRow>();
            for (int i = 0; i < dataGridView1.Rows.Count; i++) {
                DataGridViewRow dr = dataGridView1.Rows[i];
                if (dr.Selected) {
                    toDelete.Add(dr);
                }
            }
            foreach (var dr in toDelete) {
                dataGridView1.Rows.Remove(dr);
            }
            Solti.Local.MsgBox("Adresses supprimées : ", "Deleted adresses : ", toDelete.Count.ToString());
        }

        /// <summary>
        /// Exports the grid as ';'-separated CSV. With the GoogleMap option, each line is rewritten
        /// so that commas inside values become spaces and ';' becomes ','. For example, "Paris,
        /// 5e;75005" becomes "Paris  5e,75005".
        /// </summary>
        private void buttonEnregistrer_Click(object sender, EventArgs e)
        {
            this.saveFileDialog1.Filter = "fichier liste (*.csv)|*.csv";
            this.saveFileDialog1.FilterIndex = 1;
            
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string FileName = saveFileDialog1.FileName;
                int ret = DGV.DGV_CopyToCSV2(FileName, dataGridView1, true, ";");
                if (checkBoxComma.Checked) {
                    StreamReader sr = new StreamReader(FileName);
                    string TempName = SoltiFile.GetTempName("google") + ".txt";
                    StreamWriter sw = new StreamWriter(TempName);
                    while (!sr.EndOfStream) {
                        string line = sr.ReadLine();
                        line = line.Replace(',', ' ');
                        line = line.Replace(';', ',');
                        sw.WriteLine(line);
                    }
                    sr.Close();
                    sw.Close();
                    // The converted temp copy overwrites the exported file and is then deleted.
                    File.Copy(TempName, FileName, true);
                    File.Delete(TempName);
                }
                // ret holds the result of the CSV export, so a failed export is reported only
                // after the optional conversion step has run.
                if (ret == 0)
                {
                    MessageBox.Show("Le fichier " + FileName + " a été crée avec succès");
                    if (checkBoxOpen.Checked) {
                        if (checkBoxComma.Checked) {
                            // With the GoogleMap option, the converted file opens in Notepad and a
                            // Google Maps page opens in Chrome. Otherwise the file is launched
                            // directly.
                            SoltiLib.Tools.Launcher("NotePad.exe", FileName);
                            SoltiLib.Tools.Launcher("chrome.exe", "https://www.google.fr/maps/d/?hl=fr");
                        }
                        else SoltiLib.Tools.Launcher(FileName, true);
                    }
                }
                else MessageBox.Show("Le fichier " + FileName + " n'a pas pu être crée");
            }
        }
        private void RunEditWindow(FormContact EditForm) {
            EditForm.ShowDialog();
        }
        /// <summary>
        /// Does nothing when no row is selected. Cell 0 must hold an Int32 id, which the default
        /// and built queries both put first. FormToCompany runs after the modal dialog closes, and
        /// the form is disposed afterwards.
        /// </summary>
        public void EditCompany() {
            FormContact EditForm = new FormContact();
            DataGridViewRow dr = DGV.DGV_GetSelectedRow(dataGridView1);
            if (dr == null) return;
            EditForm.SetID((Int32)dr.Cells[0].Value);
            RunEditWindow(EditForm);
            EditForm.FormToCompany();
            EditForm.Dispose();
        }
        private void dataGridView1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e) {
            EditCompany();
        }

        private void checkBoxRequeteAuto_CheckedChanged(object sender, EventArgs e) {
            // Checking Auto restores the criteria panel and makes the text read-only, and
            // unchecking does the reverse, through ConfigRequestBox.
            ConfigRequestBox(!checkBoxRequeteAuto.Checked);
        }

        /// <summary>
        /// Replaces m_GP's connection string with one built from the typed database name. The
        /// string shape depends on LibSQL.IsSQL. The method tests the connection with an open and a
        /// close, and the new string stays in use for later queries.
        /// </summary>
        private void buttonBase_Click(object sender, EventArgs e) {
            SoltiMessageForm dlg = new SoltiMessageForm();
            int ret;
            if (LibSQL.IsSQL)
            {
                string db_name = dlg.GetString2("Entrez le nom de la base MYSQL locale", "");
                m_GP.SetConnexionString("Database=FENDATRA_TEST;Data Source=" + db_name + ";User Id=fendatra;Password=<password>;Port=80");
            }
            else
            {
                string db_name = dlg.GetString2("Entrez le nom de la base ACCESS locale", "");
                m_GP.SetConnexionString("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=.\\" + db_name + ";");
            }
            ret = m_GP.Open(null);
            m_GP.Close();
            if (ret != 0) m_GP.Error();
            else MessageBox.Show("Connection Ok");
        }

        private void checkBoxComma_CheckedChanged(object sender, EventArgs e) {
            // Persisted under the same key that FormSelection_Load reads, so the GoogleMap option
            // survives restarts.
            Persistant2.SetBool("CB_SQL_Comma.txt", checkBoxComma.Checked);
        }

        private void MakeSize() {
        }

        /// <summary>
        /// Runs the current query like Lancer, but skips the popup and does not add it to the
        /// history.
        /// </summary>
        private void buttonDettes_Click(object sender, EventArgs e) {
            if (checkBoxRequeteAuto.Checked) BuildRequest();
            RefreshFromDB(textBoxRequest.Text);
        }

        private void comboBoxFileReq_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the chosen history entry into the text box. It does not run it.
            textBoxRequest.Text = comboBoxFileReq.Text;
        }

        private void rButtonCustom_Click(object sender, EventArgs e)
        {
            // After confirmation, drops t_custom and recreates it within one open-close of the
            // connection.
            if (SoltiLib.Tools.MyQuestion(this, "Reset table custom", false))
            {
                m_GP.Open(null);
                m_GP.DropTable("t_custom");
                m_GP.CreateTableCustom();
                m_GP.Close();
            }
        }
    }
}
