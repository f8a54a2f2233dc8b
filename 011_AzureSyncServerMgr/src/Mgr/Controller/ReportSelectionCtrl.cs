using System.Windows.Forms;
using a;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;

namespace Net2AzureSyncServerMgr.Controller
{
    // Page of the mail reports (shown while mail is enabled): what they report, lines per report, minutes between two reports
    public class ReportSelectionCtrl : I_Controller
    {
        private readonly AppSettings2 m_settings;
        private readonly PagePanel m_panel;
        private readonly CheckBox m_errors, m_warnings, m_changes, m_status;
        private readonly NumericUpDown m_maxLines, m_interval;

        public ReportSelectionCtrl(Form baseForm, AppSettings2 settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new PagePanel(baseForm, "Mail reports");
            m_errors = m_panel.AddRow("Errors", new CheckBox { Name = "chkErrors" });
            m_warnings = m_panel.AddRow("Warnings", new CheckBox { Name = "chkWarnings" });
            m_changes = m_panel.AddRow("Changes", new CheckBox { Name = "chkChanges" });
            m_status = m_panel.AddRow("Status", new CheckBox { Name = "chkStatus" });
            m_maxLines = m_panel.AddRow("Lines per report", new NumericUpDown { Name = "nudMaxLines", Minimum = 1, Maximum = 100000 });
            m_interval = m_panel.AddRow("Minutes between reports", new NumericUpDown { Name = "nudInterval", Minimum = 1, Maximum = 100000 });
        }

        public bool MustBeConcealed { get; set; }

        public void Init()
        {
            m_errors.Checked = m_settings.ReportErrors();
            m_warnings.Checked = m_settings.ReportWarnings();
            m_changes.Checked = m_settings.ReportChanges();
            m_status.Checked = m_settings.ReportStatus();
            m_maxLines.Value = m_settings.ReportMaxLines();
            m_interval.Value = m_settings.ReportIntervalMinutes();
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
            return m_errors.Checked != m_settings.ReportErrors() || m_warnings.Checked != m_settings.ReportWarnings() || m_changes.Checked != m_settings.ReportChanges()
                || m_status.Checked != m_settings.ReportStatus() || m_maxLines.Value != m_settings.ReportMaxLines() || m_interval.Value != m_settings.ReportIntervalMinutes();
        }

        public void WriteSettings()
        {
            m_settings.SetReports(m_errors.Checked, m_warnings.Checked, m_changes.Checked, m_status.Checked, (int)m_maxLines.Value, (int)m_interval.Value);
        }
    }
}
