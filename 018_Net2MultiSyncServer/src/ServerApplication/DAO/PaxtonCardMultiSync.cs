/*
 * Extends the base card record with a sync stage, a lost flag and a list of difference messages
 * that the constructor creates empty, so the list is not null on a new card.
 */
using Net2Sync;
using System.Collections.Generic;
using Net2Base.Net2Proxy;

namespace Net2MultiSyncServer.DAO
{
    public class PaxtonCardMultiSync : Net2Base.DAO.PaxtonCard
    {
        public Stage SyncAction { get; set; }

        public bool IsLost { get; set; }

        public List<string> Differences { get; internal set; }

        public PaxtonCardMultiSync() : base()
        {
            this.Differences = new List<string>();
        }
    }
}
