/*
 * Edits one company record inside a user control. InitCombos must run first: it stores the
 * database object that the zone, anniversary and postal-code lookups later reuse, and fills the
 * drop-down lists from existing values. CompanyToForm fills the fields from a CCompany under
 * m_Loading, so that edit handlers count only user changes in m_Modif. FormToCompany reads the
 * fields back into a new CCompany. SaveNextDate and SaveCodeZone push the appointment and the
 * postal-code zone to outside stores, and the buttons open the website, a map or the documents
 * folder.
 */
using System;
using System.Windows.Forms;
using System.IO;
using SoltiLib;
using SoltiSQL;
using SoltiDoc;
using YodaLib;
using ELMERIA;

namespace YODA
{
    public partial class UC_Control : UserControl
    {
        public delegate void MyDelegate();

        /// <summary>
        /// True while the form is filled by code (InitCombos, CompanyToForm), so RememberChange
        /// ignores the change events that this raises.
        /// </summary>
        bool m_Loading = false;
        /// <summary>
        /// Counts user edits since the field was last reset by a caller; it is only ever
        /// incremented here.
        /// </summary>
        public int m_Modif = 0;
        public bool m_French = true;
        /// <summary>
        /// Next-appointment value as last loaded or pushed; SaveNextDate compares against it so an
        /// unchanged date is not sent again.
        /// </summary>
        public DateTime m_NextDateInitialValue = new DateTime();
        /// <summary>
        /// Optional callback, run after SetAnniversaryDate has stored a new anniversary date.
        /// </summary>
        private MyDelegate m_UpdateCustom = null;
        public void SetCallBack(MyDelegate Proc)
        {
            m_UpdateCustom = Proc;
        }

        /// <summary>
        /// Starts true; textBoxCP_TextChanged sets it again when a postal code has no known zone,
        /// and SaveCodeZone clears it after storing the pair.
        /// </summary>
        bool m_NewZone = true;
        private LibSQL_YODA m_GP = null;
        /// <summary>
        /// Holds column captions read in CompanyControl_Load; slots 0 to 13 are filled and only 1
        /// to 7 are applied to labels.
        /// </summary>
        private string[] m_ColumnHeader = new string[20];

        public UC_Control()
        {
            InitializeComponent();
            // The CA and Effectif text boxes are hidden and their combo boxes are moved onto the
            // same spots, so the combos take their place in the layout.
            textBoxCA.Visible = false;
            comboBoxCA.Location = textBoxCA.Location;
            textBoxEffectif.Visible = false;
            comboBoxEffectif.Location = textBoxEffectif.Location;
            SetCustomized();
        }
        /// <summary>
        /// Relabels fields for the configured customer variant; any other variant keeps the current
        /// texts. ReplaceLabels calls it last, so these labels win over both the French and the
        /// English captions.
        /// </summary>
        public void SetCustomized()
        {
            switch (CConfig.Customized)
            {
                case CConfig.Custom.MOIS:
                    labelCountry.Text = "Secteur";
                    labelCA.Text = "Cotisation";
                    labelPrevious.Text = "Anniversaire";
                    break;
                case CConfig.Custom.IXREFEN:
                    labelEffectif.Text = "Origine";
                    labelCA.Text = "Secteur";
                    break;
                case CConfig.Custom.SYDAVIA:
                    labelStatut.Text = "Parking";
                    labelCountry.Text = "Zone";
                    labelPrevious.Text = "Premier contrat";
                    labelCA.Text = "Accessibilité";
                    labelCP.Text = "Gaz";
                    break;
                case CConfig.Custom.SOLNODOR:
                    labelStatut.Text = "Service";
                    labelCountry.Text = "Etage";
                    labelPrevious.Text = "Chambre";
                    labelCA.Text = "NoSecu";
                    labelCP.Text = "Contact";
                    break;
            }

        }

