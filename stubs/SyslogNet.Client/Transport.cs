// Stand-in for SyslogNet.Client.Transport: the UDP sender (one datagram per message) and the TCP sender
// (octet-counting framing of RFC 6587, "LEN SP MSG") that 023_Net2SysLogApp creates.
namespace SyslogNet.Client.Transport
{
    using SyslogNet.Client.Serialization;
    using System;
    using System.IO;
    using System.Net.Sockets;
    using System.Text;

    public interface ISyslogMessageSender : IDisposable
    {
        void Send(SyslogMessage message, ISyslogMessageSerializer serializer);
    }

    public class SyslogUdpSender : ISyslogMessageSender
    {
        private readonly UdpClient udpClient;

        public SyslogUdpSender(string hostname, int port)
        {
            udpClient = new UdpClient(hostname, port);
        }

        public void Send(SyslogMessage message, ISyslogMessageSerializer serializer)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(message, stream);
                udpClient.Send(stream.GetBuffer(), (int)stream.Length);
            }
        }

        public void Dispose()
        {
            udpClient.Close();
        }
    }

    public class SyslogTcpSender : ISyslogMessageSender
    {
        private readonly string hostname;
        private readonly int port;
        private TcpClient tcpClient;
        private Stream transportStream;

        public SyslogTcpSender(string hostname, int port, bool shouldAutoConnect)
        {
            this.hostname = hostname;
            this.port = port;
            if (shouldAutoConnect)
            {
                Connect();
            }
        }

        private void Connect()
        {
            tcpClient = new TcpClient(hostname, port);
            transportStream = tcpClient.GetStream();
        }

        public void Send(SyslogMessage message, ISyslogMessageSerializer serializer)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(message, stream);
                byte[] length = Encoding.ASCII.GetBytes(stream.Length + " ");
                transportStream.Write(length, 0, length.Length);
                transportStream.Write(stream.GetBuffer(), 0, (int)stream.Length);
                transportStream.Flush();
            }
        }

        public void Dispose()
        {
            if (tcpClient != null)
            {
                tcpClient.Close();
            }
        }
    }
}
