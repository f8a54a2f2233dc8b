using System;
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// One day's time window of a timezone, with day 1-based. start and end are full DateTime
    /// values, and an omitted one reads as DateTime.MinValue. Nothing here checks that start comes
    /// before end or that day is in range.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class TimeSlot
    {
        //********************************************************************
        /// <summary>
        /// Creates a new timeslot from JSON input.
        /// </summary>
        //********************************************************************
        public TimeSlot() { }

        //********************************************************************
        /// <summary>
        /// 1-based index of day of week.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public short day { get; set; }

        //********************************************************************
        /// <summary>
        /// Starting time of timeslot.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public DateTime start { get; set; }

        //********************************************************************
        /// <summary>
        /// Finishing time of timeslot.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public DateTime end { get; set; }
    }
}
