/*
 * Checks network inputs without changing any state. It answers whether a TCP port has an active
 * listener, whether a string is an absolute URL with an allowed scheme, and whether a host is a
 * known literal, a four-part dotted address or a name that resolves through DNS. IsValidUrl throws
 * when neither scheme is allowed, and IsValidHost turns any failed lookup into false.
 */
namespace AcuClient
{
    using App.Strings;
    using System;
    using System.Net;
    using System.Net.NetworkInformation;

    public static class NetworkValidator
    {
        public static bool IsPortFree(int port)
        {
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] listeners = properties.GetActiveTcpListeners();

            // Only active TCP listeners are checked. UDP use is not, and the port can be taken by
            // another process right after this returns true.
            foreach (IPEndPoint endPoint in listeners)
            {
                if (endPoint.Port == port)
                    return false;
            }
            return true;
        }

        public static bool IsValidUrl(string url, bool allowHttp, bool allowHttps)
        {
            if (!allowHttp && !allowHttps)
                throw new Exception(StringTable.GetString645());
            Uri uri;
            bool valid = false;

            // The three branches accept http or https, https only, or http only. A relative
            // string, or for example an ftp URL, fails TryCreate or the scheme test and gives
            // false.
            if (allowHttps)
            {
                if (allowHttp)
                {
                    valid = Uri.TryCreate(url, UriKind.Absolute, out uri) &&
                        (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
                    return valid;
                }
                valid = Uri.TryCreate(url, UriKind.Absolute, out uri) &&
                                  (uri.Scheme == Uri.UriSchemeHttps);
                return valid;
            }
            valid = Uri.TryCreate(url, UriKind.Absolute, out uri) &&
                              (uri.Scheme == Uri.UriSchemeHttp);
            return valid;
        }

        public static bool IsValidHost(string host)
        {
            if (string.IsNullOrWhiteSpace(host))
                return false;

            // ToLower uses the current culture before the comparison with the table string.
            if (host.ToLower() == StringTable.GetString646())
                return true;

            string[] parts = host.Split('.');

            // Exactly four dot-separated parts are treated as an IPv4 address, and each part must
            // parse as a byte (0 to 255). If any part does not, the host is rejected here without
            // a DNS lookup.
            if (parts.Length == 4)
            {
                foreach (string part in parts)
                {
                    byte value;
                    if (!byte.TryParse(part, out value))
                        return false;
                    if (value < 0 || value > 255)
                        return false;
                }
                return true;
            }

            try
            {
                // GetHostEntry blocks until resolution finishes, and any exception, such as an
                // unknown host, gives false.
                Dns.GetHostEntry(host);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
