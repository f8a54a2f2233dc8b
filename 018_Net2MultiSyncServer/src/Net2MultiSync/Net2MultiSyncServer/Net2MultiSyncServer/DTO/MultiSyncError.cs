/*
 * Pairs an error message with the local time it was created; neither value can change after
 * construction.
 */
namespace Net2MultiSyncServer.DAO
{
    using System;


    public class MultiSyncError
    {
        public MultiSyncError(string error)
        {
            TimeStamp = DateTime.Now;
            ErrorMessage = error;
        }

        public DateTime TimeStamp { get; private set; }

        public string ErrorMessage { get; private set; }
    }
}
