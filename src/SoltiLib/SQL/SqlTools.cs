using System.IO;

namespace SoltiSQL
{
    /// <summary>SQL scripts run on a base.</summary>
    public static class SqlTools
    {
        /// <summary>
        /// Runs the statements of a script file: a statement ends with ';' at the end of a line
        /// (a script without any ';' has one statement a line); blank lines and "--" comments are
        /// skipped. Returns the number of statements done; the failures are listed in GP.ErrorMsg.
        /// </summary>
        public static int ExecuteScript(LibSQL GP, string FileName)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(FileName);
            }
            catch (IOException e)
            {
                GP.ErrorMsg = e.Message;
                return 0;
            }
            bool perLine = System.Array.TrueForAll(lines, l => !l.TrimEnd().EndsWith(";"));
            string errors = "";
            string statement = "";
            int done = 0;
            GP.Open(null);
            for (int i = 0; i <= lines.Length; i++)
            {
                string line = i < lines.Length ? lines[i].Trim() : "";
                if (i < lines.Length && (line.Length == 0 || line.StartsWith("--"))) continue;
                statement += (statement.Length > 0 ? "\r\n" : "") + line;
                if (i < lines.Length && !perLine && !line.EndsWith(";")) continue;
                if (statement.Trim().Length == 0) continue;
                if (GP.NonQuery(statement.Trim().TrimEnd(';')) == 0) done++;
                else errors += "Ligne " + System.Math.Min(i + 1, lines.Length) + ": " + GP.ErrorMsg + "\r\n";
                statement = "";
            }
            GP.Close();
            GP.ErrorMsg = errors;
            return done;
        }
    }
}
