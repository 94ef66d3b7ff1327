/*
 * Clips a button to a rounded rectangle, rebuilt on each resize: quarter arcs of a 12-pixel circle
 * at the four corners, joined into one closed figure.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace YodaLib
{
    /// <summary>The program's button: a Button with rounded corners.</summary>
    public class RButton : Button
    {
        const int RADIUS = 6;

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // At 12 pixels or less in either direction the corner arcs would overlap, so the
            // button keeps its previous region.
            if (Width <= 2 * RADIUS || Height <= 2 * RADIUS) return;
            GraphicsPath path = new GraphicsPath();
            int d = 2 * RADIUS;
            path.AddArc(0, 0, d, d, 180, 90);
            path.AddArc(Width - d, 0, d, d, 270, 90);
            path.AddArc(Width - d, Height - d, d, d, 0, 90);
            path.AddArc(0, Height - d, d, d, 90, 90);
            path.CloseFigure();
            // The replaced region is disposed only after the new one is set.
            Region old = Region;
            Region = new Region(path);
            if (old != null) old.Dispose();
            path.Dispose();
        }
    }
}
