/*
 * Adds nothing to HttpStatusException, so OnRequest reports it with its given status code.
 */
using Net2Base.WebSocket.Net;

namespace App.ServerHost
{
	public class HttpErrorException : HttpStatusException
	{
		public HttpErrorException(HttpStatusCode statusCode, string message) : base(statusCode, message)
		{
		}
	}
}
