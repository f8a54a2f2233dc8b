using a;
using CertificateTools;
using Net2MgrBase.Controller;
using AzureTenant = AccessService.CatalogEntry;

namespace Net2AzureSyncServerMgr.Controller
{
    public partial class MainAzureSyncConfigFormCtrl
    {
        private I_Controller GetAzureConnectionCtrl()
        {
            m_azureConnectionCtrl = new AzureConnectionCtrl(m_mainForm, m_settings, m_tooltip);
            m_azureConnectionCtrl.OnValidityChanged += HandleControllerValidityChanged;
            m_azureConnectionCtrl.OnActivityStartStop += HandleActivityStartStop;
            m_azureConnectionCtrl.Init();
            return m_azureConnectionCtrl;
        }

        private I_Controller GetSyncTimingController()
        {
            m_syncCtrl = new SyncTimingCtrl(m_mainForm, m_settings, m_tooltip);
            m_syncCtrl.OnValidityChanged += HandleControllerValidityChanged;
            m_syncCtrl.Init();
            return m_syncCtrl;
        }

        private I_Controller GetPhotoSyncSettingsController()
        {
            m_photoSyncSettingsController = new PhotoSyncSettingsCtrl(m_mainForm, m_settings, m_tooltip);
            m_photoSyncSettingsController.OnValidityChanged += HandleControllerValidityChanged;
            m_photoSyncSettingsController.Init();
            return m_photoSyncSettingsController;
        }

        private I_Controller GetThirdPartySettingsController()
        {
            m_thirdPartySettingsController = new ThirdPartySettingsCtrl(m_mainForm, m_settings, m_tooltip);
            m_thirdPartySettingsController.OnValidityChanged += HandleControllerValidityChanged;
            m_thirdPartySettingsController.Init();
            return m_thirdPartySettingsController;
        }

        private I_Controller GetServiceHanderController()
        {
            m_serviceHandlerController = (ServiceHandlingCtrl<AppSettings2>)GetServiceController();
            return m_serviceHandlerController;
        }

        // The mapping page of a tenant, after the Azure connection page and the pages of the tenants before it
        private void AddAzureNet2Ctrl(AzureTenant tenant, int index)
        {
            AzureNet2Ctrl ctrl = new AzureNet2Ctrl(m_mainForm, m_settings, m_net2, tenant, index, m_lstNet2UserFieldNames, m_lstCardTypes, m_tooltip);
            ctrl.OnActivityStartStop += HandleActivityStartStop;
            m_controllers.Insert(m_controllers.IndexOf(m_azureConnectionCtrl) + 1 + index, ctrl);
        }

        // The service runs only with a configuration whose pages were all valid when saved
        protected override void OnAfterSave()
        {
            m_settings.A(ConfigSourceBase.Configured, m_controllers.TrueForAll(c => c.IsValid()));
        }
    }
}
