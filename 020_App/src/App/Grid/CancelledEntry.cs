/*
 * Entry that always reports Cancelled; its constructor forwards every argument to EntryBase,
 * widening the short slot to int, so a non-null payload gives it a waitable signal.
 */
using System;
using System.Runtime.CompilerServices;
using App.Callbacks;

namespace App.Grid
{
    internal class CancelledEntry : EntryBase
    {
        public CancelledEntry(object payload, int itemId, int priority, int size, short slot, int version, DateTime createdAt, string label) : base(payload, itemId, priority, size, slot, version, createdAt, label) {
        }

        public override ItemStatus GetStatus()
        {
            return ItemStatus.Cancelled;
        }
    }
}
