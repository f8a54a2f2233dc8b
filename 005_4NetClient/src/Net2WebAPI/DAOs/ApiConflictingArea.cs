/*
 * Pairs an area ID with the IDs of the access levels that conflict there; the list is null when
 * the key is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiConflictingArea
    {
        [JsonProperty("areaId")]
        public int? AreaID { get; set; }
        [JsonProperty("conflictingAccessLevelIds")]
        public List<int> ConflictingAccessLevelIds { get; set; }
    }
}
