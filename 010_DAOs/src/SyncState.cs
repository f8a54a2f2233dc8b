/*
 * Defines SyncState with fixed integer values, from Idle at 0 through Running and Completed to
 * Faulted at 3.
 */
namespace AccessService
{
    public enum SyncState
    {
        Idle = 0,
        Running = 1,
        Completed = 2,
        Faulted = 3
    }
}
