using System;
using System.Data;
using System.IO;
using System.Linq;
using App.Grid;
using CertificateTools;
using log4net;
using log4net.Core;
using Net2Suite.Tests;
using Xunit;
using static Net2Parking.Tests.ParkingRig;

namespace Net2Parking.Tests
{
    // Cards at the barrier of "Car park A" (2 places): Alice in, Bob (no car park) and Alice's lost card refused, Carl in,
    // Dana refused (full), Alice out, Dana in
    public sealed class BarrierRun : IDisposable
    {
        public readonly ParkingRig Rig = new ParkingRig();
        private readonly ParkingRun m_run;

        public BarrierRun()
        {
            m_run = new ParkingRun();
            Rig.Card(Alice, AliceCard);
            WaitFor(() => Rig.Count() == 1);
            Rig.Card(Bob, BobCard);
            Rig.Card(Alice, AliceLostCard);
            Rig.Card(Carl, CarlCard);
            WaitFor(() => Rig.Count() == 2);
            Rig.Card(Dana, DanaCard);
            WaitFor(() => Rig.Events(16).Any(e => e["UserID"].ToString() == Dana.ToString()));
            Rig.Card(Alice, AliceCard, 2);
            WaitFor(() => Rig.Count() == 1);
            Rig.Card(Dana, DanaCard);
            WaitFor(() => Rig.Count() == 2 && Rig.Opened() == 4);
        }

        public void Dispose()
        {
            m_run.Dispose();
            Rig.Dispose();
        }
    }

    public class BarrierTests : IClassFixture<BarrierRun>
    {
        private readonly ParkingRig m_rig;

        public BarrierTests(BarrierRun run)
        {
            m_rig = run.Rig;
        }

        private int Granted(int user, int reader)
        {
            return m_rig.Events(20).Count(e => e["UserID"].ToString() == user.ToString() && e["SubAddress"].ToString() == reader.ToString());
        }

        [Fact]
        public void EntriesCountUpAndOpenTheBarrier_ExitCountsDown()
        {
            Assert.Equal(2, m_rig.Count());
            Assert.Equal(1, Granted(Alice, 1));
            Assert.Equal(1, Granted(Alice, 2));
            Assert.Contains(m_rig.Events(20), e => e["UserID"].ToString() == Alice.ToString() && e["EventDetails"].ToString() == "1 of 2 places taken");
            Assert.Equal(4, m_rig.Opened());
        }

        [Fact]
        public void FullCarParkWritesAFullEventAndKeepsTheBarrierShut()
        {
            DataRow full = m_rig.Events(16).First(e => e["UserID"].ToString() == Dana.ToString());
            Assert.Equal("Car park Car park A full (2 places)", full["EventDetails"]);
            Assert.Equal(1, Granted(Dana, 1));
        }

        [Fact]
        public void UserWithoutCarParkAndLostCardAreRefused()
        {
            Assert.Equal(0, Granted(Bob, 1));
            Assert.DoesNotContain(m_rig.Events(20), e => e["CardNumber"].ToString() == AliceLostCard.ToString());
        }

        [Fact]
        public void WithoutTheDebugKeyTheServiceLogsAtInfo()
        {
            Assert.Equal(Level.Info, ((log4net.Repository.Hierarchy.Logger)LogManager.GetLogger("App").Logger).Level);
        }
    }

    public class AccessRuleTests
    {
        [Fact]
        public void AntipassbackRefusesASecondEntry_Relay2PulsesOnRefusal()
        {
            using (ParkingRig rig = new ParkingRig(ServiceContext.AntipassbackKey, "true", ServiceContext.Relay2Key, "true"))
            using (new ParkingRun())
            {
                rig.Card(Alice, AliceCard);
                Assert.True(WaitFor(() => rig.Count() == 1));
                rig.Card(Alice, AliceCard);
                Assert.True(WaitFor(() => rig.Pulsed() == 1));
                rig.Card(Alice, AliceCard, 2);
                Assert.True(WaitFor(() => rig.Count() == 0 && rig.Opened() == 2));
                Assert.Equal(1, rig.Pulsed());
            }
        }

        [Fact]
        public void HoldoffTimeRefusesAnEntrySoonAfterTheLast()
        {
            using (ParkingRig rig = new ParkingRig(ServiceContext.HoldoffTimeKey, "20"))
            using (new ParkingRun())
            {
                rig.Card(Alice, AliceCard);
                Assert.True(WaitFor(() => rig.Count() == 1));
                rig.Card(Alice, AliceCard);
                rig.Card(Carl, CarlCard);
                Assert.True(WaitFor(() => rig.Count() == 2));
                Assert.Single(rig.Events(20), e => e["UserID"].ToString() == Alice.ToString());
            }
        }

        [Fact]
        public void OutsideTheAccessGroupOnlyExitsAreAllowed()
        {
            using (ParkingRig rig = new ParkingRig(ServiceContext.AccessGroupKey, "Working hours"))
            using (new ParkingRun())
            {
                rig.Sql("UPDATE Users SET AccessLevelID = 2 WHERE UserID = {0}", Carl);
                rig.Card(Alice, AliceCard);
                rig.Card(Carl, CarlCard);
                Assert.True(WaitFor(() => rig.Count() == 1));
                rig.Card(Alice, AliceCard, 2);
                Assert.True(WaitFor(() => rig.Count() == 0));
                Assert.Equal(new[] { "2" }, rig.Events(20).Where(e => e["UserID"].ToString() == Alice.ToString()).Select(e => e["SubAddress"].ToString()));
            }
        }

