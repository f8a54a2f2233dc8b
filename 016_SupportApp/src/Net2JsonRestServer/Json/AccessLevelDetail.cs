using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// One timezone/area pair of an access level. Json.NET uses the empty public constructor to
    /// create instances. A field missing from the JSON stays 0.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class AccessLevelDetail
    {
        //********************************************************************
        /// <summary>
        /// Creates a new AccessLevelDetail from JSON input.
        /// </summary>
        //********************************************************************
        public AccessLevelDetail() { }

        //********************************************************************
        /// <summary>
        /// Timezone ID of access level component.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int timezoneId { get; set; }

        //********************************************************************
        /// <summary>
        /// Area ID of access level component.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int areaId { get; set; }
    }
}
