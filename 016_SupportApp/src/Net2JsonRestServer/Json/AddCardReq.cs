using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Request body linking a card to a user. cardNo is read as a string, so leading zeros in a
    /// quoted number are kept. userId and cardTypeId read as 0 when absent.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class AddCardReq
    {
        //********************************************************************
        /// <summary>
        /// Card number to attribute to user.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string cardNo { get; set; }

        //********************************************************************
        /// <summary>
        /// Card type ID to apply to user.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int cardTypeId { get; set; }

        //********************************************************************
        /// <summary>
        /// User ID of user to attribute card to.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int userId { get; set; }
    }
}
