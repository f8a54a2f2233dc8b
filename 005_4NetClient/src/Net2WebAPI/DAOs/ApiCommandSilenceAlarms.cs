/*
 * Lists the serial numbers, as integers, that are sent with the silence-alarms command.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCommandSilenceAlarms
    {
        [JsonProperty("serialNumbers")]
        public List<int> SerialNumbers { get; set; }
    }
}
