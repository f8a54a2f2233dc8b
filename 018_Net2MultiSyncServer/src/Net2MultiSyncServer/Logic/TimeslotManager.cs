using System;
using AcuClient;

namespace Net2MultiSyncServer.Logic
{
    // Time slots of the interval synchronisation
    internal class TimeslotManager
    {
        private AcuManager m_net2;
        private int m_syncTaskLimit;

        public TimeslotManager(AcuManager net2, int syncTaskLimit)
        {
            m_net2 = net2;
            m_syncTaskLimit = syncTaskLimit;
        }

        public DateTime GetCurrentTimeAsDateTime()
        {
            return DateTime.Now;
        }

        public bool IsTimeBetween(DateTime from, DateTime to)
        {
            return from <= DateTime.Now && DateTime.Now <= to;
        }

        // Seconds between two interval synchronisations (the interval setting is in seconds)
        public int GetTimeslotIntervalToNext(int interval)
        {
            return Math.Max(interval, 0);
        }
    }
}
