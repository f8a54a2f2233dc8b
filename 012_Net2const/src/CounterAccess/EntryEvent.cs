/*
 * Work item for an entry-direction card event; its kind routes it to HandleEntry in CounterLogic.
 */
using System;

namespace CounterAccess
{
    public class EntryEvent : CardEvent
    {
        public EntryEvent(int userId, int doorId, DateTime eventUTC)
            : base(userId, doorId, eventUTC)
        {
        }

        public override WorkItemKind GetKind()
        {
            return WorkItemKind.Entry;
        }
    }
}
