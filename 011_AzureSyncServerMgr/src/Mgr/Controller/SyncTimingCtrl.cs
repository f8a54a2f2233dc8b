using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using A;
using AccessOptions;
using a;
using log4net;
using Net2MgrBase.Controller;

namespace Net2AzureSyncServerMgr.Controller
{
    // Page of the sync timing: a fixed interval or fixed times of the day (at least one)
    public class SyncTimingCtrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("SyncTimingCtrl");

        public event BoolValueChangeHandler OnValidityChanged;

        private readonly AppSettings2 m_settings;
        private readonly SchedulePanel m_panel;
        private bool m_valid;
        private bool m_timezonesLoaded;

        public SyncTimingCtrl(Form baseForm, AppSettings2 settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new SchedulePanel(tooltip);
            m_panel.SettingsChanged += (s, e) => HandleSomeChanged();

            baseForm.Controls.Add(m_panel);
            m_panel.Location = new Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_panel.Visible = false;
        }

        public bool MustBeConcealed { get; set; }

        // The Net2 timezones, once the Net2 server is connected
        public List<SyncTimezone> Timezones
        {
            set
            {
                m_panel.Timezones = value;
                m_panel.TimezoneId = m_settings.GetSyncTimezone();
                m_timezonesLoaded = true;
            }
        }

        public void Init()
        {
            m_panel.UseFixedInterval = !m_settings.SyncUseTimes();
            m_panel.Interval = m_settings.SyncIntervalSeconds();
            m_panel.FixedTimes = m_settings.SyncTimes();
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
            return m_panel.UseFixedInterval || m_panel.FixedTimes.Count > 0;
        }

        public bool IsChanged()
        {
            return m_panel.UseFixedInterval == m_settings.SyncUseTimes() || m_panel.Interval != m_settings.SyncIntervalSeconds()
                || Times(m_panel.FixedTimes) != Times(m_settings.SyncTimes()) || (m_timezonesLoaded && m_panel.TimezoneId != m_settings.GetSyncTimezone());
        }

        public void WriteSettings()
        {
            m_settings.SetSyncUseTimes(!m_panel.UseFixedInterval);
            m_settings.SetSyncInterval(m_panel.Interval);
            m_settings.SetSyncTimes(m_panel.FixedTimes);
            if (m_timezonesLoaded)
            {
                m_settings.SetSyncTimezone(m_panel.TimezoneId);
            }
            m_logger.DebugFormat("WriteSettings(): fixed times: {0}, times: {1}, interval: {2}", !m_panel.UseFixedInterval, Times(m_panel.FixedTimes), m_panel.Interval);
        }

        private static string Times(List<Net2Base.DAO.Time> times)
        {
            return string.Join(",", times.Select(t => t.ToHourMinStr()).OrderBy(t => t));
        }

        private void HandleSomeChanged()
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
