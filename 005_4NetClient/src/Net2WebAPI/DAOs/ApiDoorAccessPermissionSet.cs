using System.Collections.Generic;
using Newtonsoft.Json;
using ApiIndividualPermission = Net2WebAPI.DAOs.ApiAccessLevelDetail;

namespace Net2WebAPI.DAOs
{
    public class ApiDoorAccessPermissionSet
    {
        [JsonProperty("accessLevels")]
        public List<int> AccessLevels { get; set; }

        [JsonProperty("individualPermissions")]
        public List<ApiIndividualPermission> IndividualPermissions { get; set; }
    }
}
