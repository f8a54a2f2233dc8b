/*
 * Abstract base for event items: each subclass reports a kind, Standard (0) or Custom (1), and a
 * description.
 */
namespace App.ServerHost
{
    public abstract class EventItemBase
    {
        public abstract EventItemBase.EventKind GetEventType();

        public abstract string GetDescription();

        public EventItemBase()
        {
        }

        public enum EventKind : int
        {
            Standard = 0,
            Custom = 1,
        }
    }
}
