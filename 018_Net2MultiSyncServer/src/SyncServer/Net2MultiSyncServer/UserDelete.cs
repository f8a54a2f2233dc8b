using Net2Connection = AcuClient.AcuManager;

namespace Net2Sync
{
    internal class AccessRemover
    {
        private Net2Connection
            mBeaver;

        public AccessRemover(Net2Connection b)
        {
            this.mBeaver = b;
        }

        internal bool Delete(int UserId, string Description)
        {
            return this.mBeaver.PurgeUser(UserId);
        }
    }
}
