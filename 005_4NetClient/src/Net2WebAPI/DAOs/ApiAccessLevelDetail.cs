using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiAccessLevelDetail
    {
        [JsonProperty("areaId")]
        public int? AreaID { get; set; }

        [JsonProperty("timezoneId")]
        public int? TimezoneID { get; set; }
    }
}
