/*
 * Supplies a fixed sentinel date that UsersType uses as the fallback expiry for users.
 */
using System;
using System.Globalization;

namespace Net2Base.Net2Proxy
{
    class ProxyConstants
    {
        #region Public Properties

        public static DateTime NEVER_EXPIRES_DATE
        {
            get
            {
                DateTime dt;
                // The literal matches the format exactly, so dt receives that midnight with Kind
                // Unspecified. The string is parsed again on every read of the property.
                DateTime.TryParseExact("1753-01-01 00:00:00", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
                return dt;
            }
        }
        #endregion Public Properties
    }
}
