/*
 * Holds a timezone name and an optional id that may be null.
 */
namespace AL_MergeHandling.DAOs
{
    public class QueryAddNoAccessTimeZone
    {
        public int? TimeZoneId { get; set; }
        public string Name { get; set; }
    }
}
