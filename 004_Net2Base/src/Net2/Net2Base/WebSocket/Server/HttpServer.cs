using System;
using System.Security.Principal;
using Net2Base.WebSocket.Net;

namespace Net2Base.WebSocket.Server {
  /// <summary>
  /// Provides a simple HTTP server that allows to accept the WebSocket connection requests;
  /// the work is handed on to the HttpServer of WebSocketSharp-netstandard.
  /// </summary>
  public class HttpServer {
    private readonly WebSocketSharp.Server.HttpServer _server;
    private Func<IIdentity, NetworkCredential> _finder;

    public HttpServer(System.Net.IPAddress address, int port, bool secure) {
      _server = new WebSocketSharp.Server.HttpServer(address, port, secure);
    }

    public ServerSslConfiguration SslConfiguration {
      get { return new ServerSslConfiguration(_server.SslConfiguration); }
    }

    public AuthenticationSchemes AuthenticationSchemes {
      get { return (AuthenticationSchemes)_server.AuthenticationSchemes; }
      set { _server.AuthenticationSchemes = (WebSocketSharp.Net.AuthenticationSchemes)value; }
    }

    public string Realm {
      get { return _server.Realm; }
      set { _server.Realm = value; }
    }

    public Func<IIdentity, NetworkCredential> UserCredentialsFinder {
      get { return _finder; }
      set { _finder = value; _server.UserCredentialsFinder = value; }
    }

    /// <summary>Adds a handler of the HTTP GET requests (OnGet).</summary>
    public void C(EventHandler<HttpRequestEventArgs> handler) {
      _server.OnGet += (sender, e) => handler(this, new HttpRequestEventArgs(e));
    }

    /// <summary>Adds a handler of the HTTP POST requests (OnPost).</summary>
    public void F(EventHandler<HttpRequestEventArgs> handler) {
      _server.OnPost += (sender, e) => handler(this, new HttpRequestEventArgs(e));
    }

    public void AddWebSocketService<TBehavior>(string path) where TBehavior : WebSocketBehavior, new() {
      _server.AddWebSocketService<WebSocketBehavior.Session<TBehavior>>(path);
    }

    public void Start() {
      _server.Start();
    }

    public void Stop() {
      _server.Stop();
    }
  }
}
