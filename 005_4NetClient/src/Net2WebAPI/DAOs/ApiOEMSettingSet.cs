/*
 * Carries a single OEM data string under the key oemData.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiOEMSettingSet
    {
        [JsonProperty("oemData")]
        public string OEMData { get; set; }
    }
}
