// Stand-in for Excel's export as PDF: writes a plain PDF (A4, Courier, 60 lines a page) that lists
// the text lines it is given (the cells of the workbook) and records it in the stand-in log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Stubs.Office
{
    public static class Pdf
    {
        public static void Write(string FileName, IList<string> Lines)
        {
            StringBuilder sb = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            Action<string> obj = s => { offsets.Add(sb.Length); sb.Append(offsets.Count + " 0 obj\n" + s + "\nendobj\n"); };
            int pages = Math.Max(1, (Lines.Count + 59) / 60);
            string kids = "";
            for (int p = 0; p < pages; p++) kids += (4 + 2 * p) + " 0 R ";
            obj("<< /Type /Catalog /Pages 2 0 R >>");
            obj("<< /Type /Pages /Kids [" + kids + "] /Count " + pages + " >>");
            obj("<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>");
            for (int p = 0; p < pages; p++)
            {
                StringBuilder content = new StringBuilder("BT /F1 9 Tf 40 800 Td 12 TL\n");
                for (int i = p * 60; i < Lines.Count && i < (p + 1) * 60; i++)
                    content.Append("(" + (Lines[i] ?? "").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\r", " ").Replace("\n", " ") + ") '\n");
                content.Append("ET");
                obj("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>");
                obj("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }
            int xref = sb.Length;
            sb.Append("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (int o in offsets) sb.Append(o.ToString("0000000000") + " 00000 n \n");
            sb.Append("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            // Latin-1 is one byte a character, so the offsets above are byte offsets.
            File.WriteAllBytes(FileName, Encoding.GetEncoding(28591).GetBytes(sb.ToString()));
            Desktop.Log("Excel: PDF " + FileName);
        }
    }
}
