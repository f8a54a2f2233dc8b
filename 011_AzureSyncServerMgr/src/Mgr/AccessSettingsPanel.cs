using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AccessOptions
{
    // Page of the special settings: what happens to disabled and to removed Azure users, and the sync options
    public class AccessSettingsPanel : UserControl
    {
        private readonly RadioButton rbnPurgeDisabled, rbnBarDisabled, rbnIgnoreDisabled, rbnRemoveNotPresent, rbnBarNotPresent;
        private readonly ComboBox cbxDisabledDepartment, cbxRemovedDepartment;
        private readonly CheckBox chkRemoveDisabledCards, chkRemoveRemovedCards, chkSyncAccessLevelsOnce, chkSyncDepsOnce, chkUseNestedGroups,
            chkAlarmUser, chkAlarmUserOverride, chkAntiPassback, chkAntiPassbackOverride, chkAllowTempAccessLevels;

        public AccessSettingsPanel(ToolTip toolTip)
        {
            Size = new Size(574, 388);
            AutoScroll = true;
            Font = new Font("Microsoft Sans Serif", 9f);
            Controls.Add(new Label { Text = "Special settings", AutoSize = true, Font = new Font("Microsoft Sans Serif", 20f), Location = new Point(10, 0) });
            GroupBox disabled = Group("Disabled Azure users", 40, 110);
            rbnPurgeDisabled = Add(disabled, new RadioButton { Text = "Delete", Checked = true }, 10, 20);
            rbnBarDisabled = Add(disabled, new RadioButton { Text = "Bar, in department" }, 10, 45);
            rbnIgnoreDisabled = Add(disabled, new RadioButton { Text = "Handle as enabled" }, 10, 70);
            cbxDisabledDepartment = Add(disabled, new ComboBox { Width = 200 }, 180, 44);
            chkRemoveDisabledCards = Add(disabled, new CheckBox { Text = "Remove their cards" }, 390, 45);
            GroupBox removed = Group("Users no longer in a synced group", 155, 80);
            rbnRemoveNotPresent = Add(removed, new RadioButton { Text = "Delete", Checked = true }, 10, 20);
            rbnBarNotPresent = Add(removed, new RadioButton { Text = "Bar, in department" }, 10, 45);
            cbxRemovedDepartment = Add(removed, new ComboBox { Width = 200 }, 180, 44);
            chkRemoveRemovedCards = Add(removed, new CheckBox { Text = "Remove their cards" }, 390, 45);
            GroupBox options = Group("Options", 240, 140);
            chkSyncAccessLevelsOnce = Add(options, new CheckBox { Text = "Set access levels only once" }, 10, 20);
            chkSyncDepsOnce = Add(options, new CheckBox { Text = "Set departments only once" }, 10, 45);
            chkUseNestedGroups = Add(options, new CheckBox { Text = "Include nested groups" }, 10, 70);
            chkAllowTempAccessLevels = Add(options, new CheckBox { Text = "Allow temporary access levels" }, 10, 95);
            chkAlarmUser = Add(options, new CheckBox { Text = "Alarm user" }, 260, 20);
            chkAlarmUserOverride = Add(options, new CheckBox { Text = "only in the first sync" }, 410, 20);
            chkAntiPassback = Add(options, new CheckBox { Text = "Anti-passback user" }, 260, 45);
            chkAntiPassbackOverride = Add(options, new CheckBox { Text = "only in the first sync" }, 410, 45);
            toolTip.SetToolTip(chkUseNestedGroups, "Members of groups inside a synced group are synced too");
            toolTip.SetToolTip(chkAllowTempAccessLevels, "Keeps a user's temporary access level when saving the user fails");
        }

        private GroupBox Group(string text, int top, int height)
        {
            GroupBox box = new GroupBox { Text = text, Location = new Point(10, top), Size = new Size(550, height) };
            Controls.Add(box);
            return box;
        }

        private static T Add<T>(Control parent, T control, int x, int y) where T : Control
        {
            control.Location = new Point(x, y);
            if (!(control is ComboBox))
                control.AutoSize = true;
            parent.Controls.Add(control);
            return control;
        }

        public void LoadDepartments(List<string> departments)
        {
            foreach (ComboBox box in new[] { cbxDisabledDepartment, cbxRemovedDepartment })
            {
                string text = box.Text;
                box.Items.Clear();
                box.Items.AddRange(departments.ToArray());
                box.Text = text;
            }
        }

        public void EnableBarOptions(bool enable)
        {
            rbnBarDisabled.Enabled = rbnBarNotPresent.Enabled = cbxDisabledDepartment.Enabled = cbxRemovedDepartment.Enabled = enable;
        }

        public bool PurgeDisabled() { return rbnPurgeDisabled.Checked; }
        public void PurgeDisabled(bool value) { rbnPurgeDisabled.Checked = value; }
        public bool BarDisabled() { return rbnBarDisabled.Checked; }
        public void BarDisabled(bool value) { rbnBarDisabled.Checked = value; }
        public bool IgnoreDisabled() { return rbnIgnoreDisabled.Checked; }
        public void IgnoreDisabled(bool value) { rbnIgnoreDisabled.Checked = value; }
        public string DisabledDepartment() { return cbxDisabledDepartment.Text; }
        public void DisabledDepartment(string value) { cbxDisabledDepartment.Text = value; }
        public bool RemoveNotPresent() { return rbnRemoveNotPresent.Checked; }
        public void RemoveNotPresent(bool value) { rbnRemoveNotPresent.Checked = value; }
        public bool BarNotPresent() { return rbnBarNotPresent.Checked; }
        public void BarNotPresent(bool value) { rbnBarNotPresent.Checked = value; }
        public string RemovedDepartment() { return cbxRemovedDepartment.Text; }
        public void RemovedDepartment(string value) { cbxRemovedDepartment.Text = value; }
        public bool RemoveRemovedCards() { return chkRemoveRemovedCards.Checked; }
        public void RemoveRemovedCards(bool value) { chkRemoveRemovedCards.Checked = value; }
        public bool RemoveDisabledCards() { return chkRemoveDisabledCards.Checked; }
        public void RemoveDisabledCards(bool value) { chkRemoveDisabledCards.Checked = value; }
        public bool SyncAccessLevelsOnce() { return chkSyncAccessLevelsOnce.Checked; }
        public void SyncAccessLevelsOnce(bool value) { chkSyncAccessLevelsOnce.Checked = value; }
        public bool SyncDepsOnce() { return chkSyncDepsOnce.Checked; }
        public void SyncDepsOnce(bool value) { chkSyncDepsOnce.Checked = value; }
        public bool UseNestedGroups() { return chkUseNestedGroups.Checked; }
        public void UseNestedGroups(bool value) { chkUseNestedGroups.Checked = value; }
        public bool AlarmUser() { return chkAlarmUser.Checked; }
        public void AlarmUser(bool value) { chkAlarmUser.Checked = value; }
        public bool AlarmUserOverride() { return chkAlarmUserOverride.Checked; }
        public void AlarmUserOverride(bool value) { chkAlarmUserOverride.Checked = value; }
        public bool AntiPassbackTrue() { return chkAntiPassback.Checked; }
        public void AntiPassbackTrue(bool value) { chkAntiPassback.Checked = value; }
        public bool AntiPassbackOverride() { return chkAntiPassbackOverride.Checked; }
        public void AntiPassbackOverride(bool value) { chkAntiPassbackOverride.Checked = value; }
        public bool AllowTempAccessLevels() { return chkAllowTempAccessLevels.Checked; }
        public void AllowTempAccessLevels(bool value) { chkAllowTempAccessLevels.Checked = value; }
    }
}
