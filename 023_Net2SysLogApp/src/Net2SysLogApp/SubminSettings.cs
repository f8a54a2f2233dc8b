/*
 * Holds the syslog bridge settings. Each getter passes its resource key to j, parses the result,
 * and falls back to a built-in field default when that call or the parse throws. Each setter
 * passes the same key and the value to A. Nothing is cached, so every getter call calls j again.
 * Defaults include UDP to port 514, a sync cycle of 2000 and structured data on.
 */
namespace Net2SyslogBridge
{
    using at;
    using B;
    using SyslogNet.Client;
    using System;
    using Net2SrvBase;

    public class SyslogSettings : Net2SettingsBase
    {
        private int syncCycleTime = 2000;
        private string appName = ResourceStrings.a();
        private int syslogPort = 514;
        private bool syslogUseUdp = true;
        private string msgSeparator = ResourceStrings.aP();
        private string syslogHost = ResourceStrings.ap();
        private bool useSd = true;
        private int enterpriseNumber = 32473;
        private string sdName = ResourceStrings.aQ();
        /// <summary>
        /// -1 is the sentinel SyslogForwarder uses for no severity, so by default unclassified
        /// events are dropped rather than sent.
        /// </summary>
        private Severity nonClassSeverity = (Severity)(-1);
        public const string ProductName = "Net2SysLog";
        public const string LogSourceName = "Net2SysLog";
        private const string SyncCycleTimeKey = "syncCycleTime";
        private const string AppNameKey = "appName";
        private const string SyslogPortKey = "syslogPort";
        private const string SyslogUseUdpKey = "syslogUseUDP";
        private const string SyslogHostKey = "syslogHost";
        private const string UseSdKey = "useSD";
        private const string EnterpriseNumberKey = "enterpriseNumber";
        private const string SdNameKey = "sdName";
        private const string MsgSeparatorKey = "msgSepChar";
        private const string NonClassEventsKey = "nonClassEvts";

        /// <summary>
        /// Both overrides return the same resource string that is also the default application
        /// name.
        /// </summary>
        public override string a()
        {
            return ResourceStrings.a();
        }
        public override string A()
        {
            return ResourceStrings.a();
        }
        public DateTime GetSyncStartTime()
        {
            // Based on the local clock at call time; the forwarder uses it as the lower bound of
            // its first query when no last event ID can be read.
            return DateTime.Now.AddDays(-2.0);
        }
        public string GetMsgSeparator()
        {
            try
            {
                return j(ResourceStrings.aK());
            }
            catch
            {
                return msgSeparator;
            }
        }
        public void SetMsgSeparator(string value)
        {
            A(ResourceStrings.aK(), value);
        }
        public int GetSyncCycleTime()
        {
            try
            {
                // Any failure, such as a missing or non-numeric value, silently gives the default:
                // a stored "abc" yields 2000.
                return int.Parse(j(ResourceStrings.ak()));
            }
            catch
            {
                return syncCycleTime;
            }
        }
        public void SetSyncCycleTime(int value)
        {
            A(ResourceStrings.ak(), value.ToString());
        }
        public bool GetSyslogUseUdp()
        {
            try
            {
                // bool.Parse accepts "True" or "False" in any case, matching what the setter's
                // value.ToString() writes.
                return bool.Parse(j(ResourceStrings.aL()));
            }
            catch
            {
                return syslogUseUdp;
            }
        }
        public void SetSyslogUseUdp(bool value)
        {
            A(ResourceStrings.aL(), value.ToString());
        }
        public bool GetUseSd()
        {
            try
            {
                return bool.Parse(j(ResourceStrings.al()));
            }
            catch
            {
                return useSd;
            }
        }
        public void SetUseSd(bool value)
        {
            A(ResourceStrings.al(), value.ToString());
        }
        public string GetSyslogHost()
        {
            try
            {
                return j(ResourceStrings.aM());
            }
            catch
            {
                return syslogHost;
            }
        }
        public void SetSyslogHost(string value)
        {
            A(ResourceStrings.aM(), value);
        }
        public string GetSdName()
        {
            try
            {
                return j(ResourceStrings.am());
            }
            catch
            {
                return sdName;
            }
        }
        public void SetSdName(string value)
        {
            A(ResourceStrings.am(), value);
        }
        public int GetEnterpriseNumber()
        {
            try
            {
                return int.Parse(j(ResourceStrings.aN()));
            }
            catch
            {
                return enterpriseNumber;
            }
        }
        public void SetEnterpriseNumber(int value)
        {
            A(ResourceStrings.aN(), value.ToString());
        }
        public int GetSyslogPort()
        {
            try
            {
                return int.Parse(j(ResourceStrings.an()));
            }
            catch
            {
                return syslogPort;
            }
        }
        public void SetSyslogPort(int value)
        {
            A(ResourceStrings.an(), value.ToString());
        }
        public Severity GetNonClassSeverity()
        {
            try
            {
                // The stored integer is cast to Severity without a range check, so a stored -1
                // brings back the drop-unclassified behaviour.
                return (Severity)int.Parse(j(ResourceStrings.aO()));
            }
            catch
            {
                return nonClassSeverity;
            }
        }
        public void SetNonClassSeverity(Severity value)
        {
            // Stored as the enum's integer value, matching the int.Parse in the getter.
            A(ResourceStrings.aO(), (int)value);
        }
        public string GetAppName()
        {
            try
            {
                return j(ResourceStrings.ao());
            }
            catch
            {
                return appName;
            }
        }
        public void SetAppName(string value)
        {
            A(ResourceStrings.ao(), value);
        }
    }
}
