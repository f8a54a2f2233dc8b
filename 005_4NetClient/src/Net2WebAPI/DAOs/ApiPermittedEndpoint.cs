/*
 * Describes one permitted endpoint by HTTP verb, path and name, all as strings.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiPermittedEndpoint
    {
        [JsonProperty("httpVerb")]
        public string HttpVerb { get; set; }
        [JsonProperty("path")]
        public string Path { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
