/*
 * Carries a single nullable integer, NumAL, which stays null until it is assigned.
 */
namespace AL_MergeHandling.DAOs
{
    public class QueryIsAccessLevelInUse
    {
        public int? NumAL { get; set; }
    }
}
