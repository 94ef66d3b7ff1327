/*
 * Lists dated meetings from a table or a grid beside a month calendar. The caller fills the
 * meetings with a Set overload, then calls Init, which sorts them, bolds their days and fills the
 * list for the current selection. Each change of the calendar's selection refills the list from
 * the same sorted meetings. A pick hands the name to the caller through the callback given to
 * SetCallBack.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace YODA
{
    /// <summary>
    /// The companies' next meetings (t_societes.prochainRV) by day: the month shows the days that
    /// have meetings in bold, the list the meetings of the selected days. A double-click (or
    /// Enter) on a meeting sets m_CompanyName and calls the callback; m_CompanyName stays null
    /// while nothing is picked.
    /// </summary>
    public class UC_Calendar : UserControl
    {
        public delegate void MyDelegate();

        public string m_CompanyName = null;
        MyDelegate m_CallBack = null;
        /// <summary>
        /// Each Set replaces this list, and it stays unsorted until Init.
        /// </summary>
        List<Meeting> m_Meetings = new List<Meeting>();

        private MonthCalendar monthCalendar1;
        private ListBox listBoxMeetings;

        class Meeting
        {
            public DateTime Date;
            public string Name;
            public override string ToString()
            {
                string Day = Date.ToString("ddd dd/MM/yyyy");
                // The time is shown only when it is not midnight: a meeting at 14:30 gets "
                // 14:30", while one at 00:00 shows the day alone.
                if (Date.TimeOfDay.Ticks != 0) Day += Date.ToString(" HH:mm");
                return Day + "   " + Name;
            }
        }

        public UC_Calendar()
        {
            InitializeComponent();
            // Starts on a seven-day range, today plus six days, within the calendar's 31-day
            // limit.
            monthCalendar1.SetSelectionRange(DateTime.Today, DateTime.Today.AddDays(6));
        }

        public void SetCallBack(MyDelegate CallBack)
        {
            m_CallBack = CallBack;
        }

        /// <summary>Meetings from a t_societes table (columns nom and prochainRV).</summary>
        public void Set(DataTable Table)
        {
            m_Meetings.Clear();
            // If either column is missing, the meetings are left empty rather than throwing.
            if (!Table.Columns.Contains("nom") || !Table.Columns.Contains("prochainRV")) return;
            foreach (DataRow Row in Table.Rows) Add(Row["prochainRV"], Row["nom"]);
        }

        /// <summary>Meetings from a companies grid (columns nom and prochainRV).</summary>
        public void Set(DataGridView DGV)
        {
            m_Meetings.Clear();
            if (!DGV.Columns.Contains("nom") || !DGV.Columns.Contains("prochainRV")) return;
            foreach (DataGridViewRow Row in DGV.Rows)
                if (!Row.IsNewRow) Add(Row.Cells["prochainRV"].Value, Row.Cells["nom"].Value);
        }

        void Add(object Date, object Name)
        {
            // Only true DateTime values count, so DBNull or a date held as text is skipped, and so
            // is a row with no name.
            if (!(Date is DateTime) || Name == null || Name is DBNull) return;
            Meeting M = new Meeting();
            M.Date = (DateTime)Date;
            M.Name = Name.ToString();
            m_Meetings.Add(M);
        }

        /// <summary>Redraws from the meetings given by Set.</summary>
        public void Init()
        {
            m_Meetings.Sort(delegate (Meeting A, Meeting B) { return A.Date.CompareTo(B.Date); });
            List<DateTime> Days = new List<DateTime>();
            // Dates lose their time, so two meetings on the same day give a single bolded date.
            foreach (Meeting M in m_Meetings) if (!Days.Contains(M.Date.Date)) Days.Add(M.Date.Date);
            monthCalendar1.BoldedDates = Days.ToArray();
            ShowMeetings();
        }

        void ShowMeetings()
        {
            DateTime From = monthCalendar1.SelectionStart.Date;
            // The end is the next midnight, exclusive. A selection from the 3rd to the 5th keeps
            // meetings from the 3rd at 00:00 up to, but not including, the 6th at 00:00, so any
            // hour of the 5th is included.
            DateTime To = monthCalendar1.SelectionEnd.Date.AddDays(1);
            listBoxMeetings.Items.Clear();
            foreach (Meeting M in m_Meetings)
                if (M.Date >= From && M.Date < To) listBoxMeetings.Items.Add(M);
        }

        void Pick()
        {
            Meeting M = listBoxMeetings.SelectedItem as Meeting;
            if (M == null) return;
            // The name is set before the callback so the callback can read it, and it stays set
            // afterwards.
            m_CompanyName = M.Name;
            if (m_CallBack != null) m_CallBack();
        }

        private void monthCalendar1_DateChanged(object sender, DateRangeEventArgs e)
        {
            ShowMeetings();
        }

        private void listBoxMeetings_DoubleClick(object sender, EventArgs e)
        {
            Pick();
        }

        private void listBoxMeetings_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) Pick();
        }

        private void InitializeComponent()
        {
            this.monthCalendar1 = new MonthCalendar();
            this.listBoxMeetings = new ListBox();
            this.SuspendLayout();
            this.monthCalendar1.Location = new Point(0, 0);
            this.monthCalendar1.MaxSelectionCount = 31;
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.DateChanged += new DateRangeEventHandler(this.monthCalendar1_DateChanged);
            this.listBoxMeetings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBoxMeetings.IntegralHeight = false;
            this.listBoxMeetings.Location = new Point(240, 0);
            this.listBoxMeetings.Name = "listBoxMeetings";
            this.listBoxMeetings.Size = new Size(620, 186);
            this.listBoxMeetings.DoubleClick += new EventHandler(this.listBoxMeetings_DoubleClick);
            this.listBoxMeetings.KeyDown += new KeyEventHandler(this.listBoxMeetings_KeyDown);
            this.Controls.Add(this.monthCalendar1);
            this.Controls.Add(this.listBoxMeetings);
            this.Name = "UC_Calendar";
            this.Size = new Size(860, 186);
            this.ResumeLayout(false);
        }
    }
}
