/*
 * Builds the main configuration form's page controllers for the reporter manager: Net2 connection,
 * mail, reporter query settings, licence, service and log. Before the reporter page is checked, it
 * copies the mail page's enabled state into the reporter page so that query editors know whether
 * mail output can be used.
 */
namespace Net2ReporterMgr.Controller {
    using System.Windows.Forms;
    using Net2ReporterMgr.Dialogs;
    using ReporterConfig = Net2Reporter.Host.ReportSettings;

    /// <summary>
    /// The generic arguments tie the base form controller to the reporter settings type and the
    /// Net2Settings connection object, which are what m_settings and m_net2 hold.
    /// </summary>
    class MainNet2ReporterSettingsController : Net2MgrBase.Controller.MainConfigFormCtrl<ReporterConfig, Net2Settings> {
        #region Controller Fields
        private Net2MgrBase.Controller.LicenceHandlerCtrl<ReporterConfig> m_licenceHandlerController;
        private Net2MgrBase.Controller.MailSettingsCtrl<ReporterConfig> m_mailSettingsCtrl;
        private ReporterSettingsController m_reporterSettingsCtrl;
        #endregion

        #region Constructors
        public MainNet2ReporterSettingsController() : base() { }
        #endregion

        #region Public Methods
        /// <summary>
        /// Controllers are appended to m_controllers in this order. The mail and reporter
        /// controllers are also kept in fields because BeforeCheckCurentPage needs both. Each cast
        /// throws InvalidCastException if the base getter returns a different controller type.
        /// </summary>
        protected override void SetupPanels() {
            m_controllers.Add(GetNet2ConnectionController());
            m_mailSettingsCtrl = (Net2MgrBase.Controller.MailSettingsCtrl<ReporterConfig>)GetMailController();
            m_controllers.Add(m_mailSettingsCtrl);
            m_reporterSettingsCtrl = (ReporterSettingsController)GetReporterSettingsController();
            m_controllers.Add(m_reporterSettingsCtrl);
            m_licenceHandlerController = (Net2MgrBase.Controller.LicenceHandlerCtrl<ReporterConfig>)GetLicenceController();
            m_controllers.Add(m_licenceHandlerController);
            m_controllers.Add(GetServiceController(false));
            m_controllers.Add(GetLogController());
        }

        /// <summary>
        /// Builds the reporter page from the base class's connection, main form, settings and
        /// tooltip. Its constructor already adds the hidden panel to the form. Init is then called
        /// for the I_Controller contract.
        /// </summary>
        private Net2MgrBase.Controller.I_Controller GetReporterSettingsController() {
            ReporterSettingsController retVal = new ReporterSettingsController(m_net2, m_mainForm, m_settings, m_tooltip);

            retVal.Init();

            return retVal;
        }

        protected override void BeforeCheckCurentPage(Net2MgrBase.Controller.I_Controller controller) {
            // GetType() matches only this exact class, not subclasses.
            if (controller.GetType() == typeof(ReporterSettingsController))
                m_reporterSettingsCtrl.MailServerEnabled = m_mailSettingsCtrl.IsMailEnabled();
        }
        #endregion
    }
}
