/*
 * Delegate types for filtering child connections, handling a connection removed by its hash code,
 * and acting on a changed connection.
 */
using Net2MultiSyncServer.DAO;

namespace SyncSettings {
    public class ConnectionCallbacks {
        public ConnectionCallbacks() {
        }

        public delegate bool ConnectionFilter(Net2ChildConnection pNet2ChildConnection);
        public delegate void ConnectionIndexHandler(int pHashCodeFromConnectionToToBeRemoved);
        public delegate void ConnectionAction(Net2ChildConnection pChangedChildConnection);
    }
}
