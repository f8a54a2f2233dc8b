/*
 * Reports six nullable door status flags, where null means the key was missing rather than false.
 * ApiSignalRDoorStatusEvent embeds one of these as its status field.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiDoorStatusDetails
    {
        [JsonProperty("intruderAlarmArmed")]
        public bool? IntruderAlarmArmed { get; set; }

        [JsonProperty("psuContactClosed")]
        public bool? PsuContactClosed { get; set; }

        [JsonProperty("tamperContactClosed")]
        public bool? TamperContactClosed { get; set; }

        [JsonProperty("doorContactClosed")]
        public bool? DoorContactClosed { get; set; }

        [JsonProperty("alarmTripped")]
        public bool? AlarmTripped { get; set; }

        [JsonProperty("doorRelayOpen")]
        public bool? DoorRelayOpen { get; set; }
    }
}
