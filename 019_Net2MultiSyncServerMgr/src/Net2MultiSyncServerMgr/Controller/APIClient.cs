using System;
using System.Net;
using System.Text;
using App.Resources;
using log4net;

namespace Net2MultiSyncServerMgr.Controller
{
    // Client of the service's API on this machine: "run now" over HTTPS with Basic authentication
    internal class APIClient
    {
        private static readonly ILog m_logger = LogManager.GetLogger(StringTable.GetString28());

        private int m_port;
        private string m_user;
        private string m_password;

        public APIClient(int port, string user, string password)
        {
            m_port = port;
            m_user = user;
            m_password = password;
            m_logger.Debug(StringTable.GetString22());
        }

        public bool RunNow()
        {
            m_logger.Debug(StringTable.GetString23());
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format(StringTable.GetString21(), m_port, StringTable.GetString16() + StringTable.GetString24()));
                request.Method = "POST";
                request.ContentLength = 0;
                // the service's certificate is its own (self signed); the call goes to this machine only
                request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
                request.Headers[HttpRequestHeader.Authorization] = StringTable.GetString20() + " " + Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format(StringTable.GetString19(), m_user, m_password)));
                using (request.GetResponse())
                {
                }
                m_logger.Info(StringTable.GetString26());
                return true;
            }
            catch (WebException ex)
            {
                m_logger.WarnFormat(StringTable.GetString27(), ex.Message);
                return false;
            }
        }
    }
}
