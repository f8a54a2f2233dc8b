using System;
using System.Collections.Generic;
using System.Data;
using AcuClient;
using AdSync;
using log4net;
using Net2Base.DAO;

namespace A
{
    // Id and name of a Net2 access level
    public class AccessLevelEntry
    {
        private int m_id;
        private string m_name;

        public void SetId(int id) { m_id = id; }
        public void SetName(string name) { m_name = name; }
        public int GetId() { return m_id; }
        public string GetName() { return m_name; }
    }

    // The sync time window: the Net2 timezone in which syncs may run (timezone 1, "Any time", by default)
    public class LicenceExpiryChecker
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(LicenceExpiryChecker));
        private readonly List<DataRow> m_slots = new List<DataRow>();
        private DateTime m_lastSync = DateTime.MinValue;

        public LicenceExpiryChecker(AcuManager net2, int timezoneId)
        {
            DataSet ds = net2.QueryDb<Dictionary<string, string>>("SELECT Day, StartTime, EndTime FROM TimeSlots WHERE TimezoneID = " + timezoneId);
            if (RowValueReader.HasRows(ds, true))
            {
                foreach (DataRow row in ds.Tables[0].Rows) m_slots.Add(row);
            }
            Log.InfoFormat("Sync timezone {0}: {1} time slots", timezoneId, m_slots.Count);
        }

        public DateTime GetLastSyncTime() { return m_lastSync; }

        public bool IsSyncDue(DateTime last, DateTime now) { return now - last >= TimeSpan.FromMinutes(1) && InTimezone(now); }

        // Seconds from now to the first moment, an interval on, that lies in the sync timezone
        public int SecondsTillNextSync(int minutes)
        {
            m_lastSync = DateTime.Now;
            DateTime next = m_lastSync.AddMinutes(Math.Max(1, minutes));
            for (int i = 0; i < 7 * 24 * 60 && !InTimezone(next); i++) next = next.AddMinutes(1);
            return (int)Math.Ceiling((next - m_lastSync).TotalSeconds);
        }

        private bool InTimezone(DateTime time)
        {
            if (m_slots.Count == 0) return true;
            string clock = time.ToString("HH:mm:ss");
            foreach (DataRow slot in m_slots)
            {
                if (RowValueReader.GetInt(slot, 0, 0) == (int)time.DayOfWeek + 1 && string.CompareOrdinal(Clock(slot, 1), clock) <= 0 && string.CompareOrdinal(clock, Clock(slot, 2)) <= 0) return true;
            }
            return false;
        }

        private static string Clock(DataRow slot, int index)
        {
            string value = RowValueReader.GetString(slot, index, "");
            return value.Length > 8 ? value.Substring(value.Length - 8) : value;
        }
    }

    // The diagnostics kept between sync runs
    public static class DiagnosticsLog
    {
        private static readonly ILog Log = LogManager.GetLogger("Diagnostics");

        public static void Reset(object state)
        {
            Log.Debug("Diagnostics reset");
        }
    }

    // The service host loads and unloads the sync module: a module that stops unloads the service
    public static class ModuleManager
    {
        public static bool IsLoadUnloadActive() { return true; }
    }
}

namespace B
{
    public static class Constants
    {
        public const string _programName = AdSyncSettings.ServiceName;
        public const string _mutexArgument = "mutex";
        public const string _mutexOpponentArgument = "oppositemutex";
        public const string _mutex = "Global\\" + AdSyncSettings.ServiceName;
        public const string _oppositeMutex = "Global\\" + AdSyncSettings.ServerProductName + "Mgr";
    }

    // The AD query time-out
    public static class PollDelayCalculator
    {
        // AD query time-out setting (minutes) → milliseconds; none when not set
        public static int? ToMilliseconds(short minutes)
        {
            return minutes > 0 ? minutes * 60 * 1000 : (int?)null;
        }
    }

    // Card numbers as Net2 shows them: decimal, with leading zeros to the card format's length
    public static class CardNumberFormatter
    {
        public const int PaxtonDigits = 8;

        public static string Normalize(string cardNumber, int digits)
        {
            return cardNumber.Trim().PadLeft(digits, '0');
        }
    }
}
