using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace YodaLib
{
    /// <summary>
    /// Lays out the main window (FormCompany) once its grid and button panel have their size:
    /// the search buttons and their fields share the grid's width, controls of the first list
    /// without a field (the logo) go above the button panel, and the panel's buttons take the
    /// panel's width and share its height.
    /// </summary>
    public class ResizeYODA
    {
        const int X_SPACE = 4;
        const int MIN_HEIGHT = 24;
        const int MAX_HEIGHT = 40;

        public List<Control> AddControl(Control[] Controls)
        {
            return new List<Control>(Controls);
        }

        public void MyResize(FlowLayoutPanel Panel, List<Control> Buttons, List<Control> Fields, DataGridView Grid, List<Control> PanelButtons)
        {
            // Search row: each visible button and its field, side by side over the grid's width.
            int N = 0;
            for (int i = 0; i < Buttons.Count && i < Fields.Count; i++)
                if (Buttons[i].Visible) N++;
            if (N > 0)
            {
                int W = (Grid.Width - (N - 1) * X_SPACE) / N;
                int X = Grid.Left;
                for (int i = 0; i < Buttons.Count && i < Fields.Count; i++)
                {
                    if (!Buttons[i].Visible) continue;
                    Buttons[i].SetBounds(X, Buttons[i].Top, W, Buttons[i].Height);
                    Fields[i].SetBounds(X, Fields[i].Top, W, Fields[i].Height);
                    X += W + X_SPACE;
                }
            }
            for (int i = Fields.Count; i < Buttons.Count; i++)
                Buttons[i].Location = new Point(Panel.Left, Buttons[i].Top);

            // Button panel: the buttons and the panel's other controls fit in its height.
            List<Control> Visibles = PanelButtons.FindAll(C => C.Visible);
            if (Visibles.Count == 0) return;
            int Others = 0;
            foreach (Control C in Panel.Controls)
                if (C.Visible && !PanelButtons.Contains(C)) Others += C.Height + C.Margin.Vertical;
            int H = (Panel.ClientSize.Height - Others) / Visibles.Count - Visibles[0].Margin.Vertical;
            H = Math.Max(MIN_HEIGHT, Math.Min(MAX_HEIGHT, H));
            // The panel may reach past the window's right edge: the buttons stay inside it.
            int Width = Panel.ClientSize.Width;
            if (Panel.Parent != null) Width = Math.Min(Width, Panel.Parent.ClientSize.Width - Panel.Left);
            foreach (Control C in Visibles)
                C.Size = new Size(Math.Max(MIN_HEIGHT, Width - C.Margin.Horizontal - X_SPACE), H);
        }
    }
}
