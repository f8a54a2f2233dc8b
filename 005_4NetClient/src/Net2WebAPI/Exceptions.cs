/*
 * Defines the API exception base class and an MFA subclass. The subclass also carries the HTTP
 * status code and the ApiMFAChallenge payload, both fixed at construction because their setters
 * are private.
 */
using System;
using System.Net;

namespace Net2WebAPI
{
    public class ApiException : System.Exception
    {
        public ApiException( string message ) : base( message )
        {
        }
    }

    public class ApiMFAChallengeException : ApiException
    {
        public HttpStatusCode StatusCode { get; private set; }

        public ApiMFAChallengeException( HttpStatusCode statusCode, string message, DAOs.ApiMFAChallenge challenge ) : base( message )
        {
            StatusCode = statusCode;
            Challenge = challenge;
        }

        public DAOs.ApiMFAChallenge Challenge { get; private set; }
    }
}
