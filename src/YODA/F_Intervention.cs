/*
 * Shows a maximised grid of active interventions read from the products database, and offers
 * buttons that export copier and stock reports to Excel workbooks built from templates. Each
 * report follows one pattern: point a LibSQL connection at a Jet database, run a query that
 * returns a flat list of field values, build a numbered file name under the DOC folder, then write
 * the values row by row into a copy of the template. The copier report uses m_MK on the products
 * database, the stock reports use m_GSM on GSM.mdb, and the grid uses m_PROD. A double-click or
 * right-click on a row selects it and opens a menu that passes the intervention number to another
 * application.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using SoltiLib;
using YodaLib;
using SoltiSQL;

namespace YODA
    {
    public partial class F_Intervention : Form
        {
        /// <summary>
        /// Connection for the interventions grid; it receives its connection string in
        /// FormIntervention_Load, so RefreshAll must not run before that.
        /// </summary>
        private LibSQL m_PROD=new LibSQL();
        /// <summary>
        /// Creates Excel documents from a template file name and an output path; every report
        /// writer shares it.
        /// </summary>
        private DemandPrintClass m_PR = new DemandPrintClass();
        /// <summary>
        /// Also points at CConfig.ProductsBase once SetConnexionExternalMK has run, and serves the
        /// copier report.
        /// </summary>
        private LibSQL m_MK = new LibSQL();
        /// <summary>
        /// Points at GSM.mdb once SetConnexionExternalGSM has run; PrintTotalValues does not set it
        /// itself and depends on an earlier call.
        /// </summary>
        private LibSQL m_GSM = new LibSQL();

        public F_Intervention()
            {
            InitializeComponent();
            // Binding the grid to the binding source once lets RefreshAll swap in a new table by
            // changing only bindingSource1.DataSource.
            dataGridView1.DataSource = bindingSource1;
            }

        private void RefreshAll(string strCmd)
            {
            DataTable Table = new DataTable();
            // A result above zero is treated as an error; the table is bound even then, so the
            // grid shows whatever was loaded before the message appears.
            int iRet = m_PROD.LoadTable(strCmd, Table);
            bindingSource1.DataSource = Table;
            // Saved column widths for the "intervention" key are restored only after a successful
            // load, because the columns exist only once the table is bound.
            if (iRet > 0)
                {
                MessageBox.Show(m_PROD.ErrorMsg);
                return;
                }
			else
				SoltiGrid.LoadColWidth2(dataGridView1, "TEMP\\yodagrids.txt", "intervention");
            }

        private void button1_Click(object sender, EventArgs e)
            {
			// Stores the current column widths in the shared grid settings file before the form
			// closes.
			SoltiGrid.SaveColWidth3(dataGridView1, "TEMP\\yodagrids.txt");
			Close();
            }

        private void FormIntervention_Load(object sender, EventArgs e)
            {
            // Loads yoda.ini, whose ProductsBase and ProductsApplication values feed the later
            // connection strings and the intervention launcher.
            int iRet = CConfig.Open(".\\yoda.ini");

            CConfig.ChangeAppearance(this);

            string strConnexion = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + CConfig.ProductsBase;

            m_PROD.SetConnexionString(strConnexion);

            string strCmd;
            strCmd = "select NUMERO_INTERVENTION, t_interventions.IDENTIFIANT_MACHINE, t_copieurs.NUMERO_SERIE, ";
            strCmd += "CLIENT, CATEGORIE_INTERVENTION, DATE_OUVERTURE, DESCRIPTION_PANNE, AFFECTE_A, ";
            strCmd += "PRIORITE, DATE_RDV, DESCRIPTION_INTERVENTION, STATUT, DATE_INTERVENTION, HEURE_RDV, COMMENTAIRES, OUVERT_PAR ";
            strCmd += "from t_interventions, t_copieurs ";
            // Implicit inner join: only interventions whose Statut is 'Actif' and whose machine
            // identifier matches a row in t_copieurs are listed. The first column,
            // NUMERO_INTERVENTION, is what the context menu later reads.
            strCmd += "where(t_interventions.Statut = 'Actif') and(t_copieurs.IDENTIFIANT_MACHINE = t_interventions.IDENTIFIANT_MACHINE)";
            RefreshAll(strCmd);
            }

        private void buttonClose_Click(object sender, EventArgs e)
            {
			// Widths are saved before the question is asked, so they are stored even when the user
			// answers no.
			SoltiGrid.SaveColWidth3(dataGridView1, "TEMP\\yodagrids.txt");
            string strAsk = Solti.Local.Msg("Voulez-vous quitter l'application ? ", "Do you really want to close application ?");
            if (Tools.MyQuestion(this, strAsk, false) == false)
                return;
            // Ends the whole application, unlike buttonCustomers_Click, which only closes this
            // form.
            Application.Exit();
            }

        private void buttonGSM_Click(object sender, EventArgs e)
            {
            // Starts the separate stock program while this form stays open.
            Tools.Launcher("GSM.exe", true);
            }

        private void buttonCustomers_Click(object sender, EventArgs e)
            {
			SoltiGrid.SaveColWidth3(dataGridView1, "TEMP\\yodagrids.txt");
			Close();
			}

        private void buttonPrintEtats1_Click(object sender, EventArgs e)
            {
            // Checks the products database connection before building the copier report;
            // PrintCopierList runs the same check again.
            SetConnexionExternalMK();
            PrintCopierList();
            }

        private void buttonPrintEtats2_Click(object sender, EventArgs e)
            {
            // Both stock reports share m_GSM; this call sets its connection string, which
            // PrintTotalValues relies on because it does not set it.
            SetConnexionExternalGSM();
            PrintStockValues();
            PrintTotalValues();
            }

        private void buttonDeval_Click(object sender, EventArgs e)
            {
            SetConnexionExternalGSM();
            // Each family gets its own numbered DEVAL workbook; a family with no old references
            // only shows a message box.
            PrintDeval("Consommables");
            PrintDeval("FAX Consommables");
            PrintDeval("Pièces");
            PrintDeval("Tambours");
            PrintDeval("Autres");
            // Shown after all five families have been processed, and the stock program is opened
            // afterwards.
            MessageBox.Show("Utilisez les données du fichier joint pour procéder à la dévalorisation de vos stocks");
            Tools.Launcher("GSM.exe", true);
            }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
            {
            // An index of -1 means a header cell, so double-clicks on headers are ignored.
            if (e.ColumnIndex == -1) return;
            if (e.RowIndex == -1) return;
            dataGridView1.ClearSelection();
            DataGridViewCell cell = (sender as DataGridView)[e.ColumnIndex, e.RowIndex];
            // Selecting the whole row lets the menu handler read column 0 through the selection.
            dataGridView1.Rows[cell.RowIndex].Selected = true;
            contextMenuStrip1.Show(Cursor.Position);
            }

        private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
            {
            if (e.ColumnIndex == -1) return;
            if (e.RowIndex == -1) return;
            // Only the right button opens the menu; left clicks keep the normal grid selection.
            if (e.Button == MouseButtons.Right)
                {
                dataGridView1.ClearSelection();
                DataGridViewCell cell = (sender as DataGridView)[e.ColumnIndex, e.RowIndex];
                dataGridView1.Rows[cell.RowIndex].Selected = true;
                // ContextMenuStrip.Show takes screen coordinates, which Control.MousePosition
                // supplies, as Cursor.Position does in the double-click handler.
                contextMenuStrip1.Show(Control.MousePosition);
                }
            }

        private void resoudreInterventionToolStripMenuItem_Click(object sender, EventArgs e)
            {
            // On récupère la valeur de la ligne sélectionnée
            object value = DGV.DGV_GetSelectedObject(dataGridView1, 0);
            // Column 0 holds NUMERO_INTERVENTION; for intervention 123 the launched application
            // receives the argument 'INTERV:123', quotes included.
            Tools.Launcher(CConfig.ProductsApplication, "'INTERV:" + Tools.ConvToInt(value).ToString() + "'");
            contextMenuStrip1.Close();
            }

        private void SetConnexionExternalMK()
            {
            string strConnexion = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + CConfig.ProductsBase;
            m_MK.SetConnexionString(strConnexion);
            // Opens and immediately closes only to test the connection string; a non-zero return
            // calls m_MK.Error.
            int iRet = m_MK.Open();
            m_MK.Close();
            if (iRet != 0)
                m_MK.Error();
            }

        private void SetConnexionExternalGSM()
            {
            // The path is relative, so GSM.mdb is looked up from the current working directory.
            string strConnexion = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=GSM.mdb";
            m_GSM.SetConnexionString(strConnexion);
            int iRet = m_GSM.Open();
            m_GSM.Close();
            if (iRet != 0)
                m_GSM.Error();
            }
        
        private void PrintCopierList()
            {
            string strCmd;
            strCmd= "SELECT Marquem, modele_de_machine2, Numero_serie, Num_ancien_entrp, Fournisseur, Date_achat, Valeur_stock";
            strCmd+= " FROM t_copieurs, t_modeles_machines";
            // Only copiers assigned to the client 'Societe Exemple' are listed, joined to
            // t_modeles_machines for the model columns and sorted by Marquem.
            strCmd+= " WHERE (t_copieurs.Client = 'Societe Exemple') AND";
            strCmd+= " (t_copieurs.ID_Modele_machine = t_modeles_machines.ID_Modele_Machine)";
            strCmd+= " ORDER BY Marquem";

            SetConnexionExternalMK();
            
            m_MK.Open();
            List<Object> list=m_MK.ExecuteReader(strCmd);
            m_MK.Close();

            string strCmdTotal;
            // The total uses the same client filter, so it matches the Valeur_stock values listed
            // by the first query.
            strCmdTotal = "SELECT Sum(Valeur_Stock)";
            strCmdTotal += " FROM t_copieurs";
            strCmdTotal += " WHERE (t_copieurs.Client = 'Societe Exemple')";

            m_MK.Open();
            List<Object> listTotal = m_MK.ExecuteReader(strCmdTotal);
            m_MK.Close();


            string strShortName = "NB";
            // The number returned for NB.txt names the output: 42 gives DOC\NB00042.xlsx, built
            // from the template NB.xlsx.
            int num = Persistant2.Add(strShortName + ".txt", 1);
            string strModelFile = strShortName + ".xlsx";
            string DocName = strShortName + num.ToString("00000");
            // DOC is created under the current directory when absent, so the output path exists
            // before Excel writes to it.
            string strPath = System.Environment.CurrentDirectory + "\\DOC";
            if (!System.IO.Directory.Exists(strPath))
                System.IO.Directory.CreateDirectory(strPath);
            string strFileName = strPath + "\\" + DocName + ".xlsx";

            int iRet = WriteExcelCopierList(strModelFile, strFileName, DocName, list, listTotal);
            }

        /// <summary>
        /// Lays the flat value list out as a table: values go left to right from column 1 and wrap
        /// to the next row when the counter reaches col_max, so each row holds seven values,
        /// matching the seven fields PrintCopierList selects. Returns 1 when no document could be
        /// created.
        /// </summary>
        public int WriteExcelCopierList(string ModelFile, string FileName, string DocName, List<Object> myList, List<Object> myListTotal)
            {
            // Création d'un objet Excel basé sur le modèle voulu
            CExcelDoc xls = m_PR.CreateDocument(ModelFile, FileName);
            if (xls == null)
                return 1;

            // Data starts on row 5, below the template header.
            int line = 5;
            int col_min = 1;
            int col_max = 8;

            // Parcourir la table et remplir excel
            int i = 1;
            foreach (Object value in myList)
                {
                // Date fields arrive with a midnight time; any value whose text contains 00:00:00
                // is rewritten as day.month.year, for example dd.MM.yyyy without the time part.
                if (value.ToString().Contains("00:00:00"))
                    {
                    string val = Convert.ToDateTime(value).ToString("dd.MM.yyyy");
                    // The wrap happens before writing: after columns 1 to 7 are filled, i is 8, so
                    // the eighth value goes to column 1 of the next line.
                    if (i == col_max)
                        {
                        line++;
                        i = col_min;
                        }
                    xls.Write2(line, i, val);
                    i++;
                    }
                else
                    {
                    if (i == col_max)
                        {
                        line++;
                        i = col_min;
                        }
                    xls.Write2(line, i, value.ToString());
                    i++;
                    }
                }

            // The total goes three rows below the last data row, with the label in column 5 and
            // the amount in column 6; if several values come back, each overwrites the same cell
            // and the last one remains.
            xls.Write2(line + 3, 5, "Total COPIEUR");
            foreach (Object value in myListTotal)
                {
                xls.Write2(line + 3, 6, value.ToString());
                }

            // Brings the Excel window forward so the user sees the new workbook.
            SoltiProcess.BringToFront("Excel");
            return 0;
            }

        private void PrintStockValues()
            {
                string strCmd;
                // Sums Mouvement for stock exits per client, affair, reference and day; the date
                // is formatted in the query, so it reaches the writer as text without a time.
                strCmd = "SELECT Client, Affaire, Reference, Sum(Mouvement), FORMAT(Dates, 'DD-MM-YYYY')";
                strCmd += " FROM t_journal";
                strCmd += " WHERE";
                strCmd += " (Type = 'Sortie')";
                // Rows with an empty client are left out.
                strCmd += " AND (Client <> '')";
                strCmd += " GROUP BY Client, Affaire, Reference, FORMAT(Dates, 'DD-MM-YYYY')";
                strCmd += " ORDER BY Client";

            SetConnexionExternalGSM();

            m_GSM.Open();
            List<Object> list = m_GSM.ExecuteReader(strCmd);
            m_GSM.Close();

            // Only a null list triggers the message; an empty list still produces a workbook
            // holding just the template content.
            if (list == null)
                {
                MessageBox.Show("Aucune sortie de stock n'a été trouvée dans le journal.");
                return;
                }

            string strShortName = "ST";
            int num = Persistant2.Add(strShortName + ".txt", 1);
            string strModelFile = strShortName + ".xlsx";
            string DocName = strShortName + num.ToString("00000");
            string strPath = System.Environment.CurrentDirectory + "\\DOC";
            if (!System.IO.Directory.Exists(strPath))
                System.IO.Directory.CreateDirectory(strPath);
            string strFileName = strPath + "\\" + DocName + ".xlsx";

            int iRet = WriteExcelStockList(strModelFile, strFileName, DocName, list);
            }

        private void PrintTotalValues()
            {
            string strCmd;
            // Sums PTA per Famille across t_produits; the query relies on m_GSM already pointing
            // at GSM.mdb.
            strCmd = "SELECT Famille, Sum(PTA) FROM t_produits GROUP BY Famille";
           

            m_GSM.Open();
            List<Object> list = m_GSM.ExecuteReader(strCmd);
            m_GSM.Close();

            string strShortName = "ST2";
            int num = Persistant2.Add(strShortName + ".txt", 1);
            string strModelFile = strShortName + ".xlsx";
            string DocName = strShortName + num.ToString("00000");
            string strPath = System.Environment.CurrentDirectory + "\\DOC";
            if (!System.IO.Directory.Exists(strPath))
                System.IO.Directory.CreateDirectory(strPath);
            string strFileName = strPath + "\\" + DocName + ".xlsx";

            int iRet = WriteExcelValueStock(strModelFile, strFileName, DocName, list);
            }

        /// <summary>
        /// Uses the same layout as WriteExcelCopierList, with col_max 6, so each row holds five
        /// values for the five selected fields, starting on row 5.
        /// </summary>
        private int WriteExcelStockList(string ModelFile, string FileName, string DocName, List<Object> myList)
            {
            // Création d'un objet Excel basé sur le modèle voulu
            CExcelDoc xls = m_PR.CreateDocument(ModelFile, FileName);
            if (xls == null)
                return 1;

            int line_start = 5;
            int col_min = 1;
            int col_max = 6;

            // Parcourir la table et remplir excel
            int i = 1;
            foreach (Object value in myList)
                {
                if (value.ToString().Contains("00:00:00"))
                    {
                    string val = Convert.ToDateTime(value).ToString("dd.MM.yyyy");
                    if (i == col_max)
                        {
                        line_start++;
                        i = col_min;
                        }
                    xls.Write2(line_start, i, val);
                    i++;
                    }
                else
                    {
                    if (i == col_max)
                        {
                        line_start++;
                        i = col_min;
                        }
                    xls.Write2(line_start, i, value.ToString());
                    i++;
                    }
                }

            SoltiProcess.BringToFront("Excel");
            return 0;
            }

        /// <summary>
        /// Writes two values per row (Famille and its sum) because the wrap happens when i reaches
        /// 3; no date conversion is done here.
        /// </summary>
        private int WriteExcelValueStock(string ModelFile, string FileName, string DocName, List<Object> myList)
            {
            // Création d'un objet Excel basé sur le modèle voulu
            CExcelDoc xls = m_PR.CreateDocument(ModelFile, FileName);
            if (xls == null)
                return 1;

            int line_start = 5;
            int col_min = 1;
            int col_max = 3;

            // Parcourir la table et remplir excel
            int i = 1;
            foreach (Object value in myList)
                {
                if (i == col_max)
                    {
                    line_start++;
                    i = col_min;
                    }
                xls.Write2(line_start, i, value.ToString());
                i++;
                }

            SoltiProcess.BringToFront("Excel");
            return 0;
            }

        /// <summary>
        /// Builds one DEVAL workbook for one family, listing references that have journal rows at
        /// or before a cutoff date and still hold stock older than that cutoff, together with that
        /// quantity and the PUA.
        /// </summary>
        private void PrintDeval(string Famille)
            {
            string refer = "";
            string minDateCons, minDateAutres, trueMinDate;

            // The cutoff is one year back for Consommables and FAX Consommables and two years back
            // for every other family, formatted yyyy-MM-dd for Jet's #...# date literals.
            DateTime dateMinCons = DateTime.Now;
            dateMinCons = dateMinCons.AddYears(-1);
            minDateCons = dateMinCons.ToString("yyyy-MM-dd");
            DateTime dateMinAutres = DateTime.Now;
            dateMinAutres = dateMinAutres.AddYears(-2);
            minDateAutres = dateMinAutres.ToString("yyyy-MM-dd");
            trueMinDate = "";

            // The non-short-circuit | on two bools gives the same result as || here.
            if (Famille == "Consommables" | Famille == "FAX Consommables")
                trueMinDate = minDateCons;
            else
                trueMinDate = minDateAutres;

            // Préparatifs et création du fichier Excel
            string strShortName = "DEVAL";
            // The number is taken before any query, so it is used up even when the family has
            // nothing to write.
            int num = Persistant2.Add(strShortName + ".txt", 1);
            string strModelFile = strShortName + ".xlsx";
            string DocName = strShortName + num.ToString("00000");
            string strPath = System.Environment.CurrentDirectory + "\\DOC";
            if (!System.IO.Directory.Exists(strPath))
                System.IO.Directory.CreateDirectory(strPath);
            string strFileName = strPath + "\\" + DocName + ".xlsx";

            // References start on row 6; row 4, column 1 receives the family name.
            int line = 6;
            int col_min = 1;

            SetConnexionExternalGSM();

            // Quels produits sont entrés plus anciennement que, en fonction de leur famille, trueMinDate
            string strCmd = "SELECT Reference";
            strCmd += " FROM t_journal ";
            strCmd = strCmd + " WHERE (Famille = '" + Famille + "')";
            // Any journal row of the family dated on or before the cutoff qualifies, whatever its
            // Type; GROUP BY returns each reference once.
            strCmd = strCmd + " AND (Dates <= #" + trueMinDate + "#)";
            strCmd += " GROUP BY Reference ORDER BY Reference ";

            // Connection à la BDD
            m_GSM.Open();

            // Création de la liste envoyée par le SELECT dans la BDD
            List<Object> list = m_GSM.ExecuteReader(strCmd);

            // Fermeture de la connection à la BDD
            m_GSM.Close();

            if (list == null)
                return;
            if (list.Count == 0)
                {
                MessageBox.Show("Aucun article de la famille '" + Famille + "' à dévaloriser pour le moment");
                return;
                }

            // Création d'un objet Excel basé sur le modèle voulu
            CExcelDoc xls = m_PR.CreateDocument(strModelFile, strFileName);
            if (xls == null)
                return;
            xls.Write2(4, 1, Famille);
            // Pour chaque référence, on compare le consommé à ce qu'il y a dans le stock
            foreach (Object value in list)
                {
                refer = (string) value;

                // Récupérer de combien le produit est entré en stock depuis trueMinDate
                string strCmdEntries = "SELECT sum(Mouvement)";
                strCmdEntries += " FROM t_journal ";
                // Single quotes inside the reference are doubled so they stay inside the SQL
                // string literal.
                strCmdEntries = strCmdEntries + " WHERE (Reference = '" + refer.Replace("'", "''") + "')";
                strCmdEntries += " AND (Type = 'Entree')";
                strCmdEntries = strCmdEntries + " AND (Famille = '" + Famille + "')";
                strCmdEntries = strCmdEntries + " AND (Dates >= #" + trueMinDate + "#)";

                // Récuperer le PUA de la ref pour le mettre dans la dev value
                string strCmdPua = "Select PUA";
                strCmdPua += " FROM t_produits";
                strCmdPua = strCmdPua + " WHERE (Reference = '" + refer.Replace("'", "''") + "')";

                // Récupérer la quantité en stock de la ref
                string strCmdQuantity = "Select Quantite";
                strCmdQuantity += " FROM t_produits";
                strCmdQuantity = strCmdQuantity + " WHERE (Reference = '" + refer.Replace("'", "''") + "')";

                // Connection à la BDD
                m_GSM.Open();

                // Création de la liste envoyée par le SELECT dans la BDD
                List<Object> listEntries = m_GSM.ExecuteReader(strCmdEntries);
                List<Object> listPua = m_GSM.ExecuteReader(strCmdPua);
                // All three queries run on one open connection before it is closed.
                List<Object> listQuantity = m_GSM.ExecuteReader(strCmdQuantity);

                // Fermeture de la connection à la BDD
                m_GSM.Close();

                // Returning here, or below when the PUA is missing, ends the whole family, so the
                // references after this one are not written to the workbook.
                if (listEntries == null || listQuantity == null)
                    return;
                if (listEntries.Count == 0 && listQuantity.Count == 0)
                    return;

                // Vérification de l'existence du PUA de la ref
                if (listPua == null || listPua.Count == 0)
                    {
                    MessageBox.Show("Aucune valeur trouvée pour le PUA de la référence " + refer);
                    return;
                    }

                // Stock older than the cutoff equals the current quantity minus the entries since
                // the cutoff: with Quantite 10 and 4 recent entries, 6 is written. A negative
                // result leaves the reference out.
                int totValue = Tools.ConvToInt(listQuantity[0]) - Tools.ConvToInt(listEntries[0]);

                if (totValue >= 0)
                {
                    xls.Write2(line, col_min, refer);
                    // The quantity and PUA cells are filled only when exactly one value came back,
                    // so a reference can appear with empty cells beside it.
                    if (listEntries.Count == 1)
                    xls.Write2(line, col_min + 1, totValue.ToString());
                    if (listPua.Count == 1)
                    xls.Write2(line, col_min + 2, listPua[0].ToString());
                    line++;
                }
            }

            // Brings Excel forward once every reference of this family has been written.
            SoltiProcess.BringToFront("Excel");
            }

        /// <summary>
        /// Works like WriteExcelStockList: values wrap every five into rows starting at row 5, and
        /// midnight dates are shortened to dd.MM.yyyy.
        /// </summary>
        private int WriteExcelDevalorisation(string ModelFile, string Path, string FileName, List<Object> myList)
            {
            // Création d'un objet Excel basé sur le modèle voulu
            CExcelDoc xls = m_PR.CreateDocument(ModelFile, FileName);
            if (xls == null)
                return 1;

            int line_start = 5;
            int col_min = 1;
            int col_max = 6;

            // Parcourir la table et remplir excel
            int i = 1;
            foreach (Object value in myList)
                {
                if (value.ToString().Contains("00:00:00"))
                    {
                    string val = Convert.ToDateTime(value).ToString("dd.MM.yyyy");
                    if (i == col_max)
                        {
                        line_start++;
                        i = col_min;
                        }
                    xls.Write2(line_start, i, val);
                    i++;
                    }
                else
                    {
                    if (i == col_max)
                        {
                        line_start++;
                        i = col_min;
                        }
                    xls.Write2(line_start, i, value.ToString());
                    i++;
                    }
                }

            SoltiProcess.BringToFront("Excel");
            return 0;
            }
        }
    }
