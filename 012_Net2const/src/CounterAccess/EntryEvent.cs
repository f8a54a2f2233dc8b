using System;

namespace CounterAccess
{
    public class EntryEvent : CardEvent
    {
        public EntryEvent(int cardId, int readerId, DateTime eventUTC)
            : base(cardId, readerId, eventUTC)
        {
        }

        public override WorkItemKind GetKind()
        {
            return WorkItemKind.Entry;
        }
    }
}
