/*
 * Holds a single access level name, read and written through AccessLevelName.
 */
namespace Net2CountedAccess.DAOs
{
    class QueryGetAccessLevelNameById
    {
        public string AccessLevelName { get; set; }
    }
}
