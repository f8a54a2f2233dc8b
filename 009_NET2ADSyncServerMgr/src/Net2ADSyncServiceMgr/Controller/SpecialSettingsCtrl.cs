/*
 * Binds the sync options panel to a SyncSettings instance: Init copies settings into the panel,
 * IsChanged compares the panel with the settings field by field, and WriteSettings copies the
 * panel back. Most fields map one-to-one, but expiry sync is stored inverted, and reactivating
 * disabled users only counts when disabled users are marked not active. The two department fields
 * cross names between panel and settings. Licence type and individual access levels enable or
 * disable parts of the panel, and the barred-department flag reaches the panel on Activate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Net2MgrBase.Controller;
using ADSync.Config;
using log4net;

namespace Net2ADSyncServerMgr.Controller {
  public class SpecialSettingsCtrl : I_Controller{

    #region private members

    private SyncSettings m_settings;
    private SyncOptionsPanel m_panel;
    /// <summary>
    /// Stays IP until Init or the LicenceType setter applies another level.
    /// </summary>
    private LicenceLevel m_licenceType = LicenceLevel.IP;
    private bool m_individualAccessLevels;
    private static readonly ILog m_logger = LogManager.GetLogger("SpecialSettingsCtrl");
    /// <summary>
    /// Set through IsBarredDisabledDepartmentEnabled but applied to the panel only in Activate, so
    /// a change takes effect the next time the page is shown.
    /// </summary>
    private bool m_barredDepEnabled;

    #endregion

    #region public properties

    /// <summary>
    /// Reads and writes the panel directly; Init later overwrites it from
    /// AllUsersAreDirectGroupMembers.
    /// </summary>
    public bool UseNestedGroups {
      get { return m_panel.UseNestedGroups; }
      set { m_panel.UseNestedGroups = value; }
    }

    public LicenceLevel LicenceType { get { return m_licenceType; } set { SetLicenceType(value); } }

    public bool PrivateAccessLevels { get { return m_individualAccessLevels; } set { SetIndividualAccessLevels(value); } }



    /// <summary>
    /// These return the live panel values rather than the saved settings, so they include unsaved
    /// edits.
    /// </summary>
    public short MaximumADSyncThreads { get { return m_panel.ThreadCount; } }
    public short ADSyncTimeOut { get { return m_panel.TimeOut; } }
    public bool MustBeConcealed { get; set; }

    #endregion

    #region constructor

    public SpecialSettingsCtrl(Form baseForm, SyncSettings settings, ToolTip tooltip)
    {
            m_settings = settings;
            m_panel = new SyncOptionsPanel(tooltip);
            baseForm.Controls.Add(m_panel);
            m_panel.Location = new Point(38, 68);
            m_panel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            m_panel.Visible = false;
    }

    #endregion

    #region public methods

    public void Init()
    {
       m_panel.DisabledRemoveSelected = m_settings.RemoveDisabledUsers;
       m_panel.DisabledBarSelected = m_settings.BarDisabledUsers;
       m_panel.DisabledNotActiveSelected = m_settings.MarkDisabledAsNotActive;
       m_panel.DisabledIgnoreSelected = m_settings.IgnoreDisabledUsers;
       // Reactivation is loaded only when disabled users are marked not active; otherwise the
       // panel starts unchecked, matching how WriteSettings stores it.
       m_panel.ReEnableUserSelected = m_settings.MarkDisabledAsNotActive ? m_settings.ReactivateDisabledUsers : false;
       // The department fields cross names: the panel's ReEnabledDepartment holds
       // settings.BarredDepartment, and the panel's BarredDepartment holds
       // BarNotPresentDepartment; IsChanged and WriteSettings use the same pairing.
       m_panel.ReEnabledDepartment = m_settings.BarredDepartment;
       m_panel.NotPresentRemoveSelected = m_settings.RemoveNotPresentUsers;
       m_panel.NotPresentBarSelected = m_settings.BarNotPresentUsers;
       m_panel.NotPresentInactiveSelected = m_settings.MarkNotPresentAsNotActive;
       m_panel.BarredDepartment = m_settings.BarNotPresentDepartment;
       // Stored inverted: the panel shows keep-in-sync while settings hold ignore, so
       // IgnoreExpireDate = false shows as checked.
       m_panel.KeepExpiryInSync = !m_settings.IgnoreExpireDate;
       m_panel.UseNestedGroups = m_settings.AllUsersAreDirectGroupMembers;
       m_panel.SyncAccessLevelOnce = m_settings.SyncAccessLevelsOnceOnly;
       m_panel.SyncPinOnce = m_settings.SyncPINOnceOnly;
       m_panel.ThreadCount = m_settings.MaximumADCallThreads;
       m_panel.TimeOut = m_settings.BaseADCallTimeOut;
       m_panel.DefaultFlagTrue = m_settings.AlarmUserDefault;
       m_panel.ExpiryTrue = m_settings.AntiPBUserDefault;
       m_panel.DefaultFlagSyncOnce = m_settings.SetAlarmUsersOnlyOnce;
       m_panel.ExpirySyncOnce = m_settings.SetAntiPBUsersOnlyOnce;
       m_panel.AllowSpacesAsSeparator = m_settings.AllowSpaceAsLicencePlateSeparationChar;
       m_panel.SleepFactor = m_settings.SleepFactor;
       m_panel.AllowTempAccessLevels = m_settings.AllowTemporaryAccessLevels;
       m_panel.ThrottlingEnabled = m_settings.UseMultithreading;

      // The timeout control is enabled only when the saved thread count exceeds 1, so 1 disables
      // it and 4 enables it; this uses the saved value, not later panel edits.
      EnableOrDisableTimeOut(m_settings.MaximumADCallThreads > 1);
      // Applied after the field copy, so enabling nested groups and throttling follows the saved
      // licence level and access-level mode.
      SetLicenceType(m_settings.LicType);
      SetIndividualAccessLevels(m_settings.PrivateAccessLevels);
      
    }

    public void SetDepartments(List<string> lstDepartments)
    {
      m_panel.LoadDepartments(lstDepartments);
    }

    public void Activate()
    {
        m_panel.Visible = true;
        m_logger.Debug("Activated");
        // Reapplied on every activation, so the latest value set through
        // IsBarredDisabledDepartmentEnabled decides whether the status options are usable.
        m_panel.SetStatusOptionsEnabled = m_barredDepEnabled;
    }

    public void DeActivate()
    {
        m_panel.Visible = false;
    }

    public bool IsValid()
    {
      return true;
    }

    /// <summary>
    /// Stores the level and enables the nested-groups option for every level except Basic.
    /// </summary>
    private void SetLicenceType(LicenceLevel licenceType) {
        m_licenceType = licenceType;
        if(m_panel != null)
            m_panel.SetNestedGroupsEnabled(licenceType != LicenceLevel.Basic);
    }

    /// <summary>
    /// The throttling control is enabled only while individual access levels are in use.
    /// </summary>
    private void SetIndividualAccessLevels(bool IALInUse) {
        m_individualAccessLevels = IALInUse;
        if (m_panel != null)
            m_panel.SetThrottlingEnabled(IALInUse);
    }

    public bool IsBarredDisabledDepartmentEnabled {set { m_barredDepEnabled = value; } }


    public bool IsChanged()
    {
        // The reactivate flag counts as changed only while disabled users are marked not active,
        // because WriteSettings stores false otherwise; with not-active unchecked, toggling
        // reactivation alone is not a change.
        bool isDefDepChanged = m_panel.DisabledNotActiveSelected && m_panel.ReEnableUserSelected != m_settings.ReactivateDisabledUsers;
        // Any single difference makes the result true. The department comparisons call Equals on
        // the panel values, so those must be non-null.
        bool isChanged = m_panel.UseNestedGroups != m_settings.AllUsersAreDirectGroupMembers ||
          m_panel.DisabledIgnoreSelected != m_settings.IgnoreDisabledUsers ||
          m_panel.DisabledRemoveSelected != m_settings.RemoveDisabledUsers ||
          m_panel.DisabledNotActiveSelected != m_settings.MarkDisabledAsNotActive ||
          m_panel.KeepExpiryInSync != !m_settings.IgnoreExpireDate ||
          m_panel.SyncAccessLevelOnce != m_settings.SyncAccessLevelsOnceOnly ||
          m_panel.SyncPinOnce != m_settings.SyncPINOnceOnly ||
          m_panel.ThreadCount != m_settings.MaximumADCallThreads ||
          m_panel.TimeOut != m_settings.BaseADCallTimeOut ||
          m_panel.DefaultFlagTrue != m_settings.AlarmUserDefault ||
          m_panel.ThrottlingEnabled != m_settings.UseMultithreading ||
          isDefDepChanged ||
          m_panel.ExpiryTrue != m_settings.AntiPBUserDefault ||
          m_panel.NotPresentRemoveSelected != m_settings.RemoveNotPresentUsers ||
          m_panel.NotPresentBarSelected != m_settings.BarNotPresentUsers ||
          m_panel.NotPresentInactiveSelected != m_settings.MarkNotPresentAsNotActive ||
          m_panel.DisabledBarSelected != m_settings.BarDisabledUsers ||
          m_panel.AllowSpacesAsSeparator != m_settings.AllowSpaceAsLicencePlateSeparationChar ||
          !m_panel.BarredDepartment.Equals(m_settings.BarNotPresentDepartment) ||
          !m_panel.ReEnabledDepartment.Equals(m_settings.BarredDepartment) ||
          m_panel.DefaultFlagSyncOnce != m_settings.SetAlarmUsersOnlyOnce ||
          m_panel.ExpirySyncOnce != m_settings.SetAntiPBUsersOnlyOnce ||
          m_panel.AllowTempAccessLevels != m_settings.AllowTemporaryAccessLevels ||
          m_panel.SleepFactor != m_settings.SleepFactor;
        m_logger.DebugFormat("IsChanged(): {0}.", isChanged);
        return isChanged;
    }

    public void WriteSettings()
    {
      // Writes without an initialization check, so Init should run first; otherwise whatever the
      // panel holds replaces the saved values.
      m_settings.AllUsersAreDirectGroupMembers = m_panel.UseNestedGroups;
      m_settings.IgnoreDisabledUsers = m_panel.DisabledIgnoreSelected;
      m_settings.MarkNotPresentAsNotActive = m_panel.NotPresentInactiveSelected;
      m_settings.MarkDisabledAsNotActive = m_panel.DisabledNotActiveSelected;
      m_settings.RemoveDisabledUsers = m_panel.DisabledRemoveSelected;
      m_settings.IgnoreExpireDate = !m_panel.KeepExpiryInSync;
      m_settings.SyncAccessLevelsOnceOnly = m_panel.SyncAccessLevelOnce;
      m_settings.SyncPINOnceOnly = m_panel.SyncPinOnce;
      m_settings.MaximumADCallThreads = m_panel.ThreadCount;
      m_settings.BaseADCallTimeOut = m_panel.TimeOut;
      m_settings.AlarmUserDefault = m_panel.DefaultFlagTrue;
      // Forced to false unless disabled users are marked not active, mirroring Init and IsChanged.
      m_settings.ReactivateDisabledUsers = m_panel.DisabledNotActiveSelected ? m_panel.ReEnableUserSelected : false;
      m_settings.RemoveNotPresentUsers = m_panel.NotPresentRemoveSelected;
      m_settings.BarNotPresentUsers = m_panel.NotPresentBarSelected;
      m_settings.BarDisabledUsers = m_panel.DisabledBarSelected;
      m_settings.BarredDepartment = m_panel.ReEnabledDepartment;
      m_settings.BarNotPresentDepartment = m_panel.BarredDepartment;
      m_settings.AllowSpaceAsLicencePlateSeparationChar = m_panel.AllowSpacesAsSeparator;
      m_settings.UseMultithreading = m_panel.ThrottlingEnabled;
      m_settings.SetAlarmUsersOnlyOnce = m_panel.DefaultFlagSyncOnce;
      m_settings.SleepFactor = m_panel.SleepFactor;
      m_settings.AntiPBUserDefault = m_panel.ExpiryTrue;
      m_settings.SetAntiPBUsersOnlyOnce = m_panel.ExpirySyncOnce;
      m_settings.AllowTemporaryAccessLevels = m_panel.AllowTempAccessLevels;
      // Logged after the copy: the first value is read from the panel, the rest from the updated
      // settings.
      m_logger.InfoFormat("WriteSettings(): useNested groups: {0}, ignore disabled users: {1}, markNotPresentAsNotActive: {2}, markDisabledAsNotActive: {3}, remove disabled users: {4}, ignore expire date: {5}, sync AL only once: {6}, sync PIN only once: {7}, alarmUserDefault: {8}, antiPbUserDefault: {9}, reactivateDisabledUsers: {10}, remove nor present users: {11}, barNPUsers: {12}, bar disabledUsers: {13}, barredDisabledDep: {14}, barredNPDep: {15}, allowSpaceAsLPSepChar: {16}, throttling is enabled: {17}, set AlarmUsers only once: {18}, set Antipassback users only once: {19}, allow Temporary Access Levels: {20}, SleepFactor: {21}", m_panel.UseNestedGroups, m_settings.IgnoreDisabledUsers, m_settings.MarkNotPresentAsNotActive, m_settings.MarkDisabledAsNotActive, m_settings.RemoveDisabledUsers, m_settings.IgnoreExpireDate, m_settings.SyncAccessLevelsOnceOnly, m_settings.SyncPINOnceOnly, m_settings.AlarmUserDefault, m_settings.AntiPBUserDefault, m_settings.ReactivateDisabledUsers, m_settings.RemoveNotPresentUsers, m_settings.BarNotPresentUsers, m_settings.BarDisabledUsers, m_settings.BarredDepartment, m_settings.BarNotPresentDepartment, m_settings.AllowSpaceAsLicencePlateSeparationChar, m_settings.UseMultithreading, m_settings.SetAlarmUsersOnlyOnce, m_settings.SetAntiPBUsersOnlyOnce, m_settings.AllowTemporaryAccessLevels, m_settings.SleepFactor);
    }

    /// <summary>
    /// Called only from Init in this class.
    /// </summary>
    private void EnableOrDisableTimeOut(bool useMultiThread) {
        m_panel.SetTimeOutEnabled(useMultiThread);
    }

    #endregion
  }
}
