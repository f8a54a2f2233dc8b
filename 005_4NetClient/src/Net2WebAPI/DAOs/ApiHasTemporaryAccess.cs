/*
 * Pairs a user ID with whether that user has temporary access, read from the key
 * userHasTemporaryAccess.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiHasTemporaryAccess
    {
        [JsonProperty("userId")]
        public int? UserID { get; set; }
        
        [JsonProperty("userHasTemporaryAccess")]
        public bool? HasTemporaryAccess { get; set; }
    }
}
