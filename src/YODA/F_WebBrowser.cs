/*
 * A browser window whose address is given by Set before it is shown. Its Load handler navigates
 * there once, so a later Set only changes the title. A null or empty address leaves the page
 * blank, and an exception from Navigate is shown in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace YODA
{
    /// <summary>
    /// Shows a web page (the external database, CConfig.ExternalDataBase) in a browser window.
    /// Where the system has no browser engine (Mono here) the window stays blank.
    /// </summary>
    public class F_WebBrowser : Form
    {
        private string m_Url = null;
        private WebBrowser webBrowser1;

        public F_WebBrowser()
        {
            InitializeComponent();
        }

        public void Set(string Url)
        {
            m_Url = Url;
            Text = Url;
        }

        private void F_WebBrowser_Load(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(m_Url)) return;
            try
            {
                webBrowser1.Navigate(m_Url);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Impossible d'ouvrir " + m_Url + "\r\n" + ex.Message);
            }
        }

        private void InitializeComponent()
        {
            this.webBrowser1 = new WebBrowser();
            this.SuspendLayout();
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.webBrowser1);
            this.Name = "F_WebBrowser";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Navigateur";
            this.Load += new EventHandler(this.F_WebBrowser_Load);
            this.ResumeLayout(false);
        }
    }
}
