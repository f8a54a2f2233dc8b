using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ADSync.Config;
using ADXS;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;

namespace Net2ADSyncServerMgr.Controller
{
    /// <summary>
    /// Main controller of Net2ADSyncServerMgr: the pages in order, the Net2 and AD lists they offer, the values one page
    /// passes to the next, the "configured" flag on save.
    /// </summary>
    public class MainADSyncConfigFormCtrl : MainConfigFormCtrl<SyncSettings, UserRepository>
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger("MainADSyncConfigFormCtrl");

        private readonly ADClient m_adClient = new ADClient();
        private ADConnectionCtrl m_adConnectionCtrl;
        private ADSyncSettingsCtrl m_syncSettingsCtrl;
        private LinkADNet2FieldCtrl m_fieldLinkCtrl;
        private ADCardSettingsCtrl m_cardCtrl;
        private AccessLevelTypeSelectionCtrl m_accessLevelTypeCtrl;
        private SpecialSettingsCtrl m_specialCtrl;
        private PhotosToIgnoreSelectionCtrl m_photosCtrl;
        private SyncTimingCtrl m_timingCtrl;
        private EvaluationCtrl m_evaluationCtrl;
        private ReactivateUsersCtrl m_reactivateCtrl;
        private DerivedAccessLevelOverviewCtrl m_derivedCtrl;
        private bool m_net2ListsLoaded, m_adListsLoaded, m_photosInitialized;

        protected override void SetupPanels()
        {
            m_mainForm.Icon = Resources2.ResourceIcon08();
            m_controllers.Add(GetNet2ConnectionController());
            m_adConnectionCtrl = Page(new ADConnectionCtrl(m_adClient, m_mainForm, m_settings, m_tooltip));
            m_adConnectionCtrl.OnValidityChanged += HandleControllerValidityChanged;
            m_adConnectionCtrl.OnActivityStartStop += HandleActivityStartStop;
            m_adConnectionCtrl.OnFreezePage += HandleActivityStartStop;
            m_syncSettingsCtrl = Page(new ADSyncSettingsCtrl(m_mainForm, m_settings, m_tooltip));
            m_syncSettingsCtrl.OnValidityChanged += HandleControllerValidityChanged;
            m_fieldLinkCtrl = Page(new LinkADNet2FieldCtrl(m_mainForm, m_settings, m_tooltip));
            m_fieldLinkCtrl.OnValidityChanged += HandleControllerValidityChanged;
            m_cardCtrl = Page(new ADCardSettingsCtrl(m_mainForm, m_settings, m_tooltip));
            m_accessLevelTypeCtrl = Page(new AccessLevelTypeSelectionCtrl(m_mainForm, m_settings, m_tooltip));
            m_specialCtrl = Page(new SpecialSettingsCtrl(m_mainForm, m_settings, m_tooltip));
            m_accessLevelTypeCtrl.OnUseGlobalAccessLevelChanged += (s, useGlobal) => m_specialCtrl.PrivateAccessLevels = !useGlobal;
            m_photosCtrl = Page(new PhotosToIgnoreSelectionCtrl(m_mainForm, m_settings, m_net2, m_tooltip));
            m_timingCtrl = Page(new SyncTimingCtrl(m_mainForm, m_settings, m_tooltip));
            m_timingCtrl.OnValidityChanged += HandleControllerValidityChanged;
            m_evaluationCtrl = Page(new EvaluationCtrl((MainForm)m_mainForm, m_settings, m_net2, m_tooltip));
            m_evaluationCtrl.OnValidityChanged += HandleControllerValidityChanged;
            m_evaluationCtrl.OnActivityStartStop += HandleActivityStartStop;
            m_evaluationCtrl.OnFreezePage += HandleActivityStartStop;
            m_reactivateCtrl = Page(new ReactivateUsersCtrl(m_mainForm, m_settings, m_net2, m_tooltip));
            m_derivedCtrl = Page(new DerivedAccessLevelOverviewCtrl(m_mainForm, m_tooltip));
            m_derivedCtrl.OnRefreshALs += (s, e) => m_derivedCtrl.BaseAccessLevelsByDerivedAccessLevel = m_net2.GetGroupedNames();
            m_controllers.Add(GetMailController());
            m_controllers.Add(GetLicenceController());
            m_controllers.Add(GetServiceController(false));
            m_controllers.Add(GetLogController());
        }

