namespace Net2Base.WebSocket {
  /// <summary>
  /// Provides a set of static methods for websocket-sharp (handed on to the package WebSocketSharp-netstandard).
  /// </summary>
  public static class Ext {
    public static bool IsNullOrEmpty(string value) {
      return WebSocketSharp.Ext.IsNullOrEmpty(value);
    }
  }
}
