/*
 * Holds one application setting's name and its value, both as strings.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiGetApplicationSetting
    {
        [JsonProperty("setting")]
        public string Setting { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
