using System;
using System.IO;
using System.Linq;
using CertificateTools;
using Net2MultiSyncServer.Configuration;
using Net2Suite.Tests;
using Net2Sync;
using Xunit;

namespace Net2MultiSyncServer.Tests
{
    // The service as its Main runs it (SyncService on the service base) against a master and a child stand-in; it has
    // made its first full synchronisation and its event poller has taken the master's newest event id
    public class ServiceRun : IDisposable
    {
        public readonly MultiSyncRig Rig = new MultiSyncRig();
        public readonly SyncService Service;

        public ServiceRun() : this(true)
        {
        }

        protected ServiceRun(bool startChild)
        {
            Configure();
            Rig.StartNet2(MultiSyncRig.Master);
            if (startChild)
            {
                Rig.StartNet2(MultiSyncRig.Child);
                Seed();
            }
            Service = new SyncService();
            Service.Start();
            MultiSyncRig.WaitFor(() => MultiSyncRig.Logged(startChild ? "SynchronizeAllAsync: all tasks finished" : "Authentication failed for child server") || MultiSyncRig.Logged("SynchronizeAll - No child servers to synchronize"));
            MultiSyncRig.WaitFor(() => Directory.GetFiles(ConfigSourceBase.DataFolder, "MaxEventId.txt", SearchOption.AllDirectories).Any(f => File.ReadAllText(f).Trim() != "0"), 10);
        }

        protected virtual void Configure()
        {
        }

        protected virtual void Seed()
        {
        }

        public virtual void Dispose()
        {
            Service.Stop();
            System.Threading.Thread.Sleep(500);
            Rig.Dispose();
        }
    }

    // The child already holds two users of this master: one the master no longer has, and a stale copy of Alice
    public class FullSyncRun : ServiceRun
    {
        protected override void Seed()
        {
            string marker = ServerSettings.ServerIdentifier;
            Rig.Execute(MultiSyncRig.Child, "INSERT INTO Users (UserID, FirstName, Surname, Field14_50, DepartmentID, Field12_50, Field11_50) VALUES (30, 'Alice', 'Archer', 'OLD', 0, '2', '" + marker + "'), (31, 'Leo', 'Leaver', NULL, 1, '99', '" + marker + "')");
        }
    }

    public class FullSyncTests : IClassFixture<FullSyncRun>
    {
        private readonly MultiSyncRig m_rig;

        public FullSyncTests(FullSyncRun run)
        {
            m_rig = run.Rig;
        }

        [Fact]
        public void ChildHoldsTheMastersUsersCardsDepartmentsAndAccessLevels()
        {
            string marker = ServerSettings.ServerIdentifier;
            Assert.Equal(new[]
            {
                "System engineer||All hours, all doors||", "Dave Dunn|Office|All hours, all doors||", " Sync operator||All hours, all doors||",
                "Alice Archer|Office|All hours, all doors|2|" + marker, "System engineer||All hours, all doors|1|" + marker,
                "Bob Baker|Warehouse|Working hours|3|" + marker, "Carol Clark|Sales|Sales hours|4|" + marker,
            }, m_rig.Users(MultiSyncRig.Child));
            Assert.Equal(new[] { "Alice 10000002", "Bob 10000003", "Bob AB12 CDE", "Carol 10000004", "Dave 10000010" },
                m_rig.Rows(MultiSyncRig.Child, "SELECT u.FirstName, t.TokenValue FROM Tokens t JOIN Users u ON u.UserID = t.UserID ORDER BY 1, 2").Select(r => r["FirstName"] + " " + r["TokenValue"]));
            Assert.Equal(new[] { "Office", "Sales", "Warehouse" }, m_rig.Rows(MultiSyncRig.Child, "SELECT DepartmentName FROM Departments ORDER BY 1").Select(r => r["DepartmentName"]));
            Assert.Equal(new[] { "All hours, all doors", "No access", "Sales hours", "Working hours" }, m_rig.Rows(MultiSyncRig.Child, "SELECT AccessLevelName FROM AccessLevels ORDER BY 1").Select(r => r["AccessLevelName"]));
        }

