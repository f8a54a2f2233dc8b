/*
 * Links the access-related sync options in an AppSettings2 object to an AccessSettingsPanel on the
 * host form. Init copies each stored option into the panel, IsChanged compares each panel value
 * with its stored value, and WriteSettings copies the values back. All three cover the same 17
 * options, and any option added to one of them must be added to the other two, or changes to it
 * will be lost or missed. Department names for the panel come in separately through
 * SetDepartments. Unlike the photo sync controller, this class declares no validity event and
 * accepts every combination of options.
 */
using Net2Base.DAO;
using Net2MgrBase.Controller;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using a;
using AzureSyncGui;

namespace Net2AzureSyncServerMgr.Controller
{
  class SpecialSettingsCtrl : I_Controller
  {
    private static readonly ILog m_logger = LogManager.GetLogger("SpecialSettingsCtrl");

    private AppSettings2 m_settings;
    /// <summary>
    /// Created in the constructor and never replaced; every method reads or writes options through
    /// it.
    /// </summary>
    private AccessOptions.AccessSettingsPanel m_panel;

    public bool MustBeConcealed
    {
      get;
      set;
    }

    public SpecialSettingsCtrl(Form baseForm, AppSettings2 settings, ToolTip tooltip)
    {
      m_settings = settings;

      // No change handler is attached, so edits are seen only when IsChanged or WriteSettings read
      // the panel.
      m_panel = new AccessOptions.AccessSettingsPanel(tooltip);

      baseForm.Controls.Add(m_panel);
      m_panel.Location = new Point(38, 68);
      m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      m_panel.Visible = false;
    }

    public void Init()
    {
      // Each panel method is used two ways: with an argument it sets the control, and without one
      // it reads the control back in IsChanged and WriteSettings.
      m_panel.PurgeDisabled(m_settings.GetDeleteDisabledUsers());
      m_panel.BarDisabled(m_settings.GetBarDisabledUsers());
      m_panel.IgnoreDisabled(m_settings.GetIgnoreDisabledUsers());
      m_panel.DisabledDepartment(m_settings.GetBarredDepDisabled());
      m_panel.RemoveNotPresent(m_settings.GetDeleteRemovedUsers());
      m_panel.BarNotPresent(m_settings.GetBarRemovedUsers());
      m_panel.RemovedDepartment(m_settings.GetBarredDepRemoved());
      m_panel.RemoveRemovedCards(m_settings.GetDeleteRemovedTcs());
      m_panel.RemoveDisabledCards(m_settings.GetDeleteDisabledTcs());
      m_panel.SyncAccessLevelsOnce(m_settings.GetSyncAccessLevelsOnce());
      m_panel.UseNestedGroups(m_settings.GetAllowNestedAccessLevelGroups());
      m_panel.AlarmUser(m_settings.GetAlarmUserDefault());
      m_panel.AntiPassbackTrue(m_settings.GetAntiPbUserDefault());
      m_panel.AllowTempAccessLevels(m_settings.GetAllowTempAccessLevels());
      m_panel.AlarmUserOverride(m_settings.GetOnlySetAlarmUserInInitialSync());
      m_panel.AntiPassbackOverride(m_settings.GetOnlySetAntiPassbackUserInInitialSync());
      m_panel.SyncDepsOnce(m_settings.GetSyncDepartmentsOnce());
    }

    /// <summary>
    /// Passes the department names to the panel as they are, with no sorting or removal of
    /// duplicates in this class.
    /// </summary>
    public void SetDepartments(List<string> lstDepartments)
    {
      m_panel.LoadDepartments(lstDepartments);
    }

    

    public void Activate()
    {
      m_panel.Visible = true;
      m_logger.Debug("Activated");
      // Applies the bar option state again each time the panel is shown; m_barredDepEnabled starts
      // as true, and no code in this class changes it.
      m_panel.EnableBarOptions(m_barredDepEnabled);
    }

    public void DeActivate()
    {
      m_panel.Visible = false;
    }


    public bool IsValid()
    {
      // Always true, because this class rejects no combination of these options.
      return true;
    }

    bool m_barredDepEnabled = true;

