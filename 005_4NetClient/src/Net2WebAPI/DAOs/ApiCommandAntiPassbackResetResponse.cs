/*
 * Adds the reset command's input, typed as ApiCommandAntiPassbackReset, to the shared command
 * response fields.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCommandAntiPassbackResetResponse : ApiCommandResponse
    {
        [JsonProperty("input")]
        public ApiCommandAntiPassbackReset Input { get; set; }
    }
}
