/*
 * Lets the user pick a document model from a folder of template files and builds a filled-in copy,
 * or does the same unattended for a mail or print action. Model files are grouped by the text
 * before their first '_': Init lists these types, listBoxType_Click lists the models of the
 * clicked type, and GetSelected joins both back into a file name. CreateDoc uses that name's
 * extension to pick a text, Excel, Word, Outlook or PDF builder, each working from the model and
 * target path held in CDocParams. The Excel, Word and Outlook builders replace §...§ placeholders
 * with values from m_Company and m_Data, so Set or InitForAction must run before a document is
 * built. A successful build is then recorded in the database with the comment typed in
 * textBoxComment, and with InitForAction(true, ...) the Load event runs Execute and closes the
 * form without waiting for the user.
 */
using ELMERIA;
using SoltiLib;
using SoltiSQL;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Solti;
using YodaLib;

namespace YODA
{
	public class F_DocumentChoice : System.Windows.Forms.Form
	{
		/// <summary>
		/// Company whose fields fill §SOCIETE§, §ADRESSE§, §CP§, §VILLE§ and §PAYS§; set by Set, or
		/// overwritten as a side effect of GetFirstContact during InitForAction.
		/// </summary>
		private ELMERIA.CCompany m_Company;

		/// <summary>
		/// Contact data for the person placeholders and the mail recipient, given to Set or built
		/// by InitForAction; Execute also reads its Secteur to choose an invoice model.
		/// </summary>
		private ELMERIA.CDocData m_Data;

		/// <summary>
		/// When true, FormDocumentChoice_Load runs Execute and closes the form instead of waiting
		/// for the user.
		/// </summary>
		private bool m_AutoMail;

		/// <summary>
		/// Command read by Execute, such as "Mail Relance" or "Print Facture"; it stays empty if
		/// InitForAction fails, so Execute then builds nothing.
		/// </summary>
		private string m_Action;

		private const string DIR_DOC = "DOC";

		private const string DIR_MODELE = "MODELE";

		/// <summary>
		/// Model folder listed by Init and filtered again by listBoxType_Click.
		/// </summary>
		private string m_DirPath;

		/// <summary>
		/// Outcome for the caller: 0 none, 1 no contact and 2 contact without mail (both from
		/// InitForAction), 3 a failed build in Execute.
		/// </summary>
		public int Error;

		/// <summary>
		/// Set by buttonCreate_Click and read through NewSale after the form closes.
		/// </summary>
		private bool m_NewSale;

		private YodaLib.RButton buttonQuit;

		private YodaLib.RButton buttonCreate;

		private System.Windows.Forms.Label labelModele;

		private System.Windows.Forms.ListBox listBoxModele;

		private System.Windows.Forms.Label label1;

		private YodaLib.RButton buttonModifier;

		private System.Windows.Forms.TextBox textBoxComment;

		private System.Windows.Forms.OpenFileDialog openFileDialog1;

		private YodaLib.RButton rButtonView;

		private System.Windows.Forms.CheckBox checkBoxPdf;

		private System.Windows.Forms.ListBox listBoxType;

		private System.Windows.Forms.Label labelType;

		private System.ComponentModel.IContainer components = null;

		public F_DocumentChoice()
		{
			this.m_Company = null;
			this.m_AutoMail = false;
			this.m_Action = "";
			this.m_DirPath = null;
			this.Error = 0;
			this.m_NewSale = false;
			this.InitializeComponent();
			this.Init();
		}

		/// <summary>
		/// Only enableCustomized changes anything: it sets the static CDocParams.m_Medicold flag
		/// for every later CDocParams, and no value passed here sets it back to false.
		/// </summary>
		public void SetFileNameFormat(YodaLib.CConfig.Custom val)
		{
			if (val == YodaLib.CConfig.Custom.enableCustomized)
			{
				YodaLib.CDocParams.m_Medicold = true;
			}
		}

