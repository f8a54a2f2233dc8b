/*
 * Shows a settings panel on the given form, hidden until Activate, and passes one value between
 * that panel and the ConfigSettings object. Init loads the value into the panel, WriteSettings
 * copies the panel's value back, and IsChanged compares the two sides. IsValid always returns
 * true, so this page never blocks saving.
 */
using Net2MgrBase.Controller;
using Net2JsonRestServerMgr.Resources;
using ConfigForms;
using b;
using B;
using System;
using log4net;
using System.Windows.Forms;

namespace Net2JsonRestServerMgr.Controller
{
    public class BlockedCallsCtrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("BlockedCallsCtrl");

        private BlockedCallsPanel m_panel = null;
        private ConfigSettings m_settings = null;
        
        public bool MustBeConcealed
        {
            get;
            set;
        }

        public BlockedCallsCtrl(Form baseForm, ConfigSettings settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new BlockedCallsPanel(tooltip);
            m_panel.A(ConfigSettings.jp);

            baseForm.Controls.Add(m_panel);
            // This uses the same location and four-sided anchor as the other controllers' panels,
            // so the panels overlap and each one stretches with the form when it is resized.
            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;
            m_panel.Visible = false;
        }

        public void WriteSettings()
        {
            m_settings.A(m_panel.A());
        }

        public void Init()
        {
            m_panel.A(m_settings.ah());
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

        public bool IsChanged()
        {
            // Both sides are joined with commas and compared as strings, so the check depends on
            // order: a panel list {x, y} against settings {y, x} counts as changed.
            string left = string.Join(",", m_settings.ah());
            string right = string.Join(",", m_panel.A());
            return !left.Equals(right);
        }

        protected void HandleValidation(object sender, EventArgs e)
        {
            m_settings.Save();
        }
    }
}
