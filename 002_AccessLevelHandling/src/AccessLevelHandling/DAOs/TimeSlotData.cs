namespace AL_MergeHandling.DAOs
{
    using System;

    /// <summary>
    /// One time slot of a time zone: a day and the start and end times on it.
    /// </summary>
    [Serializable]
    public class TimeSlotData
    {
        public int Day { get; private set; }
        public DateTime DayStart { get; private set; }
        public DateTime DayEnd { get; private set; }
        public DateTime TimeStart { get { return DayStart; } }
        public DateTime TimeEnd { get { return DayEnd; } }

        public TimeSlotData(int day, DateTime start, DateTime end)
        {
            Day = day;
            DayStart = start;
            DayEnd = end;
        }

        public TimeSlotData(TimeSlotData source) : this(source.Day, source.DayStart, source.DayEnd)
        {
        }

        public void SetDay(int day) { Day = day; }
        public void SetDayStart(DateTime start) { DayStart = start; }
        public void SetDayEnd(DateTime end) { DayEnd = end; }

        public TimeSlotData Clone()
        {
            return new TimeSlotData(this);
        }

        public override string ToString()
        {
            return $"{Day}:{DayStart:HH:mm:ss}-{DayEnd:HH:mm:ss}";
        }
    }
}
