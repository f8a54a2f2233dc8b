/*
 * Holds the door ID that door commands target; ApiCommandControlDoor extends it.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCommandDoor
    {
        [JsonProperty("doorId")]
        public int? DoorID { get; set; }
    }
}
