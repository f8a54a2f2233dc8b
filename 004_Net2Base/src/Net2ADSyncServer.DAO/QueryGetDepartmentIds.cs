using System;

namespace Net2ADSyncServer.DAO
{
	/// <summary>
	/// Summary description for QueryGetDepartmentIds.
	/// </summary>
	public class QueryGetDepartmentIds
	{
        /// <summary>
        /// Nullable so a row without an ID keeps null instead of zero.
        /// </summary>
        public int? DepartmentID {get;set;}
        public String DepartmentName { get; set; }
        public QueryGetDepartmentIds()
        {
        }
    }
}