        public void SetToolTipCompany()
        {
            ToolTip toolTip = SoltiDesign.MyToolTip();
            if (m_French)
            {
                toolTip.SetToolTip(textBoxID, "Permet de déplacer les contacts d'une société à une autre");
                toolTip.SetToolTip(buttonWeb, "Ouvre un explorateur sur le site de la société, ou sur google");
                toolTip.SetToolTip(comboBoxStatus, "Mettez içi le libellé de votre convenance");
                toolTip.SetToolTip(buttonDocuments, "Accède au répertoire des documents clients");
                toolTip.SetToolTip(dateTimePickerLast, "Date du dernier rendez-vous, ou de la création de la société");
                toolTip.SetToolTip(dateTimePickerNext, "Date du prochain rendez-vous");
                toolTip.SetToolTip(dateTimePickerTime, "Heure du prochain rendez-vous");
            }
            else
            {
                toolTip.SetToolTip(textBoxID, "Enable a contact to be moved from one company to another");
                toolTip.SetToolTip(buttonWeb, "Explore company website or open google");
                toolTip.SetToolTip(comboBoxStatus, "Describe current status");
                toolTip.SetToolTip(buttonDocuments, "Access to company docuemnts folder");
                toolTip.SetToolTip(dateTimePickerLast, "Date of last meeting, or last exchange");
                toolTip.SetToolTip(dateTimePickerNext, "Date of next meeting");
                toolTip.SetToolTip(dateTimePickerTime, "Hour of next meeting");

            }

        }


        public void InitEnglish()
        {
            this.Text = "Contacts";
            labelCompany.Text = "Company";
            labelStatut.Text = "Status";
            labelNext.Text = "Next meeting";
            labelPrevious.Text = "Previous meeting";
            label_ID.Text = "Company ID";
            buttonWeb.Text = "Web site";
            labelCP.Text = "Zip code";
            labelCity.Text = "City";
            labelActivity.Text = "Activity";
            buttonDocuments.Text = "Documents";

        }
        public void InitCombos(LibSQL_YODA GP)
        {
            // Filling a combo can raise SelectedIndexChanged; m_Loading keeps those events from
            // counting as edits.
            m_Loading = true;
            m_GP = GP;
            int ret = m_GP.Open();
            // A failed Open only shows a message; the fills below still run.
            if (ret==1) MessageBox.Show("Erreur InitCombos Company");
            m_GP.FillComboBox2(comboBoxActivity, "select distinct activite from t_societes order by activite", true);
            m_GP.FillComboBox2(comboBoxStatus, "select distinct status from t_societes order by status", true);
            m_GP.FillComboBox2(comboBoxEffectif, "select distinct effectif from t_societes order by effectif", true);
            m_GP.FillComboBox2(comboBoxCA, "select distinct ca from t_societes order by ca", true);
            if (CConfig.Groupe) m_GP.FillComboBox2(comboBoxGroup, "select distinct groupe from t_societes order by groupe", true);
            switch (CConfig.Customized)
            {
                // In this variant the country list comes from the zone table in id order, not from
                // values already used by companies.
                case CConfig.Custom.MOIS:
                    m_GP.FillComboBox2(comboBoxCountry, "select distinct pays from t_codezone order by id", true);
                    break;
                default:
                    m_GP.FillComboBox2(comboBoxCountry, "select distinct pays from t_societes order by pays", true);
                    break;

            }
            m_GP.Close();
            m_Loading = false;

        }
        private int CopyToClip(string Txt)
        {
            Clipboard.Clear();
            Clipboard.SetText(Txt);
            return 0;
        }

