using System;
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiTimeslot
    {
        [JsonProperty("slotId")]
        public int? SlotID { get; set; }

        [JsonProperty("dayId")]
        public int? DayID { get; set; }

        [JsonProperty("startTime")]
        public TimeSpan StartTime { get; set; }

        [JsonProperty("endTime")]
        public TimeSpan EndTime { get; set; }
    }
}
