namespace Net2Base.WebSocket.Net {
  /// <summary>
  /// Provides the credentials for the Basic authentication (a WebSocketSharp-netstandard credential).
  /// </summary>
  public class NetworkCredential : WebSocketSharp.Net.NetworkCredential {
    public NetworkCredential(string username, string password, string domain, params string[] roles)
      : base(username, password, domain, roles) {
    }
  }
}
