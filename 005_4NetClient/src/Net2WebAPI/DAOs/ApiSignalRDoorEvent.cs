/*
 * Holds a door's lock state from a notification: the door ID, a nullable locked flag and the
 * notification type string.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiSignalRDoorEvent
    {
        [JsonProperty("doorId")]
        public int? DoorID { get; set; }

        [JsonProperty("locked")]
        public bool? Locked { get; set; }

        [JsonProperty("notificationType")]
        public string NotificationType { get; set; }
    }
}
