using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using Net2Suite.Tests;

namespace Net2SysLog.Tests
{
    // A syslog receiver on 127.0.0.1: UDP datagrams, or TCP frames "LEN SP MSG" (RFC 6587 octet counting).
    internal sealed class SyslogReceiver : IDisposable
    {
        private readonly List<string> messages = new List<string>();
        private readonly UdpClient udp;
        private readonly TcpListener tcp;
        private readonly Thread thread;
        public readonly int Port;

        public SyslogReceiver(bool useUdp)
        {
            if (useUdp)
            {
                udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
                Port = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
                thread = new Thread(ReceiveUdp) { IsBackground = true };
            }
            else
            {
                tcp = new TcpListener(IPAddress.Loopback, 0);
                tcp.Start();
                Port = ((IPEndPoint)tcp.LocalEndpoint).Port;
                thread = new Thread(ReceiveTcp) { IsBackground = true };
            }
            thread.Start();
        }

        private void Add(byte[] data, int offset, int count)
        {
            lock (messages) messages.Add(Encoding.UTF8.GetString(data, offset, count).Replace("\uFEFF", ""));
        }

        private void ReceiveUdp()
        {
            try
            {
                IPEndPoint from = null;
                while (true)
                {
                    byte[] data = udp.Receive(ref from);
                    Add(data, 0, data.Length);
                }
            }
            catch (Exception) { }
        }

        private void ReceiveTcp()
        {
            try
            {
                using (TcpClient client = tcp.AcceptTcpClient())
                using (Stream stream = client.GetStream())
                {
                    while (true)
                    {
                        int length = 0, b;
                        while ((b = stream.ReadByte()) != ' ')
                        {
                            if (b < 0) return;
                            length = length * 10 + (b - '0');
                        }
                        byte[] frame = new byte[length];
                        for (int read = 0; read < length; )
                        {
                            int n = stream.Read(frame, read, length - read);
                            if (n <= 0) return;
                            read += n;
                        }
                        Add(frame, 0, length);
                    }
                }
            }
            catch (Exception) { }
        }

        // Waits until at least count messages arrived (slower under a full test run's load), then for quietMs more; returns
        // all that arrived.
        public List<string> Collect(int count, int quietMs = 1500)
        {
            TestRig.WaitFor(() => Snapshot().Count >= count, 120);
            Thread.Sleep(quietMs);
            return Snapshot();
        }

        public List<string> Snapshot()
        {
            lock (messages) return new List<string>(messages);
        }

        public void Dispose()
        {
            if (udp != null) udp.Close();
            if (tcp != null) tcp.Stop();
        }
    }
}
