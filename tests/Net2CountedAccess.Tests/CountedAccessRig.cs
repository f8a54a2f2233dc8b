using System;
using System.IO;
using System.Linq;
using AcuClient;
using CertificateTools;
using CounterAccess;
using log4net.Appender;
using log4net.Config;
using Net2Base.DAO;
using Net2Suite.Tests;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Net2CountedAccess.Tests
{
    // The Net2 server stand-in on a free port, the Net2CountedAccess settings store in a fresh folder pointing at it,
    // and a Net2 connection of the test's own (the door controllers' side: it writes access events and user counters).
    public sealed class CountedAccessRig : IDisposable
    {
        public const int Engineer = 1, Alice = 2, Bob = 3, AllHours = 1, WorkingHours = 2, FrontDoor = 1001, Warehouse = 1002;
        public static readonly MemoryAppender Log = new MemoryAppender();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "n2ca-" + Guid.NewGuid().ToString("N"));
        internal readonly Net2ServerStub Server = new Net2ServerStub();
        public readonly AcuManager Net2 = new AcuManager();
        public readonly UserDirectory Users;

        static CountedAccessRig()
        {
            BasicConfigurator.Configure(Log);
        }

        public CountedAccessRig()
        {
            ConfigSourceBase.DataFolder = Folder;
            CounterSettings settings = new CounterSettings();
            settings.A(ConfigSourceBase.Net2Host, "127.0.0.1");
            settings.A(ConfigSourceBase.Net2Port, Server.Port);
            settings.A(ConfigSourceBase.Net2Operator, "System engineer");
            settings.A(ConfigSourceBase.Net2Password, "net2");
            Net2.Configure("System engineer", "net2", "127.0.0.1", Server.Port, false);
            Users = new UserDirectory(Net2);
        }

        // The settings as the manager saves them
        public void Configure(bool countOnExit, int fallbackLevel, string field, params int[] controllers)
        {
            new CounterDoorSettings { SelectedControllerIDs = controllers.ToList(), SelectedUserField = field, CountOnExit = countOnExit, SelectedFallBackAccesslevel = fallbackLevel, IsConfigured = true }.WriteSettings();
        }

        public void SetField(int userId, string field, string value)
        {
            Net2UserInfo user = Users.LoadUserInfo(userId);
            typeof(Net2UserInfo).GetProperty(field).SetValue(user, value, null);
            Users.SaveUserInfo(user);
        }

        public string Field(int userId, string field)
        {
            return (string)typeof(Net2UserInfo).GetProperty(field).GetValue(Users.LoadUserInfo(userId), null);
        }

        public int Level(int userId)
        {
            return (int)Users.LoadUserInfo(userId).AccessLevelId;
        }

        // An access-permitted event (type 20) of the user at a reader (1: entry, 2: exit) of a door controller
        public void Access(int userId, int controller, short reader)
        {
            if (!Net2.AddEventRecord(20, 0, controller, reader, userId.ToString(), 0, null, 0, 0, 0, 0))
                throw new InvalidOperationException(Net2.GetLastError);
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
            Server.Dispose();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    // Net2CountedAccess as its Main starts it (CounterLogic on the service base), running until disposed
    public sealed class CountedAccessRun : LogicRun
    {
        public CountedAccessRun() : this(new CounterLogic()) { }

        private CountedAccessRun(CounterLogic logic) : base(logic.Start, logic.Stop) { }
    }
}
