/*
 * Pairs a challenge token with a challenge type string, under the keys challengeToken and
 * challengeType.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiMFAChallengeTypeReq
    {
        [JsonProperty("challengeToken")]
        public string ChallengeToken { get; set; }
        [JsonProperty("challengeType")]
        public string ChallengeType { get; set; }
    }
}