        [Fact]
        public void UsersOfThisMasterAreMatchedByMasterIdUpdatedOrDeleted()
        {
            Assert.Equal(new[] { "30 P0002" }, m_rig.Rows(MultiSyncRig.Child, "SELECT UserID, Field14_50 FROM Users WHERE FirstName = 'Alice'").Select(r => r["UserID"] + " " + r["Field14_50"]));
            Assert.Empty(m_rig.Rows(MultiSyncRig.Child, "SELECT UserID FROM Users WHERE UserID = 31"));
        }
    }

    // Users added, changed and deleted at the master, each announced by its user-details event
    public class EventRun : ServiceRun
    {
        public EventRun()
        {
            Rig.Execute(MultiSyncRig.Master, "INSERT INTO Users (UserID, FirstName, Surname, ActivateDate, AccessLevelID, DepartmentID, LastUpdated) VALUES (5, 'Erin', 'Evans', '2024-07-15 00:00:00', 2, 2, '2024-06-02 09:00:00'); INSERT INTO Tokens (UserID, TokenType, TokenValue, CardTypeID) VALUES (5, 'Card', '10000005', 1)");
            Rig.UserEvent(590, "Erin Evans");
            Rig.Execute(MultiSyncRig.Master, "UPDATE Users SET Surname = 'Clarke', Telephone = '555-9999' WHERE UserID = 4");
            Rig.UserEvent(591, "Carol Clarke");
            Rig.Execute(MultiSyncRig.Master, "UPDATE Users SET Deleted = 1 WHERE UserID = 3");
            Rig.UserEvent(592, "Bob Baker");
            MultiSyncRig.WaitFor(() => MultiSyncRig.Logged("DeleteUser: all tasks finished") && MultiSyncRig.Count("User synchronised") >= 6);
        }
    }

    public class EventSyncTests : IClassFixture<EventRun>
    {
        private readonly MultiSyncRig m_rig;

        public EventSyncTests(EventRun run)
        {
            m_rig = run.Rig;
        }

        [Fact]
        public void AddedUserReachesTheChildWithItsCard()
        {
            Assert.Contains("Erin Evans|Warehouse|Working hours|5|" + ServerSettings.ServerIdentifier, m_rig.Users(MultiSyncRig.Child));
            Assert.Single(m_rig.Rows(MultiSyncRig.Child, "SELECT t.TokenValue FROM Tokens t JOIN Users u ON u.UserID = t.UserID WHERE u.FirstName = 'Erin' AND t.TokenValue = '10000005'"));
            Assert.Equal(new[] { "2024-07-15 00:00:00" }, m_rig.Rows(MultiSyncRig.Child, "SELECT ActivateDate FROM Users WHERE FirstName = 'Erin'").Select(r => r["ActivateDate"]));
        }

        [Fact]
        public void ChangedUserIsChangedOnTheChild()
        {
            Assert.Equal(new[] { "555-9999" }, m_rig.Rows(MultiSyncRig.Child, "SELECT Telephone FROM UsersEx WHERE FirstName = 'Carol' AND Surname = 'Clarke' AND Field12_50 = '4'").Select(r => r["Telephone"]));
        }

        [Fact]
        public void DeletedUserIsRemovedFromTheChild()
        {
            Assert.DoesNotContain(m_rig.Users(MultiSyncRig.Child), u => u.StartsWith("Bob Baker"));
            Assert.Empty(m_rig.Rows(MultiSyncRig.Child, "SELECT TokenValue FROM Tokens WHERE TokenValue IN ('10000003', 'AB12 CDE')"));
        }
    }

    // A child whose PIN length (the application setting the service reads) and advanced permissions differ from the master's
    public class ChildSettingsRun : ServiceRun
    {
        protected override void Seed()
        {
            Rig.Execute(MultiSyncRig.Child, "INSERT INTO ApplicationSettings VALUES ('Net2Server', 'CardFormat', 'System', 'bytes', 'Bg=='); UPDATE ServerFeatures SET useAdvancedPermissions = 1");
        }
    }

