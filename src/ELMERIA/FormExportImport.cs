/*
 * Shows a dialog where the user picks one file format for an export, or for an import, from the
 * radio buttons in one group box, plus an independent open-file check box. The caller sets the
 * public m_ fields before showing the form, because Form_Load reads them to decide which buttons
 * are visible and, in import mode, to relabel the texts. After the form closes, the caller reads
 * the choice through GetFormat or GetExportFormat, and reads m_OpenFile. In import mode, four of
 * the buttons show the expected CSV column layout in the read-only text box when their checked
 * state changes.
 */
using System;
using System.Windows.Forms;

using SoltiLib;
using SoltiSQL;

using YodaLib;

namespace ELMERIA
{
	public class FormExportImport : System.Windows.Forms.Form
	{
        private YodaLib.RButton buttonCancel;
        private YodaLib.RButton buttonExport;
		/// <summary>
		/// Declared as a RadioButton despite its prefix, so it takes part in groupBox1's mutual
		/// exclusion like the other format buttons.
		/// </summary>
		private System.Windows.Forms.RadioButton checkBoxExcel;
		private System.Windows.Forms.RadioButton radioButtonCSV1;
		private System.Windows.Forms.RadioButton radioButtonCSV2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton checkBoxCSV0;
		private System.Windows.Forms.RadioButton radioButtonGmail;
		private System.Windows.Forms.RadioButton radioButtonHTML;
		private System.Windows.Forms.RadioButton radioButtonSELTARIX1;
		private TextBox textBox1;
		private System.Windows.Forms.RadioButton radioButtonSELTARIX2;
		private RadioButton radioButtonSpecial;
		private RadioButton radioButtonBelvera;
		private RadioButton radioButtonSELTARIX3;
		private RadioButton radioButtonCustom4;
		private System.Windows.Forms.RadioButton radioButtonBatchGeo;
        /// <summary>
        /// A CheckBox outside groupBox1, so its state is independent of the format choice.
        /// </summary>
        private CheckBox radioButtonOpen;
        private RadioButton radioButtonCA;
		private RadioButton radioButtonBatchGeoAuto;
		private RadioButton radioButtonsynchro;
		private RadioButton radioButtonCSV_Noact;
		private RadioButton radioButtonCSV_Companies;
		private RadioButton radioButtonLandeRo;

		private LibSQL_YODA m_GP = new LibSQL_YODA();
		private LibSQL m_PROD = new LibSQL();

		/// <summary>
		/// Read only in Form_Load and the four CheckedChanged handlers, so it must be set before
		/// the form is shown.
		/// </summary>
		public bool m_Import = false;
		/// <summary>
		/// Changes only the import label of checkBoxCSV0, and only when m_Import is also true.
		/// </summary>
		public bool m_Collectivity = false;
		public bool m_HTML = false;
		/// <summary>
		/// Only the value 1 makes the three SELTARIX buttons visible.
		/// </summary>
		public int m_Customized = 0;
		public bool m_synchro = false;
        /// <summary>
        /// Copied from radioButtonOpen by both buttons just before Close, so the caller can still
        /// read it after the form is gone.
        /// </summary>
        public bool m_OpenFile = false;

		private System.ComponentModel.IContainer components = null;

