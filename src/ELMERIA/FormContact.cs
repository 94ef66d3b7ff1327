/*
 * Edits one company and its contacts in a Windows Forms window, using the main database (m_GP)
 * and, when configured, a separate products database (m_PROD). A caller sets m_Company through
 * SetDefaultCompany, SetID, SetName or Set before the form shows. Form_Load then starts
 * timerFillData, whose single tick runs InitForm to fill the company panel, the actions journal,
 * the contact grid and the footer grids. The selected footer tab, kept in m_CurrentTabName,
 * decides what the New and Copy/Modify buttons do. SaveAll writes the company, the custom data for
 * the configured variant and every contact row; m_Modif and the sub-controls' counters decide
 * whether closing asks to save.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;

using SoltiLib;
using SoltiDoc;
using SoltiSQL;

using YodaLib;
using Solti;
using YODA;


namespace ELMERIA
{
	public partial class FormContact : Form
	{

    /// <summary>
    /// Limit on the actions journal length: SaveCompany only warns when it is exceeded and still
    /// saves the text.
    /// </summary>
    private const int MAX_TEXT_ACTIONS = 32000;

    private const string DIR_DOC = "DOC";       // repertoire doc personnalisés
    private const string DIR_MODEL = "MODELE";  //   "  des modèles

    /// <summary>
    /// Connection to the main database. Each method opens and closes it around its own queries
    /// rather than holding it open for the form's lifetime.
    /// </summary>
    LibSQL_YODA m_GP = new LibSQL_YODA();
    /// <summary>
    /// Connection to the products database. Form_Load gives it a connection string only when
    /// CConfig.ProductsBase is set, and otherwise removes the Products tab.
    /// </summary>
    LibSQL m_PROD = new LibSQL();

    /// <summary>
    /// The company being edited. It must be set before the first timerFillData tick, because
    /// InitForm reads m_Company.id with no null check.
    /// </summary>
    public CCompany m_Company = null;
    public CContact m_Contact = null;
    public Boolean m_French = true;
    public Boolean m_Collectivity = false;

    /// <summary>
    /// Gate for the Exchanges features checked by CheckOptionEchange and RefreshDocuments; the
    /// constructor sets it to true.
    /// </summary>
    Boolean m_Echanges = false;

    /// <summary>
    /// Change counter, bumped by text edits, grid double-clicks and deletions, and reset to 0 by
    /// InitForm and SaveAll; buttonQuit_Click asks to save when it is non-zero.
    /// </summary>
    int m_Modif = 0;
    /// <summary>
    /// Tooltip holder for the New and Copy/Modify buttons. SetToolTipTabs disposes it and builds a
    /// new one on each tab change.
    /// </summary>
    ToolTip toolTipTabs = null;

    /// <summary>
    /// Makes InitCustomized run its body only once per form instance.
    /// </summary>
    Boolean m_InitCustomizedDone = false;    

    /// <summary>
    /// Contact column captions read from configuration in Form_Load. Only the first 14 of the 20
    /// slots are filled.
    /// </summary>
    string[] m_ColumnHeader = new string[20];

    /// <summary>
    /// Base names for the XML export files; XmlExportCompany appends the company id and, for
    /// contacts, a running index.
    /// </summary>
    string m_PathSerializeCompany = "serializeCompany";
    string m_PathSerializeContact = "serializeContact";

    /// <summary>
    /// Name of the selected footer tab page. It is compared with the designer names in several
    /// switches, so renaming a tab page breaks those switches.
    /// </summary>
    string m_CurrentTabName = "tabPageActions";

    /// <summary>
    /// Step of the cash import state machine driven by timerCash_Tick: -1 idle, 1 waiting for the
    /// file, 2 and 3 idle ticks, 4 import, 0 stop.
    /// </summary>
    int m_Step_Cash = -1;
    /// <summary>
    /// Remaining timerCash ticks before the wait is abandoned. NewCash sets it to 200, which is
    /// about 100 seconds at 500 ms per tick.
    /// </summary>
    int m_TimeOut = 0;
    /// <summary>
    /// Default paths, replaced in Form_Load by the DIVERS/FRIEND_DATA and DIVERS/FRIEND_APP
    /// configuration values.
    /// </summary>
    string FILE_CASH = @".\Cash_Yoda.csv";
    string FILE_EXE = @".\CASH.exe";
    /// <summary>
    /// Photo folder relative to the working directory. Photos are stored under it as the
    /// zero-padded contact id.
    /// </summary>
    string PHOTO_DIR = @".\PHOTO\";

    /// <summary>
    /// Set by the first timerOpen tick. Later ticks then only remind the user to close the record
    /// instead of offering to save again.
    /// </summary>
    Boolean m_Working = false;
    /// <summary>
    /// Last search string; it is reused as the default the next time Ctrl+F is pressed in the
    /// actions box.
    /// </summary>
    string m_SearchedString = "";

    public FormContact()
		{
			InitializeComponent();

      // Built-in database connection string, used only when the DIVERS/Connection configuration
      // key is absent.
      String Conn = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=YODA.mdb";
      Conn = CConfig.GetValue("DIVERS", "Connection", Conn);
      m_GP.SetConnexionString(Conn);

      m_Echanges = true;

      // Each grid shows whatever DataTable its Refresh method later assigns to the matching
      // binding source.
      dataGridViewContacts.DataSource = bindingSourceContacts;
      dataGridViewExchanges.DataSource = bindingSourceExchanges;
      dataGridViewSales.DataSource = bindingSourceSales;
      dataGridViewCash.DataSource = bindingSourceCash;
      dataGridViewProducts.DataSource = bindingSourceProducts;

      // Keeps only the custom top tab that matches the configured variant; the other five are
      // removed from the tab control.
      if (CConfig.Customized != CConfig.Custom.SELTARIX) tabControlTop.TabPages.Remove(tabPageCustom1);
      if (CConfig.Customized != CConfig.Custom.BELVERA) tabControlTop.TabPages.Remove(tabPageCustom2);
      if (CConfig.Customized != CConfig.Custom.PRIRORIO) tabControlTop.TabPages.Remove(tabPageCustom3);
      if (CConfig.Customized != CConfig.Custom.SELTAREN) tabControlTop.TabPages.Remove(tabPageCustom4);
      if (CConfig.Customized != CConfig.Custom.SYDEREN) tabControlTop.TabPages.Remove(tabPageCustom5);
      if (CConfig.Customized != CConfig.Custom.HOP) tabControlTop.TabPages.Remove(tabPageCustom6);

      // Cash and Sales footer tabs exist only when their options are enabled. This shifts the
      // indices of later tabs, which is why most code looks tabs up by name.
      if (!CConfig.Cash) tabControlFooter.TabPages.Remove(tabPageCash);
      if (CConfig.Ventes == 0) tabControlFooter.TabPages.Remove(tabPageSales);
      
      InitColors();

      CConfig.ChangeAppearance(this);

      // companyControl1 calls UpdateCustomData back, for example so the custom control can refresh
      // its anniversary date when company data changes.
      companyControl1.InitCombos(m_GP);
      companyControl1.SetCallBack(new UC_Control.MyDelegate(UpdateCustomData));

    }

    // ------------------
    public void UpdateCustomData()
    {
      // Called back by companyControl1. It always targets customDataControl1, whatever variant is
      // configured.
      customDataControl1.UpdateAniversaryDate();
    }

    // ------------------
    void InitCustomized()
    {
      // Called from LoadCustom. For a company that is not yet saved (id below 1) every custom tab
      // is removed; SaveAll adds the right one back after the first save.
      if (CConfig.Customized == CConfig.Custom.NONE) return;

      // The guard flag is set before any work, so a failing SetData is not retried on a second
      // call.
      if (m_InitCustomizedDone) return;
      m_InitCustomizedDone = true;

      int ret=0;
      if (m_Company.id < 1)
        {
          tabControlTop.TabPages.Remove(tabPageCustom1);
          tabControlTop.TabPages.Remove(tabPageCustom2);
          tabControlTop.TabPages.Remove(tabPageCustom3);
          tabControlTop.TabPages.Remove(tabPageCustom4);
          tabControlTop.TabPages.Remove(tabPageCustom5);
          tabControlTop.TabPages.Remove(tabPageCustom6);

        }
      else
        {

        // customDataControl6 is not in this list, so it keeps its designer visibility; the switch
        // below makes the configured control visible.
        customDataControl1.Visible = false;
        customDataControl2.Visible = false;
        customDataControl3.Visible = false;
        customDataControl4.Visible = false;
        customDataControl5.Visible = false;

        // SetData loads the custom record for m_Company through m_GP. A non-zero result is
        // reported once after the switch.
        switch(CConfig.Customized)
        {
          case CConfig.Custom.SELTARIX:
          ret = customDataControl1.SetData(m_GP, m_Company);
          customDataControl1.Visible = true;
            break;

          case CConfig.Custom.BELVERA:
            ret = customDataControl2.SetData(m_GP, m_Company);
            customDataControl2.Visible = true;
            break;

          case CConfig.Custom.PRIRORIO:
            ret = customDataControl3.SetData(m_GP, m_Company);
            customDataControl3.Visible = true;
            break;

          case CConfig.Custom.SELTAREN:
            ret = customDataControl4.SetData (m_GP, m_Company);
            customDataControl4.Visible = true;
              break;

          case CConfig.Custom.SYDEREN:
            ret = customDataControl5.SetData(m_GP, m_Company);
            customDataControl5.Visible = true;
            break;

          case CConfig.Custom.HOP:
            ret = customDataControl6.SetData(m_GP, m_Company);
            customDataControl6.Visible = true;
            break;

        }

        if (ret != 0)
        {
          MessageBox.Show("Impossible d'accéder aux données Custom");
        }
      }
    }

    // -----------------
    void LoadCustom()
    {
      // Custom data is prepared before the form fields are filled, so DataToForm below works on
      // data that SetData has already loaded.
      if (CConfig.Customized != CConfig.Custom.NONE) InitCustomized();


      companyControl1.SetCustomized();

      switch (CConfig.Customized)
      {
        case CConfig.Custom.SELTARIX:
          customDataControl1.DataToForm();
          break;

          case CConfig.Custom.BELVERA:
          customDataControl2.DataToForm();
          break;

          case CConfig.Custom.PRIRORIO:
          customDataControl3.DataToForm();
          break;

          case CConfig.Custom.SELTAREN:
          customDataControl4.DataToForm();
          break;

          case CConfig.Custom.SYDEREN:
          customDataControl5.DataToForm();
          break;

          case CConfig.Custom.HOP:
          customDataControl6.DataToForm();
          break;

      }
    }

    // -----------------
    void CreateTableZoneIfNotExist()
	  {
      // An Open result of 2 is accepted here like 0, and the table check still runs.
      int Ret = m_GP.Open(null);
      if(Ret == 0 || Ret ==2)
        {
          // A zone of 0 means the code has no entry, in which case the code-zone table is created
          // and seeded with a single entry.
          int Zone = m_GP.GetCodeZone("73000", false);

          if(Zone==0)
          {
            Ret = m_GP.CreateTableCodeZone();

            m_GP.InsertCodeZone(1, 73000);
          }

          m_GP.Close();
        }
      
      // Shows the last library error when the open failed or the table creation returned non-zero.
      if (Ret != 0) MessageBox.Show(m_GP.ErrorMsg);
	  }

    // ------------------
    public void SetDefaultCompany(CCompany Company)
    {
      // Sets the company without touching the database; the form loads it in InitForm.
      m_Company = Company;
    }

    // -------------------
    public void SetID(int ID)
    {
      int Ret = m_GP.Open(null);

      // The failure is shown but the lookup still runs.
      if (Ret != 0) MessageBox.Show("Erreur SetID");

      // When the open failed, this lookup still runs on the closed connection, as noted above.
      m_Company = m_GP.GetCompany(ID);
      if (m_Company == null)
      {
        MessageBox.Show("Societe " + ID.ToString() + " introuvable");

      }
      m_GP.Close();
    }

    // ------------------
    public void SetName(string Name)
    {
      // Open's result is not checked. m_Company becomes whatever GetCompanyByName returns, which
      // may be null when no company has that name.
      int Ret = m_GP.Open(null);

      m_Company = m_GP.GetCompanyByName(Name);
      m_GP.Close();
    }

    // -------------------
    public void Set(CCompany Comp)
    {
      // A null company only shows a message and leaves the previous m_Company in place.
      if (Comp == null) MessageBox.Show("Pas de données à afficher");
      else m_Company = Comp;
    }

    // ----------------
    void SetLocalTexts()
    {
      // French captions come from the designer; only other languages are relabelled here.
      if (Local.IsFrench()) return;

      tabControlFooter.TabPages[0].Text = Local.Text(39);
      tabControlFooter.TabPages[1].Text = Local.Text(40);
      tabPageSales.Text = Local.Text(41);

      // Top tab captions are set to fixed English words rather than localized text.
      tabControlTop.TabPages[0].Text = "Company";
        if (tabControlTop.TabPages.Count >1) tabControlTop.TabPages[1].Text = "Details";

    }

    // --------------
    private void timerFillData_Tick(object sender, EventArgs e)
		{
      // One-shot timer: it stops first so InitForm runs only once. The 100 ms delay set in
      // Form_Load lets the form appear before the database work starts.
      timerFillData.Stop();
      InitForm();
    }

    // ---------------
    void InitForm()
		{
      // Order matters: LoadCompany fills the company panel and the journal, LoadContacts then
      // queries by m_Company.id, and LoadCustom fills the variant tab last.
      LoadCompany();
			LoadContacts();
			LoadCustom();


      // An empty configured launch target hides the special button; otherwise the button takes its
      // configured caption.
      if (CConfig.SpecialBtn2.Length==0) buttonSpecial2.Visible = false; else buttonSpecial2.Text = CConfig.SpecialBtn2Txt;
      if (CConfig.SpecialBtn3.Length==0) buttonSpecial3.Visible = false; else buttonSpecial3.Text = CConfig.SpecialBtn3Txt;
      if (CConfig.SpecialBtn4.Length == 0) buttonSpecial4.Visible = false; else buttonSpecial4.Text = CConfig.SpecialBtn4Txt;


      // The SELTARIX variant needs the code-zone table, so it is created on first open if missing.
      if (CConfig.Customized == CConfig.Custom.SELTARIX) CreateTableZoneIfNotExist();

			// The id column is made read-only so users cannot change the key that SaveContacts
			// uses to pick between update and insert.
			if (dataGridViewContacts.Columns.Count>0) dataGridViewContacts.Columns[0].ReadOnly = true; 
			
			SetToolTipGeneral();
			SetToolTipTabs();
			SetLocalTexts();

			// Loading the journal text fires TextChanged and increments m_Modif, so the counter is
			// cleared here, after loading.
			m_Modif = 0;
			if (!Local.IsFrench())
			{
				buttonCopyModif.Text = Local.Text(30);
				buttonSupprimer.Text = Local.Text(31);
				buttonPhoto.Text = Local.Text(32);
				buttonPrint.Text = Local.Text(33);
				buttonTelephone.Text = Local.Text(34);
				buttonMail.Text = Local.Text(35);
				buttonNew.Text = Local.Text(36);
				buttonEnregistrer.Text = Local.Text(37);
				buttonFermer.Text = Local.Text(38);
			}

			ContactPrint.Init();

      // Restores the last top tab saved by tabControlTop_SelectedIndexChanged, then the footer tab
      // through SetDefaultTab.
      tabControlTop.SelectedIndex = Persistant2.GetInt("TabcontrolTop.txt");
      SetDefaultTab();
    }

    // ------------------
    void MakeSize()
    {
      // Example with the designer sizes: width 987 + 100 = 1087 and height 185 + 458 + 100 = 743.
      // The form's MaximumSize of 1022 x 800 then caps the width at 1022.
      this.Size = new Size(tabPageCompany.Size.Width + 100, tabPageCompany.Height + panelEdit.Height + 100);
    }

    // ------------------
    void Form_Load(object sender, EventArgs e)
    {
      // Reads 14 contact column names; the configuration call gets null as its default.
      for (int I = 0; I < 14; I++) m_ColumnHeader[I] = CConfig.GetColumnName("Contacts", I, null);

      if (CConfig.ProductsBase == null) tabControlFooter.TabPages.Remove(tabPageProducts);
      else
      {
        // The connection is opened and closed at once only to test it; m_PROD.Error() reports a
        // failure.
        string Conn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + CConfig.ProductsBase;
        m_PROD.SetConnexionString(Conn);
        int Ret = m_PROD.Open(null);
        m_PROD.Close();
        if (Ret != 0) m_PROD.Error();
      }

      FILE_CASH = CConfig.GetValue("DIVERS", "FRIEND_DATA", "Cash_Yoda.csv");
      FILE_EXE = CConfig.GetValue("DIVERS", "FRIEND_APP", "Cash.exe");

      // When a GSM program is configured, the first special button launches it (see
      // buttonSpecial1_Click).
      if (CConfig.GSM != "") buttonSpecial1.Text = "GSM";

      // Configured captions override the designer ones. The Count guards cover footer tabs removed
      // in the constructor.
      tabControlTop.TabPages[0].Text = CConfig.GetValue("CONTACTS", "COL_SOCIETES", tabControlTop.TabPages[0].Text);
      tabControlFooter.TabPages[0].Text = CConfig.GetValue("CONTACTS", "COL_ACTIONS", tabControlFooter.TabPages[0].Text);
      if (tabControlFooter.TabPages.Count > 1) tabControlFooter.TabPages[1].Text = CConfig.GetValue("CONTACTS", "COL_ECHANGES", tabControlFooter.TabPages[1].Text);
      if (tabControlFooter.TabPages.Count > 2) tabControlFooter.TabPages[2].Text = CConfig.GetValue("CONTACTS", "COL_VENTES", tabControlFooter.TabPages[2].Text);

      MakeSize();

      // Starts the deferred load; see timerFillData_Tick.
      timerFillData.Interval = 100;
      timerFillData.Start();

      CenterToScreen();
    }

    // ------------------
    void SetDefaultTab()
    {
        // Clamps the stored footer index: above 3 becomes 0 and below 0 becomes 1. For example, a
        // stored 5 selects tab 0 and -1 selects tab 1.
        int Tab = Persistant2.GetInt("contactTab.txt");
        if (Tab > 3) Tab = 0;
        if (Tab < 0) Tab = 1;
        tabControlFooter.SelectTab(Tab);
    }

		// -------------------
		void SetToolTipGeneral()
		{
			// The company panel sets its own tooltips; this method sets those for the side
			// buttons.
			this.companyControl1.SetToolTipCompany();
			ToolTip toolTip1 = SoltiDesign.MyToolTip();
			
      if (Local.IsFrench())
      {
        // 1) Gauche
        toolTip1.SetToolTip(buttonPrint, "Imprime la fiche contact sur l'imprimante par défaut");
        toolTip1.SetToolTip(buttonPhoto, "Affiche la photo du contact");
        toolTip1.SetToolTip(buttonSupprimer, "Supprime le contact selectionné ou la société");
        toolTip1.SetToolTip(buttonMail, "Envoie un mail (utilisez aussi Ctrl-clic)");
        toolTip1.SetToolTip(buttonTelephone, "Apelle le No de téléphone 1 (utilisez aussi Ctrl-clic)");
        toolTip1.SetToolTip(buttonEnregistrer, "Enregistre les modification");
        toolTip1.SetToolTip(buttonFermer, "Retourne à l'écran d'accueil");

        toolTip1.SetToolTip(buttonNext, "Aller à la fiche suivante");
        toolTip1.SetToolTip(buttonPrevious, "Aller à la fiche précédente");

      }
      else
      {

        // 1) Gauche
        toolTip1.SetToolTip(buttonSupprimer, "Delete selected contact");
        toolTip1.SetToolTip(buttonPhoto, "Show contact photo");
        toolTip1.SetToolTip(buttonPrint, "Send this form to the default printer");
        toolTip1.SetToolTip(buttonMail, "Send a mail to selected contact (Ctrl-clic)");
        toolTip1.SetToolTip(buttonTelephone, "Make a phone call (Ctrl-clic)");
        toolTip1.SetToolTip(buttonEnregistrer, "Save changes");
        toolTip1.SetToolTip(buttonFermer, "Back to home window");

        toolTip1.SetToolTip(buttonNext, "Go to next company");
        toolTip1.SetToolTip(buttonPrevious, "Go to previous company");
      }
    }

    // ------------------------------
    void MyToolTips(string stnew, string stmodif)
    { 
      // Both captions go to the current toolTipTabs instance, which SetToolTipTabs has just
      // recreated.
      toolTipTabs.SetToolTip(buttonNew, stnew);
      toolTipTabs.SetToolTip(buttonCopyModif, stmodif);
    }

    // ---------------------
    void SetToolTipTabsFrench()
			{
				//1) A coté d'Enregistrer
				switch (m_CurrentTabName)
				{
					// Each case matches a footer tab page name; an unknown name shows an error
					// number instead of tooltips.
					case "tabPageActions":               
						MyToolTips("Prendre des notes pour une nouvelle action", "Copie tout le texte dans le presse papier");
            break;

					case "tabPageExchanges":
						MyToolTips("Créer un nouveau document", "Modifie le document sélectionné");
            break;

					case "tabPageSales":
            MyToolTips("Créer une nouvelle vente", "Modifie la vente sélectionnée");
						break;


          
          case "tabPageProducts":
            MyToolTips("Créer un nouveau copieur", "Modifie le copieur");
            break;

			case "tabPageCash":
           MyToolTips("Créer une nouvelle vente avec Cash", "Modifie la vente Cash sélectionnée");
	            break;

				default:
            MessageBox.Show("Erreur 2333");
					break;
			}
		}

    // --------------------------
		void SetToolTipTabsEnglish()
			{
			//1) A coté d'Enregistrer
				switch (m_CurrentTabName)
				{
					case "tabPageActions":
            MyToolTips("Take notes for new action", "Copy all text into clipboard");
            break;

          case "tabPageExchanges":
            MyToolTips("Create a new document", "Modify selected document");
						break;

					case "tabPageSales":
						MyToolTips("Create a new sale", "Modify selected sale");
		            break;


          
          case "tabPageProducts":
						MyToolTips("Create a new product", "Modify new product");
						break;

          case "tabPageCash":
						MyToolTips("Create a new sale with Cash", "Modify selected Cash sale");
						break;

				default:
            MessageBox.Show("Erreur 2334");
					break;
			}
		}

    // -------------------
    void SetToolTipTabs()
    {

        // The previous tooltip object is disposed first so that tab changes do not pile up tooltip
        // components on the buttons.
        if (toolTipTabs != null) toolTipTabs.Dispose();

        toolTipTabs = SoltiDesign.MyToolTip();

        if (Local.IsFrench()) SetToolTipTabsFrench();
        else SetToolTipTabsEnglish();
    }


    // -----------------------
    bool CheckOptionEchange()
    {
      // m_Echanges is set in the constructor, so the message shows only if that line changes.
      if (m_Echanges) return true;

      MessageBox.Show("Vous n'avez pas l'option Echanges pour gérer devis, factures et courriers");
      return false;
    }

      // -------------------
      void UpdateTab()
		{
           // Reads the name of the page at the selected index, which stays correct when some tabs
           // were removed.
           m_CurrentTabName = tabControlFooter.TabPages[tabControlFooter.SelectedIndex].Name;
           
            if(Local.IsFrench())
            {
               // Sets the default caption first; only the Actions case changes it back to Copy.
               buttonCopyModif.Text = "Modifier";

               switch (m_CurrentTabName)
               {
                   case "tabPageActions":
                       buttonNew.Text = "Nouvelle\r\naction";
                       buttonCopyModif.Text = "Copier";
                       break;

                   case "tabPageExchanges":
                       buttonNew.Text = "Nouveau\r\ndocument";
                       break;

                   case "tabPageSales":
                       buttonNew.Text = "Nouvelle\r\nvente";
                       break;


                   case "tabPageCash":
                       buttonNew.Text = "Nouvelle\r\nvente Cash";
                       break;

                   case "tabPageProducts":
                       buttonNew.Text = "Nouveau\r\nproduit";
                       break;
               }

            }

            else
            {
                buttonCopyModif.Text = "Modify";

                switch (m_CurrentTabName)
                {
                    case "tabPageActions":
                        buttonNew.Text = "New action";
                        buttonCopyModif.Text = "Copy";
                        break;

                    case "tabPageExchanges":
                        buttonNew.Text = "New document";
                        break;

                    case "tabPageSales":
                        buttonNew.Text = "New sale";
                        break;

  case "tabPageCash":
                        buttonNew.Text = "New CASH sale";
                        break;


                    case "tabPageProducts":
                        buttonNew.Text = "New product";
                        break;
                }


            }

			// Saves the footer index for SetDefaultTab to restore next time.
			Persistant2.Set("contactTab.txt", tabControlFooter.SelectedIndex.ToString());

			SetToolTipTabs();

		}

		// -----------------
		void InitColors()
		{
      // Color from APPARENCE/CONTACTS, with the given value as the fallback; it is applied to all
      // five grids.
      Color GridColor = CConfig.GetColorValue("APPARENCE", "CONTACTS", 0xEEFFEE);

      SoltiLib.DGV.ChangeColor(dataGridViewContacts, GridColor);
      SoltiLib.DGV.ChangeColor(dataGridViewExchanges, GridColor);
      SoltiLib.DGV.ChangeColor(dataGridViewSales, GridColor);
      SoltiLib.DGV.ChangeColor(dataGridViewCash, GridColor);
      SoltiLib.DGV.ChangeColor(dataGridViewProducts, GridColor);
    }

    // -----------------
    public void SaveColWidth()
    {
      // The contact grid widths are always saved; for the footer, only the grid on the visible tab
      // is saved.
      SoltiGrid.SaveColWidth3(dataGridViewContacts, "contact");

      switch (m_CurrentTabName)
      {
        case "tabPageExchanges":
          SoltiGrid.SaveColWidth3(dataGridViewExchanges, "exchanges");
          break;

        case "tabPageSales":
          SoltiGrid.SaveColWidth3(dataGridViewSales, "ventes");
          break;

        case "tabPageCash":
          SoltiGrid.SaveColWidth3(dataGridViewCash, "cash");
          break;

        case "tabPageProducts":
          SoltiGrid.SaveColWidth3(dataGridViewProducts, "produits");
          break;
      }
    }

    // -----------------
    void tabControlFooter_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      UpdateTab();
    }

    // --------------
    void buttonQuit_Click(object sender, EventArgs e)
    {

      // Changes are counted in three places: the form's own counter, the company panel and two of
      // the custom controls. Any non-zero sum asks whether to save.
      if ((m_Modif + companyControl1.m_Modif + customDataControl4.m_Modif + customDataControl5.m_Modif) != 0)
      {
        // Closing stops only if the user chose to save and SaveAll returned non-zero, which
        // happens only when the company save fails.
        if (Tools.MyQuestion(this, "Voulez-vous enregistrer les modifications ? ", false))
          if (SaveAll(false) != 0) return;
      }

      
      m_GP.Open(null);
      // Clears the opened flag of this company row before closing; the id comes from m_Company
      // with no null check.
      m_GP.NonQuery("UPDATE t_societes SET opened = '0' where id = " + m_Company.id);
      m_GP.Close();
      
      this.Close();

    }

    // --------------
    int SaveAll(Boolean Verbose)
    {
      // Captured before SaveCompany, because a successful create gives m_Company a real id.
      Boolean IsNew = (m_Company.id < 1);

      // 1) Company  ...............
      int Ret = SaveCompany();
      if (Ret != 0)
      {
        MessageBox.Show("Sauvegarde impossible");
        return 1;
      }

      // 2) Custom is new ? ...............
      if (IsNew)
      {

        // After the first save of a new company, the custom tab that InitCustomized removed is
        // added back and loaded for the new id.
        switch (CConfig.Customized)
        {
          case CConfig.Custom.SELTARIX:
            tabControlTop.TabPages.Add(tabPageCustom1);
            customDataControl1.SetData(m_GP, m_Company);
            customDataControl1.DataToForm();
            break;

          case CConfig.Custom.BELVERA:
            tabControlTop.TabPages.Add(tabPageCustom2);
            customDataControl2.SetData(m_GP, m_Company);
            customDataControl2.DataToForm();
            break;

          case CConfig.Custom.PRIRORIO:
            tabControlTop.TabPages.Add(tabPageCustom3);
            customDataControl3.SetData(m_GP, m_Company);
            customDataControl3.DataToForm();
            break;


          case CConfig.Custom.SELTAREN:
            tabControlTop.TabPages.Add(tabPageCustom4);
            customDataControl4.SetData(m_GP, m_Company);
            customDataControl4.DataToForm();
            break;


          case CConfig.Custom.SYDEREN:
            tabControlTop.TabPages.Add(tabPageCustom5);
            customDataControl5.SetData(m_GP, m_Company);
            customDataControl5.DataToForm();
            break;


          case CConfig.Custom.HOP:
            tabControlTop.TabPages.Add(tabPageCustom6);
            customDataControl6.SetData(m_GP, m_Company);
            customDataControl6.DataToForm();
            break;

        }
      }
      //---------------------------
      // 2 Load ID into Form
      if (m_Company.id != 0) companyControl1.textBoxID.Text = m_Company.id.ToString();

      //-----------------------------
      // 3) contacts
      SaveContacts(false);

      // 4) Next RV
      companyControl1.SaveNextDate();

      // 5) Code postaux
      companyControl1.SaveCodeZone();

      // 6) Custom sauvegarde ............
      switch (CConfig.Customized)
      {

        // Ret is reused here. A non-zero custom save result is shown but does not change the 0
        // that SaveAll returns.
        case CConfig.Custom.NONE: Ret = 0; break;
        case CConfig.Custom.SELTARIX: Ret = customDataControl1.SaveData(m_Company); break;

        case CConfig.Custom.BELVERA: Ret = customDataControl2.SaveData(m_Company); break;

        case CConfig.Custom.PRIRORIO: Ret = customDataControl3.SaveData(m_Company); break;

        case CConfig.Custom.SELTAREN: Ret = customDataControl4.SaveData(m_Company); break;

        case CConfig.Custom.SYDEREN: Ret = customDataControl5.SaveData(m_Company); break;


        case CConfig.Custom.HOP: Ret = customDataControl6.SaveData(m_Company); break;


        default:
          MessageBox.Show("Custom inccorect");
          Ret = -1;
          break;
      }
      if (Ret != 0)
      {
        MessageBox.Show("Erreur " + Ret.ToString());
        m_GP.Error();
      }

      // Only the form and company-panel counters are reset. The counters of customDataControl4 and
      // customDataControl5 are left as they are.
      m_Modif = 0;
      companyControl1.m_Modif = 0;

      return 0;
    }

    // --------------
    void buttonSave_Click(object sender, EventArgs e)
    {
      // The Verbose flag is not passed on: SaveAll always calls SaveContacts(false), so no save
      // summary appears.
      SaveAll(true);

    }

    // --------------
    void buttondeleteContact_Click(object sender, EventArgs e)
    {

      // 1) sécurité et control
      object BoxedId = m_Company.id;
      // m_Company.id is an int, so the boxed value passes the type check and only the -1 test
      // below can stop deletion.
      if ((!(BoxedId is uint)) && (!(BoxedId is int))) BoxedId = 0;

      if (((int)BoxedId) == -1)
      {
        MessageBox.Show("Enregistrez la fiche avant de supprimer un contacts");
        return;
      }
      // Counted as a change even when deletion is then cancelled or no row is selected.
      m_Modif++;

      // 2) ID
      int ID = GetSelectedID();
      if (ID == 0)
      {
        MessageBox.Show("Aucun contact n'est selectionné");
        return;
      }

      // 3 demande de confirmation
      DataGridViewRow Row = DGV.DGV_GetSelectedRow(dataGridViewContacts);
      // The name shown in the confirmation comes from column 1 of the selected row; an empty name
      // cell returns silently.
      if (Row == null) return;
      if (Row.Cells[1].Value == null) return;

      string Nom = (string)Row.Cells[1].Value;
      string Question = Local.Msg("Voulez-vous supprimer ", "Dou you want to delete ");
      if (!Tools.MyQuestion(this, Question + Nom + " ?", false)) return;




      // 4) supprime

      int Ret = m_GP.Open();
      // Close sits outside the if, so it runs whether or not Open succeeded.
      if (Ret == 0) Ret = m_GP.Delete("t_contacts", (uint)ID); m_GP.Close();
      if (Ret != 0) Local.MsgBox("Erreur", "Error");
      // Reloads the grid, the row count label and the footer grids after the deletion.
      LoadContacts();

    }



    // ------------
    void ButtonCopyModif(Boolean Archive, Boolean Modif)
    {
      object Selection = null;

      string Header;

      int Index = tabControlFooter.SelectedIndex;
        // Stores the footer index under its own key, separate from contactTab.txt.
        Persistant2.Set("TabContactPosition.txt", Index.ToString());
      string Name = tabControlFooter.TabPages[Index].Name;


      switch (Name)
      {
        case "tabPageActions":

          // On the Actions tab, the Copy button puts a company address header followed by the
          // contact grid on the clipboard.
          Header = companyControl1.textBoxName.Text + "\r\n";
          Header += companyControl1.textBoxAdresse.Text + "\r\n";
          Header += companyControl1.textBoxCP.Text + " "+ companyControl1.textBoxVille.Text + "\r\n";
          SoltiLib.DGV.DGV_CopyToClip(Header, dataGridViewContacts);
          break;

        case "tabPageExchanges":
          // Column 1 of the exchanges grid holds the document file name relative to the DOC
          // folder.
          Selection = SoltiLib.DGV.DGV_GetSelectedObject(dataGridViewExchanges, 1);
          if (Selection == null) MessageBox.Show("Sélectionnez une ligne");
          else
            ModifDoc((string)Selection, Archive, Modif);
          break;

        case "tabPageSales":
          Selection = SoltiLib.DGV.DGV_GetSelectedObject(dataGridViewSales, 0);
          if (Selection == null) MessageBox.Show("Sélectionnez une ligne");
          else
          {
            // Column 0 of the sales grid is cast to int as the sale id; any other cell type throws
            // here.
            ModifSale((int)Selection);
          }
          break;

        case "tabPageProducts":
          Selection = SoltiLib.DGV.DGV_GetSelectedObject(dataGridViewProducts, 1);
          if (Selection == null) MessageBox.Show("Sélectionnez une ligne");
          else
          {
            ModifProduct(Selection);
          }
          break;

        case "tabPageCash":
          Selection = SoltiLib.DGV.DGV_GetSelectedObject(dataGridViewCash, 0);
          // On the Cash tab only the selection is checked; no edit action follows.
          if (Selection == null) MessageBox.Show("Sélectionnez une ligne"); break;

      }

    }

       // --------------------------
    void XmlExportCompany()
    {
      // Writes the company and each of its contacts to separate text files. For company 42 these
      // are serializeCompany_42.txt, then serializeContact_42_0.txt, serializeContact_42_1.txt and
      // so on.
      string XmlString = m_Company.Serialize();
      string Suffix = "_" + m_Company.id.ToString();

      string Path = m_PathSerializeCompany + Suffix + ".txt";
      SoltiLib.Persistant.Set(Path, XmlString);

      m_GP.Open();
      List<CContact> Contacts = m_GP.GetAllContacts(m_Company.id);
      m_GP.Close();

      string XmlStringC = "";
      int I = 0;
      foreach (CContact C in Contacts)
      {
        XmlStringC = C.Serialize();
        SoltiLib.Persistant.Set(m_PathSerializeContact + Suffix + "_" + I.ToString() + ".txt", XmlStringC);
        I++;
      }

      MessageBox.Show("Export XML: " + Path);
    }

    // -----------------------
    void XmlImportContact()
    {
      OpenFileDialog OD = new OpenFileDialog();

      OD.Multiselect = true;
      // A cancelled dialog leaves FileNames empty, so the loop is skipped and only the grid is
      // reloaded.
      OD.ShowDialog();
      string[] FileNames = OD.FileNames;

      foreach (string FileName in FileNames)
      {
        string Xml = SoltiLib.Persistant.GetAll(FileName);
        CContact Contact = new CContact();
        // Deserialize returns a new instance, which replaces the empty one created just above.
        Contact = Contact.Deserialize(Xml);

        // Each imported contact is attached to the current company, and its id is set to the
        // table's maximum id plus one at the moment of insertion.
        Contact.id_societe = m_Company.id;
        int MaxID = m_GP.GetMaxID("t_contacts");
        Contact.id = MaxID + 1;
        m_GP.Open();
        int Ret = m_GP.InsertContact(Contact);
        m_GP.Close();

        if (Ret != 0) m_GP.Error();
      }

      LoadContacts();
    }


    // -------------------
    private void buttonCopy_Click(object sender, EventArgs e)
    {
      // Menu de secours
      if ((ModifierKeys & Keys.Control) == Keys.Control)
      {
        // Ctrl-click opens a menu of three choices. Index 2 runs the copy with Archive set, which
        // on the Exchanges tab opens .xls files in the viewer.
        string[] Choices = { "EXPORT SOCIETE XML", "IMPORT CONTACT", "COPIER" };
        SoltiSelectForm Select = new SoltiSelectForm();
        Select.Set(Choices);
        Select.SetColors(this);
        Select.ShowDialog();
        int Result = Select.GetResult();
        switch (Result)
        {
          case 0: XmlExportCompany(); break;
          case 1: XmlImportContact(); break;
          case 2: ButtonCopyModif(true, false); break;
        }

      }

      else
      {
        ButtonCopyModif(false, false);
      }
    }

    /// <summary>
    /// Returns true and shows the text and the limit when Txt is longer than Max characters.
    /// </summary>
    Boolean TooLong(string Txt, int Max)
    {
      if (Txt.Length > Max)
      {
        MessageBox.Show("Le texte est trop long\n" + Txt + "\r\nLa limite est de " + Max.ToString()
          + " caractères");
        return true;
      }
      return false;
    }

    // -------------
    int SaveCompany()
    {
       // Rebuilds m_Company from the panel fields, so any unsaved edit in the panel is what gets
       // stored.
       m_Company = companyControl1.FormToCompany() ;

      if (CConfig.UpperCase) m_Company.Nom = m_Company.Nom.ToUpper();
      // The over-length journal is only warned about; saving continues.
      if (textBoxActions.Text.Length > MAX_TEXT_ACTIONS)
      {
        MessageBox.Show("Attention: le journal des actions dépasse " + MAX_TEXT_ACTIONS.ToString() + " caractères!");
        MessageBox.Show("Faites du ménage!");
      }

        if(CConfig.Customized == CConfig.Custom.SELTARIX)
            {
        // For SELTARIX the dernierRV field is taken from the custom tab's anniversary picker
        // rather than the company panel.
        m_Company.dernierRV = this.customDataControl1.dateTimePickerAnniversary.Value;
        }


      // -----------------------

      int Ret = m_GP.Open();
      if (Ret != 0)
      {
        m_GP.Error();
        return 1;
      }

      // cas 1 création ................
      if (m_Company.id == 0)
      {
        // Creation refuses a name that already exists. The empty name gets its own message, since
        // it is matched as an existing name in that case.
        if (m_GP.GetCompanyByName(m_Company.Nom) != null)
        {
          if (m_Company.Nom.Length == 0) MessageBox.Show("Le nom de société est incorrect");
          else MessageBox.Show("Le nom de société " + m_Company.Nom + " existe déja");
          m_GP.Close();
          return 1;
        }

        Ret = m_GP.CreateCompany(m_Company);


        if (Ret == 0) // création des actions
        {
          // Re-reads the company by name to learn the id given by the database; the name is unique
          // because of the check above.
          CCompany CompCreate = m_GP.GetCompanyByName(m_Company.Nom);
          if (CompCreate != null)
          {
            // Geocodage ?
            if (CConfig.Geocoding != 0) Ret = FormTools.geocodage(m_GP, CompCreate);

            // Actions
            m_Company.id = CompCreate.id;
            // Shows the new id in the panel and uses it for the first journal entry of the new
            // company.
            companyControl1.textBoxID.Text = m_Company.id.ToString();

            CAction Action = new CAction();
            Action.texte = textBoxActions.Text;
            Action.id_societe = CompCreate.id;

            Ret = m_GP.InsertAction(Action);


            if (Ret != 0) m_GP.Error();


             switch (CConfig.Customized)
            {
              case CConfig.Custom.SELTARIX:
                customDataControl1.SetData(m_GP, m_Company);
                customDataControl1.DataToForm();
                break;

              case CConfig.Custom.BELVERA:
                customDataControl2.SetData(m_GP, m_Company);
                customDataControl2.DataToForm();
                break;

              case CConfig.Custom.PRIRORIO:
                customDataControl3.SetData(m_GP, m_Company);
                customDataControl3.DataToForm();
                break;

              case CConfig.Custom.SELTAREN:
                customDataControl4.SetData(m_GP, m_Company);
                customDataControl4.DataToForm();
                break;


              case CConfig.Custom.SYDEREN:
                customDataControl5.SetData(m_GP, m_Company);
                customDataControl5.DataToForm();
                break;

              case CConfig.Custom.HOP:
                customDataControl6.SetData(m_GP, m_Company);
                customDataControl6.DataToForm();
                break;
            }
          }
          else Ret = 1;
        }
      }

      // cas 2 : modif
      else
      {
        Ret = m_GP.UpdateCompany(m_Company);
        if (CConfig.Geocoding != 0) FormTools.geocodage(m_GP, m_Company);
      }

      // Only positive codes are reported here; SaveAll treats any non-zero result as a failed
      // save.
      if (Ret > 0) m_GP.Error();
      m_GP.Close();


      return Ret;
    }

    // -------------------
    static string SqlText(string S)
    {
      // Doubles single quotes for SQL string literals; for example O'Neil becomes O''Neil. Null
      // becomes an empty string.
      if (S == null) return "";
      return S.Replace("'", "''");
    }

    // -------------------
    public void InsertContacts(int idComp, CContact cont)
    {
      // Builds the insert as literal SQL. Every text field goes through SqlText and the company id
      // is written as a number.
      string sql = "INSERT INTO t_contacts (nom, prenom, poste, mail, tel1, tel2, listes, id_societe) "

      + "VALUES ('" + SqlText(cont.nom) + "','" + SqlText(cont.prenom) + "','" + SqlText(cont.poste) + "','" + SqlText(cont.mail) +  "','"
      + SqlText(cont.tel1) +  "','" + SqlText(cont.tel2) + "','" + SqlText(cont.listes) +  "'," 
      + idComp.ToString() + ")";


      m_GP.Open();

      m_GP.ExecReadLine(sql);
      m_GP.Close();

    }

    // --------------
    string GetLabel(string Name, string DefValue)
    {
      // Caption lookup in the CONTACTS section. An invalid or missing value falls back to
      // DefValue, which is usually the current caption.
      string Val = CConfig.GetValue("CONTACTS", Name);
      if (!Tools.IsValidString(Val)) Val = DefValue;
      return Val;

    }

    // ---------------
    void ChangeButtonText(Button Btn, string Txt)
    {
      // The key is "COL_" plus Txt; for example "NOM" reads CONTACTS/COL_NOM.
      Btn.Text = GetLabel("COL_" + Txt, Btn.Text);
    }

    // ------------------
    void ChangeColText(DataGridViewColumn Col, string Txt)
    {
      Col.HeaderText = GetLabel("COL_" + Txt, Col.HeaderText);
    }

    // ------------------
    void RefreshContacts()
    {
      // cree la source ......
      string sql = "select * from t_contacts";

      // Lists only the contacts of the current company; for an unsaved company with id 0 this is
      // normally empty.
      sql += " where id_societe=" + m_Company.id;

      DataTable table = new DataTable();
      int Ret = m_GP.LoadTable(sql, table);
      // The table is bound before the error check, so on failure the grid still shows whatever
      // LoadTable left in it.
      bindingSourceContacts.DataSource = table;

      if (Ret > 0) { MessageBox.Show(m_GP.ErrorMsg); return; }

      // Ajuste sizes ...............

      SoltiGrid.LoadColWidth2(dataGridViewContacts, "TEMP\\yodagrids.txt", "contact");

      foreach (DataGridViewColumn Col in dataGridViewContacts.Columns)
      {
        // Columns are matched by upper-cased database name. Note that ID_SOCIETE reads the
        // COL_ID_SOCIETES key.
        string Name = Col.Name.ToUpper();
        switch (Name)
        {
          case "ID":
            ChangeColText(Col, "ID");
            break;

          case "NOM":
            ChangeColText(Col, "NOM");
            break;

          case "PRENOM":
            ChangeColText(Col, "PRENOM");
            break;


          case "POSTE":
            ChangeColText(Col, "POSTE");
            break;

          case "MAIL":
            ChangeColText(Col, "MAIL");
            break;


          case "TEL1":
            ChangeColText(Col, "TEL1");
            break;


          case "TEL2":
            ChangeColText(Col, "TEL2");
            break;


          case "LISTES":
            ChangeColText(Col, "LISTES");
            break;


          case "ID_SOCIETE":
            ChangeColText(Col, "ID_SOCIETES");
            break;


          case "DERNIERRV":
            ChangeColText(Col, "DERNIERRV");
            break;


          case "PROCHAINRV":
            ChangeColText(Col, "PROCHAINRV");
            break;


        }

      }



    }

    // ------------------
    void RefreshSales()
    {
      // cree la source ......
      string sql = "select * from t_ventes ";

      // Company id 0 shows the sales of every company, newest first.
      if (m_Company.id != 0)  sql += " where id_societe = " + m_Company.id;

      sql += " ORDER BY id DESC";

      DataTable table = new DataTable();
      int Ret = m_GP.LoadTable(sql, table);
      bindingSourceSales.DataSource = table;

      // Ajuste sizes ...............

      SoltiGrid.LoadColWidth2(dataGridViewSales, "TEMP\\yodagrids.txt", "ventes");


      // Montant et réel en CT
      if (dataGridViewSales.Columns["montant"] != null)
      {
        // With format 0.00##, 12.5 shows as 12.50 and 3.14159 as 3.1416. The reel column is
        // assumed to exist whenever montant does.
        dataGridViewSales.Columns["montant"].DefaultCellStyle.Format = "0.00##";
        dataGridViewSales.Columns["reel"].DefaultCellStyle.Format = "0.00##";
      }


      // Custom
      if(CConfig.Ventes==2)
      {
        // Relabels and hides columns by position for the Ventes == 2 layout, only when at least 7
        // columns exist; column 8 is hidden only when 9 or more exist.
        if (dataGridViewSales.Columns.Count > 6)
        {
          dataGridViewSales.Columns[2].HeaderText = "Produit";
          dataGridViewSales.Columns[3].HeaderText = "Date";
          dataGridViewSales.Columns[4].Visible = false;
          dataGridViewSales.Columns[5].Visible = false;
          dataGridViewSales.Columns[6].HeaderText = "Quantité";
          if (dataGridViewSales.Columns.Count > 8) dataGridViewSales.Columns[8].Visible = false;
        }
      }
    }

    // ------------------
    void RefreshProducts()
    {

      // The table name and the matching column come from configuration, and rows are matched on
      // the company name, not its id.
      tabPageProducts.Text = " Produits";

      // cree la source ......
      string sql = "SELECT * FROM " + CConfig.ProductsTable;
      
      sql += " WHERE " + CConfig.ProductsColumn + " = '" + SqlText(m_Company.Nom) + "'";

      DataTable table = new DataTable();
      // Uses the products connection. Ret is not checked, so the grid simply shows the returned
      // table.
      int Ret = m_PROD.LoadTable(sql, table);


      bindingSourceProducts.DataSource = table;

      // Ajuste sizes ...............
      SoltiGrid.LoadColWidth2(dataGridViewProducts, "TEMP\\yodagrids.txt", "produits");

    }

    // ------------------
    void RefreshCash()
    {
      // cree la source ......
      string sql = "select * from t_cash";

      // As for sales, company id 0 lists every cash row.
      if (m_Company.id != 0) sql += " where id_societe = " + m_Company.id;


      DataTable table = new DataTable();
      int Ret = m_GP.LoadTable(sql, table);
      bindingSourceCash.DataSource = table;

      SoltiGrid.LoadColWidth2(dataGridViewCash, "TEMP\\yodagrids.txt", "cash");
    }

    // -----------------
    void RefreshDocuments()
    {

      if (!m_Echanges) return;

      // cree la source ......
      string sql = "select * from t_documents";

      // Document names carry the company id. Each underscore is a single-character wildcard, so id
      // 42 gives the pattern ______0042_%, which matches names with 0042 at positions 7 to 10
      // followed by at least one character.
      if (m_Company.id != 0) sql += " where nom like '______" + m_Company.id.ToString("0000") + "_%'";
      sql += " ORDER BY id DESC";

      DataTable table = new DataTable();
      int Ret = m_GP.LoadTable(sql, table);
      bindingSourceExchanges.DataSource = table;


      SoltiGrid.LoadColWidth2(dataGridViewExchanges, "TEMP\\yodagrids.txt", "exchanges");
    }

    // -------------------
    void LoadContacts()
    {
      // For an unsaved company the panel id shows 0.
      if (m_Company.id < 1) companyControl1.textBoxID.Text = "0";

			// Refreshes every footer grid, including those on removed tabs, so each binding source
			// always holds data for the current company.
			RefreshContacts();
			RefreshDocuments();
			RefreshSales();
			RefreshProducts();
            RefreshCash();

      companyControl1.SetCustomized();

      // Label nbr contact zone 750
      int nbr = dataGridViewContacts.Rows.Count - 1;
			labelContact.Text = nbr.ToString() + " Contacts ";
			
			// Forces an immediate repaint after the rebinding.
			dataGridViewContacts.Update();  dataGridViewContacts.Refresh();
		}

    // ----------------------------
    void LoadTabs()
    {
      // Refreshes only the grid on the current footer tab; the Actions tab has no grid to refresh.
      switch (m_CurrentTabName)
      {
        case "tabPageActions":
           return;


        case "tabPageExchanges":
          RefreshDocuments();
          break;

        case "tabPageSales":
          RefreshSales();
          break;

        case "tabPageProducts":
          RefreshProducts();
          break;

        case "tabPageCash":
          RefreshCash();
          break;

      }
    }

    // --------------------
    void SaveContacts(Boolean Verbose)
    {

      int Ret = m_GP.Open();
      // Only positive Open codes abort, and they do so silently; the caller still continues.
      if (Ret > 0) return;


      // 2
      int Saved = 0;
      // Index of the blank new-entry row. Saved equals the current row's index as long as no row
      // has failed, so the test below spots that last row.
      int NewRowIndex = dataGridViewContacts.Rows.Count - 1;

      CAction Action;
      int IDCOMP = 0;

      foreach (DataGridViewRow Row in dataGridViewContacts.Rows)
      {

        int ID = 0;
        // An empty or non-numeric id cell leaves ID at 0, and the row is then inserted rather than
        // updated.
        SafeCopy.Int(ref ID, Row.Cells[0].Value); // ID
        CContact Contact = new CContact();

        SafeCopy.String2(ref Contact.nom, Row.Cells[1].Value); // nom
        if (CConfig.UpperCase) Contact.nom = Contact.nom.ToUpper();

        SafeCopy.String2(ref Contact.prenom, Row.Cells[2].Value); // prenom
        SafeCopy.String2(ref Contact.poste, Row.Cells[3].Value); // poste
        SafeCopy.String2(ref Contact.mail, Row.Cells[4].Value); // mail

        SafeCopy.String2(ref Contact.tel1, Row.Cells[5].Value); // tel1
        SafeCopy.String2(ref Contact.tel2, Row.Cells[6].Value); // tel2

        SafeCopy.String2(ref Contact.listes, Row.Cells[7].Value); // Listes

        Contact.id = ID;

        IDCOMP = m_Company.id;
        // A row keeps its own company id when the cell holds an int; new rows take the current
        // company's id.
        if (Row.Cells["id_societe"].Value is int) IDCOMP = (int)Row.Cells["id_societe"].Value;

        Contact.id_societe = IDCOMP;

        // Evite la ligne vide:  si Nom vide, sauf prenom, mail, tels, .... !
        if (Saved == NewRowIndex)
        {
          // Example with 3 contacts: Rows.Count is 4 and NewRowIndex is 3. The fourth row is
          // skipped only if its first name, name, mail and first phone are all empty.
          if (Contact.prenom == "" && Contact.nom == "" && Contact.mail == "" && Contact.tel1 == "") break;
        }

        // telephones
        Ret = SoltiLib.SoltiTel.Format(ref Contact.tel1, CConfig.TelephoneFormat);
        if (Ret != 0) Local.MsgBox("Telephone trop long: ", "Phone number too long", Contact.tel1.ToString());

        Ret = SoltiLib.SoltiTel.Format(ref Contact.tel2, CConfig.TelephoneFormat);
        if (Ret != 0) Local.MsgBox("Telephone trop long: ", "Phone number too long", Contact.tel2.ToString());

        // Mail
        Contact.mail = Contact.mail.Replace(" ", "");
        if (Tools.IsValidString2(Contact.mail))
        {
          Boolean OK = SoltiLib.SoltiSmtp.CheckMail(Contact.mail);
          if (!OK) Local.MsgBox("Mail incorrect: ", "Incorrect mail", Contact.mail);
        }
        if (Contact.mail.Length > 64) Local.MsgBox("Mail trop long", "Mail too long");

        // Save --------------
        if (Contact.id == 0) Ret = m_GP.CreateContact(Contact);
        else Ret = m_GP.UpdateContact(Contact);
        // The first failing row stops the loop, so later rows are not saved.
        if (Ret > 0)
        {
          Local.MsgBox("Erreur à l'enregistrement de ", "Error saving ", ID.ToString() + " " + Contact.prenom + " " + Contact.nom);
          m_GP.Error();
          break;
        }

        CLog.Trace("Contact: " + Contact.nom);
        Saved++;
      }

      if (Verbose)
      {
        // Total counts the whole contacts table, not just this company's rows.
        int Total = m_GP.GetCount("t_contacts");

        string French = Saved.ToString() + " contacts ont été enregistrés avec succès\n";
        French += "Il y a maintenant " + Total.ToString() + " contacts dans la base";

        string English = Saved.ToString() + " contacts saved\n";
        English += "There are " + Total.ToString() + " contacts in data base";
        Local.MsgBox(French, English);
      }

      // Les actions

      Action = m_GP.GetAction(IDCOMP);
      if (Action == null)
      {
        Action = new CAction();

        Action.id_societe = IDCOMP;
        m_GP.InsertAction(Action);
      }

      // Action was set just above, so this check cannot be true at this point.
      if (Action == null) m_GP.Error();
      else
      {
        Action.texte = textBoxActions.Text;
        m_GP.UpdateAction(Action);
      }

      m_GP.Close();

      // Column widths are saved before the reload, which reapplies them through LoadColWidth2.
      SaveColWidth();

 			// Reloading shows the ids the database gave to new rows, so a second save updates them
 			// instead of inserting again.
 			LoadContacts();


    }

    // -----------------
    void LoadCompany()
    {
      // Fills the panel fields first; the journal text is then loaded from the company's action
      // row.
      companyControl1.CompanyToForm(m_Company);


      m_GP.Open();
      CAction Action = m_GP.GetAction(m_Company.id);
      m_GP.Close();
      // Without a journal row the box is cleared and NewAction adds a fresh entry to it.
      if (Action != null) textBoxActions.Text = Action.texte;
      else { textBoxActions.Text = ""; NewAction(); }

      if (Tools.IsValidString(m_Company.Nom)) CLog.Trace(m_Company.Nom);

    }


    // ----------------------
    public CCompany FormToCompany()
    {
      return companyControl1.FormToCompany() ;

    }

    // -----------------
    int GetID(DataGridViewRow MyRow)
    {
      // Returns 0 for a missing row or cell and for any value that is neither Int32 nor UInt32,
      // such as the blank new-entry row or DBNull.
      if (MyRow == null) return 0;
      DataGridViewCell C = MyRow.Cells[0];
      if (C == null) return 0;


      if (C.Value is Int32) return (int)C.Value;
      // The UInt32 branch casts to int; values above int.MaxValue would wrap to negative numbers.
      if (C.Value is UInt32) return (int)(UInt32)C.Value;


      return 0;
    }

    // -------------
    int GetSelectedID()
    {

      DataGridViewRow MyRow = SoltiLib.DGV.DGV_GetSelectedRow(dataGridViewContacts);
      return GetID(MyRow);
    }

    // ---------------
    int GetSingleID()
    {
      // Reads the first grid row, which exists even with no contacts because of the new-entry row.
      DataGridViewRow MyRow = dataGridViewContacts.Rows[0];
      return GetID(MyRow);
    }

    // ----------------------------------
    int CopyToClip(string Txt)
    {
      // Replaces the clipboard contents; it always returns 0.
      Clipboard.Clear();
      Clipboard.SetText(Txt);
      return 0;
    }

    // --------------
    void DeleteDocument(int ID, string CompName)
    {
      // Even when Open fails, the deletion is still attempted after the message.
      int Ret = m_GP.Open();

      if (Ret != 0) MessageBox.Show("Erreur Document");

      Ret = m_GP.DeleteDocument(ID);
      m_GP.Close();
      if (Ret != 0) MessageBox.Show("Impossible de supprimer le document");
    }


    // ------------
    void NewAction()
    {
      // Adds a new entry to the journal box; the TextChanged handler then counts it as a change.
      YodaTools.NewTextItem(textBoxActions);
    }

    // ------------
    void buttonAction_Click(object sender, System.EventArgs e)
    {
      // The New button's action depends on the selected footer tab page name.
      string TabName = tabControlFooter.TabPages[tabControlFooter.SelectedIndex].Name;

      switch (TabName)
      {
        case "tabPageActions": NewAction(); break;
        case "tabPageExchanges": NewDoc(); break;
        case "tabPageSales": NewSale(); break;
          case "tabPageCash": NewCash(); break;
          case "tabPageProducts": NewProduct(); break;
        default: MessageBox.Show("Erreur 0343"); break;
      }

    }
    // ----------------------
    private void buttonMail_Click(object sender, EventArgs e)
    {
      // The mail list is built first, so invalid addresses are reported even when the Ctrl menu is
      // then used.
      string mail = GetSelectedMails();

      // Menu de secours
      if ((ModifierKeys & Keys.Control) == Keys.Control)
      {

        string[] Choices = { "ALBETRO", "SOLTISCAN" };
        SoltiSelectForm Select = new SoltiSelectForm();
        Select.Set(Choices);
        Select.SetColors(this);
        Select.ShowDialog();
        int Result = Select.GetResult();
        switch (Result)
        {
          case 0: CallMailSpecial(mail); break;
          // The second menu choice creates a document from a fixed model name, then writes a fixed
          // value into effectif and refreshes the panel; the change is saved only with the next
          // save.
          case 1: NewDoc ("Mail_SOLTISCAN_Essai_OK.msg"); m_Company.effectif = "SOLTISCAN"; companyControl1.CompanyToForm(m_Company); break;
        }

      }
      else
        CallMail(mail);
    }

    // ----------------------
    string CellsToString(int start, int stop, DataGridViewRow row)
    {
      // Joins the cell values from start up to stop minus one, each followed by a tab, and stops
      // at the first null cell. Cells A, B, null give "A\tB\t".
      string Str = "";

      for (int i = start; i < stop; i++)

      {

        Object myval = row.Cells[i].Value;
        if (myval == null)
        {
          break;
        }
        Str += myval.ToString() + "\t";


      }
      return Str;
    }

    // ----------------
    private void buttonPrint_Click(object sender, EventArgs e)
    {
      // Prints using the contact and exchanges grids, the company, the products connection and the
      // journal text.
      ContactPrint.Print ( dataGridViewContacts, dataGridViewExchanges, m_Company, m_PROD, textBoxActions.Text);

    }

    // ---------------
    private void buttonTelephone_Click(object sender, EventArgs e)
    {
      DataGridViewRow Row = GetCurrentContact ();
      if (Row == null) return;

      // Column 5 holds the first phone number.
      string Tel = (string)Row.Cells[5].Value;

      CallTelephone(Tel);

    }

    // ----------------

    private void buttonSpecial1_Click(object sender, EventArgs e)
    {
        // A selection longer than 4 characters is passed to Special, and the result is put at the
        // top of the journal.
        if (textBoxActions.SelectionLength > 4)
        {
            string Selection = textBoxActions.SelectedText;
            textBoxActions.Text = Special(Selection) + textBoxActions.Text;

        }


      if (CConfig.GSM != "")
      {
        // With a GSM program configured, it is launched with an argument that carries the company
        // name.
        string Argument = "t_journal:Client:" + m_Company.Nom;
        Tools.Launcher(CConfig.GSM, Argument);

      }
      else
        {
          // Without GSM, the click only marks the record as changed.
          m_Modif++; companyControl1.m_Modif++;
        }
    }

    // ---------------
    private void buttonSpecial2_Click(object sender, EventArgs e)
    {
      Tools.Launcher(CConfig.SpecialBtn2, true);
    }

    private void buttonSpecial3_Click(object sender, EventArgs e)
    {

        // When the third button's target contains the keyword, it opens a web search on the
        // selected contact's name and first name. Without a valid name it falls back to launching
        // the configured target.
        if(CConfig.SpecialBtn3.ToUpper().Contains ("GOOGLE"))
        {

            object Nom = GetContactCell(1, false);
            object Prenom = GetContactCell(2, false);
            if (Nom != null && Tools.IsValidString(Nom.ToString()))
            {
                Tools.Launcher("https://google.fr/search?q=" + Nom + "+" + Prenom, true);
                return;

            }
        }

        
        
            
            SoltiLib.Tools.Launcher (CConfig.SpecialBtn3, true);
            }

    private void buttonSpecial4_Click(object sender, EventArgs e)
    {
      SoltiLib.Tools.Launcher (CConfig.SpecialBtn4, true);
    }

    private void button1_Click(object sender, EventArgs e)
    {

        MessageBox.Show("hello");
    }

    string Special(string Txt)
    {
      // KeyWord classifies the selected text. 0 and a released Control key both return the text
      // unchanged.
      int KW = ContactTools.KeyWord(Txt);

      if (KW == 0) return Txt;

      if (!Tools.ControlKeyPressed()) return Txt;

      // ------------------ License
      if (KW == 1)
        {

            // A null result from MakeLicense is kept in Txt and falls through to the final return,
            // so Special returns null; the caller's string concatenation treats it as empty.
            Txt = ContactTools.MakeLicense(Txt);
            
            if (Txt != null) return Txt;
        }


        // ------------------ License 9
        if (KW == 3)
        {

          Txt = ContactTools.MakeLicense9(Txt);

          if (Txt != null) return Txt;
        }

        // ------------------ Mail
        if (KW==2)
        {

            // Only the first 200 characters are searched for an address, first between square
            // brackets and then between angle brackets.
            string Head = Txt.Substring(0, Math.Min(Txt.Length, 200));

           string[] Parts = Head.Split(new char[] { '[', ']' });
            if (Parts.Length < 2) Parts = Head.Split(new char[] { '<', '>' });

            // Without any brackets an empty string is returned, so nothing is added to the
            // journal.
            if (Parts.Length < 2)
            { MessageBox.Show("Impossible d'extraire le mail de : " + Head); return ""; }


            string[] AddressParts = Parts[1].Split(new char[] { ':', '.', '@' });

            string Message = null;
        string Dom = "";
        string EP = "";
        string Nom1 = "";
        string Prenom1 = "";
        string Mail1 = "";
            switch (AddressParts.Length)
            {
                case 4:

                    Prenom1 = AddressParts[0];
                    Nom1 = AddressParts[1].ToUpper();
                    Dom = AddressParts[2];
                    EP = AddressParts[3];
                    Mail1 = Prenom1 + "." + Nom1 + "@" + Dom + "." + EP;
                    Message = "Prénom: " + Prenom1 + "\r\nNom: " + Nom1 + "\r\nMail: " + Mail1;
                    break;

                case 3:
                    Nom1 = AddressParts[0].ToUpper();
                    Dom = AddressParts[1];
                    EP = AddressParts[2];
                    Mail1 = Nom1 + "@" + Dom + "." + EP;
                    Message = "Nom: " + Nom1 + "\r\nMail: " + Mail1;
                break;

                default: return Txt;
            }

            if (Message != null) MessageBox.Show(Message);

            // Ajout
            int R;
            // Finds the first row with an empty id cell, normally the new-entry row, and writes
            // the parsed first name, name and mail into it.
            for(R=0;R< dataGridViewContacts.Rows.Count;R++)
            {
                if (dataGridViewContacts.Rows[R].Cells[0].Value == null)
                {
                    try
                    {
                                if (Prenom1 != null) dataGridViewContacts.Rows[R].Cells[2].Value = Prenom1;
                                if (Nom1 != null) dataGridViewContacts.Rows[R].Cells[1].Value = Nom1;
                                if (Mail1 != null) dataGridViewContacts.Rows[R].Cells[4].Value = Mail1;
                    }
                    catch { }
                    break;
                }
            }

            
            // For a domain not in this short list of common webmail domains, the domain fills an
            // empty company name and web site. Otherwise the text before the bracket, upper-cased
            // and with "DE : " removed, fills an empty company name.
            if ( (Dom != "gmail") && (Dom != "orange") && (Dom != "bbox") && (Dom != "yahoo") && (Dom != "hotmail") ) {
                if (!Tools.IsValidString2(companyControl1.textBoxName.Text)) companyControl1.textBoxName.Text = Dom.ToUpper();
                if (!Tools.IsValidString2(companyControl1.textBoxWeb.Text)) companyControl1.textBoxWeb.Text = Dom + "." + EP;
            }
            else
            {
                Dom = Parts[0].ToUpper();
                Dom = Dom.Replace("DE : ", "");
                if (!Tools.IsValidString2(companyControl1.textBoxName.Text)) companyControl1.textBoxName.Text = Dom ;
            }

            // After a parsed mail the text is cleared, so nothing is prepended to the journal.
            Txt = "";



        }

      
      




      return Txt;
    }

    // -----------------
    int ChangeCompany(int ID)
    {
      // Company
      m_GP.Open();
      // Returns 1 when no company has this id, leaving the form unchanged so the caller can fall
      // back.
      CCompany Comp = m_GP.GetCompany(ID);
     if (Comp == null) { m_GP.Close(); return 1; }
     m_GP.Close();


      // Set, LoadCompany and LoadContacts switch the whole form to the new company before the
      // custom tab is loaded.
      Set(Comp);
      LoadCompany();
      LoadContacts();

      // cas particuler id = 0
      if (ID < 1)
      {
        MessageBox.Show("Enregistrez la fiche société!");
        return 0;
      }
      

      // Gestion customized
      switch (CConfig.Customized)
      {
        case CConfig.Custom.SELTARIX:
          customDataControl1.SetData(m_GP, Comp);
          customDataControl1.DataToForm();
          break;


        case CConfig.Custom.BELVERA:
          customDataControl2.SetData(m_GP, Comp);
          customDataControl2.DataToForm();
          break;

        case CConfig.Custom.PRIRORIO:
          customDataControl3.SetData(m_GP, Comp);
          customDataControl3.DataToForm();
          break;

        case CConfig.Custom.SELTAREN:
          customDataControl4.SetData(m_GP, Comp);
          customDataControl4.DataToForm();
          break;

        case CConfig.Custom.SYDEREN:
          customDataControl5.SetData(m_GP, Comp);
          customDataControl5.DataToForm();
          break;

        case CConfig.Custom.HOP:
          customDataControl6.SetData(m_GP, Comp);
          customDataControl6.DataToForm();
          break;



      }

      return 0;

    }

    // ------------
    private void buttonNext_Click(object sender, EventArgs e)
    {
      // Tries the next id. When it does not exist, the current company is reloaded; the navigation
      // does not skip over gaps in the ids.
      int ID = m_Company.id + 1;

      if (ChangeCompany(ID) != 0)
      {
        ID--;
        ChangeCompany(ID);
      }
    }

    // -------------
    private void buttonPrevious_Click(object sender, EventArgs e)
    {
      int ID = m_Company.id;
      // Id 1 is treated as the first company, so Previous does nothing there.
      if (ID == 1) return;
      ID--;

      if (ChangeCompany(ID) != 0)
      {
        ID++;
        ChangeCompany(ID);
      }
    }

    // ---------------
    object GetContactCell(int Num, Boolean Verbose=true)
    {
      DataGridViewRow Row = GetCurrentContact(Verbose);
      if (Row == null) return null;

      // Any non-string value, including DBNull, is returned as an empty string; null is returned
      // only when no row is found.
      object o = Row.Cells[Num].Value;
      if (!(o is string)) o = "";

      return o;
    }

    // ---------------
    void NewDoc(string ModelAuto = null)
    {
      if (!CheckOptionEchange()) return;


      F_DocumentChoice Choice = new F_DocumentChoice();

      // The document chooser is told the configured variant, which sets its file name format.
      Choice.SetFileNameFormat(CConfig.Customized);

      object BoxedId = m_Company.id;
      if ((!(BoxedId is uint)) && (!(BoxedId is int))) BoxedId = 0;

      if (((int)BoxedId) == -1)
      {
        MessageBox.Show("Enregistrez la fiche avant de créer un document!");
        return;
      }

      // Fields of the current contact, or empty strings; with Verbose set to false no message
      // appears when no contact is selected.
      object Nom = GetContactCell(1, false);
      object Prenom = GetContactCell(2, false);
      object Mail = GetContactCell(4, false);
      object Tel1 = GetContactCell(5, false);
      object Tel2 = GetContactCell(6, false);
      object Listes = GetContactCell(7, false);


      string CA = "0";
       // The company revenue is passed only for SELTARIX; the other variants pass "0".
       if (CConfig.Customized == CConfig.Custom.SELTARIX) CA = m_Company.ca.ToString ();

       CDocData DocData = new CDocData(Nom, Prenom, Tel1, Tel2, Mail, Listes, CA, null, null);

      Choice.Set(m_Company, DocData);
      // With a model name, the document is created directly without showing the dialog.
      if (ModelAuto != null) Choice.CreateDoc(ModelAuto);
      else Choice.ShowDialog();
      RefreshDocuments();

      // The chooser can ask for a sale to follow the new document.
      if (Choice.NewSale()) NewSale();


    }


    // --------------
    void ModifDoc(string FileName, Boolean Archive, Boolean Modif)
    {
      string Dir;
      // File names in the grid are relative to the DOC folder given by CExcelDoc.MyPath2.
      Dir = CExcelDoc.MyPath2(DIR_DOC);
      CLog.Trace("Dirpath =" + Dir);
      FileName = Dir + FileName;

      CLog.Trace(FileName);

      if (!File.Exists(FileName))
      {
        MessageBox.Show("Le fichier " + FileName + " n'existe pas");

      }
      else
      {

        // Any name containing .xls, .xlsx included, opens in the configured viewer when Modif is
        // false and in Excel otherwise. Other files open with their associated program.
        if (FileName.Contains(".xls"))
        {
          if (!Modif) SoltiProcess.Start(CConfig.ExcelViewer, FileName); 
          else SoltiProcess.Start("excel.exe", FileName);
        }
        else
        {
          SoltiProcess.Start(FileName);
        }
      }
    }

    // ----------------
    void NewSale()
    {
        object BoxedId = m_Company.id;
      if ((!(BoxedId is uint)) && (!(BoxedId is int))) BoxedId = 0;

      if (((int)BoxedId) == -1)
      {
        MessageBox.Show("Enregistrez la fiche avant de créer!");
        return;
      }

        // Ventes == 2 selects the alternate sale form. ModeModif(-1) opens it for a new sale, and
        // the sales grid is refreshed after the dialog closes.
        if (CConfig.Ventes == 2)
        {
            F_EditSale2 SaleForm = new F_EditSale2();
            SaleForm.Set(m_Company, m_GP);
            SaleForm.ModeModif(-1);
            SaleForm.ShowDialog();

        }
        else
        {
            F_EditSale SaleForm = new F_EditSale();
            SaleForm.Set(m_Company, m_GP);
            SaleForm.ModeModif(-1);
            SaleForm.ShowDialog();
        }
        RefreshSales();

    }

     // ----------------
    void NewProduct()
    {
        object BoxedId = m_Company.id;
      if ((!(BoxedId is uint)) && (!(BoxedId is int))) BoxedId = 0;

      if (((int)BoxedId) == -1)
      {
        MessageBox.Show("Enregistrez la fiche avant de créer!");
        return;
      }

      // Products are created by an external program, launched without waiting, so the refresh
      // below may run before the new product exists.
      CreateProduct(m_Company.Nom);

    	RefreshProducts();

    }

    // -----------------
    void ModifProduct(object Obj)
    {
      // Passes MODIF: and the value from column 1 of the products grid, in single quotes, to the
      // configured products program.
      Tools.Launcher(CConfig.ProductsApplication, "'MODIF:" + Obj.ToString() + "'");
    }

    // ----------------
    void CreateProduct(string Nom)
    {
      Tools.Launcher(CConfig.ProductsApplication, "'CREATE:" + Nom + "'");
    }

    // ----------------
    void ModifSale(int ID)
    {
        // Same choice of form as NewSale, but opened on the given sale id.
        if (CConfig.Ventes == 2)   // faxing
        {
            F_EditSale2 SaleForm = new F_EditSale2();
            SaleForm.Set(m_Company, m_GP);
            SaleForm.ModeModif(ID);
            SaleForm.ShowDialog();

        }
        else
        {
            F_EditSale SaleForm = new F_EditSale();
            SaleForm.Set(m_Company, m_GP);
            SaleForm.ModeModif(ID);
            SaleForm.ShowDialog();
        }
        RefreshSales();
    }


    // ----------------
    void NewCash()
    {
      // The old export file is deleted first, so the polling only detects a file written by this
      // run of the cash program.
      System.IO.File.Delete(FILE_CASH);

      if (!File.Exists(FILE_EXE))
      { MessageBox.Show(FILE_EXE + " n'est pas installé"); return; }

      // 200 ticks of 500 ms give about 100 seconds of waiting, starting at step 1.
      m_TimeOut = 200;
      Tools.Launcher(FILE_EXE, true);
      m_Step_Cash = 1;

      timerCash.Interval = 500;
      timerCash.Start();

      RefreshCash();
    }

    // -----------------
    void ModifCash(int ID)
    {  RefreshCash(); }

    // ----------------
    private void timerCash_Tick(object sender, EventArgs e)
    {
      // Post-decrement: starting at 200, the test first fails after about 201 ticks. After the
      // timeout, m_Step_Cash is -1, so the switch takes the default branch.
      if (m_TimeOut-- < 0)
      {
        timerCash.Stop();
        m_Step_Cash = -1;
        MessageBox.Show("Attente de cash terminée");

      }
      // Step 1 polls for the file written by the cash program. Steps 2 and 3 are two idle ticks,
      // about one second, before the import at step 4. Step 0 then stops the timer, as the
      // timeout does.
      switch (m_Step_Cash)
      {

        case 0: timerCash.Stop(); break;

        case 1:
          // The message box holds the tick until it is dismissed, giving the cash program time to
          // finish writing.
          if (System.IO.File.Exists(FILE_CASH))
          {
            m_Step_Cash = 2;
            MessageBox.Show("Vente cash detectée");
           
          }  break;

        case 2: m_Step_Cash = 3; break;
        case 3: m_Step_Cash = 4; break;

        case 4:
          m_Step_Cash = 0;
          // Imports the CSV rows for the current company, then shows them; step 0 stops the timer
          // on the next tick.
          CashTools.ImportFile(m_GP, FILE_CASH, m_Company.id);

          RefreshCash();
          break;

        default:
          m_Step_Cash = -1;
          break;
      }

    }

    // ---------------
    private void buttonPhoto_Click(object sender, EventArgs e)
    {

      DataGridViewRow Row = DGV.DGV_GetSelectedRow (dataGridViewContacts);
      if (Row == null)
      {
        MessageBox.Show("Selectionnez un contact!");
        return;
      }

      // Assumes the selected row's id cell holds an int; the blank new-entry row would throw here.
      int ID = (int)Row.Cells[0].Value;


      if (!Directory.Exists(PHOTO_DIR))
      {
        try { Directory.CreateDirectory(PHOTO_DIR); MessageBox.Show("Le répertoire " + PHOTO_DIR); }
        catch { }
      }
      


      // The file is named after the contact id padded to five digits; id 7 gives
      // .\PHOTO\00007.jpg.
      string Fic = PHOTO_DIR + ID.ToString("00000") + ".jpg";

      if (!File.Exists(Fic))
      {
        if (!Tools.MyQuestion(this, "Le fichier " + Fic + " n'existe pas.\r\nVoulez-vous le créer ? ", false)) return;
        
        

        openFileDialog2.Filter = "image  (*.jpg)|*.jpg | image (*.png)|*.png";

        DialogResult result = openFileDialog2.ShowDialog();

        if (result != DialogResult.OK) return;

        // The chosen file is copied under the .jpg name whatever its type, overwriting any
        // existing file.
        File.Copy(openFileDialog2.FileName, Fic, true);

        MessageBox.Show("La photo est enregistrée");
      }
      else
      {
        // An existing photo opens in the associated program; failures are ignored.
        try { SoltiProcess.Start(Fic); }
        catch { }
      }

    }

    // ------------
    private void tabControlTop_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Saves the top tab index for InitForm to restore next time.
      Persistant2.Set("TabcontrolTop.txt", tabControlTop.SelectedIndex.ToString());
    }

    // ----------------
    DataGridViewRow GetCurrentContact(Boolean Verbose=true)
    {
      DataGridViewRow Row = null;
      // Uses the selected row when it has an id. Otherwise, when the grid holds exactly one
      // contact plus the new-entry row (Rows.Count == 2), that contact is used.
      int ID = GetSelectedID();
      if (ID != 0)
      {
        Row = SoltiLib.DGV.DGV_GetSelectedRow(dataGridViewContacts);
      }
      else 
        {
        if (dataGridViewContacts.Rows.Count == 2) Row = dataGridViewContacts.Rows[0];
      }

      // The message appears only when Verbose is set and no row was found.
      if(Row ==null & Verbose)
      {
        Local.MsgBox("Selectionnez un contact!\nCliquez à gauche de la ligne choisie", "Select a contact\nClick on the left of selected line");
      }

      return Row;
    }
    // ---------------
    string GetSelectedMails()
    {
      string Mails = "";

      foreach (DataGridViewRow Row in dataGridViewContacts.SelectedRows)
      {
        // Each selected row with a valid mail is added with a trailing semicolon; two valid mails
        // give "m1;m2;". Invalid ones are reported and skipped.
        string Mail = (string)Row.Cells[4].Value;
        if (CheckMailOK(Mail))   Mails = Mails + Mail +";";
      }
      return Mails;
    }

    // -----------------
    string XXXGetSelectedName()
    {
      // Returns "?" with a message when no row is selected, otherwise the name and first name of
      // the first selected row.
      if (dataGridViewContacts.SelectedRows.Count == 0)
      {
        MessageBox.Show("Choisissez un contact");
        return "?";
      }

      DataGridViewRow Row = dataGridViewContacts.SelectedRows[0];
      string Name = (string)Row.Cells[1].Value + " " + (string)Row.Cells[2].Value;
      return Name;
    }

    // ---------------
    Tuple<string, string, string> GetSelectedNameMailAndTel()
    {
      // The "?" triple is a sentinel that CallMailSpecial checks. The phone part joins tel1 and
      // tel2 with no separator.
      if (dataGridViewContacts.SelectedRows.Count == 0)
      {
        MessageBox.Show("Choisissez un contact");
        return Tuple.Create<string, string,string>("?", "?","?");
      }

      DataGridViewRow Row = dataGridViewContacts.SelectedRows[0];
      string Name = (string)Row.Cells[1].Value + " " + (string)Row.Cells[2].Value;
      string Mail = (string)Row.Cells[4].Value;
      string Tel = (string)Row.Cells[5].Value + (string)Row.Cells[6].Value;

      return Tuple.Create<string, string,string>(Name, Mail, Tel);
      
    }

    // -------------
    Boolean CheckMailOK(string mail)
    {
      // An invalid mail shows two messages, the second asking whether the right contact was
      // selected.
      Boolean OK = SoltiLib.SoltiSmtp.CheckMail(mail);
      if (!OK)
      {
        Local.MsgBox("Mail incorrect: ", "Incorrect mail", mail);
        Local.MsgBox("Avez-vous selectionné le bon contact ?", "Did you select a a contact ?");
      }

      return OK;
  }


    // -----------------
    void CallMail(string mail)
    {
      // Opens the default mail program through a mailto link with the given recipients.
      SoltiProcess.Start("mailto:" + mail);
    }

    // ------------
    string GetContact(string Name, string mail, string Telephone)
    {
      
      // Builds a text block of contact name, mail and phone, then the company name, address and
      // postal code with city, each on its own line.
      var S = Name + "\r\n" + mail + "\r\n" + Telephone + "\r\n";

      S += companyControl1.textBoxName.Text + "\r\n";
      S += companyControl1.textBoxAdresse.Text + "\r\n";
      S += companyControl1.textBoxCP.Text + " " + companyControl1.textBoxVille.Text + "\r\n";

      return S;
    }

    // -----------------
    void CallMailSpecial(string mail)
    {
      // Read Contact ............
      var Selected = GetSelectedNameMailAndTel ();
      
      if (Selected.Item1 == "?") return;


      string Contact = GetContact(Selected.Item1, Selected.Item2, Selected.Item3);
      
      // Log
      CLog.MyLog("\r\n-----------------" + Environment.MachineName + "\r\n" + Contact, "Albetro.txt", true);

      // Create Mail
      Contact = Contact.Replace ("\r\n", "%0D%0A");

      string Default = "mailto: commandes@orders.example?subject=CECI EST UNE COMMANDE&cc=info@vendor.example&body=" + Contact;
      // The CONTACTS/MAIL configuration value replaces the whole built-in link, including the
      // contact body.
      string Link =  CConfig.GetValue("CONTACTS", "MAIL", Default);
       SoltiProcess.Start(Link);
    }
    

    // ------------------
    void CallTelephone(string Tel)
    {
      string Call = CConfig.TelephoneCall;

      // The telephone option is on only when a call prefix is configured.
      if (!Tools.IsValidString2(Call) )
      { MessageBox.Show("Vous n'avez pas l'option téléphone"); return; }

      if (!Tools.IsValidString(Tel))
      {
        MessageBox.Show("No de téléphone incorrect: " + Tel);
        return;
      }

      // A leading 0 is replaced by the +33 prefix; 0123456789 becomes +33123456789 before the call
      // prefix is added.
      if (Tel[0] == '0')
      {
        Tel = Tel.Substring(1);

        Tel = "+33" + Tel;
      }

      SoltiProcess.Start(Call + Tel);
    }

    // --------------
    private void textBoxActions_TextChanged(object sender, EventArgs e)
    {
      // Any change to the journal, including programmatic loads, counts as a modification.
      m_Modif++;
    }

    // -----------------
    private void dataGridViewSales_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // A double-click on a sale opens it for editing through the same path as the Modify button.
      ButtonCopyModif(false, true);
    }


    // --------------------
    private void dataGridViewContacts_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      m_Modif++;
    }

    // -----------------
    private void dataGridViewContacts_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      // Ctrl-click on a contact cell acts on it: column 4 sends a mail, columns 5 and 6 place a
      // call. Header clicks have index -1 and are ignored.
      if ((ModifierKeys & Keys.Control) == Keys.Control)
      {
        int IRow = e.RowIndex;
        int ICol = e.ColumnIndex;
        if (ICol == -1) return;
        if (IRow == -1) return;

        object o = dataGridViewContacts.Rows[IRow].Cells[ICol].Value;
        if (o == null) return;

        // The cast assumes a string cell; a DBNull value would throw here.
        string Val = (string)o;

        if (ICol == 4)
        {
          if (CheckMailOK(Val)) CallMail(Val);
        }

        if (ICol == 5) CallTelephone(Val);

        if (ICol == 6) CallTelephone(Val);
      }
    }


    // ------------
    private void dataGridViewExchanges_KeyUp(object sender, KeyEventArgs e)
    {
      // Delete on a document row removes it from the database after two confirmations, then
      // refreshes the list.
      if (e.KeyCode != Keys.Delete) return;

      DataGridViewRow Row;
      Row = SoltiLib.DGV.DGV_GetSelectedRow(dataGridViewExchanges);
      if (Row == null) return;
      string Nom = Row.Cells[1].Value.ToString();

      if (!Tools.MyQuestion(this, "Voulez-vous vraiment supprimer " + Nom + "?", false)) return;

      if (!Tools.MyQuestion(this, "Toutes les données seront également supprimées.\r\nContinuer ? ", false)) return;

      // Column 0 holds the document id and column 1 its name.
      int ID = Convert.ToInt32(Row.Cells[0].Value);


      DeleteDocument(ID, Nom);

      RefreshDocuments();
    }

    // description --------------------------
    void Description(int ID, string txt)
    {

      // The document is read, its description replaced by the prompt's answer, and written back in
      // a second connection.
      m_GP.Open();
      CDocument Doc = m_GP.GetDocument (ID);
      m_GP.Close();


      if (Doc == null)
      {
        MessageBox.Show("Aucun document " + ID.ToString() );
        return;
      }

      SoltiLib.SoltiMessageForm Prompt = new SoltiLib.SoltiMessageForm();
      Prompt.SetColors(this.BackColor, Control.DefaultBackColor);
      
      string desc = Prompt.GetString2("Nouvelle description", txt);

      m_GP.Open();
      Doc.m_Description = desc;
      m_GP.UpdateDocument(Doc);
      m_GP.Close();

      RefreshDocuments();

    }
    // ---------------
    private void dataGridViewExchanges_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left) return;

      // Double-clicking column 3 edits the description. Any other column opens the document for
      // modification, so .xls files open in Excel rather than the viewer.
      DataGridViewCell Cell = dataGridViewExchanges.SelectedCells[0];
      if (Cell == null) return;

      if(Cell.ColumnIndex == 3) // description
      {
        int ID = (int)dataGridViewExchanges.Rows[Cell.RowIndex].Cells[0].Value;
        string desc = (string)dataGridViewExchanges.Rows[Cell.RowIndex].Cells[3].Value;
        Description(ID, desc);
      }
      else
      {
        string FileName = (string)dataGridViewExchanges.Rows[Cell.RowIndex].Cells[1].Value;

        ModifDoc(FileName, false, true);
      }
    }

    // -----------------
    private void dataGridViewExchanges_MouseClick(object sender, MouseEventArgs e)
    {
      // A right-click opens the selected document in view mode, so .xls files use the configured
      // viewer.
      if (e.Button != MouseButtons.Right) return;

      DataGridViewCell Cell = dataGridViewExchanges.SelectedCells[0];
      if (Cell == null) return;


      string FileName = (string)dataGridViewExchanges.Rows[Cell.RowIndex].Cells[1].Value;

      ModifDoc(FileName, false, false);

    }

    // -----------------------
    private void dataGridViewProducts_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      ButtonCopyModif(false, true);
    }

    // --------------------
    private void timerOpen_Tick(object sender, EventArgs e)
    {

      // The timer is stopped while its message boxes are shown and restarted at the end.
      timerOpen.Stop();


      // After the first tick, later ticks only remind the user to close the record and do not
      // restart the timer.
      if (m_Working)
      {
        MessageBox.Show(this, "Pensez à fermer la fiche " + companyControl1.textBoxName.Text);
        return;
      }


      // demande enregistrer un nouveau contact ?
      if (Tools.MyQuestion(this, "Voulez-vous enregistrer maintenant cette nouvelle fiche ?", false)) SaveAll(true);
      m_Working = true;

      // relance le timer
      timerOpen.Interval = CConfig.TimeOutEdit * 1000;
      timerOpen.Start();
    }

    // ---------------
    void FindInText(String target)
    {
      // Selects the first case-sensitive occurrence only; repeated searches do not move on to the
      // next match.
      int startIndex = textBoxActions.Text.IndexOf(target);
      if (startIndex == -1)
      {
        return;
      }

      // Select the text
      textBoxActions.SelectionStart = startIndex;
      textBoxActions.SelectionLength = target.Length;

    }

    // -------------
    private void textBoxActions_KeyUp(object sender, KeyEventArgs e)
    {
      // Ctrl+F in the journal asks for a search string, prefilled with the previous one, and
      // selects its first occurrence.
      if (!Tools.ControlKeyPressed()) return;
      if (e.KeyCode != Keys.F) return;

      SoltiLib.SoltiMessageForm Prompt = new SoltiLib.SoltiMessageForm();
      Prompt.SetColors(this.BackColor, buttonFermer.BackColor);
      m_SearchedString = Prompt.GetString("Rechercher le texte", m_SearchedString);
      if(Tools.IsValidString(m_SearchedString))
      FindInText(m_SearchedString);
    }
  }
}
