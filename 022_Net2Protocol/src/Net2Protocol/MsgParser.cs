/*
 * Reassembles frames from a byte stream. FeedData appends bytes to a buffer, then repeatedly cuts
 * out the span from the first START to the first END and hands it to handleMsg. handleMsg checks
 * the size and CRC and passes the payload to MsgHandler. Bytes of an incomplete frame stay
 * buffered for the next call, and failures are logged rather than thrown to the caller.
 */
using System;

namespace Net2Com.Net2Protocol {

    public class MsgParser {

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(MsgParser));

        private int sourceModule;
        private byte[] buffer = new byte[0];
        public MsgHandlerType MsgHandler;

        public MsgParser(int sourceModule) {
            this.sourceModule = sourceModule;
        }

        // Add data and trigger handling of message (if any)
        public void FeedData(byte[] data, int length) {
            int oldLength = buffer.Length;
            Array.Resize(ref buffer, buffer.Length + length);
            Array.Copy(data, 0, buffer, oldLength, length);     // Append data to local buffer

            while (true) {    // Handle all the requests that come in
                int start = Array.IndexOf(buffer, MsgCommon.START);
                int end = Array.IndexOf(buffer, MsgCommon.END);
                if (start < 0 || end < 0) break;                // Haven't got a full message yet 

                // An END before any START closes no frame held here, so everything through it is
                // discarded; a buffer beginning 0xFF,0xFE drops one byte.
                if (end < start) {                              // Clear old junk
                    dropLeader(end + 1);
                    continue;
                }
                // Skipping the first of two START bytes makes every frame begin with a single
                // START, which the fixed offsets in handleMsg rely on.
                if (start < buffer.Length - 1 && buffer[start + 1] == MsgCommon.START) start++;        // Special case when we have a double start

                // Now we have a full message
                byte[] message = new byte[end + 1 - start];
                Array.Copy(buffer, start, message, 0, message.Length);
                handleMsg(message);
                dropLeader(end + 1);
            }
        }
        private void dropLeader(int newStart) {
            if (newStart >= buffer.Length) {
                buffer = new byte[0];
                return;
            }
            byte[] remainder = new byte[buffer.Length - newStart];
            Array.Copy(buffer, newStart, remainder, 0, remainder.Length);
            buffer = remainder;
        }

        private void handleMsg(byte[] message) {
            logger.Debug("Raw message: " + Utils.ToHex(message));
            try {
                if (message.Length <= MsgCommon.FRAMING_SIZE) throw new Exception("Illegal message size: " + message.Length);
                int sourceModuleAddress = Utils.CalcModuleNumber(message, 1);
                byte crcSuppliedInMessage = message[message.Length - 2];
                // The CRC covers indices 1 through length-3, which are the address and payload
                // bytes without START, CRC or END; in a 10-byte frame that is bytes 1 to 7.
                byte calculatedCRC = Utils.CalcCRC(message, 1, 
                                                            message.Length - 1 - 2);
                if (crcSuppliedInMessage != calculatedCRC) throw new Exception("CRC error");
                byte[] payload = new byte[message.Length - MsgCommon.FRAMING_SIZE];
                Array.Copy(message, 5, payload, 0, payload.Length);
                if (MsgHandler != null) {
                    try {
                        // The first argument is the module given to the constructor, and the
                        // second is decoded from frame bytes 1 to 4.
                        MsgHandler(sourceModule, sourceModuleAddress, payload);
                    } catch (Exception e) {
                        logger.Error("Error in MsgHandler:", e);
                    }
                }
            } catch (Exception e) {
                logger.Error("Error handling message: ", e);
            }
        }
    }
}