    public bool IsChanged()
    {
      // True as soon as one of the 17 options differs. The two department values are compared with
      // Equals, not !=, so their type decides what counts as equal. The options are checked in a
      // different order from Init, but each option is checked once.
      bool isChanged = m_panel.UseNestedGroups() != m_settings.GetAllowNestedAccessLevelGroups() ||
                       m_panel.IgnoreDisabled() != m_settings.GetIgnoreDisabledUsers() ||
                       m_panel.PurgeDisabled() != m_settings.GetDeleteDisabledUsers() ||
                       m_panel.SyncAccessLevelsOnce() != m_settings.GetSyncAccessLevelsOnce() ||
                       m_panel.SyncDepsOnce() != m_settings.GetSyncDepartmentsOnce() ||
                       m_panel.AlarmUser() != m_settings.GetAlarmUserDefault() ||
                       m_panel.AntiPassbackTrue() != m_settings.GetAntiPbUserDefault() ||
                       m_panel.AlarmUserOverride() != m_settings.GetOnlySetAlarmUserInInitialSync() ||
                       m_panel.AntiPassbackOverride() != m_settings.GetOnlySetAntiPassbackUserInInitialSync() ||
                       m_panel.RemoveNotPresent() != m_settings.GetDeleteRemovedUsers() ||
                       m_panel.BarNotPresent() != m_settings.GetBarRemovedUsers() ||
                       m_panel.BarDisabled() != m_settings.GetBarDisabledUsers() ||
                       !m_panel.RemovedDepartment().Equals(m_settings.GetBarredDepRemoved()) ||
                       !m_panel.DisabledDepartment().Equals(m_settings.GetBarredDepDisabled()) ||
                       m_panel.RemoveRemovedCards() != m_settings.GetDeleteRemovedTcs() ||
                       m_panel.RemoveDisabledCards() != m_settings.GetDeleteDisabledTcs() ||
                       m_panel.AllowTempAccessLevels() != m_settings.GetAllowTempAccessLevels();

      m_logger.DebugFormat("IsChanged(): {0}.", isChanged);
      return isChanged;
    }

    /// <summary>
    /// Copies all 17 panel values into m_settings in one pass, without checking IsChanged first;
    /// the debug line then reads them back from m_settings, not from the panel.
    /// </summary>
    public void WriteSettings()
    {
      m_settings.SetAllowNestedAccessLevelGroups(m_panel.UseNestedGroups());
      m_settings.SetIgnoreDisabledUsers(m_panel.IgnoreDisabled());
      m_settings.SetDeleteDisabledUsers(m_panel.PurgeDisabled());
      m_settings.SetSyncAccessLevelsOnce(m_panel.SyncAccessLevelsOnce());
      m_settings.SetSyncDepartmentsOnce(m_panel.SyncDepsOnce());
      m_settings.SetAlarmUserDefault(m_panel.AlarmUser());
      m_settings.SetAntiPbUserDefault(m_panel.AntiPassbackTrue());
      m_settings.SetOnlySetAntiPassbackUserInInitialSync(m_panel.AntiPassbackOverride());
      m_settings.SetOnlySetAlarmUserInInitialSync(m_panel.AlarmUserOverride());
      m_settings.SetDeleteRemovedUsers(m_panel.RemoveNotPresent());
      m_settings.SetBarRemovedUsers(m_panel.BarNotPresent());
      m_settings.SetBarDisabledUsers(m_panel.BarDisabled());
      m_settings.SetBarredDepDisabled(m_panel.DisabledDepartment());
      m_settings.SetBarredDepRemoved(m_panel.RemovedDepartment());
      m_settings.SetDeleteRemovedTcs(m_panel.RemoveRemovedCards());
      m_settings.SetDeleteDisabledTcs(m_panel.RemoveDisabledCards());
      m_settings.SetAllowTempAccessLevels(m_panel.AllowTempAccessLevels());

      m_logger.DebugFormat("WriteSettings(): ignore disabled users: {0}, delete disabled users: {1}, sync AL once: {2}, sync Deps once: {3}, alarmUserDefault: {4}, antiPbUserDefault: {5}, delete removed users: {6}, bar removed users: {7}, bar disabled users: {8}, barred disabled dep: {9}, barred removed dep: {10}, allow Temporary Access Levels: {11}, use nested groups: {12}, set alarm user value only initially: {13}, set anti passback users value only initially: {14}.", m_settings.GetIgnoreDisabledUsers(), m_settings.GetDeleteDisabledUsers(), m_settings.GetSyncAccessLevelsOnce(), m_settings.GetSyncDepartmentsOnce(), m_settings.GetAlarmUserDefault(), m_settings.GetAntiPbUserDefault(), m_settings.GetDeleteRemovedUsers(), m_settings.GetBarRemovedUsers(), m_settings.GetBarDisabledUsers(), m_settings.GetBarredDepDisabled(), m_settings.GetDeleteDisabledTcs(), m_settings.GetBarredDepRemoved(), m_settings.GetDeleteRemovedTcs(), m_settings.GetAllowTempAccessLevels(), m_settings.GetAllowNestedAccessLevelGroups(), m_settings.GetOnlySetAlarmUserInInitialSync(), m_settings.GetOnlySetAntiPassbackUserInInitialSync());

    }
  }


}
