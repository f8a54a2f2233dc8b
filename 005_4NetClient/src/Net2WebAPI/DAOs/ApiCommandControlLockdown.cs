/*
 * Carries one nullable flag under the JSON key lockdown for the lockdown command.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCommandControlLockdown
    {
        [JsonProperty("lockdown")]
        public bool? Lockdown { get; set; }
    }
}
