/*
 * Keeps the set of monitored ACUs in step between a hidden picker panel on the host form and the
 * stored configuration. The constructor places the picker on the form; the ACUs setter loads the
 * available entries, and Init then checks those whose IDs are in the settings. Activate and
 * DeActivate only toggle visibility. WriteSettings copies the checked IDs back to the settings,
 * and IsChanged compares the two lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using A;
using b;
using ConfigForms;
using Net2MgrBase.Controller;
using log4net;

namespace Net2JsonRestServerMgr.Controller
{
    public class ACUMonitorCtrl : I_Controller
    {
        public bool MustBeConcealed { get; set; }

        private static readonly ILog m_logger = LogManager.GetLogger("ACUMonitorCtrl");

        private MonitoredAcuPicker m_panel;
        private ConfigSettings m_settings;

        /// <summary>
        /// The picker is added to the form hidden at a fixed position and anchored on all four
        /// sides, so it grows and shrinks with the form until Activate shows it.
        /// </summary>
        public ACUMonitorCtrl(Form baseForm, ConfigSettings settings, ToolTip tooltip)
        {
            m_settings = settings;

            m_panel = new MonitoredAcuPicker(
                tooltip);
            baseForm.Controls.Add(m_panel);
            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor =
                 System.Windows.Forms.AnchorStyles.Top
                 | System.Windows.Forms.AnchorStyles.Bottom
                 | System.Windows.Forms.AnchorStyles.Left
                 | System.Windows.Forms.AnchorStyles.Right;
            m_panel.Visible = false;
        }

        /// <summary>
        /// This property can only be set: the entries go straight into the picker, and no copy is
        /// kept here to read back.
        /// </summary>
        public List<AcuInfo> ACUs
        {
            set
            {
                m_panel.LoadAcus(value);
            }
        }

        /// <summary>
        /// This only updates the in-memory settings object; nothing is persisted until Save is
        /// called on it.
        /// </summary>
        public void WriteSettings()
        {
            m_settings.MonitoredACUs = m_panel.GetCheckedIds();
        }

        public void Init()
        {
            m_panel.SetCheckedIds(m_settings.MonitoredACUs);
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
            return true;
        }

        /// <summary>
        /// The comparison is by position, so the same IDs in a different order count as a change.
        /// </summary>
        public bool IsChanged()
        {
            var newACUs = m_panel.GetCheckedIds();
            var oldACUs = m_settings.MonitoredACUs;
            if (newACUs.Count != oldACUs.Count) return true;
            for (int i = 0; i < newACUs.Count; i++)
            {
                if (newACUs[i] != oldACUs[i]) return true;
            }
            return false;
        }

        /// <summary>
        /// Persists the current settings.
        /// </summary>
        protected void HandleValidation(object sender, EventArgs e)
        {
            m_settings.Save();
        }
    }
}
