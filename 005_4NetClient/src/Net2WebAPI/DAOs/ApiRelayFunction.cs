/*
 * Describes a relay action carried by ApiCommandControlDoor: a relay ID and an action as strings,
 * plus a nullable open time.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiRelayFunction
    {
        [JsonProperty("relayId")]
        public string RelayID { get; set; }

        [JsonProperty("relayAction")]
        public string RelayAction { get; set; }

        [JsonProperty("relayOpenTime")]
        public int? RelayOpenTime { get; set; }
    }
}
