using System;
using System.Net;

namespace Net2WebAPI.DAOs
{
    public class ApiHttpException : Exception
    {
        private readonly HttpStatusCode _statusCode;

        public ApiHttpException(HttpStatusCode statusCode, string message) : base(message)
        {
            _statusCode = statusCode;
        }

        public HttpStatusCode GetHttpStatusCode()
        {
            return _statusCode;
        }
    }
}
