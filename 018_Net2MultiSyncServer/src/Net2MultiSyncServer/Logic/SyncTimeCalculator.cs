using System;
using System.Collections.Generic;
using System.Linq;
using Net2Base.DAO;

namespace Net2MultiSyncServer.Logic
{
    internal static class SyncTimeCalculator
    {
        // Seconds from now until the next of the fixed times (tomorrow's first when all of today's have passed)
        internal static int GetSecondsToNextSynchronization(List<Time> times)
        {
            if (times == null || !times.Any())
            {
                return 24 * 3600;
            }
            Time now = new Time(DateTime.Now);
            List<int> waits = times.Select(t => t.GetTimeDifferenceInSeconds(now)).ToList();
            return waits.Any(w => w > 0) ? waits.Where(w => w > 0).Min() : waits.Min() + 24 * 3600;
        }
    }
}
