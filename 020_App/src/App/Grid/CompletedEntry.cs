/*
 * Completed-status entry that keeps its own itemId, tag and size fields beside those in EntryBase;
 * its accessors are declared new, so they replace the base ones only when called through a
 * CompletedEntry reference.
 */
using System;
using System.Runtime.CompilerServices;
using App.Callbacks;

namespace App.Grid
{
    internal class CompletedEntry : EntryBase
    {
        [SpecialName]
        public new int GetItemId()
        {
            return this.itemId;
        }

        [SpecialName]
        public new void SetPriority(int f)
        {
            this.itemId = f;
        }

        [SpecialName]
        public new string GetPriority()
        {
            return this.tag;
        }

        [SpecialName]
        public void SetTag(string f)
        {
            this.tag = f;
        }

        [SpecialName]
        public new int GetSize()
        {
            return this.size;
        }

        [SpecialName]
        public new void SetSlot(int f)
        {
            this.size = f;
        }

        /// <summary>
        /// The base gets DefaultCapacity as item id, priority 0, size i, slot j, version 100 and no
        /// payload, so there is no signal; f, g and h then go to the local fields, e.g. f=7 makes
        /// GetItemId return 7 here but 99999 through EntryBase.
        /// </summary>
        public CompletedEntry(int f, string g, int h, int i, short j) : base(null, CompletedEntry.DefaultCapacity, 0, i, j, 100, DateTime.Now, null)
        {
            this.SetPriority(f);
            this.SetTag(g);
            this.SetSlot(h);
        }

        public override ItemStatus GetStatus()
        {
            return ItemStatus.Completed;
        }

        public static int DefaultCapacity = 99999;

        private int itemId;

        private string tag;

        private int size;
    }
}
