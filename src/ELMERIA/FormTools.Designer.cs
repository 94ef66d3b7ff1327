namespace ELMERIA
{
    partial class FormTools
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTools));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.buttonClose = new YodaLib.RButton();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tabPageTables = new System.Windows.Forms.TabPage();
            this.buttonRefresh = new YodaLib.RButton();
            this.groupBoxCustom = new System.Windows.Forms.GroupBox();
            this.buttonSave3 = new YodaLib.RButton();
            this.comboBoxTable = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buttonMail = new YodaLib.RButton();
            this.buttonSupprimerContact = new YodaLib.RButton();
            this.buttonSaveModif2 = new YodaLib.RButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button1 = new YodaLib.RButton();
            this.buttonSupprimerSociete = new YodaLib.RButton();
            this.buttonSaveModif1 = new YodaLib.RButton();
            this.dataGridViewCompany = new System.Windows.Forms.DataGridView();
            this.dataGridViewContacts = new System.Windows.Forms.DataGridView();
            this.dataGridViewCustom = new System.Windows.Forms.DataGridView();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.userControlToolsGen1 = new ELMERIA.UserControlToolsGen();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBoxImport = new System.Windows.Forms.GroupBox();
            this.rButtonXML = new YodaLib.RButton();
            this.buttonSpecialImport = new YodaLib.RButton();
            this.buttonImport = new YodaLib.RButton();
            this.buttonClear = new YodaLib.RButton();
            this.groupBoxExcel = new System.Windows.Forms.GroupBox();
            this.buttonImportSociete = new YodaLib.RButton();
            this.buttonExcel = new YodaLib.RButton();
            this.buttonImportExcel = new YodaLib.RButton();
            this.buttonImportContacts = new YodaLib.RButton();
            this.groupBoxTools1 = new System.Windows.Forms.GroupBox();
            this.buttonClean = new YodaLib.RButton();
            this.buttonOrphelin = new YodaLib.RButton();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSource3 = new System.Windows.Forms.BindingSource(this.components);
            this.rButton1 = new YodaLib.RButton();
            this.tabPageTables.SuspendLayout();
            this.groupBoxCustom.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContacts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCustom)).BeginInit();
            this.tabPageGeneral.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBoxImport.SuspendLayout();
            this.groupBoxExcel.SuspendLayout();
            this.groupBoxTools1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource3)).BeginInit();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Image = ((System.Drawing.Image)(resources.GetObject("buttonClose.Image")));
            this.buttonClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonClose.Location = new System.Drawing.Point(1268, 43);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(174, 62);
            this.buttonClose.TabIndex = 10;
            this.buttonClose.Text = "Fermer";
            this.buttonClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // tabPageTables
            // 
            this.tabPageTables.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageTables.Controls.Add(this.buttonRefresh);
            this.tabPageTables.Controls.Add(this.groupBoxCustom);
            this.tabPageTables.Controls.Add(this.groupBox3);
            this.tabPageTables.Controls.Add(this.groupBox1);
            this.tabPageTables.Controls.Add(this.dataGridViewCompany);
            this.tabPageTables.Controls.Add(this.dataGridViewContacts);
            this.tabPageTables.Controls.Add(this.dataGridViewCustom);
            this.tabPageTables.Location = new System.Drawing.Point(4, 29);
            this.tabPageTables.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPageTables.Name = "tabPageTables";
            this.tabPageTables.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPageTables.Size = new System.Drawing.Size(1122, 878);
            this.tabPageTables.TabIndex = 0;
            this.tabPageTables.Text = "Tables";
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Location = new System.Drawing.Point(922, 5);
            this.buttonRefresh.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(168, 62);
            this.buttonRefresh.TabIndex = 53;
            this.buttonRefresh.Text = "Rafraichir";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBoxCustom
            // 
            this.groupBoxCustom.Controls.Add(this.buttonSave3);
            this.groupBoxCustom.Controls.Add(this.comboBoxTable);
            this.groupBoxCustom.Location = new System.Drawing.Point(906, 689);
            this.groupBoxCustom.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBoxCustom.Name = "groupBoxCustom";
            this.groupBoxCustom.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBoxCustom.Size = new System.Drawing.Size(220, 166);
            this.groupBoxCustom.TabIndex = 52;
            this.groupBoxCustom.TabStop = false;
            this.groupBoxCustom.Text = "Autre";
            // 
            // buttonSave3
            // 
            this.buttonSave3.Location = new System.Drawing.Point(16, 95);
            this.buttonSave3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonSave3.Name = "buttonSave3";
            this.buttonSave3.Size = new System.Drawing.Size(168, 62);
            this.buttonSave3.TabIndex = 29;
            this.buttonSave3.Text = "Sauver modifs";
            this.buttonSave3.UseVisualStyleBackColor = true;
            // 
            // comboBoxTable
            // 
            this.comboBoxTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxTable.FormattingEnabled = true;
            this.comboBoxTable.Location = new System.Drawing.Point(8, 29);
            this.comboBoxTable.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.comboBoxTable.Name = "comboBoxTable";
            this.comboBoxTable.Size = new System.Drawing.Size(190, 37);
            this.comboBoxTable.TabIndex = 49;
            this.comboBoxTable.SelectedIndexChanged += new System.EventHandler(this.comboBoxTable_SelectedIndexChanged_1);
            this.comboBoxTable.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxTable_KeyPress);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.buttonMail);
            this.groupBox3.Controls.Add(this.buttonSupprimerContact);
            this.groupBox3.Controls.Add(this.buttonSaveModif2);
            this.groupBox3.Location = new System.Drawing.Point(906, 415);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox3.Size = new System.Drawing.Size(230, 243);
            this.groupBox3.TabIndex = 51;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Contacts";
            // 
            // buttonMail
            // 
            this.buttonMail.Location = new System.Drawing.Point(16, 97);
            this.buttonMail.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonMail.Name = "buttonMail";
            this.buttonMail.Size = new System.Drawing.Size(168, 62);
            this.buttonMail.TabIndex = 36;
            this.buttonMail.Text = "Filtrer Mails";
            this.buttonMail.UseVisualStyleBackColor = true;
            this.buttonMail.Click += new System.EventHandler(this.buttonMail_Click_1);
            // 
            // buttonSupprimerContact
            // 
            this.buttonSupprimerContact.Location = new System.Drawing.Point(16, 26);
            this.buttonSupprimerContact.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonSupprimerContact.Name = "buttonSupprimerContact";
            this.buttonSupprimerContact.Size = new System.Drawing.Size(168, 62);
            this.buttonSupprimerContact.TabIndex = 8;
            this.buttonSupprimerContact.Text = "Supprimer";
            this.buttonSupprimerContact.UseVisualStyleBackColor = true;
            this.buttonSupprimerContact.Click += new System.EventHandler(this.button7_Click);
            // 
            // buttonSaveModif2
            // 
            this.buttonSaveModif2.Location = new System.Drawing.Point(16, 168);
            this.buttonSaveModif2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonSaveModif2.Name = "buttonSaveModif2";
            this.buttonSaveModif2.Size = new System.Drawing.Size(168, 62);
            this.buttonSaveModif2.TabIndex = 18;
            this.buttonSaveModif2.Text = "Sauver modifs";
            this.buttonSaveModif2.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.buttonSupprimerSociete);
            this.groupBox1.Controls.Add(this.buttonSaveModif1);
            this.groupBox1.Location = new System.Drawing.Point(906, 75);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBox1.Size = new System.Drawing.Size(210, 254);
            this.groupBox1.TabIndex = 50;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sociétés";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(16, 165);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(168, 62);
            this.button1.TabIndex = 18;
            this.button1.Text = "Coordonnées MAJ";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // buttonSupprimerSociete
            // 
            this.buttonSupprimerSociete.Location = new System.Drawing.Point(16, 29);
            this.buttonSupprimerSociete.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonSupprimerSociete.Name = "buttonSupprimerSociete";
            this.buttonSupprimerSociete.Size = new System.Drawing.Size(168, 62);
            this.buttonSupprimerSociete.TabIndex = 5;
            this.buttonSupprimerSociete.Text = "Supprimer";
            this.buttonSupprimerSociete.UseVisualStyleBackColor = true;
            this.buttonSupprimerSociete.Click += new System.EventHandler(this.button4_Click);
            // 
            // buttonSaveModif1
            // 
            this.buttonSaveModif1.Location = new System.Drawing.Point(16, 100);
            this.buttonSaveModif1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonSaveModif1.Name = "buttonSaveModif1";
            this.buttonSaveModif1.Size = new System.Drawing.Size(168, 62);
            this.buttonSaveModif1.TabIndex = 17;
            this.buttonSaveModif1.Text = "Sauver modifs";
            this.buttonSaveModif1.UseVisualStyleBackColor = true;
            this.buttonSaveModif1.Click += new System.EventHandler(this.buttonSaveModifCompany_Click);
            // 
            // dataGridViewCompany
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.dataGridViewCompany.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewCompany.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCompany.Location = new System.Drawing.Point(9, 9);
            this.dataGridViewCompany.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dataGridViewCompany.Name = "dataGridViewCompany";
            this.dataGridViewCompany.RowHeadersWidth = 62;
            this.dataGridViewCompany.Size = new System.Drawing.Size(890, 309);
            this.dataGridViewCompany.TabIndex = 43;
            // 
            // dataGridViewContacts
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.dataGridViewContacts.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewContacts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewContacts.Location = new System.Drawing.Point(9, 340);
            this.dataGridViewContacts.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dataGridViewContacts.Name = "dataGridViewContacts";
            this.dataGridViewContacts.RowHeadersWidth = 62;
            this.dataGridViewContacts.Size = new System.Drawing.Size(890, 305);
            this.dataGridViewContacts.TabIndex = 44;
            this.dataGridViewContacts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView2_KeyDown);
            // 
            // dataGridViewCustom
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.dataGridViewCustom.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewCustom.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCustom.Location = new System.Drawing.Point(9, 655);
            this.dataGridViewCustom.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dataGridViewCustom.Name = "dataGridViewCustom";
            this.dataGridViewCustom.RowHeadersWidth = 62;
            this.dataGridViewCustom.Size = new System.Drawing.Size(890, 215);
            this.dataGridViewCustom.TabIndex = 47;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.BackColor = System.Drawing.Color.Transparent;
            this.tabPageGeneral.Controls.Add(this.userControlToolsGen1);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 29);
            this.tabPageGeneral.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPageGeneral.Size = new System.Drawing.Size(1122, 878);
            this.tabPageGeneral.TabIndex = 1;
            this.tabPageGeneral.Text = "Général";
            // 
            // userControlToolsGen1
            // 
            this.userControlToolsGen1.Location = new System.Drawing.Point(45, 132);
            this.userControlToolsGen1.Margin = new System.Windows.Forms.Padding(2);
            this.userControlToolsGen1.Name = "userControlToolsGen1";
            this.userControlToolsGen1.Size = new System.Drawing.Size(711, 548);
            this.userControlToolsGen1.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageGeneral);
            this.tabControl1.Controls.Add(this.tabPageTables);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(84, 14);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1130, 911);
            this.tabControl1.TabIndex = 33;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage1.Controls.Add(this.groupBoxImport);
            this.tabPage1.Controls.Add(this.groupBoxExcel);
            this.tabPage1.Controls.Add(this.groupBoxTools1);
            this.tabPage1.Location = new System.Drawing.Point(4, 29);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(1122, 878);
            this.tabPage1.TabIndex = 2;
            this.tabPage1.Text = "Données";
            // 
            // groupBoxImport
            // 
            this.groupBoxImport.Controls.Add(this.rButtonXML);
            this.groupBoxImport.Controls.Add(this.buttonSpecialImport);
            this.groupBoxImport.Controls.Add(this.buttonImport);
            this.groupBoxImport.Controls.Add(this.buttonClear);
            this.groupBoxImport.Location = new System.Drawing.Point(84, 85);
            this.groupBoxImport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBoxImport.Name = "groupBoxImport";
            this.groupBoxImport.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBoxImport.Size = new System.Drawing.Size(207, 318);
            this.groupBoxImport.TabIndex = 48;
            this.groupBoxImport.TabStop = false;
            this.groupBoxImport.Text = "Importer";
            // 
            // rButtonXML
            // 
            this.rButtonXML.Location = new System.Drawing.Point(18, 242);
            this.rButtonXML.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonXML.Name = "rButtonXML";
            this.rButtonXML.Size = new System.Drawing.Size(168, 62);
            this.rButtonXML.TabIndex = 39;
            this.rButtonXML.Text = "Import XML";
            this.rButtonXML.UseVisualStyleBackColor = true;
            this.rButtonXML.Click += new System.EventHandler(this.RButtonXML_Click);
            // 
            // buttonSpecialImport
            // 
            this.buttonSpecialImport.Location = new System.Drawing.Point(18, 98);
            this.buttonSpecialImport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonSpecialImport.Name = "buttonSpecialImport";
            this.buttonSpecialImport.Size = new System.Drawing.Size(168, 62);
            this.buttonSpecialImport.TabIndex = 38;
            this.buttonSpecialImport.Text = "Sur mesure";
            this.buttonSpecialImport.UseVisualStyleBackColor = true;
            this.buttonSpecialImport.Click += new System.EventHandler(this.buttonSpecialImport_Click_1);
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(18, 28);
            this.buttonImport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(168, 62);
            this.buttonImport.TabIndex = 37;
            this.buttonImport.Text = "Importer";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(18, 169);
            this.buttonClear.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(168, 62);
            this.buttonClear.TabIndex = 36;
            this.buttonClear.Text = "Vider tables";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click_1);
            // 
            // groupBoxExcel
            // 
            this.groupBoxExcel.Controls.Add(this.buttonImportSociete);
            this.groupBoxExcel.Controls.Add(this.buttonExcel);
            this.groupBoxExcel.Controls.Add(this.buttonImportExcel);
            this.groupBoxExcel.Controls.Add(this.buttonImportContacts);
            this.groupBoxExcel.Location = new System.Drawing.Point(380, 85);
            this.groupBoxExcel.Name = "groupBoxExcel";
            this.groupBoxExcel.Size = new System.Drawing.Size(186, 318);
            this.groupBoxExcel.TabIndex = 41;
            this.groupBoxExcel.TabStop = false;
            this.groupBoxExcel.Text = "Excel";
            // 
            // buttonImportSociete
            // 
            this.buttonImportSociete.Location = new System.Drawing.Point(8, 171);
            this.buttonImportSociete.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonImportSociete.Name = "buttonImportSociete";
            this.buttonImportSociete.Size = new System.Drawing.Size(168, 62);
            this.buttonImportSociete.TabIndex = 3;
            this.buttonImportSociete.Text = "Importer sociétés .csv";
            this.buttonImportSociete.UseVisualStyleBackColor = true;
            this.buttonImportSociete.Click += new System.EventHandler(this.buttonImportSociete_Click_1);
            // 
            // buttonExcel
            // 
            this.buttonExcel.Location = new System.Drawing.Point(8, 29);
            this.buttonExcel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonExcel.Name = "buttonExcel";
            this.buttonExcel.Size = new System.Drawing.Size(168, 62);
            this.buttonExcel.TabIndex = 15;
            this.buttonExcel.Text = "Importer Excel";
            this.buttonExcel.UseVisualStyleBackColor = true;
            this.buttonExcel.Click += new System.EventHandler(this.buttonImportExcel_Click);
            // 
            // buttonImportExcel
            // 
            this.buttonImportExcel.Location = new System.Drawing.Point(8, 242);
            this.buttonImportExcel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonImportExcel.Name = "buttonImportExcel";
            this.buttonImportExcel.Size = new System.Drawing.Size(168, 62);
            this.buttonImportExcel.TabIndex = 6;
            this.buttonImportExcel.Text = "Valider import Excel";
            this.buttonImportExcel.UseVisualStyleBackColor = true;
            this.buttonImportExcel.Click += new System.EventHandler(this.buttonValiderImportExcel_Click);
            // 
            // buttonImportContacts
            // 
            this.buttonImportContacts.Location = new System.Drawing.Point(8, 100);
            this.buttonImportContacts.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonImportContacts.Name = "buttonImportContacts";
            this.buttonImportContacts.Size = new System.Drawing.Size(168, 62);
            this.buttonImportContacts.TabIndex = 14;
            this.buttonImportContacts.Text = "Importer contacts.csv";
            this.buttonImportContacts.UseVisualStyleBackColor = true;
            this.buttonImportContacts.Click += new System.EventHandler(this.buttonImportContacts_Click_1);
            // 
            // groupBoxTools1
            // 
            this.groupBoxTools1.Controls.Add(this.rButton1);
            this.groupBoxTools1.Controls.Add(this.buttonClean);
            this.groupBoxTools1.Controls.Add(this.buttonOrphelin);
            this.groupBoxTools1.Location = new System.Drawing.Point(672, 85);
            this.groupBoxTools1.Name = "groupBoxTools1";
            this.groupBoxTools1.Size = new System.Drawing.Size(190, 250);
            this.groupBoxTools1.TabIndex = 40;
            this.groupBoxTools1.TabStop = false;
            this.groupBoxTools1.Text = "Outils";
            // 
            // buttonClean
            // 
            this.buttonClean.Location = new System.Drawing.Point(8, 100);
            this.buttonClean.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonClean.Name = "buttonClean";
            this.buttonClean.Size = new System.Drawing.Size(168, 62);
            this.buttonClean.TabIndex = 2;
            this.buttonClean.Text = "Renuméroter";
            this.buttonClean.UseVisualStyleBackColor = true;
            this.buttonClean.Click += new System.EventHandler(this.buttonClean_Click_1);
            // 
            // buttonOrphelin
            // 
            this.buttonOrphelin.Location = new System.Drawing.Point(8, 28);
            this.buttonOrphelin.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonOrphelin.Name = "buttonOrphelin";
            this.buttonOrphelin.Size = new System.Drawing.Size(168, 62);
            this.buttonOrphelin.TabIndex = 11;
            this.buttonOrphelin.Text = "Orphelins";
            this.buttonOrphelin.UseVisualStyleBackColor = true;
            this.buttonOrphelin.Click += new System.EventHandler(this.buttonOrphelin_Click_1);
            // 
            // rButton1
            // 
            this.rButton1.Location = new System.Drawing.Point(8, 171);
            this.rButton1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButton1.Name = "rButton1";
            this.rButton1.Size = new System.Drawing.Size(168, 62);
            this.rButton1.TabIndex = 12;
            this.rButton1.Text = "Compta";
            this.rButton1.UseVisualStyleBackColor = true;
            this.rButton1.Click += new System.EventHandler(this.rButton1_Click);
            // 
            // FormTools
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1488, 991);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MinimumSize = new System.Drawing.Size(1358, 708);
            this.Name = "FormTools";
            this.ShowInTaskbar = false;
            this.Text = "Outils";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormTools_Load);
            this.tabPageTables.ResumeLayout(false);
            this.groupBoxCustom.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContacts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCustom)).EndInit();
            this.tabPageGeneral.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBoxImport.ResumeLayout(false);
            this.groupBoxExcel.ResumeLayout(false);
            this.groupBoxTools1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource3)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion

        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.BindingSource bindingSource2;
        private YodaLib.RButton buttonClose;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.BindingSource bindingSource3;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.TabPage tabPageTables;
        private YodaLib.RButton buttonRefresh;
        private System.Windows.Forms.GroupBox groupBoxCustom;
        private YodaLib.RButton buttonSave3;
        private System.Windows.Forms.ComboBox comboBoxTable;
        private System.Windows.Forms.GroupBox groupBox3;
        private YodaLib.RButton buttonMail;
        private YodaLib.RButton buttonSupprimerContact;
        private YodaLib.RButton buttonSaveModif2;
        private System.Windows.Forms.GroupBox groupBox1;
        private YodaLib.RButton button1;
        private YodaLib.RButton buttonSupprimerSociete;
        private YodaLib.RButton buttonSaveModif1;
        private System.Windows.Forms.DataGridView dataGridViewCompany;
        private System.Windows.Forms.DataGridView dataGridViewContacts;
        private System.Windows.Forms.DataGridView dataGridViewCustom;
        private System.Windows.Forms.TabPage tabPageGeneral;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox groupBoxExcel;
        private YodaLib.RButton buttonImportSociete;
        private YodaLib.RButton buttonExcel;
        private YodaLib.RButton buttonImportExcel;
        private YodaLib.RButton buttonImportContacts;
        private System.Windows.Forms.GroupBox groupBoxTools1;
        private YodaLib.RButton buttonClean;
        private YodaLib.RButton buttonOrphelin;
        private System.Windows.Forms.GroupBox groupBoxImport;
        private YodaLib.RButton buttonSpecialImport;
        private YodaLib.RButton buttonImport;
        private YodaLib.RButton buttonClear;
        public UserControlToolsGen userControlToolsGen1;
        private YodaLib.RButton rButtonXML;
        private YodaLib.RButton rButton1;
    }
}
