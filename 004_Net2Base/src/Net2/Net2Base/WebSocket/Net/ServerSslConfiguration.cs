using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace Net2Base.WebSocket.Net {
  /// <summary>
  /// Stores the parameters for the SslStream of the server (those of the WebSocketSharp-netstandard server).
  /// </summary>
  public class ServerSslConfiguration {
    private readonly WebSocketSharp.Net.ServerSslConfiguration _config;

    internal ServerSslConfiguration(WebSocketSharp.Net.ServerSslConfiguration config) {
      _config = config;
    }

    public X509Certificate2 ServerCertificate {
      get { return _config.ServerCertificate; }
      set { _config.ServerCertificate = value; }
    }

    public SslProtocols EnabledSslProtocols {
      get { return _config.EnabledSslProtocols; }
      set { _config.EnabledSslProtocols = value; }
    }
  }
}
