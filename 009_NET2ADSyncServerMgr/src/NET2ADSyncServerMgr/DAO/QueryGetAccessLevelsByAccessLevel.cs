/*
 * Carries a single Net2ADSyncField string and has no logic of its own.
 */
namespace Net2ADSyncServerMgr.DAO
{
    public class QueryGetAllKnownsAMAccountNames
    {
        public string Net2ADSyncField { get; set; }
    }
}
