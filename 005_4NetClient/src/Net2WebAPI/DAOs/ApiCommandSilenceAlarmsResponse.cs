/*
 * Adds the silence-alarms input, typed as ApiCommandSilenceAlarms, to the command response.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCommandSilenceAlarmsResponse : ApiCommandResponse
    {
        [JsonProperty("input")]
        public ApiCommandSilenceAlarms Input { get; set; }
    }
}
