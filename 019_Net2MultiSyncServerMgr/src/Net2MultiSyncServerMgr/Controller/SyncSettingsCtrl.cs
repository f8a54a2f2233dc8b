/*
 * Controls the sync settings panel, where a user-id field and a sync marker field are chosen from
 * the Net2 user fields, together with the sync, access-level, task-count, blacklist and lock-down
 * options. Net2UserFields must be set before Init, which throws unless there are at least three
 * fields whose first and last keys differ. Those two keys are the fallback pair. Init loads the
 * stored pair, replaces it with the fallback pair if it is invalid, and fills the two dropdowns so
 * that each one leaves out the field chosen in the other. Selection changes update the remembered
 * pair, which IsChanged, IsValid and WriteSettings use instead of reading the panel.
 */
using FieldOption = App.Admin.TextItem;
using log4net;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;
using Net2MultiSyncServerMgr.Resources;
using SyncSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Net2MultiSyncServerMgr.Controller
{
    public class SyncSettingsCtrl : I_Controller
    {
        public delegate void MarkerFieldHandler(string userIdField, string syncMarkerField);

        protected readonly static log4net.ILog m_logger = log4net.LogManager.GetLogger("MGR");

        private SyncSettingsControl m_panel;
        private SyncSettings2 m_settings;

        /// <summary>
        /// The current dropdown choices; both stay null until Init, so IsValid is false before
        /// then.
        /// </summary>
        private string m_net2FieldForUserId = null;
        private string m_net2FieldForSyncMarker = null;

        /// <summary>
        /// Fallback pair taken from the first and last Net2 user field keys by
        /// ValidateNet2UserFields.
        /// </summary>
        private string m_safeUserIdField = null;
        private string m_safeSyncMarkerField = null;

        public bool MustBeConcealed { get; set; }

        public SyncSettingsCtrl(Form baseForm, SyncSettingsHost net2, SyncSettings2 settings, ToolTip toolTip)
        {
            m_panel = new SyncSettingsControl(toolTip);
            m_panel.MarkerFieldChanged += SelectionChangedHandler;
            m_settings = settings;
            Net2UserFields = new List<FieldOption>();

            baseForm.Controls.Add(m_panel);
            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_panel.Visible = false;
        }

        public List<FieldOption> Net2UserFields { get; set; }

        public void Activate()
        {
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        /// <summary>
        /// Field validation must run before the dropdowns are filled, because
        /// SetDropDownsWithSettings relies on the fallback pair it sets.
        /// </summary>
        public void Init()
        {
            ValidateNet2UserFields();
            SetDropDownsWithSettings();

            m_panel.SetSyncEnabled(m_settings.GetSyncEnabled());
            m_panel.SetCreateMissingAccessLevels(m_settings.GetCreateMissingAccessLevels());
            m_panel.SetConcurrentTaskCount(m_settings.GetConcurrentTaskCount());

            m_panel.SetBlacklistResetHours(m_settings.GetBlacklistResetHours());
            m_panel.SetBlacklistResetMinutes(m_settings.GetBlacklistResetMinutes());
            m_panel.SetLockDownCheck(m_settings.GetLockDownCheck());
        }

        /// <summary>
        /// The field names are compared with string.Equals, so null on either side is compared
        /// without throwing; the other options are read straight from the panel.
        /// </summary>
        public bool IsChanged()
        {
            return !string.Equals(m_net2FieldForUserId, m_settings.GetUserIdField()) ||
                !string.Equals(m_net2FieldForSyncMarker, m_settings.GetSyncMarkerField()) ||
                m_panel.GetSyncEnabled() != m_settings.GetSyncEnabled() ||
                m_panel.GetCreateMissingAccessLevels() != m_settings.GetCreateMissingAccessLevels() ||
                m_panel.GetConcurrentTaskCount() != m_settings.GetConcurrentTaskCount() ||
                m_panel.GetBlacklistResetHours() != m_settings.GetBlacklistResetHours() ||
                m_panel.GetBlacklistResetMinutes() != m_settings.GetBlacklistResetMinutes() ||
                m_panel.GetLockDownCheck() != m_settings.GetLockDownCheck();
        }

        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(m_net2FieldForUserId) &&
                !string.IsNullOrWhiteSpace(m_net2FieldForSyncMarker);
        }

        public void WriteSettings()
        {
            m_settings.SetUserIdField(m_net2FieldForUserId);
            m_settings.SetSyncMarkerField(m_net2FieldForSyncMarker);

            m_settings.SetSyncEnabled(m_panel.GetSyncEnabled());
            m_settings.SetCreateMissingAccessLevels(m_panel.GetCreateMissingAccessLevels());
            m_settings.SetConcurrentTaskCount(m_panel.GetConcurrentTaskCount());

            m_settings.SetBlacklistResetHours(m_panel.GetBlacklistResetHours());
            m_settings.SetBlacklistResetMinutes(m_panel.GetBlacklistResetMinutes());
            m_settings.SetLockDownCheck(m_panel.GetLockDownCheck());
        }

        /// <summary>
        /// The panel reports both current values. If the user-id value differs from the remembered
        /// one it is treated as a user-id change; otherwise it is treated as a sync marker change.
        /// The other dropdown is then reloaded without the newly chosen field.
        /// </summary>
        private void SelectionChangedHandler(string userIdField, string syncMarkerField)
        {
            if (m_net2FieldForUserId != userIdField)
            {
                m_net2FieldForUserId = userIdField; // update the memory of the current selected value
                m_panel.LoadSyncMarkerFields(Net2UserFields
                    .Where(f => !f.Key.Equals(userIdField))
                    .ToList());
            }
            else
            {
                m_net2FieldForSyncMarker = syncMarkerField; // update the memory of the current selected value
                m_panel.LoadUserIdFields(Net2UserFields
                    .Where(f => !f.Key.Equals(syncMarkerField))
                    .ToList());
            }
        }

        /// <summary>
        /// Count must be above two, and the first and last keys must differ to be used as the
        /// fallback pair.
        /// </summary>
        private void ValidateNet2UserFields()
        {
            if (Net2UserFields == null)
            {
                throw new Exception("Net2 user fields are not set before initialization of user marker selection.");
            }

            if (Net2UserFields.Count <= 2)
            {
                throw new Exception(string.Format("There are just {0} user Net2 user fields, which is not enough.", Net2UserFields.Count));
            }

            m_safeUserIdField = Net2UserFields.Select(f => f.Key).FirstOrDefault();
            m_safeSyncMarkerField = Net2UserFields.Select(f => f.Key).LastOrDefault();

            if (m_safeUserIdField.Equals(m_safeSyncMarkerField))
            {
                throw new Exception("The Net2 user fields are not unique.");
            }
        }

        /// <summary>
        /// For example, with fields A, B, C, D and B stored for both, the pair becomes A and D; the
        /// user-id list is A, B, C and the marker list is B, C, D.
        /// </summary>
        private void SetDropDownsWithSettings()
        {
            UserMarkerSelection setings = new UserMarkerSelection(m_settings.GetUserIdField(), m_settings.GetSyncMarkerField());
            setings = ValidateSettings(setings);

            List<FieldOption> userIdFields = GetNet2FieldsWithout(setings.SyncMarkerField);
            List<FieldOption> syncMarkerFields = GetNet2FieldsWithout(setings.UserIdField);

            m_panel.LoadUserIdFields(userIdFields);
            m_panel.LoadSyncMarkerFields(syncMarkerFields);

            // First cannot fail here, because ValidateSettings ensures both keys exist and differ,
            // so neither is removed from its own list.
            FieldOption selectedUserIdField = userIdFields.First(f => f.Key == setings.UserIdField);
            FieldOption selectedSyncMarkerField = syncMarkerFields.First(f => f.Key == setings.SyncMarkerField);

            m_panel.SelectUserIdField(selectedUserIdField);
            m_panel.SelectSyncMarkerField(selectedSyncMarkerField);

            m_net2FieldForUserId = selectedUserIdField.Key;
            m_net2FieldForSyncMarker = selectedSyncMarkerField.Key;
        }

        private List<FieldOption> GetNet2FieldsWithout(string fieldName)
        {
            return Net2UserFields
                .Where(f => !f.Key.Equals(fieldName))
                .ToList();
        }

        /// <summary>
        /// Only the first failing check is logged, and any failure replaces both fields with the
        /// fallback pair, not just the field that failed.
        /// </summary>
        private UserMarkerSelection ValidateSettings(UserMarkerSelection selection)
        {
            if (AreUserFieldsEqual(selection))
            {
                m_logger.DebugFormat("User id field and sync marker field are equal ('{0}'). User id field set to '{1}' and sync marker field set to '{2}'.",
                    selection.UserIdField, m_safeUserIdField, m_safeSyncMarkerField);

                selection = GetSafeUserMarkerSelection(selection);
            }
            else if (!IsExistingNet2Field(selection.UserIdField))
            {
                m_logger.DebugFormat("The user id field '{0}' is not a valid Net2 user field. \nChanged user id field to '{1}' and sync marker field to '{2}'.",
                    selection.UserIdField, m_safeUserIdField, m_safeSyncMarkerField);

                selection = GetSafeUserMarkerSelection(selection);

            }
            else if (!IsExistingNet2Field(selection.SyncMarkerField))
            {
                m_logger.DebugFormat("The sync marker field '{0}' is not a valid Net2 user field. \nChanged sync marker field to '{1}' and user id field to '{2}'.",
                    selection.SyncMarkerField, m_safeSyncMarkerField, m_safeUserIdField);

                selection = GetSafeUserMarkerSelection(selection);
            }

            return selection;
        }

        private bool IsExistingNet2Field(string fieldName)
        {
            // Matches keys exactly against the current Net2UserFields.
            return Net2UserFields.Select(f => f.Key).Contains(fieldName);
        }

        private bool AreUserFieldsEqual(UserMarkerSelection selection)
        {
            return selection.UserIdField.Equals(selection.SyncMarkerField);
        }

        /// <summary>
        /// Changes the passed selection in place and returns it.
        /// </summary>
        private UserMarkerSelection GetSafeUserMarkerSelection(UserMarkerSelection selection)
        {
            selection.UserIdField = m_safeUserIdField;
            selection.SyncMarkerField = m_safeSyncMarkerField;

            return selection;
        }
    }
}
