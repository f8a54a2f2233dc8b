using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using a;
using Net2Base.DAO;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;
using Net2MultiSyncServerMgr.Resources;
using SyncSettings;

namespace Net2MultiSyncServerMgr.Controller
{
    // Page of the sync timing: an interval in seconds, or fixed times of the day
    public class SyncTimingCtrl : I_Controller
    {
        public event BoolValueChangeHandler OnValidityChanged;

        private SyncSettings2 m_settings;
        private PagePanel m_panel;
        private NumericUpDown m_interval;
        private CheckBox m_useFixedTimes;
        private TextBox m_fixedTimes;
        private List<ComboItem> m_timezones;
        private bool m_valid;

        public SyncTimingCtrl(Form baseForm, SyncSettings2 settings, ToolTip toolTip)
        {
            m_settings = settings;
            m_panel = new PagePanel(baseForm, "Sync timing");
            m_interval = m_panel.AddRow(Lang.lblSyncInterval.TrimEnd(':') + " (" + Lang.lblSeconds + "):", new NumericUpDown { Name = "nudSyncInterval", Maximum = 86400 });
            m_useFixedTimes = m_panel.AddRow("Synchronise at fixed times:", new CheckBox { Name = "cbxUseFixedTimes" });
            m_fixedTimes = m_panel.AddRow("Fixed times (hh:mm, ...):", new TextBox { Name = "tbxFixedTimes" });
            toolTip.SetToolTip(m_interval, Lang.ttSyncInterval);
            m_interval.ValueChanged += (s, e) => CheckValidity();
            m_useFixedTimes.CheckedChanged += (s, e) => CheckValidity();
            m_fixedTimes.TextChanged += (s, e) => CheckValidity();
        }

        public bool MustBeConcealed { get; set; }

        public List<ComboItem> Timezones
        {
            set { m_timezones = value; }
        }

        public void Init()
        {
            m_interval.Value = Math.Min(m_settings.GetSyncIntervalSeconds(), (int)m_interval.Maximum);
            m_useFixedTimes.Checked = m_settings.GetUseFixedSyncTimes();
            m_fixedTimes.Text = string.Join(", ", m_settings.GetFixedSyncTimes().Select(t => t.ToHourMinStr()));
            m_valid = IsValid();
        }

        public void Activate()
        {
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public bool IsValid()
        {
            List<Time> times = FixedTimes();
            return m_useFixedTimes.Checked ? times != null && times.Any() : m_interval.Value > 0;
        }

        public bool IsChanged()
        {
            return (int)m_interval.Value != m_settings.GetSyncIntervalSeconds() || m_useFixedTimes.Checked != m_settings.GetUseFixedSyncTimes()
                || !string.Join(",", (FixedTimes() ?? new List<Time>()).Select(t => t.ToHourMinStr())).Equals(string.Join(",", m_settings.GetFixedSyncTimes().Select(t => t.ToHourMinStr())));
        }

        public void WriteSettings()
        {
            m_settings.SetSyncInterval((int)m_interval.Value);
            m_settings.SetUseFixedSyncTimes(m_useFixedTimes.Checked);
            m_settings.SetFixedSyncTimes(FixedTimes() ?? new List<Time>());
        }

        // The entered times, null when one of them is not a time
        private List<Time> FixedTimes()
        {
            List<Time> times = new List<Time>();
            foreach (string text in m_fixedTimes.Text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                DateTime time;
                if (!DateTime.TryParseExact(text.Trim(), "H:mm", null, System.Globalization.DateTimeStyles.None, out time))
                {
                    return null;
                }
                times.Add(new Time(time.Hour, time.Minute));
            }
            return times;
        }

        private void CheckValidity()
        {
            bool valid = IsValid();
            if (valid != m_valid)
            {
                m_valid = valid;
                OnValidityChanged?.Invoke(this, valid);
            }
        }
    }
}
