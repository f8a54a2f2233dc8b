/*
 * Carries a single nullable integer, NumTZ, which stays null until it is assigned.
 */
namespace AL_MergeHandling.DAOs
{
    public class QueryIsTimeZoneInUse
    {
        public int? NumTZ { get; set; }
    }
}
