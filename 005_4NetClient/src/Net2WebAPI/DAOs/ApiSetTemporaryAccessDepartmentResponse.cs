/*
 * Extends the temporary access result with the nullable department ID that it applied to.
 */
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiSetTemporaryAccessDepartmentResponse : ApiSetTemporaryAccessResponse
    {
        [JsonProperty("departmentId")]
        public int? DepartmentID { get; set; }
    }
}
