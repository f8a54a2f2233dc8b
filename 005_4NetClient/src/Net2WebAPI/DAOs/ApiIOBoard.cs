using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiIOBoard
    {
        [JsonProperty("id")]
        public int? ID { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("macAddress")]
        public string MacAddress { get; set; }
    }
}
