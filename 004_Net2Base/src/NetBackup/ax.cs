/*
 * Locates application data folders and verifies the signature of a text license file. The folders
 * are built from a base path, the host's friendly name with two substrings removed, and a
 * subfolder name. They are created when the static fields initialize, on first use of the type.
 * VerifyLicenseFile reads the license text and cuts a base64 signature out from between
 * delimiters. It then removes that block to get the signed text, loads a PEM public key from the
 * key folder and runs a signer named in the string table over the UTF-8 bytes.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using App.Strings;
using Org.BouncyCastle.Crypto;
using log4net;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace CertificateTools
{
    /// <summary>
    /// Lisans doğrulama işlemlerini destekleyen yardımcı sınıf.
    /// </summary>
    public class LicenseFiles
    {
        private static string GetAppName()
        {
            return AppDomain.CurrentDomain.FriendlyName.Replace(StringTable.GetString340(), StringTable.GetString56()).Replace(StringTable.GetString341(), StringTable.GetString56());
        }

        private static string EnsureDataDirectory(string b)
        {
            string basePath = StringTable.GetString342();
            string appName = GetAppName();
            // CreateDirectory does nothing when the folder already exists, so repeated calls
            // return the same combined path.
            string fullPath = System.IO.Path.Combine(basePath, appName, b);
            Directory.CreateDirectory(fullPath);
            return fullPath;
        }

        /// <summary>
        /// Static initializers run in textual order, so the license folder is created before the
        /// key folder; a failure here surfaces as a TypeInitializationException on first use of the
        /// class.
        /// </summary>
        private static readonly string LicenseDirectory = EnsureDataDirectory(StringTable.GetString352());
        private static readonly string KeyDirectory = EnsureDataDirectory(StringTable.GetString353());
        private static void VerifyLicenseFile()
        {
            // Paths are joined by plain string concatenation, not Path.Combine, so any separator
            // comes from the table string.
            string filePath = LicenseDirectory + StringTable.GetString343();
            if (!File.Exists(filePath))
            {
                Console.WriteLine(StringTable.GetString344());
                return;
            }

            // Lisans dosyasını oku
            string licenseContent = File.ReadAllText(filePath, Encoding.UTF8);

            // İmzayı ve verileri ayır
            string signatureBase64 = ExtractSignature(licenseContent, StringTable.GetString345());
            string signedData = StripSignature(licenseContent, StringTable.GetString345());

            // Açık anahtarı oku
            AsymmetricKeyParameter publicKey = ReadPemKey(KeyDirectory + StringTable.GetString346());

            // İmzayı doğrula
            ISigner signer = Org.BouncyCastle.Security.SignerUtilities.GetSigner(StringTable.GetString347());
            signer.Init(false, publicKey);
            byte[] dataBytes = System.Text.Encoding.UTF8.GetBytes(signedData);
            signer.BlockUpdate(dataBytes, 0, dataBytes.Length);
            byte[] signatureBytes = Convert.FromBase64String(signatureBase64);
            signer.VerifySignature(signatureBytes);
            
        }

        private static string ExtractSignature(string b, string c)
        {
            // Each of the three searches returns null when it fails: the case-insensitive start
            // tag, the delimiter after it, and the delimiter closing the data; the extracted text
            // starts one character past the second.
            string startTag = StringTable.GetString319() + c + StringTable.GetString348();
            int startIndex = b.IndexOf(startTag, StringComparison.OrdinalIgnoreCase);
            if (startIndex == -1)
            {
                return null;
            }

            int dataStart = b.IndexOf(StringTable.GetString319(), startIndex + startTag.Length);
            if (dataStart == -1)
            {
                return null;
            }
            dataStart += 1;
            int dataEnd = b.IndexOf(StringTable.GetString319(), dataStart);
            if (dataEnd == -1)
            {
                return null;
            }

            return b.Substring(dataStart, dataEnd - dataStart);
        }

        private static string StripSignature(string b, string c)
        {
            // Removes every match of the signature-block pattern, then applies a second
            // table-driven replacement, giving the text the signature was computed over.
            Regex regex = new Regex(StringTable.GetString319() + c + StringTable.GetString349());
            return regex.Replace(b, StringTable.GetString56()).Replace(StringTable.GetString350(), StringTable.GetString351());
        }

        private static AsymmetricKeyParameter ReadPemKey(string b)
        {
            // Returns whatever object the PEM reader yields, cast to AsymmetricKeyParameter; a
            // file holding another kind of object fails the cast.
            using (StreamReader reader = File.OpenText(b))
            {
                return (AsymmetricKeyParameter)new PemReader(reader).ReadObject();
            }
        }
    }
}
