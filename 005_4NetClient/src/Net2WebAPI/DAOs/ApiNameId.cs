using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiNameId
    {
        [JsonProperty("id")]
        public int? ID { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
