using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Net2Com.Net2Protocol;

namespace Net2Com.Net2Entry
{
    public interface INet2EntryAccessHandler
    {
        bool OnCard(int readerId, short readerType, int cardNo);
        bool OnPin(int readerId, short readerType, int pin);
        bool OnIntercom(int readerId, int calleeId, string message);
    }

    // The Net2 Entry panels' side: panels connect over TCP to address:port and send frames (Net2Protocol framing) carrying their own
    // address, with the payload 'C' readerType card (5 BCD bytes) | 'P' readerType PIN (4 base-100 bytes) | 'I' callee (4 base-100 bytes) text.
    // The answer is 'A' 1|0 (let through or not); 'S' 1|0 opens or closes a panel's door.
    public class Net2EntryService
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Net2EntryService));
        public INet2EntryAccessHandler Net2EntryAccessHandler;
        public int PinLength = 4;
        private readonly TcpListener listener;
        private readonly Dictionary<int, NetworkStream> panels = new Dictionary<int, NetworkStream>();
        private volatile bool running;

        public Net2EntryService(string address, int port)
        {
            listener = new TcpListener(IPAddress.Parse(address), port);
        }

        public void Start()
        {
            running = true;
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            running = false;
            listener.Stop();
            lock (panels)
            {
                foreach (NetworkStream stream in panels.Values) stream.Close();
                panels.Clear();
            }
        }

        public void SetState(int entry, bool open)
        {
            Send(entry, new byte[] { (byte)'S', (byte)(open ? 1 : 0) });
        }

        private void Accept()
        {
            while (running)
            {
                try
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
                catch (Exception ex)
                {
                    if (running) log.Warn("Net2 Entry: " + ex.Message);
                }
            }
        }

        private void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            MsgParser parser = new MsgParser(0);
            parser.MsgHandler = (own, panel, payload) =>
            {
                lock (panels) panels[panel] = stream;
                Send(panel, new byte[] { (byte)'A', (byte)(Handle(panel, payload) ? 1 : 0) });
            };
            byte[] buffer = new byte[256];
            try
            {
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0) parser.FeedData(buffer, read);
            }
            catch (Exception ex)
            {
                log.Debug("Net2 Entry connection closed: " + ex.Message);
            }
            client.Close();
        }

        private bool Handle(int panel, byte[] payload)
        {
            if (Net2EntryAccessHandler == null || payload.Length < 2) return false;
            switch ((char)payload[0])
            {
                case 'C':
                    return Net2EntryAccessHandler.OnCard(panel, payload[1], Utils.CalcCardNumberMarkII(payload, 2));
                case 'P':
                    int pin = Utils.CalcModuleNumber(payload, 2);
                    return pin.ToString().Length <= PinLength && Net2EntryAccessHandler.OnPin(panel, payload[1], pin);
                case 'I':
                    return Net2EntryAccessHandler.OnIntercom(panel, Utils.CalcModuleNumber(payload, 1), Encoding.ASCII.GetString(payload, 5, payload.Length - 5));
            }
            return false;
        }

        private void Send(int panel, byte[] payload)
        {
            NetworkStream stream;
            lock (panels)
            {
                if (!panels.TryGetValue(panel, out stream)) return;
            }
            byte[] frame = new MsgBuilder(panel).FramePayLoad(payload);
            try
            {
                lock (stream) stream.Write(frame, 0, frame.Length);
            }
            catch (Exception ex)
            {
                log.Warn("Net2 Entry " + panel + ": " + ex.Message);
            }
        }
    }
}
