/*
 * Works out how long to wait so that an action lands inside one of an area's weekly time slots.
 * GetDelaySeconds loads the slots through AcuManager using LoadSlots and ToSlots. It keeps the
 * requested delay if that already falls in a slot, and otherwise asks SecondsUntilNextSlot how far
 * away the next slot start is. A slot keeps only a weekday and the time-of-day parts of its start
 * and end. The parameterless constructor leaves the manager unset, so LoadSlots cannot work on
 * such an instance.
 */
namespace AcuClient
{
    using System;
    using System.Linq;
    using System.Data;
    using log4net;
    using System.Collections.Generic;
    using App.Strings;
    using Net2Base.DAO;

    public class ScheduleChecker
    {
        private AcuManager acuManager;
        private readonly int areaId;

        public ScheduleChecker()
        {
        }

        public ScheduleChecker(AcuManager manager, int area)
        {
            acuManager = manager;
            areaId = area;
        }

        public bool IsInAnySlot(TimeFromAndTo[] slots, DateTime time)
        {
            foreach (TimeFromAndTo slot in slots)
            {
                if (IsInSlot(slot, time))
                    return true;
            }
            return false;
        }

        public TimeFromAndTo[] LoadSlots()
        {
            DataRowCollection rows = null;
            DataSet data = acuManager.GetTimezonesForArea(areaId);

            // A null data set is logged and gives an empty array, which GetDelaySeconds reports as
            // -1. Only the first table of a non-null set is read.
            if (data == null)
            {
                Log.ErrorFormat(StringTable.GetString653(), areaId);
                return new TimeFromAndTo[0];
            }
            rows = data.Tables[0].Rows;
            return ToSlots(rows);
        }

        public DayOfWeek? ToDayOfWeek(int day)
        {
            // Days run from 1 to 7, starting at Sunday. 1 maps to Sunday and 4 maps to
            // (DayOfWeek)3, Wednesday, while any value outside the range gives null.
            if (day > 0 && day < 8)
                switch (day)
                {
                    case 1:
                        return DayOfWeek.Sunday;
                    default:
                        return (DayOfWeek)(day-1);
                }
            return default(DayOfWeek?);
        }

        public int SecondsUntilNextSlot(TimeFromAndTo[] slots, DateTime time)
        {
            // The local functions read the variable time, so when the loop moves time to the next
            // midnight they test the new day.
            bool MatchesDay(TimeFromAndTo slot)
            {
                return slot.DayOfWeek == time.DayOfWeek;
            }

            bool StartsAfterTime(TimeFromAndTo slot)
            {
                return slot.From >= time.TimeOfDay;
            }

            DayOfWeek startDay = time.DayOfWeek;
            int seconds = 0;
            int startDayReached = 0;
            // Each pass looks for the earliest slot today that starts at or after the current time
            // of day; if there is none, time jumps to midnight and the gap is added. The loop ends
            // after the start weekday comes round once more, which also finds slots earlier on
            // that weekday one week later. For example, Monday 22:00 with only a Tuesday 08:00
            // slot gives 7200 + 28800 = 36000 seconds.
            do
            {
                TimeSpan? nextFrom = slots.Where(MatchesDay).Where(StartsAfterTime).OrderBy(slot => slot.From).FirstOrDefault()?.From;
                if (nextFrom == null)
                {
                    DateTime midnight = NextMidnight(time);
                    seconds += (int)(midnight - time).TotalSeconds;
                    time = midnight;
                }
                else
                {
                    seconds += (int)((nextFrom.Value - time.TimeOfDay)).TotalSeconds;
                    break;
                }
            } while (time.DayOfWeek != startDay || startDayReached++ == 0);
            Log.InfoFormat(StringTable.GetString654(), seconds);
            return seconds;
        }

        /// <summary>
        /// Returns delay when now plus delay falls inside a slot, and -1 when the area has no
        /// usable slots. Otherwise it returns the seconds from now, not from now plus delay, until
        /// the next slot start. Any exception is logged and gives 30.
        /// </summary>
        public int GetDelaySeconds(int delay)
        {
            try
            {
                TimeFromAndTo[] slots = LoadSlots();
                if (slots.Length == 0)
                    return -1;
                DateTime now = DateTime.Now;
                if (IsInAnySlot(slots, now.AddSeconds(delay)))
                    return delay;
                return SecondsUntilNextSlot(slots, now);
            }
            catch (Exception)
            {
                Log.Error(StringTable.GetString655());
                return 30;
            }
        }

        private TimeFromAndTo[] ToSlots(DataRowCollection rows)
        {
            List<TimeFromAndTo> slots = new List<TimeFromAndTo>();
            foreach (DataRow row in rows)
            {
                // Columns 2, 3 and 4 hold start, end and day, and only the time of day of the two
                // dates is kept. Rows missing any of these are logged and skipped, while rows with
                // a day outside 1 to 7 are skipped without a log entry.
                DateTime? from = RowValueReader.GetNullableDateTime(row, 2, false);
                DateTime? to = RowValueReader.GetNullableDateTime(row, 3, false);
                int? day = RowValueReader.GetNullableInt(row, 4);
                if (from == null || to == null || day == null)
                {
                    Log.Info(StringTable.GetString656());
                    continue;
                }

                DayOfWeek? dayOfWeek = ToDayOfWeek(day.Value);
                if (dayOfWeek == null)
                    continue;

                slots.Add(new TimeFromAndTo(from.Value.TimeOfDay, to.Value.TimeOfDay, dayOfWeek.Value));
            }
            return slots.ToArray();
        }

        private DateTime NextMidnight(DateTime time)
        {
            DateTime nextDay = time.AddDays(1d);
            // Building the date from its parts drops the time, so any moment of a day gives 00:00
            // of the next day. AddDays also handles month and year ends.
            return new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, 0, 0, 0);
        }

        private bool IsInSlot(TimeFromAndTo slot, DateTime time)
        {
            // Both ends are inclusive. Because start and end are compared on the same day, a slot
            // whose end is earlier than its start matches no time.
            return time.DayOfWeek == slot.DayOfWeek && time.TimeOfDay >= slot.From && time.TimeOfDay <= slot.To;
        }

        private static readonly ILog Log = LogManager.GetLogger(StringTable.GetString657());
    }
}
