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
        public void SetPriority(int f)
        {
            this.priority = f;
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
        public void SetSlot(int f)
        {
            this.slot = f;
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

        public EntryBase(object f, int g, int h, int i, int j, int k, DateTime l, string m)
        {
            this.payload = f;
            this.itemId = g;
            this.priority = h;
            this.size = i;
            this.SetSlot(j);
            this.version = k;
            this.createdAt = l;
            this.label = m;
            if (this.payload != null)
            {
                this.signal = new ManualResetEventSlim(false);
            }
        }

        public void WaitForSignal(int f = 0)
        {
            if (this.signal != null)
            {
                if (f > 0)
                {
                    this.signal.Wait(new TimeSpan(0, 0, 0, f));
                    return;
                }
                this.signal.Wait();
            }
        }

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
