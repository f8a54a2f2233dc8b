/*
 * Builds on the door command's DoorID by adding a relay function object and a nullable LED flash
 * value.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCommandControlDoor : ApiCommandDoor
    {
        [JsonProperty("relayFunction")]
        public ApiRelayFunction RelayFunction { get; set; }

        [JsonProperty("ledFlash")]
        public int? LedFlash { get; set; }
    }
}
