/*
 * Extends ApiNameId with a nullable date, a send-to-ACU flag, a custom day type ID and a repeated
 * flag. Each one stays null when it is absent from the JSON.
 */
using System;
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCustomDay : ApiNameId
    {
        [JsonProperty("date")]
        public DateTime? Date { get; set; }

        [JsonProperty("sendToACU")]
        public bool? SendToACU { get; set; }

        [JsonProperty("customDayTypeID")]
        public int? CustomDayTypeID { get; set; }

        [JsonProperty("repeated")]
        public bool? Repeated { get; set; }
    }
}