        private void IExplorer(string strURL)
        {
            try
            {
                if (!strURL.Contains("http"))
                    strURL = "http://" + strURL;
                try
                { SoltiProcess.Start(strURL); }
                catch { Solti.Local.MsgBox("Impossible de lancer", "Cannot start ", strURL); }
            }
            catch (Exception ex)
            {
                Solti.Local.MsgBox("Impossible de lancer le explorer", "Cannot start explorer ", ex.Message);
            }
        }
        private void EditWebSite()
        {
            string strURL = textBoxWeb.Text;
            // With no website, the company name goes to the clipboard and becomes the query of a
            // search URL, followed by CConfig.WebRequest when that is set.
            if (!Tools.IsValidString(strURL)) // pas de web, on explore internet
            {
                if (Tools.IsValidString(textBoxName.Text)) CopyToClip(textBoxName.Text);
                if (CConfig.WebRequest != null) // + des infos éventuelles
                {
                    strURL = CConfig.GoogleSearch + "/#hl=fr&gs_rn=1&gs_ri=hp&cp=4&gs_id=e&xhr=t&q=" + textBoxName.Text + CConfig.WebRequest;
                }
                else
                strURL = CConfig.GoogleSearch + "/#hl=fr&gs_rn=1&gs_ri=hp&cp=4&gs_id=e&xhr=t&q=" + textBoxName.Text;
            }
            IExplorer(strURL);
        }
        private void EditWebAddress(bool Ctrl)
        {
            string strURL;

            // Control held on click opens a fixed map page instead of searching for the company
            // address.
            if (Ctrl)
            {
                strURL = "http://www.google.com/maps/d/viewer?mid=MAP_ID_PLACEHOLDER";
                IExplorer(strURL);
            }
            else
            {
                // Address, postal code and city are joined with spaces, then spaces and
                // apostrophes become '+': address "A B", code "C", city "D" give "A+B+C+D",
                // appended to CConfig.GoogleMap.
                strURL = textBoxAdresse.Text + " " + textBoxCP.Text + " " + textBoxVille.Text;
                strURL = strURL.Replace(" ", "+");
                strURL = strURL.Replace("'", "+");
                string URL = CConfig.GoogleMap;
                URL += strURL;
                IExplorer(URL);
            }
        }

        /// <summary>
        /// Reads key "COLONNE" plus the column number from section "SOCIETES" of the session
        /// (column 4 reads "COLONNE4") and falls back to DefValue when the stored caption is not
        /// valid.
        /// </summary>
        private string GetLabel(int Col, string DefValue)
        {
            string Caption;
            Caption = CConfig.m_Session.GetValue("SOCIETES", "COLONNE" + Col.ToString());
            if (!Tools.IsValidString(Caption)) Caption = DefValue;
            return Caption;
        }

        public void ReplaceLabels()
        {
            // French captions can be overridden per column from the session, using columns 1 to 8
            // and 12. English captions are fixed.
            if (Solti.Local.IsFrench())
            {
                labelCompany.Text = GetLabel(1, "Société");
                buttonWeb.Text = GetLabel(2, "Site Web");
                labelActivity.Text = GetLabel(3, "Activite");
                labelCA.Text = GetLabel(4, "CA");
                labelEffectif.Text = GetLabel(5, "Effectif");
                labelStatut.Text = GetLabel(6, "Statut");
                labelPrevious.Text = GetLabel(7, "DernierRV");
                labelNext.Text = GetLabel(8, "ProchainRV");
                labelCountry.Text = GetLabel(12, "Pays");
            }
            else
            {
                labelCompany.Text = "Company";
                buttonWeb.Text = "Website";
                labelActivity.Text = "Activity";
                labelCA.Text = "Turn Over";
                labelEffectif.Text = "Headcount";
                labelStatut.Text = "Status";
                labelPrevious.Text = "LastContact";
                labelNext.Text = "NextContact";
                labelCP.Text = "Zip";
                labelCity.Text = "City";
                labelCountry.Text = "State";
                buttonAddress.Text = "Address";
            }
            SetCustomized();
        }
        /// <summary>
        /// CConfig.Agenda is read as bit flags: bit 1 enables the push at all, bit 4 sends to the
        /// Google calendar and bit 2 creates an Outlook appointment. For example, 7 does both
        /// pushes, 3 only Outlook, and any even value does nothing.
        /// </summary>
        public void SaveNextDate()
        {
            if ((CConfig.Agenda & 1) == 0) return;
            if (dateTimePickerNext.Value == m_NextDateInitialValue) return;
            // The baseline is updated before either push, so a failed push is not retried for the
            // same date.
            m_NextDateInitialValue = dateTimePickerNext.Value;

            if ((CConfig.Agenda & 4) != 0)
            {
                GoogleAPI.CallCalendar(dateTimePickerNext.Value);
            }

            if ((CConfig.Agenda & 2) != 0)
            {
                // Joins the date part of the next-date picker with the hour and minute of the time
                // picker and drops the seconds: a time of 14:37:22 gives 14:37:00 on the chosen
                // day.
                DateTime EventDate = dateTimePickerNext.Value.Date + new TimeSpan(dateTimePickerTime.Value.Hour, dateTimePickerTime.Value.Minute, 0);
                int ret = SoltiApointmentClasss.CreateOutlook("Yoda: " + textBoxName.Text, DateTime.Now.ToShortDateString(), EventDate);
                if (ret != 0)
                {
                    Solti.Local.MsgBox("Impossible de positionner le rendez-vous dans Outlook\r\n" + SoltiApointmentClasss.m_ErrorMsg);
                }
            }
        }
        /// <summary>
        /// Returns 1 only when the sector is missing, so the caller can stop and let the user fill
        /// it in, and 0 otherwise. Other variants return 0 without any work, and nothing is stored
        /// unless m_NewZone is set.
        /// </summary>
        public int SaveCodeZone()
        {
            if (CConfig.Customized != CConfig.Custom.MOIS) return 0;  // only first customer is concerned
            if (m_NewZone)
            {
                int Zone = Tools.ConvToInt(comboBoxCountry.Text);
                // A sector text that converts to 0 counts as missing.
                if (Zone == 0)
                {
                    MessageBox.Show("Merci de saisir le secteur");
                    return 1;
                }

                // An empty or non-numeric postal code has no zone to store.
                int postal;
                if (!int.TryParse(textBoxCP.Text, out postal)) return 0;
                int ret = m_GP.Open();
                if (ret == 1) MessageBox.Show("Erreur InitCombos SaveCodeZone");
                m_GP.InsertCodeZone(Zone, postal);
                m_GP.Close();
                m_NewZone = false;
            }
            return 0;
        }

