/*
 * Exception carrying an HTTP status code; OnRequest writes that code to the response instead of
 * 500.
 */
using System;
using Net2Base.WebSocket.Net;

namespace App.ServerHost
{
	public class HttpStatusException : Exception
	{
		private HttpStatusCode m_statusCode;

		public HttpStatusCode StatusCode
		{
			get { return m_statusCode; }
		}

		public HttpStatusException(HttpStatusCode statusCode, string message) : base(message)
		{
			m_statusCode = statusCode;
		}
	}
}
