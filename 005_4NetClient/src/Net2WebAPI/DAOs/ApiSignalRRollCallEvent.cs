/*
 * Maps a roll call notification: a report ID, an event type string, and two optional payloads, one
 * for a mustering and one for a person marked safe. Nothing here ties the event type string to
 * which payload is filled, so either payload can be null.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiMusterEventData
    {
        [JsonProperty("userId")]
        public int? UserID { get; set; }
        [JsonProperty("musteredAt")]
        public string MusteredAt { get; set; }
    }


    public class ApiMarkedSafeRecordEventData
    {
        [JsonProperty("userId")]
        public int? UserID { get; set; }
        [JsonProperty("markedSafeBy")]
        public ApiNameId MarkedSafeBy { get; set; }
    }


    public class ApiSignalRRollCallEvent
    {
        [JsonProperty("rollCallReportId")]
        public int? RollCallReportID { get; set; }

        [JsonProperty("rollCallEventType")]
        public string RollCallEventType { get; set; }

        [JsonProperty("musterEventData")]
        public ApiMusterEventData MusterEventData { get; set; }

        /// <summary>
        /// Code reaches this payload through MarkedSfeRecordEventData; for JSON, only the attribute
        /// key markedSafeRecordEventData matters.
        /// </summary>
        [JsonProperty("markedSafeRecordEventData")]
        public ApiMarkedSafeRecordEventData MarkedSfeRecordEventData { get; set; }
    }
}
