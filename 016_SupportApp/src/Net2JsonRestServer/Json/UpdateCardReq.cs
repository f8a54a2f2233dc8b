using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Request body for changing one card. cardNo is a string here, as in AddCardReq. lostCard
    /// reads as false when omitted, the same as an explicit false. cardTypeId and userId read as 0
    /// when omitted.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class UpdateCardReq
    {
        //********************************************************************
        /// <summary>
        /// Card number to update.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string cardNo { get; set; }

        //********************************************************************
        /// <summary>
        /// Card type ID of card.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int cardTypeId { get; set; }

        //********************************************************************
        /// <summary>
        /// User ID of user the card is attributed to.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int userId { get; set; }

        //********************************************************************
        /// <summary>
        /// True if card has been lost.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public bool lostCard { get; set; }
    }
}
