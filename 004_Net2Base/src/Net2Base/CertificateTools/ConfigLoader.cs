/*
 * Checks a license file for a configuration source and records the outcome as a validity flag, a
 * ChannelStatus and a fallback flag. The constructor runs Load, which stops at the first failing
 * step: the sentinel A() value, empty license text, unparsable JSON, then the expiration, key
 * field, machine id, instance salt and required-type checks. Results are read afterwards through
 * IsValid, Status and IsFallbackActive. GetStatusText maps any status to display text from the
 * string table.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using AcuClient;
using App.Strings;
using log4net;

namespace CertificateTools
{
    public class ConfigLoader<TSource> where TSource : ConfigSourceBase
    {

        /// <summary>
        /// As a static field of a generic class, there is one per closed TSource type; all of them
        /// request the same logger name.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(StringTable.GetString299());

        public bool IsFallbackActive()
        {
            return fallbackActive;
        }


        public bool IsValid()
        {
            return isValid;
        }

        public ChannelStatus Status()
        {
            return status;
        }


        public static void SetForceReload(bool value)
        {
            forceReload = value;
        }


        public ConfigLoader(TSource source)
        {
            this.source = source;
            Load();
        }

        /// <summary>
        /// Each failed step sets isValid to false and returns, so later steps are skipped and
        /// status keeps its last value. That value is the default before any assignment, Waiting
        /// for empty or unparsable text, or the classified key type if the required-type check
        /// fails.
        /// </summary>
        protected void Load()
        {
            // If A() equals a fixed string-table value, loading is refused before any license
            // manager is created, so licenseManager stays null.
            if (StringTable.GetString286().Equals(source.A()))
            {
                isValid = false;
                Log.Error(StringTable.GetString287());
                return;
            }
            licenseManager = new LicenseManager(source.A());
            string text = licenseManager.LoadLicenseFile(ConfigSourceBase.W());
            // Null, empty or whitespace-only text marks the channel Waiting rather than leaving
            // the default status.
            if (string.IsNullOrWhiteSpace(text))
            {
                Console.WriteLine(StringTable.GetString288());
                status = ChannelStatus.Waiting;
                isValid = false;
                return;
            }
            Dictionary<string, string> dictionary;
            try
            {
                dictionary = new JavaScriptSerializer().Deserialize<Dictionary<string, string>>(text);
            }
            catch (Exception ex)
            {
                Console.WriteLine(StringTable.GetString289() + ex.Message);
                status = ChannelStatus.Waiting;
                isValid = false;
                return;
            }
            // These four manager checks run in order on the parsed dictionary. The keyType read by
            // TryGetKeyField is what gets classified below.
            if (!licenseManager.CheckExpiration(dictionary))
            {
                isValid = false;
                return;
            }
            string keyType;
            if (!licenseManager.TryGetKeyField(dictionary, out keyType))
            {
                isValid = false;
                return;
            }
            if (!licenseManager.VerifyMachineId(dictionary))
            {
                isValid = false;
                return;
            }
            if (!licenseManager.VerifyInstanceSalt(dictionary))
            {
                isValid = false;
                return;
            }
            status = licenseManager.ClassifyKey(keyType);
            // The required-type check sees the classified status before any Done remapping below.
            if (!licenseManager.MeetsRequiredType(status, source.F()))
            {
                isValid = false;
                return;
            }
            // A Done key is accepted only when F() is Idle, Busy, Paused or Stopped; status is
            // then replaced by F() and fallbackActive is set. For example, Done with F() = Busy
            // gives status Busy, valid, with fallback on. Any other F() makes the result invalid.
            if (status == ChannelStatus.Done)
            {
                switch (source.F())
                {
                    default:
                        isValid = false;
                        return;
                    case ChannelStatus.Idle:
                    case ChannelStatus.Busy:
                    case ChannelStatus.Paused:
                    case ChannelStatus.Stopped:
                        status = source.F();
                        isValid = true;
                        fallbackActive = true;
                        return;
                }
            }
            isValid = true;
        }

        /// <summary>
        /// Any value outside the eight named cases, such as an undefined integer cast to
        /// ChannelStatus, gets the default text.
        /// </summary>
        public static string GetStatusText(ChannelStatus c)
        {
            switch (c)
            {
                case ChannelStatus.Idle:
                    return StringTable.GetString290();
                case ChannelStatus.Busy:
                    return StringTable.GetString291();
                case ChannelStatus.Paused:
                    return StringTable.GetString292();
                case ChannelStatus.Stopped:
                    return StringTable.GetString293();
                case ChannelStatus.Waiting:
                    return StringTable.GetString294();
                case ChannelStatus.Ready:
                    return StringTable.GetString295();
                case ChannelStatus.Failed:
                    return StringTable.GetString296();
                case ChannelStatus.Done:
                    return StringTable.GetString297();
                default:
                    return StringTable.GetString298();
            }
        }

        /// <summary>
        /// Assigned in Load only after the sentinel check passes.
        /// </summary>
        private LicenseManager licenseManager;

        /// <summary>
        /// Stays default(ChannelStatus) if Load returns before assigning it.
        /// </summary>
        private ChannelStatus status;

        private static bool forceReload = false;

        private TSource source;

        /// <summary>
        /// Set to true only in the Done remapping branch; otherwise it stays false.
        /// </summary>
        private bool fallbackActive;

        private bool isValid;

    }

}