		/// <summary>
		/// Creates the model folder if it is missing, then fills listBoxType with the distinct
		/// types found there; listBoxModele stays empty until a type is clicked.
		/// </summary>
		private void Init()
		{
			this.m_DirPath = YodaLib.CDocParams.GetPath("MODELE");
			if (!Directory.Exists(this.m_DirPath))
			{
				YodaExcelClass.InitModel(this.m_DirPath);
			}
			this.listBoxType.Items.Clear();
			System.Windows.Forms.ListBox fileList = new System.Windows.Forms.ListBox();
			SoltiFile.DirToList(fileList, this.m_DirPath, "*.*", true);
			for (int i = 0; i < fileList.Items.Count; i++)
			{
				string item = (string)fileList.Items[i];
				// The type is the text before the first '_', so "Lettre_Relance.doc" falls under
				// "Lettre", as listBoxType_Click and GetSelected read it. A file name without '_'
				// (such as "Lettre-Suivi.doc") becomes a type on its own, extension included.
				string[] strArrays = item.Split(new char[] { '_' });
				if (!this.listBoxType.Items.Contains(strArrays[0]))
				{
					this.listBoxType.Items.Add(strArrays[0]);
				}
			}
			this.InittoolTip();
		}

		/// <summary>
		/// Lists the files named "type_*" for the clicked type with the "type_" prefix removed, so
		/// "Lettre_Relance.doc" shows as "Relance.doc". When no such file exists, the type itself
		/// is the only entry, and GetSelected treats it as a complete file name.
		/// </summary>
		private void listBoxType_Click(object sender, System.EventArgs e)
		{
			string selectedItem = (string)this.listBoxType.SelectedItem;
			SoltiFile.DirToList(this.listBoxModele, this.m_DirPath, string.Concat(selectedItem, "_*.*"), true);
			for (int i = 0; i < this.listBoxModele.Items.Count; i++)
			{
				string item = (string)this.listBoxModele.Items[i];
				item = item.Replace(string.Concat(selectedItem, "_"), "");
				this.listBoxModele.Items[i] = item;
			}
			if (this.listBoxModele.Items.Count == 0)
			{
				this.listBoxModele.Items.Add(selectedItem);
			}
		}

		private void InittoolTip()
		{
			System.Windows.Forms.ToolTip toolTip = SoltiDesign.MyToolTip();
			toolTip.SetToolTip(this.buttonCreate, "Crée un nouveau document selon le modèle choisi\r\nVous devez saisir un commentaire pour accéder au bouton");
			toolTip.SetToolTip(this.buttonModifier, "Modifie le modèle");
			toolTip.SetToolTip(this.buttonQuit, "Abandonne sans créer de document");
			toolTip.SetToolTip(this.textBoxComment, "Commentaire personnel pour la base");
		}

		public void Set(ELMERIA.CCompany Comp, ELMERIA.CDocData Data)
		{
			this.m_Company = Comp;
			this.m_Data = Data;
		}

		/// <summary>
		/// Copies the model to FileName and opens the copy, with no placeholder replacement.
		/// Returns 0 on success and 2 if the copy or start throws; this File.Copy overload throws
		/// when FileName already exists, so an existing document is not overwritten.
		/// </summary>
		private int BuildTxt(string ModelFile, string FileName)
		{
			YodaExcelClass yodaExcelClass = new YodaExcelClass();
			int result = 1;
			try
			{
				File.Copy(ModelFile, FileName);
				SoltiProcess.Start(FileName, null);
				result = 0;
			}
			catch (System.Exception exception)
			{
				System.Windows.Forms.MessageBox.Show(exception.Message);
				result = 2;
			}
			return result;
		}

		private int BuildTxt(YodaLib.CDocParams Params)
		{
			return this.BuildTxt(Params.Model, Params.Path);
		}

