/*
 * Carries one access time zone row: an id, a name, a day number and start and end times.
 */
using System;

namespace AL_MergeHandling.DAOs
{
    public class QueryGetAccessTimeZones
    {
        public int? TimeZoneId { get; set; }
        public string Name { get; set; }
        public short? Day { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }

    }
}
