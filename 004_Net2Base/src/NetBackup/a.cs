/*
 * Derives machine-bound license keys from hardware identifiers, and checks both keys and signed,
 * encrypted license files. The constructor fixes instanceSalt and fills machineIds through a WMI
 * query. Every generator and matcher throws LicenseException when that list is empty. Generators
 * hash the first id with the salt and a per-type string, re-encode the digest with EncodeBase32
 * and group it with FormatKey. Matchers run each id through ComputeKeyHash and compare the result
 * with the input stripped to alphabet characters. License files pass Ed25519 verification, then an
 * RSA-OAEP, HMAC-SHA256 and AES-CBC envelope, and the decrypted JSON fields are checked by the
 * expiry, machine id and salt helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using App.Strings;
using log4net;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Net2Base;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.OpenSsl;

namespace CertificateTools
{
    /// <summary>
    /// Lisans doğrulama ve şifre çözme işlemlerini gerçekleştiren sınıf.
    /// </summary>
    public class LicenseManager
    {
        private const string PublicKeyPem = @"-----BEGIN PUBLIC KEY-----
MCowBQYDK2VwAyEACsSGSiF3Wo6weUOxcmwgQ0h14hYjuF1pH2CiOjhDa0w=
-----END PUBLIC KEY-----";


        /// <summary>
        /// DefaultSuffix is the padding FormatKey appends when a caller passes no suffix of its
        /// own; the letters W to Z in these suffixes lie outside keyAlphabet, so FilterKeyChars
        /// removes them again.
        /// </summary>
        private const string DefaultSuffix = "Z", SuffixW = "WZ", SuffixX = "XZ", SuffixY = "YZ";
        /// <summary>
        /// Fixed once in the constructor as the constructor argument followed by globalSalt, so
        /// later SetGlobalSalt calls do not change it; it is appended to machine ids before hashing
        /// and is what VerifyInstanceSalt compares against.
        /// </summary>
        private string instanceSalt;

        /// <summary>
        /// 32 symbols whose index equals the value DecodeChar returns for them, e.g. 'A' is 10 and
        /// 'V' is 31. Base32 output uses all of them, Base16 output only the first 16, and
        /// FilterKeyChars treats this array as the set of allowed key characters.
        /// </summary>
        private char[] keyAlphabet = new char[]
        {
            '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V'
        };

        private static readonly ILog log = LogManager.GetLogger(StringTable.GetString339());
        /// <summary>
        /// Filled by LoadMachineIds in the order WMI returns results; generators and
        /// VerifyMachineId use only the entry at index 0, whereas the Match methods accept a key
        /// built from any entry.
        /// </summary>
        private List<string> machineIds = new List<string>();
        /// <summary>
        /// Shared by all instances and read only when a constructor runs.
        /// </summary>
        private static string globalSalt = StringTable.GetString56();

        /// <summary>
        /// Tüm örneklere eklenen ortak son eki ayarlar.
        /// </summary>
        /// <param name="j">Ortak son ek</param>
        public static void SetGlobalSalt(string j)
        {
            // Instances built before this call keep the salt they captured, so it has to run
            // before construction to take effect.
            globalSalt = j;
        }

        public LicenseManager(string p)
        {
            // The salt is fixed before the hardware scan; the scan can leave machineIds empty
            // without throwing, and that shows up later as a LicenseException from the key
            // methods.
            instanceSalt = p + globalSalt;
            LoadMachineIds();
        }

        /// <summary>
        /// Lisans anahtarından türünü belirler.
        /// </summary>
        /// <param name="p">Lisans anahtarı</param>
        /// <returns>Lisans türü</returns>
        public static ChannelStatus GetKeyType(string p)
        {
            // A null or empty key, or one not matching the pattern, is Ready; otherwise only the
            // last two characters decide. They are compared with the suffixes GenerateStandardKey,
            // GenerateProKey and GenerateEnterpriseKey pass to FormatKey, so a key ending in one
            // of them maps back to Busy, Paused or Stopped, the types BuildKeyForType uses for
            // those generators; any other ending gives Idle.
            Regex regex = new Regex(StringTable.GetString300());
            if (string.IsNullOrEmpty(p) || !regex.IsMatch(p))
            {
                return ChannelStatus.Ready;
            }
            string j = p.Substring(p.Length - 2, 2);
            if (j == StringTable.GetString301()) return ChannelStatus.Busy;
            if (j == StringTable.GetString302()) return ChannelStatus.Paused;
            if (j == StringTable.GetString303()) return ChannelStatus.Stopped;
            return ChannelStatus.Idle;
        }

        /// <summary>
        /// Genel anahtar türünü belirler.
        /// </summary>
        /// <param name="p">Lisans anahtarı</param>
        /// <returns>Anahtar türü</returns>
        public ChannelStatus ClassifyKey(string p)
        {
            // Compares the trimmed input, case-sensitively, against eight fixed strings; blank
            // input gives Ready and any unlisted value gives Waiting.
            if (string.IsNullOrWhiteSpace(p)) return ChannelStatus.Ready;
            string key = p.Trim();
            switch (key)
            {
                case string s when s == StringTable.GetString290():
                    return ChannelStatus.Idle;
                case string s when s == StringTable.GetString291():
                    return ChannelStatus.Busy;
                case string s when s == StringTable.GetString292():
                    return ChannelStatus.Paused;
                case string s when s == StringTable.GetString293():
                    return ChannelStatus.Stopped;
                case string s when s == StringTable.GetString294():
                    return ChannelStatus.Waiting;
                case string s when s == StringTable.GetString295():
                    return ChannelStatus.Ready;
                case string s when s == StringTable.GetString296():
                    return ChannelStatus.Failed;
                case string s when s == StringTable.GetString304():
                    return ChannelStatus.Done;
            }
            return ChannelStatus.Waiting;
        }

        /// <summary>
        /// Cihaz üzerindeki MAC adreslerini alır.
        /// </summary>
        private void LoadMachineIds()
        {
            machineIds.Clear();
            // Any exception, including one from a null property value, ends the scan silently and
            // keeps the ids added so far; an empty list makes later key methods throw
            // LicenseException.
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(StringTable.GetString305()))
                {
                    // The query set here replaces the one the searcher was constructed with, and
                    // each result contributes one id string taken from the named property.
                    searcher.Query = new SelectQuery(StringTable.GetString306());
                    foreach (ManagementBaseObject mo in searcher.Get())
                    {
                        machineIds.Add(mo.GetPropertyValue(StringTable.GetString307()).ToString());
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Dört karakterli kodlanmış anahtarı kodlar.
        /// </summary>
        /// <param name="p">Kodlanmış anahtar</param>
        /// <returns>Base32 formatında kodlanmış anahtar</returns>
        public string EncodeBase32(string p)
        {
            // Reads the input as hex digits, each masked to 4 bits by PackNibbles, packs five of
            // them into 20 bits and writes four 5-bit symbols: "12345" packs to 0x12345 = 74565,
            // whose slices 2, 8, 26, 5 give "28Q5". Characters outside '0'..'V' make ToDigits
            // throw FormatException.
            int length = p.Length;
            byte[] dataDec = ToDigits(p);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < length; i += 5)
            {
                uint value = PackNibbles(dataDec, i, length);
                // A shorter last group emits only the top symbols its digits reach: two leftover
                // digits give maxPad 2 and two symbols, so "12" packs to 73728 and gives "28";
                // one, two, three or four leftovers yield one, two, three or four symbols.
                int maxPad = (length - i) < 5 ? 4 - (length - i) : 0;
                for (int j = 3; j >= maxPad; j--)
                {
                    sb.Append(keyAlphabet[(int)(value >> (j * 5)) & 31]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Dört karakterli kodlanmış anahtarı kodlar.
        /// </summary>
        /// <param name="p">Kodlanmış anahtar</param>
        /// <returns>Base16 formatında kodlanmış anahtar</returns>
        public string EncodeBase16(string p)
        {
            // Packs four 5-bit digits into 20 bits and writes them as five hex symbols from the
            // first 16 alphabet entries, so "1234" packs to 34916 = 0x08864 and becomes "08864".
            int length = p.Length;
            byte[] dataDec = ToDigits(p);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < length; i += 4)
            {
                uint value = PackQuintets(dataDec, i, length);
                // For a last group of one to three digits, maxPad is 5 minus their count, so one,
                // two or three leftovers emit one, two or three symbols from the top of the 20
                // bits; a full group of four emits all five.
                int maxPad = (length - i <= 4 && length - i <= 3) ? 5 - (length - i) : 0;
                for (int j = 4; j >= maxPad; j--)
                {
                    sb.Append(keyAlphabet[(int)(value >> (j * 4)) & 15]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Beş değerin 4 bitini tek sayıda birleştirir.
        /// </summary>
        private uint PackNibbles(byte[] p, int j, int k)
        {
            // Places up to five digits at bits 16-19, 12-15, 8-11, 4-7 and 0-3; positions at or
            // past k stay zero, which is what lets EncodeBase32 handle a short last group.
            uint result = 0;
            for (int i = 0; i < 5; i++)
            {
                if (j + i >= k) break;
                result += (uint)((p[j + i] & 15) << ((4 - i) * 4));
            }
            return result;
        }

        /// <summary>
        /// Dört değerin 5 bitini tek sayıda birleştirir.
        /// </summary>
        private uint PackQuintets(byte[] p, int j, int k)
        {
            // Places up to four digits at bits 15-19, 10-14, 5-9 and 0-4; positions at or past k
            // stay zero.
            uint result = 0;
            for (int i = 0; i < 4; i++)
            {
                if (j + i >= k) break;
                result += (uint)((p[j + i] & 31) << ((3 - i) * 5));
            }
            return result;
        }

        /// <summary>
        /// Dizeyi sayı değerleri dizisine çevirir.
        /// </summary>
        private byte[] ToDigits(string p)
        {
            // Decodes every character, so a single invalid character fails the whole string with
            // FormatException.
            int length = p.Length;
            byte[] dataDec = new byte[length];
            for (int i = 0; i < length; i++)
            {
                dataDec[i] = DecodeChar(p[i]);
            }
            return dataDec;
        }

        /// <summary>
        /// Karakteri sayı değerine çevirir, geçersiz karakterde hata verir.
        /// </summary>
        private byte DecodeChar(char key)
        {
            // Uppercases first so lowercase hex from Md5Hex and lowercase user input both decode;
            // digits give 0-9 and the letters 'A' to 'V' give 10 to 31.
            key = char.ToUpper(key);
            if (key < '0' || key > 'V') throw new FormatException(key + StringTable.GetString308());
            return key >= '0' && key <= '9' ? (byte)(key - '0') : (byte)(key - 'A' + 10);
        }

        /// <summary>
        /// Sayıyı karaktere dönüştürür.
        /// </summary>
        private char EncodeChar(uint value)
        {
            if (value > 32) throw new ArgumentOutOfRangeException(value + StringTable.GetString309());
            return keyAlphabet[value];
        }

        /// <summary>
        /// Anahtarları XOR işlemine tabi tutar.
        /// </summary>
        private string XorKeys(string p, string j)
        {
            // Works over the shorter string's length and XORs decoded values, which stay within
            // 0..31 when both inputs are alphabet characters, so EncodeChar can map them; '7' (7)
            // with 'A' (10) gives 13, written 'D'.
            int len1 = p.Length, len2 = j.Length;
            int resultLength = len1 > len2 ? len2 : len1; 
            StringBuilder sb = new StringBuilder(resultLength);
            for (int i = 0; i < resultLength; i++)
            {
                uint xorValue = (uint)DecodeChar(p[i]) ^ (uint)DecodeChar(j[i]);
                sb.Append(EncodeChar(xorValue));
            }
            return sb.ToString();
        }

        /// <summary>
        /// MD5 hash değerini hesaplar.
        /// </summary>
        private string Md5Hex(string p)
        {
            // Hashes the ASCII bytes of the input; BitConverter.ToString yields uppercase hex
            // pairs joined by hyphens, the table replacement is applied to that text and the
            // result is lowercased.
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] hashValue = new MD5CryptoServiceProvider().ComputeHash(encoding.GetBytes(p));
            return BitConverter.ToString(hashValue).Replace(StringTable.GetString240(), StringTable.GetString56()).ToLower();
        }

        /// <summary>
        /// Lisans anahtarı oluşturur.
        /// </summary>
        /// <param name="p">Lisans türü</param>
        /// <returns>Oluşturulan lisans anahtarı</returns>
        public string BuildKeyForType(ChannelStatus p)
        {
            // Only Idle, Busy, Paused and Stopped produce a key; every other value returns a table
            // prefix followed by the enum name instead of throwing.
            switch (p)
            {
                case ChannelStatus.Idle: return GenerateBasicKey();
                case ChannelStatus.Busy: return GenerateStandardKey();
                case ChannelStatus.Paused: return GenerateProKey();
                case ChannelStatus.Stopped: return GenerateEnterpriseKey();
                default: return StringTable.GetString310() + p.ToString();
            }
        }

        public string GenerateBasicKey()
        {
            // Uses only the first machine id; the digest is re-encoded with EncodeBase32 and
            // grouped by FormatKey with the table suffix, and a fatal LicenseException is thrown
            // when the hardware scan found nothing.
            if (machineIds.Count == 0) throw new LicenseException(StringTable.GetString311(), true);
            string p = machineIds[0] + instanceSalt;
            string hash = Md5Hex(p);
            string encoded = EncodeBase32(hash);
            return FormatKey(encoded, StringTable.GetString312());
        }
        public string GetFirstMachineId()
        {
            if (machineIds.Count == 0) throw new LicenseException(StringTable.GetString311(), true);
            return machineIds[0];
        }

        public string GenerateStandardKey()
        {
            if (machineIds.Count == 0) throw new LicenseException(StringTable.GetString311(), true);
            // Same pipeline as GenerateBasicKey with a type-specific string appended to the hash
            // input, so each type gets a different digest for the same machine; the Pro and
            // Enterprise variants below differ only in that string and the suffix.
            string p = machineIds[0] + instanceSalt + StringTable.GetString313();
            string hash = Md5Hex(p);
            string encoded = EncodeBase32(hash);
            return FormatKey(encoded, StringTable.GetString301());
        }

        public string GenerateProKey()
        {
            if (machineIds.Count == 0) throw new LicenseException(StringTable.GetString311(), true);
            string p = machineIds[0] + instanceSalt + StringTable.GetString314();
            string hash = Md5Hex(p);
            string encoded = EncodeBase32(hash);
            return FormatKey(encoded, StringTable.GetString302());
        }
        public string GenerateEnterpriseKey()
        {
            if (machineIds.Count == 0) throw new LicenseException(StringTable.GetString311(), true);
            string p = machineIds[0] + instanceSalt + StringTable.GetString315();
            string hash = Md5Hex(p);
            string encoded = EncodeBase32(hash);
            return FormatKey(encoded, StringTable.GetString303());
        }

        /// <summary>
        /// Dizeyi tersine çevirir.
        /// </summary>
        private string Reverse(string p)
        {
            int len = p.Length;
            StringBuilder sb = new StringBuilder(len);
            for (int i = len - 1; i >= 0; i--) sb.Append(p[i]);
            return sb.ToString();
        }

        /// <summary>
        /// Lisans anahtarını formatlar.
        /// </summary>
        private string FormatKey(string p, string j = DefaultSuffix)
        {
            // Inserts a dash before every character at a position of the form 4n+1 after the
            // first, so "ABCDEF" becomes "ABCD-EF". It then appends the suffix until the appended
            // length covers keyLen % 4: the default "Z" adds "ZZ" there, a two-character suffix is
            // added once, and a length divisible by 4 gets no suffix.
            int keyLen = p.Length;
            StringBuilder sb = new StringBuilder(28);
            for (int i = 1; i <= keyLen; i++)
            {
                if (i > 1 && i % 4 == 1) sb.Append('-');
                sb.Append(p[i - 1]);
            }
            int remainder = keyLen % 4;
            while (remainder > 0)
            {
                sb.Append(j);
                remainder -= j.Length;
            }
            return sb.ToString();
        }

        private string FilterKeyChars(string p)
        {
            // Keeps only characters found in keyAlphabet, so dashes, lowercase letters and the W-Z
            // padding are removed; this lets a formatted key be compared with unformatted hash
            // output.
            int len = p.Length;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < len; i++)
            {
                if (keyAlphabet.Contains(p[i])) sb.Append(p[i]);
            }
            return sb.ToString();
        }

        internal string ComputeKeyHash(string p)
        {
            // XORs the digest with its own reverse, which makes the result mirror itself: "ab12"
            // against "21ba" gives 8, 10, 10, 8, written "8AA8". The output is plain EncodeBase32
            // text with no dashes or suffix.
            string hashed = Md5Hex(p);
            string reversed = Reverse(hashed);
            string xored = XorKeys(hashed, reversed);
            return EncodeBase32(xored);
        }

        internal string ComputeDatedHash(string p, DateTime j)
        {
            string hashed = Md5Hex(p);
            // The date, formatted by the table pattern, is appended before reversing, so it takes
            // part in the XOR and therefore in the resulting key.
            hashed += String.Format(StringTable.GetString316(), j);
            string reversed = Reverse(hashed);
            string xored = XorKeys(hashed, reversed);
            return EncodeBase32(xored);
        }

        public bool MatchesStandardKey(string p)
        {
            // Tries every loaded id, not just the first, and compares case-sensitively with the
            // filtered input; the other Match methods run the same loop with a different hash
            // input.
            if (machineIds.Count == 0) throw new LicenseException(StringTable.GetString311(), true);
            string clean = FilterKeyChars(p);
            foreach (var mac in machineIds)
            {
                string key = mac + instanceSalt + StringTable.GetString313();
                string expected = ComputeKeyHash(key);
                if (clean.Equals(expected)) return true;
            }
            return false;
        }

        public bool MatchesProKey(string p)
        {
            if (machineIds.Count == 0) throw new LicenseException(StringTable.GetString311(), true);
            string clean = FilterKeyChars(p);
            foreach (var mac in machineIds)
            {
                string key = mac + instanceSalt + StringTable.GetString314();
                string expected = ComputeKeyHash(key);
                if (clean.Equals(expected)) return true;
            }
            return false;
        }

        public bool MatchesEnterpriseKey(string p)
        {
            if (machineIds.Count == 0) throw new LicenseException(StringTable.GetString311(), true);
            string clean = FilterKeyChars(p);
            foreach (var mac in machineIds)
            {
                string key = mac + instanceSalt + StringTable.GetString315();
                string expected = ComputeKeyHash(key);
                if (clean.Equals(expected)) return true;
            }
            return false;
        }

        public bool MatchesMachineKey(string p)
        {
            if (machineIds.Count == 0) throw new LicenseException(StringTable.GetString311(), true);
            string clean = FilterKeyChars(p);
            foreach (var mac in machineIds)
            {
                // Hash input is the id plus salt with no type string, the same input
                // GenerateBasicKey hashes.
                string key = mac + instanceSalt;
                string expected = ComputeKeyHash(key);
                if (clean.Equals(expected)) return true;
            }
            return false;
        }

        public bool MatchesDatedKey(string p, DateTime j)
        {
            if (machineIds.Count == 0) throw new LicenseException(StringTable.GetString311(), true);
            string clean = FilterKeyChars(p);
            foreach (var mac in machineIds)
            {
                string key = mac + instanceSalt;
                // Same input as MatchesMachineKey but hashed together with the date, so the caller
                // must pass the date the key was computed for.
                string expected = ComputeDatedHash(key, j);
                if (clean.Equals(expected)) return true;
            }
            return false;
        }

        public string NormalizeKey(string p)
        {
            // Filtered characters are read as 5-bit digits by EncodeBase16, the hex result is
            // XORed with its reverse, then re-encoded with EncodeBase32 and grouped with the table
            // suffix.
            string clean = FilterKeyChars(p);
            string coded = EncodeBase16(clean);
            string rev = Reverse(coded);
            string xor = XorKeys(coded, rev);
            return FormatKey(EncodeBase32(xor), StringTable.GetString312());
        }

        public string NormalizeDatedKey(string p, DateTime j)
        {
            string clean = FilterKeyChars(p);
            string coded = EncodeBase16(clean);
            // The date text is appended to the hex before reversing, as in ComputeDatedHash.
            coded += String.Format(StringTable.GetString316(), j);
            string rev = Reverse(coded);
            string xor = XorKeys(coded, rev);
            return FormatKey(EncodeBase32(xor), StringTable.GetString312());
        }

        /// <summary>
        /// Lisans dosyasından şifreli veriyi okur ve çözer.
        /// </summary>
        /// <param name="path">Lisans dosyasının yolu</param>
        /// <returns>Çözülmüş veri</returns>
        public string LoadLicenseFile(string path)
        {
            // Expects a little-endian Int32 signature length, the signature bytes, an Int32
            // payload length and the payload; BinaryReader.ReadBytes returns fewer bytes at the
            // end of a stream rather than throwing, so a truncated file is left to fail signature
            // verification.
            byte[] encryptedData;
            byte[] signatureBytes;
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                using (BinaryReader reader = new BinaryReader(fs))
                {
                    int sigLength = reader.ReadInt32();
                    signatureBytes = reader.ReadBytes(sigLength);
                    int encLength = reader.ReadInt32();
                    encryptedData = reader.ReadBytes(encLength);
                }
            }
            catch (Exception)
            {
                // Open and read failures, a failed signature and a failed decryption all return an
                // empty string, so callers cannot tell them apart.
                return string.Empty;
            }
            // The signature covers the encrypted bytes, so it is checked before any decryption is
            // attempted.
            if (!VerifySignature(encryptedData, signatureBytes)) return string.Empty;
            try
            {
                return DecryptLicenseBytes(encryptedData);
            }
            catch
            {
                return string.Empty;
            }
        }

        public bool VerifySignature(byte[] p, byte[] j)
        {
            AsymmetricKeyParameter verificationKeyParam;
            // Parses the PEM public key from the string table on every call and verifies an
            // Ed25519 signature over the whole of p.
            using (TextReader reader = new StringReader(StringTable.GetString317()))
            {
                var pemReader = new PemReader(reader);
                verificationKeyParam = (AsymmetricKeyParameter)pemReader.ReadObject();
            }
            var signer = new Ed25519Signer();
            signer.Init(false, verificationKeyParam);
            signer.BlockUpdate(p, 0, p.Length);
            return signer.VerifySignature(j);
        }
        
        public string DecryptLicenseBytes(byte[] p)
        {
            // The payload is read as UTF-8 JSON, the RSA private key is looked up through
            // CertificateHelper, and the HMAC check is always requested.
            return DecryptEnvelope(System.Text.Encoding.UTF8.GetString(p), CertificateHelper.GetPrivateKey(StringTable.GetString318()), true);
        }

        private string ExtractSection(string p, string j)
        {
            // Returns the text after an opening tag built from the delimiter, the section name and
            // a closing string, up to the next delimiter.
            string startTag = StringTable.GetString319() + j + StringTable.GetString320();
            int startIndex = p.IndexOf(startTag) + startTag.Length;
            int endIndex = p.IndexOf(StringTable.GetString319(), startIndex);
            return p.Substring(startIndex, endIndex - startIndex);
        }

        /// <summary>
        /// Reads base64 fields ek, iv, ct and hmac from JSON, unwraps the session key with RSA-OAEP
        /// over SHA-256, then decrypts ct with AES-CBC and PKCS7 padding under that key and iv.
        /// </summary>
        public static string DecryptEnvelope(string j, AsymmetricKeyParameter key, bool verify = true)
        {
            try
            {
                dynamic obj = JsonConvert.DeserializeObject(j);
                string enc_key_base64 = obj.ek;
                string iv_base64 = obj.iv;
                string cipher_text_base64 = obj.ct;
                string hmac_base64 = obj.hmac;
                byte[] enc_key = Convert.FromBase64String(enc_key_base64);
                byte[] iv = Convert.FromBase64String(iv_base64);
                byte[] cipher_text_bytes = Convert.FromBase64String(cipher_text_base64);
                byte[] hmac_bytes = Convert.FromBase64String(hmac_base64);
                var engine = new OaepEncoding(new RsaEngine(), new Sha256Digest());
                engine.Init(false, key);
                byte[] sessionKey = engine.ProcessBlock(enc_key, 0, enc_key.Length);
                if (verify)
                {
                    // The same session key authenticates iv followed by ct with HMAC-SHA256, and a
                    // mismatch throws before any decryption.
                    using (var hmac = new HMACSHA256(sessionKey))
                    using (var verifyms = new MemoryStream())
                    {
                        verifyms.Write(iv, 0, iv.Length);
                        verifyms.Write(cipher_text_bytes, 0, cipher_text_bytes.Length);
                        byte[] computedHmac = hmac.ComputeHash(verifyms.ToArray());
                        if (!BytesEqual(hmac_bytes, computedHmac))
                        {
                            throw new CryptographicException(StringTable.GetString325());
                        }
                    }
                }
                using (var aesManaged = Aes.Create())
                {
                    // Aes.Key accepts only 16, 24 or 32 bytes, so a session key of another length
                    // throws here.
                    aesManaged.Key = sessionKey;
                    aesManaged.IV = iv;
                    aesManaged.Mode = CipherMode.CBC;
                    aesManaged.Padding = PaddingMode.PKCS7;
                    using (var decryptor = aesManaged.CreateDecryptor())
                    {
                        byte[] plaintextBytes = decryptor.TransformFinalBlock(cipher_text_bytes, 0, cipher_text_bytes.Length);
                        return System.Text.Encoding.UTF8.GetString(plaintextBytes);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including missing JSON fields, bad base64, RSA or padding errors
                // and an HMAC mismatch, is rethrown as a plain Exception with a table prefix and
                // the original as inner exception.
                throw new Exception(StringTable.GetString326() + ex.Message, ex);
            }
        }

        public bool CheckExpiration(Dictionary<string, string> p)
        {
            // The date is parsed under current culture rules; a value without offset has Kind
            // Unspecified, which ToUniversalTime treats as local time. The license counts as
            // expired once that instant is at or before now, and each failed check prints its own
            // message before returning false.
            if (!p.TryGetValue(StringTable.GetString327(), out string j))
            {
                Console.WriteLine(StringTable.GetString328());
                return false;
            }
            if (!DateTime.TryParse(j, out DateTime k))
            {
                Console.WriteLine(StringTable.GetString329());
                return false;
            }
            if (k.ToUniversalTime() <= DateTime.UtcNow)
            {
                Console.WriteLine(StringTable.GetString330());
                return false;
            }
            return true;
        }

        public bool TryGetKeyField(Dictionary<string, string> p, out string j)
        {
            // j is null when the field is missing.
            if (!p.TryGetValue(StringTable.GetString331(), out j))
            {
                Console.WriteLine(StringTable.GetString332());
                return false;
            }
            return true;
        }

        public bool VerifyMachineId(Dictionary<string, string> p)
        {
            // Compared with the first loaded id only, ignoring case; with no ids loaded,
            // GetFirstMachineId throws LicenseException instead of this method returning false.
            string j = null;
            if (!p.TryGetValue(StringTable.GetString307(), out j))
            {
                Console.WriteLine(StringTable.GetString333());
                return false;
            }
            if (!string.Equals(GetFirstMachineId(), j, StringComparison.OrdinalIgnoreCase))
            {
                Console.WriteLine(StringTable.GetString334());
                return false;
            }
            return true;
        }

        public bool VerifyInstanceSalt(Dictionary<string, string> p)
        {
            if (!p.TryGetValue(StringTable.GetString335(), out string j))
            {
                Console.WriteLine(StringTable.GetString336());
                return false;
            }
            // Compares against the combined instance salt, constructor argument plus globalSalt,
            // ignoring case.
            if (!string.Equals(instanceSalt, j, StringComparison.OrdinalIgnoreCase))
            {
                Console.WriteLine(StringTable.GetString337());
                return false;
            }
            return true;
        }

        public bool MeetsRequiredType(ChannelStatus p, ChannelStatus j)
        {
            // Evaluates to true when p is Done, whatever j is, or when p equals j; so Done meets
            // any requirement and Busy meets only Busy.
            return (p != ChannelStatus.Waiting && p != ChannelStatus.Ready && p == ChannelStatus.Done) || p == j;
        }

        private static bool BytesEqual(byte[] p, byte[] j)
        {
            // After the length check, every byte pair is compared without leaving early, so the
            // loop time does not depend on where the first difference sits.
            if (p.Length != j.Length) return false;
            bool result = true;
            for (int i = 0; i < p.Length; i++)
            {
                result &= (p[i] == j[i]);
            }
            return result;
        }

        /// <summary>
        /// Lisansın geçerli olduğu tarihi lisans dosyasından alır.
        /// </summary>
        /// <param name="p">Lisans dosyasının yolu</param>
        /// <returns>Lisansın geçerli olduğu tarih veya null</returns>
        public DateTime? ReadExpirationDate(string p)
        {
            // Goes through the full signature and decryption path; a deserialization error, a
            // missing field or an unparsable date gives null.
            string data = LoadLicenseFile(p);
            if (!Net2Base.WebSocket.Ext.IsNullOrEmpty(data))
            {
                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                try
                {
                    Dictionary<string, string> keyData = serializer.Deserialize<Dictionary<string, string>>(data);
                    if (keyData.ContainsKey(StringTable.GetString327()) && DateTime.TryParse(keyData[StringTable.GetString327()], out DateTime dateTime))
                    {
                        return dateTime;
                    }
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }

        public string ReadLicensedField(string p)
        {
            // Three outcomes: an empty string when the file yields no data, the field value when
            // present, and null when the field is missing or the JSON cannot be read as string
            // pairs.
            string data = LoadLicenseFile(p);
            if (string.IsNullOrWhiteSpace(data))
            {
                Console.WriteLine(StringTable.GetString288());
                return string.Empty;
            }
            try
            {
                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                Dictionary<string, string> keyData = serializer.Deserialize<Dictionary<string, string>>(data);
                if (this.TryGetKeyField(keyData, out string j))
                {
                    return j;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(StringTable.GetString338() + ex.Message);
                return null;
            }
            return null;
        }
    }
}
