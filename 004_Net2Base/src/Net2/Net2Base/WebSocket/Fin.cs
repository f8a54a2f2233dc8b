/*
 * WebSocket frame FIN bit: More marks a frame that has more fragments to follow, Final marks the
 * last frame.
 */
namespace Net2Base.WebSocket {
  internal enum Fin : byte {
    More = 0x0,
    Final = 0x1
  }
}
