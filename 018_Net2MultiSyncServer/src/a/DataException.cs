using System;

namespace a
{
    public class DataException : Exception
    {
        public DataException(string message) : base(message)
        {
        }
    }
}
