using System;
using System.Globalization;
using System.Net;
using System.Windows.Forms;

namespace SoltiLib
{
    /// <summary>
    /// Google Calendar: CallCalendar posts an event (Calendar API v3 "events: insert" form) to the
    /// events address of the calendar. The address is the setting YODA_GOOGLE_CALENDAR (an
    /// environment variable); without it, the stand-in on this machine (stubs/google), which
    /// records the event.
    /// </summary>
    public static class GoogleAPI
    {
        public static string m_ErrorMsg = "";

        public static int CallCalendar(DateTime Date)
        {
            string url = Environment.GetEnvironmentVariable("YODA_GOOGLE_CALENDAR");
            if (string.IsNullOrEmpty(url)) url = "http://127.0.0.1:8091/calendar/v3/calendars/primary/events";
            string f = "yyyy-MM-dd'T'HH:mm:sszzz";
            string json = "{\"summary\":\"Yoda\",\"start\":{\"dateTime\":\"" + Date.ToString(f, CultureInfo.InvariantCulture)
                + "\"},\"end\":{\"dateTime\":\"" + Date.AddHours(1).ToString(f, CultureInfo.InvariantCulture) + "\"}}";
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json";
                    wc.UploadString(url, "POST", json);
                }
                return 0;
            }
            catch (Exception e)
            {
                m_ErrorMsg = e.Message;
                MessageBox.Show("Impossible de créer le rendez-vous dans Google Agenda\r\n" + e.Message);
                return 1;
            }
        }
    }
}
