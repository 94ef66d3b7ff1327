/*
 * Builds a mailing address list through a FormTools instance made on first use and kept until the
 * dialog closes. Sélection hands the five list boxes A to E to SelectionMailing; Tous les contacts
 * refreshes FormTools and calls ExportMail. Both clear m_MailsFile first, then show the returned
 * count and the text of the file named there. The shown addresses can be copied as one
 * ';'-separated string, and the file opened with its default program.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SoltiLib;
using YodaLib;

namespace ELMERIA
{
    /// <summary>
    /// eMailing: gathers the mail addresses of the contacts on the mailing lists A to E
    /// (t_contacts.listes) or of the tools window's contact grid, through FormTools, into
    /// .\Mailing.csv (FormTools.m_MailsFile). The addresses are shown, can be copied for a mail's
    /// Bcc field, and the file can be opened.
    /// </summary>
    public class F_Mailing : Form
    {
        private FormTools m_Tools = null;

        private CheckBox[] m_Lists;
        private Label labelCount;
        private TextBox textBoxMails;
        private RButton buttonSelect, buttonAll, buttonCopy, buttonOpen, buttonClose;

        public F_Mailing()
        {
            InitializeComponent();
            CConfig.ChangeAppearance(this);
        }

        FormTools ToolsForm()
        {
            // One FormTools is reused by every button and disposed when the dialog closes.
            if (m_Tools == null) m_Tools = new FormTools();
            return m_Tools;
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            // At least one of the five lists must be ticked.
            if (!(m_Lists[0].Checked || m_Lists[1].Checked || m_Lists[2].Checked || m_Lists[3].Checked || m_Lists[4].Checked))
            {
                MessageBox.Show("Choisissez au moins une liste");
                return;
            }
            FormTools T = ToolsForm();
            // Cleared so a name left from an earlier run is not shown when this run writes no
            // file.
            T.m_MailsFile = "";
            int Count = T.SelectionMailing(m_Lists[0].Checked, m_Lists[1].Checked, m_Lists[2].Checked, m_Lists[3].Checked, m_Lists[4].Checked);
            ShowMails(Count, T.m_MailsFile);
        }

        private void buttonAll_Click(object sender, EventArgs e)
        {
            FormTools T = ToolsForm();
            T.RefreshAll();
            T.m_MailsFile = "";
            int Count = T.ExportMail();
            ShowMails(Count, T.m_MailsFile);
        }

        private void ShowMails(int Count, string FileName)
        {
            labelCount.Text = Count.ToString() + " adresse(s)";
            textBoxMails.Text = "";
            // The box stays empty unless the count is above 0 and the named file exists.
            if (Count > 0 && Tools.IsValidString(FileName) && File.Exists(FileName))
                textBoxMails.Text = File.ReadAllText(FileName);
        }

        private void buttonCopy_Click(object sender, EventArgs e)
        {
            // Lines are joined with ';', the ends trimmed and doubled separators collapsed, e.g.
            // "a@x", "", "b@y" give "a@x;b@y".
            string Mails = string.Join(";", textBoxMails.Lines).Trim(';');
            while (Mails.Contains(";;")) Mails = Mails.Replace(";;", ";");
            if (Mails == "") return;
            Clipboard.SetText(Mails);
            MessageBox.Show("Adresses copiées");
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            // m_Tools is null until a list has been built, so there is no file to open.
            if (m_Tools == null || !File.Exists(m_Tools.m_MailsFile))
            {
                MessageBox.Show("Pas de fichier de mailing");
                return;
            }
            Tools.Launcher(m_Tools.m_MailsFile, true);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void F_Mailing_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_Tools != null) m_Tools.Dispose();
        }

        /// <summary>
        /// Every button goes in the right-hand column at x 300, with the given height, and is added
        /// to the form.
        /// </summary>
        private RButton NewButton(string Text, int Y, EventHandler Click)
        {
            RButton B = new RButton();
            B.Location = new Point(300, Y);
            B.Size = new Size(150, 34);
            B.Text = Text;
            B.UseVisualStyleBackColor = true;
            B.Click += Click;
            Controls.Add(B);
            return B;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            Label Title = new Label();
            Title.Location = new Point(12, 12);
            Title.Size = new Size(270, 20);
            Title.Text = "Listes de mailing";
            this.Controls.Add(Title);
            this.m_Lists = new CheckBox[5];
            for (int i = 0; i < 5; i++)
            {
                CheckBox C = new CheckBox();
                C.Location = new Point(12 + 54 * i, 36);
                C.Size = new Size(50, 24);
                C.Text = ((char)('A' + i)).ToString();
                C.Name = "checkBoxList" + C.Text;
                this.m_Lists[i] = C;
                this.Controls.Add(C);
            }
            this.labelCount = new Label();
            this.labelCount.Location = new Point(12, 68);
            this.labelCount.Size = new Size(270, 20);
            this.labelCount.Name = "labelCount";
            this.labelCount.Text = "";
            this.textBoxMails = new TextBox();
            this.textBoxMails.Location = new Point(12, 92);
            this.textBoxMails.Size = new Size(270, 260);
            this.textBoxMails.Multiline = true;
            this.textBoxMails.ReadOnly = true;
            this.textBoxMails.ScrollBars = ScrollBars.Vertical;
            this.textBoxMails.Name = "textBoxMails";
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.textBoxMails);
            this.buttonSelect = NewButton("Sélection", 36, new EventHandler(this.buttonSelect_Click));
            this.buttonAll = NewButton("Tous les contacts", 76, new EventHandler(this.buttonAll_Click));
            this.buttonCopy = NewButton("Copier", 136, new EventHandler(this.buttonCopy_Click));
            this.buttonOpen = NewButton("Ouvrir le fichier", 176, new EventHandler(this.buttonOpen_Click));
            this.buttonClose = NewButton("Fermer", 318, new EventHandler(this.buttonClose_Click));
            this.buttonSelect.Name = "buttonSelect";
            this.buttonAll.Name = "buttonAll";
            this.buttonCopy.Name = "buttonCopy";
            this.buttonOpen.Name = "buttonOpen";
            this.buttonClose.Name = "buttonClose";
            this.ClientSize = new Size(462, 364);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "F_Mailing";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "eMailing";
            this.FormClosed += new FormClosedEventHandler(this.F_Mailing_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
