// Stand-in for the Windows desktop, which shows a document in its program (Excel, Word, the
// shell): a shown document is handed to the stand-in program named (stubs/bin, found on PATH),
// which records it. Failures and the other Office stand-ins write their records in the stand-in
// log: $YODA_STANDIN_LOG, else TEMP/standin.log in the current folder (the same log as stubs/bin).
using System;
using System.Diagnostics;
using System.IO;

namespace Stubs.Office
{
    public static class Desktop
    {
        public static string LogFile
        {
            get
            {
                string s = Environment.GetEnvironmentVariable("YODA_STANDIN_LOG");
                return string.IsNullOrEmpty(s) ? Path.Combine(Environment.CurrentDirectory, "TEMP", "standin.log") : s;
            }
        }

        public static void Log(string Line)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(LogFile)));
                File.AppendAllText(LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + Line + Environment.NewLine);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Hands the file to the program (a stand-in on PATH); 0 when it started.
        /// </summary>
        public static int Show(string Program, string FileName)
        {
            try
            {
                string file = Path.DirectorySeparatorChar == '/' ? FileName.Replace('\\', '/') : FileName;
                Process.Start(new ProcessStartInfo(Program, "\"" + file + "\"") { UseShellExecute = false });
                return 0;
            }
            catch (Exception e)
            {
                Log(Program + " " + FileName + ": " + e.Message);
                return 1;
            }
        }

        /// <summary>
        /// File name after the last '\' or '/', as Windows reads it.
        /// </summary>
        public static string BaseName(string FileName)
        {
            return FileName.Substring(FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }
    }
}
