/*
 * Describes a new event for JSON, giving each property the server's key. Six optional fields are
 * left out of the output when they are null.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiAddEvent
    {
        /// <summary>
        /// EventTypeID is written under the key systemEventID, whereas ApiEvent reads the same kind
        /// of value from eventType.
        /// </summary>
        [JsonProperty("systemEventID")]
        public int? EventTypeID { get; set; }

        [JsonProperty("systemEventSubTypeID")]
        public int? EventSubTypeID { get; set; }

        [JsonProperty("deviceAddress")]
        public int? DeviceAddress { get; set; }

        [JsonProperty("deviceSubAddress")]
        public int? DeviceSubAddress { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore on this field and the later optional fields drops the key
        /// entirely when the value is null. The remaining properties follow the serializer's own
        /// null settings.
        /// </summary>
        [JsonProperty("userId", NullValueHandling = NullValueHandling.Ignore)]
        public int? UserID { get; set; }

        [JsonProperty("cardNo", NullValueHandling = NullValueHandling.Ignore)]
        public int? CardNo { get; set; }

        [JsonProperty("eventDetails")]
        public string EventDetails { get; set; }

        [JsonProperty("linkedEventId", NullValueHandling = NullValueHandling.Ignore)]
        public int? LinkedEventID { get; set; }

        [JsonProperty("ioBoardId", NullValueHandling = NullValueHandling.Ignore)]
        public int? IOBoardID { get; set; }

        [JsonProperty("inputId", NullValueHandling = NullValueHandling.Ignore)]
        public int? InputID { get; set; }

        [JsonProperty("outputId", NullValueHandling = NullValueHandling.Ignore)]
        public int? OutputID { get; set; }

    }
}
