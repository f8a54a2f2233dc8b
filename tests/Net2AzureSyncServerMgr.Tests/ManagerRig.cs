using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using a;
using AccessService;
using AcuClient;
using CertificateTools;
using log4net.Appender;
using log4net.Config;
using Net2AzureSyncServerMgr.Controller;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;
using Net2Suite.Tests;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Net2AzureSyncServerMgr.Tests
{
    // The Net2 server and Graph stand-ins (Graph over a copy of its seed directory) on free ports, the Azure sync
    // service's settings store in a temp folder holding only the Net2 connection and the stand-ins' addresses
    public sealed class ManagerRig : IDisposable
    {
        public const string Tenant = "contoso.onmicrosoft.com", ClientId = "11111111-2222-3333-4444-555555555555", Secret = "stand-in-secret";
        public static readonly MemoryAppender Log = new MemoryAppender();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "n2azmgr-" + Guid.NewGuid().ToString("N"));
        public readonly int GraphPort = TestRig.FreePort();
        private readonly Net2ServerStub m_net2Server = new Net2ServerStub();
        private readonly Process m_graph;
        private readonly AcuManager m_net2 = new AcuManager();

        static ManagerRig()
        {
            BasicConfigurator.Configure(Log);
        }

        public ManagerRig()
        {
            string bin = Path.Combine(TestRig.RepoRoot(), "stubs", "Graph", "bin", "Debug", "net10.0");
            Directory.CreateDirectory(Folder);
            File.Copy(Path.Combine(bin, "seed.json"), Path.Combine(Folder, "graph.json"));
            m_graph = TestRig.Start("dotnet", "\"" + Path.Combine(bin, "Graph.dll") + "\" " + GraphPort + " \"" + Path.Combine(Folder, "graph.json") + "\"");
            TestRig.WaitForPort(GraphPort);
            ConfigSourceBase.DataFolder = Folder;
            ConfigSourceBase.Product = SyncSettings.ProductName;
            Set(ConfigSourceBase.Net2Host, "127.0.0.1", ConfigSourceBase.Net2Port, m_net2Server.Port.ToString(), ConfigSourceBase.Net2Operator, "System engineer",
                ConfigSourceBase.Net2Password, "net2", "AzureLoginAddress", "http://127.0.0.1:" + GraphPort, "GraphAddress", "http://127.0.0.1:" + GraphPort);
            m_net2.Configure("System engineer", "net2", "127.0.0.1", m_net2Server.Port, false);
        }

        public void Set(params string[] keysAndValues)
        {
            AppSettings2 store = new AppSettings2();
            for (int i = 0; i < keysAndValues.Length; i += 2)
            {
                store.A(keysAndValues[i], keysAndValues[i + 1]);
            }
        }

        public void AddTenant()
        {
            Set("TenantCount", "1", "Tenant0Name", Tenant, "Tenant0ClientId", ClientId, "Tenant0ClientSecret", Secret);
        }

        // The settings as the service reads them
        public SyncSettings Saved { get { return new SyncSettings(); } }

        // One sync run of the service logic (started as its Main starts it), stopped after the run
        public void RunService()
        {
            int ends = Count("Sync run end") + Count("The service stops");
            object logic = Activator.CreateInstance(typeof(SyncSettings).Assembly.GetType("AccessService.AzureSyncLogic"), true);
            logic.GetType().GetMethod("Start").Invoke(logic, null);
            Assert.True(TestRig.WaitFor(() => Count("Sync run end") + Count("The service stops") > ends, 60));
            logic.GetType().GetMethod("Stop").Invoke(logic, null);
        }

        public static int Count(string text)
        {
            return Log.GetEvents().Count(e => e.RenderedMessage.Contains(text));
        }

        public List<Dictionary<string, string>> Rows(string sql)
        {
            return m_net2.GetWebApiClient.Query(sql);
        }

        public void Dispose()
        {
            m_net2.Dispose();
            m_net2Server.Dispose();
            TestRig.Stop(m_graph);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    // The manager as its Main opens it (MainConfigFormProvider's controller), shown under Xvfb
    internal class ManagerUnderTest : MainAzureSyncConfigFormCtrl, IDisposable
    {
        public readonly MainForm Form;

        public ManagerUnderTest()
        {
            Form = (MainForm)CreateForm();
            Form.Show();
            Application.DoEvents();
        }

        public List<I_Controller> Pages { get { return m_controllers; } }

        public AppSettings2 Settings { get { return m_settings; } }

        public T Page<T>() { return m_controllers.OfType<T>().Single(); }

        // Signed in to the Net2 server and on to the Azure connection page
        public void ConnectNet2()
        {
            Page<Net2ConnectionCtrl<ConfigSourceBase>>().Connect();
            Click(Form.NextButton);
            Assert.IsType<AzureConnectionCtrl>(CurrentPage);
        }

        // Next on the Azure page: the tenant pages are built in the background, then the first one shows
        public AzureNet2Ctrl OpenTenantPage()
        {
            ConnectNet2();
            Click(Form.NextButton);
            Assert.True(TestRig.WaitFor(() => { Application.DoEvents(); return CurrentPage is AzureNet2Ctrl; }, 30));
            return (AzureNet2Ctrl)CurrentPage;
        }

        public void Save()
        {
            Click(Form.SaveButton);
        }

        public static void Click(Button button)
        {
            button.PerformClick();
            Application.DoEvents();
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        public void Dispose()
        {
            Form.Dispose();
            Application.DoEvents();
        }
    }
}
