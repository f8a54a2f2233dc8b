/*
 * Keeps an options panel on the host form in step with ParkingConfigSettings. Init copies stored
 * values into the panel, IsChanged compares each one back, and WriteSettings stores the panel's
 * values. Activate and DeActivate only toggle visibility. The presence check time is stored as a
 * DateTime but edited as separate hour and minute fields.
 */
using Net2MgrBase.Controller;
using Net2Com.Net2Protocol;
using ParkingControls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Net2ParkingMgr.Controller
{
    class ParkingSettingsCtrl : I_Controller
    {
        private ParkingConfigSettings m_settings;
        private ParkingOptionsPanel m_panel;
        
        public bool MustBeConcealed { get; set; }

        /// <summary>
        /// Reads the live checkbox rather than the stored setting, so it reflects edits that are
        /// not yet saved.
        /// </summary>
        public bool HideCounterUsers
        {
            get { return m_panel.HideCounterUsersChecked; }
        }

        /// <summary>
        /// The panel is added to the form at a fixed position and anchored to all four edges, so it
        /// stretches with the form. It stays hidden until Activate.
        /// </summary>
        public ParkingSettingsCtrl(Form baseForm, ParkingConfigSettings settings, ToolTip tooltip)
        {     
            m_settings = settings;
            m_panel = new ParkingOptionsPanel(tooltip);
            baseForm.Controls.Add(m_panel);
            m_panel.Location = new Point(38, 68);
            m_panel.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right);
            m_panel.Visible = false;
        }

        /// <summary>
        /// Only the hour and minute of the presence check time reach the panel; its date and
        /// seconds are not shown.
        /// </summary>
        public void Init()
        {
            m_panel.HoldoffTime = m_settings.GetHoldoffTime();
            m_panel.ReportAbuseChecked = m_settings.GetReportAbuse();
            m_panel.BlockTimeInMin = m_settings.GetBlockTimeInMin();
            m_panel.Relay2Checked = m_settings.GetRelay2();
            m_panel.DailyClearChecked = m_settings.GetDailyClear();
            m_panel.UnRegUsersWarnChecked = m_settings.GetUnRegUsersWarn();
            m_panel.CheckInterval = m_settings.GetCheckInterval();
            m_panel.AntipassbackChecked = m_settings.GetAntipassback();
            m_panel.HideCounterUsersChecked = m_settings.GetHideCounterUsers();

            DateTime presenceCheckTime = m_settings.GetPresenceCheckTime();
            m_panel.HoursValue = presenceCheckTime.Hour;
            m_panel.MinutesValue = presenceCheckTime.Minute;
        }

        public void Activate()
        {
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        /// <summary>
        /// No field is validated, so this panel never blocks moving on or saving.
        /// </summary>
        public bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// The presence time is compared by hour and minute only, so a stored value that differs
        /// only in seconds does not count as a change.
        /// </summary>
        public bool IsChanged()
        {
            DateTime presenceCheckTime = m_settings.GetPresenceCheckTime();
            return (m_panel.HoldoffTime != m_settings.GetHoldoffTime()
                || m_panel.ReportAbuseChecked != m_settings.GetReportAbuse()
                || m_panel.BlockTimeInMin != m_settings.GetBlockTimeInMin()
                || m_panel.Relay2Checked != m_settings.GetRelay2()
                || m_panel.AntipassbackChecked != m_settings.GetAntipassback()
                || m_panel.DailyClearChecked != m_settings.GetDailyClear()
                || m_panel.UnRegUsersWarnChecked != m_settings.GetUnRegUsersWarn()
                || m_panel.CheckInterval != m_settings.GetCheckInterval()
                || m_panel.HoursValue != presenceCheckTime.Hour
                || m_panel.MinutesValue != presenceCheckTime.Minute
                || m_panel.HideCounterUsersChecked != m_settings.GetHideCounterUsers());
        }

        public void WriteSettings()
        {
            int hour = m_panel.HoursValue;
            int minute = m_panel.MinutesValue;
            // Rebuilds the time from an "HH:mm:00" string; for example, hour 7 and minute 5 give
            // "07:05:00", and the seconds are always zero. The parse runs before any setter, so if
            // it throws, no setting is changed.
            DateTime presenceCheckTime = TimeFormatter.GetTimeFromString(String.Format("{0:00}:{1:00}:00", hour, minute));

            m_settings.SetHoldoffTime(m_panel.HoldoffTime);
            m_settings.SetReportAbuse(m_panel.ReportAbuseChecked);
            m_settings.SetBlockTimeInMin(m_panel.BlockTimeInMin);
            m_settings.SetRelay2(m_panel.Relay2Checked);
            m_settings.SetDailyClear(m_panel.DailyClearChecked);
            m_settings.SetUnRegUsersWarn(m_panel.UnRegUsersWarnChecked);
            m_settings.SetCheckInterval(m_panel.CheckInterval);
            m_settings.SetAntipassback(m_panel.AntipassbackChecked);
            m_settings.SetHideCounterUsers(m_panel.HideCounterUsersChecked);
            m_settings.SetPresenceCheckTime(presenceCheckTime);
        }
    }
}
