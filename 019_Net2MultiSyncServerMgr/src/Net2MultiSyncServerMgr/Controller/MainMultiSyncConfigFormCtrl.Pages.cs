using CertificateTools;
using Net2MgrBase.Controller;

namespace Net2MultiSyncServerMgr.Controller
{
    public partial class MainMultiSyncConfigFormCtrl
    {
        private I_Controller GetChildsController()
        {
            Net2ChildsConnectionCtrl childsCtrl = new Net2ChildsConnectionCtrl(m_mainForm, m_net2, m_settings, m_tooltip);
            childsCtrl.OnCheckSameAsParentHost = HandleCheckSameAsParentHost;
            childsCtrl.OnValidityChanged += HandleControllerValidityChanged;
            return childsCtrl;
        }

        private I_Controller GetSyncTimingController()
        {
            m_syncTimingController = new SyncTimingCtrl(m_mainForm, m_settings, m_tooltip);
            m_syncTimingController.OnValidityChanged += HandleControllerValidityChanged;
            return m_syncTimingController;
        }

        private I_Controller GetServiceAPISettingsController()
        {
            m_serviceAPICtrl = new ServiceAPISettingsCtrl(m_mainForm, m_settings, m_tooltip);
            m_serviceAPICtrl.Init();
            return m_serviceAPICtrl;
        }

        // The service starts once every page was valid when the settings were saved
        protected override void OnAfterSave()
        {
            m_settings.A(ConfigSourceBase.Configured, m_controllers.TrueForAll(c => c.IsValid()));
        }
    }
}
