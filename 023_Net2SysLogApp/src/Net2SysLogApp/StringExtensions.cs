/*
 * String helpers for formatting syslog text. Blank values fall back to a default, values are cut
 * to a maximum length, and characters are filtered to printable ASCII, optionally also dropping
 * those disallowed in structured-data names.
 */
namespace Net2SyslogBridge
{
    using at;
    using SyslogNet.Client.Serialization;

    internal static class StringExtensions
    {
        /// <summary>
        /// Null or blank input is returned as is, and transform is not called.
        /// </summary>
        public static string Apply(this string value, System.Func<string, string> transform)
        {
            string result;
            if (!string.IsNullOrWhiteSpace(value))
            {
                result = transform(value);
            }
            else
            {
                result = value;
            }
            return result;
        }
        public static string TruncateOrDefault(this string value, string defaultValue, int? maxLength = null)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                return !maxLength.HasValue ? value : Truncate(value, maxLength.Value);
            }
            return defaultValue;
        }
        /// <summary>
        /// Example: "abcdef" with len 3 gives "abc"; null or blank input comes back unchanged.
        /// </summary>
        public static string Truncate(this string v, int len)
        {
            if (!string.IsNullOrWhiteSpace(v) && len < v.Length)
            {
                return v.Substring(0, len);
            }
            return v;
        }
        /// <summary>
        /// Keeps only characters from '!' to '~', so spaces, control and non-ASCII characters are
        /// dropped. chars must be at least as long as the truncated value or the default.
        /// </summary>
        public static string SanitizeChars(this string v, string nil, int maxLen, char[] chars, bool escapeSdName = false)
        {
            v = TruncateOrDefault(v, nil, maxLen);
            int next = 0;
            foreach (char c in v)
            {
                if (c >= '!' && c <= '~')
                {
                    if (!escapeSdName || !SyslogRfc5424MessageSerializer.sdNameDisallowedChars.Contains(c))
                    {
                        chars[next++] = c;
                        continue;
                    }
                }
            }
            return new string(chars, 0, next);
        }
        public static string SanitizeSdName(this string value, char[] chars)
        {
            return SanitizeChars(value, ResourceStrings.aD(), 32, chars, true);
        }
    }
}
