using System;

namespace Net2Base.DAO
{
    /// <summary>
    /// Time range for a specific day of the week.
    /// </summary>
    public class TimeFromAndTo
    {
        /// <summary>
        /// From and To are stored as given. Nothing here orders them or limits them to a single
        /// day.
        /// </summary>
        public TimeSpan From { get; set; }

        public TimeSpan To { get; set; }

        public DayOfWeek DayOfWeek { get; set; }

        public TimeFromAndTo(TimeSpan from, TimeSpan to, DayOfWeek dayOfWeek)
        {
            From = from;
            To = to;
            DayOfWeek = dayOfWeek;
        }
    }
}
