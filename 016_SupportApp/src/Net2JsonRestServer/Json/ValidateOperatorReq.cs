using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Login request. Both fields are plain strings and are null when omitted. This class does no
    /// checking or conversion of either.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ValidateOperatorReq
    {
        //********************************************************************
        /// <summary>
        /// Username of user to be logged in.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string userName { get; set; }

        //********************************************************************
        /// <summary>
        /// Password of user to be logged in.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string password { get; set; }
    }
}
