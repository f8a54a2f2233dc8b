/*
 * Exception carrying a database error message thrown by MySqlDatabase.
 */
using System;

namespace CertificateTools
{
    public class DatabaseException : Exception
    {
        public DatabaseException(string message) : base(message) { }
    }
}
