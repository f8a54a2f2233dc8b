/*
 * Holds one timezone's nullable ID and its name from a query.
 */
namespace Net2AzureSyncServerMgr.DAOs
{
    public class QueryGetAllTimezones
    {
        public int? TimezoneID { get; set; }
        public string Name { get; set; }
    }
}
