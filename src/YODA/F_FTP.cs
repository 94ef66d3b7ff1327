/*
 * Uploads files to an FTP folder with FtpWebRequest. Set stores the source path, the folder URL
 * and the account, and shows the source and target in the label; Set must run before any send. The
 * send button turns a folder into its top-level files and hands each one to SendFile. SendFile
 * builds the target URL, uploads the file and writes the server reply or the error to the log box.
 * It returns 0 or 1, so the caller counts failures by adding up the results.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Solti;
using SoltiLib;
using YodaLib;

namespace YODA
{
    /// <summary>
    /// FTP upload (FtpWebRequest). Set gives a file or a folder (every file of it is sent), the
    /// target folder URL (ftp://host[:port]/folder) and the account; no user means anonymous.
    /// The window sends on "Envoyer"; SendFile sends one file without the window.
    /// </summary>
    public class F_FTP : Form
    {
        string m_Path, m_Url, m_User, m_Pass;

        private Label labelInfo;
        private TextBox textBoxLog;
        private RButton buttonSend;
        private RButton buttonClose;

        public F_FTP()
        {
            InitializeComponent();
            CConfig.ChangeAppearance(this);
        }

        public void Set(string Path, string Url, string User, string Pass)
        {
            m_Path = Path;
            m_Url = Url;
            m_User = User;
            m_Pass = Pass;
            labelInfo.Text = "Envoi de " + Path + "\r\nvers " + Url;
        }

        /// <summary>Sends one file into the Set folder URL; 0 = sent, 1 = failed (reason in the log).</summary>
        public int SendFile(string FileName)
        {
            string Target = (m_Url ?? "").TrimEnd('/') + "/" + Path.GetFileName(FileName);
            try
            {
                FtpWebRequest Request = (FtpWebRequest)WebRequest.Create(Target);
                Request.Method = WebRequestMethods.Ftp.UploadFile;
                if (Tools.IsValidString(m_User)) Request.Credentials = new NetworkCredential(m_User, m_Pass);
                // The whole file is read first so ContentLength can be set before the request
                // stream opens; the entire file is held in memory.
                byte[] Data = File.ReadAllBytes(FileName);
                Request.ContentLength = Data.Length;
                using (Stream S = Request.GetRequestStream()) S.Write(Data, 0, Data.Length);
                // The reply is requested only after the using above has closed the request stream.
                using (FtpWebResponse Response = (FtpWebResponse)Request.GetResponse())
                    Log(Target + " : " + Response.StatusDescription);
                return 0;
            }
            catch (Exception Exp)
            {
                Log(Target + " : " + Exp.Message);
                // When SendFile is called without the window shown, nobody sees the log, so the
                // error also goes to a message box.
                if (!Visible) MessageBox.Show("Envoi FTP impossible : " + Target + "\r\n" + Exp.Message);
                return 1;
            }
        }

        void Log(string Text)
        {
            textBoxLog.AppendText(Text.Trim() + "\r\n");
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            // Subfolders are not sent. A path that is not an existing folder is sent as one file,
            // so a missing file fails in SendFile and counts as one error.
            string[] Files = Directory.Exists(m_Path) ? Directory.GetFiles(m_Path) : new string[] { m_Path };
            int Errors = 0;
            Cursor.Current = Cursors.WaitCursor;
            foreach (string FileName in Files) Errors += SendFile(FileName);
            Cursor.Current = Cursors.Default;
            // Successes are derived from the error count: 5 files with 2 errors logs "3 fichier(s)
            // envoyé(s), 2 erreur(s)".
            Log((Files.Length - Errors).ToString() + " fichier(s) envoyé(s), " + Errors.ToString() + " erreur(s)");
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.labelInfo = new Label();
            this.textBoxLog = new TextBox();
            this.buttonSend = new RButton();
            this.buttonClose = new RButton();
            this.SuspendLayout();
            this.labelInfo.Location = new Point(12, 9);
            this.labelInfo.Size = new Size(560, 40);
            this.textBoxLog.Location = new Point(12, 55);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = ScrollBars.Vertical;
            this.textBoxLog.Size = new Size(450, 200);
            this.buttonSend.Location = new Point(475, 55);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new Size(97, 44);
            this.buttonSend.Text = "Envoyer";
            this.buttonSend.Click += new EventHandler(this.buttonSend_Click);
            this.buttonClose.Location = new Point(475, 211);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(97, 44);
            this.buttonClose.Text = "Fermer";
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            this.ClientSize = new Size(584, 267);
            this.Controls.AddRange(new Control[] { this.labelInfo, this.textBoxLog, this.buttonSend, this.buttonClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "F_FTP";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Envoi FTP";
            this.ResumeLayout(false);
        }
    }
}