        private T Page<T>(T controller) where T : I_Controller
        {
            controller.Init();
            m_controllers.Add(controller);
            return controller;
        }

        // Fills the lists the pages offer once Net2 and AD are signed in to, and passes the values of the pages before
        protected override void BeforeCheckCurentPage(I_Controller controller)
        {
            if (!m_net2ListsLoaded && m_net2.IsConnected)
                LoadNet2Lists();
            if (!m_adListsLoaded && m_adConnectionCtrl.IsValid() && !string.IsNullOrEmpty(m_adClient.Server))
                LoadADLists();
            LicenceLevel licence = m_settings.LicType;
            m_accessLevelTypeCtrl.IsUltimate = licence == LicenceLevel.Ultimate;
            if (controller == m_fieldLinkCtrl)
            {
                m_fieldLinkCtrl.Net2ADSyncField = m_syncSettingsCtrl.Net2ADSyncField;
                m_fieldLinkCtrl.Net2SyncMarkerField = m_syncSettingsCtrl.Net2SyncMarkerField;
                m_fieldLinkCtrl.DepartmentADAttribute = m_syncSettingsCtrl.DepartmentADAttribute;
                if (m_adListsLoaded)
                {
                    m_fieldLinkCtrl.ToADCardAttribute = m_cardCtrl.ADCardAttribute;
                    m_fieldLinkCtrl.ToADPinAttribute = m_cardCtrl.ADPinAttribute;
                    m_fieldLinkCtrl.ToADLicensePlateAttribute = m_cardCtrl.ADLicensePlateAttribute;
                }
            }
            else if (controller == m_syncSettingsCtrl && m_net2ListsLoaded)
            {
                m_syncSettingsCtrl.FreeNet2FieldNames = m_fieldLinkCtrl.UnUsedNet2StringFields;
            }
            else if (controller == m_specialCtrl)
            {
                m_specialCtrl.LicenceType = licence;
                m_specialCtrl.PrivateAccessLevels = m_accessLevelTypeCtrl.UseIndividualAccessLevels;
                m_specialCtrl.IsBarredDisabledDepartmentEnabled = !m_syncSettingsCtrl.ExemptDepartmentFromSync;
            }
            else if (controller == m_photosCtrl && m_adListsLoaded)
            {
                SetADQuery(m_photosCtrl);
            }
            else if (controller == m_evaluationCtrl)
            {
                m_evaluationCtrl.LicenceType = licence;
                m_evaluationCtrl.UseIndividualAccessLevels = m_accessLevelTypeCtrl.UseIndividualAccessLevels;
                m_evaluationCtrl.UseNestedGroups = m_specialCtrl.UseNestedGroups;
                m_evaluationCtrl.MaximumADSyncThreads = m_specialCtrl.MaximumADSyncThreads;
                m_evaluationCtrl.ADSyncTimeOut = m_specialCtrl.ADSyncTimeOut;
                m_evaluationCtrl.Net2ADSyncField = m_syncSettingsCtrl.Net2ADSyncField;
                m_evaluationCtrl.Net2SyncMarkerField = m_syncSettingsCtrl.Net2SyncMarkerField;
                m_evaluationCtrl.SyncADPhotos = m_syncSettingsCtrl.SyncADPhotos;
                m_evaluationCtrl.ADPhotoAttribute = m_syncSettingsCtrl.ADPhotoAttribute;
                m_evaluationCtrl.AllLinkedNet2Fields = m_fieldLinkCtrl.AllLinkedNet2Fields;
                m_evaluationCtrl.LinkedADNet2Field = m_fieldLinkCtrl.AllLinkedNet2Fields;
                if (m_adListsLoaded)
                {
                    m_evaluationCtrl.ADCardMetaInfo = m_cardCtrl.ADCardMetaInfo;
                    m_evaluationCtrl.ADRootOU = m_adConnectionCtrl.ADRootOU;
                    m_evaluationCtrl.ADUserFilter = m_adConnectionCtrl.ADUserFilter;
                    m_evaluationCtrl.ADClient = m_adClient;
                }
            }
        }