    public class ChildSettingsTests : IClassFixture<ChildSettingsRun>
    {
        [Fact]
        public void ChildWithOtherSettingsIsReportedAndNotSynchronised()
        {
            Assert.True(MultiSyncRig.Logged("PIN length is 4 for the main server, but 6 for child server 127.0.0.2."));
            Assert.True(MultiSyncRig.Logged("Advanced Permissions is not enabled for the main server, but enabled for child server 127.0.0.2."));
            Assert.True(MultiSyncRig.Logged("SynchronizeAll - No child servers to synchronize."));
        }
    }

    // A change at the master without an event, then "run now" over HTTPS
    public class RunNowRun : ServiceRun
    {
        public readonly int Status;

        public RunNowRun()
        {
            Rig.Execute(MultiSyncRig.Master, "UPDATE Users SET Telephone = '555-0202' WHERE UserID = 2");
            Status = Rig.CallApi("POST", "/api/v1/runnow");
            MultiSyncRig.WaitFor(() => MultiSyncRig.Count("SynchronizeAllAsync: all tasks finished") >= 2);
        }
    }

    public class RunNowTests : IClassFixture<RunNowRun>
    {
        private readonly RunNowRun m_run;

        public RunNowTests(RunNowRun run)
        {
            m_run = run;
        }

        [Fact]
        public void RunNowOverHttpsStartsAFullSync()
        {
            Assert.Equal(200, m_run.Status);
            Assert.Equal(new[] { "555-0202" }, m_run.Rig.Rows(MultiSyncRig.Child, "SELECT Telephone FROM UsersEx WHERE FirstName = 'Alice' AND Field12_50 = '2'").Select(r => r["Telephone"]));
        }

        [Fact]
        public void ApiRefusesWrongPasswordMethodAndPath()
        {
            Assert.Equal(401, m_run.Rig.CallApi("POST", "/api/v1/runnow", "wrong"));
            Assert.Equal(405, m_run.Rig.CallApi("GET", "/api/v1/runnow"));
            Assert.Equal(404, m_run.Rig.CallApi("POST", "/api/v1/other"));
        }
    }

    // The child is down when the service starts, with mail alerts on; it comes up later, and the next run reaches it
    public class ChildDownRun : ServiceRun
    {
        public static readonly SmtpSink Smtp = new SmtpSink();
        public readonly string[] MailsWhileDown;

        public ChildDownRun() : base(false)
        {
            MultiSyncRig.WaitFor(() => Smtp.Mails().Any());
            MailsWhileDown = Smtp.Mails();
            Rig.StartNet2(MultiSyncRig.Child);
            MultiSyncRig.WaitFor(() => MultiSyncRig.Logged("SynchronizeAllAsync: all tasks finished"), 40);
        }

        protected override void Configure()
        {
            Rig.Set(ServerSettings.SyncInterval, "10");
            Rig.Set(ConfigSourceBase.MailEnabled, "True");
            Rig.Set(ConfigSourceBase.MailServer, "127.0.0.1");
            Rig.Set(ConfigSourceBase.MailPort, "25");
            Rig.Set(ConfigSourceBase.MailSender, "multisync@example.org");
            Rig.Set(ConfigSourceBase.MailRecipients, "admin@example.org");
        }

        public override void Dispose()
        {
            base.Dispose();
            Smtp.Dispose();
        }
    }

    public class ChildDownTests : IClassFixture<ChildDownRun>
    {
        private readonly ChildDownRun m_run;

        public ChildDownTests(ChildDownRun run)
        {
            m_run = run;
        }

        [Fact]
        public void ChildThatIsDownIsReportedAndRetried()
        {
            Assert.Contains(m_run.MailsWhileDown, m => m.Contains("Net2MultiSyncServer error") && m.Contains("Authentication failed"));
            Assert.Contains("Carol Clark|Sales|Sales hours|4|" + ServerSettings.ServerIdentifier, m_run.Rig.Users(MultiSyncRig.Child));
        }
    }
}
