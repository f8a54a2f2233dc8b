/*
 * Serves as the base of each command response class shown, supplying the command name, the output
 * block and a nullable ID. Each subclass adds its own typed input.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCommandResponse
    {
        [JsonProperty("commandName")]
        public string CommandName { get; set; }
        [JsonProperty("output")]
        public ApiCommandOutput Output { get; set; }
        [JsonProperty("id")]
        public int? ID { get; set; }
    }
}
