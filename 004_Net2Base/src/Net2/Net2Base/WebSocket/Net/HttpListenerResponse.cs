using System.IO;

namespace Net2Base.WebSocket.Net {
  /// <summary>
  /// Represents an HTTP response to a request (a WebSocketSharp-netstandard response).
  /// </summary>
  public sealed class HttpListenerResponse {
    private readonly WebSocketSharp.Net.HttpListenerResponse _response;

    internal HttpListenerResponse(WebSocketSharp.Net.HttpListenerResponse response) {
      _response = response;
    }

    public int StatusCode {
      get { return _response.StatusCode; }
      set { _response.StatusCode = value; }
    }

    public string ContentType {
      get { return _response.ContentType; }
      set { _response.ContentType = value; }
    }

    public bool SendChunked {
      get { return _response.SendChunked; }
      set { _response.SendChunked = value; }
    }

    public long ContentLength64 {
      get { return _response.ContentLength64; }
      set { _response.ContentLength64 = value; }
    }

    public Stream OutputStream {
      get { return _response.OutputStream; }
    }

    public void Close() {
      _response.Close();
    }
  }
}
