using System;
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Same shape as AddTimezoneReq, plus timezoneId, which reads as 0 when omitted. timezoneName
    /// and timeSlots are null when omitted or sent as null. An empty timeSlots array stays a
    /// non-null empty array, so "no slots" and "not sent" differ.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class UpdateTimezoneReq
    {
        //********************************************************************
        /// <summary>
        /// Creates a new UpdateTimezoneReq from JSON input.
        /// </summary>
        //********************************************************************
        public UpdateTimezoneReq() { }

        //********************************************************************
        /// <summary>
        /// ID of timezone to edit/update.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int timezoneId { get; set; }

        //********************************************************************
        /// <summary>
        /// Name of timezone to edit/update.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string timezoneName { get; set; } // may be NULL

        //********************************************************************
        /// <summary>
        /// Array of timeslot key/value pairs.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public TimeSlot[] timeSlots { get; set; } // may be NULL
    }
}
