/*
 * A list of day-and-time slots that can be deep-copied, filled per day from another list, sorted
 * by day then start, and compared loosely. Building the string key sorts the list in place, so
 * reading HashCode reorders the slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AL_MergeHandling.DAOs
{
    [Serializable]

    public class TimeSlotDataList : List<TimeSlotData>
    {
        /// <summary>
        /// Because the key sorts first, two lists holding equal slots in any order give the same
        /// key.
        /// </summary>
        public string HashCode
        {
            get
            {
                return GetKey();
            }
        }

        public TimeSlotDataList() : base()
        {
        }

        public TimeSlotDataList(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Adds a new TimeSlotData built from each slot of otherList instead of adding the same
        /// objects.
        /// </summary>
        public TimeSlotDataList(TimeSlotDataList otherList)
        {
            foreach (var tsd in otherList)
            {
                TimeSlotData tsdNew = new TimeSlotData(tsd);
                Add(tsdNew);
            }
        }

        public HashSet<int> GetUniqueDays()
        {
            HashSet<int> days = new HashSet<int>();
            foreach (var slot in this)
            {
                days.Add(slot.Day);
            }
            return days;
        }

        /// <summary>
        /// Appends new copies of every sourceTSDL slot whose Day equals day, keeping the existing
        /// slots.
        /// </summary>
        public void AddTimeSlotsForDayFromSource(int day, TimeSlotDataList sourceTSDL)
        {
            foreach (var slot in sourceTSDL)
            {
                if (slot.Day == day)
                {
                    Add(new TimeSlotData(slot));
                }
            }
        }

        public void SortOnDayStart()
        {
            Sort((d1, d2) =>
            {
                int cmpDay = d1.Day.CompareTo(d2.Day);
                if (cmpDay == 0) cmpDay = d1.TimeStart.CompareTo(d2.TimeStart);
                return cmpDay;
            }
            );
        }
        /// <summary>
        /// Needs equal counts, then for each slot in tsl some same-day slot here with start and end
        /// each within one second, by time of day only. For example, 08:00:00 matches 08:00:01 but
        /// not 08:00:02. Matches are not used up, so duplicates can pair with one slot.
        /// </summary>
        public bool IsAllMostTheSame(TimeSlotDataList tsl)
        {
            if (this.Count != tsl.Count) return false;
            foreach (var otherTS in tsl)
            {
                bool found = false;
                foreach (var thisTS in this)
                {
                    if (thisTS.Day == otherTS.Day)
                    {
                        int diffStart = Math.Abs(thisTS.TimeStart.Hour * 3600 + thisTS.TimeStart.Minute * 60 + thisTS.TimeStart.Second -
                            (otherTS.TimeStart.Hour * 3600 + otherTS.TimeStart.Minute * 60 + otherTS.TimeStart.Second));
                        int diffEnd = Math.Abs(thisTS.TimeEnd.Hour * 3600 + thisTS.TimeEnd.Minute * 60 + thisTS.TimeEnd.Second -
                            (otherTS.TimeEnd.Hour * 3600 + otherTS.TimeEnd.Minute * 60 + otherTS.TimeEnd.Second));

                        if (diffStart <= 1 && diffEnd <= 1)
                        {
                            found = true;
                            break;
                        }
                    }
                }
                if (!found) return false;
            }
            return true;
        }

        /// <summary>
        /// Folds the string hashes of Day, TimeStart and TimeEnd in sorted order; an empty list
        /// gives "17".
        /// </summary>
        private string GetKey()
        {
            SortOnDayStart();
            int hashCode = 17;
            foreach (var slot in this)
            {
                hashCode = hashCode * 23 + slot.Day.ToString().GetHashCode();
                hashCode = hashCode * 23 + slot.TimeStart.ToString().GetHashCode();
                hashCode = hashCode * 23 + slot.TimeEnd.ToString().GetHashCode();
            }

            return $"{hashCode}";
        }
        public override string ToString()
        {
            return $"slots:{string.Join("\n", this)}";
        }
    }
}
