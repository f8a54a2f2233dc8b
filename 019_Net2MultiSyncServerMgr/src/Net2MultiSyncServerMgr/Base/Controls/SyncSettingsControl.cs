/*
 * A Windows Forms user control that edits sync settings. Two combo boxes pick the user ID field
 * and the sync marker field, and check boxes and numeric inputs hold the other options, which
 * callers read and fill through get/set pairs. The two remembered field keys are shared by the
 * load, select and drop-down handlers. After a Select call finds a match, a later Load call
 * reselects that key. Closing a drop-down on a different field raises MarkerFieldChanged with both
 * keys.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FieldOption = App.Admin.TextItem;
using Net2MultiSyncServerMgr.Controller;
using Net2MultiSyncServerMgr.Resources;

namespace SyncSettings
{
    public partial class SyncSettingsControl : UserControl
    {
        /// <summary>
        /// Key of the user ID field last chosen through SelectUserIdField or the drop-down;
        /// LoadUserIdFields compares each option's Key with it to pick the preselected item.
        /// </summary>
        private string SyncUserIdField;
        private string SyncMarkerField;
        /// <summary>
        /// Raised by the drop-down handlers with the user ID key first and the sync marker key
        /// second. Because it is a public field, any holder can replace or clear it.
        /// </summary>
        public SyncSettingsCtrl.MarkerFieldHandler MarkerFieldChanged;

        public SyncSettingsControl(ToolTip syncSettingsCtrlTooltip) : base()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because SetTexts writes to labels created there.
            SetTexts(syncSettingsCtrlTooltip);
        }

        /// <summary>
        /// Replaces the items and selects the option whose Key matches the remembered key, or index
        /// 0 if none does. Example: keys A, B, C with B remembered gives index 1. If several keys
        /// match, the last one wins. With an empty list, the ComboBox rejects index 0 with
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void LoadUserIdFields(List<FieldOption> pUserIdFields)
        {
            cbxSyncUserId.Items.Clear();
            int selectedIndex = 0;
            foreach (FieldOption succ in pUserIdFields)
            {
                int currIndex = cbxSyncUserId.Items.Add(succ);
                if (succ.Key.Equals(SyncUserIdField))
                {
                    selectedIndex = currIndex;
                }
            }
            cbxSyncUserId.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Works like LoadUserIdFields, but for the sync marker combo and its remembered key.
        /// </summary>
        public void LoadSyncMarkerFields(List<FieldOption> pSyncMarkerFields)
        {
            cbxSyncMarker.Items.Clear();
            int selectedIndex = 0;
            foreach (FieldOption succ in pSyncMarkerFields)
            {
                int currIndex = cbxSyncMarker.Items.Add(succ);
                if (succ.Key.Equals(SyncMarkerField))
                {
                    selectedIndex = currIndex;
                }
            }
            cbxSyncMarker.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Returns null when no item is selected.
        /// </summary>
        public FieldOption SelectedUserIdField()
        {
            return (FieldOption)cbxSyncUserId.SelectedItem;
        }

        /// <summary>
        /// Matches by Key, not by reference, so the argument can come from another list. If nothing
        /// matches, the selection and the remembered key stay unchanged. This method does not raise
        /// MarkerFieldChanged.
        /// </summary>
        public void SelectUserIdField(FieldOption pUserIdField)
        {
            foreach (FieldOption succ in cbxSyncUserId.Items)
            {
                if (succ.Key.Equals(pUserIdField.Key))
                {
                    cbxSyncUserId.SelectedItem = succ;
                    SyncUserIdField = succ.Key;
                }
            }
        }

        public FieldOption SelectedSyncMarkerField()
        {
            return (FieldOption)cbxSyncMarker.SelectedItem;
        }

        public void SelectSyncMarkerField(FieldOption pSyncMarkerField)
        {
            foreach (FieldOption succ in cbxSyncMarker.Items)
            {
                if (succ.Key.Equals(pSyncMarkerField.Key))
                {
                    cbxSyncMarker.SelectedItem = succ;
                    SyncMarkerField = succ.Key;
                }
            }
        }

        public bool GetSyncEnabled()
        {
            return cbxSyncAccessLevels.Checked;
        }

        /// <summary>
        /// The explicit refresh updates the dependent controls even when the value is unchanged, in
        /// which case no CheckedChanged event is raised.
        /// </summary>
        public void SetSyncEnabled(bool pSyncAccessLevels)
        {
            cbxSyncAccessLevels.Checked = pSyncAccessLevels;
            SetControlStatesBasedOnSyncAccessLevelsCheck();
        }

        public bool GetCreateMissingAccessLevels()
        {
            return cbxCreateMissingAccessLevels.Checked;
        }

        public void SetCreateMissingAccessLevels(bool pCreateMissingAccessLevels)
        {
            cbxCreateMissingAccessLevels.Checked = pCreateMissingAccessLevels;
        }

        /// <summary>
        /// The cast truncates the decimal value of the NumericUpDown.
        /// </summary>
        public int GetConcurrentTaskCount()
        {
            return (int)nudConcurrentTaskCount.Value;
        }

        /// <summary>
        /// NumericUpDown throws ArgumentOutOfRangeException for values outside its Minimum and
        /// Maximum; the same holds for the other numeric setters.
        /// </summary>
        public void SetConcurrentTaskCount(int pConcurrentTaskCount)
        {
            nudConcurrentTaskCount.Value = pConcurrentTaskCount;
        }

        /// <summary>
        /// Hours and minutes are kept in two controls; only when both are 0 is the reset shown as
        /// disabled.
        /// </summary>
        public int GetBlacklistResetHours()
        {
            return (int)nudBlacklistReset.Value;
        }

        public void SetBlacklistResetHours(int pSet)
        {
            nudBlacklistReset.Value = pSet;
        }

        public int GetBlacklistResetMinutes()
        {
            return (int)numBlacklistResetMin.Value;
        }

        public void SetBlacklistResetMinutes(int pSet)
        {
            numBlacklistResetMin.Value = pSet;
        }

        public bool GetLockDownCheck()
        {
            return cbxLockDownSettingsCheck.Checked;
        }

        public void SetLockDownCheck(bool pSet)
        {
            cbxLockDownSettingsCheck.Checked = pSet;
        }

        private void SetTexts(ToolTip pToolTip)
        {
            lblSyncSettings.Text = Lang.lblSyncSettings;
            gbxSyncSettings.Text = Lang.gbxSyncSettings;
            lblSyncUserId.Text = Lang.lblUserId;
            lblSyncMarker.Text = Lang.lblSyncMarker;
            lblSyncAccessLevels.Text = Lang.lblSyncAccessLevels;
            lblCreateMissingAccessLevels.Text = Lang.lblCreateMissingAccessLevels;
            lblConcurrentTaskCount.Text = Lang.lblConcurrentTaskCount;
            lblBlacklistReset.Text = Lang.lblBlacklistReset;
            lblHours.Text = Lang.lblHours;
            lblMinutes.Text = Lang.lblMinutes;
            lblDisabledInBrackets.Text = Lang.disabledInBrackets;
            lblLockDownSettingsCheck.Text = Lang.lblLockDownSettingsCheck;

            pToolTip.SetToolTip(lblBlacklistReset, Lang.ttBlacklistReset);
            pToolTip.SetToolTip(lblDisabledInBrackets, Lang.ttBlacklistReset);
            pToolTip.SetToolTip(lblConcurrentTaskCount, Lang.ttConcurrentTaskCount);
            pToolTip.SetToolTip(lblSyncAccessLevels, Lang.ttSyncAccessLevels);
            pToolTip.SetToolTip(lblCreateMissingAccessLevels, Lang.ttCreateMissingAccessLevels);
            pToolTip.SetToolTip(lblSyncMarker, Lang.ttSyncMarker);
            pToolTip.SetToolTip(lblSyncUserId, Lang.ttSyncUserId);
            pToolTip.SetToolTip(lblLockDownSettingsCheck, Lang.ttLockDownSettingsCheck);
        }

        /// <summary>
        /// The create-missing option can be edited only while access-level sync is checked.
        /// </summary>
        private void SetControlStatesBasedOnSyncAccessLevelsCheck()
        {
            bool syncAccessLevels = cbxSyncAccessLevels.Checked;
            lblCreateMissingAccessLevels.Enabled = syncAccessLevels;
            cbxCreateMissingAccessLevels.Enabled = syncAccessLevels;
        }

        /// <summary>
        /// Raises the event only on a real change, so opening and closing the list without picking
        /// a new field raises nothing.
        /// </summary>
        private void cbxSyncUserId_DropDownClosed(object sender, EventArgs e)
        {
            if(SyncUserIdField != this.SelectedUserIdField().Key)
            {
                SyncUserIdField = this.SelectedUserIdField().Key;
                MarkerFieldChanged?.Invoke(SyncUserIdField, SyncMarkerField);
            }
        }

        private void cbxSyncMarker_DropDownClosed(object sender, EventArgs e)
        {
            if (SyncMarkerField != SelectedSyncMarkerField().Key)
            {
                SyncMarkerField = SelectedSyncMarkerField().Key;
                MarkerFieldChanged?.Invoke(SyncUserIdField, SyncMarkerField);
            }
        }

        /// <summary>
        /// Addition binds tighter than ==, which binds tighter than ?:. For example, 0 h 0 min
        /// gives disabled and 0 h 15 min gives enabled. This is evaluated when the minutes value
        /// changes.
        /// </summary>
        private void numBlacklistResetMin_ValueChanged(object sender, EventArgs e)
        {
            lblDisabledInBrackets.Text = nudBlacklistReset.Value + numBlacklistResetMin.Value == 0 ? Lang.disabledInBrackets : Lang.enabledInBrackets;
        }

        private void cbxSyncAccessLevels_CheckedChanged(object sender, EventArgs e)
        {
            SetControlStatesBasedOnSyncAccessLevelsCheck();
        }

    }
}
