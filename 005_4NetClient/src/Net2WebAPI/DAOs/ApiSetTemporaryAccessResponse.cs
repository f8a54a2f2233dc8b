/*
 * Reports through one nullable flag whether temporary access was set.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiSetTemporaryAccessResponse
    {
        [JsonProperty("set")]
        public bool? Set { get; set; }
    }
}
