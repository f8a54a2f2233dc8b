using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Net2Suite.Tests
{
    // Shared by the test projects: the Net2 server stand-in (stubs/Net2Server) on a free port, and an SMTP sink (Debian's
    // aiosmtpd writing a Maildir) on 127.0.0.1:25, the port on which the suite's Mailer sends without TLS.
    public static class TestRig
    {
        private static readonly Random s_random = new Random(Guid.NewGuid().GetHashCode());

        public static string RepoRoot()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Net2Suite.sln")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            return root;
        }

        // Starts the stand-in with its schema (and stubs/Net2Server/schema-*.sql), then the given seed files of stubs/Net2Server
        public static Process StartNet2Server(int port, params string[] seedFiles)
        {
            string stub = Path.Combine(RepoRoot(), "stubs", "Net2Server");
            string args = "\"" + Path.Combine(stub, "bin", "Debug", "net10.0", "Net2Server.dll") + "\" " + port;
            foreach (string seed in seedFiles)
            {
                args += " \"" + Path.Combine(stub, seed) + "\"";
            }
            Process server = Start("dotnet", args);
            WaitForPort(port);
            return server;
        }

        // A free port below the ephemeral range (32768 and up on Linux): a client's own port can't take it before its server
        // listens, nor can a connection to it before then meet itself
        public static int FreePort()
        {
            while (true)
            {
                int candidate;
                lock (s_random) candidate = s_random.Next(20000, 32000);
                TcpListener listener = new TcpListener(IPAddress.Loopback, candidate);
                try
                {
                    listener.Start();
                    int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                    listener.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
            }
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 30)
        {
            for (int i = 0; i < seconds * 5 && !condition(); i++)
            {
                Thread.Sleep(200);
            }
            return condition();
        }

        public static void WaitForPort(int port)
        {
            for (int i = 0; i < 600; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            throw new TimeoutException("Nothing listens on port " + port);
        }

        public static void Stop(Process process)
        {
            if (process != null && !process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        internal static Process Start(string file, string args)
        {
            return Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false });
        }

        // An HTTPS call to 127.0.0.1 (any certificate) with Basic authentication: the answer's body and status, errors included
        public static string HttpsCall(int port, string method, string path, string user, string password, string body, out int status)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://127.0.0.1:" + port + path);
            request.Method = method;
            request.ServerCertificateValidationCallback = (a, b, c, d) => true;
            request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            if (body != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                using (Stream s = request.GetRequestStream())
                    s.Write(bytes, 0, bytes.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
            using (response)
            {
                status = (int)response.StatusCode;
                return new StreamReader(response.GetResponseStream()).ReadToEnd();
            }
        }
    }

    // A service's logic as its Main starts it, running until disposed (stopped again if the start fails); the first poll
    // of the Net2 events only takes the newest event id, hence the pause after the start.
    public class LogicRun : IDisposable
    {
        private readonly Action m_stop;

        public LogicRun(Action start, Action stop)
        {
            m_stop = stop;
            try
            {
                start();
            }
            catch
            {
                stop();
                throw;
            }
            Thread.Sleep(1500);
        }

        public void Dispose()
        {
            m_stop();
        }
    }

    // The Net2 server stand-in (stubs/Net2Server) on a free local port, with a fresh database.
    public sealed class Net2ServerStub : IDisposable
    {
        public readonly int Port = TestRig.FreePort();
        private readonly Process process;

        public Net2ServerStub()
        {
            process = TestRig.StartNet2Server(Port);
        }

        public void Dispose()
        {
            TestRig.Stop(process);
        }
    }

    // One SMTP sink at a time across all test processes: the holder of the lock port owns port 25
    public sealed class SmtpSink : IDisposable
    {
        private const int LockPort = 2599;
        private readonly TcpListener m_lock = new TcpListener(IPAddress.Loopback, LockPort);
        private readonly Process m_smtp;
        public readonly string Mailbox = Path.Combine(Path.GetTempPath(), "n2mail-" + Guid.NewGuid().ToString("N"));

        public SmtpSink()
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    m_lock.Start();
                    break;
                }
                catch (SocketException)
                {
                    if (i > 600) throw;
                    Thread.Sleep(500);
                }
            }
            m_smtp = TestRig.Start("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox \"" + Mailbox + "\"");
            TestRig.WaitForPort(25);
        }

        // Texts of the mails received so far
        public string[] Mails()
        {
            string folder = Path.Combine(Mailbox, "new");
            if (!Directory.Exists(folder)) return new string[0];
            return Array.ConvertAll(Directory.GetFiles(folder), File.ReadAllText);
        }

        public void Dispose()
        {
            TestRig.Stop(m_smtp);
            m_lock.Stop();
            try { Directory.Delete(Mailbox, true); } catch { }
        }
    }
}
