/*
 * Imports a delimited text file whose columns the user maps to fields. Choosing a file reads all
 * its lines into m_Lines. ShowColumns splits the first line with the chosen separator and lists
 * one grid row per column, each starting on CImportCsv.IGNORE; changing the separator rebuilds
 * that list and drops earlier choices. The import button gathers the field choices in column order
 * and passes them, the lines, the separator and the header flag to CImportCsv.ImportLines with the
 * database object given by Set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Solti;
using SoltiLib;
using SoltiSQL;
using ELMERIA;
using YodaLib;

namespace YODA
{
    /// <summary>
    /// "Sur mesure" import: a text file of any layout. The user picks the file and its separator,
    /// then says for each column which company or contact field it holds.
    /// </summary>
    public class F_Import : Form
    {
        /// <summary>
        /// Given by Set; it must be set before importing or ImportLines receives null.
        /// </summary>
        LibSQL_YODA m_GP = null;
        /// <summary>
        /// Null until a file is read; a failed read leaves the previous file's lines in place.
        /// </summary>
        string[] m_Lines = null;

        private Label labelFile;
        private TextBox textBoxFile;
        private RButton buttonFile;
        private Label labelSep;
        private ComboBox comboBoxSep;
        private CheckBox checkBoxHeader;
        private DataGridView dataGridViewColumns;
        private DataGridViewTextBoxColumn ColumnNum;
        private DataGridViewTextBoxColumn ColumnValue;
        private DataGridViewComboBoxColumn ColumnField;
        private RButton buttonImport;
        private RButton buttonClose;
        private OpenFileDialog openFileDialog1;

        public F_Import()
        {
            InitializeComponent();
            // Setting the index fires the handler wired in InitializeComponent, so ShowColumns
            // runs now; with no file loaded it only clears the empty grid.
            comboBoxSep.SelectedIndex = 0;
            CConfig.ChangeAppearance(this);
        }

        public void Set(LibSQL_YODA GP)
        {
            m_GP = GP;
        }

        char Separator()
        {
            // Indices follow the order of the combo items; any other index falls back to ';'.
            if (comboBoxSep.SelectedIndex == 1) return ',';
            if (comboBoxSep.SelectedIndex == 2) return '\t';
            return ';';
        }

        private void buttonFile_Click(object sender, EventArgs e)
        {
            string FileName = "";
            // A nonzero result means no file was chosen, so the current file and grid stay as they
            // are.
            if (CImportCsv.SelectCsvFile(openFileDialog1, ref FileName) != 0) return;
            try
            {
                m_Lines = CImportCsv.ReadLines(FileName);
            }
            catch (Exception Exp)
            {
                Local.MsgBox("Le fichier n'est pas accessible : ", "File cannot be accessed", Exp.Message);
                return;
            }
            textBoxFile.Text = FileName;
            ShowColumns();
        }

        /// <summary>One row per column of the file's first line, each with its field choice.</summary>
        void ShowColumns()
        {
            dataGridViewColumns.Rows.Clear();
            if (m_Lines == null || m_Lines.Length == 0) return;
            // Only the first line sets the column count: "ACME;Paris;01" split on ';' gives rows
            // 1, 2 and 3.
            string[] First = m_Lines[0].Split(Separator());
            for (int i = 0; i < First.Length; i++)
                dataGridViewColumns.Rows.Add((i + 1).ToString(), First[i].Trim(), CImportCsv.IGNORE);
        }

        private void comboBoxSep_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowColumns();
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            if (m_Lines == null)
            {
                Local.MsgBox("Choisissez d'abord un fichier", "Choose a file first");
                return;
            }
            List<string> Map = new List<string>();
            foreach (DataGridViewRow Row in dataGridViewColumns.Rows)
                Map.Add((string)Row.Cells[2].Value ?? CImportCsv.IGNORE);
            // At least one column must identify the company, by name or by id. These strings must
            // match entries of CImportCsv.FIELDS exactly to be found.
            if (!Map.Contains("Société") && !Map.Contains("ID société"))
            {
                Local.MsgBox("Indiquez la colonne Société (ou ID société)", "Choose the Société (or ID société) column");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // The header flag is passed as-is; the grid always previews the first line, whether or
            // not it holds titles.
            int err = CImportCsv.ImportLines(m_GP, m_Lines, Map.ToArray(), Separator(), checkBoxHeader.Checked);
            Cursor.Current = Cursors.Default;
            if (err != 0) MessageBox.Show("Erreur à l'importation: " + err.ToString());
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.labelFile = new Label();
            this.textBoxFile = new TextBox();
            this.buttonFile = new RButton();
            this.labelSep = new Label();
            this.comboBoxSep = new ComboBox();
            this.checkBoxHeader = new CheckBox();
            this.dataGridViewColumns = new DataGridView();
            this.ColumnNum = new DataGridViewTextBoxColumn();
            this.ColumnValue = new DataGridViewTextBoxColumn();
            this.ColumnField = new DataGridViewComboBoxColumn();
            this.buttonImport = new RButton();
            this.buttonClose = new RButton();
            this.openFileDialog1 = new OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewColumns)).BeginInit();
            this.SuspendLayout();

            this.labelFile.Location = new Point(12, 15);
            this.labelFile.Size = new Size(60, 20);
            this.labelFile.Text = "Fichier";
            this.textBoxFile.Location = new Point(80, 12);
            this.textBoxFile.Size = new Size(420, 20);
            this.textBoxFile.ReadOnly = true;
            this.buttonFile.Location = new Point(510, 8);
            this.buttonFile.Name = "buttonFile";
            this.buttonFile.Size = new Size(100, 28);
            this.buttonFile.Text = "Choisir...";
            this.buttonFile.Click += new EventHandler(this.buttonFile_Click);

            this.labelSep.Location = new Point(12, 48);
            this.labelSep.Size = new Size(70, 20);
            this.labelSep.Text = "Séparateur";
            this.comboBoxSep.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSep.Items.AddRange(new object[] { "; (point-virgule)", ", (virgule)", "Tabulation" });
            this.comboBoxSep.Location = new Point(90, 45);
            this.comboBoxSep.Size = new Size(140, 21);
            this.comboBoxSep.SelectedIndexChanged += new EventHandler(this.comboBoxSep_SelectedIndexChanged);
            this.checkBoxHeader.Location = new Point(260, 45);
            this.checkBoxHeader.Size = new Size(250, 22);
            this.checkBoxHeader.Text = "La première ligne contient les titres";
            this.checkBoxHeader.Checked = true;

            this.ColumnNum.HeaderText = "Colonne";
            this.ColumnNum.ReadOnly = true;
            this.ColumnNum.Width = 60;
            this.ColumnValue.HeaderText = "Première ligne";
            this.ColumnValue.ReadOnly = true;
            this.ColumnValue.Width = 280;
            this.ColumnField.HeaderText = "Champ";
            this.ColumnField.Items.AddRange(CImportCsv.FIELDS);
            this.ColumnField.Width = 180;
            this.dataGridViewColumns.AllowUserToAddRows = false;
            this.dataGridViewColumns.AllowUserToDeleteRows = false;
            this.dataGridViewColumns.RowHeadersVisible = false;
            this.dataGridViewColumns.Columns.AddRange(new DataGridViewColumn[] { this.ColumnNum, this.ColumnValue, this.ColumnField });
            this.dataGridViewColumns.Location = new Point(12, 78);
            this.dataGridViewColumns.Name = "dataGridViewColumns";
            this.dataGridViewColumns.Size = new Size(560, 330);
            this.dataGridViewColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            this.buttonImport.Location = new Point(585, 78);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new Size(100, 44);
            this.buttonImport.Text = "Importer";
            this.buttonImport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonImport.Click += new EventHandler(this.buttonImport_Click);
            this.buttonClose.Location = new Point(585, 364);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(100, 44);
            this.buttonClose.Text = "Fermer";
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);

            this.ClientSize = new Size(700, 420);
            this.Controls.AddRange(new Control[] { this.labelFile, this.textBoxFile, this.buttonFile, this.labelSep,
                this.comboBoxSep, this.checkBoxHeader, this.dataGridViewColumns, this.buttonImport, this.buttonClose });
            this.Name = "F_Import";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Importation sur mesure";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewColumns)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
