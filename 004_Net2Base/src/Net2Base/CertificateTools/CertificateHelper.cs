/*
 * Creates and reads a self-signed RSA certificate in the local machine's personal store, found by
 * a subject name. GetPublicKeyPem first makes sure the certificate exists, generating and storing
 * one with BouncyCastle if no subject matches, then exports its public key as PEM. GetPrivateKey
 * only looks the certificate up and converts its private key to BouncyCastle form, so it throws
 * unless the certificate was created or installed beforehand. Every lookup matches the subject
 * against a string-table prefix plus the name, ignoring case, and takes the first match.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using App.Strings;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Prng;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace CertificateTools
{
    public static class CertificateHelper
    {
        /// <summary>
        /// Opens the store read-only and looks for a subject equal to the prefix plus subjectName,
        /// ignoring case. CreateCertificate is called only when none is found, so repeated calls
        /// don't add duplicates. The read-only store is disposed before creation, which reopens the
        /// store for writing.
        /// </summary>
        private static void EnsureCertificate(string subjectName, int keySize = 2048)
        {
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2 existing = store.Certificates.OfType<X509Certificate2>()
                    .FirstOrDefault(certificate => string.Equals(certificate.Subject, StringTable.GetString279() + subjectName, StringComparison.OrdinalIgnoreCase));
                if (existing != null)
                {
                    Console.WriteLine(StringTable.GetString277() + subjectName + StringTable.GetString278());
                    return;
                }
            }
            CreateCertificate(subjectName, keySize);
        }

        /// <summary>
        /// Builds a self-signed certificate: issuer and subject are the same name, and the
        /// certificate is signed with its own new private key. One SecureRandom feeds key
        /// generation, the serial number, signing and the PKCS#12 save.
        /// </summary>
        private static void CreateCertificate(string subjectName, int keySize)
        {
            SecureRandom random = new SecureRandom(new CryptoApiRandomGenerator());
            RsaKeyPairGenerator keyPairGenerator = new RsaKeyPairGenerator();
            keyPairGenerator.Init(new KeyGenerationParameters(random, keySize));
            AsymmetricCipherKeyPair keyPair = keyPairGenerator.GenerateKeyPair();

            X509V3CertificateGenerator certificateGenerator = new X509V3CertificateGenerator();
            X509Name name = new X509Name(StringTable.GetString279() + subjectName);
            // The serial is a random integer from 1 up to long.MaxValue, so it is never zero or
            // negative.
            BigInteger serialNumber = Org.BouncyCastle.Utilities.BigIntegers.CreateRandomInRange(BigInteger.One, BigInteger.ValueOf(long.MaxValue), random);
            certificateGenerator.SetSerialNumber(serialNumber);
            certificateGenerator.SetIssuerDN(name);
            certificateGenerator.SetSubjectDN(name);
            // Validity starts at midnight UTC of the current day, not at the current time, and
            // runs 100 years. For example, a certificate created at 15:30 UTC gets a NotBefore of
            // 00:00 that day.
            certificateGenerator.SetNotBefore(DateTime.UtcNow.Date);
            certificateGenerator.SetNotAfter(DateTime.UtcNow.Date.AddYears(100));
            certificateGenerator.SetPublicKey(keyPair.Public);

            // The signature algorithm name comes from the string table, and the new private key
            // does the signing.
            ISignatureFactory signatureFactory = new Asn1SignatureFactory(StringTable.GetString280(), keyPair.Private, random);
            Org.BouncyCastle.X509.X509Certificate certificate = certificateGenerator.Generate(signatureFactory);

            // The certificate and the key go under the same alias, with the certificate as the
            // key's chain, so the PFX carries the pair together.
            Pkcs12Store pkcs12Store = new Pkcs12StoreBuilder().Build();
            X509CertificateEntry certificateEntry = new X509CertificateEntry(certificate);
            pkcs12Store.SetCertificateEntry(subjectName, certificateEntry);
            pkcs12Store.SetKeyEntry(subjectName, new AsymmetricKeyEntry(keyPair.Private), new X509CertificateEntry[] { certificateEntry });

            byte[] pfxBytes;
            using (MemoryStream stream = new MemoryStream())
            {
                // Saved with an empty password; the X509Certificate2 constructor below passes
                // string.Empty to match.
                pkcs12Store.Save(stream, new char[0], random);
                pfxBytes = stream.ToArray();
            }

            // MachineKeySet puts the private key in the machine key store, and PersistKeySet keeps
            // it there after this object is gone, so the stored certificate keeps its key.
            // Exportable lets the private parameters be exported later by GetPrivateKey.
            X509Certificate2 storeCertificate = new X509Certificate2(pfxBytes, string.Empty,
                X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(storeCertificate);
            }
            Console.WriteLine(StringTable.GetString277() + subjectName + StringTable.GetString281());
        }

        /// <summary>
        /// Returns PEM text of the certificate's RSA public key, creating the certificate first
        /// when needed. Throws if no matching subject is found even after that step.
        /// </summary>
        public static string GetPublicKeyPem(string subjectName)
        {
            EnsureCertificate(subjectName, 2048);
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2 certificate = store.Certificates.OfType<X509Certificate2>()
                    .FirstOrDefault(candidate => candidate.Subject.Equals(StringTable.GetString279() + subjectName, StringComparison.OrdinalIgnoreCase));
                if (certificate == null)
                {
                    throw new Exception(StringTable.GetString282() + subjectName + StringTable.GetString283());
                }
                using (RSA rsa = certificate.GetRSAPublicKey())
                {
                    // Converts the .NET RSA public key into BouncyCastle parameters so that
                    // PemWriter can serialize it.
                    RsaKeyParameters publicKey = DotNetUtilities.GetRsaPublicKey(rsa);
                    using (StringWriter writer = new StringWriter())
                    {
                        PemWriter pemWriter = new PemWriter(writer);
                        pemWriter.WriteObject(publicKey);
                        // Flushes before reading the StringWriter so that all of the PEM output is
                        // in the returned text.
                        pemWriter.Writer.Flush();
                        // Replaces every occurrence of one string-table text with another in the
                        // PEM output before returning it.
                        return writer.ToString().Replace(StringTable.GetString85(), StringTable.GetString155());
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the certificate without creating it. Throws if no subject matches, or if no RSA
        /// private key can be obtained from the certificate.
        /// </summary>
        public static AsymmetricKeyParameter GetPrivateKey(string subjectName)
        {
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2 certificate = store.Certificates.OfType<X509Certificate2>()
                    .FirstOrDefault(candidate => candidate.Subject.Equals(StringTable.GetString279() + subjectName, StringComparison.OrdinalIgnoreCase));
                if (certificate == null)
                {
                    throw new Exception(StringTable.GetString282() + subjectName + StringTable.GetString283());
                }
                RSA rsa = certificate.GetRSAPrivateKey();
                if (rsa == null)
                {
                    throw new Exception(StringTable.GetString284() + subjectName + StringTable.GetString285());
                }
                // Converting to a BouncyCastle pair needs the private parameters exported, which
                // the Exportable flag set in CreateCertificate allows. Only the private half is
                // returned.
                return DotNetUtilities.GetRsaKeyPair(rsa).Private;
            }
        }
    }
}
