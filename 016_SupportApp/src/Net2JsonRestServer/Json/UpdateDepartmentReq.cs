using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Request body for renaming a department. deptId reads as 0 when omitted. deptName is null
    /// both when omitted and when sent as JSON null, and the two cases cannot be told apart.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class UpdateDepartmentReq
    {
        //********************************************************************
        /// <summary>
        /// Creates a new UpdateDepartmentReq from JSON input.
        /// </summary>
        //********************************************************************
        public UpdateDepartmentReq() { }

        //********************************************************************
        /// <summary>
        /// ID of existing department to be updated.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public int deptId { get; set; }

        //********************************************************************
        /// <summary>
        /// New name of existing department to be updated.  If NULL, no
        /// update happens, but operation still succeeds without error.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string deptName { get; set; }
    }
}
