using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace ADXS
{
    public static class ADUtils
    {
        private static readonly string[] TrueStrings = { "true", "1", "yes", "y", "on" };
        private static readonly string[] FalseStrings = { "false", "0", "no", "n", "off" };

        /// <summary>
        /// A directory date: a DateTime, a GeneralizedTime string ("20240101120000.0Z"), or a FILETIME (large integer, as COM object,
        /// number or string); 0 and Int64.MaxValue (never) give null.
        /// </summary>
        public static DateTime? GetDateTime(object value, Type type)
        {
            if (value is DateTime)
            {
                return (DateTime)value;
            }
            long fileTime;
            if (value is ActiveDs.IADsLargeInteger)
            {
                ActiveDs.IADsLargeInteger li = (ActiveDs.IADsLargeInteger)value;
                fileTime = ((long)li.HighPart << 32) | (uint)li.LowPart;
            }
            else if (type == typeof(string) && ((string)value).EndsWith("Z"))
            {
                return DateTime.ParseExact(((string)value).Split('.', 'Z')[0], "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
            }
            else
            {
                fileTime = Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            if (fileTime <= 0 || fileTime == long.MaxValue)
            {
                return null;
            }
            return DateTime.FromFileTimeUtc(fileTime);
        }

        public static bool StringToBool(object value)
        {
            return StringToBool(value as string);
        }

        public static bool StringToBool(string value)
        {
            return value != null && TrueStrings.Contains(value.Trim().ToLowerInvariant());
        }

        public static bool IsValidBoolString(object value)
        {
            return IsValidBoolString(value as string);
        }

        public static bool IsValidBoolString(string value)
        {
            return value != null && (TrueStrings.Contains(value.Trim().ToLowerInvariant()) || FalseStrings.Contains(value.Trim().ToLowerInvariant()));
        }

        /// <summary>LDAP boolean syntax.</summary>
        public static string BoolToString(bool value)
        {
            return value ? "TRUE" : "FALSE";
        }

        public static string ByteArrayToHexString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        public static byte[] HexStringToByteArray(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
    }

    /// <summary>Valid values for the AD query settings.</summary>
    public static class ADClientHelper
    {
        public const int DEFAULT_AD_SYNC_TIME_OUT = 10 * 60 * 1000;
        public const short MAXIMUM_AD_SYNC_THREADS = 64;

        /// <param name="timeout">milliseconds</param>
        public static int GetValidADSyncTimeOutOrDefault(int? timeout)
        {
            return timeout == null || timeout <= 0 ? DEFAULT_AD_SYNC_TIME_OUT : timeout.Value;
        }

        public static short GetValidMaximumADSyncThreads(short maximumADSyncThreads)
        {
            return Math.Max((short)1, Math.Min(maximumADSyncThreads, MAXIMUM_AD_SYNC_THREADS));
        }
    }

    public partial class ADClient
    {
        private static readonly bool s_onMono = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// The entry of a search result. Mono's entries from SearchResult.GetDirectoryEntry share the search's connection and
        /// close it when disposed, so there each result gets an entry on that connection that leaves it to the searcher to close.
        /// </summary>
        private System.DirectoryServices.DirectoryEntry GetResultEntry(System.DirectoryServices.SearchResult searchResult)
        {
            return s_onMono ? new SharedConnectionEntry(searchResult.GetDirectoryEntry()) : searchResult.GetDirectoryEntry();
        }

        private sealed class SharedConnectionEntry : System.DirectoryServices.DirectoryEntry
        {
            private static readonly System.Reflection.FieldInfo s_conn = typeof(System.DirectoryServices.DirectoryEntry).GetField("_conn", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            public SharedConnectionEntry(System.DirectoryServices.DirectoryEntry entry) : base(entry.Path)
            {
                s_conn.SetValue(this, s_conn.GetValue(entry));
            }

            protected override void Dispose(bool disposing)
            {
            }
        }

        /// <summary>
        /// The searcher of this class. Mono's LDAP connection aborts its reader thread when it disconnects, which races with
        /// the reader ending by itself (a NullReferenceException, or a crash of the process); so on Mono the searcher first
        /// shuts the sockets of its connection and of its search root's, and lets their readers end before it disconnects.
        /// </summary>
        private sealed class DirectorySearcher : System.DirectoryServices.DirectorySearcher
        {
            private const System.Reflection.BindingFlags Members = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

            public DirectorySearcher(System.DirectoryServices.DirectoryEntry searchRoot) : base(searchRoot)
            {
            }

            public DirectorySearcher(System.DirectoryServices.DirectoryEntry searchRoot, string filter) : base(searchRoot, filter)
            {
            }

            public DirectorySearcher(System.DirectoryServices.DirectoryEntry searchRoot, string filter, string[] propertiesToLoad) : base(searchRoot, filter, propertiesToLoad)
            {
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && s_onMono)
                {
                    EndReader(typeof(System.DirectoryServices.DirectorySearcher).GetField("_conn", Members).GetValue(this));
                    EndReader(typeof(System.DirectoryServices.DirectoryEntry).GetField("_conn", Members).GetValue(SearchRoot));
                }
                base.Dispose(disposing);
            }

            private static void EndReader(object ldapConnection)
            {
                object connection = ldapConnection?.GetType().GetField("conn", Members).GetValue(ldapConnection);
                if (connection == null)
                    return;
                System.Net.Sockets.TcpClient socket = (System.Net.Sockets.TcpClient)connection.GetType().GetField("socket", Members).GetValue(connection);
                System.Threading.Thread reader = (System.Threading.Thread)connection.GetType().GetField("reader", Members).GetValue(connection);
                if (socket == null || reader == null)
                    return;
                try
                {
                    socket.Client.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                }
                catch (Exception)
                {
                }
                reader.Join(5000);
            }
        }

        /// <summary>
        /// Escapes the characters that have a meaning in an LDAP search filter (RFC 4515); the asterisk too when escapeWildcard is set.
        /// </summary>
        public static string EscapeIllegalSearchFilterCharacters(string value, bool escapeWildcard)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    case '*': sb.Append(escapeWildcard ? "\\2a" : "*"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
    }
}

namespace ActiveDs
{
    /// <summary>The COM interface of AD's large-integer values (Active DS Type Library; Windows only).</summary>
    [ComImport, Guid("9068270b-0939-11d1-8be1-00c04fd8d503"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IADsLargeInteger
    {
        int HighPart { get; set; }

        int LowPart { get; set; }
    }
}