		public FormExportImport()
		{
			InitializeComponent();
		}
		public int GetFormat()
		{
			// The first checked button in this chain decides the code, for example CSV_Noact gives
			// 18. With nothing checked, as after Cancel, the result is 0.
			if( checkBoxExcel.Checked ) return 1;
			else if( checkBoxCSV0.Checked ) return 2;
			else if( radioButtonCSV1.Checked ) return 3;
			else if( radioButtonCSV2.Checked ) return 4;
			else if( radioButtonGmail.Checked ) return 5;
			else if( radioButtonHTML.Checked ) return 6;
			else if( radioButtonSELTARIX1.Checked ) return 7;
			else if( radioButtonSELTARIX2.Checked ) return 8;
			else if( radioButtonSpecial.Checked ) return 9;
			else if( radioButtonBelvera.Checked ) return 10;
			else if( radioButtonSELTARIX3.Checked ) return 11;
			else if( radioButtonCustom4.Checked ) return 12;
			else if( radioButtonBatchGeo.Checked ) return 13;
			else if( radioButtonCA.Checked ) return 14;
			else if( radioButtonBatchGeoAuto.Checked ) return 15;
			else if( radioButtonsynchro.Checked ) return 17;
			else if( radioButtonCSV_Noact.Checked ) return 18;
			else if( radioButtonCSV_Companies.Checked ) return 19;
			else if( radioButtonLandeRo.Checked ) return 20;
			else return 0;
		
		}
		/// <summary>
		/// Every test is independent and the last checked button wins. Only one radio button in
		/// groupBox1 can be checked, so the order does not change the result. SELTARIX1, Special,
		/// Belvera and CA have no mapping and return None.
		/// </summary>
		public YODA.CExport.ExportMode GetExportFormat()
		{
			YODA.CExport.ExportMode mode = YODA.CExport.ExportMode.None;
			if( checkBoxExcel.Checked ) mode = YODA.CExport.ExportMode.Excel;
			if( checkBoxCSV0.Checked ) mode = YODA.CExport.ExportMode.CSV_All_Action;
			if( radioButtonCSV1.Checked ) mode = YODA.CExport.ExportMode.CSV_Name;
			if( radioButtonCSV2.Checked ) mode = YODA.CExport.ExportMode.TXT_Mail;
			if( radioButtonGmail.Checked ) mode = YODA.CExport.ExportMode.CSV_GMail;
			if( radioButtonHTML.Checked ) mode = YODA.CExport.ExportMode.HTML;
			if( radioButtonSELTARIX1.Checked ) mode = YODA.CExport.ExportMode.None;
			if( radioButtonSELTARIX2.Checked ) mode = YODA.CExport.ExportMode.SELTARIX2;
			if( radioButtonSELTARIX3.Checked ) mode = YODA.CExport.ExportMode.SELTARIX3;
			if( radioButtonCustom4.Checked ) mode = YODA.CExport.ExportMode.Adresses;
			if( radioButtonBatchGeo.Checked ) mode = YODA.CExport.ExportMode.Geocodeur;
			if( radioButtonBatchGeoAuto.Checked ) mode = YODA.CExport.ExportMode.GeocodeurAuto;
			if( radioButtonsynchro.Checked ) mode = YODA.CExport.ExportMode.Synchro;
			if( radioButtonCSV_Noact.Checked ) mode = YODA.CExport.ExportMode.CSV_All_No_Action;
			if( radioButtonCSV_Companies.Checked ) mode = YODA.CExport.ExportMode.CSV_Companies;
			if( radioButtonLandeRo.Checked ) mode = YODA.CExport.ExportMode.BelnenorEco_20;
			return mode;
		}

		private void buttonExport_Click(object sender, System.EventArgs e)
		{
            // The box is copied here because the caller reads the result after the form has
            // closed.
            m_OpenFile = radioButtonOpen.Checked;

            Close();
		}

		/// <summary>
		/// Cancel clears the checked state of every format button so GetFormat returns 0 and the
		/// caller can tell no format was picked.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			checkBoxExcel.Checked = false;
			checkBoxCSV0.Checked = false;
			radioButtonCSV1.Checked = false;
			radioButtonCSV2.Checked = false;
			radioButtonGmail.Checked = false;
			radioButtonHTML.Checked = false;
			radioButtonsynchro.Checked = false;
			radioButtonSELTARIX1.Checked = false;
			radioButtonSELTARIX2.Checked = false;
			radioButtonSELTARIX3.Checked = false;
			radioButtonSpecial.Checked = false;
			radioButtonBelvera.Checked = false;
			radioButtonCustom4.Checked = false;
			radioButtonBatchGeo.Checked = false;
			radioButtonCA.Checked = false;
			radioButtonBatchGeoAuto.Checked = false;
			radioButtonCSV_Noact.Checked = false;
			radioButtonCSV_Companies.Checked = false;
			radioButtonLandeRo.Checked = false;
			m_OpenFile = radioButtonOpen.Checked;

