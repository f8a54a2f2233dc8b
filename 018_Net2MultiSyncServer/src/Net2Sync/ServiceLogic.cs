/*
 * Runs the synchronization service on top of BaseLogic. CustomStart checks that the Net2
 * connection is up, builds a MainSynchronization from the inherited m_net2XS and m_settings, logs
 * the settings, optionally starts an HTTP endpoint, then calls Init. CustomStop shuts the endpoint
 * and awaits the synchronizer's shutdown. Continue reports true only while a synchronizer exists
 * and says it is running.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using log4net;
using Net2Base.DAO;
using Net2Base.WebSocket.Server;
using Net2MultiSyncServer.Logic;
using Net2SrvBase;
using Net2MultiSyncServer.Common;
using Net2MultiSyncServer.Configuration;
using Strings;

namespace Net2Sync
{
    public class SyncService : BaseLogic<ServerSettings>
    {
        private static readonly ILog Log = LogManager.GetLogger(StringPool.GetString33());

        private SettingsLogger _settingsLogger;

        /// <summary>
        /// Stays null when CheckRequirements fails, which is why Continue and HandleApiRequest test
        /// it before use.
        /// </summary>
        private MainSynchronization _mainSync;

        /// <summary>
        /// Created only when the API interface setting is nonzero, so CustomStop checks it for
        /// null.
        /// </summary>
        private WebServer _webServer;

        public SyncService()
        {
            _settingsLogger = new SettingsLogger(m_settings);
        }

        protected override void CustomStart()
        {
            Log.Debug(StringPool.GetString26());

            if (CheckRequirements())
            {
                _mainSync = new MainSynchronization(m_net2XS, m_settings);
                _settingsLogger.LogSettings();
                if (m_settings.GetServiceApiInterface() != 0)
                {
                    _webServer = new WebServer(m_settings);
                    _webServer.RequestReceived += HandleApiRequest;
                    _webServer.Start();
                }                
                StartSync(); 
            }
        }

        /// <summary>
        /// Because it is async void, callers such as StartSync cannot await it, and control returns
        /// to them at the first incomplete await, before StopSync has finished.
        /// </summary>
        protected override async void CustomStop()
        {
            Log.Debug(StringPool.GetString181());
            if (_webServer != null)
            {
                _webServer.Stop();
            }
            await StopSync();
        }

        public override bool Continue()
        {
            return _mainSync != null && _mainSync.IsRunning;
        }

        private void StartSync()
        {
            try
            {
                _mainSync.Init();
            }
            catch (Exception ex)
            {
                // An Init failure is reported with the exception message and the service is
                // stopped, including any web server already started in CustomStart.
                global::a.ErrorNotifier.SendEmail(StringPool.GetString27(), ex.Message);
                CustomStop();
            }
        }

        private async Task StopSync()
        {
            if (_mainSync != null)
            {
               await _mainSync.StopSynchronizationAsync();
            }
        }

        private bool CheckRequirements()
        {
            try
            {
                // Throws when the connection is not up; the catch turns that into a report and a
                // false result, so CustomStart creates nothing.
                Guard.Require(m_net2XS.IsConnected, m_settings.R());
                Log.Debug(StringPool.GetString28());
                return true;
            }
            catch (Exception ex)
            {
                global::a.ErrorNotifier.SendEmail(StringPool.GetString29(), ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Answers 405 for any other HTTP method and 404 for any other path. The one accepted path
        /// gets 200 if RunNow accepted the request, or 503 otherwise, including when no
        /// synchronizer exists yet.
        /// </summary>
        private void HandleApiRequest(object sender, HttpRequestEventArgs e)
        {
            if (!string.Equals(StringPool.GetString30(), e.Request.HttpMethod))
            {
                e.Response.StatusCode = 405;
            }
            else if (string.Equals(StringPool.GetString31(), e.Request.Url.LocalPath))
            {
                if (_mainSync != null && _mainSync.RunNow())
                {
                    e.Response.StatusCode = 200;
                }
                else
                {
                    Log.Warn(StringPool.GetString32());
                    e.Response.StatusCode = 503;
                }
            }
            else
            {
                e.Response.StatusCode = 404;
            }
        }
    }
}
