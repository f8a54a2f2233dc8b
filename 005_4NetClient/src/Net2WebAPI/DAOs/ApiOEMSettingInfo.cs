/*
 * Declares ApiOEMSettingResult, which returns a setting's name and OEM data string along with a
 * nullable result code and a message.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiOEMSettingResult
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("oemData")]
        public string OEMData { get; set; }
        [JsonProperty("resultCode")]
        public int? ResultCode { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