        /// <summary>
        /// Shows the text and the limit, and returns true when the text is longer than Max; a text
        /// of exactly Max characters passes.
        /// </summary>
        bool TooLong(string Txt, int Max)
        {
            if (Txt.Length > Max)
            {
                MessageBox.Show("Le texte est trop long\n" + Txt + "\r\nLa limite est de " + Max.ToString() + " caractères");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each of these three methods loads the colour table for one column key and paints the
        /// combo background according to its current text; the Effectif combo uses the "PRODUIT"
        /// key.
        /// </summary>
        void ComboStatusColor()
        {
            CColorColumn Filter = new CColorColumn("STATUS", 0);
            Filter.loadColor();
            comboBoxStatus.BackColor = Filter.GetTextColor(comboBoxStatus.Text);
        }
        void ComboCaColor()
        {
            CColorColumn Filter = new CColorColumn("CA", 0);
            Filter.loadColor();
            comboBoxCA.BackColor = Filter.GetTextColor(comboBoxCA.Text);
        }
        void ComboEffectifColor()
        {
            CColorColumn Filter = new CColorColumn("PRODUIT", 0);
            Filter.loadColor();
            comboBoxEffectif.BackColor = Filter.GetTextColor(comboBoxEffectif.Text);

        }
        public void CompanyToForm(CCompany Company)
        {
            // A null company leaves the form unchanged.
            if (Company == null) return;
            m_Loading = true;

            comboBoxGroup.Text = Company.Groupe;
            textBoxID.Text = Company.id.ToString();
            textBoxName.Text = Company.Nom;
            textBoxWeb.Text = Company.Website;
            comboBoxActivity.Text = Company.activite;
            comboBoxCountry.Text = Company.pays;
            comboBoxCA.Text = Company.ca;
            comboBoxEffectif.Text = Company.effectif;
            textBoxAdresse.Text = Company.adresse;
            textBoxCP.Text = Company.cp;
            textBoxVille.Text = Company.ville;
            textBoxDocuments.Text = Company.documents;
            comboBoxStatus.Text = Company.status;
            // In this variant the last-date field cannot be edited by hand.
            if (CConfig.Customized == CConfig.Custom.MOIS) dateTimePickerLast.Enabled = false;
            // Setting a DateTimePicker throws when the value lies outside its MinDate to MaxDate
            // range; the fallback puts the current time into both date pickers and the baseline.
            try
            {
                dateTimePickerLast.Value = Company.dernierRV;
                dateTimePickerNext.Value = Company.prochainRV;
                dateTimePickerTime.Value = Company.prochainRV;
                m_NextDateInitialValue = Company.prochainRV;
            }
            catch
            {
                dateTimePickerLast.Value = DateTime.Now;
                dateTimePickerNext.Value = DateTime.Now;
                m_NextDateInitialValue = DateTime.Now;
                MessageBox.Show("Dates incorrectes");
            }

            // Labels and colours are refreshed for each loaded company because labels depend on
            // language and configuration and colours depend on the loaded values.
            ReplaceLabels();
            ComboStatusColor();
            ComboCaColor();
            ComboEffectifColor();

            m_Loading = false;
        }

        public CCompany FormToCompany()
        {
            //check limits
            TooLong(textBoxName.Text, 64);
            TooLong(textBoxWeb.Text, 64);
            TooLong(comboBoxActivity.Text, 128);
            TooLong(comboBoxCountry.Text, 64);
            TooLong(comboBoxStatus.Text, 16);
            TooLong(textBoxAdresse.Text, 128);

            CCompany Company = new CCompany();

            SafeCopy.Int(ref Company.id, textBoxID.Text);
            Company.dernierRV = dateTimePickerLast.Value;
            // The stored next appointment is the picker's date plus the hour and minute of the
            // time picker, as in SaveNextDate.
            Company.prochainRV = dateTimePickerNext.Value.Date;
            Company.prochainRV += new TimeSpan(dateTimePickerTime.Value.Hour, dateTimePickerTime.Value.Minute, 0);
            Company.Nom = textBoxName.Text;
            SafeCopy.String(ref Company.Groupe, comboBoxGroup.Text);
            Company.Website = textBoxWeb.Text;
            SafeCopy.String(ref Company.activite, comboBoxActivity.Text);
            SafeCopy.String(ref Company.ca, comboBoxCA.Text);
            SafeCopy.String(ref Company.effectif, comboBoxEffectif.Text);
            Company.adresse = textBoxAdresse.Text;
            Company.ville = textBoxVille.Text;
            string CP = textBoxCP.Text;
            // restore missing 0 on left
            if (CConfig.Postal != 0)
            {
                if (CP.Length > 0) CP = CP.PadLeft(CConfig.Postal, '0');
            }
            else
            {
                if (CP.Length > 0) CP = CP.PadLeft(5, '0');
            }
            Company.cp = CP;
            Company.pays = comboBoxCountry.Text;
            Company.documents = textBoxDocuments.Text;
            SafeCopy.String(ref Company.status, comboBoxStatus.Text);
            return Company;
        }

        /// <summary>
        /// Every user edit handler goes through here; changes made while m_Loading is set do not
        /// count.
        /// </summary>
        private void RememberChange()
        {
            if (m_Loading) return;
            m_Modif++;

        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            RememberChange();
        }

        private void comboBoxActivity_SelectedIndexChanged(object sender, EventArgs e)
        {
            RememberChange();
        }

        private void textBoxCA_TextChanged(object sender, EventArgs e)
        {
            RememberChange();
        }

        private void comboBoxCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            RememberChange();
        }

        /// <summary>
        /// Returns 1 if the database cannot be opened, 2 if no custom record exists for Id, and
        /// otherwise the result of UpdateCustom. The connection is closed on every path after a
        /// successful Open.
        /// </summary>
        private int SetAnniversaryDate(int Id)
        {
            int ret = m_GP.Open();
            if (ret != 0) return 1;
            CCustom Custom = m_GP.GetCustom(Id);
            if (Custom == null) { m_GP.Close(); return 2; }
            DateTime DateAnniv = DateTime.Now;
            DateAnniv = DateAnniv.AddYears(1);
            // The new anniversary is one year from today, stored as a short date string in
            // champ15.
            Custom.champ15 = DateAnniv.ToShortDateString();
            ret = m_GP.UpdateCustom(Custom);
            m_GP.Close();
            if(ret==0)
            {
                if (m_UpdateCustom != null) m_UpdateCustom();
                MessageBox.Show("Nouvelle date anniversaire : " + Custom.champ15);
            }
            return ret;
        } 

        private void comboBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Loading) return;
            // In this variant a status whose workflow action is 1 also moves the anniversary date,
            // which needs a saved record (non-zero ID). Without one the handler returns before
            // counting the change or repainting.
            if (CConfig.Customized == CConfig.Custom.MOIS)   // for first customer, check if SetDate Annif is needed
            {
                if (CWorkFlow.ActionFromManualStatusChange(comboBoxStatus.Text) == 1)
                {
                    int Id = Convert.ToInt32(textBoxID.Text);
                    if ( Id == 0)
                    {
                        MessageBox.Show("Merci d'enregistrer la fiche avant de changer son status");
                        return;
                    }
                    if (SetAnniversaryDate(Id) != 0) MessageBox.Show("Impossible de changer la date d'anniversaire");

                }
            }


