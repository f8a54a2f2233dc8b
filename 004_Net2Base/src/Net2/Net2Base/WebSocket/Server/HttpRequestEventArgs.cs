using System;
using Net2Base.WebSocket.Net;

namespace Net2Base.WebSocket.Server {
  /// <summary>
  /// Represents the event data for the HTTP request events of the HttpServer.
  /// </summary>
  public class HttpRequestEventArgs : EventArgs {
    internal HttpRequestEventArgs(WebSocketSharp.Server.HttpRequestEventArgs e) {
      Request = new HttpListenerRequest(e.Request);
      Response = new HttpListenerResponse(e.Response);
    }

    public HttpListenerRequest Request { get; private set; }

    public HttpListenerResponse Response { get; private set; }
  }
}
