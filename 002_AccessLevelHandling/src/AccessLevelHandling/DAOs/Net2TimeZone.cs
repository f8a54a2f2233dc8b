/*
 * Models a timezone as an id, a name, an in-use flag and a list of day-numbered time slots whose
 * times sit on one fixed date. MergeWithTimeZone unions another timezone's slots into this one day
 * by day. Days found on only one side are copied, and days found on both are combined by
 * MergeTimeSlotDayData into runs that do not overlap. The merged slots are cloned into this
 * timezone, which then loses its id, name and in-use flag, so the result reads as a new timezone
 * with id -1. HashCode covers the id, name and slots, while AnonymousHashCode covers only the
 * slots.
 */
namespace AL_MergeHandling.DAOs
{
    using System;
    using System.Collections.Generic;

    public class Net2TimeZone
    {
        public bool InUse { get; set; }
        public int TimeZoneId { get; set; }
        public string TimeZoneName { get; set; }
        public TimeSlotDataList LstTimeSlotData { get; }

        public string HashCode
        {
            get
            {
                return GetKey();
            }
        }

        public string AnonymousHashCode
        {
            get
            {
                return GetAnonymousKey();
            }
        }

        public Net2TimeZone()
        {
            // Starts in the reset state: id -1, an empty name, not in use and no slots.
            Invalidate();
            LstTimeSlotData = new TimeSlotDataList();
        }

        public Net2TimeZone(int tzId, string tzName)
        {
            InUse = false;
            TimeZoneId = tzId;
            TimeZoneName = tzName;
            LstTimeSlotData = new TimeSlotDataList();
        }

        public Net2TimeZone(Net2TimeZone sourceTimezone)
        {
            // sourceTimezone must not be null. The new slot list is built from the source's list
            // rather than shared with it.
            InUse = sourceTimezone.InUse;
            TimeZoneId = sourceTimezone.TimeZoneId;
            TimeZoneName = sourceTimezone.TimeZoneName;
            LstTimeSlotData = new TimeSlotDataList(sourceTimezone.LstTimeSlotData);
            InUse = sourceTimezone.InUse;
        }

        public void CopyFromTimeSlotDataList(TimeSlotDataList otherList)
        {
            // Clears the list, then adds clones, so this timezone shares no slot objects with
            // otherList. Passing this timezone's own LstTimeSlotData would clear it before reading
            // and leave it empty.
            LstTimeSlotData.Clear();
            foreach (TimeSlotData tsd in otherList)
            {
                LstTimeSlotData.Add(tsd.Clone());
            }

            // Resets the id to -1, the name to empty and InUse to false. Afterwards
            // GetTimezoneInUseByAnonymousHashCode in Net2TimeZoneList no longer returns this
            // timezone.
            Invalidate();
        }

        public void AddTimeSlotData(int day, DateTime start, DateTime end)
        {
            // A negative day is ignored without error.
            if (day < 0)
            {
                return;
            }

            // Only the time of day is kept, placed on the same fixed date used throughout this
            // class, so slots compare by clock time alone.
            TimeSlotData tsdNew = new TimeSlotData(
                day,
                new DateTime(1899, 12, 30, start.Hour, start.Minute, start.Second),
                new DateTime(1899, 12, 30, end.Hour, end.Minute, end.Second));

            LstTimeSlotData.Add(tsdNew);
        }

        public void MergeWithTimeZone(Net2TimeZone otherTimezone)
        {
            TimeSlotDataList lstOtherTSD = otherTimezone.LstTimeSlotData;
            // The merged list is built separately and then cloned in, so the result shares no slot
            // objects with either timezone.
            TimeSlotDataList lstMergedTSD = GetMergedTimeSlotDataList(lstOtherTSD);
            CopyFromTimeSlotDataList(lstMergedTSD);
        }

        private void Invalidate()
        {
            TimeZoneId = -1;
            TimeZoneName = "";
            InUse = false;
        }

        private static int CompareWithMargin(DateTime t1, DateTime t2)
        {
            // Times less than 2 seconds apart count as equal. 08:00:00 against 08:00:01 gives 0,
            // but 08:00:00 against 08:00:02 gives a negative result, because the difference of -2
            // s is not above -2.
            TimeSpan ts = t1.Subtract(t2);
            if (ts.TotalSeconds > -2
                && ts.TotalSeconds < 2)
            {
                return 0;
            }

            return DateTime.Compare(t1, t2);
        }

