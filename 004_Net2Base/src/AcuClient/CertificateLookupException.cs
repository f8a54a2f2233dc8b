/*
 * Declares an exception type whose only constructor passes a message to Exception.
 */
using System;
using System.Security;
using System.Security.Cryptography.X509Certificates;

namespace AcuClient
{
    public class CertificateLookupException : Exception
    {
        public CertificateLookupException(string message) : base(message) { }

    }
}
