/*
 * Abstract root for the entry types; each subclass reports one fixed ItemStatus value through
 * GetStatus.
 */
using System.Runtime.CompilerServices;

namespace App.Callbacks {
    public abstract class ItemState
    {
        public enum ItemStatus
        {
            Idle,
            Running,
            Waiting,
            Paused,
            Completed,
            Failed,
            Cancelled,
            Unknown
        }

        public abstract ItemStatus GetStatus();
    }
}
