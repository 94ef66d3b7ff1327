/*
 * Quick entry of a new company with an optional first contact. On load it fills the status list
 * with the distinct statuses of t_societes and defaults to "1.Prospect". Saving checks the name
 * and opens the connection, then refuses a name that already exists. It creates the company, reads
 * it back by name to get its id, and creates the contact linked to that id. Each return after a
 * successful Open closes the connection. On success the text boxes are cleared for the next entry
 * while the status is kept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ELMERIA;
using YodaLib;

namespace YODA
{
    /// <summary>
    /// Admission: enters a new company (a prospect, status "1.Prospect" by default) with its first
    /// contact, without opening the full company record. Several can be entered in a row.
    /// </summary>
    public class F_Prospect : Form
    {
        private LibSQL_YODA m_GP = null;

        private TextBox textBoxSociete, textBoxActivite, textBoxAdresse, textBoxCP, textBoxVille;
        private TextBox textBoxNom, textBoxPrenom, textBoxPoste, textBoxMail, textBoxTel;
        private ComboBox comboBoxStatus;
        private RButton buttonSave, buttonClose;

        public F_Prospect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before the form loads, since the Load handler uses m_GP.
        /// </summary>
        public void Set(LibSQL_YODA Lib)
        {
            m_GP = Lib;
        }

        private void F_Prospect_Load(object sender, EventArgs e)
        {
            CConfig.ChangeAppearance(this);
            m_GP.Open();
            m_GP.FillComboBox2(comboBoxStatus, "select distinct status from t_societes order by status", true);
            m_GP.Close();
            // The text is set instead of selecting an item, so the default shows even when no
            // company has that status yet.
            comboBoxStatus.Text = "1.Prospect";
        }

        /// <summary>Creates the company, then its contact when a name or mail is given.</summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            string Nom = textBoxSociete.Text.Trim();
            if (Nom == "")
            {
                MessageBox.Show("Entrez le nom de la société");
                return;
            }
            // Uppercasing happens before the duplicate check, so the lookup uses the same form
            // that will be stored.
            if (CConfig.UpperCase) Nom = Nom.ToUpper();

            int Ret = m_GP.Open();
            // Open results 0 and 2 both let the save go on; any other value is reported through
            // Error and stops it.
            if (Ret != 0 && Ret != 2)
            {
                m_GP.Error();
                return;
            }
            if (m_GP.GetCompanyByName(Nom) != null)
            {
                m_GP.Close();
                MessageBox.Show(Nom + " existe déjà");
                return;
            }
            CCompany Company = new CCompany();
            Company.Init();
            Company.Nom = Nom;
            Company.activite = textBoxActivite.Text.Trim();
            Company.adresse = textBoxAdresse.Text.Trim();
            Company.cp = textBoxCP.Text.Trim();
            Company.ville = textBoxVille.Text.Trim();
            Company.status = comboBoxStatus.Text.Trim();
            Ret = m_GP.CreateCompany(Company);
            // A contact is created only when a surname or a mail is given; a first name, job or
            // phone alone is not saved.
            if (Ret == 0 && (textBoxNom.Text.Trim() != "" || textBoxMail.Text.Trim() != ""))
            {
                // The new company's id is taken by looking the company up again by its name.
                Company = m_GP.GetCompanyByName(Nom);
                if (Company == null) { m_GP.Close(); MessageBox.Show(Nom + " introuvable après création"); return; }
                CContact Contact = new CContact();
                Contact.Init();
                Contact.id_societe = Company.id;
                Contact.nom = textBoxNom.Text.Trim();
                if (CConfig.UpperCase) Contact.nom = Contact.nom.ToUpper();
                Contact.prenom = textBoxPrenom.Text.Trim();
                Contact.poste = textBoxPoste.Text.Trim();
                // All spaces are removed from the mail, including inner ones, while the other
                // fields are only trimmed at their ends.
                Contact.mail = textBoxMail.Text.Replace(" ", "");
                Contact.tel1 = textBoxTel.Text.Trim();
                Ret = m_GP.CreateContact(Contact);
            }
            // Ret holds the last step's code. A failed company creation skips the contact. A
            // failed contact after a created company still reports the error and keeps the fields,
            // so saving again hits the "existe déjà" check.
            if (Ret != 0) m_GP.Error();
            m_GP.Close();
            if (Ret != 0) return;

            MessageBox.Show(Nom + " enregistrée");
            // The status combo is not in this list, so the chosen status carries over to the next
            // entry.
            foreach (TextBox Box in new TextBox[] { textBoxSociete, textBoxActivite, textBoxAdresse, textBoxCP, textBoxVille,
                textBoxNom, textBoxPrenom, textBoxPoste, textBoxMail, textBoxTel })
                Box.Text = "";
            textBoxSociete.Focus();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Puts a label and a 230-pixel text box on one row, the box 95 pixels right of X and the
        /// label 3 pixels lower to line up with the box text. It adds both to Controls and returns
        /// the box.
        /// </summary>
        private TextBox AddField(string Caption, int X, int Y)
        {
            Label L = new Label();
            L.Location = new Point(X, Y + 3);
            L.Size = new Size(90, 20);
            L.Text = Caption;
            TextBox Box = new TextBox();
            Box.Location = new Point(X + 95, Y);
            Box.Size = new Size(230, 22);
            Controls.Add(L);
            Controls.Add(Box);
            return Box;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            Label Title1 = new Label();
            Title1.Location = new Point(12, 10);
            Title1.Size = new Size(320, 20);
            Title1.Font = new Font(Title1.Font, FontStyle.Bold);
            Title1.Text = "Société";
            Label Title2 = new Label();
            Title2.Location = new Point(362, 10);
            Title2.Size = new Size(320, 20);
            Title2.Font = Title1.Font;
            Title2.Text = "Contact";
            this.Controls.Add(Title1);
            this.Controls.Add(Title2);
            this.textBoxSociete = AddField("Nom", 12, 40);
            this.textBoxActivite = AddField("Activité", 12, 70);
            this.textBoxAdresse = AddField("Adresse", 12, 100);
            this.textBoxCP = AddField("CP", 12, 130);
            this.textBoxVille = AddField("Ville", 12, 160);
            Label LabelStatus = new Label();
            LabelStatus.Location = new Point(12, 193);
            LabelStatus.Size = new Size(90, 20);
            LabelStatus.Text = "Statut";
            this.comboBoxStatus = new ComboBox();
            this.comboBoxStatus.Location = new Point(107, 190);
            this.comboBoxStatus.Size = new Size(230, 22);
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.Controls.Add(LabelStatus);
            this.Controls.Add(this.comboBoxStatus);
            this.textBoxNom = AddField("Nom", 362, 40);
            this.textBoxPrenom = AddField("Prénom", 362, 70);
            this.textBoxPoste = AddField("Poste", 362, 100);
            this.textBoxMail = AddField("Mail", 362, 130);
            this.textBoxTel = AddField("Téléphone", 362, 160);
            this.textBoxSociete.Name = "textBoxSociete";
            this.textBoxNom.Name = "textBoxNom";
            this.textBoxMail.Name = "textBoxMail";
            this.buttonSave = new RButton();
            this.buttonSave.Location = new Point(362, 230);
            this.buttonSave.Size = new Size(160, 34);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Text = "Enregistrer";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            this.buttonClose = new RButton();
            this.buttonClose.Location = new Point(527, 230);
            this.buttonClose.Size = new Size(160, 34);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Text = "Fermer";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonClose);
            this.ClientSize = new Size(700, 276);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "F_Prospect";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Admission";
            this.Load += new EventHandler(this.F_Prospect_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
