using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CertificateTools;
using log4net.Appender;
using log4net.Config;
using Net2Reporter.Host;
using Net2Suite.Tests;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Net2Reporter.Tests
{
    // Test bench: the Net2 server stand-in (stubs/Net2Server) on a free port, an SMTP sink (Debian's aiosmtpd, Maildir) on
    // 127.0.0.1:25, and the Net2Reporter settings store in a temp folder
    public sealed class Stand : IDisposable
    {
        public static readonly MemoryAppender Log = new MemoryAppender();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "n2rep-" + Guid.NewGuid().ToString("N"));
        public readonly int Port = TestRig.FreePort();
        private Process m_server;
        private SmtpSink m_smtp;

        static Stand()
        {
            BasicConfigurator.Configure(Log);
        }

        public Stand()
        {
            ConfigSourceBase.DataFolder = Path.Combine(Folder, "data");
            Set(ConfigSourceBase.Configured, "true");
            Set(ConfigSourceBase.Net2Host, "127.0.0.1");
            Set(ConfigSourceBase.Net2Port, Port.ToString());
            Set(ConfigSourceBase.Net2Operator, "System engineer");
            Set(ConfigSourceBase.Net2Password, "net2");
        }

        public string Mailbox { get { return m_smtp.Mailbox; } }

        public void StartNet2()
        {
            m_server = TestRig.StartNet2Server(Port);
        }

        public void StartSmtp()
        {
            m_smtp = new SmtpSink();
            Set(ConfigSourceBase.MailEnabled, "true");
            Set(ConfigSourceBase.MailServer, "127.0.0.1");
            Set(ConfigSourceBase.MailPort, "25");
            Set(ConfigSourceBase.MailSender, "net2reporter@example.org");
        }

        public void Set(string key, string value)
        {
            new ReportSettings().A(key, value);
        }

        public static bool Logged(string text)
        {
            return Log.GetEvents().Any(e => e.RenderedMessage.Contains(text) || (e.ExceptionObject != null && e.ExceptionObject.Message.Contains(text)));
        }

        public void Dispose()
        {
            TestRig.Stop(m_server);
            m_smtp?.Dispose();
            try { Directory.Delete(Folder, true); } catch { }
        }
    }
}
