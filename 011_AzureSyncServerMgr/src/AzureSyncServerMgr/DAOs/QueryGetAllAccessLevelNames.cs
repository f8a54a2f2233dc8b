/*
 * Holds one access level name as a query result row.
 */
namespace Net2AzureSyncServerMgr.DAOs
{
    public class QueryGetAllAccessLevelNames
    {
        public string AccessLevelName { get; set; }
    }
}
