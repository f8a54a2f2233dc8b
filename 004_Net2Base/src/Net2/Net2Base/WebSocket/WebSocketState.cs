namespace Net2Base.WebSocket {
  /// <summary>
  /// Indicates the state of the WebSocket connection.
  /// </summary>
  /// <remarks>
  /// The values of this enumeration are defined in the Section 4.1 of
  /// <see href="http://tools.ietf.org/html/draft-ietf-hybi-thewebsocketprotocol-13#section-4.1">
  /// The WebSocket Protocol</see>.
  /// </remarks>
  public enum WebSocketState : ushort {
    /// <summary>
    /// Equivalent to numeric value 0. Indicates that the connection has not yet been established.
    /// </summary>
    Connecting,
    /// <summary>
    /// Equivalent to numeric value 1. Indicates that the connection has been established,
    /// and the communication is possible.
    /// </summary>
    Open,
    /// <summary>
    /// Equivalent to numeric value 2. Indicates that the connection is going through the closing handshake,
    /// or the close method has been invoked.
    /// </summary>
    Closing,
    /// <summary>
    /// Equivalent to numeric value 3. Indicates that the connection has been closed or could not be opened.
    /// </summary>
    Closed
  }
}
