/*
 * Builds outgoing frames for one target module: a START byte (two when doubleStart is set), the
 * four module-address bytes fixed at construction, the payload, a CRC byte and an END byte.
 * FramePayLoad keeps no state between calls.
 */
using System;

namespace Net2Com.Net2Protocol {

    // A tool for building messages (assembling payload and framing)
    public class MsgBuilder {

        private byte[] targetModuleAddressBytes;    // Where to send messages to
        private bool doubleStart;                   // When true, uses 254,254 as message start

        public MsgBuilder(int targetModule, bool doubleStart = false) {
            targetModuleAddressBytes = Utils.CalcModuleNumberBytes(targetModule);
            this.doubleStart = doubleStart;
        }

        public byte[] FramePayLoad(byte[] payLoad) {
            // Length is the payload plus seven framing bytes, or eight with double start; a 3-byte
            // payload gives a 10-byte frame, or 11.
            byte[] message = new byte[payLoad.Length + (doubleStart ? MsgCommon.FRAMING_SIZE + 1 : MsgCommon.FRAMING_SIZE)];
            int j = 0;
            message[j++] = MsgCommon.START;
            if (doubleStart) message[j++] = MsgCommon.START;            // Send double start when required
            Array.Copy(targetModuleAddressBytes, 0, message, j, targetModuleAddressBytes.Length);
            j += targetModuleAddressBytes.Length;
            Array.Copy(payLoad, 0, message, j, payLoad.Length);
            j += payLoad.Length;
            // The CRC skips the start byte or bytes and covers the four address bytes plus the
            // payload.
            message[j++] = Utils.CalcCRC(message, doubleStart ? 2 : 1, payLoad.Length + 4);
            message[j++] = MsgCommon.END;

            if (j != message.Length) {
                throw new Exception("Programmer error: buffer byte sequence mismatch");
            }

            return message;
        }
    }
}
