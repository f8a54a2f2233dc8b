/*
 * Exception raised by the license code, carrying a fatal flag that defaults to true;
 * LicenseManager throws it as fatal when no machine ids were found.
 */
using System;

namespace CertificateTools
{
    public class LicenseException : Exception
    {
        private bool fatal;
        public bool GetFatal()
        {
            return this.fatal;
        }
        public void SetFatal(bool value)
        {
            this.fatal = value;
        }
        public LicenseException(string message, bool isFatal = true) : base(message)
        {
            this.SetFatal(isFatal);
        }
    }
}
