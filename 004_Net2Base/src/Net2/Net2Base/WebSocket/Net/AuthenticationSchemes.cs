namespace Net2Base.WebSocket.Net {
  /// <summary>
  /// Specifies the authentication scheme for the server.
  /// </summary>
  public enum AuthenticationSchemes {
    /// <summary>
    /// Equivalent to numeric value 0. Indicates anonymous.
    /// </summary>
    None,
    /// <summary>
    /// Equivalent to numeric value 1. Indicates digest authentication. Digest authentication is defined in RFC 2069.
    /// </summary>
    Digest,
    /// <summary>
    /// Equivalent to numeric value 8. Indicates basic authentication. Basic authentication is defined in RFC 2617.
    /// </summary>
    Basic = 8,
    /// <summary>
    /// Equivalent to numeric value 32768. Indicates anonymous.
    /// </summary>
    Anonymous = 1 << 15
  }
}
