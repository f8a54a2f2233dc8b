using System;

namespace Net2Base.WebSocket {
  /// <summary>
  /// Represents the event data for the WebSocketBehavior.OnClose event.
  /// </summary>
  public class CloseEventArgs : EventArgs {
  }
}
