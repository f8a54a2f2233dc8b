/*
 * Pairs a challenge token with a code string, under the keys challengeToken and code.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiMFAChallengeCodeReq
    {
        [JsonProperty("challengeToken")]
        public string ChallengeToken { get; set; }
        [JsonProperty("code")]
        public string Code { get; set; }
    }
}