        private void LoadNet2Lists()
        {
            int pinLength = m_net2.GetCardFormat();
            m_cardCtrl.PinLength = pinLength;
            m_evaluationCtrl.PinLength = pinLength;
            m_fieldLinkCtrl.AllNet2UserFieldNames = m_net2.GetUserFieldItems();
            m_syncSettingsCtrl.FreeNet2FieldNames = m_fieldLinkCtrl.UnUsedNet2StringFields;
            m_timingCtrl.Timezones = m_net2.GetTimezoneList();
            m_specialCtrl.SetDepartments(m_net2.GetDepartmentNames());
            m_reactivateCtrl.Departments = m_net2.GetDepartmentList();
            m_reactivateCtrl.InactiveUsers = m_net2.GetAllUsers();
            m_derivedCtrl.BaseAccessLevelsByDerivedAccessLevel = m_net2.GetGroupedNames();
            m_net2ListsLoaded = true;
        }

        // The AD attributes the pages offer: the string attributes of the AD user signing up on the AD page (by sAMAccountName)
        private void LoadADLists()
        {
            List<string> attributes;
            try
            {
                attributes = m_adClient.GetStringPropertyNamesBySAMAccountName(m_mainForm.Controls.OfType<AdConnectionPanel>().Single().GetUserName());
            }
            catch (ADException ex)
            {
                Log.Warn(ex.Message);
                return;
            }
            // the attributes the settings name stay selectable
            string notUsed = StringTables.StringPool.GetString6();
            IEnumerable<string> named = new[] { m_settings.GetADCardAttribute(), m_settings.GetADPinAttribute(), m_settings.GetADLicensePlateAttribute(), m_settings.GetADCallerIdAttribute(), m_settings.GetADDepartmentAttribute() }
                .Concat(m_settings.LINKED_AD_TO_NET2_FIELDS.Select(l => l[0])).Concat(m_settings.LINKED_NET2_TO_AD_FIELDS.Select(l => l[1]));
            attributes.AddRange(named.Where(a => !string.IsNullOrEmpty(a) && a != notUsed && !attributes.Contains(a)).Distinct());
            attributes.Sort();
            m_fieldLinkCtrl.AllADAttributeNames = attributes;
            m_syncSettingsCtrl.AvailableADAttributes = new List<string>(attributes);
            m_syncSettingsCtrl.ADPhotoAttributes = new ADPhotoProperties().ToList();
            List<string> cardAttributes = new List<string> { notUsed };
            cardAttributes.AddRange(attributes);
            m_cardCtrl.SetAttributeNames(cardAttributes, cardAttributes);
            m_adListsLoaded = true;
        }

        // The photo search runs on the AD page's settings; the photos ignored so far are shown before the first search
        private void SetADQuery(PhotosToIgnoreSelectionCtrl photos)
        {
            photos.ADRootOU = m_adConnectionCtrl.ADRootOU;
            photos.ADUserFilter = m_adConnectionCtrl.ADUserFilter;
            photos.ADPhotoAttribute = m_syncSettingsCtrl.ADPhotoAttribute;
            photos.UseNestedGroups = m_specialCtrl.UseNestedGroups;
            if (!m_photosInitialized)
            {
                photos.ADClient = m_adClient;
                photos.Init();
                m_mainForm.Controls.OfType<PhotosToIgnorePanel>().Single().EvaluationFinished(m_settings.PhotosToIgnore.Select(md5 => new PhotoInfo(null, md5, true)).ToList());
                m_photosInitialized = true;
            }
        }

        protected override void HandleLicenceTypeChanged(object sender, int licenceType)
        {
            m_accessLevelTypeCtrl.IsUltimate = m_settings.LicType == LicenceLevel.Ultimate;
            m_specialCtrl.LicenceType = m_settings.LicType;
            m_evaluationCtrl.LicenceType = m_settings.LicType;
        }

        // The service syncs only when every page was valid at the last save
        protected override void OnAfterSave()
        {
            m_settings.AssignIsValid(m_controllers.TrueForAll(c => c.IsValid()));
        }
    }
}
