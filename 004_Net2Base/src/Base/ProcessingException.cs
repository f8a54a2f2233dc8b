/*
 * Exception carrying a message plus a settable flag that tells handlers whether the failure is
 * recoverable.
 */
using System;

namespace CertificateTools
{
    public class ProcessingException : Exception
    {
        private bool isRecoverable;

        #region IsRecoverable

        public bool IsRecoverable
        {
            get { return isRecoverable; }
            set { isRecoverable = value; }
        }

        #endregion

        #region Constructors

        #region ProcessingException

        /// <summary>
        /// IsRecoverable keeps its default of false here; the flag can still be set later through
        /// the property.
        /// </summary>
        public ProcessingException(string message) : base(message)
        {
        }

        #endregion

        #region ProcessingException

        public ProcessingException(string message, bool isRecoverable) : base(message)
        {
            IsRecoverable = isRecoverable;
        }

        #endregion

        #endregion
    }
}
