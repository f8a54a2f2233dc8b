using System;
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Request body for creating a timezone from TimeSlot entries. timeSlots is null when omitted.
    /// Json.NET uses the empty constructor to create the object before it fills the properties.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class AddTimezoneReq
    {
        //********************************************************************
        /// <summary>
        /// Creates a new AddTimezoneReq from JSON input.
        /// </summary>
        //********************************************************************
        public AddTimezoneReq() { }

        //********************************************************************
        /// <summary>
        /// Name of timezone to be created.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string timezoneName { get; set; }

        //********************************************************************
        /// <summary>
        /// Array of timeslot key/value pairs.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public TimeSlot[] timeSlots { get; set; }
    }
}