            Close();
		}

		private void Form_Load(object sender, EventArgs e)
		{
			// The visibility rules below run after the shared appearance change and override what
			// the designer set.
			CConfig.ChangeAppearance( this );
			if( m_HTML ) radioButtonHTML.Visible = true;
			radioButtonSELTARIX1.Visible = (m_Customized==1);
			radioButtonSELTARIX2.Visible = (m_Customized==1);
			radioButtonSELTARIX3.Visible = (m_Customized==1);
			// Both geocoding buttons appear only when CConfig.GoogleMapUrl passes
			// SoltiLib.Tools.IsValidString.
			radioButtonBatchGeoAuto.Visible = SoltiLib.Tools.IsValidString( CConfig.GoogleMapUrl );
			radioButtonBatchGeo.Visible = SoltiLib.Tools.IsValidString( CConfig.GoogleMapUrl );
			radioButtonLandeRo.Visible = true;

			// In export mode, loading ends here, and the remaining steps relabel the dialog for
			// import.
			if( !m_Import )
			return;
			radioButtonLandeRo.Visible = false;
			this.Text					= "Importer";
			groupBox1.Text				= "Format d'importation";
			buttonExport.Text			= "Importer";

			checkBoxExcel.Visible = false;
			checkBoxCSV0.Text = "Import CSV sociétés";
			if( m_Collectivity ) checkBoxCSV0.Text = "Import organismes.csv";
			radioButtonCSV1.Text = "Import CSV contacts";
			radioButtonCSV2.Text = "Import CSV complet";
			radioButtonGmail.Text = "Import liste mails";
			radioButtonHTML.Visible = false;
			// Excel is hidden but checked, so an import with no other pick gives GetFormat 1
			// rather than 0.
			checkBoxExcel.Checked = true;

			radioButtonSpecial.Visible = false;
			radioButtonSpecial.Visible = true;
			radioButtonBatchGeo.Visible = false;
			radioButtonsynchro.Visible = false;
			// Belvera and CA are shown only for their matching CConfig.Customized values, and only
			// in import mode.
			radioButtonBelvera.Visible = (CConfig.Customized == CConfig.Custom.FA_NPdC);
			radioButtonCA.Visible = (CConfig.Customized == CConfig.Custom.FA_Thes);
		}

		private void checkBoxCSV0_CheckedChanged(object sender, System.EventArgs e)
		{
			// The handler does not test Checked, so it runs when the button is checked and also
			// when it is unchecked. In export mode it leaves the text box untouched.
			if( !m_Import ) return;
			// The text box is multiline, and \r\n starts a new line in it.
			textBox1.Text = "Format du fichier CSV societes:\r\n";
			textBox1.Text += "ID (nombre); Nom; Website; Activite; CA;";
			textBox1.Text += "Effectif; Status; Dernier RV; Prochain RV;";
			textBox1.Text += "Adresse; Code postal; Ville; Pays; Document, Action";
		}

		private void radioButtonCSV1_CheckedChanged(object sender, System.EventArgs e)
		{
			if( !m_Import ) return;
			textBox1.Text = "Format du fichier CSV contacts:\r\n";
			textBox1.Text += "ID(nombre); Nom; Prénom; Poste; Mail; Tel1; Tel2; Listes; ID_societe (nombre);";
		}

		private void radioButtonCSV2_CheckedChanged(object sender, System.EventArgs e)
		{
			if( !m_Import ) return;
			textBox1.Text = "Format du fichier CSV complet:\r\n";
			textBox1.Text += "Société; Site Web; Activite; CA; Effectif; Status; Dernier RV; Prochain RV;";
			textBox1.Text += "Adresse; Code postal; Ville; Pays, Documents; Nom;";
			textBox1.Text += "Prenom; Poste; Mail; Tel1; Tel2; Listes; Action;";
		}

