using System;
using System.Drawing;
using System.Windows.Forms;

namespace Solti
{
    /// <summary>
    /// French or English texts. Callers give both texts (french, english[, detail]); the static
    /// language flag picks one. French unless SetLocal(1) was called.
    /// </summary>
    public static class Local
    {
        static bool m_French = true;

        // Texts by number: { French, English }. 1-25 main window, 30-41 company card, 45-50 company fields.
        static readonly string[,] m_Texts =
        {
            { "", "" }, { "ID", "ID" }, { "Société", "Company" }, { "Activité", "Activity" }, { "Statut", "Status" },
            { "Contact", "Contact" }, { "Mail", "Mail" }, { "Pays", "Country" }, { "CP", "Zip" },
            { "Action", "Action" }, { "Partout", "Everywhere" }, { "CA", "Turnover" }, { "", "" }, { "", "" },
            { "", "" }, { "Aide", "Help" }, { "A faire", "To do" }, { "Imprimer", "Print" },
            { "Rafraichir", "Refresh" }, { "Nouveau", "New" }, { "Supprimer", "Delete" }, { "Exporter", "Export" },
            { "Requete", "Request" }, { "Outils", "Tools" }, { "eMailing", "eMailing" }, { "Quitter", "Quit" },
            { "", "" }, { "", "" }, { "", "" }, { "", "" }, { "Copier", "Copy" }, { "Supprimer", "Delete" },
            { "Photo", "Photo" }, { "Imprimer", "Print" }, { "Télephone", "Phone" }, { "Mail", "Mail" },
            { "Nouvelle \r\naction", "New \r\naction" }, { "Enregistrer", "Save" }, { "Fermer", "Close" },
            { "Actions", "Actions" }, { "Echanges", "Exchanges" }, { "Ventes", "Sales" }, { "", "" }, { "", "" },
            { "", "" }, { "Groupe", "Group" }, { "Société", "Company" }, { "Activité", "Activity" },
            { "CA", "Turnover" }, { "Effectif", "Headcount" }, { "Statut", "Status" }
        };

        /// <summary>0 = French, any other value = English.</summary>
        public static void SetLocal(int language) { m_French = language == 0; }

        public static bool IsFrench() { return m_French; }

        public static string Msg(string french, string english) { return m_French ? french : english; }

        /// <summary>The text number n in the current language ("" for an unknown number).</summary>
        public static string Text(int n)
        {
            if (n < 0 || n >= m_Texts.GetLength(0)) return "";
            return m_Texts[n, m_French ? 0 : 1];
        }

        public static void MsgBox(string text) { MessageBox.Show(text); }

        public static void MsgBox(string french, string english) { MessageBox.Show(Msg(french, english)); }

        /// <summary>The text in the current language followed by the detail (a name, a path, an error).</summary>
        public static void MsgBox(string french, string english, string detail)
        {
            MessageBox.Show(Msg(french, english) + detail);
        }

        /// <summary>A short note over the owner window that closes itself after a second.</summary>
        public static void Popup(Form owner, string text)
        {
            Form f = new Form
            {
                FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual,
                Size = new Size(160, 50), BackColor = Color.LightYellow, TopMost = true
            };
            f.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            f.Location = new Point(owner.Left + (owner.Width - f.Width) / 2, owner.Top + (owner.Height - f.Height) / 2);
            Timer timer = new Timer { Interval = 1000 };
            timer.Tick += (s, e) => { timer.Dispose(); f.Close(); };
            f.Show(owner);
            timer.Start();
        }
    }
}
