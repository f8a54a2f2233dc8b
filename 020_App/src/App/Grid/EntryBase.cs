/*
 * Abstract base for entries that carry a payload, identifying numbers, a creation time and a
 * label, and that can be waited on. Every field is set in the constructor, and only priority and
 * slot have setters afterward. A one-shot signal exists only when a payload is given, so
 * WaitForSignal and Release do nothing for entries without a payload. Subclasses supply GetStatus.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using App.Callbacks;

namespace App.Grid {
    public abstract class EntryBase : ItemState
    {
        [SpecialName]
        public int GetItemId()
        {
            return this.itemId;
        }

        [SpecialName]
        public int GetPriority()
        {
            return this.priority;
        }

        [SpecialName]
        public void SetPriority(int value)
        {
            this.priority = value;
        }

        [SpecialName]
        public int GetSize()
        {
            return this.size;
        }

        [SpecialName]
        public int GetSlot()
        {
            return this.slot;
        }

        [SpecialName]
        public void SetSlot(int value)
        {
            this.slot = value;
        }

        [SpecialName]
        public int GetVersion()
        {
            return this.version;
        }

        [SpecialName]
        public DateTime GetCreatedAt()
        {
            return this.createdAt;
        }

        [SpecialName]
        public string GetLabel()
        {
            return this.label;
        }

        [SpecialName]
        public object GetPayload()
        {
            return this.payload;
        }

        public EntryBase(object payload, int itemId, int priority, int size, int slot, int version, DateTime createdAt, string label)
        {
            this.payload = payload;
            this.itemId = itemId;
            this.priority = priority;
            this.size = size;
            this.SetSlot(slot);
            this.version = version;
            this.createdAt = createdAt;
            this.label = label;
            // The signal starts unset, so a waiter blocks until Release is called.
            if (this.payload != null)
            {
                this.signal = new ManualResetEventSlim(false);
            }
        }

        /// <summary>
        /// A positive seconds value caps the wait, e.g. 5 returns after at most five seconds
        /// whether or not Release ran; zero or a negative value waits without limit.
        /// </summary>
        public void WaitForSignal(int seconds = 0)
        {
            if (this.signal != null)
            {
                if (seconds > 0)
                {
                    this.signal.Wait(new TimeSpan(0, 0, 0, seconds));
                    return;
                }
                this.signal.Wait();
            }
        }

        /// <summary>
        /// Once set, the event stays set, so every later WaitForSignal returns at once.
        /// </summary>
        public void Release()
        {
            if (this.signal != null)
            {
                this.signal.Set();
            }
        }

        private object payload;

        private int itemId;

        private int priority;

        private int size;

        private int version;

        private DateTime createdAt;

        private string label;

        private int slot;

        private ManualResetEventSlim signal;
    }
}