        /// <summary>
        /// Merges two lists of one day's slots into runs that do not overlap and adds them to
        /// lstFinalTsd. Both inputs are first sorted in place by start. Each run grows from the
        /// current heads of the two lists, the heads then move past the slots the run covers, and
        /// the run is emitted once the next head starts after its end.
        /// </summary>
        private static void MergeTimeSlotDayData(
            TimeSlotDataList lstFinalTsd, TimeSlotDataList lstTimeSlots1, TimeSlotDataList lstTimeSlots2)
        {
            int sourceIdx1 = 0;
            int sourceIdx2 = 0;

            lstTimeSlots1.SortOnDayStart();
            lstTimeSlots2.SortOnDayStart();

            DateTime dtMin = new DateTime(1899, 12, 30, 0, 0, 0);
            DateTime dtMax = new DateTime(1899, 12, 30, 23, 59, 59);
            // The run starts inverted, with its start at the last second of the day and its end at
            // midnight. The first real start is earlier and the first real end later, so both
            // replace the initial values.
            TimeSlotData tsdMerged = new TimeSlotData(0, dtMax, dtMin);
            // A null head marks a list that is exhausted or held back.
            TimeSlotData tsd1 = lstTimeSlots1.Count > 0 ? lstTimeSlots1[sourceIdx1] : null;
            TimeSlotData tsd2 = lstTimeSlots2.Count > 0 ? lstTimeSlots2[sourceIdx2] : null;

            // Check source has overlap or not
            if (tsd1 != null && tsd2 != null)
            {
                // If one list's first slot begins after the other's first slot ends, that slot is
                // held back: its head becomes null and its index -1, so the refill step below
                // loads index 0 again once the earlier run has been emitted.
                if (CompareWithMargin(tsd1.DayStart, tsd2.DayEnd) > 0)
                {
                    tsd1 = null;
                    sourceIdx1 = -1;
                }
                else if (CompareWithMargin(tsd2.DayStart, tsd1.DayEnd) > 0)
                {
                    tsd2 = null;
                    sourceIdx2 = -1;
                }
            }

            // Example: 08:00-10:00 against 09:00-12:00 sets the start to 08:00 and the end to
            // 12:00. Both heads are skipped, both lists run out, and one slot 08:00-12:00 is
            // emitted. With 08:00-09:00 against 13:00-14:00, the second slot is held back,
            // 08:00-09:00 is emitted, and 13:00-14:00 is emitted on the next pass.
            while (tsd1 != null || tsd2 != null)
            {
                if (tsd1 != null)
                {
                    // The run takes its day from whichever head opens it. Callers pass slots of a
                    // single day.
                    tsdMerged.SetDay(tsd1.Day);
                    if (tsd2 != null)
                    {
                        // The start only moves earlier, to the earlier of the two heads' starts.
                        if (CompareWithMargin(tsd1.DayStart, tsd2.DayStart) < 0
                            && CompareWithMargin(tsd1.DayStart, tsdMerged.DayStart) < 0)
                        {
                            tsdMerged.SetDayStart(tsd1.DayStart);
                        }
                        else if (CompareWithMargin(tsd2.DayStart, tsdMerged.DayStart) < 0)
                        {
                            tsdMerged.SetDayStart(tsd2.DayStart);
                        }
                    }
                    else
                    {
                        if (CompareWithMargin(tsd1.DayStart, tsdMerged.DayStart) < 0)
                        {
                            tsdMerged.SetDayStart(tsd1.DayStart);
                        }
                    }
                }
                else
                {
                    if (tsd2 != null && CompareWithMargin(tsd2.DayStart, tsdMerged.DayStart) < 0)
                    {
                        tsdMerged.SetDay(tsd2.Day);
                        tsdMerged.SetDayStart(tsd2.DayStart);
                    }
                }

                if (tsd1 != null)
                {
                    if (tsd2 != null)
                    {
                        // The end only moves later, to the later of the two heads' ends.
                        if (CompareWithMargin(tsd1.DayEnd, tsd2.DayEnd) > 0
                            && CompareWithMargin(tsd1.DayEnd, tsdMerged.DayEnd) > 0)
                        {
                            tsdMerged.SetDayEnd(tsd1.DayEnd);
                        }
                        else if (CompareWithMargin(tsd2.DayEnd, tsdMerged.DayEnd) > 0)
                        {
                            tsdMerged.SetDayEnd(tsd2.DayEnd);
                        }
                    }
                    else
                    {
                        if (CompareWithMargin(tsd1.DayEnd, tsdMerged.DayEnd) > 0)
                        {
                            tsdMerged.SetDayEnd(tsd1.DayEnd);
                        }
                    }
                }
                else
                {
                    if (tsd2 != null && CompareWithMargin(tsd2.DayEnd, tsdMerged.DayEnd) > 0)
                    {
                        tsdMerged.SetDayEnd(tsd2.DayEnd);
                    }
                }

                // Skips every slot whose end lies within the run, allowing the 2 s margin, because
                // the run now covers it. A slot that starts inside the run but ends after it stays
                // as head and extends the run on the next pass.
                while (tsd1 != null && CompareWithMargin(tsd1.DayEnd, tsdMerged.DayEnd) <= 0)
                {
                    ++sourceIdx1;
                    tsd1 = sourceIdx1 < lstTimeSlots1.Count ? lstTimeSlots1[sourceIdx1] : null;
                }

                while (tsd2 != null && CompareWithMargin(tsd2.DayEnd, tsdMerged.DayEnd) <= 0)
                {
                    ++sourceIdx2;
                    tsd2 = sourceIdx2 < lstTimeSlots2.Count ? lstTimeSlots2[sourceIdx2] : null;
                }

                // Check variables for null to prevent index out of bounds
                if (tsd1 == null && sourceIdx1 < lstTimeSlots1.Count - 1)
                {
                    ++sourceIdx1;
                    tsd1 = lstTimeSlots1[sourceIdx1];
                }

                if (tsd2 == null && sourceIdx2 < lstTimeSlots2.Count - 1)
                {
                    ++sourceIdx2;
                    tsd2 = lstTimeSlots2[sourceIdx2];
                }

                // check source has overlap or not
                if (tsd1 != null && tsd2 != null)
                {
                    // Applies the same hold to the next heads, so a slot after a gap waits while
                    // the other list's earlier slots form their own run.
                    if (CompareWithMargin(tsd1.DayStart, tsd2.DayEnd) > 0)
                    {
                        tsd1 = null;
                        sourceIdx1 -= 1;
                    }
                    else if (CompareWithMargin(tsd2.DayStart, tsd1.DayEnd) > 0)
                    {
                        tsd2 = null;
                        sourceIdx2 -= 1;
                    }
                }

                if (tsd1 != null)
                {
                    if (tsd2 != null)
                    {
                        // Emits the run only when every remaining head starts after its end.
                        // Otherwise the next pass grows the same run to take in the overlapping
                        // head.
                        if (CompareWithMargin(tsd1.DayStart, tsdMerged.DayEnd) > 0
                            && CompareWithMargin(tsd2.DayStart, tsdMerged.DayEnd) > 0)
                        {
                            lstFinalTsd.Add(tsdMerged);
                            tsdMerged = new TimeSlotData(0, dtMax, dtMin);
                        }
                    }
                    else
                    {
                        if (CompareWithMargin(tsd1.DayStart, tsdMerged.DayEnd) > 0)
                        {
                            lstFinalTsd.Add(tsdMerged);
                            tsdMerged = new TimeSlotData(0, dtMax, dtMin);
                        }
                    }
                }
                else
                {
                    if (tsd2 != null)
                    {
                        if (CompareWithMargin(tsd2.DayStart, tsdMerged.DayEnd) > 0)
                        {
                            lstFinalTsd.Add(tsdMerged);
                            tsdMerged = new TimeSlotData(0, dtMax, dtMin);
                        }
                    }
                    else
                    {
                        // Both lists are exhausted: the last run is emitted and the outer loop
                        // ends.
                        lstFinalTsd.Add(tsdMerged);
                        tsdMerged = new TimeSlotData(0, dtMax, dtMin);
                    }
                }
            }
        }

