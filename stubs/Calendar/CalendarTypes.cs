// Stand-in for the System.Windows.Forms.Calendar control: its small companion types.
using System;
using System.Collections;
using System.Collections.Generic;

namespace System.Windows.Forms.Calendar
{
    /// <summary>
    /// Length of one row of the day view, in minutes.
    /// </summary>
    public enum CalendarTimeScale
    {
        SixtyMinutes = 60
    }

    /// <summary>
    /// Hours of a week day shaded in the day view (e.g. working hours).
    /// </summary>
    public class CalendarHighlightRange
    {
        public DayOfWeek DayOfWeek { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }
    }

    public class CalendarItemEventArgs : EventArgs
    {
        public CalendarItemEventArgs(CalendarItem item)
        {
            Item = item;
        }

        public CalendarItem Item { get; private set; }
    }

    /// <summary>
    /// The calendar's items; every change redraws the calendar.
    /// </summary>
    public class CalendarItemCollection : IEnumerable<CalendarItem>
    {
        private readonly List<CalendarItem> itens = new List<CalendarItem>();
        private readonly Calendar calendar;

        internal CalendarItemCollection(Calendar calendar)
        {
            this.calendar = calendar;
        }

        public int Count
        {
            get { return itens.Count; }
        }

        public void AddRange(IEnumerable<CalendarItem> items)
        {
            itens.AddRange(items);
            calendar.Invalidate();
        }

        public void Clear()
        {
            itens.Clear();
            calendar.Invalidate();
        }

        public IEnumerator<CalendarItem> GetEnumerator()
        {
            return itens.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return itens.GetEnumerator();
        }
    }
}
