/*
 * A Windows Forms panel of maintenance tools arranged in four group boxes, where each button's
 * Click handler does its own task on its own. Handlers that work on the database use the shared
 * m_GP object, and those that open it close it again when their work is done. Other handlers start
 * Notepad or Explorer on files in the working directory, copy the database file to a backup folder
 * read from yoda.ini, or rewrite a text file the user picks. Check results go to text or CSV files
 * in the working directory, which are then opened for the user. The SELTARIX group is hidden
 * unless that customization is configured.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using SoltiLib;
using SoltiSQL;

using YodaLib;
using YODA;

namespace ELMERIA
{
	public class UserControlToolsGen:UserControl
    {

		/// <summary>
		/// The one database object that all handlers share; it is opened and closed within a single
		/// click, so no connection is held between clicks.
		/// </summary>
		private LibSQL_YODA m_GP = new LibSQL_YODA();

		private GroupBox groupTools2;
		private RButton buttonArchives;
		private RButton buttonSQL;
		private RButton buttonDoublons;
		private GroupBox groupBoxParams;
		private RButton buttonColors;
		private RButton buttonConfig;
		private RButton buttonReset;
		private RButton buttonWebSELTARIX;
		private RButton buttonSpecial;
		private RButton buttonCash;
		private GroupBox groupBoxSeltarix;
		private OpenFileDialog openFileDialog1;
		private RButton buttonBackUp;
		private GroupBox groupBoxFiles;
		private RButton buttonFileFilter;
		private RButton buttonFiles;
		private RButton buttonLogs;
		private RButton buttonGeoCode;
		private RButton buttonMail;
		private RButton rButtonSales;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Built by SoltiDesign.MyToolTip rather than by the designer; its texts are assigned in
		/// the constructor.
		/// </summary>
		private ToolTip toolTip1 = SoltiLib.SoltiDesign.MyToolTip();

		/// <summary>
		/// Read only in the constructor, and it is initialised to true, so setting it after
		/// construction does not change the tooltips.
		/// </summary>
		public bool m_French = true;

		public UserControlToolsGen()
		{
			// Must come first: the buttons are null until InitializeComponent creates them, and
			// SetToolTip needs them.
			InitializeComponent();

			if (m_French)
			{
				toolTip1.SetToolTip(buttonConfig, "Edite le fichier de configuration");
				toolTip1.SetToolTip(buttonReset, "Relance l'application pour valider des changements de configuration");
				toolTip1.SetToolTip(buttonColors, "Définit les couleurs de l'interface");
				toolTip1.SetToolTip(buttonFiles, "Affiche les fichiers du dossier YODA");
				toolTip1.SetToolTip(buttonLogs, "Affiche le journal des actions effectuées");
				toolTip1.SetToolTip(buttonBackUp, "Sauvegarde de la base selon le paramètre [DIVERS]SAUVEGARDE");
				toolTip1.SetToolTip(buttonFileFilter, "Supprime les sauts de ligne inutiles dans un fichier");
				toolTip1.SetToolTip(buttonGeoCode, "Génère un fichier pour Google Map");
				toolTip1.SetToolTip(buttonArchives, "Effectue une archive des paramètres et des données");
				toolTip1.SetToolTip(buttonDoublons, "Recherche les sociétés en double");
				toolTip1.SetToolTip(buttonSQL, "Execute un fichier de requetes SQL");
				toolTip1.SetToolTip(buttonBackUp, "Effectue une sauvegarde complète");

			}
			else
			{
				toolTip1.SetToolTip(buttonBackUp, "BackUp of your base according to parameter [DIVERS]SAUVEGARDE");
				toolTip1.SetToolTip(buttonFileFilter, "Remove useless end of line");
			}

			// The SELTARIX tools are shown only when that customization is configured.
			if (CConfig.Customized != CConfig.Custom.SELTARIX) groupBoxSeltarix.Visible = false;
		}

		private void buttonConfig_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process notepad = new System.Diagnostics.Process();

			try
			{
				// The path is built from the current working directory, which need not be the
				// executable's folder. If Notepad cannot be started, the exception is caught and
				// shown below.
				System.Diagnostics.Process.Start("notepad.exe", Directory.GetCurrentDirectory() + "\\YODA.ini");
			}
			catch (Exception ex)
			{
				MessageBox.Show("Impossible d'ouvrir le fichier\r\n" + ex.Message);
			}
		}

		private void buttonReset_Click(object sender, EventArgs e)
		{
			if (SoltiLib.Tools.MyQuestion(this, "Voulez-vous relancer l'application", "Do you want to restart application"))
			{

				SoltiProcess.Suicide(this, "YODA");
				// Reached only after a yes answer to the question, which is asked in both
				// languages.
				Application.Exit();
			}
		}

		private void buttonColors_Click(object sender, EventArgs e)
		{
			ColorSelectForm form = new ColorSelectForm();
			form.InitField("FENETRES", "BOUTONS", "SOCIETES", "CONTACTS");

			// Seeds the form with this control's back colour and a button's colour, so it opens
			// showing the current scheme.
			form.SetColor(this.BackColor, this.buttonReset.BackColor);
			form.Set(this.ParentForm, "YODA");
			form.SetFormTexts("Couleur", "Choisir", "Quitter", "Enregistrer", "");

			form.ShowDialog();
		}

		private void buttonSQL_Click(object sender, EventArgs e)
		{


			if (openFileDialog1.ShowDialog() != DialogResult.OK) return;

			// The line count comes from ExecuteScript, and m_GP.ErrorMsg is appended to it as is.
			int count = SqlTools.ExecuteScript(m_GP, openFileDialog1.FileName);
			MessageBox.Show("Execution de " + count.ToString() + " lignes OK\r\n" + m_GP.ErrorMsg);

			return;
		}

		private void buttonSpecial_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			int err = 0;
			string FileName= "";

			// A return of 0 means a file was chosen and FileName was filled in. Any other value,
			// including 1, ends the handler.
			err = CImportCsv.SelectCsvFile(openFileDialog1, ref FileName);
			if (err == 1) return;
			if (err != 0) return;

			// Open returns an error code, and a positive value stops the import.
			err = m_GP.Open();
			if (err > 0) return;

			err = CImportCsv.LoadSpecial(FileName);

			m_GP.Close();
			Cursor.Current = Cursors.Default;
		}

		private void buttonWebSELTARIX_Click(object sender, EventArgs e)
        {
		}

		private void buttonCash_Click(object sender, EventArgs e)
        {
		}

        private void buttonDoublons_Click(object sender, EventArgs e)
		{
			if (!SoltiLib.Tools.MyQuestion(this, "Supprimer les contacts en double ?", false)) return;

			m_GP.Open();
			// Charge liste des IDs
			List<object> companyIds = m_GP.ExecuteReader("SELECT ID from t_societes");
			if (companyIds != null)
			{
				// pour chaque societe
				foreach (object companyId in companyIds)
				{
					// On cherche ls IDs des contacts
					List<object> contactIds = m_GP.ExecuteReader("SELECT ID from t_contacts WHERE id_societe =" + ((int)companyId).ToString() + " ORDER BY mail, ID");

					// Reset for each company, so duplicates are only looked for among the contacts
					// of one company.
					string mailpre = "xxx";
					// Charge liste des IDs des contacts 
					// Comparer les contacts 
					foreach(object contactId in contactIds)
					{
						// Example: contacts 4 "a", 9 "a" and 2 "b" come sorted as 4, 9, 2, and
						// only contact 9 is deleted.
						CContact contact = m_GP.GetContact((int)contactId);
						// The contacts come sorted by mail, so equal mails are consecutive and only
						// neighbours are compared; the oldest of them is kept. A contact without mail
						// is no duplicate.
						if(Tools.IsValidString2(contact.mail) && contact.mail == mailpre)
							m_GP.Delete("t_contacts", (uint)contact.id);
						
						// Updated even after a delete. With three equal mails in a row, the second
						// and third are both compared with that mail and both are removed.
						mailpre = contact.mail;
					}
				}
			}
			m_GP.Close();
		}

		private void buttonArchives_Click(object sender, EventArgs e)
		{
			YODA.F_SelectConfig form = new YODA.F_SelectConfig();
			form.SetColors(this.BackColor, this.buttonReset.BackColor);
			form.ShowDialog();
		}

		private void buttonBackUp_Click(object sender, EventArgs e)
		{
			int err = 1;

			DateTime dt = DateTime.Now;
			// Parts are not zero-padded: month 3 and day 5 give "_3_5", not "_03_05".
			string now = dt.Year.ToString() + "_" + dt.Month.ToString() + "_" + dt.Day.ToString();

			CSession session = new CSession();

			// Relative path, so yoda.ini is read from the working directory. The "Sauvegarde" key
			// in "Divers" names the target folder.
			session.Open(".\\yoda.ini");
			string Repertoire = session.GetValue("Divers", "Sauvegarde");
			// One file per day, so a second backup on the same day replaces the first.
			string Name = Repertoire + "\\YODA_" + now + ".mdb";
			try
			{
				// The base is copied beside the day's earlier backup first; that one is deleted
				// only once the copy is through, so that a failed copy leaves it in place.
				File.Copy(".\\Yoda.mdb", Name + ".tmp", true);
				// File.Delete does not throw when the file is missing, so the first backup of the
				// day goes through.
				File.Delete(Name);
				File.Move(Name + ".tmp", Name);
				err = 0;
			}
			catch (Exception ex)
			{
				MessageBox.Show("Sauvegarde " + Name + " impossible\r\n" + ex.Message);
				err = 2;
			}
			// err is 0 only when all three file steps succeeded; otherwise the error box has
			// already been shown.
			if (err == 0) MessageBox.Show("Sauvegarde " + Name + " OK");
		}

		private void buttonFiles_Click(object sender, EventArgs e)
		{
			Tools.Launcher("Explorer.exe", System.Environment.CurrentDirectory);
		}

		private void buttonLogs_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process notepad = new System.Diagnostics.Process();

			try
			{
				// Relative path: the log is read from the Temp folder under the working directory.
				System.Diagnostics.Process.Start("notepad.exe", ".\\Temp\\log.txt");
			}
			catch (Exception ex)
			{
				MessageBox.Show("Impossible d'ouvrir le fichier\r\n" + ex.Message);
			}
		}

		private void buttonFileFilter_Click(object sender, EventArgs e)
		{
			OpenFileDialog dialog = openFileDialog1;

			// Set on the shared dialog, so the filter stays in place for later uses of
			// openFileDialog1 unless they set their own.
			dialog.Filter = "Tous fichiers |*.*";
			if (dialog.ShowDialog() != DialogResult.OK) return;
			StreamReader input = new StreamReader(dialog.FileName);
			string Buffer = input.ReadToEnd();
			input.Close();
			// Each Replace collapses pairs of line breaks, not whole runs, so two passes are made.
			// A run of four CRLFs becomes two and then one, while a run of five becomes three and
			// then two.
			Buffer = Buffer.Replace("\r\n\r\n", "\r\n");
			Buffer = Buffer.Replace("\n\n", "\n");
			Buffer = Buffer.Replace("\r\r", "\r");
			Buffer = Buffer.Replace("\r\n\r\n", "\r\n");
			Buffer = Buffer.Replace("\n\n", "\n");
			Buffer = Buffer.Replace("\r\r", "\r");
			// The file is deleted first, so opening it in append mode writes a fresh file holding
			// only the filtered text.
			File.Delete(dialog.FileName);
			StreamWriter output = new StreamWriter(dialog.FileName, true);
			output.Write(Buffer);
			output.Close();
		}

		private void buttonGeoCode_Click(object sender, EventArgs e)
		{
			int okCount = 0, errorCount = 0;

			List<object> companyIds = new List<object>();
			int ret = m_GP.Open();
			if (ret != 0) m_GP.Error();
			// Only companies with a non-empty ville are considered.
			companyIds = m_GP.ExecuteReader("SELECT id from t_societes WHERE ville <> ''");
			Cursor.Current = Cursors.WaitCursor;

			StreamWriter output = new StreamWriter(".\\Geocodage.txt");

			foreach (object o in companyIds)
			{
				int id = (int)o;
				PointF coord = m_GP.GetCompanyCoordinates(id);

				// A company is skipped only when both coordinates are nonzero; a point with just
				// one zero coordinate is geocoded again.
				if ((coord.X != 0) && (coord.Y != 0)) continue;



				CCompany company = m_GP.GetCompany(id);
				ret = 0;
				// geocodage returns 0 on success. Each failure is listed in Geocodage.txt by id
				// and name.
				ret = FormTools.geocodage(m_GP, company);
				if (ret == 0) okCount++;
				else
				{
					output.WriteLine(company.id.ToString() + " " + company.Nom);
					// Post-increment: the test sees the count before it goes up, so the loop stops
					// at the 102nd failure and reports 102 errors.
					if (errorCount++ > 100) break;
				}
			}

			m_GP.Close();
			output.Close();
			Cursor.Current = Cursors.Default;

			MessageBox.Show(okCount.ToString() + " OK\r\n" + errorCount.ToString() + " erreurs");
			// The list is opened even when no failure was written to it.
			Tools.Launcher(".\\Geocodage.txt", true);
		}

		private void buttonMail_Click(object sender, EventArgs e)
		{

			int err = 0, cntsp = 0, cnterr = 0;
			string FileName = ".\\TEMP\\checkmails.txt";

			StreamWriter output = new StreamWriter(FileName);


			m_GP.Open();
			// Contacts are then scanned by id from 0 up to this value.
			int maxcontact = m_GP.GetMaxID("t_contacts");

			// Contacts are read by id from 0 to the highest id; ids that are missing come back
			// as null and are skipped.
			for (int i = 0; i <= maxcontact; i++)
			{
				CContact contact = m_GP.GetContact(i);
				if (contact == null) continue;

				if (Tools.IsValidString2(contact.mail))
				{
					// Spaces are removed and saved before the checks, so the checks below see the
					// cleaned address.
					if(contact.mail.Contains(" "))
                    {
						contact.mail = contact.mail.Replace(" ", "");
						m_GP.UpdateContact(contact);
						cntsp++;
					}
					
					// An address needs both "@" and ".": "a.b" fails here and "a@b" fails the next
					// test. The continue makes sure each bad address is written only once.
					if (!contact.mail.Contains("@"))
					{
						output.WriteLine(contact.mail);
						cnterr++;
						continue;
					}
					if (!contact.mail.Contains("."))
					{
						output.WriteLine(contact.mail);
						cnterr++;
						continue;
					}
				}
			}
			m_GP.Close();
			// Only the count of addresses with spaces removed goes into the file; the count of bad
			// addresses is not written.
			output.WriteLine(cntsp.ToString() + " caractères espace supprimés");
			output.Close();
			// The file is always written, but it is opened only if something was changed or
			// flagged.
			if ((cntsp+cnterr) != 0) Tools.Launcher(FileName, true);
		}

		private void DisplayResults(List<object> results, string FileName)
        {
			// When the list is empty, no file is written, so a file left by an earlier run stays
			// as it was.
			if(results.Count == 0)
            {
				Solti.Local.MsgBox("Aucune erreur", " No errors");
				return;
            }

			string line = "";
			int i = 0;
			// Relative name, so the file is created in the working directory and overwritten on
			// each run.
			StreamWriter sw = new StreamWriter(FileName);
			while (i<results.Count)
			{
				// Each result row takes three list entries in a row (id, nom, montant), so the
				// list length must be a multiple of three and the first two casts must match the
				// column types of the query; the amount may be any number.
				line += ((int)results[i++]).ToString() + ";";
				line += (string)results[i++] + ";";
				line += Convert.ToDouble(results[i++]).ToString() + ";";
				// Every line ends with a separator, for example "12;Dupont;150;".
				sw.WriteLine(line);
				line = "";
			}
			sw.Close();
			Tools.Launcher(FileName, true);
		}

		/// <summary>
		/// Liste des sociétés en cours de vente mais avec 
		/// un statut qui ne contient pas DETTE
		/// </summary>
		private void VentesEnCoursMaisPasDette()
		{
			int err = m_GP.Open();
			if (err != 0) m_GP.Error();

			// Selects the three columns DisplayResults reads for each row: id, name and amount.
			string request = "select t_societes.id, t_societes.nom, t_ventes.montant  ";
			request += " from t_ventes, t_societes" ;
			request += " where (id_societe = t_societes.id)";	
			// '%DET%' matches any status containing DET, such as DETTE.
			request += " AND ((reel=0) AND (status NOT LIKE '%DET%'))";

			List<object> results = m_GP.ExecuteReader(request);
			m_GP.Close();

			DisplayResults(results, "Erreur_PasStatutDette.csv");
		}


		/// <summary>
		/// Liste des sociétés avec statut DETTE
		/// qui n'ont pas de vente en cours
		/// </summary>
		private void DetteMaisPasVente()
		{
			int err = m_GP.Open();
			if (err != 0) m_GP.Error();

			// Companies whose status contains DET and that have no sale not yet paid (reel = 0),
			// including those with no sale at all; they have no amount in progress: 0.
			string request = "select t_societes.id, t_societes.nom, 0";
			request += " from t_societes";
			request += " where (NOT EXISTS (select id from t_ventes where (id_societe = t_societes.id) AND (reel = 0)))";
			request += " AND (status LIKE '%DET%')";

			List<object> results = m_GP.ExecuteReader(request);
			m_GP.Close();

			// A different file name from the other report, so running both keeps both outputs.
			DisplayResults(results, "Erreur_StatutPasVente.csv");
		}

		private void ButtonSales_Click(object sender, EventArgs e)
		{
			// The two reports run one after the other. Each one opens and closes m_GP itself and
			// shows either its own file or a "no errors" message.
			VentesEnCoursMaisPasDette();
			DetteMaisPasVente();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the four group boxes and their buttons, and wires each button's Click event to
		/// its handler. Layout is suspended while the controls are added and resumed at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupTools2 = new GroupBox();
			this.rButtonSales = new RButton();
			this.buttonMail = new RButton();
			this.buttonArchives = new RButton();
			this.buttonSQL = new RButton();
			this.buttonDoublons = new RButton();
			this.buttonBackUp = new RButton();
			this.groupBoxParams = new GroupBox();
			this.buttonColors = new RButton();
			this.buttonConfig = new RButton();
			this.buttonReset = new RButton();
			this.buttonWebSELTARIX = new RButton();
			this.buttonSpecial = new RButton();
			this.buttonCash = new RButton();
			this.groupBoxSeltarix = new GroupBox();
			this.openFileDialog1 = new OpenFileDialog();
			this.groupBoxFiles = new GroupBox();
			this.buttonGeoCode = new RButton();
			this.buttonFileFilter = new RButton();
			this.buttonFiles = new RButton();
			this.buttonLogs = new RButton();
			this.groupTools2.SuspendLayout();
			this.groupBoxParams.SuspendLayout();
			this.groupBoxSeltarix.SuspendLayout();
			this.groupBoxFiles.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupTools2
			// 
			this.groupTools2.Controls.Add(this.rButtonSales);
			this.groupTools2.Controls.Add(this.buttonMail);
			this.groupTools2.Controls.Add(this.buttonArchives);
			this.groupTools2.Controls.Add(this.buttonSQL);
			this.groupTools2.Controls.Add(this.buttonDoublons);
			this.groupTools2.Location = new Point(313, 23);
			this.groupTools2.Margin = new Padding(2, 2, 2, 2);
			this.groupTools2.Name = "groupTools2";
			this.groupTools2.Padding = new Padding(2, 2, 2, 2);
			this.groupTools2.Size = new Size(133, 252);
			this.groupTools2.TabIndex = 51;
			this.groupTools2.TabStop = false;
			this.groupTools2.Text = "Outils";
			// 
			// rButtonSales
			// 
			this.rButtonSales.Location = new Point(9, 202);
			this.rButtonSales.Name = "rButtonSales";
			this.rButtonSales.Size = new Size(112, 40);
			this.rButtonSales.TabIndex = 55;
			this.rButtonSales.Text = "Ventes";
			this.rButtonSales.UseVisualStyleBackColor = true;
			this.rButtonSales.Click += new EventHandler(this.ButtonSales_Click);
			// 
			// buttonMail
			// 
			this.buttonMail.Location = new Point(9, 157);
			this.buttonMail.Name = "buttonMail";
			this.buttonMail.Size = new Size(112, 40);
			this.buttonMail.TabIndex = 54;
			this.buttonMail.Text = "Verification  eMails";
			this.buttonMail.UseVisualStyleBackColor = true;
			this.buttonMail.Click += new EventHandler(this.buttonMail_Click);
			// 
			// buttonArchives
			// 
			this.buttonArchives.Location = new Point(9, 18);
			this.buttonArchives.Name = "buttonArchives";
			this.buttonArchives.Size = new Size(112, 40);
			this.buttonArchives.TabIndex = 42;
			this.buttonArchives.Text = "Archives";
			this.buttonArchives.UseVisualStyleBackColor = true;
			this.buttonArchives.Click += new EventHandler(this.buttonArchives_Click);
			// 
			// buttonSQL
			// 
			this.buttonSQL.Location = new Point(9, 110);
			this.buttonSQL.Name = "buttonSQL";
			this.buttonSQL.Size = new Size(112, 40);
			this.buttonSQL.TabIndex = 40;
			this.buttonSQL.Text = "Script SQL";
			this.buttonSQL.UseVisualStyleBackColor = true;
			this.buttonSQL.Click += new EventHandler(this.buttonSQL_Click);
			// 
			// buttonDoublons
			// 
			this.buttonDoublons.Location = new Point(9, 64);
			this.buttonDoublons.Name = "buttonDoublons";
			this.buttonDoublons.Size = new Size(112, 40);
			this.buttonDoublons.TabIndex = 41;
			this.buttonDoublons.Text = "Doublons";
			this.buttonDoublons.UseVisualStyleBackColor = true;
			this.buttonDoublons.Click += new EventHandler(this.buttonDoublons_Click);
			// 
			// buttonBackUp
			// 
			this.buttonBackUp.Location = new Point(12, 202);
			this.buttonBackUp.Name = "buttonBackUp";
			this.buttonBackUp.Size = new Size(112, 40);
			this.buttonBackUp.TabIndex = 52;
			this.buttonBackUp.Text = "Sauvegarder";
			this.buttonBackUp.UseVisualStyleBackColor = true;
			this.buttonBackUp.Click += new EventHandler(this.buttonBackUp_Click);
			// 
			// groupBoxParams
			// 
			this.groupBoxParams.Controls.Add(this.buttonColors);
			this.groupBoxParams.Controls.Add(this.buttonConfig);
			this.groupBoxParams.Controls.Add(this.buttonReset);
			this.groupBoxParams.Location = new Point(7, 23);
			this.groupBoxParams.Name = "groupBoxParams";
			this.groupBoxParams.Size = new Size(137, 161);
			this.groupBoxParams.TabIndex = 49;
			this.groupBoxParams.TabStop = false;
			this.groupBoxParams.Text = "Paramètres";
			// 
			// buttonColors
			// 
			this.buttonColors.Location = new Point(14, 111);
			this.buttonColors.Name = "buttonColors";
			this.buttonColors.Size = new Size(112, 40);
			this.buttonColors.TabIndex = 26;
			this.buttonColors.Text = "Couleurs";
			this.buttonColors.UseVisualStyleBackColor = true;
			this.buttonColors.Click += new EventHandler(this.buttonColors_Click);
			// 
			// buttonConfig
			// 
			this.buttonConfig.Location = new Point(14, 19);
			this.buttonConfig.Name = "buttonConfig";
			this.buttonConfig.Size = new Size(112, 40);
			this.buttonConfig.TabIndex = 24;
			this.buttonConfig.Text = "Configurer";
			this.buttonConfig.UseVisualStyleBackColor = true;
			this.buttonConfig.Click += new EventHandler(this.buttonConfig_Click);
			// 
			// buttonReset
			// 
			this.buttonReset.Location = new Point(14, 65);
			this.buttonReset.Name = "buttonReset";
			this.buttonReset.Size = new Size(112, 40);
			this.buttonReset.TabIndex = 25;
			this.buttonReset.Text = "Redémarrer";
			this.buttonReset.UseVisualStyleBackColor = true;
			this.buttonReset.Click += new EventHandler(this.buttonReset_Click);
			// 
			// buttonWebSELTARIX
			// 
			this.buttonWebSELTARIX.Location = new Point(12, 64);
			this.buttonWebSELTARIX.Name = "buttonWebSELTARIX";
			this.buttonWebSELTARIX.Size = new Size(112, 40);
			this.buttonWebSELTARIX.TabIndex = 32;
			this.buttonWebSELTARIX.Text = "Synchro Web";
			this.buttonWebSELTARIX.UseVisualStyleBackColor = true;
			this.buttonWebSELTARIX.Click += new EventHandler(this.buttonWebSELTARIX_Click);
			// 
			// buttonSpecial
			// 
			this.buttonSpecial.Location = new Point(12, 18);
			this.buttonSpecial.Name = "buttonSpecial";
			this.buttonSpecial.Size = new Size(112, 40);
			this.buttonSpecial.TabIndex = 30;
			this.buttonSpecial.Text = "Cotisations";
			this.buttonSpecial.UseVisualStyleBackColor = true;
			this.buttonSpecial.Click += new EventHandler(this.buttonSpecial_Click);
			// 
			// buttonCash
			// 
			this.buttonCash.Location = new Point(12, 110);
			this.buttonCash.Name = "buttonCash";
			this.buttonCash.Size = new Size(112, 40);
			this.buttonCash.TabIndex = 33;
			this.buttonCash.Text = "Ventes";
			this.buttonCash.UseVisualStyleBackColor = true;
			this.buttonCash.Click += new EventHandler(this.buttonCash_Click);
			// 
			// groupBoxSeltarix
			// 
			this.groupBoxSeltarix.Controls.Add(this.buttonCash);
			this.groupBoxSeltarix.Controls.Add(this.buttonSpecial);
			this.groupBoxSeltarix.Controls.Add(this.buttonWebSELTARIX);
			this.groupBoxSeltarix.Location = new Point(474, 23);
			this.groupBoxSeltarix.MinimumSize = new Size(140, 124);
			this.groupBoxSeltarix.Name = "groupBoxSeltarix";
			this.groupBoxSeltarix.Size = new Size(140, 161);
			this.groupBoxSeltarix.TabIndex = 50;
			this.groupBoxSeltarix.TabStop = false;
			this.groupBoxSeltarix.Text = "SELTARIX";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// groupBoxFiles
			// 
			this.groupBoxFiles.Controls.Add(this.buttonBackUp);
			this.groupBoxFiles.Controls.Add(this.buttonGeoCode);
			this.groupBoxFiles.Controls.Add(this.buttonFileFilter);
			this.groupBoxFiles.Controls.Add(this.buttonFiles);
			this.groupBoxFiles.Controls.Add(this.buttonLogs);
			this.groupBoxFiles.Location = new Point(162, 23);
			this.groupBoxFiles.Name = "groupBoxFiles";
			this.groupBoxFiles.Size = new Size(135, 252);
			this.groupBoxFiles.TabIndex = 52;
			this.groupBoxFiles.TabStop = false;
			this.groupBoxFiles.Text = "Fichiers";
			// 
			// buttonGeoCode
			// 
			this.buttonGeoCode.Location = new Point(12, 157);
			this.buttonGeoCode.Name = "buttonGeoCode";
			this.buttonGeoCode.Size = new Size(112, 40);
			this.buttonGeoCode.TabIndex = 53;
			this.buttonGeoCode.Text = "Géocodage";
			this.buttonGeoCode.UseVisualStyleBackColor = true;
			this.buttonGeoCode.Click += new EventHandler(this.buttonGeoCode_Click);
			// 
			// buttonFileFilter
			// 
			this.buttonFileFilter.Location = new Point(12, 111);
			this.buttonFileFilter.Name = "buttonFileFilter";
			this.buttonFileFilter.Size = new Size(112, 40);
			this.buttonFileFilter.TabIndex = 36;
			this.buttonFileFilter.Text = "FiltreFichier";
			this.buttonFileFilter.UseVisualStyleBackColor = true;
			this.buttonFileFilter.Click += new EventHandler(this.buttonFileFilter_Click);
			// 
			// buttonFiles
			// 
			this.buttonFiles.Location = new Point(12, 19);
			this.buttonFiles.Name = "buttonFiles";
			this.buttonFiles.Size = new Size(112, 40);
			this.buttonFiles.TabIndex = 35;
			this.buttonFiles.Text = "Explorer";
			this.buttonFiles.UseVisualStyleBackColor = true;
			this.buttonFiles.Click += new EventHandler(this.buttonFiles_Click);
			// 
			// buttonLogs
			// 
			this.buttonLogs.Location = new Point(11, 65);
			this.buttonLogs.Name = "buttonLogs";
			this.buttonLogs.Size = new Size(112, 40);
			this.buttonLogs.TabIndex = 34;
			this.buttonLogs.Text = "Logs";
			this.buttonLogs.UseVisualStyleBackColor = true;
			this.buttonLogs.Click += new EventHandler(this.buttonLogs_Click);
			// 
			// UserControlToolsGen
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxFiles);
			this.Controls.Add(this.groupTools2);
			this.Controls.Add(this.groupBoxSeltarix);
			this.Controls.Add(this.groupBoxParams);
			this.Margin = new Padding(2, 2, 2, 2);
			this.Name = "UserControlToolsGen";
			this.Size = new Size(656, 347);
			this.groupTools2.ResumeLayout(false);
			this.groupBoxParams.ResumeLayout(false);
			this.groupBoxSeltarix.ResumeLayout(false);
			this.groupBoxFiles.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
