// Stand-in for Word's printing: the text lines of the document are printed on the default printer
// through System.Drawing.Printing (here a CUPS PDF queue), without Word's layout. The request and
// any failure (no printer: InvalidPrinterException) are recorded in the stand-in log.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace Stubs.Office
{
    public static class TextPrinter
    {
        /// <summary>
        /// Prints the lines; null when done, else the error message.
        /// </summary>
        public static string Print(string Title, IList<string> Lines)
        {
            try
            {
                int next = 0;
                using (PrintDocument pd = new PrintDocument())
                using (Font font = new Font(FontFamily.GenericMonospace, 10))
                {
                    pd.DocumentName = Title;
                    pd.PrintPage += (s, e) =>
                    {
                        float y = e.MarginBounds.Top, h = font.GetHeight(e.Graphics);
                        while (next < Lines.Count && y + h <= e.MarginBounds.Bottom)
                        {
                            e.Graphics.DrawString(Lines[next++], font, Brushes.Black, e.MarginBounds.Left, y);
                            y += h;
                        }
                        e.HasMorePages = next < Lines.Count;
                    };
                    pd.Print();
                }
                Desktop.Log("Word: print " + Title);
                return null;
            }
            catch (Exception e)
            {
                Desktop.Log("Word: print " + Title + ": " + e.Message);
                return e.Message;
            }
        }
    }
}
