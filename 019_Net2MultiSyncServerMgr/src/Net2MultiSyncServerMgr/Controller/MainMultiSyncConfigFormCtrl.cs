/*
 * Builds the multi-sync configuration form by registering its panel controllers in a fixed order
 * and reacting when the Net2 connection becomes valid. Once the Net2 connection controller reports
 * valid, the user fields and timezones are read from the Net2 host and handed to the sync settings
 * and sync timing controllers before each one's Init runs. The host comparison helper matches
 * hosts after trimming and ignoring case, with null handled separately.
 */
using FieldOption = App.Admin.TextItem;
using Net2Settings = CertificateTools.ConfigSourceBase;
using SyncSettings;
using log4net;
using Net2MgrBase.Controller;
using Net2MultiSyncServer.DAO;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;

namespace Net2MultiSyncServerMgr.Controller
{
    public partial class MainMultiSyncConfigFormCtrl : MainConfigFormCtrl<SyncSettings2, SyncSettingsHost>
    {
        private List<FieldOption> m_allNet2UserFieldNames;

        private SyncSettingsCtrl m_userMarkerSelectionCtrl;
        private Net2ConnectionCtrl<Net2Settings> m_net2Ctrl;
        private SyncTimingCtrl m_syncTimingController;
        private ServiceAPISettingsCtrl m_serviceAPICtrl;

        /// <summary>
        /// Controllers are added to m_controllers in this order; the Net2 connection controller is
        /// kept in m_net2Ctrl as well because the parent host check reads its Net2Host.
        /// </summary>
        protected override void SetupPanels()
        {
            m_net2Ctrl = (Net2ConnectionCtrl<Net2Settings>)GetNet2ConnectionController();
            m_controllers.Add(m_net2Ctrl);

            m_controllers.Add(GetChildsController());

            m_controllers.Add(GetSyncTimingController());

            m_controllers.Add(GetUserMarkerSelectionController());
            m_controllers.Add(GetMailController());
            m_controllers.Add(GetLicenceController());
            m_controllers.Add(GetServiceAPISettingsController());
            m_controllers.Add(GetServiceController(false));
            m_controllers.Add(GetLogController());
        }

        private I_Controller GetUserMarkerSelectionController()
        {
            m_userMarkerSelectionCtrl = new SyncSettingsCtrl(m_mainForm, m_net2, m_settings, m_tooltip);
            return m_userMarkerSelectionCtrl;
        }

        /// <summary>
        /// Only an exact Net2ConnectionCtrl&lt;Net2Settings&gt; type match is handled, and only a
        /// change to valid triggers the reload; becoming invalid does nothing here.
        /// </summary>
        protected override void CustomControllerValidityChanged(object sender, bool isNowValid)
        {
            if (sender.GetType() == typeof(Net2ConnectionCtrl<Net2Settings>))
            {
                if (isNowValid)
                {
                    PerformNet2DependantActions();
                }
            }
        }

        /// <summary>
        /// Lists must be assigned before Init, because SyncSettingsCtrl.Init validates
        /// Net2UserFields and throws when there are two or fewer entries.
        /// </summary>
        private void PerformNet2DependantActions()
        {
            // Keeps only the user field items whose Key appears in
            // SyncSettingsHost.CustomFieldNames.
            m_allNet2UserFieldNames = m_net2.GetUserFieldItems(false, false).FindAll(f => Array.IndexOf(SyncSettingsHost.CustomFieldNames, f.Key) >= 0);
            m_userMarkerSelectionCtrl.Net2UserFields = m_allNet2UserFieldNames;
            m_syncTimingController.Timezones = m_net2.GetTimezoneIdNames(null);

            m_userMarkerSelectionCtrl.Init();
            m_syncTimingController.Init();
        }

        /// <summary>
        /// Both null counts as the same host and only one null as different; otherwise, for
        /// example, " Server1 " and "server1" match after trimming and a case-insensitive compare.
        /// </summary>
        private bool HandleCheckSameAsParentHost(string host)
        {
            string parentHost = m_net2Ctrl.Net2Host;

            if (host == null && parentHost == null)
            {
                return true;
            }

            if ((host == null && parentHost != null) || (host != null && parentHost == null))
            {
                return false;
            }

            return host.Trim().Equals(parentHost.Trim(), StringComparison.InvariantCultureIgnoreCase);
        }

    }
}
