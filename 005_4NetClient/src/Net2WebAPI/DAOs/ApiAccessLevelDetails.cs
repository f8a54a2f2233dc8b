using System.Collections.Generic;
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiAccessLevelDetails
    {
        [JsonProperty("id")]
        public int? ID { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("details")]
        public List<ApiAccessLevelDetail> Details { get; set; }
    }
}
