using System;
using System.IO;

namespace Net2Base.WebSocket.Net {
  /// <summary>
  /// Represents an incoming HTTP request (a WebSocketSharp-netstandard request).
  /// </summary>
  public sealed class HttpListenerRequest {
    private readonly WebSocketSharp.Net.HttpListenerRequest _request;

    internal HttpListenerRequest(WebSocketSharp.Net.HttpListenerRequest request) {
      _request = request;
    }

    public string HttpMethod {
      get { return _request.HttpMethod; }
    }

    public string RawUrl {
      get { return _request.RawUrl; }
    }

    public Uri Url {
      get { return _request.Url; }
    }

    public Stream InputStream {
      get { return _request.InputStream; }
    }
  }
}
