using System;
using System.Security.Cryptography.X509Certificates;
using log4net;
using Net2Base.DAO;
using Net2Base.WebSocket.Net;
using Net2Base.WebSocket.Server;
using Net2MultiSyncServer.Configuration;

namespace Net2MultiSyncServer.Common
{
    // The service API: HTTPS with Basic authentication on the configured port, on the local interface or on all
    internal class WebServer
    {
        private static readonly ILog Log = LogManager.GetLogger("WebServer");

        private HttpServer m_server;

        public event EventHandler<HttpRequestEventArgs> RequestReceived;

        public WebServer(ServerSettings settings)
        {
            System.Net.IPAddress address = settings.GetServiceApiInterface() == ServiceAPIInterfaceType.All ? System.Net.IPAddress.Any : System.Net.IPAddress.Loopback;
            m_server = new HttpServer(address, settings.GetServiceApiPort(), true);
            m_server.SslConfiguration.ServerCertificate = new X509Certificate2(settings.GetServiceApiCertFile());
            m_server.AuthenticationSchemes = AuthenticationSchemes.Basic;
            m_server.Realm = ServerSettings.ProductName;
            string user = settings.GetServiceApiUser(), password = settings.GetServiceApiPassword();
            m_server.UserCredentialsFinder = id => id.Name == user ? new NetworkCredential(user, password, null) : null;
            m_server.C(Handle);
            m_server.F(Handle);
        }

        public void Start()
        {
            m_server.Start();
            Log.Info("Service API started.");
        }

        public void Stop()
        {
            m_server.Stop();
        }

        private void Handle(object sender, HttpRequestEventArgs e)
        {
            RequestReceived?.Invoke(this, e);
            e.Response.Close();
        }
    }
}
