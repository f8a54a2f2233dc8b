/*
 * Holds one key and value pair, both as strings.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiOEMSetting
    {
        [JsonProperty("key")]
        public string Key { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
