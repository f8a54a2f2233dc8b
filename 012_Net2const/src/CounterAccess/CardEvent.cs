/*
 * Base for queued card events: it keeps the user id, door id and event time given at construction.
 * The EntryEvent and ExitEvent subclasses supply the kind that CounterLogic switches on.
 */
using System;

namespace CounterAccess
{
    public abstract class CardEvent : WorkItem
    {
        private int userId;
        private int doorId;
        private DateTime eventTime;

        public int GetUserId()
        {
            return userId;
        }

        public int GetDoorId()
        {
            return doorId;
        }

        public DateTime GetEventTime()
        {
            return eventTime;
        }

        public CardEvent(int userId, int doorId, DateTime eventUTC)
        {
            this.userId = userId;
            this.eventTime = eventUTC;
            this.doorId = doorId;
        }
    }
}
