/*
 * Lets producers add SyncEvent items to a shared BatchQueue and runs them one at a time.
 * DispatchAsync loops until its token is cancelled, awaiting each event's Execute before taking
 * the next and writing any failure, with the event's MethodName, to the console.
 */
using Net2MultiSyncServer.DAO;
using System;
using System.Threading.Tasks;
using System.Threading;
using Strings;

namespace Net2Sync
{
    public class EventDispatcher
    {
        private readonly AcuClient.BatchQueue<SyncEvent> _queue;

        public EventDispatcher(AcuClient.BatchQueue<SyncEvent> queue)
        {
            _queue = queue;
        }

        public bool Enqueue(SyncEvent syncEvent)
        {
            return _queue.Enqueue(syncEvent);
        }

        public async Task DispatchAsync(CancellationToken token = default(CancellationToken))
        {
            while (!token.IsCancellationRequested)
            {
                SyncEvent syncEvent = null;
                try
                {
                    syncEvent = _queue.Dequeue();
                }
                catch (AcuClient.QueueClosedException)
                {
                    // A closed queue does not end the loop; only cancellation of the token does.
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
