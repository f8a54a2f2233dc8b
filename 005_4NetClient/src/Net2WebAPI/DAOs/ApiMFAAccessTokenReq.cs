/*
 * Carries a grant type, a client ID and a challenge token under the snake_case keys grant_type,
 * client_id and challenge_token, unlike the camelCase keys used elsewhere.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiMFAAccessTokenReq
    {
        [JsonProperty("grant_type")]
        public string GrantType { get; set; }
        [JsonProperty("client_id")]
        public string ClientID { get; set; }
        [JsonProperty("challenge_token")]
        public string ChallengeToken { get; set; }

    }
}