		private void radioButtonGmail_CheckedChanged(object sender, System.EventArgs e)
		{
			if( !m_Import ) return;
			textBox1.Text = "Format du fichier CSV mail:\r\n";
			textBox1.Text += "Prenom.Nom@Societe.xxx";
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Adds all nineteen format buttons to groupBox1, so at most one of them is checked at a
		/// time. The Open check box, the text box and the two action buttons sit directly on the
		/// form. ControlBox is false, so the title bar has no close button, and both action buttons
		/// end the dialog through Close.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonCancel = new YodaLib.RButton();
			this.buttonExport = new YodaLib.RButton();
			this.checkBoxExcel = new System.Windows.Forms.RadioButton();
			this.radioButtonCSV1 = new System.Windows.Forms.RadioButton();
			this.radioButtonCSV2 = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButtonLandeRo = new System.Windows.Forms.RadioButton();
			this.radioButtonCSV_Companies = new System.Windows.Forms.RadioButton();
			this.radioButtonCSV_Noact = new System.Windows.Forms.RadioButton();
			this.radioButtonsynchro = new System.Windows.Forms.RadioButton();
			this.radioButtonBatchGeoAuto = new System.Windows.Forms.RadioButton();
			this.radioButtonCA = new System.Windows.Forms.RadioButton();
			this.radioButtonBatchGeo = new System.Windows.Forms.RadioButton();
			this.radioButtonCustom4 = new System.Windows.Forms.RadioButton();
			this.radioButtonSELTARIX3 = new System.Windows.Forms.RadioButton();
			this.radioButtonBelvera = new System.Windows.Forms.RadioButton();
			this.radioButtonSpecial = new System.Windows.Forms.RadioButton();
			this.radioButtonSELTARIX2 = new System.Windows.Forms.RadioButton();
			this.radioButtonSELTARIX1 = new System.Windows.Forms.RadioButton();
			this.radioButtonHTML = new System.Windows.Forms.RadioButton();
			this.radioButtonGmail = new System.Windows.Forms.RadioButton();
			this.checkBoxCSV0 = new System.Windows.Forms.RadioButton();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.radioButtonOpen = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(371, 364);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(97, 44);
			this.buttonCancel.TabIndex = 0;
			this.buttonCancel.Text = "Abandonner";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonExport
			// 
			this.buttonExport.Location = new System.Drawing.Point(371, 314);
			this.buttonExport.Name = "buttonExport";
			this.buttonExport.Size = new System.Drawing.Size(97, 44);
			this.buttonExport.TabIndex = 1;
			this.buttonExport.Text = "Exporter";
			this.buttonExport.UseVisualStyleBackColor = true;
			this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
			// 
			// checkBoxExcel
			// 
			this.checkBoxExcel.AutoSize = true;
			this.checkBoxExcel.Location = new System.Drawing.Point(23, 25);
			this.checkBoxExcel.Name = "checkBoxExcel";
			this.checkBoxExcel.Size = new System.Drawing.Size(85, 17);
			this.checkBoxExcel.TabIndex = 2;
			this.checkBoxExcel.Text = "Fichier Excel";
			this.checkBoxExcel.UseVisualStyleBackColor = true;
			// 
			// radioButtonCSV1
			// 
			this.radioButtonCSV1.AutoSize = true;
			this.radioButtonCSV1.Location = new System.Drawing.Point(23, 88);
			this.radioButtonCSV1.Name = "radioButtonCSV1";
			this.radioButtonCSV1.Size = new System.Drawing.Size(169, 17);
			this.radioButtonCSV1.TabIndex = 3;
			this.radioButtonCSV1.Text = "Fichier CSV: Mail;Nom;Prénom";
			this.radioButtonCSV1.UseVisualStyleBackColor = true;
			this.radioButtonCSV1.CheckedChanged += new System.EventHandler(this.radioButtonCSV1_CheckedChanged);
			// 
			// radioButtonCSV2
			// 
			this.radioButtonCSV2.AutoSize = true;
			this.radioButtonCSV2.Location = new System.Drawing.Point(23, 109);
			this.radioButtonCSV2.Name = "radioButtonCSV2";
			this.radioButtonCSV2.Size = new System.Drawing.Size(105, 17);
			this.radioButtonCSV2.TabIndex = 4;
			this.radioButtonCSV2.Text = "Fichier CSV: Mail";
			this.radioButtonCSV2.UseVisualStyleBackColor = true;
			this.radioButtonCSV2.CheckedChanged += new System.EventHandler(this.radioButtonCSV2_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButtonLandeRo);
			this.groupBox1.Controls.Add(this.radioButtonCSV_Companies);
			this.groupBox1.Controls.Add(this.radioButtonCSV_Noact);
			this.groupBox1.Controls.Add(this.radioButtonsynchro);
			this.groupBox1.Controls.Add(this.radioButtonBatchGeoAuto);
			this.groupBox1.Controls.Add(this.radioButtonCA);
			this.groupBox1.Controls.Add(this.radioButtonBatchGeo);
			this.groupBox1.Controls.Add(this.radioButtonCustom4);
			this.groupBox1.Controls.Add(this.radioButtonSELTARIX3);
			this.groupBox1.Controls.Add(this.radioButtonBelvera);
			this.groupBox1.Controls.Add(this.radioButtonSpecial);
			this.groupBox1.Controls.Add(this.radioButtonSELTARIX2);
			this.groupBox1.Controls.Add(this.radioButtonSELTARIX1);
			this.groupBox1.Controls.Add(this.radioButtonHTML);
			this.groupBox1.Controls.Add(this.radioButtonGmail);
			this.groupBox1.Controls.Add(this.checkBoxCSV0);
			this.groupBox1.Controls.Add(this.radioButtonCSV2);
			this.groupBox1.Controls.Add(this.radioButtonCSV1);
			this.groupBox1.Controls.Add(this.checkBoxExcel);
			this.groupBox1.Location = new System.Drawing.Point(27, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(331, 299);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Format d'exportation";
			// 
			// radioButtonLandeRo
			// 
			this.radioButtonLandeRo.AutoSize = true;
			this.radioButtonLandeRo.Location = new System.Drawing.Point(23, 260);
			this.radioButtonLandeRo.Name = "radioButtonLandeRo";
			this.radioButtonLandeRo.Size = new System.Drawing.Size(95, 17);
			this.radioButtonLandeRo.TabIndex = 20;
			this.radioButtonLandeRo.Text = "FULL SELECT";
			this.radioButtonLandeRo.UseVisualStyleBackColor = true;
			this.radioButtonLandeRo.Visible = false;
			// 
			// radioButtonCSV_Companies
			// 
			this.radioButtonCSV_Companies.AutoSize = true;
			this.radioButtonCSV_Companies.Location = new System.Drawing.Point(23, 154);
			this.radioButtonCSV_Companies.Name = "radioButtonCSV_Companies";
			this.radioButtonCSV_Companies.Size = new System.Drawing.Size(127, 17);
			this.radioButtonCSV_Companies.TabIndex = 19;
			this.radioButtonCSV_Companies.Text = "Fichier CSV: Societes";
			this.radioButtonCSV_Companies.UseVisualStyleBackColor = true;
			// 
			// radioButtonCSV_Noact
			// 
			this.radioButtonCSV_Noact.AutoSize = true;
			this.radioButtonCSV_Noact.Location = new System.Drawing.Point(23, 66);
			this.radioButtonCSV_Noact.Name = "radioButtonCSV_Noact";
			this.radioButtonCSV_Noact.Size = new System.Drawing.Size(142, 17);
			this.radioButtonCSV_Noact.TabIndex = 18;
			this.radioButtonCSV_Noact.Text = "Fichier CSV sans actions";
			this.radioButtonCSV_Noact.UseVisualStyleBackColor = true;
			// 
			// radioButtonsynchro
			// 
			this.radioButtonsynchro.AutoSize = true;
			this.radioButtonsynchro.Location = new System.Drawing.Point(213, 200);
			this.radioButtonsynchro.Name = "radioButtonsynchro";
			this.radioButtonsynchro.Size = new System.Drawing.Size(93, 17);
			this.radioButtonsynchro.TabIndex = 17;
			this.radioButtonsynchro.Text = "Export serveur";
			this.radioButtonsynchro.UseVisualStyleBackColor = true;
			// 
			// radioButtonBatchGeoAuto
			// 
			this.radioButtonBatchGeoAuto.AutoSize = true;
			this.radioButtonBatchGeoAuto.Location = new System.Drawing.Point(213, 89);
			this.radioButtonBatchGeoAuto.Name = "radioButtonBatchGeoAuto";
			this.radioButtonBatchGeoAuto.Size = new System.Drawing.Size(102, 17);
			this.radioButtonBatchGeoAuto.TabIndex = 16;
			this.radioButtonBatchGeoAuto.Text = "GoogleMapAuto";
			this.radioButtonBatchGeoAuto.UseVisualStyleBackColor = true;
			// 
			// radioButtonCA
			// 
			this.radioButtonCA.AutoSize = true;
			this.radioButtonCA.Location = new System.Drawing.Point(213, 132);
			this.radioButtonCA.Name = "radioButtonCA";
			this.radioButtonCA.Size = new System.Drawing.Size(76, 17);
			this.radioButtonCA.TabIndex = 15;
			this.radioButtonCA.Text = "CA société";
			this.radioButtonCA.UseVisualStyleBackColor = true;
			this.radioButtonCA.Visible = false;
			// 
			// radioButtonBatchGeo
			// 
			this.radioButtonBatchGeo.AutoSize = true;
			this.radioButtonBatchGeo.Location = new System.Drawing.Point(213, 68);
			this.radioButtonBatchGeo.Name = "radioButtonBatchGeo";
			this.radioButtonBatchGeo.Size = new System.Drawing.Size(80, 17);
			this.radioButtonBatchGeo.TabIndex = 14;
			this.radioButtonBatchGeo.Text = "GoogleMap";
			this.radioButtonBatchGeo.UseVisualStyleBackColor = true;
			// 
			// radioButtonCustom4
			// 
			this.radioButtonCustom4.AutoSize = true;
			this.radioButtonCustom4.Location = new System.Drawing.Point(213, 47);
			this.radioButtonCustom4.Name = "radioButtonCustom4";
			this.radioButtonCustom4.Size = new System.Drawing.Size(68, 17);
			this.radioButtonCustom4.TabIndex = 13;
			this.radioButtonCustom4.Text = "Adresses";
			this.radioButtonCustom4.UseVisualStyleBackColor = true;
			// 
			// radioButtonSELTARIX3
			// 
			this.radioButtonSELTARIX3.AutoSize = true;
			this.radioButtonSELTARIX3.Location = new System.Drawing.Point(23, 220);
			this.radioButtonSELTARIX3.Name = "radioButtonSELTARIX3";
			this.radioButtonSELTARIX3.Size = new System.Drawing.Size(138, 17);
			this.radioButtonSELTARIX3.TabIndex = 12;
			this.radioButtonSELTARIX3.Text = "Fichier SELTARIX Adhérents";
			this.radioButtonSELTARIX3.UseVisualStyleBackColor = true;
			this.radioButtonSELTARIX3.Visible = false;
			// 
			// radioButtonBelvera
			// 
			this.radioButtonBelvera.AutoSize = true;
			this.radioButtonBelvera.Location = new System.Drawing.Point(213, 177);
			this.radioButtonBelvera.Name = "radioButtonBelvera";
			this.radioButtonBelvera.Size = new System.Drawing.Size(68, 17);
			this.radioButtonBelvera.TabIndex = 11;
			this.radioButtonBelvera.Text = "Belvera";
			this.radioButtonBelvera.UseVisualStyleBackColor = true;
			this.radioButtonBelvera.Visible = false;
			// 
			// radioButtonSpecial
			// 
			this.radioButtonSpecial.AutoSize = true;
			this.radioButtonSpecial.Location = new System.Drawing.Point(213, 110);
			this.radioButtonSpecial.Name = "radioButtonSpecial";
			this.radioButtonSpecial.Size = new System.Drawing.Size(60, 17);
			this.radioButtonSpecial.TabIndex = 10;
			this.radioButtonSpecial.Text = "Special";
			this.radioButtonSpecial.UseVisualStyleBackColor = true;
			this.radioButtonSpecial.Visible = false;
			// 
			// radioButtonSELTARIX2
			// 
			this.radioButtonSELTARIX2.AutoSize = true;
			this.radioButtonSELTARIX2.Location = new System.Drawing.Point(23, 199);
			this.radioButtonSELTARIX2.Name = "radioButtonSELTARIX2";
			this.radioButtonSELTARIX2.Size = new System.Drawing.Size(124, 17);
			this.radioButtonSELTARIX2.TabIndex = 9;
			this.radioButtonSELTARIX2.Text = "Fichier SELTARIX Région";
			this.radioButtonSELTARIX2.UseVisualStyleBackColor = true;
			this.radioButtonSELTARIX2.Visible = false;
			// 
			// radioButtonSELTARIX1
			// 
			this.radioButtonSELTARIX1.AutoSize = true;
			this.radioButtonSELTARIX1.Location = new System.Drawing.Point(23, 177);
			this.radioButtonSELTARIX1.Name = "radioButtonSELTARIX1";
			this.radioButtonSELTARIX1.Size = new System.Drawing.Size(123, 17);
			this.radioButtonSELTARIX1.TabIndex = 8;
			this.radioButtonSELTARIX1.Text = "Fichier SELTARIX Savoie";
			this.radioButtonSELTARIX1.UseVisualStyleBackColor = true;
			this.radioButtonSELTARIX1.Visible = false;
			// 
			// radioButtonHTML
			// 
			this.radioButtonHTML.AutoSize = true;
			this.radioButtonHTML.Location = new System.Drawing.Point(213, 25);
			this.radioButtonHTML.Name = "radioButtonHTML";
			this.radioButtonHTML.Size = new System.Drawing.Size(89, 17);
			this.radioButtonHTML.TabIndex = 7;
			this.radioButtonHTML.Text = "Fichier HTML";
			this.radioButtonHTML.UseVisualStyleBackColor = true;
			// 
			// radioButtonGmail
			// 
			this.radioButtonGmail.AutoSize = true;
			this.radioButtonGmail.Location = new System.Drawing.Point(23, 131);
			this.radioButtonGmail.Name = "radioButtonGmail";
			this.radioButtonGmail.Size = new System.Drawing.Size(112, 17);
			this.radioButtonGmail.TabIndex = 6;
			this.radioButtonGmail.Text = "Fichier CSV: Gmail";
			this.radioButtonGmail.UseVisualStyleBackColor = true;
			this.radioButtonGmail.CheckedChanged += new System.EventHandler(this.radioButtonGmail_CheckedChanged);
			// 
			// checkBoxCSV0
			// 
			this.checkBoxCSV0.AutoSize = true;
			this.checkBoxCSV0.Location = new System.Drawing.Point(23, 46);
			this.checkBoxCSV0.Name = "checkBoxCSV0";
			this.checkBoxCSV0.Size = new System.Drawing.Size(120, 17);
			this.checkBoxCSV0.TabIndex = 5;
			this.checkBoxCSV0.Text = "Fichier CSV complet";
			this.checkBoxCSV0.UseVisualStyleBackColor = true;
			this.checkBoxCSV0.CheckedChanged += new System.EventHandler(this.checkBoxCSV0_CheckedChanged);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(27, 317);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(331, 94);
			this.textBox1.TabIndex = 6;
			// 
			// radioButtonOpen
			// 
			this.radioButtonOpen.AutoSize = true;
			this.radioButtonOpen.Location = new System.Drawing.Point(371, 272);
			this.radioButtonOpen.Name = "radioButtonOpen";
			this.radioButtonOpen.Size = new System.Drawing.Size(96, 17);
			this.radioButtonOpen.TabIndex = 15;
			this.radioButtonOpen.Text = "Ouvrir le fichier";
			this.radioButtonOpen.UseVisualStyleBackColor = true;
			// 
			// FormExportImport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(485, 428);
			this.ControlBox = false;
			this.Controls.Add(this.radioButtonOpen);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonExport);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "FormExportImport";
			this.Text = "Export";
			this.Load += new System.EventHandler(this.Form_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
