/*
 * Shows a read-only overview of the base access levels that make up each derived access level; the
 * host supplies this mapping through BaseAccessLevelsByDerivedAccessLevel. The page keeps no
 * settings: IsChanged always returns false, IsValid always returns true and WriteSettings does
 * nothing, so it never blocks or changes saving. A refresh request from the panel is raised again
 * as OnRefreshALs, with this controller as sender, and the host does the reload.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Net2MgrBase.Controller;
using ADSync.Config;

namespace Net2ADSyncServerMgr.Controller
{
    public class DerivedAccessLevelOverviewCtrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("DerivedAccessLevelOverviewCtrl");

        public event EventHandler OnRefreshALs;

        public Dictionary<string, List<string>> BaseAccessLevelsByDerivedAccessLevel
        {
            set { m_panel.SetBaseAccessLevelsPerDerivedAccessLevel(value); }
        }

        DerivedAccessLevelOverviewPanel m_panel;

        public DerivedAccessLevelOverviewCtrl(Form baseForm, ToolTip tooltip)
        {
            m_panel = new DerivedAccessLevelOverviewPanel(tooltip);
            baseForm.Controls.Add(m_panel);
            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            m_panel.Visible = false;
            m_panel.OnRefreshALs += HandleRefresh;
        }

        public bool MustBeConcealed { get; set; }

        public void Activate()
        {
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public void Init()
        {

        }

        public bool IsChanged()
        {
            return false;
        }

        public bool IsValid()
        {
            return true;
        }

        public void WriteSettings()
        {
        }

        /// <summary>
        /// Only relays the request; the data reaches the panel again only when the host sets
        /// BaseAccessLevelsByDerivedAccessLevel.
        /// </summary>
        private void HandleRefresh(object sender, EventArgs e)
        {
            this.OnRefreshALs?.Invoke(this, EventArgs.Empty);
        }
    }
}
