using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiIOBoardInput
    {
        [JsonProperty("localIndex")]
        public int? LocalIndex { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("isPressed")]
        public bool? IsPressed { get; set; }
    }
}
