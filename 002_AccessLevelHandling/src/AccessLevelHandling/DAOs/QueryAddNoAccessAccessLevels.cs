/*
 * Carries access level, area and time zone values as one flat record. Every property is nullable
 * or a string, so any field may be null when it is not set.
 */
using System;

namespace AL_MergeHandling.DAOs
{
    public class QueryAddNoAccessAccessLevels
    {
        public int? AccessLevelId { get; set; }
        public string AccessLevelName { get; set; }
        public int? AreaId { get; set; }
        public int? TimeZoneId { get; set; }
        public string Name { get; set; }
        public short? Day { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string AreaName { get; set; }
    }
}
