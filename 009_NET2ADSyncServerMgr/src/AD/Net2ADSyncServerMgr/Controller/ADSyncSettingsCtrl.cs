/*
 * Controls the page that maps AD data onto Net2 users: the Net2 fields used as sync key and
 * marker, the department source (an AD attribute, the user group or a default text), the
 * user-department exemption and photo sync. Init loads SyncSettings into the SyncSettingsControl
 * panel. Panel edits raise SettingsChanged, which runs IsValid again and notifies
 * OnValidityChanged only when validity flips. The host supplies option lists through the
 * write-only properties, and WriteSettings copies the panel values back. The entry "** Not Used
 * **" is the department choice for no AD attribute.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ADSync.Config;
using A;
using log4net;
using Net2MgrBase.Controller;
using FieldChoice = App.Admin.TextItem;

namespace Net2ADSyncServerMgr.Controller
{
    public class ADSyncSettingsCtrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("ADSyncSettingsCtrl");

        public event BoolValueChangeHandler OnValidityChanged;

        public string Net2SyncMarkerField
        {
            get { return m_panel.MarkerField; }
        }

        public string Net2ADSyncField
        {
            get { return m_panel.AdKeyField; }
        }

        /// <summary>
        /// Write-only; splits the given fields into the marker option list and the sync key option
        /// list.
        /// </summary>
        public List<FieldChoice> FreeNet2FieldNames
        {
            set { SetNet2FieldNames(value); }
        }

        public List<string> ADPhotoAttributes
        {
            set { m_panel.PhotoAttributeOptions = value; }
        }

        public bool SyncADPhotos
        {
            get { return m_panel.PhotoSyncEnabled; }
        }

        public bool ExemptDepartmentFromSync
        {
            get { return m_panel.IgnoreUsersDepartment; }
        }

        public string ADPhotoAttribute
        {
            get { return m_panel.PhotoAttribute; }
        }

        /// <summary>
        /// Write-only; the list passed in is changed, gaining "** Not Used **" as its first
        /// element.
        /// </summary>
        public List<string> AvailableADAttributes
        {
            set { SetADAttributes(value); }
        }

        /// <summary>
        /// Reading returns null when the placeholder entry is selected.
        /// </summary>
        public string DepartmentADAttribute
        {
            get { return GetDepartmentADAttribute(); }
            set { SetDepartmentADAttribute(value); }
        }

        public bool MustBeConcealed { get; set; }

        private SyncSettings m_settings;

        private SyncSettingsControl m_panel;

        /// <summary>
        /// The validity last reported. Each new IsValid result is compared with it so that
        /// OnValidityChanged fires only on a flip.
        /// </summary>
        private bool m_panelIsValid;

        /// <summary>
        /// Set at the end of Init. Before that, IsChanged reports no change and WriteSettings
        /// stores nothing.
        /// </summary>
        private bool m_initialized;

        public ADSyncSettingsCtrl(Form baseForm, SyncSettings settings, ToolTip tooltip)
        {
            m_settings = settings;

            m_panel = new SyncSettingsControl(tooltip);
            m_panel.SettingsChanged += HandlePanelChanged;

            baseForm.Controls.Add(m_panel);

            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            m_panel.Visible = false;
        }

        private void HandlePanelChanged(object sender, System.EventArgs e)
        {
            var oldValue = m_panelIsValid;
            // Validate
            m_panelIsValid = IsValid();

            if (oldValue != m_panelIsValid)
                OnValidityChanged?.Invoke(this, m_panelIsValid);
        }

        private string GetDepartmentADAttribute()
        {
            // Maps the placeholder entry to null for callers; any other selection is returned as
            // it is.
            if ("** Not Used **".Equals(m_panel.Department))
                return null;

            return m_panel.Department;
        }

        private void SetDepartmentADAttribute(string adAttrib)
        {
            m_panel.Department = adAttrib;
        }

        private void SetADAttributes(List<string> lstADAttr)
        {
            // The current selection is saved because DepartmentOptions is replaced next. It is
            // restored afterwards, or the placeholder is chosen if nothing was selected.
            string selected = m_panel.Department;
            lstADAttr.Insert(0, "** Not Used **");
            m_panel.DepartmentOptions = lstADAttr;
            if (string.IsNullOrWhiteSpace(selected))
            {
                m_panel.Department = "** Not Used **";
                return;
            }
            m_panel.Department = selected;
        }

        public void Init()
        {
            m_panel.AdKeyField = m_settings.GetSyncField();
            m_panel.MarkerField = m_settings.GetMarkerField();

            m_panel.DepartmentText = m_settings.GetDefaultDepartment();
            m_panel.GroupToDepartment = m_settings.GetUserGroupAsNet2Department();
            m_panel.IgnoreUsersDepartment = m_settings.GetExemptDepartment();
            m_panel.PhotoAttribute = m_settings.GetADPhotoAttribute();
            m_panel.PhotoSyncEnabled = m_settings.GetSyncADPhotos();
            m_panel.Department = m_settings.GetADDepartmentAttribute();

            // The baseline validity is taken after every field is loaded, so the first panel event
            // is compared against the loaded state.
            m_panelIsValid = IsValid();

            m_initialized = true;
        }

        public void Activate()
        {
            m_panel.Visible = true;
            m_logger.Debug("Activated.");
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public bool IsValid()
        {
            // Valid when at least one department source exists. Example: group mapping off,
            // department "** Not Used **" and blank default text give false; typing any default
            // department makes it true.
            bool valid = m_panel.GroupToDepartment || !"** Not Used **".Equals(m_panel.Department) ||
                !string.IsNullOrWhiteSpace(m_panel.DepartmentText);

            m_logger.DebugFormat("Valid: {0}.", valid);
            return valid;
        }

        public bool IsChanged()
        {
            if (!m_initialized)
                return false;

            // Each field loaded in Init is compared with its stored value; any single difference
            // marks the page as changed.
            bool changed = !m_panel.AdKeyField.Equals(m_settings.GetSyncField()) ||
                        !m_panel.MarkerField.Equals(m_settings.GetMarkerField()) ||
                        !m_panel.DepartmentText.Equals(m_settings.GetDefaultDepartment()) ||
                        !m_panel.GroupToDepartment.Equals(m_settings.GetUserGroupAsNet2Department()) ||
                        !(m_panel.IgnoreUsersDepartment == m_settings.GetExemptDepartment()) ||
                        !(m_panel.PhotoSyncEnabled == m_settings.GetSyncADPhotos()) ||
                        m_panel.PhotoAttribute != m_settings.GetADPhotoAttribute() ||
                        !m_panel.Department.Equals(m_settings.GetADDepartmentAttribute());

            m_logger.DebugFormat("IsChanged(): {0}.", changed);
            return changed;
        }

        public void WriteSettings()
        {
            if (m_initialized)
            {
                m_settings.SetSyncField(m_panel.AdKeyField);
                m_settings.SetMarkerField(m_panel.MarkerField);
                m_settings.SetDefaultDepartment(m_panel.DepartmentText);
                m_settings.SetUserGroupAsNet2Department(m_panel.GroupToDepartment);
                m_settings.SetExemptDepartment(m_panel.IgnoreUsersDepartment);
                m_settings.SetSyncADPhotos(m_panel.PhotoSyncEnabled);
                m_settings.SetADPhotoAttribute(m_panel.PhotoAttribute);
                m_settings.SetADDepartmentAttribute(m_panel.Department);
            }

            // Also runs before Init; in that case it only logs the stored values, unchanged.
            m_logger.InfoFormat("WriteSettings(): Net2ADSyncField: '{0}', markerfield: '{1}', " +
                "default department: '{2}', group to department: '{3}', " +
                "ignore user department: '{4}', sync photos: '{5}', photo attribute: '{6}', adDepartmentAttribute: '{7}'.",
                m_settings.GetSyncField(), m_settings.GetMarkerField(), m_settings.GetDefaultDepartment(),
                m_settings.GetUserGroupAsNet2Department(), m_settings.GetExemptDepartment(), m_settings.GetSyncADPhotos(),
                m_settings.GetADPhotoAttribute(), m_settings.GetADDepartmentAttribute());
        }

        private void SetNet2FieldNames(List<FieldChoice> lstFieldNames)
        {
            List<FieldChoice> lstNetMarker = new List<FieldChoice>();
            List<FieldChoice> lstNetSync = new List<FieldChoice>();

            foreach (FieldChoice fieldName in lstFieldNames)
            {
                lstNetSync.Add(fieldName);
                // Surname is offered as a sync key field but never as a marker field; every other
                // field goes into both lists.
                if (!fieldName.Value.Equals("Surname"))
                    lstNetMarker.Add(fieldName);
            }

            m_panel.MarkerFieldOptions = lstNetMarker;
            m_panel.AdKeyOptions = lstNetSync;
        }
    }
}
