/*
 * Pairs a nullable user ID with a non-nullable RecordTime, which stays DateTime.MinValue if the
 * key is absent.
 */
using System;
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiClock
    {
        [JsonProperty("userId")]
        public int? UserID { get; set; }
        [JsonProperty("recordTime")]
        public DateTime RecordTime { get; set; }
    }
}