            // A status change repaints all three coloured combos, not only the status one.
            RememberChange();
            ComboStatusColor();
            ComboCaColor();
            ComboEffectifColor();
        }

        private void textBoxEffectif_TextChanged(object sender, EventArgs e)
        {
            RememberChange();
        }

        public void textBoxCP_TextChanged(object sender, EventArgs e)
        {
            // In this variant, a postal code of exactly five characters is looked up as it is
            // typed and its zone is written into the sector combo. This also runs while
            // CompanyToForm loads data, since only RememberChange checks m_Loading, and it relies
            // on m_GP set by InitCombos.
            if (CConfig.Customized == CConfig.Custom.MOIS)
            {
                string strCP = textBoxCP.Text;
                if (strCP.Length == 5)
                {
                    int ret = m_GP.Open();
                    if (ret != 0)
                    {
                        MessageBox.Show(m_GP.ErrorMsg);
                        return;
                    }
                    int zone = m_GP.GetCodeZone(strCP, true);
                    comboBoxCountry.Text = zone.ToString();
                    m_GP.Close();
                    // Zone 0 means the code is unknown, so SaveCodeZone will store the pair on the
                    // next save.
                    if (zone == 0) m_NewZone = true;

                }
            }

            RememberChange();
        }

        private void textBoxWeb_TextChanged(object sender, EventArgs e)
        {
            RememberChange();
        }

