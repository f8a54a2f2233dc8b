/*
 * Builds the main configuration form by registering each settings panel controller, in a fixed
 * order, on the base controller's list. The ACU monitor panel cannot be filled at startup. It is
 * populated only when the Net2 connection controller reports that it has become valid: door names
 * are then read from the Net2 connection and passed to it. After every save, the overall validity
 * is recomputed from all controllers and stored with the settings. The web address shown by the
 * service-handling controller is also rebuilt, both after a save and at setup when the service is
 * already running.
 */
using System.Collections.Generic;
using A;
using B;
using b;
using ConfigForms;
using ServerSettings = CertificateTools.ConfigSourceBase;

namespace Net2JsonRestServerMgr.Controller
{
    public partial class MainJsonRestConfigFormCtrl : Net2MgrBase.Controller.MainConfigFormCtrl<
        ConfigSettings, AcuClient.AcuManager>
    {
        private RestServerCtrl m_restServerController;
        private BlockedCallsCtrl m_blockedCallsController;
        private StaticFilesCtrl m_staticFilesController;
        private ServerScriptingCtrl m_serverScriptingController;
        private ACUMonitorCtrl m_ACUMonitorController;
        private Net2MgrBase.Controller.ServiceHandlingCtrl<ConfigSettings> m_shCtrl;

        public MainJsonRestConfigFormCtrl()
        {
        }

        /// <summary>
        /// The order of the Add calls is the order in which the controllers end up in
        /// m_controllers, which OnAfterSave later walks.
        /// </summary>
        protected override void SetupPanels()
        {
            m_controllers.Add(GetNet2ConnectionController());
            m_controllers.Add(GetRestServerController());
            m_controllers.Add(GetBlockedCallsController());
            m_controllers.Add(GetStaticFilesController());
            m_controllers.Add(GetServerScriptingController());
            m_controllers.Add(GetACUMonitorController());
            m_controllers.Add(GetMailController());
            m_controllers.Add(GetLicenceController());
            m_controllers.Add(GetMyServiceController());
            m_controllers.Add(GetLogController());

            if (IsServiceRunning())
            {
                SetWebUrl();
            }
        }

        private Net2MgrBase.Controller.I_Controller GetBlockedCallsController()
        {
            m_blockedCallsController = new BlockedCallsCtrl(
                m_mainForm,
                m_settings,
                m_tooltip);
            // Unlike the ACU monitor, this controller needs nothing from the Net2 connection, so
            // it can load its settings as soon as it is created.
            m_blockedCallsController.Init();

            return m_blockedCallsController;
        }

        private Net2MgrBase.Controller.I_Controller GetACUMonitorController()
        {
            m_ACUMonitorController = new ACUMonitorCtrl(
                m_mainForm,
                m_settings,
                m_tooltip);

            // can't init here. Net2 not yet open

            return m_ACUMonitorController;
        }

        /// <summary>
        /// The type check is an exact match, so a subclass of the connection controller does not
        /// trigger it. A change to invalid is ignored.
        /// </summary>
        protected override void CustomControllerValidityChanged(object sender, bool isNowValid)
        {
            if (sender.GetType() == typeof(Net2MgrBase.Controller.Net2ConnectionCtrl<ServerSettings>))
            {
                if (isNowValid)
                {
                    PerformNet2DependantActions();
                }
            }
        }

        /// <summary>
        /// Each door ID and name becomes one AcuInfo, and the list is sorted by Name. The list is
        /// loaded into the ACU controller first; Init then restores the saved selection.
        /// </summary>
        private void PerformNet2DependantActions()
        {
            var acus = new List<AcuInfo>();
            Dictionary<int, string> devs = m_net2.GetDoorNames();
            foreach (var dev in devs.Keys)
            {
                acus.Add(new AcuInfo
                {
                    ID = dev,
                    Name = devs[dev]
                });
            }

            acus = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(acus, o => o.Name));

            m_ACUMonitorController.ACUs = acus;
            m_ACUMonitorController.Init();
        }

        /// <summary>
        /// With no server URL configured, the link is cleared and the image is left as it is.
        /// </summary>
        public override void SetWebUrl()
        {
            if (string.IsNullOrWhiteSpace(m_settings.JsonRestServerUrl))
            {
                m_shCtrl.WebAppURL = null;
                return;
            }

            var ips = new List<string>();
            // Only when bound to any interface are the adapters searched, and only their IPv4
            // addresses are kept.
            if (m_settings.Interface == BindMode.Any)
            {
                var adapters = NetworkUtils.AdapterUtils.GetEthernetAdapters();
                foreach (var adapter in adapters)
                {
                    foreach (var ip in adapter.IPAddresses)
                    {
                        if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            ips.Add(ip.ToString());
                        }
                    }
                }
            }
            // Only a single IPv4 address is used as the host. Zero addresses, several addresses,
            // or a bind mode other than Any all fall back to localhost. For example, with SSL off
            // and port 8080 this yields scheme http, host localhost, port 8080.
            string targetIp = ips.Count == 1 ? ips[0] : "localhost";

            m_shCtrl.WebAppURL = string.Format("{0}://{1}:{2}",
                m_settings.UseSSL ? "https" : "http",
                targetIp,
                m_settings.Port);

            m_shCtrl.WebAppImage = ImageResources.LoadBitmap5();
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so once one controller reports invalid, IsValid is not
        /// called on the remaining ones. The flag is saved before the URL is refreshed.
        /// </summary>
        protected override void OnAfterSave()
        {
            bool isValid = true;
            foreach(var controller in m_controllers)
            {
                isValid = isValid && controller.IsValid();
            }
            m_settings.MgrConfigValid = isValid;
            m_settings.Save();

            SetWebUrl();
        }
    }
}