		/// <summary>
		/// Returns 0 on success and 1 if the workbook could not be started; the PDF checkbox picks
		/// StartExcelDocument2 or StartExcelDocument, and placeholders are replaced only after
		/// ShowDocument.
		/// </summary>
		private int BuildExcel(string ModelFile, string FileName, string DocName)
		{
			YodaExcelClass yodaExcelClass = new YodaExcelClass();
			int result = 0;
			result = (this.checkBoxPdf.Checked ? yodaExcelClass.StartExcelDocument2(ModelFile, FileName, ".xls", false) : yodaExcelClass.StartExcelDocument(ModelFile, FileName));
			if (result != 0)
			{
				Solti.Local.MsgBox(string.Concat(new object[] { "Erreur (3): ", result, " à la création de ", FileName, " à partir de ", ModelFile }));
				System.Windows.Forms.MessageBox.Show(yodaExcelClass.m_Message);
				return 1;
			}
			yodaExcelClass.ShowDocument();
			yodaExcelClass.Replace2("§SOCIETE§", this.m_Company.Nom, true);
			yodaExcelClass.Replace2("§ADRESSE§", this.m_Company.adresse, true);
			yodaExcelClass.Replace2("§CP§", this.m_Company.cp, true);
			yodaExcelClass.Replace2("§VILLE§", this.m_Company.ville, true);
			yodaExcelClass.Replace2("§PAYS§", this.m_Company.pays, true);
			yodaExcelClass.Replace2("§NOM§", this.m_Data.Nom, true);
			yodaExcelClass.Replace2("§PRENOM§", this.m_Data.Prenom, true);
			yodaExcelClass.Replace2("§DATE§", System.DateTime.Now.ToShortDateString(), true);
			// §DATE30§ is today plus 30 days, in the same local short date format as §DATE§.
			yodaExcelClass.Replace2("§DATE30§", DateTime.Now.Add(new TimeSpan(30, 0, 0, 0)).ToShortDateString(), true);
			// Unlike the Word and Outlook builders, §FICHIER§ gets the document name without its
			// extension here.
			yodaExcelClass.Replace2("§FICHIER§", Path.GetFileNameWithoutExtension(DocName), true);
			yodaExcelClass.Replace2("§TELEPHONE1§", this.m_Data.Tel1, true);
			yodaExcelClass.Replace2("§TELEPHONE2§", this.m_Data.Tel2, true);
			yodaExcelClass.Replace2("§LISTES§", this.m_Data.Listes, true);
			yodaExcelClass.Replace2("§MAIL§", this.m_Data.Mail, true);
			yodaExcelClass.Replace2("§NOMBRE1§", this.m_Data.Nombre, true);
			SoltiProcess.BringToFront("Excel");
			if (this.checkBoxPdf.Checked)
			{
				// The .xlsx replacement must come first: "Devis.xlsx" becomes "Devis.pdf", whereas
				// replacing ".xls" first would leave "Devis.pdfx".
				FileName = FileName.Replace(".xlsx", ".pdf");
				FileName = FileName.Replace(".xls", ".pdf");
				yodaExcelClass.MakePdf(FileName);
				// With PDF on, the result comes from closing Excel after the PDF is written, and
				// the PDF is then opened; without it, Excel stays open and 0 is returned.
				result = yodaExcelClass.CloseExcelDocument(false);
				Tools.Launcher(FileName, true);
			}
			return result;
		}

		private int BuildExcel(YodaLib.CDocParams Params)
		{
			return this.BuildExcel(Params.Model, Params.Path, Params.FileName);
		}

		/// <summary>
		/// Copies the model, opens the copy in Word and fills the placeholders. The return value
		/// depends only on the copy: 2 if it throws, including when the target exists, otherwise 0.
		/// With Print true, false is passed to Open and the filled document is printed.
		/// </summary>
		private int BuildWord(string ModelFile, string FileName, string DocName, bool Print = false)
		{
			SoltiLib.SoltiWord soltiWord = new SoltiLib.SoltiWord();
			int result = 1;
			try
			{
				File.Copy(ModelFile, FileName);
				result = 0;
			}
			catch (System.Exception exception)
			{
				System.Windows.Forms.MessageBox.Show(exception.Message);
				result = 2;
			}
			if (result != 0)
			{
				return result;
			}
			if (!Print)
			{
				soltiWord.Open(FileName, true);
			}
			else
			{
				soltiWord.Open(FileName, false);
			}
			// No §PAYS§ or §DATE30§ is filled here, and §FICHIER§ receives DocName with its
			// extension.
			soltiWord.Replace("§SOCIETE§", this.m_Company.Nom);
			soltiWord.Replace("§ADRESSE§", this.m_Company.adresse);
			soltiWord.Replace("§CP§", this.m_Company.cp);
			soltiWord.Replace("§VILLE§", this.m_Company.ville);
			soltiWord.Replace("§NOM§", this.m_Data.Nom);
			soltiWord.Replace("§PRENOM§", this.m_Data.Prenom);
			soltiWord.Replace("§DATE§", System.DateTime.Now.ToShortDateString());
			soltiWord.Replace("§FICHIER§", DocName);
			soltiWord.Replace("§TELEPHONE1§", this.m_Data.Tel1);
			soltiWord.Replace("§TELEPHONE2§", this.m_Data.Tel2);
			soltiWord.Replace("§LISTES§", this.m_Data.Listes);
			soltiWord.Replace("§MAIL§", this.m_Data.Mail);
			soltiWord.Replace("§NOMBRE1§", this.m_Data.Nombre);
			if (Print)
			{
				soltiWord.Print();
			}
			SoltiProcess.BringToFront("WinWord");
			return result;
		}

