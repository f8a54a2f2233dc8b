using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiVersion
    {
        [JsonProperty("version")]
        public string Version { get; set; }
    }
}
