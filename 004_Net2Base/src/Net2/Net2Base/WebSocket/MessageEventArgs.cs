using System;

namespace Net2Base.WebSocket {
  /// <summary>
  /// Represents the event data for the WebSocketBehavior.OnMessage event.
  /// </summary>
  public class MessageEventArgs : EventArgs {
  }
}