		public int BuildWord(YodaLib.CDocParams Params, bool Auto)
		{
			return this.BuildWord(Params.Model, Params.Path, Params.FileName, Auto);
		}

		/// <summary>
		/// Ignores the model: it asks the user for a PDF file and copies that file to FileName.
		/// Returns 1 if the dialog is cancelled, 2 if the copy throws, else 0.
		/// </summary>
		private int BuildImage(string ModelFile, string FileName, string DocName)
		{
			this.openFileDialog1.Filter = "fichier pdf (*.pdf)|*.pdf";
			if (this.openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return 1;
			}
			ModelFile = this.openFileDialog1.FileName;
			int result = 1;
			try
			{
				File.Copy(ModelFile, FileName);
				result = 0;
			}
			catch (System.Exception exception)
			{
				System.Windows.Forms.MessageBox.Show(exception.Message);
				result = 2;
			}
			if (result != 0)
			{
				return result;
			}
			return result;
		}

		public int BuildImage(YodaLib.CDocParams Params)
		{
			return this.BuildImage(Params.Model, Params.Path, Params.FileName);
		}

		/// <summary>
		/// Static, so the company and contact data are passed in rather than read from the form.
		/// Copies the .msg model, opens it, addresses it to Data.Mail and fills placeholders only
		/// when ReplaceNeeded says so. Returns 2 on a copy failure, the Open code if nonzero, else
		/// 0.
		/// </summary>
		public static int BuildOutlook2(ELMERIA.CCompany Comp, string ModelFile, string FileName, string DocName, bool Auto, ELMERIA.CDocData Data)
		{
			Auto = false;
			SoltiOutlook soltiOutlook = new SoltiOutlook();
			int result = 1;
			try
			{
				File.Copy(ModelFile, FileName);
				result = 0;
			}
			catch (System.Exception exception)
			{
				System.Windows.Forms.MessageBox.Show(exception.Message);
				result = 2;
			}
			if (result != 0)
			{
				return result;
			}
			result = soltiOutlook.Open(FileName);
			if (result != 0)
			{
				return result;
			}
			if (!Auto)
			{
				soltiOutlook.Display();
			}
			soltiOutlook.SetTargetAddress(Data.Mail);
			if (soltiOutlook.ReplaceNeeded())
			{
				soltiOutlook.Replace("§SOCIETE§", Comp.Nom);
				soltiOutlook.Replace("§ADRESSE§", Comp.adresse);
				soltiOutlook.Replace("§CP§", Comp.cp);
				soltiOutlook.Replace("§VILLE§", Comp.ville);
				soltiOutlook.Replace("§NOM§", Data.Nom);
				soltiOutlook.Replace("§PRENOM§", Data.Prenom);
				soltiOutlook.Replace("§DATE§", System.DateTime.Now.ToShortDateString());
				soltiOutlook.Replace("§FICHIER§", DocName);
				soltiOutlook.Replace("§TELEPHONE1§", Data.Tel1);
				soltiOutlook.Replace("§TELEPHONE2§", Data.Tel2);
				soltiOutlook.Replace("§LISTES§", Data.Listes);
				soltiOutlook.Replace("§NOMBRE1§", Data.Nombre);
			}
			if (Auto)
			{
				soltiOutlook.Close();
			}
			if (!Auto)
			{
				Thread.Sleep(500);
				SoltiProcess.BringToFront("Outlook");
			}
			return result;
		}

		public int BuildOutlook(string ModelFile, string FileName, string DocName, bool Auto)
		{
			return F_DocumentChoice.BuildOutlook2(this.m_Company, ModelFile, FileName, DocName, Auto, this.m_Data);
		}

