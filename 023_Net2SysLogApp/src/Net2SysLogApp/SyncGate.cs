namespace B
{
    using System.Collections.Generic;

    // Reports each error once: AlreadyReported(message, key) is true while the same message for that key was already
    // reported and came back in every cycle since; a cycle that ends without it clears the key.
    internal class SyncGate
    {
        private readonly Dictionary<string, string> reported = new Dictionary<string, string>();
        private readonly HashSet<string> seen = new HashSet<string>();

        public void BeginCycle()
        {
            lock (reported)
            {
                seen.Clear();
            }
        }
        public void EndCycle()
        {
            lock (reported)
            {
                foreach (string key in new List<string>(reported.Keys))
                {
                    if (!seen.Contains(key))
                    {
                        reported.Remove(key);
                    }
                }
            }
        }
        public bool AlreadyReported(string message, string key)
        {
            lock (reported)
            {
                seen.Add(key);
                string last;
                if (reported.TryGetValue(key, out last) && last == message)
                {
                    return true;
                }
                reported[key] = message;
                return false;
            }
        }
    }
}
