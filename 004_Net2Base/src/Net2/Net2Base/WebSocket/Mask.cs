/*
 * WebSocket frame MASK bit: On means the payload is masked with a masking key.
 */
namespace Net2Base.WebSocket {
  internal enum Mask : byte {
    Off = 0x0,
    On = 0x1
  }
}
