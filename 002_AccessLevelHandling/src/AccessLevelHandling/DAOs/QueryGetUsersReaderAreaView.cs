/*
 * Holds a time zone ID, an area ID and an area name, and each may be null.
 */
namespace AL_MergeHandling.DAOs
{
    public class QueryGetUsersReaderAreaView
    {
        public int? TimeZoneID { get; set; }
        public int? AreaID { get; set; }
        public string AreaName { get; set; }
    }
}
