/*
 * Holds a client-sent query string, this request's only JSON field.
 */
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    [JsonObject(MemberSerialization.OptIn)]
    public class QueryDBReq
    {
        [JsonProperty]
        public string query { get; set; }
    }
}
