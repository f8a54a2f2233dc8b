/*
 * Presents the sync options as a scrolling WinForms user control and exposes each setting as a
 * property that reads or writes the matching checkbox, radio button, numeric box or department
 * list. A caller builds it with a ToolTip, and the constructor fills that ToolTip and the control
 * captions with localized texts once the controls exist. The caller then calls LoadDepartments,
 * sets the properties from stored settings and later reads them back. Radio-button CheckedChanged
 * handlers show or hide two sub-groups, one for departments and one for re-enable choices. Each
 * time, they shift every group below by the same pixel amount so the stacked groups stay evenly
 * spaced. Two checkboxes exclude each other, and the thread count decides whether the timeout box
 * can be used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using StringTables;

namespace ADSync.Config
{
    /// <summary>
    /// Apart from the two pending department names, every value lives in a control. Properties
    /// therefore work only after InitializeComponent has run, which the constructor does first.
    /// </summary>
    public class SyncOptionsPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Height of the re-enabled users group when it shows the re-enable and create-new radio
        /// buttons. Together with GroupMargin it gives the 88-pixel shift used in
        /// HideReEnabledUsersGroup (81 + 7).
        /// </summary>
        private const int ReEnableGroupHeight = 81;
        /// <summary>
        /// Height of the same group when it shows the department picker instead, which matches its
        /// size in InitializeComponent. Adding the margin gives the 70-pixel shift used for the
        /// department layouts (63 + 7).
        /// </summary>
        private const int DepartmentGroupHeight = 63;
        /// <summary>
        /// Gap kept between stacked groups. It is added to a group's height to get how far the
        /// groups below must move.
        /// </summary>
        private const int GroupMargin = 7;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBoxNestedGroups;
        private System.Windows.Forms.Label nestedGroupsNotSupported;
        private System.Windows.Forms.CheckBox cbxUseNestedGroups;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox cbxMarkReEnabledUsersOnly;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.CheckBox cbxSyncAccessLevelOnce;
        private System.Windows.Forms.GroupBox groupBoxSleepFactor;
        private System.Windows.Forms.GroupBox groupBoxAdvanced;
        private System.Windows.Forms.Label lblThreads;
        private System.Windows.Forms.NumericUpDown nudThreads;
        private System.Windows.Forms.NumericUpDown nudTimeout;
        private System.Windows.Forms.Label lblTimeout;
        private System.Windows.Forms.Label lblAntiPassbackUser;
        private System.Windows.Forms.Label lblAlarmUser;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBoxBarredUsersDepartment;
        private System.Windows.Forms.RadioButton rbKeepNotPresentUsers;
        private System.Windows.Forms.RadioButton rbRemoveNotPresentUsersIfInADSync;
        private System.Windows.Forms.RadioButton rbBarNotPresentUsers;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbxBarredDepartment;
        private System.Windows.Forms.GroupBox groupBoxReEnabledUsers;
        private System.Windows.Forms.ComboBox cbxReenabledUsersDepartment;
        private System.Windows.Forms.Label lblBarredUsersDepartment;
        private System.Windows.Forms.RadioButton rbKeepUsers;
        private System.Windows.Forms.RadioButton rbNotActiveUsers;
        private System.Windows.Forms.RadioButton rbRemoveUsers;
        private System.Windows.Forms.RadioButton rbReenableUser;
        private System.Windows.Forms.RadioButton RbCreateNewUser;
        private System.Windows.Forms.RadioButton rbEnabledUsersIgnore;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton rbAntiPassbackFalse;
        private System.Windows.Forms.RadioButton rbAntiPassbackTrue;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton rbAlarmUserFalse;
        private System.Windows.Forms.RadioButton rbAlarmUserTrue;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.CheckBox cbxAllowSpacesAsSeperator;
        private System.Windows.Forms.GroupBox groupBoxMergeHandling;
        private System.Windows.Forms.CheckBox cbxEnableThrottling;
        private System.Windows.Forms.CheckBox cbxAntiPassbackSyncOnce;
        private System.Windows.Forms.CheckBox cbxAlarmUserSyncOnce;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox cbxAllowTempAccessLevels;
        private System.Windows.Forms.GroupBox groupBoxPin;
        private System.Windows.Forms.CheckBox cbxSyncPinOnceOnly;
        private System.Windows.Forms.NumericUpDown nudSleepFactor;
        private System.Windows.Forms.Label lblSleepFactor;

        /// <summary>
        /// Bound to cbxMarkReEnabledUsersOnly, which InitializeComponent leaves checked, so this
        /// reads true until a caller clears it.
        /// </summary>
        public bool KeepExpiryInSync
        {
            get
            {
                return cbxMarkReEnabledUsersOnly.Checked;
            }
            set
            {
                cbxMarkReEnabledUsersOnly.Checked = value;
            }
        }

        /// <summary>
        /// Disabling also clears the checkbox, so UseNestedGroups reads false while the option is
        /// unavailable. Enabling again does not re-check it, so a caller who wants it on must set
        /// UseNestedGroups after this call.
        /// </summary>
        public void SetNestedGroupsEnabled(bool value)
        {
            groupBoxNestedGroups.Enabled = value;
            if (!value)
                cbxUseNestedGroups.Checked = false;
        }

        /// <summary>
        /// Same pattern for throttling: disabling clears cbxEnableThrottling, and enabling does not
        /// restore it.
        /// </summary>
        public void SetThrottlingEnabled(bool value)
        {
            groupBoxMergeHandling.Enabled = value;
            if (!value)
                cbxEnableThrottling.Checked = false;
        }

        /// <summary>
        /// The Disabled* setters act only on true, because a radio button is unchecked by checking
        /// a sibling in the same group box, so false has nothing to do. Checking a button here
        /// raises OnCheckedChanged, which rebuilds the re-enabled users group layout.
        /// </summary>
        public bool DisabledRemoveSelected
        {
            get
            {
                return rbRemoveUsers.Checked;
            }
            set
            {
                if (value)
                {
                    rbRemoveUsers.Checked = true;
                }
            }
        }

        public bool DisabledNotActiveSelected
        {
            get
            {
                return rbNotActiveUsers.Checked;
            }
            set
            {
                if (value)
                {
                    rbNotActiveUsers.Checked = true;
                }
            }
        }

        /// <summary>
        /// Reads rbKeepUsers. When SetStatusOptionsEnabled(false) has disabled that button, true
        /// falls back to selecting rbRemoveUsers, so the disabled button is not checked.
        /// </summary>
        public bool DisabledBarSelected
        {
            get
            {
                return rbKeepUsers.Checked;
            }
            set
            {
                if (value)
                {
                    if (rbKeepUsers.Enabled)
                    {
                        rbKeepUsers.Checked = true;
                    }
                    else
                    {
                        rbRemoveUsers.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// rbReenableUser and RbCreateNewUser sit inside groupBoxReEnabledUsers, so they form a
        /// radio group of their own, apart from the four disabled-user buttons. RbCreateNewUser
        /// starts checked.
        /// </summary>
        public bool ReEnableUserSelected
        {
            get
            {
                return rbReenableUser.Checked;
            }
            set
            {
                if (value)
                {
                    rbReenableUser.Checked = true;
                }
            }
        }

        public bool CreateNewUserSelected
        {
            get
            {
                return RbCreateNewUser.Checked;
            }
            set
            {
                if (value)
                {
                    RbCreateNewUser.Checked = true;
                }
            }
        }

        public bool DisabledIgnoreSelected
        {
            get
            {
                return rbEnabledUsersIgnore.Checked;
            }
            set
            {
                if (value)
                {
                    rbEnabledUsersIgnore.Checked = true;
                }
            }
        }

        /// <summary>
        /// The NotPresent* setters act only on true, like the Disabled* ones. Checking a button
        /// raises OnNotPresentCheckedChanged, which shows or hides the barred department group.
        /// </summary>
        public bool NotPresentRemoveSelected
        {
            get
            {
                return rbRemoveNotPresentUsersIfInADSync.Checked;
            }
            set
            {
                if (value)
                {
                    rbRemoveNotPresentUsersIfInADSync.Checked = true;
                }
            }
        }

        /// <summary>
        /// Falls back to the remove option when rbBarNotPresentUsers is disabled, mirroring
        /// DisabledBarSelected.
        /// </summary>
        public bool NotPresentBarSelected
        {
            get
            {
                return rbBarNotPresentUsers.Checked;
            }
            set
            {
                if (value)
                {
                    if (rbBarNotPresentUsers.Enabled)
                    {
                        rbBarNotPresentUsers.Checked = true;
                    }
                    else
                    {
                        rbRemoveNotPresentUsersIfInADSync.Checked = true;
                    }
                }
            }
        }

        public bool NotPresentInactiveSelected
        {
            get
            {
                return rbKeepNotPresentUsers.Checked;
            }
            set
            {
                if (value)
                {
                    rbKeepNotPresentUsers.Checked = true;
                }
            }
        }

        public bool ThrottlingEnabled
        {
            get
            {
                return cbxEnableThrottling.Checked;
            }
            set
            {
                cbxEnableThrottling.Checked = value;
            }
        }

        public bool UseNestedGroups
        {
            get
            {
                return cbxUseNestedGroups.Checked;
            }
            set
            {
                cbxUseNestedGroups.Checked = value;
            }
        }

        /// <summary>
        /// AllowTempAccessLevels and SyncAccessLevelOnce exclude each other: setting one true
        /// clears the other and disables the other's group box. Assigning Checked also raises the
        /// matching CheckedChanged handler, which repeats that work and disables the other checkbox
        /// itself.
        /// </summary>
        public bool AllowTempAccessLevels
        {
            get
            {
                return cbxAllowTempAccessLevels.Checked;
            }
            set
            {
                cbxAllowTempAccessLevels.Checked = value;
                // Setting false re-enables groupBox8 but does not re-check cbxSyncAccessLevelOnce.
                groupBox8.Enabled = !value;
                if (value)
                {
                    cbxSyncAccessLevelOnce.Checked = false;
                }
            }
        }

        public bool SyncAccessLevelOnce
        {
            get
            {
                return cbxSyncAccessLevelOnce.Checked;
            }
            set
            {
                cbxSyncAccessLevelOnce.Checked = value;
                groupBox5.Enabled = !value;
                if (value)
                {
                    cbxAllowTempAccessLevels.Checked = false;
                }
            }
        }

        public bool SyncPinOnce
        {
            get
            {
                return cbxSyncPinOnceOnly.Checked;
            }
            set
            {
                cbxSyncPinOnceOnly.Checked = value;
            }
        }

        /// <summary>
        /// nudThreads is limited to 1–32 in InitializeComponent, and NumericUpDown throws
        /// ArgumentOutOfRangeException for a value outside its range, so callers must pass a value
        /// inside it. Setting a new value raises nudThreads_ValueChanged, which updates the timeout
        /// controls.
        /// </summary>
        public short ThreadCount
        {
            get
            {
                return (short)nudThreads.Value;
            }
            set
            {
                nudThreads.Value = (decimal)value;
            }
        }

        /// <summary>
        /// nudTimeout accepts 1–480 and starts at 2; the same out-of-range rule as ThreadCount
        /// applies to the setter.
        /// </summary>
        public short TimeOut
        {
            get
            {
                return (short)nudTimeout.Value;
            }
            set
            {
                nudTimeout.Value = (decimal)value;
            }
        }

        public bool AllowSpacesAsSeparator
        {
            get
            {
                return cbxAllowSpacesAsSeperator.Checked;
            }
            set
            {
                cbxAllowSpacesAsSeperator.Checked = value;
            }
        }

        /// <summary>
        /// Same range rule as ThreadCount, checked against nudSleepFactor's limits, whose maximum
        /// is 10.
        /// </summary>
        public int SleepFactor
        {
            get
            {
                return (int)nudSleepFactor.Value;
            }
            set
            {
                nudSleepFactor.Value = (decimal)value;
            }
        }

        /// <summary>
        /// Binds the alarm-user radio pair in panel3. That panel makes the pair a separate radio
        /// group, so false is handled by checking rbAlarmUserFalse rather than ignored. The pair
        /// starts on false.
        /// </summary>
        public bool DefaultFlagTrue
        {
            get
            {
                return rbAlarmUserTrue.Checked;
            }
            set
            {
                if (value)
                {
                    rbAlarmUserTrue.Checked = true;
                }
                else
                {
                    rbAlarmUserFalse.Checked = true;
                }
            }
        }

        /// <summary>
        /// Binds the sync-once checkbox beside the alarm-user pair in panel3.
        /// </summary>
        public bool DefaultFlagSyncOnce
        {
            get
            {
                return cbxAlarmUserSyncOnce.Checked;
            }
            set
            {
                cbxAlarmUserSyncOnce.Checked = value;
            }
        }

        /// <summary>
        /// Binds the sync-once checkbox beside the anti-passback pair in panel4.
        /// </summary>
        public bool ExpirySyncOnce
        {
            get
            {
                return cbxAntiPassbackSyncOnce.Checked;
            }
            set
            {
                cbxAntiPassbackSyncOnce.Checked = value;
            }
        }

        /// <summary>
        /// Binds the anti-passback radio pair in panel4 and handles false the same way as
        /// DefaultFlagTrue; this pair also starts on false.
        /// </summary>
        public bool ExpiryTrue
        {
            get
            {
                return rbAntiPassbackTrue.Checked;
            }
            set
            {
                if (value)
                {
                    rbAntiPassbackTrue.Checked = true;
                }
                else
                {
                    rbAntiPassbackFalse.Checked = true;
                }
            }
        }

        /// <summary>
        /// Write-only switch for the two bar options. When turning them off, the selection moves to
        /// the matching remove option before the buttons are disabled, and the resulting
        /// CheckedChanged events collapse the department groups. Example: with rbKeepUsers checked,
        /// false checks rbRemoveUsers, OnCheckedChanged hides groupBoxReEnabledUsers, and then both
        /// bar buttons are disabled.
        /// </summary>
        public bool SetStatusOptionsEnabled
        {
            set
            {
                if (value)
                {
                    rbKeepUsers.Enabled = value;
                    rbBarNotPresentUsers.Enabled = value;
                }
                if (!value)
                {
                    if (rbBarNotPresentUsers.Checked)
                    {
                        rbRemoveNotPresentUsersIfInADSync.Checked = true;
                    }
                    if (rbKeepUsers.Checked)
                    {
                        rbRemoveUsers.Checked = true;
                    }
                    rbKeepUsers.Enabled = value;
                    rbBarNotPresentUsers.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Returns the combo's selection when there is one, otherwise the stored name. The setter
        /// always stores the name so LoadDepartments can select it later, and it only touches the
        /// combo once the combo has items.
        /// </summary>
        public string BarredDepartment
        {
            get
            {
                if (cbxBarredDepartment.SelectedItem != null)
                    return cbxBarredDepartment.SelectedItem as string;
                return mBarredDepartment;
            }
            set
            {
                mBarredDepartment = value;
                if (cbxBarredDepartment.Items.Count > 0)
                    cbxBarredDepartment.SelectedItem = value;
            }
        }

        /// <summary>
        /// Same scheme as BarredDepartment, for the department combo inside the re-enabled users
        /// group.
        /// </summary>
        public string ReEnabledDepartment
        {
            get
            {
                if (cbxReenabledUsersDepartment.SelectedItem != null)
                    return cbxReenabledUsersDepartment.SelectedItem as string;
                return mReEnabledDepartment;
            }
            set
            {
                mReEnabledDepartment = value;
                if (cbxReenabledUsersDepartment.Items.Count > 0)
                    cbxReenabledUsersDepartment.SelectedItem = value;
            }
        }

        /// <summary>
        /// Department names held until the lists are loaded; LoadDepartments compares each list
        /// entry against them.
        /// </summary>
        private string mBarredDepartment = StringPool.GetString5();
        private string mReEnabledDepartment = StringPool.GetString5();

        /// <summary>
        /// InitializeComponent must run first because SetToolTips writes to the controls it
        /// creates. The ToolTip comes from the caller and is not disposed by this control.
        /// </summary>
        public SyncOptionsPanel(System.Windows.Forms.ToolTip tt)
        {
            InitializeComponent();
            SetToolTips(tt);
        }

        /// <summary>
        /// Refills both department combos from one list and restores the stored names; matching
        /// uses string.Equals, so it is exact and case-sensitive. If a stored name is absent, the
        /// first entry is selected: stored "B" with values ["A","B"] selects "B", while stored "X"
        /// selects "A". An empty list leaves both combos with no selection, so the properties
        /// return the stored names.
        /// </summary>
        public void LoadDepartments(List<string> values)
        {
            cbxBarredDepartment.Items.Clear();
            cbxReenabledUsersDepartment.Items.Clear();
            string selectedBarred = null;
            string selectedReEnabled = null;
            foreach (string item in values)
            {
                cbxBarredDepartment.Items.Add(item);
                cbxReenabledUsersDepartment.Items.Add(item);
                if (mBarredDepartment.Equals(item))
                    selectedBarred = item;
                if (mReEnabledDepartment.Equals(item))
                    selectedReEnabled = item;
            }
            // Selection happens after the loop, so each combo holds every item before SelectedItem
            // is set.
            if (selectedBarred != null)
                cbxBarredDepartment.SelectedItem = selectedBarred;
            else if (cbxBarredDepartment.Items.Count > 0)
                cbxBarredDepartment.SelectedIndex = 0;
            if (selectedReEnabled != null)
                cbxReenabledUsersDepartment.SelectedItem = selectedReEnabled;
            else if (cbxReenabledUsersDepartment.Items.Count > 0)
                cbxReenabledUsersDepartment.SelectedIndex = 0;
        }

        /// <summary>
        /// Switches the timeout label and its numeric box together, so the label always matches the
        /// box's state.
        /// </summary>
        public void SetTimeOutEnabled(bool value)
        {
            lblTimeout.Enabled = value;
            nudTimeout.Enabled = value;
        }

        /// <summary>
        /// Attaches tooltips and then replaces the captions set in InitializeComponent with
        /// localized resource strings. Several controls share one resource text; for example, both
        /// remove buttons use rbRemoveUser.
        /// </summary>
        private void SetToolTips(System.Windows.Forms.ToolTip ttCtrl)
        {
            ttCtrl.SetToolTip(cbxUseNestedGroups, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttUseNestedGroups);

            ttCtrl.SetToolTip(cbxMarkReEnabledUsersOnly, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttKeepExpiryDateInSync);
            ttCtrl.SetToolTip(groupBox4, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttKeepExpiryDateInSync);

            ttCtrl.SetToolTip(cbxSyncAccessLevelOnce, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttSyncAccessLevelOnce);
            ttCtrl.SetToolTip(cbxSyncPinOnceOnly, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttSyncPinOnce);

            ttCtrl.SetToolTip(groupBoxSleepFactor, Net2ADSyncServerMgr.Resources.ADGeneric_lang.threadingInfo);
            ttCtrl.SetToolTip(lblThreads, Net2ADSyncServerMgr.Resources.ADGeneric_lang.threadingInfo);
            ttCtrl.SetToolTip(nudThreads, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttNumberOfThreads);

            ttCtrl.SetToolTip(groupBoxAdvanced, Net2ADSyncServerMgr.Resources.ADGeneric_lang.defaultFlagInfo);
            ttCtrl.SetToolTip(rbAntiPassbackFalse, Net2ADSyncServerMgr.Resources.ADGeneric_lang.defaultFlagInfo);
            ttCtrl.SetToolTip(rbAlarmUserFalse, Net2ADSyncServerMgr.Resources.ADGeneric_lang.defaultFlagInfo);
            ttCtrl.SetToolTip(rbAntiPassbackTrue, Net2ADSyncServerMgr.Resources.ADGeneric_lang.defaultFlagInfo);
            ttCtrl.SetToolTip(rbAlarmUserTrue, Net2ADSyncServerMgr.Resources.ADGeneric_lang.defaultFlagInfo);
            ttCtrl.SetToolTip(lblTimeout, Net2ADSyncServerMgr.Resources.ADGeneric_lang.timeOutInfo);
            ttCtrl.SetToolTip(nudTimeout, Net2ADSyncServerMgr.Resources.ADGeneric_lang.timeOutNumber);
            ttCtrl.SetToolTip(lblAlarmUser, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttAlarmUser);
            ttCtrl.SetToolTip(lblAntiPassbackUser, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttAntipassbackUser);
            ttCtrl.SetToolTip(rbEnabledUsersIgnore, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttIgnoreDisabled);
            ttCtrl.SetToolTip(cbxAllowSpacesAsSeperator, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttAllowSpaces);
            ttCtrl.SetToolTip(cbxEnableThrottling, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttEnableThrottling);
            ttCtrl.SetToolTip(cbxAlarmUserSyncOnce, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttIgnoreAlarmUserFlag);
            ttCtrl.SetToolTip(cbxAntiPassbackSyncOnce, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttIgnoreAntiPassbackUserFlag);
            ttCtrl.SetToolTip(cbxAllowTempAccessLevels, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttAllowTempAccessLevels);
            ttCtrl.SetToolTip(lblSleepFactor, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttSleepFactor);
            ttCtrl.SetToolTip(nudSleepFactor, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttSleepFactor);

            ttCtrl.SetToolTip(rbRemoveUsers, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttPurgeDisabled);
            ttCtrl.SetToolTip(rbKeepUsers, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttBarDisabled);
            ttCtrl.SetToolTip(rbEnabledUsersIgnore, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttIgnoreDisabled);
            ttCtrl.SetToolTip(rbRemoveNotPresentUsersIfInADSync, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttRemoveNotPresent);
            ttCtrl.SetToolTip(rbBarNotPresentUsers, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttBarNotPresent);
            ttCtrl.SetToolTip(rbNotActiveUsers, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttDontUse);
            ttCtrl.SetToolTip(rbKeepNotPresentUsers, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttDontUse);

            // Captions from here on overwrite the Text values assigned in InitializeComponent.
            cbxUseNestedGroups.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.useNestedGroups;
            nestedGroupsNotSupported.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.notSupported;

            rbRemoveUsers.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rbRemoveUser;
            rbRemoveNotPresentUsersIfInADSync.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rbRemoveUser;
            rbBarNotPresentUsers.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rbBarUser;
            rbKeepUsers.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rbBarUser;
            rbKeepNotPresentUsers.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rbNotActive;
            rbNotActiveUsers.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rbNotActive;
            rbEnabledUsersIgnore.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rbIgnore;
            RbCreateNewUser.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rbCreateNewUser;
            rbReenableUser.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rbReenableUser;
            label8.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.lblBarredDepartment;
            lblBarredUsersDepartment.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.lblBarredDepartment;
            groupBoxReEnabledUsers.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.gbxReEnanbledUsers;
            cbxAllowSpacesAsSeperator.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.allowSpaceAsSeparator;
            groupBoxMergeHandling.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.gbxThrottle;
            cbxEnableThrottling.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.cbxEnableThrottling;
            lblSleepFactor.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.lblSleepFactor;
            groupBox4.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.gbxExpire;
            groupBox1.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.gbxDisabled;
            groupBox3.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.gbxNotPresent;
            groupBoxBarredUsersDepartment.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.selectBarredUsersDepartment;
            groupBoxNestedGroups.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.gbxNestedGroups;
            groupBox8.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.gbxAccessLevels;
            groupBoxPin.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.gbxPin;
            groupBoxAdvanced.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.gbxDefaultFlags;
            label17.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.hdrSpecialSettings;
            lblThreads.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.lblNumberOfThreads;
            lblTimeout.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.lblTimeOut;
            cbxMarkReEnabledUsersOnly.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.cbxKeepInSync;
            cbxSyncAccessLevelOnce.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.cbxSyncAccessLevelOnce;
            cbxSyncPinOnceOnly.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.cbxSyncPinOnce;
            rbRemoveNotPresentUsersIfInADSync.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rbRemoveUser;
            rbKeepNotPresentUsers.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rbNotActive;
            rbAlarmUserFalse.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.setToFalse;
            rbAntiPassbackFalse.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.setToFalse;
            rbAlarmUserTrue.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.setToTrue;
            rbAntiPassbackTrue.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.setToTrue;
            groupBoxSleepFactor.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.threadSettings;
            lblAlarmUser.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.lblAlarmUser;
            lblAntiPassbackUser.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.lblAntiPassbackUser;
            groupBox7.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.gbxLicencePlateHandling;
            groupBox5.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.gbxAllowTempAccessLevel;
            cbxAllowTempAccessLevels.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.cbxAllowTempAccessLevels;
            cbxAntiPassbackSyncOnce.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.cbxSyncOnlyOnce;
            cbxAlarmUserSyncOnce.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.cbxSyncOnlyOnce;
        }

        /// <summary>
        /// The timeout applies only with more than one thread: 1 disables it, and 2 to 32 enable
        /// it. This handler is attached after the starting value of 32 is set, so it does not run
        /// during construction and the timeout starts enabled.
        /// </summary>
        private void nudThreads_ValueChanged(object sender, System.EventArgs e)
        {
            this.SetTimeOutEnabled((ThreadCount > 1));
        }

        /// <summary>
        /// Collapses the department picker under the not-present options. The Visible check makes a
        /// repeated call do nothing, so the groups below are not moved twice.
        /// </summary>
        private void HideBarredDepartment()
        {
            if (groupBoxBarredUsersDepartment.Visible)
            {
                // 70 is the picker group's height of 63 plus GroupMargin of 7.
                int diff = 70;
                // hide department controls
                groupBoxBarredUsersDepartment.Visible = false;
                // move panels below upwards
                groupBox3.Height -= diff;

                // Every group below groupBox3 moves up by the same amount. panel5 at the bottom
                // moves too, so the scrollable area of the AutoScroll panel2 follows the content.
                groupBoxNestedGroups.Top -= diff;
                groupBox8.Top -= diff;
                groupBoxPin.Top -= diff;
                groupBox5.Top -= diff;
                groupBoxSleepFactor.Top -= diff;
                groupBox7.Top -= diff;
                groupBoxMergeHandling.Top -= diff;
                groupBoxAdvanced.Top -= diff;
                panel5.Top -= diff;
            }
        }

        /// <summary>
        /// Inverse of HideBarredDepartment, guarded the same way, so calls in a row shift the
        /// layout only once.
        /// </summary>
        private void ShowBarredDepartment()
        {
            int diff = 70;
            if (!groupBoxBarredUsersDepartment.Visible)
            {
                // show department controls
                groupBoxBarredUsersDepartment.Visible = true;
                // move panels below downwards
                groupBox3.Height += diff;

                groupBoxNestedGroups.Top += diff;
                groupBox8.Top += diff;
                groupBoxPin.Top += diff;
                groupBox5.Top += diff;
                groupBoxSleepFactor.Top += diff;
                groupBox7.Top += diff;
                groupBoxMergeHandling.Top += diff;
                groupBoxAdvanced.Top += diff;
                panel5.Top += diff;
            }
        }

        /// <summary>
        /// How far to collapse depends on the layout the group shows. With the re-enable buttons
        /// visible it is 81 high, giving 88; otherwise it is 63 high, giving 70.
        /// </summary>
        private void HideReEnabledUsersGroup()
        {
            if (groupBoxReEnabledUsers.Visible)
            {
                if (RbCreateNewUser.Visible)
                {
                    RemoveReEnabledUsersGroup(88);
                }
                else
                {
                    RemoveReEnabledUsersGroup(70);
                }
            }
        }

        /// <summary>
        /// Hides the group and shrinks groupBox1, which contains it, by diff. It then moves
        /// groupBox3, every group under it and panel5 up by the same amount, so callers must pass
        /// the shift that matches the group's current height.
        /// </summary>
        private void RemoveReEnabledUsersGroup(int diff)
        {
            // hide re-enabled users controls
            groupBoxReEnabledUsers.Visible = false;
            // move panels below upwards
            groupBox1.Height -= diff;
            groupBox3.Top -= diff;

            groupBoxNestedGroups.Top -= diff;
            groupBox8.Top -= diff;
            groupBoxPin.Top -= diff;
            groupBox5.Top -= diff;
            groupBoxSleepFactor.Top -= diff;
            groupBox7.Top -= diff;
            groupBoxMergeHandling.Top -= diff;
            groupBoxAdvanced.Top -= diff;
            panel5.Top -= diff;
        }

        /// <summary>
        /// Shows the re-enabled users group in one of two layouts: true gives the 81-pixel
        /// re-enable choice, false the 63-pixel department picker. From hidden, everything below
        /// shifts by height plus margin (88 or 70). Switching between layouts applies only the
        /// 18-pixel height difference, and asking for the layout already shown returns without
        /// change.
        /// </summary>
        private void ShowReEnabledUsersGroup(bool show)
        {
            int targetGroupHeight = show ? ReEnableGroupHeight : DepartmentGroupHeight;
            int diff = targetGroupHeight + GroupMargin;
            if (groupBoxReEnabledUsers.Visible)
            {
                if (show)
                {
                    // RbCreateNewUser is shown only in the re-enable layout, so its visibility
                    // tells which layout is current.
                    if (RbCreateNewUser.Visible)
                    {
                        return;
                    }
                    else
                    {
                        // Going from the department layout to the re-enable layout adds 81 - 63 =
                        // 18 pixels.
                        diff = 18;
                    }
                }
                else
                {
                    // The department combo is shown only in the department layout.
                    if (cbxReenabledUsersDepartment.Visible)
                    {
                        return;
                    }
                    else
                    {
                        // Going from the re-enable layout to the department layout shrinks the
                        // group by 18, so the negative shift moves the groups below up.
                        diff = -18;
                    }
                }
            }
            else
            {
                // show re-enabled users controls
                groupBoxReEnabledUsers.Visible = true;
            }

            if (show)
            {
                groupBoxReEnabledUsers.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.gbxReEnanbledUsers;
            }
            else
            {
                groupBoxReEnabledUsers.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.selectBarredUsersDepartment;
            }
            // The height is set directly to the target, so it is correct whichever layout was
            // shown before.
            groupBoxReEnabledUsers.Height = targetGroupHeight;
            // move panels below
            groupBox1.Height += diff;
            groupBox3.Top += diff;
            groupBoxNestedGroups.Top += diff;
            groupBox8.Top += diff;
            groupBoxPin.Top += diff;
            groupBox5.Top += diff;
            groupBoxSleepFactor.Top += diff;
            groupBox7.Top += diff;
            groupBoxMergeHandling.Top += diff;
            groupBoxAdvanced.Top += diff;
            panel5.Top += diff;

            // Child visibility is switched last, because the checks above rely on it still showing
            // the previous layout.
            cbxReenabledUsersDepartment.Visible = !show;
            lblBarredUsersDepartment.Visible = !show;
            rbReenableUser.Visible = show;
            RbCreateNewUser.Visible = show;
        }

        /// <summary>
        /// Shared by the four disabled-user buttons. A selection change raises CheckedChanged on
        /// both the button being unchecked and the one being checked; only the checked sender
        /// passes this guard, so the layout changes once. Bar shows the department picker, remove
        /// or ignore hides the group, and not active shows the re-enable choice.
        /// </summary>
        private void OnCheckedChanged(object sender, System.EventArgs e)
        {
            if ((sender as System.Windows.Forms.RadioButton).Checked)
            {
                if (rbKeepUsers.Checked)
                {
                    // disabled users: bar users
                    // so show department selection
                    ShowReEnabledUsersGroup(false);
                }
                else if (rbRemoveUsers.Checked || rbEnabledUsersIgnore.Checked)
                {
                    // disabled users: remove users or ignore
                    // so hide controls
                    HideReEnabledUsersGroup();
                }
                else if (rbNotActiveUsers.Checked)
                {
                    // disabled users: not active
                    // so show re-enable options
                    ShowReEnabledUsersGroup(true);
                }
            }
        }

        /// <summary>
        /// Shared by the three not-present buttons, with the same guard. Only the bar option shows
        /// the department picker; the other two hide it.
        /// </summary>
        private void OnNotPresentCheckedChanged(object sender, System.EventArgs e)
        {
            if ((sender as System.Windows.Forms.RadioButton).Checked)
            {
                if (this.rbBarNotPresentUsers.Checked)
                {
                    this.ShowBarredDepartment();
                }
                else
                {
                    this.HideBarredDepartment();
                }
            }
        }

        /// <summary>
        /// Checking sync-once disables and clears the temporary access level option. Unchecking
        /// re-enables it but leaves it unchecked.
        /// </summary>
        private void cbxSyncAccessLevelOnce_CheckedChanged(object sender, System.EventArgs e)
        {
            cbxAllowTempAccessLevels.Enabled = !cbxSyncAccessLevelOnce.Checked;
            groupBox5.Enabled = !cbxSyncAccessLevelOnce.Checked;
            if (cbxSyncAccessLevelOnce.Checked)
            {
                cbxAllowTempAccessLevels.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of the handler above. Clearing cbxSyncAccessLevelOnce raises its handler, which
        /// re-enables this checkbox and groupBox5 because sync-once is now unchecked. The result is
        /// this option checked and sync-once cleared and disabled.
        /// </summary>
        private void cbxAllowTempAccessLevels_CheckedChanged(object sender, System.EventArgs e)
        {
            cbxSyncAccessLevelOnce.Enabled = !cbxAllowTempAccessLevels.Checked;
            groupBox8.Enabled = !cbxAllowTempAccessLevels.Checked;
            if (cbxAllowTempAccessLevels.Checked)
            {
                cbxSyncAccessLevelOnce.Checked = false;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Nothing in InitializeComponent creates components, so it stays null. The child
            // controls are disposed through base.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBoxPin = new System.Windows.Forms.GroupBox();
            this.cbxSyncPinOnceOnly = new System.Windows.Forms.CheckBox();
            this.groupBoxMergeHandling = new System.Windows.Forms.GroupBox();
            this.cbxEnableThrottling = new System.Windows.Forms.CheckBox();
            this.groupBoxAdvanced = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cbxAntiPassbackSyncOnce = new System.Windows.Forms.CheckBox();
            this.rbAntiPassbackFalse = new System.Windows.Forms.RadioButton();
            this.rbAntiPassbackTrue = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cbxAlarmUserSyncOnce = new System.Windows.Forms.CheckBox();
            this.rbAlarmUserFalse = new System.Windows.Forms.RadioButton();
            this.rbAlarmUserTrue = new System.Windows.Forms.RadioButton();
            this.lblAntiPassbackUser = new System.Windows.Forms.Label();
            this.lblAlarmUser = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.cbxAllowSpacesAsSeperator = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbEnabledUsersIgnore = new System.Windows.Forms.RadioButton();
            this.groupBoxReEnabledUsers = new System.Windows.Forms.GroupBox();
            this.lblBarredUsersDepartment = new System.Windows.Forms.Label();
            this.cbxReenabledUsersDepartment = new System.Windows.Forms.ComboBox();
            this.rbReenableUser = new System.Windows.Forms.RadioButton();
            this.RbCreateNewUser = new System.Windows.Forms.RadioButton();
            this.rbKeepUsers = new System.Windows.Forms.RadioButton();
            this.rbNotActiveUsers = new System.Windows.Forms.RadioButton();
            this.rbRemoveUsers = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBoxBarredUsersDepartment = new System.Windows.Forms.GroupBox();
            this.cbxBarredDepartment = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.rbBarNotPresentUsers = new System.Windows.Forms.RadioButton();
            this.rbKeepNotPresentUsers = new System.Windows.Forms.RadioButton();
            this.rbRemoveNotPresentUsersIfInADSync = new System.Windows.Forms.RadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cbxAllowTempAccessLevels = new System.Windows.Forms.CheckBox();
            this.groupBoxSleepFactor = new System.Windows.Forms.GroupBox();
            this.nudTimeout = new System.Windows.Forms.NumericUpDown();
            this.lblTimeout = new System.Windows.Forms.Label();
            this.lblThreads = new System.Windows.Forms.Label();
            this.nudThreads = new System.Windows.Forms.NumericUpDown();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.cbxSyncAccessLevelOnce = new System.Windows.Forms.CheckBox();
            this.groupBoxNestedGroups = new System.Windows.Forms.GroupBox();
            this.nestedGroupsNotSupported = new System.Windows.Forms.Label();
            this.cbxUseNestedGroups = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cbxMarkReEnabledUsersOnly = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.nudSleepFactor = new System.Windows.Forms.NumericUpDown();
            this.lblSleepFactor = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBoxPin.SuspendLayout();
            this.groupBoxMergeHandling.SuspendLayout();
            this.groupBoxAdvanced.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxReEnabledUsers.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBoxBarredUsersDepartment.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBoxSleepFactor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThreads)).BeginInit();
            this.groupBox8.SuspendLayout();
            this.groupBoxNestedGroups.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSleepFactor)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Font = new System.Drawing.Font(StringPool.GetString7(), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = StringPool.GetString466();
            this.panel1.Size = new System.Drawing.Size(571, 385);
            this.panel1.TabIndex = 45;
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.panel2.AutoScroll = true;
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.groupBoxPin);
            this.panel2.Controls.Add(this.groupBoxMergeHandling);
            this.panel2.Controls.Add(this.groupBoxAdvanced);
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Controls.Add(this.groupBox7);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.groupBox3);
            this.panel2.Controls.Add(this.groupBox5);
            this.panel2.Controls.Add(this.groupBoxSleepFactor);
            this.panel2.Controls.Add(this.groupBox8);
            this.panel2.Controls.Add(this.groupBoxNestedGroups);
            this.panel2.Controls.Add(this.groupBox4);
            this.panel2.Location = new System.Drawing.Point(12, 60);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = StringPool.GetString220();
            this.panel2.Size = new System.Drawing.Size(548, 325);
            this.panel2.TabIndex = 61;
            // 
            // groupBoxPin
            // 
            this.groupBoxPin.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxPin.BackColor = System.Drawing.Color.White;
            this.groupBoxPin.Controls.Add(this.cbxSyncPinOnceOnly);
            this.groupBoxPin.Location = new System.Drawing.Point(6, 462);
            this.groupBoxPin.Name = StringPool.GetString467();
            this.groupBoxPin.Size = new System.Drawing.Size(540, 56);
            this.groupBoxPin.TabIndex = 90;
            this.groupBoxPin.TabStop = false;
            this.groupBoxPin.Text = StringPool.GetString468();
            // 
            // cbxSyncPinOnceOnly
            // 
            this.cbxSyncPinOnceOnly.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbxSyncPinOnceOnly.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxSyncPinOnceOnly.Location = new System.Drawing.Point(6, 24);
            this.cbxSyncPinOnceOnly.Name = StringPool.GetString469();
            this.cbxSyncPinOnceOnly.Size = new System.Drawing.Size(521, 23);
            this.cbxSyncPinOnceOnly.TabIndex = 68;
            this.cbxSyncPinOnceOnly.Text = StringPool.GetString470();
            this.cbxSyncPinOnceOnly.UseVisualStyleBackColor = true;
            // 
            // groupBoxMergeHandling
            // 
            this.groupBoxMergeHandling.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxMergeHandling.BackColor = System.Drawing.Color.White;
            this.groupBoxMergeHandling.Controls.Add(this.cbxEnableThrottling);
            this.groupBoxMergeHandling.Location = new System.Drawing.Point(6, 786);
            this.groupBoxMergeHandling.Name = StringPool.GetString471();
            this.groupBoxMergeHandling.Size = new System.Drawing.Size(540, 56);
            this.groupBoxMergeHandling.TabIndex = 98;
            this.groupBoxMergeHandling.TabStop = false;
            this.groupBoxMergeHandling.Text = StringPool.GetString472();
            // 
            // cbxEnableThrottling
            // 
            this.cbxEnableThrottling.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbxEnableThrottling.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxEnableThrottling.Location = new System.Drawing.Point(6, 26);
            this.cbxEnableThrottling.Name = StringPool.GetString473();
            this.cbxEnableThrottling.Size = new System.Drawing.Size(521, 23);
            this.cbxEnableThrottling.TabIndex = 0;
            this.cbxEnableThrottling.Text = StringPool.GetString474();
            this.cbxEnableThrottling.UseVisualStyleBackColor = true;
            // 
            // groupBoxAdvanced
            // 
            this.groupBoxAdvanced.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxAdvanced.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBoxAdvanced.Controls.Add(this.panel4);
            this.groupBoxAdvanced.Controls.Add(this.panel3);
            this.groupBoxAdvanced.Controls.Add(this.lblAntiPassbackUser);
            this.groupBoxAdvanced.Controls.Add(this.lblAlarmUser);
            this.groupBoxAdvanced.Location = new System.Drawing.Point(6, 849);
            this.groupBoxAdvanced.Name = StringPool.GetString475();
            this.groupBoxAdvanced.Size = new System.Drawing.Size(540, 92);
            this.groupBoxAdvanced.TabIndex = 92;
            this.groupBoxAdvanced.TabStop = false;
            this.groupBoxAdvanced.Text = StringPool.GetString476();
            // 
            // panel4
            // 
            this.panel4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.panel4.Controls.Add(this.cbxAntiPassbackSyncOnce);
            this.panel4.Controls.Add(this.rbAntiPassbackFalse);
            this.panel4.Controls.Add(this.rbAntiPassbackTrue);
            this.panel4.Location = new System.Drawing.Point(194, 55);
            this.panel4.Name = StringPool.GetString477();
            this.panel4.Size = new System.Drawing.Size(338, 31);
            this.panel4.TabIndex = 73;
            // 
            // cbxAntiPassbackSyncOnce
            // 
            this.cbxAntiPassbackSyncOnce.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cbxAntiPassbackSyncOnce.AutoSize = true;
            this.cbxAntiPassbackSyncOnce.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxAntiPassbackSyncOnce.Location = new System.Drawing.Point(178, 4);
            this.cbxAntiPassbackSyncOnce.Name = StringPool.GetString478();
            this.cbxAntiPassbackSyncOnce.Size = new System.Drawing.Size(152, 23);
            this.cbxAntiPassbackSyncOnce.TabIndex = 3;
            this.cbxAntiPassbackSyncOnce.Text = StringPool.GetString479();
            this.cbxAntiPassbackSyncOnce.UseVisualStyleBackColor = true;
            // 
            // rbAntiPassbackFalse
            // 
            this.rbAntiPassbackFalse.AutoSize = true;
            this.rbAntiPassbackFalse.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbAntiPassbackFalse.Checked = true;
            this.rbAntiPassbackFalse.Location = new System.Drawing.Point(78, 4);
            this.rbAntiPassbackFalse.Name = StringPool.GetString480();
            this.rbAntiPassbackFalse.Size = new System.Drawing.Size(61, 23);
            this.rbAntiPassbackFalse.TabIndex = 1;
            this.rbAntiPassbackFalse.TabStop = true;
            this.rbAntiPassbackFalse.Text = StringPool.GetString481();
            this.rbAntiPassbackFalse.UseVisualStyleBackColor = true;
            // 
            // rbAntiPassbackTrue
            // 
            this.rbAntiPassbackTrue.AutoSize = true;
            this.rbAntiPassbackTrue.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbAntiPassbackTrue.Location = new System.Drawing.Point(3, 4);
            this.rbAntiPassbackTrue.Name = StringPool.GetString482();
            this.rbAntiPassbackTrue.Size = new System.Drawing.Size(55, 23);
            this.rbAntiPassbackTrue.TabIndex = 0;
            this.rbAntiPassbackTrue.Text = StringPool.GetString483();
            this.rbAntiPassbackTrue.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.panel3.Controls.Add(this.cbxAlarmUserSyncOnce);
            this.panel3.Controls.Add(this.rbAlarmUserFalse);
            this.panel3.Controls.Add(this.rbAlarmUserTrue);
            this.panel3.Location = new System.Drawing.Point(194, 19);
            this.panel3.Name = StringPool.GetString484();
            this.panel3.Size = new System.Drawing.Size(338, 31);
            this.panel3.TabIndex = 72;
            // 
            // cbxAlarmUserSyncOnce
            // 
            this.cbxAlarmUserSyncOnce.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cbxAlarmUserSyncOnce.AutoSize = true;
            this.cbxAlarmUserSyncOnce.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxAlarmUserSyncOnce.Location = new System.Drawing.Point(182, 4);
            this.cbxAlarmUserSyncOnce.Name = StringPool.GetString485();
            this.cbxAlarmUserSyncOnce.Size = new System.Drawing.Size(148, 23);
            this.cbxAlarmUserSyncOnce.TabIndex = 2;
            this.cbxAlarmUserSyncOnce.Text = StringPool.GetString486();
            this.cbxAlarmUserSyncOnce.UseVisualStyleBackColor = true;
            // 
            // rbAlarmUserFalse
            // 
            this.rbAlarmUserFalse.AutoSize = true;
            this.rbAlarmUserFalse.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbAlarmUserFalse.Checked = true;
            this.rbAlarmUserFalse.Location = new System.Drawing.Point(78, 4);
            this.rbAlarmUserFalse.Name = StringPool.GetString487();
            this.rbAlarmUserFalse.Size = new System.Drawing.Size(61, 23);
            this.rbAlarmUserFalse.TabIndex = 1;
            this.rbAlarmUserFalse.TabStop = true;
            this.rbAlarmUserFalse.Text = StringPool.GetString481();
            this.rbAlarmUserFalse.UseVisualStyleBackColor = true;
            // 
            // rbAlarmUserTrue
            // 
            this.rbAlarmUserTrue.AutoSize = true;
            this.rbAlarmUserTrue.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbAlarmUserTrue.Location = new System.Drawing.Point(3, 4);
            this.rbAlarmUserTrue.Name = StringPool.GetString488();
            this.rbAlarmUserTrue.Size = new System.Drawing.Size(55, 23);
            this.rbAlarmUserTrue.TabIndex = 0;
            this.rbAlarmUserTrue.Text = StringPool.GetString483();
            this.rbAlarmUserTrue.UseVisualStyleBackColor = true;
            // 
            // lblAntiPassbackUser
            // 
            this.lblAntiPassbackUser.AutoSize = true;
            this.lblAntiPassbackUser.Location = new System.Drawing.Point(9, 61);
            this.lblAntiPassbackUser.Name = StringPool.GetString489();
            this.lblAntiPassbackUser.Size = new System.Drawing.Size(168, 19);
            this.lblAntiPassbackUser.TabIndex = 71;
            this.lblAntiPassbackUser.Text = StringPool.GetString490();
            // 
            // lblAlarmUser
            // 
            this.lblAlarmUser.AutoSize = true;
            this.lblAlarmUser.Location = new System.Drawing.Point(5, 25);
            this.lblAlarmUser.Name = StringPool.GetString491();
            this.lblAlarmUser.Size = new System.Drawing.Size(79, 19);
            this.lblAlarmUser.TabIndex = 70;
            this.lblAlarmUser.Text = StringPool.GetString492();
            // 
            // panel5
            // 
            this.panel5.Location = new System.Drawing.Point(7, 948);
            this.panel5.Name = StringPool.GetString493();
            this.panel5.Size = new System.Drawing.Size(509, 10);
            this.panel5.TabIndex = 96;
            // 
            // groupBox7
            // 
            this.groupBox7.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox7.Controls.Add(this.cbxAllowSpacesAsSeperator);
            this.groupBox7.Location = new System.Drawing.Point(6, 723);
            this.groupBox7.Name = StringPool.GetString494();
            this.groupBox7.Size = new System.Drawing.Size(540, 56);
            this.groupBox7.TabIndex = 97;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = StringPool.GetString495();
            // 
            // cbxAllowSpacesAsSeperator
            // 
            this.cbxAllowSpacesAsSeperator.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbxAllowSpacesAsSeperator.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxAllowSpacesAsSeperator.Location = new System.Drawing.Point(6, 26);
            this.cbxAllowSpacesAsSeperator.Name = StringPool.GetString496();
            this.cbxAllowSpacesAsSeperator.Size = new System.Drawing.Size(521, 23);
            this.cbxAllowSpacesAsSeperator.TabIndex = 0;
            this.cbxAllowSpacesAsSeperator.Text = StringPool.GetString497();
            this.cbxAllowSpacesAsSeperator.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.BackColor = System.Drawing.Color.White;
            this.groupBox1.Controls.Add(this.rbEnabledUsersIgnore);
            this.groupBox1.Controls.Add(this.groupBoxReEnabledUsers);
            this.groupBox1.Controls.Add(this.rbKeepUsers);
            this.groupBox1.Controls.Add(this.rbNotActiveUsers);
            this.groupBox1.Controls.Add(this.rbRemoveUsers);
            this.groupBox1.Location = new System.Drawing.Point(6, 64);
            this.groupBox1.Name = StringPool.GetString498();
            this.groupBox1.Size = new System.Drawing.Size(540, 134);
            this.groupBox1.TabIndex = 87;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = StringPool.GetString499();
            // 
            // rbEnabledUsersIgnore
            // 
            this.rbEnabledUsersIgnore.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rbEnabledUsersIgnore.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbEnabledUsersIgnore.Location = new System.Drawing.Point(6, 104);
            this.rbEnabledUsersIgnore.Name = StringPool.GetString500();
            this.rbEnabledUsersIgnore.Size = new System.Drawing.Size(521, 25);
            this.rbEnabledUsersIgnore.TabIndex = 93;
            this.rbEnabledUsersIgnore.Text = StringPool.GetString501();
            this.rbEnabledUsersIgnore.UseVisualStyleBackColor = true;
            this.rbEnabledUsersIgnore.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // groupBoxReEnabledUsers
            // 
            this.groupBoxReEnabledUsers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxReEnabledUsers.BackColor = System.Drawing.Color.Cornsilk;
            this.groupBoxReEnabledUsers.Controls.Add(this.lblBarredUsersDepartment);
            this.groupBoxReEnabledUsers.Controls.Add(this.cbxReenabledUsersDepartment);
            this.groupBoxReEnabledUsers.Controls.Add(this.rbReenableUser);
            this.groupBoxReEnabledUsers.Controls.Add(this.RbCreateNewUser);
            this.groupBoxReEnabledUsers.Location = new System.Drawing.Point(3, 130);
            this.groupBoxReEnabledUsers.Name = StringPool.GetString502();
            this.groupBoxReEnabledUsers.Size = new System.Drawing.Size(537, 63);
            this.groupBoxReEnabledUsers.TabIndex = 92;
            this.groupBoxReEnabledUsers.TabStop = false;
            this.groupBoxReEnabledUsers.Text = StringPool.GetString503();
            this.groupBoxReEnabledUsers.Visible = false;
            // 
            // lblBarredUsersDepartment
            // 
            this.lblBarredUsersDepartment.AutoSize = true;
            this.lblBarredUsersDepartment.Location = new System.Drawing.Point(6, 29);
            this.lblBarredUsersDepartment.Name = StringPool.GetString504();
            this.lblBarredUsersDepartment.Size = new System.Drawing.Size(267, 19);
            this.lblBarredUsersDepartment.TabIndex = 84;
            this.lblBarredUsersDepartment.Text = StringPool.GetString505();
            this.lblBarredUsersDepartment.Visible = false;
            // 
            // cbxReenabledUsersDepartment
            // 
            this.cbxReenabledUsersDepartment.DisplayMember = StringPool.GetString453();
            this.cbxReenabledUsersDepartment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxReenabledUsersDepartment.FormattingEnabled = true;
            this.cbxReenabledUsersDepartment.Location = new System.Drawing.Point(215, 24);
            this.cbxReenabledUsersDepartment.Name = StringPool.GetString506();
            this.cbxReenabledUsersDepartment.Size = new System.Drawing.Size(265, 27);
            this.cbxReenabledUsersDepartment.TabIndex = 83;
            this.cbxReenabledUsersDepartment.ValueMember = StringPool.GetString455();
            this.cbxReenabledUsersDepartment.Visible = false;
            // 
            // rbReenableUser
            // 
            this.rbReenableUser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rbReenableUser.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbReenableUser.Location = new System.Drawing.Point(6, 51);
            this.rbReenableUser.Name = StringPool.GetString507();
            this.rbReenableUser.Size = new System.Drawing.Size(515, 25);
            this.rbReenableUser.TabIndex = 82;
            this.rbReenableUser.Text = StringPool.GetString421();
            this.rbReenableUser.UseVisualStyleBackColor = true;
            // 
            // RbCreateNewUser
            // 
            this.RbCreateNewUser.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.RbCreateNewUser.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.RbCreateNewUser.Checked = true;
            this.RbCreateNewUser.Location = new System.Drawing.Point(6, 24);
            this.RbCreateNewUser.Name = StringPool.GetString508();
            this.RbCreateNewUser.Size = new System.Drawing.Size(515, 25);
            this.RbCreateNewUser.TabIndex = 81;
            this.RbCreateNewUser.TabStop = true;
            this.RbCreateNewUser.Text = StringPool.GetString509();
            this.RbCreateNewUser.UseVisualStyleBackColor = true;
            // 
            // rbKeepUsers
            // 
            this.rbKeepUsers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rbKeepUsers.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbKeepUsers.Location = new System.Drawing.Point(6, 51);
            this.rbKeepUsers.Name = StringPool.GetString510();
            this.rbKeepUsers.Size = new System.Drawing.Size(521, 25);
            this.rbKeepUsers.TabIndex = 91;
            this.rbKeepUsers.Text = StringPool.GetString511();
            this.rbKeepUsers.UseVisualStyleBackColor = true;
            this.rbKeepUsers.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // rbNotActiveUsers
            // 
            this.rbNotActiveUsers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rbNotActiveUsers.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbNotActiveUsers.Location = new System.Drawing.Point(6, 78);
            this.rbNotActiveUsers.Name = StringPool.GetString512();
            this.rbNotActiveUsers.Size = new System.Drawing.Size(521, 25);
            this.rbNotActiveUsers.TabIndex = 82;
            this.rbNotActiveUsers.Text = StringPool.GetString513();
            this.rbNotActiveUsers.UseVisualStyleBackColor = true;
            this.rbNotActiveUsers.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // rbRemoveUsers
            // 
            this.rbRemoveUsers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rbRemoveUsers.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbRemoveUsers.Checked = true;
            this.rbRemoveUsers.Location = new System.Drawing.Point(6, 24);
            this.rbRemoveUsers.Name = StringPool.GetString514();
            this.rbRemoveUsers.Size = new System.Drawing.Size(521, 25);
            this.rbRemoveUsers.TabIndex = 81;
            this.rbRemoveUsers.TabStop = true;
            this.rbRemoveUsers.Text = StringPool.GetString440();
            this.rbRemoveUsers.UseVisualStyleBackColor = true;
            this.rbRemoveUsers.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox3.Controls.Add(this.groupBoxBarredUsersDepartment);
            this.groupBox3.Controls.Add(this.rbBarNotPresentUsers);
            this.groupBox3.Controls.Add(this.rbKeepNotPresentUsers);
            this.groupBox3.Controls.Add(this.rbRemoveNotPresentUsersIfInADSync);
            this.groupBox3.Location = new System.Drawing.Point(6, 205);
            this.groupBox3.Name = StringPool.GetString515();
            this.groupBox3.Size = new System.Drawing.Size(540, 109);
            this.groupBox3.TabIndex = 94;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = StringPool.GetString516();
            // 
            // groupBoxBarredUsersDepartment
            // 
            this.groupBoxBarredUsersDepartment.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxBarredUsersDepartment.BackColor = System.Drawing.Color.Cornsilk;
            this.groupBoxBarredUsersDepartment.Controls.Add(this.cbxBarredDepartment);
            this.groupBoxBarredUsersDepartment.Controls.Add(this.label8);
            this.groupBoxBarredUsersDepartment.Location = new System.Drawing.Point(3, 105);
            this.groupBoxBarredUsersDepartment.Name = StringPool.GetString517();
            this.groupBoxBarredUsersDepartment.Size = new System.Drawing.Size(537, 63);
            this.groupBoxBarredUsersDepartment.TabIndex = 89;
            this.groupBoxBarredUsersDepartment.TabStop = false;
            this.groupBoxBarredUsersDepartment.Text = StringPool.GetString518();
            this.groupBoxBarredUsersDepartment.Visible = false;
            // 
            // cbxBarredDepartment
            // 
            this.cbxBarredDepartment.DisplayMember = StringPool.GetString453();
            this.cbxBarredDepartment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxBarredDepartment.FormattingEnabled = true;
            this.cbxBarredDepartment.Location = new System.Drawing.Point(215, 24);
            this.cbxBarredDepartment.Name = StringPool.GetString519();
            this.cbxBarredDepartment.Size = new System.Drawing.Size(265, 27);
            this.cbxBarredDepartment.TabIndex = 83;
            this.cbxBarredDepartment.ValueMember = StringPool.GetString455();
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 29);
            this.label8.Name = StringPool.GetString520();
            this.label8.Size = new System.Drawing.Size(226, 19);
            this.label8.TabIndex = 84;
            this.label8.Text = StringPool.GetString521();
            // 
            // rbBarNotPresentUsers
            // 
            this.rbBarNotPresentUsers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rbBarNotPresentUsers.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbBarNotPresentUsers.Location = new System.Drawing.Point(6, 51);
            this.rbBarNotPresentUsers.Name = StringPool.GetString522();
            this.rbBarNotPresentUsers.Size = new System.Drawing.Size(521, 25);
            this.rbBarNotPresentUsers.TabIndex = 90;
            this.rbBarNotPresentUsers.Text = StringPool.GetString523();
            this.rbBarNotPresentUsers.UseVisualStyleBackColor = true;
            this.rbBarNotPresentUsers.CheckedChanged += new System.EventHandler(this.OnNotPresentCheckedChanged);
            // 
            // rbKeepNotPresentUsers
            // 
            this.rbKeepNotPresentUsers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rbKeepNotPresentUsers.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbKeepNotPresentUsers.Location = new System.Drawing.Point(6, 78);
            this.rbKeepNotPresentUsers.Name = StringPool.GetString524();
            this.rbKeepNotPresentUsers.Size = new System.Drawing.Size(521, 25);
            this.rbKeepNotPresentUsers.TabIndex = 80;
            this.rbKeepNotPresentUsers.Text = StringPool.GetString513();
            this.rbKeepNotPresentUsers.UseVisualStyleBackColor = true;
            this.rbKeepNotPresentUsers.CheckedChanged += new System.EventHandler(this.OnNotPresentCheckedChanged);
            // 
            // rbRemoveNotPresentUsersIfInADSync
            // 
            this.rbRemoveNotPresentUsersIfInADSync.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.rbRemoveNotPresentUsersIfInADSync.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.rbRemoveNotPresentUsersIfInADSync.Checked = true;
            this.rbRemoveNotPresentUsersIfInADSync.Location = new System.Drawing.Point(6, 24);
            this.rbRemoveNotPresentUsersIfInADSync.Name = StringPool.GetString525();
            this.rbRemoveNotPresentUsersIfInADSync.Size = new System.Drawing.Size(521, 25);
            this.rbRemoveNotPresentUsersIfInADSync.TabIndex = 79;
            this.rbRemoveNotPresentUsersIfInADSync.TabStop = true;
            this.rbRemoveNotPresentUsersIfInADSync.Text = StringPool.GetString526();
            this.rbRemoveNotPresentUsersIfInADSync.UseVisualStyleBackColor = true;
            this.rbRemoveNotPresentUsersIfInADSync.CheckedChanged += new System.EventHandler(this.OnNotPresentCheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox5.Controls.Add(this.cbxAllowTempAccessLevels);
            this.groupBox5.Location = new System.Drawing.Point(6, 525);
            this.groupBox5.Name = StringPool.GetString527();
            this.groupBox5.Size = new System.Drawing.Size(540, 56);
            this.groupBox5.TabIndex = 192;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = StringPool.GetString528();
            // 
            // cbxAllowTempAccessLevels
            // 
            this.cbxAllowTempAccessLevels.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbxAllowTempAccessLevels.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxAllowTempAccessLevels.Location = new System.Drawing.Point(6, 26);
            this.cbxAllowTempAccessLevels.Name = StringPool.GetString529();
            this.cbxAllowTempAccessLevels.Size = new System.Drawing.Size(521, 23);
            this.cbxAllowTempAccessLevels.TabIndex = 1;
            this.cbxAllowTempAccessLevels.Text = StringPool.GetString530();
            this.cbxAllowTempAccessLevels.UseVisualStyleBackColor = true;
            this.cbxAllowTempAccessLevels.CheckedChanged += new System.EventHandler(this.cbxAllowTempAccessLevels_CheckedChanged);
            // 
            // groupBoxSleepFactor
            // 
            this.groupBoxSleepFactor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxSleepFactor.BackColor = System.Drawing.Color.White;
            this.groupBoxSleepFactor.Controls.Add(this.nudSleepFactor);
            this.groupBoxSleepFactor.Controls.Add(this.lblSleepFactor);
            this.groupBoxSleepFactor.Controls.Add(this.nudTimeout);
            this.groupBoxSleepFactor.Controls.Add(this.lblTimeout);
            this.groupBoxSleepFactor.Controls.Add(this.lblThreads);
            this.groupBoxSleepFactor.Controls.Add(this.nudThreads);
            this.groupBoxSleepFactor.Location = new System.Drawing.Point(6, 588);
            this.groupBoxSleepFactor.Name = StringPool.GetString531();
            this.groupBoxSleepFactor.Size = new System.Drawing.Size(540, 128);
            this.groupBoxSleepFactor.TabIndex = 91;
            this.groupBoxSleepFactor.TabStop = false;
            this.groupBoxSleepFactor.Text = StringPool.GetString532();
            // 
            // nudTimeout
            // 
            this.nudTimeout.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.nudTimeout.Location = new System.Drawing.Point(467, 58);
            this.nudTimeout.Maximum = new decimal(new int[] {
            480,
            0,
            0,
            0});
            this.nudTimeout.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudTimeout.Name = StringPool.GetString533();
            this.nudTimeout.Size = new System.Drawing.Size(60, 27);
            this.nudTimeout.TabIndex = 3;
            this.nudTimeout.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // lblTimeout
            // 
            this.lblTimeout.AutoSize = true;
            this.lblTimeout.Location = new System.Drawing.Point(6, 60);
            this.lblTimeout.Name = StringPool.GetString534();
            this.lblTimeout.Size = new System.Drawing.Size(109, 19);
            this.lblTimeout.TabIndex = 2;
            this.lblTimeout.Text = StringPool.GetString535();
            // 
            // lblThreads
            // 
            this.lblThreads.AutoSize = true;
            this.lblThreads.Location = new System.Drawing.Point(6, 28);
            this.lblThreads.Name = StringPool.GetString536();
            this.lblThreads.Size = new System.Drawing.Size(130, 19);
            this.lblThreads.TabIndex = 1;
            this.lblThreads.Text = StringPool.GetString532();
            // 
            // nudThreads
            // 
            this.nudThreads.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.nudThreads.Location = new System.Drawing.Point(467, 26);
            this.nudThreads.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.nudThreads.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudThreads.Name = StringPool.GetString537();
            this.nudThreads.Size = new System.Drawing.Size(61, 27);
            this.nudThreads.TabIndex = 0;
            this.nudThreads.Value = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.nudThreads.ValueChanged += new System.EventHandler(this.nudThreads_ValueChanged);
            // 
            // groupBox8
            // 
            this.groupBox8.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox8.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox8.Controls.Add(this.cbxSyncAccessLevelOnce);
            this.groupBox8.Location = new System.Drawing.Point(7, 399);
            this.groupBox8.Name = StringPool.GetString538();
            this.groupBox8.Size = new System.Drawing.Size(540, 56);
            this.groupBox8.TabIndex = 89;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = StringPool.GetString468();
            // 
            // cbxSyncAccessLevelOnce
            // 
            this.cbxSyncAccessLevelOnce.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbxSyncAccessLevelOnce.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxSyncAccessLevelOnce.Location = new System.Drawing.Point(6, 24);
            this.cbxSyncAccessLevelOnce.Name = StringPool.GetString539();
            this.cbxSyncAccessLevelOnce.Size = new System.Drawing.Size(521, 23);
            this.cbxSyncAccessLevelOnce.TabIndex = 68;
            this.cbxSyncAccessLevelOnce.Text = StringPool.GetString540();
            this.cbxSyncAccessLevelOnce.UseVisualStyleBackColor = true;
            this.cbxSyncAccessLevelOnce.CheckedChanged += new System.EventHandler(this.cbxSyncAccessLevelOnce_CheckedChanged);
            // 
            // groupBoxNestedGroups
            // 
            this.groupBoxNestedGroups.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBoxNestedGroups.BackColor = System.Drawing.Color.White;
            this.groupBoxNestedGroups.Controls.Add(this.nestedGroupsNotSupported);
            this.groupBoxNestedGroups.Controls.Add(this.cbxUseNestedGroups);
            this.groupBoxNestedGroups.Location = new System.Drawing.Point(6, 321);
            this.groupBoxNestedGroups.Name = StringPool.GetString541();
            this.groupBoxNestedGroups.Size = new System.Drawing.Size(540, 71);
            this.groupBoxNestedGroups.TabIndex = 88;
            this.groupBoxNestedGroups.TabStop = false;
            this.groupBoxNestedGroups.Text = StringPool.GetString542();
            // 
            // nestedGroupsNotSupported
            // 
            this.nestedGroupsNotSupported.AutoSize = true;
            this.nestedGroupsNotSupported.Font = new System.Drawing.Font(StringPool.GetString7(), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nestedGroupsNotSupported.Location = new System.Drawing.Point(7, 49);
            this.nestedGroupsNotSupported.Name = StringPool.GetString543();
            this.nestedGroupsNotSupported.Size = new System.Drawing.Size(149, 13);
            this.nestedGroupsNotSupported.TabIndex = 66;
            this.nestedGroupsNotSupported.Text = StringPool.GetString544();
            // 
            // cbxUseNestedGroups
            // 
            this.cbxUseNestedGroups.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbxUseNestedGroups.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxUseNestedGroups.Checked = true;
            this.cbxUseNestedGroups.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxUseNestedGroups.Location = new System.Drawing.Point(6, 24);
            this.cbxUseNestedGroups.Name = StringPool.GetString545();
            this.cbxUseNestedGroups.Size = new System.Drawing.Size(521, 23);
            this.cbxUseNestedGroups.TabIndex = 67;
            this.cbxUseNestedGroups.Text = StringPool.GetString546();
            this.cbxUseNestedGroups.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.groupBox4.Controls.Add(this.cbxMarkReEnabledUsersOnly);
            this.groupBox4.Location = new System.Drawing.Point(6, 1);
            this.groupBox4.Name = StringPool.GetString547();
            this.groupBox4.Size = new System.Drawing.Size(540, 56);
            this.groupBox4.TabIndex = 85;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = StringPool.GetString548();
            // 
            // cbxMarkReEnabledUsersOnly
            // 
            this.cbxMarkReEnabledUsersOnly.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbxMarkReEnabledUsersOnly.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbxMarkReEnabledUsersOnly.Checked = true;
            this.cbxMarkReEnabledUsersOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxMarkReEnabledUsersOnly.Location = new System.Drawing.Point(6, 24);
            this.cbxMarkReEnabledUsersOnly.Name = StringPool.GetString549();
            this.cbxMarkReEnabledUsersOnly.Size = new System.Drawing.Size(521, 23);
            this.cbxMarkReEnabledUsersOnly.TabIndex = 75;
            this.cbxMarkReEnabledUsersOnly.Text = StringPool.GetString550();
            this.cbxMarkReEnabledUsersOnly.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font(StringPool.GetString7(), 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(12, 4);
            this.label17.Name = StringPool.GetString463();
            this.label17.Size = new System.Drawing.Size(234, 42);
            this.label17.TabIndex = 60;
            this.label17.Text = StringPool.GetString551();
            // 
            // nudSleepFactor
            // 
            this.nudSleepFactor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.nudSleepFactor.Location = new System.Drawing.Point(467, 90);
            this.nudSleepFactor.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudSleepFactor.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.nudSleepFactor.Name = StringPool.GetString552();
            this.nudSleepFactor.Size = new System.Drawing.Size(60, 27);
            this.nudSleepFactor.TabIndex = 5;
            this.nudSleepFactor.Value = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            // 
            // lblSleepFactor
            // 
            this.lblSleepFactor.AutoSize = true;
            this.lblSleepFactor.Location = new System.Drawing.Point(9, 92);
            this.lblSleepFactor.Name = StringPool.GetString553();
            this.lblSleepFactor.Size = new System.Drawing.Size(131, 19);
            this.lblSleepFactor.TabIndex = 4;
            this.lblSleepFactor.Text = StringPool.GetString554();
            // 
            // SyncOptionsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font(StringPool.GetString555(), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = StringPool.GetString556();
            this.Size = new System.Drawing.Size(574, 388);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBoxPin.ResumeLayout(false);
            this.groupBoxMergeHandling.ResumeLayout(false);
            this.groupBoxAdvanced.ResumeLayout(false);
            this.groupBoxAdvanced.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxReEnabledUsers.ResumeLayout(false);
            this.groupBoxReEnabledUsers.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBoxBarredUsersDepartment.ResumeLayout(false);
            this.groupBoxBarredUsersDepartment.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBoxSleepFactor.ResumeLayout(false);
            this.groupBoxSleepFactor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudThreads)).EndInit();
            this.groupBox8.ResumeLayout(false);
            this.groupBoxNestedGroups.ResumeLayout(false);
            this.groupBoxNestedGroups.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudSleepFactor)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
