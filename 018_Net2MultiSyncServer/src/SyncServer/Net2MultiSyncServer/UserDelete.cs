/*
 * Deletes a user by id by purging it on the connection and returning the connection's success
 * flag.
 */
using Net2Connection = AcuClient.AcuManager;

namespace Net2Sync
{
    internal class AccessRemover
    {
        private Net2Connection
            mNet2;

        public AccessRemover(Net2Connection net2)
        {
            this.mNet2 = net2;
        }

        internal bool Delete(int UserId, string Description)
        {
            return this.mNet2.PurgeUser(UserId);
        }
    }
}
