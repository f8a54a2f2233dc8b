/*
 * Stages of reading a chunked body: none, data, data ended, trailer and end.
 */
namespace Net2Base.WebSocket.Net {
    internal enum InputChunkState {
        None,
        Data,
        DataEnded,
        Trailer,
        End
    }
}
