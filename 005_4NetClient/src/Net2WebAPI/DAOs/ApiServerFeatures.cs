/*
 * Reports which server features are enabled, each as a nullable flag, where null means the server
 * did not say. AntiPassbackEnabled reads the key enableAPB.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiServerFeatures
    {
        [JsonProperty("rollCallEnabled")]
        public bool? RollCallEnabled { get; set; }
        [JsonProperty("enableAPB")]
        public bool? AntiPassbackEnabled { get; set; }
        [JsonProperty("securityLockdownEnabled")]
        public bool? SecurityLockdownEnabled { get; set; }
        [JsonProperty("useAdvancedPermissions")]
        public bool? UseAdvancedPermissions { get; set; }
    }
}
