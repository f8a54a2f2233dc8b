using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCustomField
    {
        [JsonProperty("id")]
        public int? ID { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
