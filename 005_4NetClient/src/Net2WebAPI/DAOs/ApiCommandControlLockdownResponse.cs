/*
 * Adds the lockdown input, typed as ApiCommandControlLockdown, to the command response.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCommandControlLockdownResponse : ApiCommandResponse
    {
        [JsonProperty("input")]
        public ApiCommandControlLockdown Input { get; set; }
    }
}
