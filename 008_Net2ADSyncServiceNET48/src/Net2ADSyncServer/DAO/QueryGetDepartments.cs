namespace Net2ADSyncServer.DAO
{
	/// <summary>
	/// Summary description for QueryGetDepartments.
	/// </summary>
	public class QueryGetDepartments
	{

        /// <summary>
        /// Holds one column, and an unset name stays null, not empty.
        /// </summary>
        public string DepartmentName {get;set;}
        public QueryGetDepartments()
        {
        }
    }
}
