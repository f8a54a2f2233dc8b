/*
 * Row shape of an access level query: a nullable id and a name.
 */
namespace Net2CountedAccessMgr.DAOs
{
    public class QueryGetAllAccessLevels
    {
        public string AccessLevelName { get; set; }

        public int? AccessLevelID { get; set; }
    }
}
