using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AcuClient;
using CertificateTools;
using Net2SyslogBridge;
using SyslogNet.Client;
using Net2Suite.Tests;
using Xunit;

namespace Net2SysLog.Tests
{
    // Each job of Net2SysLog through SyslogLogic started and stopped as its Main does, against a fresh Net2 server
    // stand-in and a syslog receiver on 127.0.0.1.
    public class SyslogForwardingTests : IDisposable
    {
        private const int DoorForced = 92, AccessDeniedInvalidCard = 23, AcuOnline = 501, DoorClosed = 47, CardSwiped = 10, Unclassified = 999;

        private readonly Net2ServerStub server = new Net2ServerStub();
        private readonly string lastIdFile = Path.Combine(Path.GetDirectoryName(typeof(SyslogLogic).Assembly.Location), "LastEventID.txt");
        private readonly AcuManager net2 = new AcuManager();
        private SyslogReceiver receiver;
        private SyslogLogic logic;

        public SyslogForwardingTests()
        {
            ConfigSourceBase.DataFolder = Path.Combine(Path.GetTempPath(), "Net2SysLog.Tests." + Guid.NewGuid().ToString("N"));
            ConfigSourceBase.Product = SyslogSettings.ProductName;
            File.Delete(lastIdFile);
            net2.Configure("System engineer", "net2", "127.0.0.1", server.Port, false);
        }

        private void Configure(bool useUdp = true, bool useSd = true, Severity? nonClass = null, bool configured = true)
        {
            receiver = new SyslogReceiver(useUdp);
            SyslogSettings settings = new SyslogSettings();
            settings.A(ConfigSourceBase.Net2Host, "127.0.0.1");
            settings.A(ConfigSourceBase.Net2Port, server.Port);
            settings.A(ConfigSourceBase.Net2Operator, "System engineer");
            settings.A(ConfigSourceBase.Net2Password, "net2");
            settings.A(ConfigSourceBase.Configured, configured);
            settings.SetSyslogHost("127.0.0.1");
            settings.SetSyslogPort(receiver.Port);
            settings.SetSyslogUseUdp(useUdp);
            settings.SetUseSd(useSd);
            settings.SetSyncCycleTime(300);
            if (nonClass.HasValue) settings.SetNonClassSeverity(nonClass.Value);
        }

        private void Start()
        {
            logic = new SyslogLogic();
            logic.Start();
        }

        private void Stop()
        {
            logic.Stop();
            logic = null;
        }

        private void AddEvent(int type)
        {
            Assert.True(net2.AddEventRecord(type, 0, 1001, (short)1, null, 0, null, 0, 0, 0, 0));
        }

        private static string Param(string message, string name)
        {
            Match m = Regex.Match(message, " " + name + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }

        private static int[] Types(List<string> messages)
        {
            return messages.Select(m => int.Parse(Param(m, "EventTypeID"))).ToArray();
        }

        [Fact]
        public void FirstRun_SendsTheEventsOfTheLastTwoDaysOnly()
        {
            Configure();
            AddEvent(DoorForced);
            AddEvent(DoorClosed);
            Start();
            List<string> got = receiver.Collect(2);
            Assert.Equal(new[] { DoorForced, DoorClosed }, Types(got));
            Assert.Matches(@"^<\d+>1 \S+ \S+ Net2SysLog - - \[net2Event@32473 EventID=""\d+"" EventTime=""[^""]+"" .*\] \d+$", got[0]);
            Assert.Equal(Param(got[1], "EventID"), got[1].Substring(got[1].LastIndexOf(' ') + 1));
        }

        [Fact]
        public void LaterCycles_SendOnlyNewEvents()
        {
            Configure();
            AddEvent(DoorClosed);
            Start();
            Assert.Single(receiver.Collect(1, 500));
            AddEvent(AccessDeniedInvalidCard);
            List<string> got = receiver.Collect(2);
            Assert.Equal(new[] { DoorClosed, AccessDeniedInvalidCard }, Types(got));
        }

        [Fact]
        public void LastEventId_SurvivesARestart()
        {
            Configure();
            AddEvent(DoorClosed);
            Start();
            string first = Assert.Single(receiver.Collect(1, 500));
            Stop();
            Assert.Equal("LastEventID=" + Param(first, "EventID"), File.ReadAllText(lastIdFile));
            AddEvent(DoorForced);
            Start();
            List<string> got = receiver.Collect(2);
            Assert.Equal(new[] { DoorClosed, DoorForced }, Types(got));
        }

        [Fact]
        public void Severity_FollowsTheEventClass()
        {
            Configure();
            foreach (int type in new[] { DoorForced, AccessDeniedInvalidCard, AcuOnline, DoorClosed, CardSwiped }) AddEvent(type);
            Start();
            List<string> got = receiver.Collect(5);
            // local2 (18) * 8 + severity: alert 1, warning 4, notice 5, informational 6, debug 7
            Assert.Equal(new[] { "<145>", "<148>", "<149>", "<150>", "<151>" }, got.Select(m => m.Substring(0, 5)).ToArray());
        }

        [Fact]
        public void UnclassifiedEvents_AreDroppedByDefault()
        {
            Configure();
            AddEvent(Unclassified);
            AddEvent(DoorClosed);
            Start();
            Assert.Equal(new[] { DoorClosed }, Types(receiver.Collect(1)));
        }

        [Fact]
        public void UnclassifiedEvents_AreSentWithTheSeveritySet()
        {
            Configure(nonClass: Severity.Notice);
            AddEvent(Unclassified);
            Start();
            string got = Assert.Single(receiver.Collect(1));
            Assert.StartsWith("<149>", got);
            Assert.Equal(Unclassified.ToString(), Param(got, "EventTypeID"));
        }

        [Fact]
        public void TextForm_WhenStructuredDataIsOff()
        {
            Configure(useSd: false);
            AddEvent(DoorForced);
            Start();
            string got = Assert.Single(receiver.Collect(1));
            Assert.Matches(@"^<145>1 \S+ \S+ Net2SysLog - - - EventID=""\d+"" EventTime=""[^""]+"" .*EventTypeID=""92""", got);
        }

        [Fact]
        public void Tcp_CarriesTheMessages()
        {
            Configure(useUdp: false);
            AddEvent(DoorForced);
            AddEvent(DoorClosed);
            Start();
            Assert.Equal(new[] { DoorForced, DoorClosed }, Types(receiver.Collect(2)));
        }

        [Fact]
        public void Start_IsRefusedWhileNotConfigured()
        {
            Configure(configured: false);
            AddEvent(DoorForced);
            Assert.ThrowsAny<Exception>(() => Start());
            Assert.Empty(receiver.Collect(0, 1000));
        }

        public void Dispose()
        {
            if (logic != null) logic.Stop();
            if (receiver != null) receiver.Dispose();
            net2.Dispose();
            server.Dispose();
            File.Delete(lastIdFile);
            try { Directory.Delete(ConfigSourceBase.DataFolder, true); } catch (IOException) { }
        }
    }
}
