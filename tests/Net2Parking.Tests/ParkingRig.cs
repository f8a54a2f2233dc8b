using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using AcuClient;
using App.Callbacks;
using App.Grid;
using CertificateTools;
using log4net.Appender;
using log4net.Config;
using Net2Com.Net2Protocol;
using Net2Suite.Tests;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Net2Parking.Tests
{
    // The Net2 server stand-in with the car park seed (stubs/Net2Server/seed-parking.sql: barrier 2001, reader 10 into "Car park A",
    // reader 11 out, capacity 2) on a free port, the Net2Parking settings in a fresh folder pointing at it (reader 11 an exit, no
    // hold-off, no daily clear), and a Net2 connection of the test's own: the door controllers' and IO boards' side.
    public sealed class ParkingRig : IDisposable
    {
        public const int Alice = 2, Bob = 3, Carl = 20, Dana = 21, CounterUser = 10, Barrier = 2001;
        public const int AliceCard = 10000002, AliceLostCard = 10000098, BobCard = 10000003, CarlCard = 10000020, DanaCard = 10000021;
        public static readonly MemoryAppender Log = new MemoryAppender();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "n2park-" + Guid.NewGuid().ToString("N"));
        public readonly int Port = TestRig.FreePort();
        public readonly AcuManager Net2 = new AcuManager();
        private readonly Process m_server;

        static ParkingRig()
        {
            BasicConfigurator.Configure(Log);
        }

        public ParkingRig(params string[] settings)
        {
            ConfigSourceBase.DataFolder = Folder;
            m_server = TestRig.StartNet2Server(Port, "seed-parking.sql");
            Set(ConfigSourceBase.Net2Host, "127.0.0.1", ConfigSourceBase.Net2Port, Port.ToString(), ConfigSourceBase.Net2Operator, "System engineer",
                ConfigSourceBase.Net2Password, "net2", ServiceContext.ExitReadersKey, "11", ServiceContext.HoldoffTimeKey, "0", ServiceContext.DailyClearKey, "false");
            Set(settings);
            Net2.Configure("System engineer", "net2", "127.0.0.1", Port, false);
        }

        public void Set(params string[] pairs)
        {
            ServiceContext settings = new ServiceContext();
            for (int i = 0; i < pairs.Length; i += 2) settings.A(pairs[i], pairs[i + 1]);
        }

        // A Net2 event at a reader of the barrier: 23 card refused by Net2 (the service decides), 24 PIN
        public void Event(int type, int user, int card, int reader)
        {
            if (!Net2.AddEventRecord(type, 0, Barrier, (short)reader, user.ToString(), card, null, 0, 0, 0, 0))
                throw new InvalidOperationException(Net2.GetLastError);
        }

        public void Card(int user, int card, int reader = 1)
        {
            Event(23, user, card, reader);
        }

        public int Count()
        {
            Dictionary<int, int> counts = Net2.GetJsonSetting<Dictionary<int, int>>("Net2Parking", "Counts");
            return counts != null && counts.ContainsKey(CounterUser) ? counts[CounterUser] : 0;
        }

        public void SetCount(int count)
        {
            Net2.SetJsonSetting("Net2Parking", "Counts", new Dictionary<int, int> { { CounterUser, count } });
        }

        public void Input(int index, bool pressed)
        {
            Sql("UPDATE IOBoardInputs SET IsPressed = {0} WHERE IOBoardID = 1 AND InputIndex = {1}", pressed ? 1 : 0, index);
        }

        // Events written after the stand-in's seed (EventID > 3)
        public List<DataRow> Events(int type, string details = null)
        {
            return Sql("SELECT EventTypeID, SerialNumber, SubAddress, UserID, CardNumber, EventDetails FROM Events WHERE EventID > 3 AND EventTypeID = {0}", type).Cast<DataRow>()
                .Where(r => details == null || Convert.ToString(r[5]).Contains(details)).ToList();
        }

        // Barrier openings (relay 1) and relay 2 pulses at the barrier
        public int Opened() { return Events(580, "Relay1 TimedOpen").Count; }
        public int Pulsed() { return Events(580, "Relay2 TimedOpen 3000").Count; }

        public DataRowCollection Sql(string sql, params object[] args)
        {
            return Net2.QueryDb<Dictionary<string, string>>(string.Format(sql, args)).Tables[0].Rows;
        }

        public static bool Logged(string text)
        {
            return Log.GetEvents().Any(e => e.RenderedMessage.Contains(text));
        }

        public static bool WaitFor(Func<bool> done, int seconds = 20)
        {
            return TestRig.WaitFor(done, seconds);
        }

        public void Dispose()
        {
            Net2.Dispose();
            TestRig.Stop(m_server);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    // Net2Parking as its Main starts it (ParkingSyncLogic on the service base), running until disposed
    public sealed class ParkingRun : LogicRun
    {
        public ParkingRun() : this(new ParkingSyncLogic()) { }

        private ParkingRun(ParkingSyncLogic logic) : base(logic.Start, logic.Stop) { }
    }

    // A Net2 Entry panel at an address, connected to the service's port 9997; keeps the payloads the service sends
    public sealed class EntryPanel : IDisposable
    {
        private readonly int m_address;
        private readonly TcpClient m_client = new TcpClient("127.0.0.1", 9997);
        private readonly List<string> m_received = new List<string>();

        public EntryPanel(int address)
        {
            m_address = address;
            MsgParser parser = new MsgParser(0);
            parser.MsgHandler = (own, panel, payload) => { lock (m_received) m_received.Add((char)payload[0] + payload[1].ToString()); };
            new Thread(() =>
            {
                byte[] buffer = new byte[256];
                int read;
                try { while ((read = m_client.GetStream().Read(buffer, 0, buffer.Length)) > 0) parser.FeedData(buffer, read); } catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        // Payloads received, e.g. "A1" (let through), "S1" (door opened)
        public List<string> Received { get { lock (m_received) return m_received.ToList(); } }

        public void Card(int card)
        {
            string digits = "0" + card.ToString("00000000") + "0";
            Send(new byte[] { (byte)'C', 1 }.Concat(Enumerable.Range(0, 5).Select(i => Convert.ToByte(digits.Substring(i * 2, 2), 16))).ToArray());
        }

        public void Pin(int pin)
        {
            Send(new byte[] { (byte)'P', 2 }.Concat(Utils.CalcModuleNumberBytes(pin)).ToArray());
        }

        public void Intercom(int callee, string text)
        {
            Send(new byte[] { (byte)'I' }.Concat(Utils.CalcModuleNumberBytes(callee)).Concat(System.Text.Encoding.ASCII.GetBytes(text)).ToArray());
        }

        private void Send(byte[] payload)
        {
            byte[] frame = new MsgBuilder(m_address).FramePayLoad(payload);
            m_client.GetStream().Write(frame, 0, frame.Length);
        }

        public void Dispose()
        {
            m_client.Close();
        }
    }
}
