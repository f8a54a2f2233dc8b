/*
 * Pairs a DerivedAL string with a BaseAL string and has no logic of its own.
 */
namespace Net2ADSyncServerMgr.DAO
{
    public class QueryGetBaseAcessLevelsByDerivedAccessLevels
    {
        public string DerivedAL { get; set; }

        public string BaseAL { get; set; }
    }
}
