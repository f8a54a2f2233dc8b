/*
 * A blocking producer–consumer queue. Enqueue adds items, subject to an optional capacity and an
 * optional duplicate check. Dequeue blocks until an item arrives or the idle timer fires while the
 * queue is empty; in the second case it throws QueueClosedException. All state is guarded by
 * locking the inner queue, which is also the monitor used for Wait and PulseAll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace AcuClient
{
    public class BatchQueue<T>
    {
        /// <summary>
        /// Holds the items and is also the monitor object for every lock, Wait and PulseAll in the
        /// class.
        /// </summary>
        private Queue<T> Queue = new Queue<T>();
        private bool allowDuplicated = true;

        /// <summary>
        /// ByTime is the idle time in milliseconds before a waiting consumer is released, and 0
        /// disables the timer. ByCount is the capacity, and 0 means no limit.
        /// </summary>
        private int ByTime;
        private int ByCount;

        public int Count { get { lock (Queue) { return Queue.Count; } } }
        /// <summary>
        /// Set by the timer when it fires on an empty queue, and cleared by the Dequeue call that
        /// wakes on it.
        /// </summary>
        private bool TimeOut = false;
        private System.Timers.Timer timeOutTimer;

        /// <summary>
        /// Construye una cola
        /// Con el temporizador desactivado
        /// El tamaño máximo en 0 (sin limite)
        /// </summary>
        public BatchQueue() : this(0) { }

        /// <summary>
        /// Construye una cola
        /// El temporizador en 'timeOut'
        /// El tamaño máximo en 0 (sin limite)
        /// </summary>
        /// <param name="timeOut">valor del temporizador en milisegundos</param>
        public BatchQueue(int timeOut) : this(timeOut, 0) { }

        public BatchQueue(int timeOut, int max, bool intAllowDuplicated = true)
        {
            ByTime = timeOut;
            ByCount = max;
            allowDuplicated = intAllowDuplicated;

            // System.Timers.Timer repeats by default, so it keeps firing every timeOut
            // milliseconds while the queue stays idle.
            if (ByTime > 0)
            {
                timeOutTimer = new System.Timers.Timer(timeOut);
                timeOutTimer.Elapsed += OnTimeOut;
                timeOutTimer.Start();
            }
        }

        public void Clear()
        {
            lock (Queue)
            {
                Queue.Clear();
                if (timeOutTimer != null)
                {
                    if (timeOutTimer.Enabled)
                        timeOutTimer.Stop();
                }
            }
        }

        public bool Enqueue(T ob)
        {
            lock (Queue)
            {
                // A full queue rejects the item with false. When duplicates are off, a duplicate
                // is dropped but still reported as true. Contains is a linear scan using the
                // default equality of T.
                if (ByCount > 0 && Queue.Count >= ByCount)
                    return false;
                if (!allowDuplicated && Queue.Contains(ob))
                    return true;

                Queue.Enqueue(ob);
                if (ByTime > 0)
                {
                    // Restarting the timer makes the timeout measure idle time since the last
                    // enqueue.
                    timeOutTimer.Stop();
                    timeOutTimer.Start();
                }

                // Wakes every waiting Dequeue, and each one rechecks the count under the lock.
                System.Threading.Monitor.PulseAll(Queue);

            }
            return true;
        }

        public T Dequeue()
        {
            lock (Queue)
            {
                while (Queue.Count <= 0 && !TimeOut)
                    System.Threading.Monitor.Wait(Queue);

                // The first waiter to wake clears the flag, so one timeout releases one caller and
                // the others wait again. Example: with two consumers waiting when the timer fires,
                // one gets QueueClosedException and the other keeps waiting.
                TimeOut = false;

                if (Queue.Count <= 0)
                    throw new QueueClosedException();

                return Queue.Dequeue();
            }
        }

        private void OnTimeOut(object o, System.Timers.ElapsedEventArgs e)
        {
            lock (Queue)
            {
                // No timeout is signalled while items are still waiting to be taken.
                if (Queue.Count > 0)
                    return;

                TimeOut = true;
                System.Threading.Monitor.PulseAll(Queue);
            }
        }
    }
}
