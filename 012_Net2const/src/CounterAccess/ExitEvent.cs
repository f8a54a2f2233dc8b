using System;

namespace CounterAccess
{
    public class ExitEvent : CardEvent
    {
        public ExitEvent(int cardId, int readerId, DateTime eventUTC)
            : base(cardId, readerId, eventUTC)
        {
        }

        public override WorkItemKind GetKind()
        {
            return WorkItemKind.Exit;
        }
    }
}
