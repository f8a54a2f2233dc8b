/*
 * Server lifecycle states Ready, Start, ShuttingDown and Stop, implicitly numbered 0 to 3.
 */
namespace Net2Base.WebSocket.Server {
  internal enum ServerState {
    Ready,
    Start,
    ShuttingDown,
    Stop
  }
}