		public int BuildOutlook(YodaLib.CDocParams Doc, bool Auto)
		{
			return this.BuildOutlook(Doc.Model, Doc.Path, Doc.FileName, Auto);
		}

		/// <summary>
		/// Opens a database connection for one lookup; besides returning the first contact it
		/// overwrites m_Company with the company read for CompID, which InitForAction then uses for
		/// ca and pays.
		/// </summary>
		private ELMERIA.CContact GetFirstContact(int CompID)
		{
			LibSQL_YODA libSQLYODA = new LibSQL_YODA();
			libSQLYODA.SetYodaConnection(null);
			libSQLYODA.Open(null);
			this.m_Company = libSQLYODA.GetCompany(CompID);
			ELMERIA.CContact firstContact = libSQLYODA.GetFirstContact(CompID);
			libSQLYODA.Close();
			return firstContact;
		}

		/// <summary>
		/// Prepares an unattended run: the first contact must exist and have a valid mail, or Error
		/// becomes 1 or 2 and m_Action stays empty. m_AutoMail is set before these checks, so with
		/// Auto true the Load event still runs Execute, which then does nothing, and closes the
		/// form.
		/// </summary>
		public void InitForAction(bool Auto, int CompID, string Action)
		{
			this.m_AutoMail = Auto;
			ELMERIA.CContact firstContact = this.GetFirstContact(CompID);
			if (firstContact == null)
			{
				System.Windows.Forms.MessageBox.Show("Aucun contact pour cette société!");
				this.Error = 1;
				return;
			}
			if (!Tools.IsValidString(firstContact.mail))
			{
				System.Windows.Forms.MessageBox.Show("Pas de mail pour cette société!");
				this.Error = 2;
				return;
			}
			this.m_Data = new ELMERIA.CDocData(firstContact.nom, firstContact.prenom, firstContact.tel1, firstContact.tel2, firstContact.mail, firstContact.listes, this.m_Company.ca.ToString(), null, this.m_Company.pays);
			this.m_Action = Action;
		}

		/// <summary>
		/// Records the file name and the typed comment in the documents table and returns the Open
		/// or InsertDocument code. On a positive failure code the user is offered to create the
		/// table, which does not retry the insert. Only a successful insert calls Persistant.Add
		/// for "NextDocument.txt".
		/// </summary>
		private int SaveDocument(string MyFile)
		{
			LibSQL_YODA libSQLYODA = new LibSQL_YODA();
			ELMERIA.CDocument cDocument = new ELMERIA.CDocument(MyFile, "Description")
			{
				m_Description = this.textBoxComment.Text
			};
			libSQLYODA.SetYodaConnection(null);
			int result = libSQLYODA.Open(null);
			if (result == 0)
			{
				result = libSQLYODA.InsertDocument(cDocument);
				libSQLYODA.Close();
			}
			if (result != 0)
			{
				System.Windows.Forms.MessageBox.Show(libSQLYODA.ErrorMsg);
				System.Windows.Forms.MessageBox.Show(string.Concat("Impossible de créer le document ", MyFile));
				if (result > 0)
				{
					System.Windows.Forms.MessageBox.Show(libSQLYODA.ErrorMsg);
					if (Tools.MyQuestion(this, "Voulez-vous créer la table des documents ?", false))
					{
						libSQLYODA.Open(null);
						libSQLYODA.CreateTableDocuments();
						libSQLYODA.Close();
					}
				}
			}
			else
			{
				Persistant.Add("NextDocument.txt", 1);
			}
			return result;
		}

		private string GetSelected()
		{
			string selectedItem = (string)this.listBoxModele.SelectedItem;
			if (selectedItem == null)
			{
				System.Windows.Forms.MessageBox.Show("Choisissez un modèle de document");
				return null;
			}
			string selectedType = (string)this.listBoxType.SelectedItem;
			// Rebuilds the model file name from type and model, e.g. "Lettre" and "Relance.doc"
			// give "Lettre_Relance.doc". This name's extension later picks the builder in
			// CreateDoc. The one entry of a type with no "type_*" file is that file itself.
			if (selectedItem == selectedType) return selectedItem;
			return string.Concat(selectedType, "_", selectedItem);
		}

		public bool NewSale()
		{
			return this.m_NewSale;
		}

