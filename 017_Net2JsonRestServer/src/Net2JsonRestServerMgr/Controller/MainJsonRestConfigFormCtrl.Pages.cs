using Net2MgrBase.Controller;
using b;

namespace Net2JsonRestServerMgr.Controller
{
    public partial class MainJsonRestConfigFormCtrl
    {
        private I_Controller GetRestServerController()
        {
            m_restServerController = new RestServerCtrl(m_mainForm, m_settings, m_tooltip);
            m_restServerController.OnValidityChanged += HandleControllerValidityChanged;
            m_restServerController.Init();
            return m_restServerController;
        }

        private I_Controller GetStaticFilesController()
        {
            m_staticFilesController = new StaticFilesCtrl(m_mainForm, m_settings, m_tooltip);
            m_staticFilesController.OnValidityChanged += HandleControllerValidityChanged;
            m_staticFilesController.Init();
            return m_staticFilesController;
        }

        private I_Controller GetServerScriptingController()
        {
            m_serverScriptingController = new ServerScriptingCtrl(m_mainForm, m_settings, m_tooltip);
            m_serverScriptingController.OnValidityChanged += HandleControllerValidityChanged;
            m_serverScriptingController.Init();
            return m_serverScriptingController;
        }

        // The service page, with the link to the web app of the running service
        private I_Controller GetMyServiceController()
        {
            m_shCtrl = (ServiceHandlingCtrl<ConfigSettings>)GetServiceController(true);
            return m_shCtrl;
        }
    }
}
