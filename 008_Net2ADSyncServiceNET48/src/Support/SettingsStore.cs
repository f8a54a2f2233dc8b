using System;
using CertificateTools;
using log4net;

namespace AdSync
{
    // Settings store of the AD sync service: the product's settings.xml (ConfigSourceBase), one per instance (MutexExt),
    // with the common keys (Net2 connection, mail, debug flags, Configured) and the licence level from the licence file.
    public abstract class BaseSettingsStore : ConfigSourceBase
    {
        private const string Removed = "#removed#";

        protected static readonly ILog Log = LogManager.GetLogger("Settings");

        // Extension of the instance given on the command line; several instances keep separate settings
        public static string MutexExt { get; set; }

        // Product name
        public abstract string GetProductName();

        // Service name
        public abstract string GetServiceName();

        public override string A()
        {
            return GetProductName() + MutexExt;
        }

        protected new string j(string key)
        {
            string value;
            try
            {
                value = base.j(key);
            }
            catch (ConfigurationException ex)
            {
                throw new SettingNotFoundException(ex.Message);
            }
            if (value == Removed)
            {
                throw new SettingNotFoundException("Setting removed: " + key);
            }
            return value;
        }

        protected bool ReadBool(string key)
        {
            return bool.Parse(j(key));
        }

        protected void RemoveSetting(string key)
        {
            j(key);
            A(key, Removed);
        }

        public bool AreSettingsValid() { return R(); }

        public ChannelStatus ReadLicenceType()
        {
            ConfigLoader<BaseSettingsStore> licence = new ConfigLoader<BaseSettingsStore>(this);
            return licence.IsValid() ? licence.Status() : ChannelStatus.Waiting;
        }

        public ChannelStatus ReadAccessMode() { return ReadLicenceType(); }

        public string ReadDepartmentName() { return Get("ad_users_department", "AD_Originated"); }

        public object ReadInfoValue() { return Flag("ign_group_case", false); }

        public int ReadOptionFlags() { return b(); }

        public bool ReadReportingEnabled() { return G(); }

        public string ReadReportAddress() { return j(); }

        public bool ReadReportFlagOne() { return Flag("send_error_report", true); }

        public bool ReadReportFlagTwo() { return Flag("send_warning_report", true); }

        public bool ReadReportFlagThree() { return Flag("send_activity_report", true); }

        public bool ReadReportFlagFour() { return Flag("mail_on_any_modification", false); }

        private bool Flag(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(Get(key, ""), out value) ? value : defaultValue;
        }
    }

    public interface ISettingsContract
    {
    }

    public class SettingNotFoundException : ConfigurationException
    {
        public SettingNotFoundException(string message) : base(message)
        {
        }
    }

    // The AD password as kept in the settings
    public static class TextCodec
    {
        public static string Decode(string encoded)
        {
            return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(encoded));
        }

        public static string Encode(string plain, bool encode)
        {
            return encode ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(plain ?? "")) : plain;
        }
    }

    // Licence levels of the AD sync service over the licence validator's states
    public static class AccessMode
    {
        public const ChannelStatus Valid = ChannelStatus.Stopped;              // Advanced Edition: the full licence
        public const ChannelStatus Personal = Valid;                          // individual access levels come with it
        public const ChannelStatus SoftwareOnlyLicence = ChannelStatus.Idle;  // Standard Edition
        public const ChannelStatus Free = ChannelStatus.Waiting;              // not registered
    }
}