        [Fact]
        public void ReaderOpensOnlyWithItsIOInputOn_ADetectionLoopCountsAndOpens()
        {
            using (ParkingRig rig = new ParkingRig(ServiceContext.ReaderInputsKey, "r_1_to_0=2001", ServiceContext.DetectionLoopsKey, "l_1_to_2_10=2001"))
            using (new ParkingRun())
            {
                rig.Card(Alice, AliceCard);
                rig.Card(Dana, DanaCard, 2);
                Assert.True(WaitFor(() => rig.Events(20).Any(e => e["UserID"].ToString() == Dana.ToString())));
                rig.Input(1, true);
                rig.Card(Alice, AliceCard);
                Assert.True(WaitFor(() => rig.Count() == 1));
                Assert.Single(rig.Events(20), e => e["UserID"].ToString() == Alice.ToString());
                rig.Input(3, true);
                Assert.True(WaitFor(() => rig.Count() == 2 && rig.Opened() == 3));
                Assert.Contains(rig.Events(20), e => e["UserID"].ToString() == CounterUser.ToString());
            }
        }

        [Fact]
        public void TwoIOInputsForTheSameReaderStillStartTheService()
        {
            using (ParkingRig rig = new ParkingRig(ServiceContext.ReaderInputsKey, "r_1_to_0=2001;r_1_to_2=2001"))
            using (new ParkingRun())
            {
                rig.Input(1, true);
                rig.Input(3, true);
                rig.Card(Alice, AliceCard);
                Assert.True(WaitFor(() => rig.Count() == 1));
            }
        }
    }

    public class Net2EntryTests
    {
        [Fact]
        public void PanelCardPinAndIntercomAreDecidedAndOpenThePanel_Net2PinEventCounts()
        {
            using (ParkingRig rig = new ParkingRig(ServiceContext.UseNet2EntryKey, "true", ServiceContext.Net2EntryMappingsKey, "5:2001:1;6:2001:0"))
            using (new ParkingRun())
            using (EntryPanel entry = new EntryPanel(5))
            using (EntryPanel exit = new EntryPanel(6))
            {
                entry.Card(AliceCard);
                Assert.True(WaitFor(() => entry.Received.Contains("A1")));
                Assert.Equal(new[] { "S1", "A1" }, entry.Received);
                Assert.Equal(1, rig.Count());
                entry.Pin(2020);
                Assert.True(WaitFor(() => rig.Count() == 2 && entry.Received.Count(r => r == "A1") == 2));
                Assert.Contains(rig.Events(26), e => e["UserID"].ToString() == Carl.ToString());
                entry.Pin(99999);
                Assert.True(WaitFor(() => entry.Received.Contains("A0")));
                exit.Intercom(700, "Reception");
                Assert.True(WaitFor(() => rig.Count() == 1 && exit.Received.Contains("A1")));
                rig.Event(24, Dana, 0, 1);
                Assert.True(WaitFor(() => rig.Count() == 2));
            }
        }
    }

    // Car park A holds 3 cars at start (more than its 2 places) and is cleared daily 15 s after start
    public class CountTests
    {
        [Fact]
        public void OverfullCarParkIsMailed_CountsAreReadFromNet2_DailyClearSetsThemToZero()
        {
            using (SmtpSink smtp = new SmtpSink())
            using (ParkingRig rig = new ParkingRig(ServiceContext.DailyClearKey, "true", ServiceContext.PresenceCheckTimeKey, DateTime.Now.AddSeconds(15).ToString("HH:mm:ss"),
                ConfigSourceBase.MailEnabled, "true", ConfigSourceBase.MailServer, "127.0.0.1", ConfigSourceBase.MailPort, "25",
                ConfigSourceBase.MailSender, "parking@example.org", ConfigSourceBase.MailRecipients, "guard@example.org"))
            {
                rig.SetCount(3);
                using (new ParkingRun())
                {
                    Assert.True(WaitFor(() => smtp.Mails().Any(m => m.Contains("car parks in alarm"))));
                    Assert.Contains("Car park A", smtp.Mails().First(m => m.Contains("car parks in alarm")));
                    Assert.True(WaitFor(() => rig.Events(16).Any(e => e["UserID"].ToString() == CounterUser.ToString())));
                    rig.Card(Alice, AliceCard);
                    Assert.True(WaitFor(() => rig.Events(16).Any(e => e["UserID"].ToString() == Alice.ToString())));
                    Assert.Equal(0, rig.Opened());
                    Assert.True(WaitFor(() => rig.Count() == 0, 30));
                }
            }
        }
    }

    public class GateTests
    {
        [Fact]
        public void WithoutTheNet2ServerTheServiceDoesNotStart()
        {
            using (ParkingRig rig = new ParkingRig(ConfigSourceBase.Net2Port, TestRig.FreePort().ToString()))
            {
                Exception ex = Assert.ThrowsAny<Exception>(() => new ParkingRun());
                Assert.Equal("Not connected to the Net2 server", ex.Message);
            }
        }
    }
}
