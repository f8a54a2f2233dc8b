/*
 * Holds two field names, one for the user ID and one for the sync marker; both can be changed only
 * from inside this assembly.
 */
namespace Net2MultiSyncServerMgr.Controller
{
    internal class UserMarkerSelection
    {
        public UserMarkerSelection(string net2FieldForUserId, string net2FieldForSyncMarker)
        {
            UserIdField = net2FieldForUserId;
            SyncMarkerField = net2FieldForSyncMarker;
        }

        public string UserIdField { get; internal set; }

        public string SyncMarkerField { get; internal set; }
    }
}
