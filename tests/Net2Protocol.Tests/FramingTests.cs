using System.Collections.Generic;
using System.Net;
using Net2Com.Net2Protocol;
using Xunit;

namespace Net2Protocol.Tests
{
    public class FramingTests
    {
        private static List<object[]> Parse(byte[] data, int sourceModule = 7)
        {
            var received = new List<object[]>();
            var parser = new MsgParser(sourceModule);
            parser.MsgHandler = (source, target, payload) => received.Add(new object[] { source, target, payload });
            parser.FeedData(data, data.Length);
            return received;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FramedMessageIsReadBackWithAddressAndPayload(bool doubleStart)
        {
            byte[] payload = { 0x10, 0x20, 0x63, 0x00 };
            byte[] frame = new MsgBuilder(1234567, doubleStart).FramePayLoad(payload);

            Assert.Equal(MsgCommon.START, frame[0]);
            Assert.Equal(MsgCommon.END, frame[frame.Length - 1]);
            // Junk before the frame and a frame split over two reads are handled
            var parser = new MsgParser(7);
            var received = new List<object[]>();
            parser.MsgHandler = (source, target, data) => received.Add(new object[] { source, target, data });
            byte[] junk = { 0x01, MsgCommon.END };
            parser.FeedData(junk, junk.Length);
            parser.FeedData(frame, 3);
            Assert.Empty(received);
            parser.FeedData(new List<byte>(frame).GetRange(3, frame.Length - 3).ToArray(), frame.Length - 3);

            Assert.Single(received);
            Assert.Equal(7, received[0][0]);
            Assert.Equal(1234567, received[0][1]);
            Assert.Equal(payload, (byte[])received[0][2]);
        }

        [Fact]
        public void FrameWithBadCrcOrEndByteIsRefused()
        {
            byte[] frame = new MsgBuilder(42).FramePayLoad(new byte[] { 1, 2, 3 });
            byte[] badCrc = (byte[])frame.Clone();
            badCrc[badCrc.Length - 2] = (byte)((badCrc[badCrc.Length - 2] + 1) % 100);
            Assert.Empty(Parse(badCrc));

            byte[] badEnd = (byte[])frame.Clone();
            badEnd[badEnd.Length - 1] = 0x00;
            Assert.Empty(Parse(badEnd));
        }

        [Fact]
        public void CrcIsByteSumModulo100()
        {
            Assert.Equal(50, Utils.CalcCRC(new byte[] { 99, 99, 52 }));
            Assert.Equal(3, Utils.CalcCRC(new byte[] { 200, 1, 2 }, 1));
        }

        [Fact]
        public void ModuleNumberMapsToNet2AddressAndBack()
        {
            Assert.Equal(new byte[] { 1, 23, 45, 67 }, Utils.CalcModuleNumberBytes(1234567));
            Assert.Equal(1234567, Utils.CalcModuleNumber(new byte[] { 9, 1, 23, 45, 67 }, 1));

            IPAddress ip = Utils.CalcIPFromModuleNumber(0x12ABCD);
            Assert.Equal(IPAddress.Parse("fe80::20b:d6ff:fe12:abcd"), ip);
            Assert.True(Utils.IsValidNet2IPv6(ip));
            Assert.Equal(0x12ABCD, Utils.CalcModuleNumberFromIP(ip));
            Assert.False(Utils.IsValidNet2IPv6(IPAddress.Parse("fe80::1")));
            Assert.ThrowsAny<System.Exception>(() => Utils.CalcModuleNumberBytes(16777216));
        }

        [Fact]
        public void CardNumberMarkIIKeepsEightDigitsAfterTheFirst()
        {
            Assert.Equal(12345678, Utils.CalcCardNumberMarkII(new byte[] { 0x01, 0x23, 0x45, 0x67, 0x89 }));
        }
    }
}
