using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Request body for switching one relay. Fields absent from the JSON keep their defaults:
    /// ioBoardId, relayIndex and relayOpenDuration become 0, and isEnergized becomes false, meaning
    /// de-energize. relayIndex is 1-based, so 0 does not name the first relay.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ActivateIOBoardRelayReq
    {
        //********************************************************************
        /// <summary>
        /// Energize/de-energize relay board relay.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int ioBoardId { get; set; }

        //********************************************************************
        /// <summary>
        /// 1-based index into relay board relays.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int relayIndex { get; set; }

        //********************************************************************
        /// <summary>
        /// Length of time to maintain relay state change.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int relayOpenDuration { get; set; }

        //********************************************************************
        /// <summary>
        /// True to energize relay, false to de-energize.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public bool isEnergized { get; set; }
    }
}