		/// <summary>
		/// Builds the document for a model file name from GetSelected and returns its CDocParams,
		/// or null if either the build or the database record fails.
		/// </summary>
		public YodaLib.CDocParams CreateDoc(string Model)
		{
			int result = 1;
			YodaLib.CDocParams cDocParam = new YodaLib.CDocParams(this.m_Company, Model);
			// GetExtension keeps the dot and the case, so "Relance.DOC" gives ".DOC", which
			// matches none of the lower-case branches below.
			string extension = Path.GetExtension(Model);
			// The model's extension picks the builder. For any other extension result stays 1, so an
			// error is shown and nothing is recorded.
			if (extension == ".txt")
			{
				result = this.BuildTxt(cDocParam);
			}
			else if (extension == ".xls")
			{
				result = this.BuildExcel(cDocParam);
			}
			else if (extension == ".xlsx")
			{
				result = this.BuildExcel(cDocParam);
			}
			else if (extension == ".doc")
			{
				// Word models chosen in the form are opened for editing, not printed.
				result = this.BuildWord(cDocParam, false);
			}
			else if (extension == ".msg")
			{
				result = this.BuildOutlook(cDocParam, false);
			}
			else if (extension == ".pdf")
			{
				result = this.BuildImage(cDocParam);
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("Ce type de fichier n'est pas pris en compte");
			}
			if (result != 0)
			{
				Solti.Local.MsgBox(string.Concat("Erreur à la création du fichier ", cDocParam.FileName));
				return null;
			}
			// The database record is written only once the file was built, so a failed build
			// leaves no entry.
			result = this.SaveDocument(cDocParam.FileName);
			if (result != 0)
			{
				return null;
			}
			return cDocParam;
		}

		/// <summary>
		/// The form closes only after a document is built and recorded; on failure it stays open
		/// for another try. A file name containing FACTURE or INVOICE in any case marks a new sale.
		/// </summary>
		private void buttonCreate_Click(object sender, System.EventArgs e)
		{
			string selected = this.GetSelected();
			if (selected == null)
			{
				return;
			}
			YodaLib.CDocParams cDocParam = this.CreateDoc(selected);
			if (cDocParam == null)
			{
				return;
			}
			string upper = cDocParam.FileName.ToUpper();
			if (upper.Contains("FACTURE") || upper.Contains("INVOICE"))
			{
				this.m_NewSale = true;
			}
			this.Close();
		}

