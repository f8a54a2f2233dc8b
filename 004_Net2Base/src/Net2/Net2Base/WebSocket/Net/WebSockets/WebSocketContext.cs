namespace Net2Base.WebSocket.Net.WebSockets {
  /// <summary>
  /// Exposes the properties used to access the information in a WebSocket handshake request.
  /// </summary>
  public abstract class WebSocketContext {
  }
}
