using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AcuClient;
using CertificateTools;
using log4net.Appender;
using log4net.Config;
using Net2MultiSyncServer.Configuration;
using Net2MultiSyncServer.DAO;
using Net2Suite.Tests;
using Net2WebAPI.DAOs;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Net2MultiSyncServer.Tests
{
    // Two Net2 server stand-ins with their own data (master.sql, child.sql): the master on 127.0.0.1 and the child on
    // 127.0.0.2 at the same port (a child is reached on the master's port), and the MultiSync settings in a fresh folder
    public sealed class MultiSyncRig : IDisposable
    {
        public const string Master = "127.0.0.1", Child = "127.0.0.2";
        public static readonly MemoryAppender Log = new MemoryAppender();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "n2msync-" + Guid.NewGuid().ToString("N"));
        public readonly int Port = TestRig.FreePort(), ApiPort = TestRig.FreePort();
        private readonly Dictionary<string, Process> m_servers = new Dictionary<string, Process>();
        private readonly Dictionary<string, AcuManager> m_connections = new Dictionary<string, AcuManager>();

        static MultiSyncRig()
        {
            BasicConfigurator.Configure(Log);
        }

        public MultiSyncRig()
        {
            Directory.CreateDirectory(Folder);
            ConfigSourceBase.DataFolder = Path.Combine(Folder, "data");
            AcuManager.SetSettingsSource = null;
            Log.Clear();
            Set(ConfigSourceBase.Configured, "True");
            Set(ConfigSourceBase.Net2Host, Master);
            Set(ConfigSourceBase.Net2Port, Port.ToString());
            Set(ConfigSourceBase.Net2Operator, "System engineer");
            Set(ConfigSourceBase.Net2Password, "net2");
            Set(ServerSettings.ChildConnections, JsonConvert.SerializeObject(new[] { new Net2ChildConnection { Host = Child, Port = Port, OperatorName = "Sync operator", OperatorPassword = "net2", Notes = "test child" } }));
            Set(ServerSettings.UserIdField, "Field12_50");
            Set(ServerSettings.SyncMarkerField, "Field11_50");
            Set(ServerSettings.SyncAccessLevels, "True");
            Set(ServerSettings.CreateMissingAccessLevels, "True");
            Set(ServerSettings.SyncInterval, "3600");
            Set(ServerSettings.ConcurrentTaskCount, "2");
            Set(ServerSettings.ServiceApiInterface, "Local");
            Set(ServerSettings.ServiceApiPort, ApiPort.ToString());
            Set(ServerSettings.ServiceApiCertFile, MakeCertificate());
            Set(ServerSettings.ServiceApiUser, "api");
            Set(ServerSettings.ServiceApiPassword, "secret");
        }

        public void Set(string key, string value)
        {
            new ServerSettings().A(key, value);
        }

        // The stand-in at the given address, on the rig's port, with its test data
        public void StartNet2(string address)
        {
            string dll = Path.Combine(TestRig.RepoRoot(), "stubs", "Net2Server", "bin", "Debug", "net10.0", "Net2Server.dll");
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, address == Master ? "master.sql" : "child.sql");
            m_servers[address] = TestRig.Start("dotnet", "\"" + dll + "\" " + (address == Master ? "" : address + ":") + Port + " \"" + data + "\"");
            Assert.True(TestRig.WaitFor(() => Listens(address, Port), 120), "The stand-in at " + address + " does not listen");
        }

        public void StopNet2(string address)
        {
            TestRig.Stop(m_servers[address]);
            m_servers.Remove(address);
        }

        public AcuManager Net2(string address)
        {
            AcuManager net2;
            if (!m_connections.TryGetValue(address, out net2))
            {
                net2 = new AcuManager();
                net2.Configure(address == Master ? "System engineer" : "Sync operator", "net2", address, Port, false);
                m_connections[address] = net2;
            }
            return net2;
        }

        public List<Dictionary<string, string>> Rows(string address, string sql)
        {
            DataSet data = Net2(address).QueryDb<Dictionary<string, string>>(sql);
            return data.Tables[0].AsEnumerable().Select(r => r.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c] as string)).ToList();
        }

        // "First Surname|department|access level|user id field|marker field" of every user
        public List<string> Users(string address)
        {
            return Rows(address, "SELECT FirstName, Surname, DepartmentName, AccessLevelName, Field12_50, Field11_50 FROM UsersEx ORDER BY UserID")
                .Select(u => u["FirstName"] + " " + u["Surname"] + "|" + u["DepartmentName"] + "|" + u["AccessLevelName"] + "|" + u["Field12_50"] + "|" + u["Field11_50"]).ToList();
        }

        public void Execute(string address, string sql)
        {
            Net2(address).QueryDb<Dictionary<string, string>>(sql);
        }

        // A user-details event (570) of the given sub-type (590 added, 591 modified, 592 deleted) at the master
        public void UserEvent(int subType, string userName)
        {
            Net2(Master).GetWebApiClient.AddEventRecord(new ApiAddEvent { EventTypeID = 570, EventSubTypeID = subType, DeviceAddress = 0, DeviceSubAddress = 0, EventDetails = userName });
        }

        // POST (or another method) to the service API, as the manager's trigger does
        public int CallApi(string method, string path, string password = "secret")
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://127.0.0.1:" + ApiPort + path);
            request.Method = method;
            request.ServerCertificateValidationCallback = (a, b, c, d) => true;
            request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("api:" + password));
            if (method == "POST")
            {
                request.ContentLength = 0;
            }
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    return (int)response.StatusCode;
            }
            catch (WebException ex) when (ex.Response != null)
            {
                return (int)((HttpWebResponse)ex.Response).StatusCode;
            }
        }

        public static bool Logged(string text)
        {
            return Log.GetEvents().Any(e => e.RenderedMessage.Contains(text));
        }

        public static int Count(string text)
        {
            return Log.GetEvents().Count(e => e.RenderedMessage.Contains(text));
        }

        public static void WaitFor(Func<bool> condition, int seconds = 120)
        {
            TestRig.WaitFor(condition, seconds);
        }

        private static bool Listens(string address, int port)
        {
            try
            {
                using (new TcpClient(address, port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private string MakeCertificate()
        {
            string key = Path.Combine(Folder, "key.pem"), crt = Path.Combine(Folder, "crt.pem"), pfx = Path.Combine(Folder, "api.pfx");
            Openssl("req -x509 -newkey rsa:2048 -nodes -subj /CN=localhost -days 1 -keyout " + key + " -out " + crt);
            Openssl("pkcs12 -export -passout pass: -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -inkey " + key + " -in " + crt + " -out " + pfx);
            return pfx;
        }

        private static void Openssl(string arguments)
        {
            using (Process p = Process.Start(new ProcessStartInfo("openssl", arguments) { UseShellExecute = false, RedirectStandardError = true }))
            {
                p.StandardError.ReadToEnd();
                p.WaitForExit();
            }
        }

        public void Dispose()
        {
            foreach (AcuManager net2 in m_connections.Values)
            {
                net2.Dispose();
            }
            foreach (Process server in m_servers.Values)
            {
                TestRig.Stop(server);
            }
            AcuManager.SetSettingsSource = null;
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
