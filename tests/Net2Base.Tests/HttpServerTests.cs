using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Net2Base.WebSocket.Server;
using Net2Suite.Tests;
using Xunit;
using Credential = Net2Base.WebSocket.Net.NetworkCredential;
using Schemes = Net2Base.WebSocket.Net.AuthenticationSchemes;

namespace Net2Base.Tests
{
    // An HTTPS server with Basic authentication as 014/016/018 set it up; its certificate is made by openssl at run time.
    public sealed class HttpsServerFixture : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "n2ws-" + Guid.NewGuid().ToString("N"));
        public readonly HttpServer Server;
        public readonly int Port;
        public string LastGet;

        public HttpsServerFixture()
        {
            Directory.CreateDirectory(m_dir);
            string key = Path.Combine(m_dir, "key.pem"), crt = Path.Combine(m_dir, "crt.pem"), pfx = Path.Combine(m_dir, "srv.pfx");
            Openssl("req -x509 -newkey rsa:2048 -nodes -subj /CN=127.0.0.1 -days 1 -keyout " + key + " -out " + crt);
            Openssl("pkcs12 -export -passout pass:pw -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -inkey " + key + " -in " + crt + " -out " + pfx);
            Port = TestRig.FreePort();
            Server = new HttpServer(IPAddress.Loopback, Port, true);
            Server.SslConfiguration.ServerCertificate = new X509Certificate2(pfx, "pw");
            Server.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
            Server.AuthenticationSchemes = Schemes.Basic;
            Server.Realm = "Net2";
            Server.UserCredentialsFinder = id => id.Name == "api" ? new Credential("api", "secret", "Net2") : null;
            Server.C((s, e) => { LastGet = e.Request.Url.LocalPath; e.Response.StatusCode = 404; });
            Server.F((s, e) =>
            {
                string body = new StreamReader(e.Request.InputStream).ReadToEnd();
                byte[] bytes = Encoding.UTF8.GetBytes(e.Request.Url.LocalPath + ":" + body);
                e.Response.StatusCode = 201;
                e.Response.ContentLength64 = bytes.Length;
                e.Response.OutputStream.Write(bytes, 0, bytes.Length);
                e.Response.Close();
            });
            Server.AddWebSocketService<Greeter>("/events");
            Server.Start();
        }

        private static void Openssl(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo("openssl", arguments) { UseShellExecute = false, RedirectStandardError = true };
            using (Process p = Process.Start(info))
            {
                p.StandardError.ReadToEnd();
                p.WaitForExit();
            }
        }

        public void Dispose()
        {
            Server.Stop();
            Directory.Delete(m_dir, true);
        }
    }

    public class Greeter : WebSocketBehavior
    {
        protected override void OnOpen()
        {
            Send("hello");
        }
    }

    public class HttpServerTests : IClassFixture<HttpsServerFixture>
    {
        private readonly HttpsServerFixture m_fx;

        public HttpServerTests(HttpsServerFixture fx)
        {
            m_fx = fx;
        }

        private string Call(string method, string path, string password, string body, out int status)
        {
            return TestRig.HttpsCall(m_fx.Port, method, path, "api", password, body, out status);
        }

        [Fact]
        public void PostWithGoodCredentialsReachesPostHandler()
        {
            int status;
            Assert.Equal("/run:{\"a\":1}", Call("POST", "/run", "secret", "{\"a\":1}", out status));
            Assert.Equal(201, status);
        }

        [Fact]
        public void BadCredentialsGet401()
        {
            int status;
            Call("POST", "/run", "wrong", "{}", out status);
            Assert.Equal(401, status);
        }

        [Fact]
        public void GetReachesGetHandler()
        {
            int status;
            Call("GET", "/index.html", "secret", null, out status);
            Assert.Equal(404, status);
            Assert.Equal("/index.html", m_fx.LastGet);
        }

        [Fact]
        public void WebSocketClientReceivesWhatBehaviourSends()
        {
            string received = null;
            ManualResetEvent got = new ManualResetEvent(false);
            using (WebSocketSharp.WebSocket ws = new WebSocketSharp.WebSocket("wss://127.0.0.1:" + m_fx.Port + "/events"))
            {
                ws.SslConfiguration.ServerCertificateValidationCallback = (a, b, c, d) => true;
                ws.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
                ws.SetCredentials("api", "secret", true);
                ws.OnMessage += (s, e) => { received = e.Data; got.Set(); };
                ws.Connect();
                Assert.True(got.WaitOne(10000));
            }
            Assert.Equal("hello", received);
        }
    }
}
