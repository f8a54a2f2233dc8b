using System;

namespace AzureADXS.Logic
{
    public class AzureException : Exception
    {
        public AzureException(string message) : base(message)
        {
        }

        public AzureException(string format, params object[] args) : base(string.Format(format, args))
        {
        }
    }
}
