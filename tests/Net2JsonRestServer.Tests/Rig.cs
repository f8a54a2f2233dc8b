using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using App.ServerHost;
using b;
using B;
using CertificateTools;
using log4net.Appender;
using log4net.Config;
using Net2Suite.Tests;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Net2JsonRestServer.Tests
{
    // Test bench: the Net2 server stand-in (stubs/Net2Server) on a free port, the Net2JsonRestServer settings store in a temp
    // folder (written through the manager's ConfigSettings), a ZIP of static files, and an HTTP client with Basic authentication
    public sealed class Rig : IDisposable
    {
        public static readonly MemoryAppender Log = new MemoryAppender();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "n2rest-" + Guid.NewGuid().ToString("N"));
        public readonly int Net2Port = TestRig.FreePort(), WebPort = TestRig.FreePort();
        private Process m_server;

        static Rig()
        {
            BasicConfigurator.Configure(Log);
        }

        public Rig()
        {
            ConfigSourceBase.DataFolder = Path.Combine(Folder, "data");
            ConfigSourceBase.Product = WebServerSettings.ProductName;
            ConfigSettings s = Settings;
            s.A(ConfigSourceBase.Net2Host, "127.0.0.1");
            s.A(ConfigSourceBase.Net2Port, Net2Port);
            s.A(ConfigSourceBase.Net2Operator, "System engineer");
            s.A(ConfigSourceBase.Net2Password, "net2");
        }

        public ConfigSettings Settings { get { return new ConfigSettings(); } }

        public string Script { get { return Path.Combine(Folder, "script.sh"); } }

        public string ScriptOutput { get { return Path.Combine(Folder, "script.out"); } }

        public static string Root { get { return TestRig.RepoRoot(); } }

        public void StartNet2()
        {
            m_server = TestRig.StartNet2Server(Net2Port);
        }

        // The settings a saved manager leaves: local interface, main user admin/secret, one more user, static files, ACU 1001 monitored
        public void Configure()
        {
            string zip = Path.Combine(Folder, "site.zip");
            using (Ionic.Zip.ZipFile z = new Ionic.Zip.ZipFile())
            {
                z.AddEntry("index.html", "<html>Net2 JSON REST</html>");
                z.AddEntry("css/app.css", "body{}");
                z.Save(zip);
            }
            ConfigSettings s = Settings;
            s.A(BindMode.Local);
            s.e(WebPort);
            s.P("http");
            s.p("admin");
            s.Q("secret");
            s.A(new System.Collections.Generic.List<AllowedUser> { new AllowedUser { UserName = "bob", Password = "pw2" } });
            s.A(new System.Collections.Generic.List<string> { "purgeUser" });
            s.r(zip);
            s.MonitoredACUs = new System.Collections.Generic.List<int> { 1001 };
            File.WriteAllText(Script, "echo \"$1\" > \"" + ScriptOutput + "\"\n");
            s.A(ExternalProcess.ScriptEngineType.Custom);
            s.U("/bin/sh");
            s.s(Script);
            s.T("hello");
            s.MgrConfigValid = true;
        }

        public HttpResponseMessage Call(string route, string body, string user = "admin", string password = "secret")
        {
            using (HttpClient client = new HttpClient())
            {
                if (user != null)
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
                HttpRequestMessage request = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, "http://127.0.0.1:" + WebPort + "/" + route);
                if (body != null)
                    request.Content = new StringContent(body, Encoding.UTF8, "application/json");
                HttpResponseMessage response = client.SendAsync(request).Result;
                response.Content.LoadIntoBufferAsync().Wait();
                return response;
            }
        }

        public static string Text(HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }

        // Body of a successful API call
        public string Post(string route, string body = "")
        {
            HttpResponseMessage response = Call(route, body);
            string text = Text(response);
            Assert.True(response.StatusCode == HttpStatusCode.OK, route + ": " + response.StatusCode + " " + text);
            return text;
        }

        public static bool Logged(string text)
        {
            return Log.GetEvents().Any(e => e.RenderedMessage.Contains(text) || (e.ExceptionObject != null && e.ExceptionObject.Message.Contains(text)));
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 15)
        {
            return TestRig.WaitFor(condition, seconds);
        }

        public void Dispose()
        {
            TestRig.Stop(m_server);
            try { Directory.Delete(Folder, true); } catch { }
        }
    }
}
