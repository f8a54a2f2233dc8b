using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Net2ADSyncServerMgr.Resources;
using Net2Base.DAO;
using a;

namespace ADSync.Config
{
    // Page of the sync timing: every n minutes or at fixed times of day, within a Net2 timezone
    public class SyncTimingPanel : PanelBase
    {
        public event EventHandler OnHMChanged;

        private readonly RadioButton m_rbInterval, m_rbFixed;
        private readonly NumericUpDown m_nudInterval;
        private readonly TextBox m_txtTime;
        private readonly ListBox m_lstTimes;
        private readonly ComboBox m_cmbTimezone;
        private readonly List<Time> m_times = new List<Time>();
        private int m_timeZoneId;

        public SyncTimingPanel(ToolTip toolTip) : base(toolTip, ADGeneric_lang.hdrSyncTiming)
        {
            m_rbInterval = Add(new RadioButton { Checked = true }, "rbInterval", 20, 60, 300, ADGeneric_lang.syncEveryMinutes);
            m_nudInterval = Add(new NumericUpDown { Minimum = 1, Maximum = 1440 }, "nudInterval", 330, 60, 80);
            m_rbFixed = Add(new RadioButton(), "rbFixedTimes", 20, 95, 300, ADGeneric_lang.syncAtFixedTimes);
            m_txtTime = Add(new TextBox(), "txtTime", 40, 125, 80, null, ADGeneric_lang.ttFixedTime);
            Button add = Add(new Button(), "btnAddTime", 130, 124, 90, ADGeneric_lang.add);
            Button remove = Add(new Button(), "btnRemoveTime", 230, 124, 90, ADGeneric_lang.remove);
            m_lstTimes = Add(new ListBox { Height = 120 }, "lstTimes", 40, 155, 280);
            Add(new Label(), "lblTimezone", 20, 295, 150, ADGeneric_lang.syncTimezone);
            m_cmbTimezone = Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, "cmbTimezone", 180, 292, 250);
            add.Click += (s, e) => AddTime();
            remove.Click += (s, e) => { if (m_lstTimes.SelectedIndex >= 0) { m_times.RemoveAt(m_lstTimes.SelectedIndex); ShowTimes(); } };
            m_rbInterval.CheckedChanged += (s, e) => ShowMode();
            m_nudInterval.ValueChanged += (s, e) => Changed();
            ShowMode();
        }

        public int SyncInterval { get { return (int)m_nudInterval.Value; } }

        public List<Time> GetFixedDTs { get { return new List<Time>(m_times); } }

        public List<Time> SetFixedDTs { set { m_times.Clear(); m_times.AddRange(value); ShowTimes(); } }

        public bool UseFixedInterval
        {
            get { return m_rbInterval.Checked; }
            set { m_rbInterval.Checked = value; m_rbFixed.Checked = !value; }
        }

        public int TimeZoneId { set { m_timeZoneId = value; SelectTimezone(); } }

        public int GetTimeZoneId
        {
            get { ComboItem tz = m_cmbTimezone.SelectedItem as ComboItem; return tz == null ? m_timeZoneId : int.Parse(tz.B()); }
        }

        public void SetInterval(int minutes)
        {
            m_nudInterval.Value = Math.Max(m_nudInterval.Minimum, Math.Min(m_nudInterval.Maximum, minutes));
        }

        public void SetTimeZones(List<ComboItem> timezones)
        {
            m_cmbTimezone.Items.Clear();
            m_cmbTimezone.Items.AddRange(timezones.ToArray());
            SelectTimezone();
        }

        private void SelectTimezone()
        {
            foreach (ComboItem tz in m_cmbTimezone.Items)
            {
                if (tz.B() == m_timeZoneId.ToString())
                    m_cmbTimezone.SelectedItem = tz;
            }
        }

        private void AddTime()
        {
            Time time;
            try
            {
                time = Time.StrToTime(m_txtTime.Text.Trim());
            }
            catch (FormatException)
            {
                return;
            }
            if (!m_times.Exists(t => t.CompareTo(time) == 0))
                m_times.Add(time);
            m_txtTime.Text = "";
            ShowTimes();
        }

        private void ShowTimes()
        {
            m_times.Sort((x, y) => x.CompareTo(y));
            m_lstTimes.Items.Clear();
            m_times.ForEach(t => m_lstTimes.Items.Add(t.ToHourMinStr()));
            Changed();
        }

        private void ShowMode()
        {
            m_nudInterval.Enabled = m_rbInterval.Checked;
            m_txtTime.Enabled = m_lstTimes.Enabled = !m_rbInterval.Checked;
            Changed();
        }

        private void Changed()
        {
            OnHMChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
