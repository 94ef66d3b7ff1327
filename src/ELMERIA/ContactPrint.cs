using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SoltiLib;
using SoltiSQL;

namespace ELMERIA
{
    /// <summary>
    /// Prints a company record on the default printer: the company, its contacts, its documents
    /// (exchanges) and its actions journal, as the record's grids show them. The lines go through
    /// CLinePrinter, which draws them as the printer needs (in points under Mono).
    /// </summary>
    public static class ContactPrint
    {
        /// <summary>Called when the record opens; the printer is prepared at each Print.</summary>
        public static void Init()
        {
        }

        /// <summary>0 = printed, 1 = no printer or printing error (after a message).</summary>
        public static int Print(DataGridView Contacts, DataGridView Exchanges, CCompany Company, LibSQL Prod, string Actions)
        {
            if (Company == null) return 1;
            using (CLinePrinter lp = new CLinePrinter("YODA - " + Company.Nom, null))
            {
                lp.SetSize(CLinePrinter.FontSize.large);
                lp.AddLine(Company.Nom);
                lp.SetSize(CLinePrinter.FontSize.medium);
                lp.AddLine(Company.adresse);
                lp.AddLine((Company.cp + " " + Company.ville).Trim());
                lp.AddLine(Company.pays);
                lp.AddLine(Company.Website);
                lp.AddLine("Activité : " + Company.activite + "    Statut : " + Company.status);
                lp.AddLine("Dernier RV : " + Company.dernierRV.ToShortDateString() + "    Prochain RV : " + Company.prochainRV.ToShortDateString());
                lp.AddLine("");
                AddGrid(lp, "Contacts", Contacts);
                AddGrid(lp, "Echanges", Exchanges);
                lp.AddLine("Actions");
                lp.AddLine(Actions);
                if (lp.Print() == 0) return 0;
            }
            MessageBox.Show("Pas d'imprimante disponible ou erreur d'impression");
            return 1;
        }

        /// <summary>A title, then one line per row: the visible cells joined with " | ".</summary>
        static void AddGrid(CLinePrinter lp, string Title, DataGridView Grid)
        {
            lp.AddLine(Title);
            if (Grid != null)
            {
                List<string> Cells = new List<string>();
                foreach (DataGridViewColumn C in Grid.Columns)
                    if (C.Visible) Cells.Add(C.HeaderText);
                lp.AddLine(string.Join(" | ", Cells));
                foreach (DataGridViewRow Row in Grid.Rows)
                {
                    if (Row.IsNewRow) continue;
                    Cells.Clear();
                    foreach (DataGridViewColumn C in Grid.Columns)
                        if (C.Visible) Cells.Add(Convert.ToString(Row.Cells[C.Index].FormattedValue));
                    lp.AddLine(string.Join(" | ", Cells));
                }
            }
            lp.AddLine("");
        }
    }
}
