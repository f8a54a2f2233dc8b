using System;
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Response body for one ACU event, written by BaseJsonObj.GetBytes. Because of OptIn, only
    /// members marked [JsonProperty] reach the JSON. A new property without that attribute is left
    /// out of the output without any error.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ACUEventData : BaseJsonObj
    {
        //********************************************************************
        /// <summary>
        /// Creates a new ACUEventData.
        /// </summary>
        /// <param name="eventDateTime">
        /// Date/Time event came from ACU occurred as precisely as possible.
        /// </param>
        /// <param name="eventId">
        /// Unique Event ID for this event on the ACU,
        /// </param>
        /// <param name="eventType">
        /// Consolidated event type - for example "output", "input",
        /// "sysIP", "user", etc.
        /// </param>
        /// <param name="eventSubType">
        /// Period of events - used to calculate consolidated event type
        /// (above).
        /// </param>
        /// <param name="address">
        /// Address of source of event.
        /// </param>
        /// <param name="subAddress">
        /// Sub-address of source of event.
        /// </param>
        /// <param name="userId">
        /// User ID if event derived from user valid/invalid/timezone/arming
        /// action.  May be NULL.
        /// </param>
        /// <param name="cardNumber">
        /// Card number if relevant to the event.  May be NULL.
        /// </param>
        //********************************************************************
        public ACUEventData(DateTime eventDateTime,
                         int eventId,
                         short eventType,
                         short eventSubType,
                         int address,
                         short subAddress,
                         int userId,
                         int cardNumber)
        {
            // Each argument is stored unchanged, with no range or consistency check. eventType and
            // eventSubType are taken as already worked out by the caller.
            this.eventDateTime = eventDateTime;
            this.eventId = eventId;
            this.eventType = eventType;
            this.eventSubType = eventSubType;
            this.address = address;
            this.subAddress = subAddress;
            this.userId = userId;
            this.cardNumber = cardNumber;
        }

        //********************************************************************
        /// <summary>
        /// Date/Time event came from ACU occurred as precisely as possible.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public DateTime eventDateTime { get; set; }

        //********************************************************************
        /// <summary>
        /// Unique Event ID for this event on the ACU,
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int eventId { get; set; }

        //********************************************************************
        /// <summary>
        /// Consolidated event type - for example "output", "input",
        /// "sysIP", "user", etc.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public short eventType { get; set; }

        //********************************************************************
        /// <summary>
        /// Period of events - used to calculate consolidated event type
        /// (above).
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public short eventSubType { get; set; } // event period

        //********************************************************************
        /// <summary>
        /// Address of source of event.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int address { get; set; }

        //********************************************************************
        /// <summary>
        /// Sub-address of source of event.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public short subAddress { get; set; }

        //********************************************************************
        /// <summary>
        /// User ID if event derived from user valid/invalid/timezone/arming
        /// action.  May be NULL.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int userId { get; set; }

        //********************************************************************
        /// <summary>
        /// Card number if relevant to the event.  May be NULL.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int cardNumber { get; set; }
    }
}
