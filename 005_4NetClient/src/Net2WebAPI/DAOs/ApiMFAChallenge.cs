/*
 * Holds an error string, the challenge types offered to the user and a challenge token.
 * ApiMFAChallengeException carries an instance of this to its catcher.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiMFAChallenge
    {
        [JsonProperty("error")]
        public string Error { get; set; }
        [JsonProperty("userChallengeTypes")]
        public List<string> UserChallengeTypes { get; set; }
        [JsonProperty("userChallengeToken")]
        public string UserChallengeToken { get; set; }
    }
}
