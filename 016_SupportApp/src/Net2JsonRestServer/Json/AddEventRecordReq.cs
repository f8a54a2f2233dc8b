using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Request body for writing one event record. Unlike ACUEventData, userId here is a string and
    /// eventType and eventSubType are int. Moving values between the two types therefore needs
    /// explicit parsing or narrowing.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class AddEventRecordReq
    {
        //********************************************************************
        /// <summary>
        /// Event type.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int eventType { get; set; }

        //********************************************************************
        /// <summary>
        /// Event subtype.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int eventSubType { get; set; }

        //********************************************************************
        /// <summary>
        /// Address of ACU (or other device).
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int address { get; set; }

        //********************************************************************
        /// <summary>
        /// Sub-address of event source device.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public short subAddress { get; set; }

        //********************************************************************
        /// <summary>
        /// User ID of granted event.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string userId { get; set; }

        //********************************************************************
        /// <summary>
        /// Card number of relevant card.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int cardNo { get; set; }

        //********************************************************************
        /// <summary>
        /// User-select scripting description of event.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string eventDetail { get; set; }

        //********************************************************************
        /// <summary>
        /// Similar event to this one.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int linkedEventId { get; set; }

        //********************************************************************
        /// <summary>
        /// IO-Module Device ID of event source physical device if relevant.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int ioBoardId { get; set; }

        //********************************************************************
        /// <summary>
        /// Relevant input ID number of physical IO device.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int inputId { get; set; }

        //********************************************************************
        /// <summary>
        /// Relevant output ID number of physical IO device.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int outputId { get; set; }
    }
}
