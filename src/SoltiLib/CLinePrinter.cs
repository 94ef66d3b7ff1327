using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;

namespace SoltiLib
{
    /// <summary>
    /// Lines of text printed on a printer (the default one unless the named printer is
    /// installed), each line in the font size set before it, long lines wrapped, page after page.
    /// </summary>
    public class CLinePrinter : IDisposable
    {
        public enum FontSize { small, medium, large, vlarge }

        readonly PrintDocument m_Doc = new PrintDocument();
        readonly Dictionary<FontSize, Font> m_Fonts = new Dictionary<FontSize, Font>();
        readonly List<KeyValuePair<string, Font>> m_Lines = new List<KeyValuePair<string, Font>>();
        Font m_Font;
        int m_Next;

        /// <summary>documentName: the job's name in the queue; printer: used when installed.</summary>
        public CLinePrinter(string documentName, string printer)
        {
            m_Doc.DocumentName = documentName;
            m_Doc.PrintController = new StandardPrintController();
            try
            {
                if (printer != null && PrinterSettings.InstalledPrinters.Cast<string>().Contains(printer))
                    m_Doc.PrinterSettings.PrinterName = printer;
            }
            catch (Exception) { }
            m_Doc.PrintPage += PrintPage;
            SetSize(FontSize.medium);
        }

        public void SetSize(FontSize size)
        {
            if (!m_Fonts.TryGetValue(size, out m_Font))
                m_Fonts[size] = m_Font = new Font(FontFamily.GenericMonospace, new[] { 8f, 10f, 14f, 18f }[(int)size]);
        }

        /// <summary>Adds the text; each of its lines (CR/LF) is a printed line.</summary>
        public void AddLine(string text)
        {
            foreach (string line in (text ?? "").Replace("\r\n", "\n").Split('\n'))
                m_Lines.Add(new KeyValuePair<string, Font>(line, m_Font));
        }

        /// <summary>Prints the lines. 0 = sent to the printer, 1 = no printer or printing failed.</summary>
        public int Print()
        {
            m_Next = 0;
            try { m_Doc.Print(); return 0; }
            catch (Exception) { return 1; }
        }

        void PrintPage(object sender, PrintPageEventArgs e)
        {
            // Drawn in points (the margins come in 1/100 inch): Mono's printer draws text in
            // points whatever the page unit, and Windows follows the unit set.
            e.Graphics.PageUnit = GraphicsUnit.Point;
            Rectangle m = e.MarginBounds;
            RectangleF r = new RectangleF(m.X * 0.72f, m.Y * 0.72f, m.Width * 0.72f, m.Height * 0.72f);
            float y = r.Top;
            for (; m_Next < m_Lines.Count; m_Next++)
            {
                Font font = m_Lines[m_Next].Value;
                string text = m_Lines[m_Next].Key.Length == 0 ? " " : m_Lines[m_Next].Key;
                float h = e.Graphics.MeasureString(text, font, (int)r.Width).Height;
                if (y + h > r.Bottom && y > r.Top) { e.HasMorePages = true; return; }
                e.Graphics.DrawString(text, font, Brushes.Black, new RectangleF(r.Left, y, r.Width, h));
                y += h;
            }
            e.HasMorePages = false;
        }

        public void Dispose()
        {
            m_Doc.Dispose();
            foreach (Font f in m_Fonts.Values) f.Dispose();
            m_Fonts.Clear();
        }
    }

    /// <summary>A text file printed on the default printer.</summary>
    public class CFilePrinter
    {
        /// <summary>The text cut into lines of at most width characters (at a space when there
        /// is one), joined by CR/LF.</summary>
        public static string FormattedLine(string text, int width)
        {
            StringBuilder sb = new StringBuilder();
            string rest = (text ?? "").TrimEnd();
            while (rest.Length > width)
            {
                int cut = rest.LastIndexOf(' ', width);
                if (cut <= 0) cut = width;
                sb.Append(rest.Substring(0, cut).TrimEnd()).Append("\r\n");
                rest = rest.Substring(cut).TrimStart();
            }
            return sb.Append(rest).ToString();
        }

        /// <summary>0 = printed; 1 = the file cannot be read, no printer, or printing failed.</summary>
        public int Print(string file)
        {
            file = SoltiFile.Native(file);
            if (!File.Exists(file)) return 1;
            using (CLinePrinter printer = new CLinePrinter(Path.GetFileName(file), null))
            {
                printer.SetSize(CLinePrinter.FontSize.small);
                printer.AddLine(File.ReadAllText(file).TrimEnd('\r', '\n'));
                return printer.Print();
            }
        }
    }
}
