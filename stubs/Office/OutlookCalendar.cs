// Stand-in for Outlook's calendar: an appointment is written as an iCalendar file (.ics) in
// TEMP/Calendar of the current folder and recorded in the stand-in log.
using System;
using System.IO;
using System.Text;

namespace Stubs.Office
{
    public static class OutlookCalendar
    {
        public static string Add(string Subject, string Body, DateTime Start, DateTime End)
        {
            string dir = Path.Combine(Environment.CurrentDirectory, "TEMP", "Calendar");
            Directory.CreateDirectory(dir);
            string uid = Guid.NewGuid().ToString("N");
            string file = Path.Combine(dir, Start.ToString("yyyyMMdd-HHmm") + "-" + uid.Substring(0, 8) + ".ics");
            string s = "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//YODA//Outlook stand-in//FR\r\nBEGIN:VEVENT\r\n"
                + "UID:" + uid + "\r\nDTSTAMP:" + DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'") + "\r\n"
                + "DTSTART:" + Start.ToString("yyyyMMdd'T'HHmmss") + "\r\nDTEND:" + End.ToString("yyyyMMdd'T'HHmmss") + "\r\n"
                + "SUMMARY:" + Esc(Subject) + "\r\nDESCRIPTION:" + Esc(Body) + "\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n";
            File.WriteAllText(file, s, new UTF8Encoding(false));
            Desktop.Log("Outlook: appointment " + file);
            return file;
        }

        private static string Esc(string s)
        {
            return (s ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }
    }
}
