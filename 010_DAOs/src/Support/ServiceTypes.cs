using System;
using AcuClient;
using log4net;

namespace a
{
    // The sync's diagnostics log
    public static class ReportLogReset
    {
        private static readonly ILog m_logger = LogManager.GetLogger("Report");

        // Starts the diagnostics log anew (every few runs): the older entries stay in the rolled log files
        public static void Write(string reason)
        {
            m_logger.Info("==== Diagnostics log reset" + (string.IsNullOrEmpty(reason) ? "" : ": " + reason) + " ====");
        }
    }
}

namespace A
{
    public static class ServiceMode
    {
        // True while the program runs as an installed service (stopping it then ends the process); false in the console
        public static bool IsInstalledService() { return !Environment.UserInteractive; }
    }
}

namespace B
{
    // Timing of the interval sync: the start of the last scheduled run is kept in the Net2 server's application
    // settings, so a restart does not sync again before the interval is over.
    public class SyncSchedule
    {
        private const string Application = "Net2AzureSyncServer", Setting = "LastSync";
        private readonly AcuManager m_net2;
        private readonly int m_minDelaySeconds;

        public SyncSchedule(AcuManager net2, int minDelaySeconds)
        {
            m_net2 = net2;
            m_minDelaySeconds = minDelaySeconds;
        }

        // Start of the last scheduled sync run, null if none
        public DateTime? LastScheduledRun()
        {
            try
            {
                return m_net2.GetJsonSetting<DateTime?>(Application, Setting);
            }
            catch (Exception)
            {
                return null;
            }
        }

        // A sync is due at start when none ran yet, or the last scheduled one never took place (the service stopped before it)
        public bool IsDueAtStart(DateTime? lastSync, DateTime now)
        {
            return lastSync == null || lastSync > now;
        }

        // Seconds till the next run, which is recorded as the last scheduled one
        public int SecondsTillNextRun(int intervalSeconds)
        {
            DateTime now = DateTime.Now;
            DateTime? last = LastScheduledRun();
            int seconds = last == null ? intervalSeconds : (int)(last.Value.AddSeconds(intervalSeconds) - now).TotalSeconds;
            seconds = Math.Max(seconds, m_minDelaySeconds);
            m_net2.SetJsonSetting(Application, Setting, now.AddSeconds(seconds));
            return seconds;
        }
    }
}
