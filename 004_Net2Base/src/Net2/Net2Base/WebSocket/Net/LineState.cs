/*
 * Line-ending tracking state: nothing seen, CR seen, or LF seen.
 */
namespace Net2Base.WebSocket.Net {
  internal enum LineState {
    None,
    Cr,
    Lf
  }
}
