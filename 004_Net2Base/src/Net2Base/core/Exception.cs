/*
 * Thrown by BatchQueue.Dequeue when its idle timer fires on an empty queue.
 */
using System;

namespace AcuClient
{
    public class QueueClosedException : Exception
    {
        public QueueClosedException() : base()
        {
        }
    }
}
