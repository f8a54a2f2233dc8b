/*
 * Data holder with one settable nullable integer, UserID.
 */
using System;

namespace Net2MultiSyncServer.DAO
{
    public class QueryGetNet2UserId
    {
        public Nullable<int> UserID { get; set; }

    }
}
