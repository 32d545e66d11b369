// Stand-in for the System.Windows.Forms.Calendar control: one entry of the calendar, drawn from
// StartDate to EndDate in its background colour with its text.
using System;
using System.Drawing;

namespace System.Windows.Forms.Calendar
{
    public class CalendarItem
    {
        private DateTime startDate;
        private DateTime endDate;
        private string text;
        private Color backgroundColor = Color.Empty;

        public CalendarItem(Calendar calendar)
        {
            Calendar = calendar;
        }

        public Calendar Calendar { get; private set; }

        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; redesenha(); }
        }

        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; redesenha(); }
        }

        /// <summary>
        /// The day the item starts on.
        /// </summary>
        public DateTime Date
        {
            get { return startDate.Date; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; redesenha(); }
        }

        /// <summary>
        /// Empty draws the item in the calendar's default item colour.
        /// </summary>
        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set { backgroundColor = value; redesenha(); }
        }

        /// <summary>
        /// An item whose end, plus one second, falls on another day than its start (e.g. 00:00 to
        /// 23:59:59) is a whole-day item, shown in the strip above the hours.
        /// </summary>
        public bool IsOnDayTop
        {
            get { return startDate.Date != endDate.AddSeconds(1).Date; }
        }

        private void redesenha()
        {
            if (Calendar != null)
                Calendar.Invalidate();
        }
    }
}
