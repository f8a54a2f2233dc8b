/*
 * Request parsing phase: reading the request line, then reading the headers.
 */
namespace Net2Base.WebSocket.Net {
  internal enum InputState {
    RequestLine,
    Headers
  }
}
