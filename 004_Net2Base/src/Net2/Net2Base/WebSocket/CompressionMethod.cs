namespace Net2Base.WebSocket {
  /// <summary>
  /// Specifies the compression method used to compress a message on the WebSocket connection.
  /// </summary>
  /// <remarks>
  /// The values of this enumeration are defined in
  /// <see href="http://tools.ietf.org/html/draft-ietf-hybi-thewebsocketprotocol-13#section-9.1">
  /// Compression Extensions for WebSocket</see>.
  /// </remarks>
  public enum CompressionMethod : byte {
    /// <summary>
    /// Specifies non compression.
    /// </summary>
    None,
    /// <summary>
    /// Specifies DEFLATE.
    /// </summary>
    Deflate
  }
}
