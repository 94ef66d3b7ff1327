namespace ELMERIA
{
  partial class FormContact
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormContact));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      this.textBoxActions = new System.Windows.Forms.TextBox();
      this.buttonEnregistrer = new YodaLib.RButton();
      this.dataGridViewContacts = new System.Windows.Forms.DataGridView();
      this.buttonFermer = new YodaLib.RButton();
      this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      this.buttonSupprimer = new YodaLib.RButton();
      this.buttonCopyModif = new YodaLib.RButton();
      this.buttonMail = new YodaLib.RButton();
      this.buttonNew = new YodaLib.RButton();
      this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
      this.buttonPrint = new YodaLib.RButton();
      this.printDialog1 = new System.Windows.Forms.PrintDialog();
      this.PanelButtons = new System.Windows.Forms.FlowLayoutPanel();
      this.buttonPrevious = new YodaLib.RButton();
      this.buttonNext = new YodaLib.RButton();
      this.buttonPhoto = new YodaLib.RButton();
      this.buttonTelephone = new YodaLib.RButton();
      this.dataGridViewExchanges = new System.Windows.Forms.DataGridView();
      this.tabControlFooter = new System.Windows.Forms.TabControl();
      this.tabPageActions = new System.Windows.Forms.TabPage();
      this.tabPageExchanges = new System.Windows.Forms.TabPage();
      this.tabPageSales = new System.Windows.Forms.TabPage();
      this.dataGridViewSales = new System.Windows.Forms.DataGridView();
      this.tabPageCash = new System.Windows.Forms.TabPage();
      this.dataGridViewCash = new System.Windows.Forms.DataGridView();
      this.tabPageProducts = new System.Windows.Forms.TabPage();
      this.dataGridViewProducts = new System.Windows.Forms.DataGridView();
      this.labelContact = new System.Windows.Forms.Label();
      this.bindingSourceContacts = new System.Windows.Forms.BindingSource(this.components);
      this.bindingSourceExchanges = new System.Windows.Forms.BindingSource(this.components);
      this.panelEdit = new System.Windows.Forms.Panel();
      this.buttonSpecial4 = new YodaLib.RButton();
      this.buttonSpecial3 = new YodaLib.RButton();
      this.buttonSpecial2 = new YodaLib.RButton();
      this.buttonSpecial1 = new YodaLib.RButton();
      this.tabControlTop = new System.Windows.Forms.TabControl();
      this.tabPageCompany = new System.Windows.Forms.TabPage();
      this.companyControl1 = new YODA.UC_Control();
      this.tabPageCustom1 = new System.Windows.Forms.TabPage();
      this.customDataControl1 = new YODA.UC_CustomData1();
      this.tabPageCustom2 = new System.Windows.Forms.TabPage();
      this.customDataControl2 = new YODA.UC_CustomData2();
      this.tabPageCustom3 = new System.Windows.Forms.TabPage();
      this.customDataControl3 = new YODA.UC_CustomData3();
      this.tabPageCustom4 = new System.Windows.Forms.TabPage();
      this.customDataControl4 = new YODA.UC_CustomData4();
      this.tabPageCustom5 = new System.Windows.Forms.TabPage();
      this.customDataControl5 = new YODA.UC_CustomData5();
      this.tabPageCustom6 = new System.Windows.Forms.TabPage();
      this.customDataControl6 = new YODA.UC_CustomData6();
      this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
      this.bindingSourceSales = new System.Windows.Forms.BindingSource(this.components);
      this.bindingSourceCash = new System.Windows.Forms.BindingSource(this.components);
      this.timerCash = new System.Windows.Forms.Timer(this.components);
      this.bindingSourceProducts = new System.Windows.Forms.BindingSource(this.components);
      this.timerFillData = new System.Windows.Forms.Timer(this.components);
      this.timerGSM = new System.Windows.Forms.Timer(this.components);
      this.timerOpen = new System.Windows.Forms.Timer(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContacts)).BeginInit();
      this.PanelButtons.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewExchanges)).BeginInit();
      this.tabControlFooter.SuspendLayout();
      this.tabPageActions.SuspendLayout();
      this.tabPageExchanges.SuspendLayout();
      this.tabPageSales.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSales)).BeginInit();
      this.tabPageCash.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCash)).BeginInit();
      this.tabPageProducts.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProducts)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceContacts)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceExchanges)).BeginInit();
      this.panelEdit.SuspendLayout();
      this.tabControlTop.SuspendLayout();
      this.tabPageCompany.SuspendLayout();
      this.tabPageCustom1.SuspendLayout();
      this.tabPageCustom2.SuspendLayout();
      this.tabPageCustom3.SuspendLayout();
      this.tabPageCustom4.SuspendLayout();
      this.tabPageCustom5.SuspendLayout();
      this.tabPageCustom6.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceSales)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceCash)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceProducts)).BeginInit();
      this.SuspendLayout();
      // 
      // textBoxActions
      // 
      this.textBoxActions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
      this.textBoxActions.BackColor = System.Drawing.Color.MintCream;
      this.textBoxActions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.textBoxActions.Location = new System.Drawing.Point(3, 10);
      this.textBoxActions.Multiline = true;
      this.textBoxActions.Name = "textBoxActions";
      this.textBoxActions.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      this.textBoxActions.Size = new System.Drawing.Size(821, 236);
      this.textBoxActions.TabIndex = 13;
      this.textBoxActions.TextChanged += new System.EventHandler(this.textBoxActions_TextChanged);
      this.textBoxActions.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxActions_KeyUp);
      // 
      // buttonEnregistrer
      // 
      this.buttonEnregistrer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonEnregistrer.Image = ((System.Drawing.Image)(resources.GetObject("buttonEnregistrer.Image")));
      this.buttonEnregistrer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buttonEnregistrer.Location = new System.Drawing.Point(3, 275);
      this.buttonEnregistrer.Name = "buttonEnregistrer";
      this.buttonEnregistrer.Size = new System.Drawing.Size(104, 51);
      this.buttonEnregistrer.TabIndex = 2;
      this.buttonEnregistrer.Text = "Enregistrer";
      this.buttonEnregistrer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buttonEnregistrer.UseVisualStyleBackColor = true;
      this.buttonEnregistrer.Click += new System.EventHandler(this.buttonSave_Click);
      // 
      // dataGridViewContacts
      // 
      dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.dataGridViewContacts.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      this.dataGridViewContacts.BackgroundColor = System.Drawing.Color.OldLace;
      this.dataGridViewContacts.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.dataGridViewContacts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewContacts.Location = new System.Drawing.Point(20, 29);
      this.dataGridViewContacts.Name = "dataGridViewContacts";
      this.dataGridViewContacts.RowHeadersWidth = 40;
      this.dataGridViewContacts.Size = new System.Drawing.Size(833, 126);
      this.dataGridViewContacts.TabIndex = 12;
      this.dataGridViewContacts.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewContacts_CellClick);
      this.dataGridViewContacts.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewContacts_MouseDoubleClick);
      // 
      // buttonFermer
      // 
      this.buttonFermer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonFermer.Image = ((System.Drawing.Image)(resources.GetObject("buttonFermer.Image")));
      this.buttonFermer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buttonFermer.Location = new System.Drawing.Point(3, 332);
      this.buttonFermer.Name = "buttonFermer";
      this.buttonFermer.Size = new System.Drawing.Size(104, 49);
      this.buttonFermer.TabIndex = 1;
      this.buttonFermer.Text = "Fermer";
      this.buttonFermer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buttonFermer.UseVisualStyleBackColor = true;
      this.buttonFermer.Click += new System.EventHandler(this.buttonQuit_Click);
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.FileName = "*.*";
      // 
      // buttonSupprimer
      // 
      this.buttonSupprimer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSupprimer.Image = ((System.Drawing.Image)(resources.GetObject("buttonSupprimer.Image")));
      this.buttonSupprimer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buttonSupprimer.Location = new System.Drawing.Point(3, 38);
      this.buttonSupprimer.Name = "buttonSupprimer";
      this.buttonSupprimer.Size = new System.Drawing.Size(104, 30);
      this.buttonSupprimer.TabIndex = 9;
      this.buttonSupprimer.Text = "Supprimer ";
      this.buttonSupprimer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buttonSupprimer.UseVisualStyleBackColor = true;
      this.buttonSupprimer.Click += new System.EventHandler(this.buttondeleteContact_Click);
      // 
      // buttonCopyModif
      // 
      this.buttonCopyModif.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCopyModif.Image = ((System.Drawing.Image)(resources.GetObject("buttonCopyModif.Image")));
      this.buttonCopyModif.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buttonCopyModif.Location = new System.Drawing.Point(4, 60);
      this.buttonCopyModif.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.buttonCopyModif.Name = "buttonCopyModif";
      this.buttonCopyModif.Size = new System.Drawing.Size(156, 46);
      this.buttonCopyModif.TabIndex = 3;
      this.buttonCopyModif.Text = "Copier";
      this.buttonCopyModif.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buttonCopyModif.UseVisualStyleBackColor = true;
      this.buttonCopyModif.Click += new System.EventHandler(this.buttonCopy_Click);
      // 
      // buttonMail
      // 
      this.buttonMail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonMail.Image = ((System.Drawing.Image)(resources.GetObject("buttonMail.Image")));
      this.buttonMail.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buttonMail.Location = new System.Drawing.Point(3, 182);
      this.buttonMail.Name = "buttonMail";
      this.buttonMail.Size = new System.Drawing.Size(104, 30);
      this.buttonMail.TabIndex = 5;
      this.buttonMail.Text = "Mail";
      this.buttonMail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buttonMail.UseVisualStyleBackColor = true;
      this.buttonMail.Click += new System.EventHandler(this.buttonMail_Click);
      // 
      // buttonNew
      // 
      this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonNew.Image = ((System.Drawing.Image)(resources.GetObject("buttonNew.Image")));
      this.buttonNew.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buttonNew.Location = new System.Drawing.Point(3, 218);
      this.buttonNew.Name = "buttonNew";
      this.buttonNew.Size = new System.Drawing.Size(104, 51);
      this.buttonNew.TabIndex = 4;
      this.buttonNew.Text = "Nouvelle \r\naction";
      this.buttonNew.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buttonNew.UseVisualStyleBackColor = true;
      this.buttonNew.Click += new System.EventHandler(this.buttonAction_Click);
      // 
      // buttonPrint
      // 
      this.buttonPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonPrint.Image = ((System.Drawing.Image)(resources.GetObject("buttonPrint.Image")));
      this.buttonPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buttonPrint.Location = new System.Drawing.Point(3, 110);
      this.buttonPrint.Name = "buttonPrint";
      this.buttonPrint.Size = new System.Drawing.Size(104, 30);
      this.buttonPrint.TabIndex = 7;
      this.buttonPrint.Text = "Imprimer";
      this.buttonPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buttonPrint.UseVisualStyleBackColor = true;
      this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
      // 
      // printDialog1
      // 
      this.printDialog1.UseEXDialog = true;
      // 
      // PanelButtons
      // 
      this.PanelButtons.BackColor = System.Drawing.SystemColors.Control;
      this.PanelButtons.Controls.Add(this.buttonPrevious);
      this.PanelButtons.Controls.Add(this.buttonNext);
      this.PanelButtons.Controls.Add(this.buttonSupprimer);
      this.PanelButtons.Controls.Add(this.buttonPhoto);
      this.PanelButtons.Controls.Add(this.buttonPrint);
      this.PanelButtons.Controls.Add(this.buttonTelephone);
      this.PanelButtons.Controls.Add(this.buttonMail);
      this.PanelButtons.Controls.Add(this.buttonNew);
      this.PanelButtons.Controls.Add(this.buttonEnregistrer);
      this.PanelButtons.Controls.Add(this.buttonFermer);
      this.PanelButtons.Location = new System.Drawing.Point(883, 220);
      this.PanelButtons.Margin = new System.Windows.Forms.Padding(2);
      this.PanelButtons.Name = "PanelButtons";
      this.PanelButtons.Size = new System.Drawing.Size(113, 426);
      this.PanelButtons.TabIndex = 72;
      // 
      // buttonPrevious
      // 
      this.buttonPrevious.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.buttonPrevious.Image = ((System.Drawing.Image)(resources.GetObject("buttonPrevious.Image")));
      this.buttonPrevious.Location = new System.Drawing.Point(3, 3);
      this.buttonPrevious.Name = "buttonPrevious";
      this.buttonPrevious.Size = new System.Drawing.Size(49, 29);
      this.buttonPrevious.TabIndex = 10;
      this.buttonPrevious.UseVisualStyleBackColor = true;
      this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
      // 
      // buttonNext
      // 
      this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.buttonNext.Image = ((System.Drawing.Image)(resources.GetObject("buttonNext.Image")));
      this.buttonNext.Location = new System.Drawing.Point(58, 3);
      this.buttonNext.Name = "buttonNext";
      this.buttonNext.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.buttonNext.Size = new System.Drawing.Size(49, 29);
      this.buttonNext.TabIndex = 11;
      this.buttonNext.UseVisualStyleBackColor = true;
      this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
      // 
      // buttonPhoto
      // 
      this.buttonPhoto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonPhoto.Image = ((System.Drawing.Image)(resources.GetObject("buttonPhoto.Image")));
      this.buttonPhoto.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buttonPhoto.Location = new System.Drawing.Point(3, 74);
      this.buttonPhoto.Name = "buttonPhoto";
      this.buttonPhoto.Size = new System.Drawing.Size(104, 30);
      this.buttonPhoto.TabIndex = 8;
      this.buttonPhoto.Text = "Photo";
      this.buttonPhoto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buttonPhoto.UseVisualStyleBackColor = true;
      this.buttonPhoto.Click += new System.EventHandler(this.buttonPhoto_Click);
      // 
      // buttonTelephone
      // 
      this.buttonTelephone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonTelephone.Image = ((System.Drawing.Image)(resources.GetObject("buttonTelephone.Image")));
      this.buttonTelephone.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.buttonTelephone.Location = new System.Drawing.Point(3, 146);
      this.buttonTelephone.Name = "buttonTelephone";
      this.buttonTelephone.Size = new System.Drawing.Size(104, 30);
      this.buttonTelephone.TabIndex = 6;
      this.buttonTelephone.Text = "Télephone";
      this.buttonTelephone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.buttonTelephone.UseVisualStyleBackColor = true;
      this.buttonTelephone.Click += new System.EventHandler(this.buttonTelephone_Click);
      // 
      // dataGridViewExchanges
      // 
      this.dataGridViewExchanges.AllowUserToAddRows = false;
      this.dataGridViewExchanges.AllowUserToDeleteRows = false;
      dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.dataGridViewExchanges.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
      this.dataGridViewExchanges.BackgroundColor = System.Drawing.SystemColors.Info;
      this.dataGridViewExchanges.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.dataGridViewExchanges.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewExchanges.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
      this.dataGridViewExchanges.Location = new System.Drawing.Point(6, 8);
      this.dataGridViewExchanges.MultiSelect = false;
      this.dataGridViewExchanges.Name = "dataGridViewExchanges";
      this.dataGridViewExchanges.RowHeadersWidth = 62;
      this.dataGridViewExchanges.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
      this.dataGridViewExchanges.Size = new System.Drawing.Size(816, 238);
      this.dataGridViewExchanges.TabIndex = 73;
      this.dataGridViewExchanges.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridViewExchanges_KeyUp);
      this.dataGridViewExchanges.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewExchanges_MouseClick);
      this.dataGridViewExchanges.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewExchanges_MouseDoubleClick);
      // 
      // tabControlFooter
      // 
      this.tabControlFooter.Controls.Add(this.tabPageActions);
      this.tabControlFooter.Controls.Add(this.tabPageExchanges);
      this.tabControlFooter.Controls.Add(this.tabPageSales);
      this.tabControlFooter.Controls.Add(this.tabPageCash);
      this.tabControlFooter.Controls.Add(this.tabPageProducts);
      this.tabControlFooter.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tabControlFooter.Location = new System.Drawing.Point(20, 161);
      this.tabControlFooter.Name = "tabControlFooter";
      this.tabControlFooter.SelectedIndex = 0;
      this.tabControlFooter.ShowToolTips = true;
      this.tabControlFooter.Size = new System.Drawing.Size(833, 285);
      this.tabControlFooter.TabIndex = 75;
      this.tabControlFooter.SelectedIndexChanged += new System.EventHandler(this.tabControlFooter_SelectedIndexChanged);
      // 
      // tabPageActions
      // 
      this.tabPageActions.BackColor = System.Drawing.SystemColors.Control;
      this.tabPageActions.Controls.Add(this.textBoxActions);
      this.tabPageActions.Location = new System.Drawing.Point(4, 29);
      this.tabPageActions.Name = "tabPageActions";
      this.tabPageActions.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageActions.Size = new System.Drawing.Size(825, 252);
      this.tabPageActions.TabIndex = 0;
      this.tabPageActions.Text = "    Actions    ";
      // 
      // tabPageExchanges
      // 
      this.tabPageExchanges.BackColor = System.Drawing.SystemColors.Control;
      this.tabPageExchanges.Controls.Add(this.dataGridViewExchanges);
      this.tabPageExchanges.Location = new System.Drawing.Point(4, 29);
      this.tabPageExchanges.Name = "tabPageExchanges";
      this.tabPageExchanges.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageExchanges.Size = new System.Drawing.Size(825, 252);
      this.tabPageExchanges.TabIndex = 1;
      this.tabPageExchanges.Text = "    Echanges    ";
      // 
      // tabPageSales
      // 
      this.tabPageSales.BackColor = System.Drawing.SystemColors.Control;
      this.tabPageSales.Controls.Add(this.dataGridViewSales);
      this.tabPageSales.Location = new System.Drawing.Point(4, 29);
      this.tabPageSales.Name = "tabPageSales";
      this.tabPageSales.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageSales.Size = new System.Drawing.Size(825, 252);
      this.tabPageSales.TabIndex = 2;
      this.tabPageSales.Text = "Ventes";
      // 
      // dataGridViewSales
      // 
      this.dataGridViewSales.AllowUserToAddRows = false;
      dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.dataGridViewSales.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
      this.dataGridViewSales.BackgroundColor = System.Drawing.Color.Azure;
      this.dataGridViewSales.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.dataGridViewSales.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewSales.Location = new System.Drawing.Point(6, 7);
      this.dataGridViewSales.Name = "dataGridViewSales";
      this.dataGridViewSales.RowHeadersWidth = 62;
      this.dataGridViewSales.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridViewSales.Size = new System.Drawing.Size(816, 239);
      this.dataGridViewSales.TabIndex = 74;
      this.dataGridViewSales.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSales_CellDoubleClick);
      // 
      // tabPageCash
      // 
      this.tabPageCash.BackColor = System.Drawing.SystemColors.Control;
      this.tabPageCash.Controls.Add(this.dataGridViewCash);
      this.tabPageCash.Location = new System.Drawing.Point(4, 29);
      this.tabPageCash.Name = "tabPageCash";
      this.tabPageCash.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageCash.Size = new System.Drawing.Size(825, 252);
      this.tabPageCash.TabIndex = 3;
      this.tabPageCash.Text = "Cash";
      // 
      // dataGridViewCash
      // 
      this.dataGridViewCash.AllowUserToAddRows = false;
      dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.dataGridViewCash.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
      this.dataGridViewCash.BackgroundColor = System.Drawing.SystemColors.Info;
      this.dataGridViewCash.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.dataGridViewCash.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewCash.Location = new System.Drawing.Point(6, 7);
      this.dataGridViewCash.Name = "dataGridViewCash";
      this.dataGridViewCash.RowHeadersWidth = 62;
      this.dataGridViewCash.Size = new System.Drawing.Size(816, 239);
      this.dataGridViewCash.TabIndex = 75;
      // 
      // tabPageProducts
      // 
      this.tabPageProducts.Controls.Add(this.dataGridViewProducts);
      this.tabPageProducts.Location = new System.Drawing.Point(4, 29);
      this.tabPageProducts.Name = "tabPageProducts";
      this.tabPageProducts.Size = new System.Drawing.Size(825, 252);
      this.tabPageProducts.TabIndex = 4;
      this.tabPageProducts.Text = "Produits";
      this.tabPageProducts.UseVisualStyleBackColor = true;
      // 
      // dataGridViewProducts
      // 
      this.dataGridViewProducts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewProducts.Location = new System.Drawing.Point(4, 4);
      this.dataGridViewProducts.Name = "dataGridViewProducts";
      this.dataGridViewProducts.RowHeadersWidth = 62;
      this.dataGridViewProducts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridViewProducts.Size = new System.Drawing.Size(821, 252);
      this.dataGridViewProducts.TabIndex = 0;
      this.dataGridViewProducts.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewProducts_CellDoubleClick);
      // 
      // labelContact
      // 
      this.labelContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelContact.Location = new System.Drawing.Point(3, 4);
      this.labelContact.Name = "labelContact";
      this.labelContact.Size = new System.Drawing.Size(149, 19);
      this.labelContact.TabIndex = 110;
      this.labelContact.Text = "Contacts";
      this.labelContact.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // panelEdit
      // 
      this.panelEdit.Controls.Add(this.buttonSpecial4);
      this.panelEdit.Controls.Add(this.buttonSpecial3);
      this.panelEdit.Controls.Add(this.buttonSpecial2);
      this.panelEdit.Controls.Add(this.buttonSpecial1);
      this.panelEdit.Controls.Add(this.labelContact);
      this.panelEdit.Controls.Add(this.dataGridViewContacts);
      this.panelEdit.Controls.Add(this.tabControlFooter);
      this.panelEdit.Location = new System.Drawing.Point(3, 218);
      this.panelEdit.Name = "panelEdit";
      this.panelEdit.Size = new System.Drawing.Size(864, 458);
      this.panelEdit.TabIndex = 112;
      // 
      // buttonSpecial4
      // 
      this.buttonSpecial4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSpecial4.Location = new System.Drawing.Point(767, 4);
      this.buttonSpecial4.Name = "buttonSpecial4";
      this.buttonSpecial4.Size = new System.Drawing.Size(82, 23);
      this.buttonSpecial4.TabIndex = 114;
      this.buttonSpecial4.Text = "Spécial4";
      this.buttonSpecial4.UseVisualStyleBackColor = true;
      this.buttonSpecial4.Click += new System.EventHandler(this.buttonSpecial4_Click);
      // 
      // buttonSpecial3
      // 
      this.buttonSpecial3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSpecial3.Location = new System.Drawing.Point(679, 4);
      this.buttonSpecial3.Name = "buttonSpecial3";
      this.buttonSpecial3.Size = new System.Drawing.Size(82, 23);
      this.buttonSpecial3.TabIndex = 113;
      this.buttonSpecial3.Text = "Spécial3";
      this.buttonSpecial3.UseVisualStyleBackColor = true;
      this.buttonSpecial3.Click += new System.EventHandler(this.buttonSpecial3_Click);
      // 
      // buttonSpecial2
      // 
      this.buttonSpecial2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSpecial2.Location = new System.Drawing.Point(591, 4);
      this.buttonSpecial2.Name = "buttonSpecial2";
      this.buttonSpecial2.Size = new System.Drawing.Size(82, 23);
      this.buttonSpecial2.TabIndex = 112;
      this.buttonSpecial2.Text = "Spécial2";
      this.buttonSpecial2.UseVisualStyleBackColor = true;
      this.buttonSpecial2.Click += new System.EventHandler(this.buttonSpecial2_Click);
      // 
      // buttonSpecial1
      // 
      this.buttonSpecial1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSpecial1.Location = new System.Drawing.Point(503, 4);
      this.buttonSpecial1.Name = "buttonSpecial1";
      this.buttonSpecial1.Size = new System.Drawing.Size(82, 23);
      this.buttonSpecial1.TabIndex = 111;
      this.buttonSpecial1.Text = "Spécial";
      this.buttonSpecial1.UseVisualStyleBackColor = true;
      this.buttonSpecial1.Click += new System.EventHandler(this.buttonSpecial1_Click);
      // 
      // tabControlTop
      // 
      this.tabControlTop.Controls.Add(this.tabPageCompany);
      this.tabControlTop.Controls.Add(this.tabPageCustom1);
      this.tabControlTop.Controls.Add(this.tabPageCustom2);
      this.tabControlTop.Controls.Add(this.tabPageCustom3);
      this.tabControlTop.Controls.Add(this.tabPageCustom4);
      this.tabControlTop.Controls.Add(this.tabPageCustom5);
      this.tabControlTop.Controls.Add(this.tabPageCustom6);
      this.tabControlTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tabControlTop.Location = new System.Drawing.Point(1, 0);
      this.tabControlTop.Name = "tabControlTop";
      this.tabControlTop.SelectedIndex = 0;
      this.tabControlTop.ShowToolTips = true;
      this.tabControlTop.Size = new System.Drawing.Size(995, 218);
      this.tabControlTop.TabIndex = 113;
      this.tabControlTop.SelectedIndexChanged += new System.EventHandler(this.tabControlTop_SelectedIndexChanged);
      // 
      // tabPageCompany
      // 
      this.tabPageCompany.BackColor = System.Drawing.SystemColors.Control;
      this.tabPageCompany.Controls.Add(this.companyControl1);
      this.tabPageCompany.Location = new System.Drawing.Point(4, 29);
      this.tabPageCompany.Name = "tabPageCompany";
      this.tabPageCompany.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageCompany.Size = new System.Drawing.Size(987, 185);
      this.tabPageCompany.TabIndex = 0;
      this.tabPageCompany.Text = "    Société    ";
      // 
      // companyControl1
      // 
      this.companyControl1.Location = new System.Drawing.Point(-2, 0);
      this.companyControl1.Margin = new System.Windows.Forms.Padding(4);
      this.companyControl1.MaximumSize = new System.Drawing.Size(1307, 194);
      this.companyControl1.Name = "companyControl1";
      this.companyControl1.Size = new System.Drawing.Size(967, 175);
      this.companyControl1.TabIndex = 73;
      // 
      // tabPageCustom1
      // 
      this.tabPageCustom1.BackColor = System.Drawing.SystemColors.Control;
      this.tabPageCustom1.Controls.Add(this.customDataControl1);
      this.tabPageCustom1.Location = new System.Drawing.Point(4, 29);
      this.tabPageCustom1.Name = "tabPageCustom1";
      this.tabPageCustom1.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageCustom1.Size = new System.Drawing.Size(987, 185);
      this.tabPageCustom1.TabIndex = 1;
      this.tabPageCustom1.Text = "    SELTARIX   ";
      // 
      // customDataControl1
      // 
      this.customDataControl1.BackColor = System.Drawing.SystemColors.Control;
      this.customDataControl1.Location = new System.Drawing.Point(0, 0);
      this.customDataControl1.Margin = new System.Windows.Forms.Padding(4);
      this.customDataControl1.MaximumSize = new System.Drawing.Size(1208, 154);
      this.customDataControl1.Name = "customDataControl1";
      this.customDataControl1.Size = new System.Drawing.Size(983, 154);
      this.customDataControl1.TabIndex = 0;
      // 
      // tabPageCustom2
      // 
      this.tabPageCustom2.BackColor = System.Drawing.SystemColors.Control;
      this.tabPageCustom2.Controls.Add(this.customDataControl2);
      this.tabPageCustom2.Location = new System.Drawing.Point(4, 29);
      this.tabPageCustom2.Name = "tabPageCustom2";
      this.tabPageCustom2.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageCustom2.Size = new System.Drawing.Size(987, 185);
      this.tabPageCustom2.TabIndex = 2;
      this.tabPageCustom2.Text = "Adp Belvera";
      // 
      // customDataControl2
      // 
      this.customDataControl2.BackColor = System.Drawing.SystemColors.Control;
      this.customDataControl2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.customDataControl2.Location = new System.Drawing.Point(37, 0);
      this.customDataControl2.MaximumSize = new System.Drawing.Size(980, 140);
      this.customDataControl2.Name = "customDataControl2";
      this.customDataControl2.Size = new System.Drawing.Size(969, 140);
      this.customDataControl2.TabIndex = 0;
      // 
      // tabPageCustom3
      // 
      this.tabPageCustom3.BackColor = System.Drawing.SystemColors.Control;
      this.tabPageCustom3.Controls.Add(this.customDataControl3);
      this.tabPageCustom3.Location = new System.Drawing.Point(4, 29);
      this.tabPageCustom3.Name = "tabPageCustom3";
      this.tabPageCustom3.Size = new System.Drawing.Size(987, 185);
      this.tabPageCustom3.TabIndex = 3;
      this.tabPageCustom3.Text = "PRIRORIO";
      // 
      // customDataControl3
      // 
      this.customDataControl3.BackColor = System.Drawing.SystemColors.Control;
      this.customDataControl3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.customDataControl3.Location = new System.Drawing.Point(3, 3);
      this.customDataControl3.MaximumSize = new System.Drawing.Size(980, 148);
      this.customDataControl3.Name = "customDataControl3";
      this.customDataControl3.Size = new System.Drawing.Size(980, 148);
      this.customDataControl3.TabIndex = 0;
      // 
      // tabPageCustom4
      // 
      this.tabPageCustom4.BackColor = System.Drawing.Color.Transparent;
      this.tabPageCustom4.Controls.Add(this.customDataControl4);
      this.tabPageCustom4.Location = new System.Drawing.Point(4, 29);
      this.tabPageCustom4.Name = "tabPageCustom4";
      this.tabPageCustom4.Size = new System.Drawing.Size(987, 185);
      this.tabPageCustom4.TabIndex = 4;
      this.tabPageCustom4.Text = "Détails";
      this.tabPageCustom4.UseVisualStyleBackColor = true;
      // 
      // customDataControl4
      // 
      this.customDataControl4.Location = new System.Drawing.Point(0, 13);
      this.customDataControl4.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.customDataControl4.Name = "customDataControl4";
      this.customDataControl4.Size = new System.Drawing.Size(965, 164);
      this.customDataControl4.TabIndex = 0;
      // 
      // tabPageCustom5
      // 
      this.tabPageCustom5.BackColor = System.Drawing.Color.Transparent;
      this.tabPageCustom5.Controls.Add(this.customDataControl5);
      this.tabPageCustom5.Location = new System.Drawing.Point(4, 29);
      this.tabPageCustom5.Name = "tabPageCustom5";
      this.tabPageCustom5.Size = new System.Drawing.Size(987, 185);
      this.tabPageCustom5.TabIndex = 5;
      this.tabPageCustom5.Text = "SYDEREN";
      this.tabPageCustom5.UseVisualStyleBackColor = true;
      // 
      // customDataControl5
      // 
      this.customDataControl5.BackColor = System.Drawing.Color.Transparent;
      this.customDataControl5.Location = new System.Drawing.Point(1, 1);
      this.customDataControl5.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.customDataControl5.Name = "customDataControl5";
      this.customDataControl5.Size = new System.Drawing.Size(988, 177);
      this.customDataControl5.TabIndex = 0;
      // 
      // tabPageCustom6
      // 
      this.tabPageCustom6.Controls.Add(this.customDataControl6);
      this.tabPageCustom6.Location = new System.Drawing.Point(4, 29);
      this.tabPageCustom6.Margin = new System.Windows.Forms.Padding(2);
      this.tabPageCustom6.Name = "tabPageCustom6";
      this.tabPageCustom6.Size = new System.Drawing.Size(987, 185);
      this.tabPageCustom6.TabIndex = 6;
      this.tabPageCustom6.Text = "Hopital";
      this.tabPageCustom6.UseVisualStyleBackColor = true;
      // 
      // customDataControl6
      // 
      this.customDataControl6.BackColor = System.Drawing.Color.Transparent;
      this.customDataControl6.Location = new System.Drawing.Point(1, 1);
      this.customDataControl6.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
      this.customDataControl6.Name = "customDataControl6";
      this.customDataControl6.Size = new System.Drawing.Size(988, 177);
      this.customDataControl6.TabIndex = 0;
      // 
      // openFileDialog2
      // 
      this.openFileDialog2.FileName = "openFileDialog2";
      // 
      // timerCash
      // 
      this.timerCash.Tick += new System.EventHandler(this.timerCash_Tick);
      // 
      // timerFillData
      // 
      this.timerFillData.Tick += new System.EventHandler(this.timerFillData_Tick);
      // 
      // timerOpen
      // 
      this.timerOpen.Interval = 10000;
      this.timerOpen.Tick += new System.EventHandler(this.timerOpen_Tick);
      // 
      // FormContact
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1002, 700);
      this.ControlBox = false;
      this.Controls.Add(this.tabControlTop);
      this.Controls.Add(this.PanelButtons);
      this.Controls.Add(this.panelEdit);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximumSize = new System.Drawing.Size(1022, 800);
      this.MinimumSize = new System.Drawing.Size(859, 456);
      this.Name = "FormContact";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.Text = "Modifier";
      this.Load += new System.EventHandler(this.Form_Load);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewContacts)).EndInit();
      this.PanelButtons.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewExchanges)).EndInit();
      this.tabControlFooter.ResumeLayout(false);
      this.tabPageActions.ResumeLayout(false);
      this.tabPageActions.PerformLayout();
      this.tabPageExchanges.ResumeLayout(false);
      this.tabPageSales.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSales)).EndInit();
      this.tabPageCash.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCash)).EndInit();
      this.tabPageProducts.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProducts)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceContacts)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceExchanges)).EndInit();
      this.panelEdit.ResumeLayout(false);
      this.tabControlTop.ResumeLayout(false);
      this.tabPageCompany.ResumeLayout(false);
      this.tabPageCustom1.ResumeLayout(false);
      this.tabPageCustom2.ResumeLayout(false);
      this.tabPageCustom3.ResumeLayout(false);
      this.tabPageCustom4.ResumeLayout(false);
      this.tabPageCustom5.ResumeLayout(false);
      this.tabPageCustom6.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceSales)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceCash)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.bindingSourceProducts)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.TextBox textBoxActions;
    private YodaLib.RButton buttonEnregistrer;
    private System.Windows.Forms.DataGridView dataGridViewContacts;
    private YodaLib.RButton buttonFermer;
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    private System.Windows.Forms.BindingSource bindingSourceContacts;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private YodaLib.RButton buttonSupprimer;
    private YodaLib.RButton buttonCopyModif;
    private YodaLib.RButton buttonMail;
    private YodaLib.RButton buttonNew;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    private YodaLib.RButton buttonPrint;
    private System.Windows.Forms.PrintDialog printDialog1;
    private System.Windows.Forms.FlowLayoutPanel PanelButtons;
    private YodaLib.RButton buttonNext;
    private YodaLib.RButton buttonPrevious;
    private System.Windows.Forms.DataGridView dataGridViewExchanges;
    private System.Windows.Forms.TabControl tabControlFooter;
    private System.Windows.Forms.TabPage tabPageActions;
    private System.Windows.Forms.TabPage tabPageExchanges;
    private System.Windows.Forms.BindingSource bindingSourceExchanges;
    private System.Windows.Forms.Label labelContact;
    private System.Windows.Forms.Panel panelEdit;
    private YodaLib.RButton buttonSpecial1;
    private System.Windows.Forms.TabControl tabControlTop;
    private System.Windows.Forms.TabPage tabPageCompany;
    private System.Windows.Forms.TabPage tabPageCustom1;
    private YODA.UC_Control companyControl1;
    private YODA.UC_CustomData1 customDataControl1;
    private YodaLib.RButton buttonPhoto;
    private System.Windows.Forms.OpenFileDialog openFileDialog2;
    private System.Windows.Forms.TabPage tabPageSales;
    private System.Windows.Forms.DataGridView dataGridViewSales;
    private System.Windows.Forms.BindingSource bindingSourceSales;
    private System.Windows.Forms.TabPage tabPageCash;
    private System.Windows.Forms.DataGridView dataGridViewCash;
    private System.Windows.Forms.BindingSource bindingSourceCash;
    private System.Windows.Forms.Timer timerCash;
    private System.Windows.Forms.TabPage tabPageCustom2;
    private YODA.UC_CustomData2 customDataControl2;
    private System.Windows.Forms.TabPage tabPageCustom3;
    private YODA.UC_CustomData3 customDataControl3;
    private YodaLib.RButton buttonSpecial3;
    private YodaLib.RButton buttonSpecial2;
    private System.Windows.Forms.TabPage tabPageCustom4;
    private YODA.UC_CustomData4 customDataControl4;
    private YodaLib.RButton buttonTelephone;
    private System.Windows.Forms.TabPage tabPageProducts;
    private System.Windows.Forms.DataGridView dataGridViewProducts;
    private System.Windows.Forms.BindingSource bindingSourceProducts;
    private System.Windows.Forms.Timer timerFillData;
    private System.Windows.Forms.Timer timerGSM;
    private System.Windows.Forms.Timer timerOpen;
    private YodaLib.RButton buttonSpecial4;
    private System.Windows.Forms.TabPage tabPageCustom5;
    private YODA.UC_CustomData5 customDataControl5;
    private System.Windows.Forms.TabPage tabPageCustom6;
    private YODA.UC_CustomData6 customDataControl6;
  }
}
