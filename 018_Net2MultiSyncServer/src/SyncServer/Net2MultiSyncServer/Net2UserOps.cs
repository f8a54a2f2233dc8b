/*
 * Applies one user change to the connection, handing create, update and delete to helper objects
 * that share the same connection and full-table setting. Each attempt raises an exception when the
 * helper returns false, with the connection's last error in the message. Synchronise retries twice
 * with a 500 ms pause, then makes a last unguarded attempt, so it returns true or throws. Stages
 * other than the three handled ones succeed without touching the connection.
 */
using Net2Connection = AcuClient.AcuManager;
using log4net;
using Net2MultiSyncServer.DAO;
using Strings;
using System;
using System.Linq;

namespace Net2Sync
{
    public class UserSynchroniser
    {
        private static readonly ILog log = LogManager.GetLogger(StringPool.GetString16());

        private UserCreator mUserCreator;

        private UserUpdater mUserUpdater;

        private AccessRemover mAccessRemover;

        private Net2Connection mNet2;

        public UserSynchroniser(Net2Connection net2, bool fullTable)
        {
            this.mUserCreator = new UserCreator(net2, fullTable);
            this.mUserUpdater = new UserUpdater(net2, fullTable);
            this.mAccessRemover = new AccessRemover(net2);
            this.mNet2 = net2;
        }

        /// <summary>
        /// Example: failures on the first two tries are logged at debug level and swallowed. If the
        /// third try also fails, its exception reaches the caller after about one second of
        /// waiting.
        /// </summary>
        public Boolean Synchronise(Net2MultiSyncServer.DAO.Net2UserInfoMultiSync n2ui)
        {
            int
                attempts = 0;

            while (attempts < 2)
            {

                try
                {
                    var result = this.Net2UserOpsSingle(n2ui);

                    return result;

                }
                catch (Exception)
                {
                    log.DebugFormat(StringPool.GetString13(), n2ui);
                    attempts++;
                    System.Threading.Thread.Sleep(500);
                }
            }
            return Net2UserOpsSingle(n2ui);

        }

        private bool Net2UserOpsSingle(Net2MultiSyncServer.DAO.Net2UserInfoMultiSync n2ui)
        {
            Boolean result = false;

            switch (n2ui.SyncAction)
            {

                case Stage.Second:
                    {
                        result = this.mUserCreator.Create(n2ui);
                        break;
                    }

                case Stage.Third:
                    {
                        result = this.mUserUpdater.Update(n2ui);
                        break;
                    }

                case Stage.Fourth:
                    {
                        result = this.mAccessRemover.Delete(n2ui.UserId, n2ui.GetFullName(true));
                        break;
                    }
                // The card version throws for an unmatched stage, but here any stage not listed,
                // including Stage.First, counts as success.
                default:
                    {
                        result = true;
                        break;
                    }
            }
            if (result == false)
            {
                throw new Exception(StringPool.GetString7() + SyncActionExtensions.ToDisplayText(n2ui.SyncAction) + StringPool.GetString14() + n2ui.ToString() + StringPool.GetString10() + this.mNet2.GetLastError);
            }
            else
            {
                this.LogSuccessfulSyncIfNecessary(n2ui);
            }
            return result;
        }

        private void LogSuccessfulSyncIfNecessary(Net2MultiSyncServer.DAO.Net2UserInfoMultiSync n2ui)
        {

            if (n2ui.SyncAction == Stage.First)
            {
                return;
            }

            // Updates log each entry from GetDifferences on its own line. Adds and deletes log one
            // summary line with the display text of the stage.
            if (n2ui.SyncAction == Stage.Third)
            {
                foreach (var s in n2ui.GetDifferences())
                {
                    log.Debug(s);
                }
            }
            else
            {
                log.DebugFormat(StringPool.GetString15(), SyncActionExtensions.ToDisplayText(n2ui.SyncAction), n2ui);
            }
        }
    }
}
