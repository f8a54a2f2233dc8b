using System;

namespace A
{
    // Failure of the ACU data generator, with the HTTP status the queryDb call answers
    public class StatusCodeException : Exception
    {
        private readonly Net2Base.WebSocket.Net.HttpStatusCode _code;

        public StatusCodeException(Net2Base.WebSocket.Net.HttpStatusCode code, string message) : base(message)
        {
            _code = code;
        }

        public Net2Base.WebSocket.Net.HttpStatusCode GetCode()
        {
            return _code;
        }
    }
}
