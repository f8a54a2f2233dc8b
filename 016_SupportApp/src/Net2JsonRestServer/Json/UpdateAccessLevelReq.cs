using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Same shape as AddAccessLevelReq, plus accessLevelId, which reads as 0 when omitted. An
    /// omitted accessLevelName or accessLevelDetails reads as null, so this type cannot tell an
    /// omission from an explicit null.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class UpdateAccessLevelReq
    {
        //********************************************************************
        /// <summary>
        /// Creates a new UpdateAccessLevelReq from JSON input.
        /// </summary>
        //********************************************************************
        public UpdateAccessLevelReq() { }

        //********************************************************************
        /// <summary>
        /// ID of access level to update.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int accessLevelId { get; set; }

        //********************************************************************
        /// <summary>
        /// Name of access level.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string accessLevelName { get; set; }

        //********************************************************************
        /// <summary>
        /// Details of access level components.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public AccessLevelDetail[] accessLevelDetails { get; set; }
    }
}
