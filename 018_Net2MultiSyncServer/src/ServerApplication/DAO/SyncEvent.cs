/*
 * Pairs a named operation and its argument with a deferred asynchronous action. Equality and the
 * hash code use only MethodName and Argument, compared with ordinal rules, and ignore Execute. So
 * two events with the same name and argument count as the same key in a hash set or dictionary
 * even if their actions differ.
 */
using System;
using System.Threading.Tasks;

namespace Net2MultiSyncServer.DAO
{
    public class SyncEvent
    {
        public string MethodName { get; set; }
        public string Argument { get; set; }
        public Func<Task> Execute { get; }

        public SyncEvent(string methodName, string argument, Func<Task> execute)
        {
            MethodName = methodName;
            Argument = argument;
            Execute = execute;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (obj is null || obj.GetType() != GetType()) return false;

            var other = (SyncEvent)obj;
            return string.Equals(MethodName, other.MethodName, StringComparison.Ordinal)
                   && string.Equals(Argument, other.Argument, StringComparison.Ordinal);
        }
        /// <summary>
        /// Combines the two string hashes with the multipliers 17 and 23 inside unchecked, so
        /// overflow wraps instead of throwing; a null string contributes 0. Changing MethodName or
        /// Argument after the event is stored in a hashed collection changes its hash, so the
        /// collection may no longer find it.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                hash = hash * 23 + (MethodName?.GetHashCode() ?? 0);
                hash = hash * 23 + (Argument?.GetHashCode() ?? 0);
                return hash;
            }
        }
    }
}
