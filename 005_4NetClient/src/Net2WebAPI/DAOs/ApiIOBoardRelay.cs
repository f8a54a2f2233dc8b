using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiIOBoardRelay
    {
        [JsonProperty("relayIndex")]
        public int? RelayIndex { get; set; }

        [JsonProperty("relayOpenDuration")]
        public int? RelayOpenDuration { get; set; }

        [JsonProperty("relaySetting")]
        public string RelaySetting { get; set; }
    }
}