		/// <summary>
		/// Opens the model file itself rather than a copy, so edits made here change every document
		/// built from it later.
		/// </summary>
		private void buttonModifier_Click(object sender, System.EventArgs e)
		{
			string selected = this.GetSelected();
			if (selected == null)
			{
				return;
			}
			// The name is appended directly, so the path from MyPath must end with a separator for
			// the file to be found.
			string modelPath = string.Concat(YodaLib.CDocParams.MyPath("MODELE"), selected);
			if (!File.Exists(modelPath))
			{
				System.Windows.Forms.MessageBox.Show(string.Concat("Le fichier ", modelPath, " n'existe pas"));
				return;
			}
			SoltiProcess.Start(modelPath, null);
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Runs the action stored by InitForAction: "Mail X" sends the model "X.msg" and "Print X"
		/// prints "X.doc" through BuildWord with Print true. Both checks run, so an action naming
		/// both builds both, and the later result and CDocParams decide what is saved.
		/// </summary>
		public void Execute()
		{
			int result = 1;
			YodaLib.CDocParams docParams = null;
			if (this.m_Action.Contains("Mail"))
			{
				string model = this.m_Action.Replace("Mail ", "");
				model = string.Concat(model, ".msg");
				docParams = new YodaLib.CDocParams(this.m_Company, model);
				result = this.BuildOutlook(docParams, true);
				if (result != 0)
				{
					System.Windows.Forms.MessageBox.Show("Erreur à l'envoi du mail");
					this.Error = 3;
				}
			}
			if (this.m_Action.Contains("Print"))
			{
				string model = this.m_Action.Replace("Print ", "");
				// An invoice model follows the contact's sector: "0" or "1" give FactureVDI, "4"
				// gives FactureBSM, and any other value, null included, gives FactureUMIH, so
				// "Print Facture" with sector "4" builds "FactureBSM.doc".
				if (model == "Facture")
				{
					string secteur = this.m_Data.Secteur;
					if (secteur == "0")
					{
						model = "FactureVDI";
					}
					else if (secteur == "1")
					{
						model = "FactureVDI";
					}
					else if (secteur == "4")
					{
						model = "FactureBSM";
					}
					else
					{
						model = "FactureUMIH";
					}
				}
				model = string.Concat(model, ".doc");
				docParams = new YodaLib.CDocParams(this.m_Company, model);
				result = this.BuildWord(docParams, true);
				if (result != 0)
				{
					System.Windows.Forms.MessageBox.Show("Erreur à la création du document");
					this.Error = 3;
				}
			}
			// Records only a successful build; a failed one has already set Error to 3.
			if (result == 0 && docParams != null)
			{
				result = this.SaveDocument(docParams.FileName);
			}
		}

		/// <summary>
		/// Restoring a stored true fires checkBoxPdf_CheckedChanged, which only writes the same
		/// value back. In auto mode the form closes during Load, so the user never interacts with
		/// it.
		/// </summary>
		private void FormDocumentChoice_Load(object sender, System.EventArgs e)
		{
			this.checkBoxPdf.Checked = Persistant2.GetBool("PdfDocument.txt");
			this.checkBoxPdf.Visible = YodaLib.CConfig.PDF != 0;
			if (!this.m_AutoMail)
			{
				YodaLib.CConfig.ChangeAppearance(this);
				return;
			}
			this.Execute();
			this.Close();
		}

		/// <summary>
		/// Shows the model without building anything: any path containing ".xls", .xlsx included,
		/// goes to the configured Excel viewer, and others go to the default program.
		/// </summary>
		private void rButtonView_Click(object sender, System.EventArgs e)
		{
			string selected = this.GetSelected();
			if (selected == null)
			{
				return;
			}
			string modelPath = string.Concat(YodaLib.CDocParams.MyPath("MODELE"), selected);
			if (modelPath.Contains(".xls"))
			{
				SoltiProcess.Start(YodaLib.CConfig.ExcelViewer, modelPath);
				return;
			}
			SoltiProcess.Start(modelPath, null);
		}

		/// <summary>
		/// Stores the choice so the next Load restores it; the checkbox also decides how BuildExcel
		/// starts the workbook and whether it exports a PDF.
		/// </summary>
		private void checkBoxPdf_CheckedChanged(object sender, System.EventArgs e)
		{
			Persistant2.SetBool("PdfDocument.txt", this.checkBoxPdf.Checked);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout and event wiring: Load runs FormDocumentChoice_Load, listBoxType reacts to Click
		/// rather than to selection changes, and ControlBox is off, so the title bar offers no
		/// close button and Quitter is the way out.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonQuit = new YodaLib.RButton();
			this.buttonCreate = new YodaLib.RButton();
			this.labelModele = new System.Windows.Forms.Label();
			this.listBoxModele = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonModifier = new YodaLib.RButton();
			this.textBoxComment = new System.Windows.Forms.TextBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.rButtonView = new YodaLib.RButton();
			this.checkBoxPdf = new System.Windows.Forms.CheckBox();
			this.listBoxType = new System.Windows.Forms.ListBox();
			this.labelType = new System.Windows.Forms.Label();
			base.SuspendLayout();
			this.buttonQuit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.buttonQuit.Location = new System.Drawing.Point(613, 406);
			this.buttonQuit.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.buttonQuit.Name = "buttonQuit";
			this.buttonQuit.Size = new System.Drawing.Size(133, 66);
			this.buttonQuit.TabIndex = 6;
			this.buttonQuit.Text = "Quitter";
			this.buttonQuit.UseVisualStyleBackColor = true;
			this.buttonQuit.Click += new System.EventHandler(this.buttonClose_Click);
			this.buttonCreate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.buttonCreate.Location = new System.Drawing.Point(613, 262);
			this.buttonCreate.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.buttonCreate.Name = "buttonCreate";
			this.buttonCreate.Size = new System.Drawing.Size(133, 60);
			this.buttonCreate.TabIndex = 43;
			this.buttonCreate.Text = "Créer";
			this.buttonCreate.UseVisualStyleBackColor = true;
			this.buttonCreate.Click += new System.EventHandler(this.buttonCreate_Click);
			this.labelModele.AutoSize = true;
			this.labelModele.Location = new System.Drawing.Point(267, 78);
			this.labelModele.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelModele.Name = "labelModele";
			this.labelModele.Size = new System.Drawing.Size(95, 29);
			this.labelModele.TabIndex = 44;
			this.labelModele.Text = "Modèle";
			this.listBoxModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.listBoxModele.FormattingEnabled = true;
			this.listBoxModele.ItemHeight = 25;
			this.listBoxModele.Location = new System.Drawing.Point(271, 118);
			this.listBoxModele.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.listBoxModele.Name = "listBoxModele";
			this.listBoxModele.Size = new System.Drawing.Size(302, 354);
			this.listBoxModele.TabIndex = 45;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(25, 11);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(158, 29);
			this.label1.TabIndex = 46;
			this.label1.Text = "Commentaire";
			this.buttonModifier.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.buttonModifier.Location = new System.Drawing.Point(613, 332);
			this.buttonModifier.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.buttonModifier.Name = "buttonModifier";
			this.buttonModifier.Size = new System.Drawing.Size(133, 64);
			this.buttonModifier.TabIndex = 48;
			this.buttonModifier.Text = "Modifier";
			this.buttonModifier.UseVisualStyleBackColor = true;
			this.buttonModifier.Click += new System.EventHandler(this.buttonModifier_Click);
			this.textBoxComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.textBoxComment.Location = new System.Drawing.Point(28, 39);
			this.textBoxComment.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.textBoxComment.Name = "textBoxComment";
			this.textBoxComment.Size = new System.Drawing.Size(461, 30);
			this.textBoxComment.TabIndex = 47;
			this.openFileDialog1.FileName = "*.*";
			this.rButtonView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.rButtonView.Location = new System.Drawing.Point(613, 192);
			this.rButtonView.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.rButtonView.Name = "rButtonView";
			this.rButtonView.Size = new System.Drawing.Size(133, 60);
			this.rButtonView.TabIndex = 49;
			this.rButtonView.Text = "Voir";
			this.rButtonView.UseVisualStyleBackColor = true;
			this.rButtonView.Click += new System.EventHandler(this.rButtonView_Click);
			this.checkBoxPdf.AutoSize = true;
			this.checkBoxPdf.Location = new System.Drawing.Point(613, 109);
			this.checkBoxPdf.Name = "checkBoxPdf";
			this.checkBoxPdf.Size = new System.Drawing.Size(87, 33);
			this.checkBoxPdf.TabIndex = 50;
			this.checkBoxPdf.Text = "PDF";
			this.checkBoxPdf.UseVisualStyleBackColor = true;
			this.checkBoxPdf.CheckedChanged += new System.EventHandler(this.checkBoxPdf_CheckedChanged);
			this.listBoxType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.listBoxType.FormattingEnabled = true;
			this.listBoxType.ItemHeight = 25;
			this.listBoxType.Location = new System.Drawing.Point(28, 118);
			this.listBoxType.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.listBoxType.Name = "listBoxType";
			this.listBoxType.Size = new System.Drawing.Size(224, 354);
			this.listBoxType.TabIndex = 51;
			this.listBoxType.Click += new System.EventHandler(this.listBoxType_Click);
			this.labelType.AutoSize = true;
			this.labelType.Location = new System.Drawing.Point(25, 78);
			this.labelType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(68, 29);
			this.labelType.TabIndex = 52;
			this.labelType.Text = "Type";
			base.AutoScaleDimensions = new System.Drawing.SizeF(14f, 29f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(780, 509);
			this.ControlBox = false;
			base.Controls.Add(this.labelType);
			base.Controls.Add(this.listBoxType);
			base.Controls.Add(this.checkBoxPdf);
			base.Controls.Add(this.rButtonView);
			base.Controls.Add(this.buttonModifier);
			base.Controls.Add(this.textBoxComment);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.listBoxModele);
			base.Controls.Add(this.labelModele);
			base.Controls.Add(this.buttonCreate);
			base.Controls.Add(this.buttonQuit);
			base.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			base.Name = "FormDocumentChoice";
			this.Text = "Création de document";
			base.Load += new System.EventHandler(this.FormDocumentChoice_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
