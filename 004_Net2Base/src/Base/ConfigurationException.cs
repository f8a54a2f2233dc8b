/*
 * Declares two exception types that only pass a message straight through to the Exception
 * constructor.
 */
using System;

namespace CertificateTools
{
    #region

    public class ConfigurationException : Exception
    {
        public ConfigurationException(string message) : base(message)
        {
        }
    }

    #endregion

    #region

    public class ImportException : Exception
    {
        public ImportException(string message) : base(message)
        {
        }
    }

    #endregion
}
