namespace Net2Base.WebSocket {
  /// <summary>
  /// Specifies the byte order.
  /// </summary>
  public enum ByteOrder {
    /// <summary>
    /// Specifies little endian.
    /// </summary>
    Little,
    /// <summary>
    /// Specifies big endian.
    /// </summary>
    Big
  }
}
