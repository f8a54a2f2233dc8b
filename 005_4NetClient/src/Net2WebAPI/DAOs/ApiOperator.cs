/*
 * Describes an operator by user ID, first name, surname, display name and a nullable operator
 * level. The user ID keeps the capital-ID key userID.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiOperator
    {
        [JsonProperty("userID")]
        public int? UserID { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("surname")]
        public string Surname { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("operatorLevel")]
        public int? OperatorLevel { get; set; }
    }
}
