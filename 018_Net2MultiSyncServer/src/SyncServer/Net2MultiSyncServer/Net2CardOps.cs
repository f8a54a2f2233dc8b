/*
 * Pushes one card change to the access-control connection, choosing add, update or delete from the
 * card's stage and turning any false result into an exception. Synchronise wraps a single attempt
 * in a retry: two guarded tries with a 500 ms pause after each failure, then a final unguarded try
 * whose exception reaches the caller. Success is logged per stage, and update stages log each
 * recorded difference instead of one summary line.
 */
using Net2Connection = AcuClient.AcuManager;
using log4net;
using Net2MultiSyncServer.DAO;
using Strings;
using System;
using System.Linq;

namespace Net2Sync
{
    internal class CardSynchroniser
    {
        private static readonly ILog log = LogManager.GetLogger(StringPool.GetString12());

        private Net2Connection mNet2;

        public CardSynchroniser(Net2Connection net2)
        {
            this.mNet2 = net2;
        }

        /// <summary>
        /// Returns true or throws, because Net2CardOpsSingle never returns false, so a caller sees
        /// failure only as an exception. Example: if every call fails, the connection is tried
        /// three times and the code waits about one second in total before the third exception
        /// propagates.
        /// </summary>
        internal Boolean Synchronise(Net2MultiSyncServer.DAO.PaxtonCardMultiSync card, int AccessLevelId, string Description)
        {
            int attempts = 0;

            while (attempts < 2)
            {
                try
                {
                    var result = this.Net2CardOpsSingle(card, AccessLevelId, Description);
                    return result;

                }
                catch (Exception)
                {
                    log.DebugFormat(StringPool.GetString6(), card);
                    attempts++;
                    System.Threading.Thread.Sleep(500);
                }
            }
            return Net2CardOpsSingle(card, AccessLevelId, Description);

        }

        private bool Net2CardOpsSingle(Net2MultiSyncServer.DAO.PaxtonCardMultiSync card, int AccessLevelId, string Description)
        {
            Boolean result = false;

            // Stage.First makes no connection call and counts as success. A stage outside these
            // four cases leaves result false and so throws.
            switch (card.SyncAction)
            {
                case Stage.Second:
                    result = this.mNet2.AddCard(card.CardNumber, (int)card.CardType, AccessLevelId);
                    break;
                case Stage.Third:
                    result = this.mNet2.UpdateCard(card.CardNumber, AccessLevelId, (int)card.CardType, card.IsLost);
                    break;
                case Stage.Fourth:
                    result = this.mNet2.DeleteCardOrVehicle(card.CardNumber);
                    break;
                case Stage.First:
                    result = true;
                    break;
            }

            if (result == false)
            {
                // The message ends with the connection's last error text, read right after the
                // call that failed.
                throw new Exception(StringPool.GetString7() + SyncActionExtensions.ToDisplayText(card.SyncAction) + StringPool.GetString8() + card.ToString() + StringPool.GetString9() + Description + StringPool.GetString10() + this.mNet2.GetLastError);
            }
            else
            {
                this.LogSuccessfulSyncIfNecessary(card, Description);
            }

            return result;
        }

        private void LogSuccessfulSyncIfNecessary(Net2MultiSyncServer.DAO.PaxtonCardMultiSync card, string Description)
        {
            if (card.SyncAction == Stage.First)
            {
                return;
            }
            if (card.SyncAction == Stage.Third)
            {
                foreach (var s in card.Differences)
                {
                    log.Debug(s);
                }
            }
            else
            {
                log.DebugFormat(StringPool.GetString11(), SyncActionExtensions.ToDisplayText(card.SyncAction), card, Description);
            }
        }
    }
}
