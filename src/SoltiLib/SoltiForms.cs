using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Solti;

namespace SoltiLib
{
    /// <summary>Common looks of the windows.</summary>
    public static class SoltiDesign
    {
        /// <summary>A tooltip that shows at once and stays 10 s.</summary>
        public static ToolTip MyToolTip()
        {
            return new ToolTip { InitialDelay = 300, ReshowDelay = 100, AutoPopDelay = 10000, ShowAlways = true };
        }

        /// <summary>Shows the form modally, centred on its owner.</summary>
        public static DialogResult ShowForm(Form owner, Form form)
        {
            form.StartPosition = FormStartPosition.CenterParent;
            return form.ShowDialog(owner);
        }
    }

    /// <summary>A small modal box that asks for one line of text.</summary>
    public class SoltiMessageForm : Form
    {
        /// <summary>True: a Cancel button is shown too.</summary>
        public bool m_Cancel;
        readonly Label m_Label = new Label { Location = new Point(12, 12), Size = new Size(376, 36) };
        readonly TextBox m_Text = new TextBox { Location = new Point(12, 52), Width = 376 };
        readonly Button m_OK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(232, 84) };
        readonly Button m_CancelButton = new Button { Text = Local.Msg("Annuler", "Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(313, 84) };

        public SoltiMessageForm()
        {
            ClientSize = new Size(400, 118);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { m_Label, m_Text, m_OK, m_CancelButton });
            AcceptButton = m_OK;
            CancelButton = m_CancelButton;
        }

        public void SetColors(Color back, Color buttons)
        {
            BackColor = back;
            m_OK.BackColor = m_CancelButton.BackColor = buttons;
        }

        /// <summary>Asks for the text; returns it, or "" when the box is cancelled or closed
        /// (DialogResult tells which).</summary>
        public string GetString(string prompt, string text)
        {
            return Ask(prompt, text) ? m_Text.Text : "";
        }

        /// <summary>Asks for the text; returns it, or the text given when the box is cancelled or closed.</summary>
        public string GetString2(string prompt, string text)
        {
            return Ask(prompt, text) ? m_Text.Text : text;
        }

        bool Ask(string prompt, string text)
        {
            Text = prompt;
            m_Label.Text = prompt;
            m_Text.Text = text ?? "";
            m_CancelButton.Visible = m_Cancel;
            return ShowDialog() == DialogResult.OK;
        }
    }

    /// <summary>A modal list to pick one item among several (double-click or OK).</summary>
    public class SoltiSelectForm : Form
    {
        readonly ListBox m_List = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        readonly Button m_OK = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };

        public SoltiSelectForm()
        {
            ClientSize = new Size(360, 240);
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            Text = Local.Msg("Choisissez", "Choose");
            Controls.Add(m_List);
            Controls.Add(m_OK);
            AcceptButton = m_OK;
            m_List.DoubleClick += (s, e) => { if (m_List.SelectedIndex >= 0) DialogResult = DialogResult.OK; };
        }

        public void Set(string[] items) { m_List.Items.Clear(); m_List.Items.AddRange(items); }

        public void Set(List<string> items) { Set(items.ToArray()); }

        /// <summary>Takes the colours of the calling window.</summary>
        public void SetColors(Form form) { BackColor = m_OK.BackColor = form.BackColor; }

        /// <summary>The index of the chosen item; -1 when none was chosen or the box was closed.</summary>
        public int GetResult() { return DialogResult == DialogResult.OK ? m_List.SelectedIndex : -1; }

        /// <summary>The chosen item; null when none.</summary>
        public string GetString() { int i = GetResult(); return i < 0 ? null : (string)m_List.Items[i]; }
    }

    /// <summary>
    /// The help window: the manual (PDF), the web site, and with Set(..., true) the backup of
    /// the base, the settings file and the update (an update package and the script that installs it).
    /// </summary>
    public class SoltiHelp : Form
    {
        string m_Pdf, m_Site, m_Base, m_Ini, m_MajZip, m_MajBat;
        bool m_French = Local.IsFrench();
        Color m_ButtonColor = SystemColors.Control;
        readonly FlowLayoutPanel m_Panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(12) };

        public SoltiHelp()
        {
            ClientSize = new Size(300, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(m_Panel);
        }

        public void SetFrenchTexts(bool french) { m_French = french; }

        /// <summary>The manual, the site, and (ShowTools) the base and settings files offered.</summary>
        public void Set(string pdf, string site, string dataBase = null, string ini = null, bool ShowTools = false)
        {
            m_Pdf = pdf;
            m_Site = site;
            m_Base = ShowTools ? dataBase : null;
            m_Ini = ShowTools ? ini : null;
        }

        public void SetColors(Color back, Color buttons)
        {
            BackColor = back;
            m_ButtonColor = buttons;
        }

        /// <summary>The update package and the script run to install it.</summary>
        public void SetMajFile(string zip, string bat) { m_MajZip = zip; m_MajBat = bat; }

        /// <summary>Opens the manual with the PDF reader.</summary>
        public void ShowPDF()
        {
            if (SoltiProcess.Start(m_Pdf) != 0) MessageBox.Show(T("Impossible d'ouvrir ", "Cannot open ") + m_Pdf);
        }

        protected override void OnLoad(EventArgs e)
        {
            Text = T("Aide", "Help");
            AddButton(T("Manuel (PDF)", "Manual (PDF)"), ShowPDF);
            if (!string.IsNullOrEmpty(m_Site)) AddButton(T("Site Internet", "Web site"), () => SoltiLib.Tools.Launcher(m_Site));
            if (m_Base != null) AddButton(T("Sauvegarder la base", "Save the data base"), () => MessageBox.Show(
                SoltiBackup.SauvegardeAlways(m_Base) == 0 ? T("Base sauvegardée", "Data base saved") : T("Impossible de sauvegarder ", "Cannot save ") + m_Base));
            if (m_Ini != null) AddButton(T("Paramètres ", "Settings ") + m_Ini, () => SoltiLib.Tools.Launcher("notepad.exe", m_Ini));
            if (m_MajBat != null) AddButton(T("Mise à jour", "Update"), RunUpdate);
            AddButton(T("Fermer", "Close"), Close);
            base.OnLoad(e);
        }

        // The script installs the package (it runs only when the package is there) once YODA has quit.
        void RunUpdate()
        {
            if (!File.Exists(SoltiFile.Native(m_MajZip))) { MessageBox.Show(T("Fichier de mise à jour absent : ", "Update file missing: ") + m_MajZip); return; }
            if (SoltiProcess.Start(m_MajBat, m_MajZip) == 0) Application.Exit();
            else MessageBox.Show(T("Impossible de lancer ", "Cannot start ") + m_MajBat);
        }

        void AddButton(string text, Action action)
        {
            Button b = new Button { Text = text, Size = new Size(270, 30), BackColor = m_ButtonColor };
            b.Click += (s, e) => action();
            m_Panel.Controls.Add(b);
        }

        string T(string french, string english) { return m_French ? french : english; }
    }
}