        private TimeSlotDataList GetMergedTimeSlotDataList(TimeSlotDataList lstTimeSlots)
        {
            TimeSlotDataList lstFinalTSD = new TimeSlotDataList();
            TimeSlotDataList lstTSDSource1 = new TimeSlotDataList();
            TimeSlotDataList lstTSDSource2 = new TimeSlotDataList();

            // go thru days present in either timezone
            HashSet<int> hsUnionDays = LstTimeSlotData.GetUniqueDays();
            hsUnionDays.UnionWith(lstTimeSlots.GetUniqueDays());
            foreach (int day in hsUnionDays)
            {
                // The two scratch lists are reused for every day, so they are cleared before each
                // fill.
                lstTSDSource1.Clear();
                lstTSDSource2.Clear();
                lstTSDSource1.AddTimeSlotsForDayFromSource(day, LstTimeSlotData);
                lstTSDSource2.AddTimeSlotsForDayFromSource(day, lstTimeSlots);
                if (lstTSDSource1.Count == 0)
                {
                    // A day present on only one side is copied without merging.
                    lstFinalTSD.AddTimeSlotsForDayFromSource(day, lstTSDSource2);
                }
                else
                {
                    if (lstTSDSource2.Count == 0)
                    {
                        lstFinalTSD.AddTimeSlotsForDayFromSource(day, lstTSDSource1);
                    }
                    else
                    {
                        MergeTimeSlotDayData(lstFinalTSD, lstTSDSource1, lstTSDSource2);
                    }
                }
            }

            return lstFinalTSD;
        }

        private string GetKey()
        {
            int hc = 17;
            // The id always enters the key, and the name only when it is non-empty. The int
            // arithmetic wraps on overflow in the default unchecked context.
            hc = hc * 23 * TimeZoneId.ToString().GetHashCode();
            if (!string.IsNullOrEmpty(TimeZoneName))
            {
                hc = hc * 23 * TimeZoneName.GetHashCode();
            }

            hc = hc * 23 * LstTimeSlotData.HashCode.GetHashCode();
            return hc.ToString();
        }

        private string GetAnonymousKey()
        {
            int hc = 17;
            // Only the constant "-1" and the slot list's key are used, so timezones with the same
            // slots but a different id or name share this key.
            hc = hc * 23 * "-1".GetHashCode();
            hc = hc * 23 * LstTimeSlotData.HashCode.GetHashCode();
            return hc.ToString();
        }
    }
}
