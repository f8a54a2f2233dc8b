using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AccessService;
using AcuClient;
using CertificateTools;
using log4net.Appender;
using log4net.Config;
using Net2Suite.Tests;
using Newtonsoft.Json.Linq;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Net2AzureSyncServer.Tests
{
    // The Graph stand-in (stubs/Graph) over a copy of its seed directory, on a free port
    public sealed class GraphStub : IDisposable
    {
        public readonly int Port = TestRig.FreePort();
        public readonly string File = Path.Combine(Path.GetTempPath(), "graph-" + Guid.NewGuid().ToString("N") + ".json");
        private readonly Process m_process;

        public GraphStub()
        {
            string bin = Path.Combine(TestRig.RepoRoot(), "stubs", "Graph", "bin", "Debug", "net10.0");
            System.IO.File.Copy(Path.Combine(bin, "seed.json"), File);
            m_process = TestRig.Start("dotnet", "\"" + Path.Combine(bin, "Graph.dll") + "\" " + Port + " \"" + File + "\"");
            TestRig.WaitForPort(Port);
        }

        public string Address { get { return "http://127.0.0.1:" + Port; } }

        // Changes the directory; the stand-in reads the file again
        public void Change(Action<JObject> change)
        {
            JObject dir = JObject.Parse(System.IO.File.ReadAllText(File));
            change(dir);
            System.IO.File.WriteAllText(File, dir.ToString());
            System.IO.File.SetLastWriteTimeUtc(File, DateTime.UtcNow.AddSeconds(1));
        }

        public static JObject User(JObject dir, string id) { return (JObject)dir["users"].First(u => (string)u["id"] == id); }

        public static JArray Members(JObject dir, string groupId) { return (JArray)dir["groups"].First(g => (string)g["id"] == groupId)["members"]; }

        public void Dispose()
        {
            TestRig.Stop(m_process);
            System.IO.File.Delete(File);
        }
    }

    // The Net2 server and Graph stand-ins, the service's settings as its manager saves them (one tenant: card from
    // employeeId, plate from an on-premises extension attribute, PIN from a custom security attribute, department from
    // the department attribute, names and mail mapped), and sync runs of the service logic as its Main starts it.
    public sealed class AzureRig : IDisposable
    {
        public static readonly MemoryAppender Log = new MemoryAppender();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "n2az-" + Guid.NewGuid().ToString("N"));
        public readonly GraphStub Graph = new GraphStub();
        private readonly Net2ServerStub m_net2Server = new Net2ServerStub();
        private readonly AcuManager m_net2 = new AcuManager();

        static AzureRig()
        {
            BasicConfigurator.Configure(Log);
        }

        public AzureRig(params string[] settings)
        {
            ConfigSourceBase.DataFolder = Folder;
            string[] all = {
                ConfigSourceBase.Configured, "true", ConfigSourceBase.Net2Host, "127.0.0.1", ConfigSourceBase.Net2Port, m_net2Server.Port.ToString(),
                ConfigSourceBase.Net2Operator, "System engineer", ConfigSourceBase.Net2Password, "net2",
                "AzureLoginAddress", Graph.Address, "GraphAddress", Graph.Address, "TenantCount", "1",
                "Tenant0Name", "contoso.onmicrosoft.com", "Tenant0ClientId", "11111111-2222-3333-4444-555555555555", "Tenant0ClientSecret", "stand-in-secret",
                "Tenant0CardAttribute", "employeeId", "Tenant0LicencePlateAttribute", "onPremisesExtensionAttributes.extensionAttribute1",
                "Tenant0PinAttribute", "[Net2].Pin", "Tenant0FieldMappings", "givenName=FirstName;surname=Surname;mail=Field9_50",
                "Tenant0DepartmentSource", "3", "Tenant0DepartmentAttribute", "department", "PhotoSyncEnabled", "true" };
            SyncSettings store = new SyncSettings();
            for (int i = 0; i < all.Length; i += 2)
            {
                store.A(all[i], all[i + 1]);
            }
            for (int i = 0; i < settings.Length; i += 2)
            {
                store.A(settings[i], settings[i + 1]);
            }
            m_net2.Configure("System engineer", "net2", "127.0.0.1", m_net2Server.Port, false);
        }

        // One sync run: the service logic is started (its first run is due at once) and stopped after the run
        public void Run()
        {
            int ends = Count("Sync run end") + Count("The service stops");
            AzureSyncLogic logic = new AzureSyncLogic();
            logic.Start();
            TestRig.WaitFor(() => Count("Sync run end") + Count("The service stops") > ends, 60);
            logic.Stop();
        }

        public static int Count(string text)
        {
            return Log.GetEvents().Count(e => e.RenderedMessage.Contains(text));
        }

        // The Net2 users the sync made (those holding an Azure id), by Azure id
        public Dictionary<string, Dictionary<string, string>> SyncedUsers()
        {
            return Rows("SELECT UserID, FirstName, Surname, PIN, AccessLevelID, DepartmentName, ActivateDate, Field9_50, Field11_50, Field12_50 FROM UsersEx WHERE Field11_50 IS NOT NULL")
                .ToDictionary(u => u["Field11_50"], u => u);
        }

        public List<string> Tokens(string userId)
        {
            return Rows("SELECT TokenValue FROM Tokens WHERE UserID = " + userId + " ORDER BY TokenValue").Select(r => r["TokenValue"]).ToList();
        }

        public bool HasImage(string userId)
        {
            return Rows("SELECT UserID FROM UserImages WHERE UserID = " + userId).Any();
        }

        public List<Dictionary<string, string>> Rows(string sql)
        {
            return m_net2.GetWebApiClient.Query(sql);
        }

        public void Dispose()
        {
            m_net2.Dispose();
            m_net2Server.Dispose();
            Graph.Dispose();
            try { Directory.Delete(Folder, true); } catch { }
        }
    }
}
