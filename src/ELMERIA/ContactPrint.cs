using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using SoltiSQL;

namespace ELMERIA
{
    /// <summary>
    /// Prints a company record on the default printer: the company, its contacts, its documents
    /// (exchanges) and its actions journal, as the record's grids show them.
    /// </summary>
    public static class ContactPrint
    {
        static Font m_Font = null;
        static Font m_TitleFont = null;
        static PrintDocument m_Document = null;
        static List<string> m_Lines = new List<string>();
        static int m_Next = 0;

        /// <summary>Fonts and the print document; Print calls it when needed.</summary>
        public static void Init()
        {
            if (m_Document != null) return;
            m_Font = new Font("Arial", 10);
            m_TitleFont = new Font("Arial", 14, FontStyle.Bold);
            m_Document = new PrintDocument();
            m_Document.PrintController = new StandardPrintController();
            m_Document.PrintPage += new PrintPageEventHandler(PrintPage);
        }

        /// <summary>0 = printed, 1 = no printer or printing error (after a message).</summary>
        public static int Print(DataGridView Contacts, DataGridView Exchanges, CCompany Company, LibSQL Prod, string Actions)
        {
            if (Company == null) return 1;
            Init();
            m_Lines.Clear();
            m_Lines.Add(Company.Nom);
            m_Lines.Add(Company.adresse);
            m_Lines.Add((Company.cp + " " + Company.ville).Trim());
            m_Lines.Add(Company.pays);
            m_Lines.Add(Company.Website);
            m_Lines.Add("Activité : " + Company.activite + "    Statut : " + Company.status);
            m_Lines.Add("Dernier RV : " + Company.dernierRV.ToShortDateString() + "    Prochain RV : " + Company.prochainRV.ToShortDateString());
            m_Lines.Add("");
            AddGrid("Contacts", Contacts);
            AddGrid("Echanges", Exchanges);
            m_Lines.Add("Actions");
            if (Actions != null) m_Lines.AddRange(Actions.Replace("\r\n", "\n").Split('\n'));
            m_Next = 0;
            m_Document.DocumentName = "YODA - " + Company.Nom;
            try
            {
                m_Document.Print();
            }
            catch (InvalidPrinterException ex)
            {
                MessageBox.Show("Pas d'imprimante disponible\r\n" + ex.Message);
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erreur d'impression\r\n" + ex.Message);
                return 1;
            }
            return 0;
        }

        /// <summary>A title, then one line per row: the visible cells joined with " | ".</summary>
        static void AddGrid(string Title, DataGridView Grid)
        {
            m_Lines.Add(Title);
            if (Grid != null)
            {
                List<string> Cells = new List<string>();
                foreach (DataGridViewColumn C in Grid.Columns)
                    if (C.Visible) Cells.Add(C.HeaderText);
                m_Lines.Add(string.Join(" | ", Cells));
                foreach (DataGridViewRow Row in Grid.Rows)
                {
                    if (Row.IsNewRow) continue;
                    Cells.Clear();
                    foreach (DataGridViewColumn C in Grid.Columns)
                        if (C.Visible) Cells.Add(Convert.ToString(Row.Cells[C.Index].FormattedValue));
                    m_Lines.Add(string.Join(" | ", Cells));
                }
            }
            m_Lines.Add("");
        }

        static void PrintPage(object sender, PrintPageEventArgs e)
        {
            RectangleF Area = e.MarginBounds;
            float Y = Area.Top;
            while (m_Next < m_Lines.Count)
            {
                string Line = m_Lines[m_Next] ?? "";
                Font F = m_Next == 0 ? m_TitleFont : m_Font;
                float H = Math.Max(e.Graphics.MeasureString(Line, F, (int)Area.Width).Height, F.GetHeight(e.Graphics));
                if (Y + H > Area.Bottom && Y > Area.Top) break;
                e.Graphics.DrawString(Line, F, Brushes.Black, new RectangleF(Area.Left, Y, Area.Width, H));
                Y += H;
                m_Next++;
            }
            e.HasMorePages = m_Next < m_Lines.Count;
        }
    }
}
