/*
 * Holds a nullable TimezoneID and a Name string and has no logic of its own.
 */
namespace Net2ADSyncServerMgr.DAO
{
    public class QueryGetValidTimezones
    {
        public int? TimezoneID { get; set; }

        public string Name { get; set; }
    }
}