        private void textBoxAdresse_TextChanged(object sender, EventArgs e)
        {
            RememberChange();
        }

        private void textBoxVille_TextChanged(object sender, EventArgs e)
        {
            RememberChange();
        }

        private void dateTimePickerLast_ValueChanged(object sender, EventArgs e)
        {
            RememberChange();
        }

        private void dateTimePickerNext_ValueChanged(object sender, EventArgs e)
        {
            RememberChange();
        }

        private void buttonWeb_Click(object sender, EventArgs e)
        {
            EditWebSite();
        }

        private void ButtonDocument()
        {
            string Path = textBoxDocuments.Text;
            // Special treatment: if Control pressed, reset Path to ""
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (SoltiLib.Tools.MyQuestion(this, "Voulez-vous supprimer ce chemin ?\r\nLe dossier ne sera pas détruit."))
                {
                    Path = "";
                    textBoxDocuments.Text = "";
                    // The edit is counted directly rather than through RememberChange, so it
                    // counts even if m_Loading were set.
                    m_Modif++;
                }
            }
            else
            {
                // With no stored path, the user either picks a folder or is offered to type the
                // path: the box is unlocked for typing and the method returns without opening
                // anything.
                if (Path.Length == 0)
                {
                    if (!SoltiLib.Tools.MyQuestion(this, "Voulez-vous choisir ou créer le répertoire des documents ? "))
                    {
                        if (!SoltiLib.Tools.MyQuestion(this, "Voulez-vous saisir le chemin directement en texte ? ")) return;
                        textBoxDocuments.Enabled = true;
                        textBoxDocuments.ReadOnly = false;
                        return;
                    }

                    // CConfig.DocumentsFolder set to "ROOT" starts browsing at My Computer, any
                    // other value at the desktop.
                    if (CConfig.DocumentsFolder == "ROOT") folderBrowserDialog1.RootFolder = Environment.SpecialFolder.MyComputer;
                    else folderBrowserDialog1.RootFolder = Environment.SpecialFolder.Desktop;
                    DialogResult result = folderBrowserDialog1.ShowDialog();
                    if (result != DialogResult.OK) return;
                    Path = folderBrowserDialog1.SelectedPath;
                    m_Modif++;
                }
                // A missing folder is created only after confirmation; choosing a new folder and
                // creating it counts as two edits.
                if (!Directory.Exists(Path))
                {
                    if (!SoltiLib.Tools.MyQuestion(this, "Le répertoire " + Path + " n'existe pas, voulez-vous le créer ?")) return;
                    Directory.CreateDirectory(Path);
                    m_Modif++;
                }
                try
                {

                    // The path goes into the text box only after the folder opens without an
                    // exception, so a path that fails to open is not kept.
                    SoltiProcess.Start(Path);
                    textBoxDocuments.Text = Path;
                }
                catch { Solti.Local.MsgBox("Impossible d'atteindre le répertoire ", "Cannot acces directory", Path); }
            }
        }

        private void buttonDocumentsDirectory_Click(object sender, EventArgs e)
        {
            ButtonDocument();
        }

        private void buttonAddress_Click(object sender, EventArgs e)
        {
            // The Control key state is read at click time and decides between the fixed map and
            // the address search.
            bool Ctrl = ((ModifierKeys & Keys.Control) == Keys.Control);
            EditWebAddress(Ctrl);

        }

        /// <summary>
        /// Sets the group and first five field captions from indexed entries of the localized text
        /// table.
        /// </summary>
        private void SetLocalTexts()
        {
            labelGroup.Text = Solti.Local.Text(45);
            labelCompany.Text = Solti.Local.Text(46);
            labelActivity.Text = Solti.Local.Text(47);
            labelCA.Text = Solti.Local.Text(48);
            labelEffectif.Text = Solti.Local.Text(49);
            labelStatut.Text = Solti.Local.Text(50);

        }

        private void CompanyControl_Load(object sender, EventArgs e)
        {
            // Group label and combo are shown only when grouping is configured; InitCombos fills
            // the group list under the same setting.
            if (!CConfig.Groupe)
            {
                labelGroup.Visible = false;
                comboBoxGroup.Visible = false;
            }
            for (int Col = 0; Col < 14; Col++) m_ColumnHeader[Col] = CConfig.GetColumnName("Societes", Col, null);
            int Idx = 1;
            // Each Idx++ sits outside its if, so slot 1 always maps to the company label, slot 2
            // to activity and so on through slot 7 for next date, whether or not an earlier slot
            // is null.
            if (m_ColumnHeader[Idx] != null) labelCompany.Text = m_ColumnHeader[Idx]; Idx++;
            if (m_ColumnHeader[Idx] != null) labelActivity.Text = m_ColumnHeader[Idx]; Idx++;
            if (m_ColumnHeader[Idx] != null) labelCA.Text = m_ColumnHeader[Idx]; Idx++;
            if (m_ColumnHeader[Idx] != null) labelEffectif.Text = m_ColumnHeader[Idx]; Idx++;
            if (m_ColumnHeader[Idx] != null) labelStatut.Text = m_ColumnHeader[Idx]; Idx++;
            if (m_ColumnHeader[Idx] != null) labelPrevious.Text = m_ColumnHeader[Idx]; Idx++;
            if (m_ColumnHeader[Idx] != null) labelNext.Text = m_ColumnHeader[Idx];


            // Outside French, the localized texts overwrite the group label and the first five
            // column captions set above.
            if (!Solti.Local.IsFrench()) SetLocalTexts();
        }
    }
}
