/*
 * Finds an X.509 certificate in the local machine's personal store by subject, or loads one from a
 * PFX file. It also computes a 32-bit FNV-1a hash over a string's UTF-16 characters.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace AcuClient
{
    public static class CertificateLookup
    {
        public static X509Certificate2 FindBySubject(string subjectName)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            X509Certificate2 result = null;
            try
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection certificates = store.Certificates;
                if (certificates.Count > 0)
                {
                    // The search text is a string-table format entry with subjectName inserted.
                    // Matching is a substring test, so the first certificate whose Subject
                    // contains it is returned.
                    string subject = string.Format(App.Strings.StringTable.CachedText802(), subjectName);

                    foreach (X509Certificate2 item in certificates)
                    {
                        if (item.Subject.Contains(subject))
                        {
                            result = item;



                            break;
                        }
                    }
                }
                return result;
            }
            finally
            {
                // Closing in finally releases the store even when opening or enumeration throws.
                store.Close();
            }
        }

        /// <summary>
        /// 获取证书
        /// </summary>
        /// <param name="filepath">pfx path</param>
        /// <param name="pass">证书明文密码，资源随机密码</param>
        /// <returns></returns>
        public static X509Certificate2 LoadFromFile(string filepath, string pass)
        {
            if (File.Exists(filepath))
            {
                return new X509Certificate2(filepath, pass);
            }
            // A missing file yields null rather than an exception, but a wrong password still
            // throws from the constructor.
            return null;
        }

    }


    internal sealed class Fnv1aHash
    {

        /// <summary>
        /// Null input returns 0 and empty input returns 2166136261. Each character is XORed in
        /// before multiplying by 16777619, and the product wraps modulo 2^32.
        /// </summary>
        internal static uint ComputeHash(string skey)
        {

            uint ret = 0;
            if (skey != null)
            {
                //FNV hash core
                ret = 2166136261;
                for (int i = 0; i < skey.Length; i++)
                {
                    ret = (skey[i] ^ ret) * 16777619;
                }
            }
            return ret;

        }
    }
}
