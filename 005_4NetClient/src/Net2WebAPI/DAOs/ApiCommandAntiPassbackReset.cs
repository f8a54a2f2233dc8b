/*
 * Carries the user ID for an anti-passback reset command under the JSON key userId.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiCommandAntiPassbackReset
    {
        [JsonProperty("userId")]
        public int? UserID { get; set; }
    }
}
