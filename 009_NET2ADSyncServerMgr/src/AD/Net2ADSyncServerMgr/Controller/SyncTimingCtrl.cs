/*
 * Controls the sync schedule page: either a repeating interval or a list of fixed times, plus a
 * time zone. Init loads the interval, the fixed times and the mode from SyncSettings. Activate
 * loads the time zone again each time the page is shown. Panel edits, raised through OnHMChanged,
 * run IsValid again and notify OnValidityChanged only when validity flips. The panel's
 * UseFixedInterval flag is the inverse of the stored UseFixedTimes flag, and Init, WriteSettings
 * and IsChanged all convert between the two.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ADSync.Config;
using log4net;
using Net2Base.DAO;
using A;
using Net2MgrBase.Controller;
using a;

namespace Net2ADSyncServerMgr.Controller
{
    public class SyncTimingCtrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("ADSyncTimingCtrl");

        public event BoolValueChangeHandler OnValidityChanged;

        public List<ComboItem> Timezones
        {
            set { m_panel.SetTimeZones(value); }
        }

        public bool MustBeConcealed { get; set; }

        private SyncSettings m_settings;

        private SyncTimingPanel m_panel;

        /// <summary>
        /// Validity from the previous check; Init sets its starting value.
        /// </summary>
        private bool m_valid;

        public SyncTimingCtrl(Form baseForm, SyncSettings settings, ToolTip tooltip)
        {
            m_settings = settings;

            m_panel = new SyncTimingPanel(tooltip);
            m_panel.OnHMChanged += HandleSomeChanged;

            baseForm.Controls.Add(m_panel);

            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            m_panel.Visible = false;
        }

        public void WriteSettings()
        {
            m_settings.SetSyncInterval(m_panel.SyncInterval);
            m_settings.SetFixedDTs(m_panel.GetFixedDTs);
            bool useFixedInterval = m_panel.UseFixedInterval;
            // Inverted on the way out: interval mode stores UseFixedTimes as false.
            m_settings.SetUseFixedTimes(!useFixedInterval);
            m_settings.SetTimeZoneId(m_panel.GetTimeZoneId);
            m_logger.DebugFormat("WriteSettings(): useFixedInterval: {0}, Sync interval: {1}, sync timezone: {2}.",
                useFixedInterval, m_settings.GetSyncInterval(), m_settings.GetTimeZoneId());
        }

        public void Init()
        {
            m_panel.SetInterval(m_settings.GetSyncInterval());
            m_panel.SetFixedDTs = m_settings.GetFixedDTs();
            m_panel.UseFixedInterval = !m_settings.GetUseFixedTimes();

            m_valid = IsValid();
        }

        public void Activate()
        {
            // Read from the settings on every activation, so a time zone picked but not saved is
            // reset when the page is shown again.
            m_panel.TimeZoneId = m_settings.GetTimeZoneId();
            m_panel.Visible = true;
            m_logger.Debug("Activated.");
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public bool IsValid()
        {
            bool valid;
            // Interval mode is always valid; fixed-time mode needs at least one time, so an empty
            // list gives false.
            if (m_panel.UseFixedInterval)
                valid = true;
            else
                valid = (m_panel.GetFixedDTs.Count > 0);

            m_logger.DebugFormat("Valid: {0}.", valid);

            return valid;
        }

        public void HandleSomeChanged(object sender, EventArgs e)
        {
            bool oldValue = m_valid;
            // Validate
            m_valid = IsValid();

            if (oldValue != m_valid)
                OnValidityChanged?.Invoke(this, m_valid);
        }

        public bool IsChanged()
        {
            // The two flags are inverses, so equal values mean the mode changed. Example: stored
            // UseFixedTimes true with panel UseFixedInterval true is a change.
            bool changed = (m_settings.GetSyncInterval() != m_panel.SyncInterval) ||
            (m_settings.GetUseFixedTimes() == m_panel.UseFixedInterval) || FixedTimesChanged(m_settings.GetFixedDTs(), m_panel.GetFixedDTs) ||
                 TimeZoneChanged(m_settings.GetTimeZoneId(), m_panel.GetTimeZoneId);
            m_logger.DebugFormat("IsChanged(): {0}.", changed);
            return changed;
        }

        private bool FixedTimesChanged(List<Time> lstOrgHM, List<Time> lstNewHM)
        {
            if (lstNewHM.Count != lstOrgHM.Count)
                return true;

            // Both lists are sorted in place so that entry order does not matter: a list of 08:00
            // and 12:00 equals a list of 12:00 and 08:00.
            lstOrgHM.Sort((x, y) => x.CompareTo(y));
            lstNewHM.Sort((x, y) => x.CompareTo(y));
            for (int i = 0; i < lstOrgHM.Count; i++)
            {
                if (lstNewHM[i].CompareTo(lstOrgHM[i]) != 0)
                    return true;
            }

            return false;
        }

        private bool TimeZoneChanged(int settingsTimezoneId, int selectedTimezoneId)
        {
            return !(settingsTimezoneId == selectedTimezoneId);

        }
    }
}
