using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Request body for creating an access level. accessLevelDetails is null, not an empty array,
    /// when the JSON leaves it out, so readers of it must handle both cases.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class AddAccessLevelReq
    {
        //********************************************************************
        /// <summary>
        /// Creates a new AddAccessLevelReq from JSON input.
        /// </summary>
        //********************************************************************
        public AddAccessLevelReq() { }

        //********************************************************************
        /// <summary>
        /// Name of new access level.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string accessLevelName { get; set; }

        //********************************************************************
        /// <summary>
        /// Details of new access level components.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public AccessLevelDetail[] accessLevelDetails { get; set; }
    }
}
