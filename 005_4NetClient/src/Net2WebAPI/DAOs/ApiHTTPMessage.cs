/*
 * Wraps a single message string read from the JSON key message.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiHTTPMessage
    {
        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
