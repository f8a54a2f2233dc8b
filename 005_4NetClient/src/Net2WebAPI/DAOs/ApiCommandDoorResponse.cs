/*
 * Adds the plain door command input, typed as ApiCommandDoor, to the command response.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCommandDoorResponse : ApiCommandResponse
    {
        [JsonProperty("input")]
        public ApiCommandDoor Input { get; set; }
    }
}
