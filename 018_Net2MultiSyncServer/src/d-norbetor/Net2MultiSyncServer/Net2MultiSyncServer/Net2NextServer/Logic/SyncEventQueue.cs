using Net2MultiSyncServer.DAO;
using System;
using System.Threading.Tasks;
using System.Threading;
using Strings;

namespace Net2Sync
{
    public class EventDispatcher
    {
        private readonly B.EventQueue<SyncEvent> _queue;

        public EventDispatcher(B.EventQueue<SyncEvent> queue)
        {
            _queue = queue;
        }

        public bool Enqueue(SyncEvent syncEvent)
        {
            return _queue.A(syncEvent);
        }

        public async Task DispatchAsync(CancellationToken token = default(CancellationToken))
        {
            while (!token.IsCancellationRequested)
            {
                SyncEvent syncEvent = null;
                try
                {
                    syncEvent = _queue.B();
                }
                catch (B.QueueEmptyException)
                {
                    continue;
                }
                try
                {
                    if (syncEvent != null)
                    {
                        await syncEvent.Execute();
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(string.Format(StringPool.GetString180(), syncEvent.MethodName, ex));
                }
                finally
                {
                    syncEvent = null;
                }
            }
        }
    }
}
