using System.Windows.Forms;
using a;
using log4net;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;

namespace Net2AzureSyncServerMgr.Controller
{
    // Page of the access level type (Ultimate licence only): individual access levels for the users instead of merged ones
    public class AccessLevelTypeSelectionCtrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("ALTypeSelCtrl");

        private readonly AppSettings2 m_settings;
        private readonly PagePanel m_panel;
        private readonly CheckBox m_individual, m_always;

        public AccessLevelTypeSelectionCtrl(Form baseForm, AppSettings2 settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new PagePanel(baseForm, "Access level type");
            m_individual = m_panel.AddRow("Individual access levels", new CheckBox { Name = "chkIndividual" });
            m_always = m_panel.AddRow("also for members of one group", new CheckBox { Name = "chkAlways" });
            tooltip.SetToolTip(m_individual, "Each user gets the reader areas of the user's groups instead of a merged access level");
        }

        public bool MustBeConcealed { get; set; }

        public bool IsUltimate
        {
            set
            {
                m_individual.Enabled = m_always.Enabled = value;
            }
        }

        public void Init()
        {
            m_individual.Checked = m_settings.ShowAllAccessLevels();
            m_always.Checked = m_settings.IncludeInactiveUsers();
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
            return m_individual.Checked != m_settings.ShowAllAccessLevels() || m_always.Checked != m_settings.IncludeInactiveUsers();
        }

        public void WriteSettings()
        {
            m_settings.SetPersonalAccessLevels(!MustBeConcealed && m_individual.Checked);
            m_settings.SetPersonalAccessLevelsAlways(m_always.Checked);
            m_logger.InfoFormat("Writing use individual access levels: {0}", m_settings.ShowAllAccessLevels() ? "YES" : "NO");
        }
    }
}
