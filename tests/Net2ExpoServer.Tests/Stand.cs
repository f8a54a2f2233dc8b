using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using CertificateTools;
using log4net.Appender;
using log4net.Config;
using Net2Suite.Tests;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Net2ExpoServer.Tests
{
    // Test bench: the Net2 server stand-in (stubs/Net2Server) on a free port, Debian's aiosmtpd (Maildir) on 127.0.0.1:25,
    // Debian's CUPS with a cups-pdf queue "PDF", the service's certificate made by openssl, the settings in a temp folder.
    public sealed class Stand : IDisposable
    {
        public static readonly MemoryAppender Log = new MemoryAppender();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "n2expo-" + Guid.NewGuid().ToString("N"));
        public readonly int Net2Port = TestRig.FreePort(), ClientPort = TestRig.FreePort();
        private readonly string m_cert = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cert.pfx");
        private Process m_server, m_cups;
        private SmtpSink m_smtp;

        static Stand()
        {
            BasicConfigurator.Configure(Log);
        }

        public Stand()
        {
            ConfigSourceBase.DataFolder = Path.Combine(Folder, "data");
            Directory.CreateDirectory(Folder);
            string key = Path.Combine(Folder, "key.pem"), crt = Path.Combine(Folder, "crt.pem");
            Run("openssl", "req -x509 -newkey rsa:2048 -nodes -subj /CN=127.0.0.1 -days 1 -keyout " + key + " -out " + crt);
            Run("openssl", "pkcs12 -export -passout pass:S3lfS1gn3d -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -inkey " + key + " -in " + crt + " -out " + m_cert);
        }

        public string Mailbox { get { return m_smtp.Mailbox; } }

        public static string PdfFolder { get { return Path.Combine(Environment.UserName == "root" ? "/root" : Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"); } }

        public void StartNet2()
        {
            m_server = TestRig.StartNet2Server(Net2Port);
        }

        // port 25 because the mailer uses STARTTLS on any other port
        public void StartSmtp()
        {
            m_smtp = new SmtpSink();
        }

        public void StartCups()
        {
            if (!Run("lpstat", "-r").Contains("is running"))
            {
                m_cups = TestRig.Start("cupsd", "-f");
                for (int i = 0; i < 50 && !Run("lpstat", "-r").Contains("is running"); i++)
                {
                    Thread.Sleep(200);
                }
            }
            if (!Run("lpstat", "-v").Contains("PDF"))
            {
                Run("lpadmin", "-p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd");
            }
        }

        public static bool Logged(string text)
        {
            return Log.GetEvents().Any(e => e.RenderedMessage.Contains(text));
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 30)
        {
            return TestRig.WaitFor(condition, seconds);
        }

        public string[] Mails()
        {
            return m_smtp.Mails();
        }

        public string Call(string method, string path, string secret, string body, out int status)
        {
            return TestRig.HttpsCall(ClientPort, method, path, "Net2ExpoClient", secret, body, out status);
        }

        private static string Run(string file, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        public void Dispose()
        {
            TestRig.Stop(m_server);
            TestRig.Stop(m_cups);
            m_smtp?.Dispose();
            File.Delete(m_cert);
            try { Directory.Delete(Folder, true); } catch { }
        }
    }
}
