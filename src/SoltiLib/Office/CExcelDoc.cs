using System;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using Stubs.Office;

namespace SoltiLib
{
    /// <summary>
    /// Excel document made from a model: the model is copied to the new file and read with NPOI
    /// (.xls HSSF, .xlsx XSSF). The callers never save, so every change is written to the file at
    /// once. What only Excel does (show the workbook, export as PDF) goes to the stand-ins of
    /// Stubs.Office. Errors: a non-zero code and the text in m_Message.
    /// </summary>
    public class CExcelDoc
    {
        public string m_Message = "";
        protected IWorkbook m_Book = null;
        protected string m_FileName = null;

        /// <summary>
        /// Folder Dir of the current folder, made if missing, ending with a separator.
        /// </summary>
        public static string MyPath2(string Dir)
        {
            string s = Path.Combine(Environment.CurrentDirectory, Dir);
            Directory.CreateDirectory(s);
            return s + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Copies the model to FileName (an existing file is kept: error 1) and opens it (error 2).
        /// </summary>
        public int StartExcelDocument(string Model, string FileName)
        {
            m_Book = null;
            try
            {
                File.Copy(Model, FileName);
            }
            catch (Exception e)
            {
                m_Message = e.Message;
                return 1;
            }
            try
            {
                using (FileStream fs = File.OpenRead(FileName))
                    m_Book = WorkbookFactory.Create(fs);
                m_FileName = FileName;
                return 0;
            }
            catch (Exception e)
            {
                m_Message = "Lecture de " + FileName + " : " + e.Message;
                return 2;
            }
        }

        /// <summary>
        /// Same as StartExcelDocument; Ext is given to a FileName without extension, and a
        /// Visible document is shown at once.
        /// </summary>
        public int StartExcelDocument2(string Model, string FileName, string Ext, bool Visible)
        {
            if (Path.GetExtension(FileName) == "") FileName += Ext;
            int ret = StartExcelDocument(Model, FileName);
            if (ret == 0 && Visible) ShowDocument();
            return ret;
        }

        public void ShowDocument()
        {
            if (m_FileName != null) Desktop.Show("excel.exe", m_FileName);
        }

        /// <summary>
        /// Replaces Key by Value in the text cells of every sheet (only the first when All is
        /// false) and saves. Returns the number of cells changed, -1 on error.
        /// </summary>
        public int Replace2(string Key, string Value, bool All)
        {
            if (m_Book == null) return -1;
            int count = 0;
            for (int s = 0; s < (All ? m_Book.NumberOfSheets : Math.Min(1, m_Book.NumberOfSheets)); s++)
                foreach (IRow row in m_Book.GetSheetAt(s))
                    foreach (ICell cell in row)
                        if (cell.CellType == CellType.String && cell.StringCellValue.Contains(Key))
                        {
                            cell.SetCellValue(cell.StringCellValue.Replace(Key, Value ?? ""));
                            count++;
                        }
            if (count > 0 && Save() != 0) return -1;
            return count;
        }

        /// <summary>
        /// Writes Text in the cell (Row, Col) of the first sheet, counted from 1 (A4 = 4, 1), and saves.
        /// </summary>
        public int Write2(int Row, int Col, string Text)
        {
            if (m_Book == null) return 1;
            ISheet sheet = m_Book.GetSheetAt(0);
            IRow row = sheet.GetRow(Row - 1) ?? sheet.CreateRow(Row - 1);
            ICell cell = row.GetCell(Col - 1) ?? row.CreateCell(Col - 1);
            cell.SetCellValue(Text);
            return Save();
        }

        /// <summary>
        /// Exports the workbook as PDF (Excel's export: the stand-in Stubs.Office.Pdf, one line a row).
        /// </summary>
        public int MakePdf(string PdfFile)
        {
            if (m_Book == null) return 1;
            try
            {
                DataFormatter fmt = new DataFormatter();
                List<string> lines = new List<string>();
                for (int s = 0; s < m_Book.NumberOfSheets; s++)
                    foreach (IRow row in m_Book.GetSheetAt(s))
                    {
                        List<string> cells = new List<string>();
                        foreach (ICell cell in row) cells.Add(fmt.FormatCellValue(cell));
                        lines.Add(string.Join("  ", cells));
                    }
                Pdf.Write(PdfFile, lines);
                return 0;
            }
            catch (Exception e)
            {
                m_Message = e.Message;
                return 2;
            }
        }

        public int CloseExcelDocument(bool SaveChanges)
        {
            int ret = (SaveChanges && m_Book != null) ? Save() : 0;
            m_Book = null;
            return ret;
        }

        protected int Save()
        {
            try
            {
                using (FileStream fs = new FileStream(m_FileName, FileMode.Create, FileAccess.Write))
                    m_Book.Write(fs);
                return 0;
            }
            catch (Exception e)
            {
                m_Message = "Ecriture de " + m_FileName + " : " + e.Message;
                return 3;
            }
        }
    }
}
