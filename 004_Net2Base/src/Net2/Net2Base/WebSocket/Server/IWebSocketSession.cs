using System;
using Net2Base.WebSocket.Net.WebSockets;

namespace Net2Base.WebSocket.Server {
  /// <summary>
  /// Exposes the properties of a WebSocket session in a WebSocket service.
  /// </summary>
  public interface IWebSocketSession {
    #region Properties

    /// <summary>
    /// Gets the current state of the WebSocket connection for the session.
    /// </summary>
    /// <value>
    /// One of the <see cref="WebSocketState"/> enum values, indicates the current state of the connection.
    /// </value>
    WebSocketState ConnectionState { get; }

    /// <summary>
    /// Gets the information in the connection request to the WebSocket service.
    /// </summary>
    WebSocketContext Context { get; }

    /// <summary>
    /// Gets the unique ID of the session.
    /// </summary>
    /// <value>
    /// A <see cref="string"/> that represents the unique ID of the session.
    /// </value>
    string ID { get; }

    /// <summary>
    /// Gets the subprotocol for the session.
    /// </summary>
    /// <value>
    /// A <see cref="string"/> that represents the subprotocol for the session.
    /// </value>
    string Protocol { get; }

    /// <summary>
    /// Gets the time that the session has started.
    /// </summary>
    /// <value>
    /// A <see cref="DateTime"/> that represents the time that the session has started.
    /// </value>
    DateTime StartTime { get; }

    #endregion
  }
}
