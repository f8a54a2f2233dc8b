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

        public CardEvent(int cardId, int readerId, DateTime eventUTC)
        {
            this.userId = cardId;
            this.eventTime = eventUTC;
            this.doorId = readerId;
        }
    }
}
