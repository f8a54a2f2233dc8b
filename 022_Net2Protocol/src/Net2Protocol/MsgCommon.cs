namespace Net2Com.Net2Protocol {
    public class MsgCommon {

        public const byte START = 0xFE;
        public const byte END = 0xFF;
        /// <summary>
        /// One START, four address bytes, one CRC and one END.
        /// </summary>
        public const int FRAMING_SIZE = 7;      // Number of framing bytes around payload
    }
}
