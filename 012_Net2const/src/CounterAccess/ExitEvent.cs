/*
 * CounterLogic creates this for direction 2 when countOnExit is set, and its kind routes it to
 * HandleExit.
 */
using System;

namespace CounterAccess
{
    public class ExitEvent : CardEvent
    {
        public ExitEvent(int userId, int doorId, DateTime eventUTC)
            : base(userId, doorId, eventUTC)
        {
        }

        public override WorkItemKind GetKind()
        {
            return WorkItemKind.Exit;
        }
    }
}
