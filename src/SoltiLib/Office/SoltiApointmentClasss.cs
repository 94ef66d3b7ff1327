using System;
using Stubs.Office;

namespace SoltiLib
{
    /// <summary>
    /// Outlook appointments: CreateOutlook puts an appointment (subject, body, start, Outlook's
    /// default length of 30 minutes) in the calendar, here the stand-in Stubs.Office.OutlookCalendar.
    /// </summary>
    public static class SoltiApointmentClasss
    {
        public static string m_ErrorMsg = "";

        public static int CreateOutlook(string Subject, string Body, DateTime Start)
        {
            try
            {
                OutlookCalendar.Add(Subject, Body, Start, Start.AddMinutes(30));
                return 0;
            }
            catch (Exception e)
            {
                m_ErrorMsg = e.Message;
                return 1;
            }
        }
    }
}
