/*
 * Data holder for one event: nullable ID and subtype ID, plus a details string.
 */
using System;

namespace Net2MultiSyncServer.DAO
{
    public class QueryGetNewEvents
    {
        public Nullable<int> EventID { get; set; }

        public Nullable<int> EventSubTypeID { get; set; }

        public string EventDetails { get; set; }
    }
}
