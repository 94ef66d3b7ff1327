using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SoltiLib
{
    /// <summary>
    /// Chooses the colours of the named fields (InitField) and saves them in the application's
    /// ini file (Set: app "YODA" -> .\yoda.ini), section APPARENCE, one key per field, the colour
    /// as a decimal RGB number (a field neither in the file nor chosen is not written). The first
    /// two fields are the window and button colours: SetColor gives their current values and
    /// Enregistrer applies them to the target window at once.
    /// </summary>
    public class ColorSelectForm : Form
    {
        const string SECTION = "APPARENCE";

        string[] m_Fields = new string[0];
        Color[] m_Colors = new Color[0];
        Color m_Back = SystemColors.Control, m_Buttons = SystemColors.Control;
        Form m_Target;
        string m_IniFile;
        string m_Choose = "Choisir", m_Quit = "Quitter", m_Save = "Enregistrer", m_Info = "";

        public ColorSelectForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Couleur";
        }

        /// <summary>The fields (ini keys), in order: window, buttons, then any others.</summary>
        public void InitField(params string[] fields)
        {
            m_Fields = fields;
        }

        /// <summary>The current window and button colours.</summary>
        public void SetColor(Color back, Color buttons)
        {
            // A colour taken from a control over a tab page can be transparent, which a form refuses.
            if (back.A == 255) m_Back = back;
            m_Buttons = buttons;
        }

        /// <summary>The window that takes the new colours and the application whose ini file keeps them.</summary>
        public void Set(Form target, string application)
        {
            m_Target = target;
            m_IniFile = Path.Combine(".", application.ToLowerInvariant() + ".ini");
        }

        public void SetFormTexts(string title, string choose, string quit, string save, string info)
        {
            Text = title;
            m_Choose = choose;
            m_Quit = quit;
            m_Save = save;
            m_Info = info;
        }

        protected override void OnLoad(EventArgs e)
        {
            CSession session = new CSession();
            session.Open(m_IniFile);
            m_Colors = new Color[m_Fields.Length];
            BackColor = m_Back;
            int y = 12;
            for (int i = 0; i < m_Fields.Length; i++)
            {
                int rgb;
                if (int.TryParse(session.GetValue(SECTION, m_Fields[i]), out rgb)) m_Colors[i] = Color.FromArgb(255, Color.FromArgb(rgb));
                else m_Colors[i] = i == 1 ? m_Buttons : (i == 0 ? m_Back : Color.Empty);

                Panel sample = new Panel { Location = new Point(130, y), Size = new Size(60, 24), BackColor = m_Colors[i], BorderStyle = BorderStyle.FixedSingle };
                Button choose = new Button { Text = m_Choose, Location = new Point(200, y), Size = new Size(90, 24), BackColor = m_Buttons };
                int index = i;
                choose.Click += (s, a) => Choose(index, sample);
                Controls.Add(new Label { Text = m_Fields[i], Location = new Point(12, y + 4), AutoSize = true });
                Controls.Add(sample);
                Controls.Add(choose);
                y += 32;
            }
            if (!string.IsNullOrEmpty(m_Info))
            {
                Controls.Add(new Label { Text = m_Info, Location = new Point(12, y), Size = new Size(278, 32) });
                y += 36;
            }
            Button save = new Button { Text = m_Save, Location = new Point(100, y + 8), Size = new Size(90, 28), BackColor = m_Buttons };
            Button quit = new Button { Text = m_Quit, Location = new Point(200, y + 8), Size = new Size(90, 28), BackColor = m_Buttons, DialogResult = DialogResult.Cancel };
            save.Click += (s, a) => Save();
            Controls.Add(save);
            Controls.Add(quit);
            CancelButton = quit;
            ClientSize = new Size(302, y + 48);
            base.OnLoad(e);
        }

        void Choose(int index, Panel sample)
        {
            using (ColorDialog dialog = new ColorDialog { Color = m_Colors[index], FullOpen = true })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                m_Colors[index] = sample.BackColor = dialog.Color;
            }
        }

        void Save()
        {
            CSession session = new CSession();
            session.Open(m_IniFile);
            for (int i = 0; i < m_Fields.Length; i++)
                if (!m_Colors[i].IsEmpty) session.Set(SECTION, m_Fields[i], (m_Colors[i].ToArgb() & 0xFFFFFF).ToString());
            if (session.Save() != 0)
            {
                MessageBox.Show(Solti.Local.Msg("Impossible d'enregistrer ", "Cannot save ") + m_IniFile);
                return;
            }
            if (m_Target != null)
            {
                if (m_Colors.Length > 0) m_Target.BackColor = m_Colors[0];
                if (m_Colors.Length > 1) ColorButtons(m_Target.Controls, m_Colors[1]);
            }
            DialogResult = DialogResult.OK;
        }

        static void ColorButtons(Control.ControlCollection controls, Color color)
        {
            foreach (Control control in controls)
            {
                if (control is Button) control.BackColor = color;
                ColorButtons(control.Controls, color);
            }
        }
    }
}
