/*
 * Sets up the counted access configuration form as an ordered list of page controllers, starting
 * with the Net2 connection page. When that connection page turns valid, door controllers, user
 * fields and access levels are loaded through m_net2 and pushed into the counter door page. After
 * a save, IsConfigured is set only if every page reports valid, and then the settings are written.
 */
using ConfigStore = CertificateTools.ConfigSourceBase;
using CounterAccess;
using Net2MgrBase.Controller;

namespace Net2CountedAccessMgr.Controller
{
    public partial class MainCAConfigFormCtrl : MainConfigFormCtrl<CounterDoorSettings, Net2DataLoader>
    {
        private CounterDoorSelectionCtrl m_counterDoorSelectionCtrl;

        public MainCAConfigFormCtrl() { }

        protected override void SetupPanels()
        {
            m_controllers.Add(GetNet2ConnectionController());

            // CD selection , requires Net 2 connection for the door controller selection
            m_controllers.Add(GetCounterDoorController());
            m_controllers.Add(GetMailController());

            // add licence, service and log controllers
            m_controllers.Add(GetLicenceController());
            m_controllers.Add(GetServiceController(false));
            m_controllers.Add(GetLogController());
        }

        protected override void CustomControllerValidityChanged(object sender, bool isNowValid)
        {
            // The exact runtime type is compared, so a subclass of the connection controller would
            // not trigger loading; a change to invalid does nothing.
            if (sender.GetType() == typeof(Net2ConnectionCtrl<ConfigStore>))
            {
                if (isNowValid)
                {
                    PerformNet2DependantActions();
                }
            }
        }

        private void PerformNet2DependantActions()
        {
            m_counterDoorSelectionCtrl.AllDoorControllers = m_net2.GetDoorControllers();
            m_counterDoorSelectionCtrl.AllUserFields = m_net2.GetUserFieldItems(false, false);
            m_counterDoorSelectionCtrl.AllAccessLevels = m_net2.GetAccessLevels();
        }

        protected override void OnAfterSave()
        {
            bool isconfigured = true;

            foreach (I_Controller controller in m_controllers)
            {
                // The && short-circuits, so once one page is invalid the remaining pages are not
                // asked.
                isconfigured = isconfigured && controller.IsValid();
            }
            m_settings.IsConfigured = isconfigured;
            m_settings.WriteSettings();
        }
    }
}
