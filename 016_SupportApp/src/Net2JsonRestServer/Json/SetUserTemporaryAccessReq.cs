using System;
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Request body for temporary access. expiryDateTime is a plain DateTime, so an omitted value
    /// reads as DateTime.MinValue rather than null. userId and accessLevelId read as 0 when
    /// omitted.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SetUserTemporaryAccessReq
    {
        //********************************************************************
        /// <summary>
        /// User ID of user to be temporarily modified.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int userId { get; set; }

        //********************************************************************
        /// <summary>
        /// ID of temporary access group - used for emergency access
        /// "flowback".
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int accessLevelId { get; set; }

        //********************************************************************
        /// <summary>
        /// Time/date after which temporary access to temporary access group
        /// will cease.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public DateTime expiryDateTime { get; set; }
    }
}
