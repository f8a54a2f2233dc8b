/*
 * Adds the door control input, typed as ApiCommandControlDoor, to the command response.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCommandControlDoorResponse : ApiCommandResponse
    {
        [JsonProperty("input")]
        public ApiCommandControlDoor Input { get; set; }
    }
}
