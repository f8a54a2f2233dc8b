/*
 * Holds the server's LCID as a string, along with the PIN length and the inactive session timeout,
 * the last two nullable.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiServerProperties
    {
        [JsonProperty("lcid")]
        public string LanguageID { get; set; }
        [JsonProperty("pinLength")]
        public int? PINLength { get; set; }
        [JsonProperty("inactiveSessionTimeout")]
        public int? InactiveSessionTimeout { get; set; }
    }
}
