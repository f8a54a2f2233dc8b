/*
 * Exception type that carries only a message, for sync errors.
 */
using System;

namespace AdSync
{
    public class AdSyncException : Exception
    {
        public AdSyncException(string s) : base(s) { }
    }
}
