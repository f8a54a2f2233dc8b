namespace a
{
    // A sync step failed for good (e.g. a licence limit of the Net2 server)
    public class FatalSyncException : App.Callbacks.SyncException
    {
        public FatalSyncException(string message) : base(message)
        {
        }
    }
}
