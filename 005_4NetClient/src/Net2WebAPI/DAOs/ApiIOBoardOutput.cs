using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiIOBoardOutput
    {
        [JsonProperty("localIndex")]
        public int? LocalIndex { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("isEnergised")]
        public bool? IsEnergised { get; set; }
    }
}
