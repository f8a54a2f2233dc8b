using System.Collections.Generic;
using Newtonsoft.Json;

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
