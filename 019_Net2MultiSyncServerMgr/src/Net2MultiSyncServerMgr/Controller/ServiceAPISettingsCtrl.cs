using System;
using System.Windows.Forms;
using Net2Base.DAO;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;
using Net2MultiSyncServerMgr.Resources;
using SyncSettings;

namespace Net2MultiSyncServerMgr.Controller
{
    // Page of the service's HTTPS API (event synchronisation runs while it is enabled): interface, port, certificate and
    // API user; the trigger button asks the running service to synchronise now
    public class ServiceAPISettingsCtrl : I_Controller
    {
        private SyncSettings2 m_settings;
        private PagePanel m_panel;
        private ComboBox m_interface;
        private NumericUpDown m_port;
        private TextBox m_certFile, m_user, m_password;
        private Label m_result;

        public ServiceAPISettingsCtrl(Form baseForm, SyncSettings2 settings, ToolTip toolTip)
        {
            m_settings = settings;
            m_panel = new PagePanel(baseForm, "Service API");
            m_interface = m_panel.AddRow("Interface:", new ComboBox { Name = "cbxInterface", DropDownStyle = ComboBoxStyle.DropDownList });
            m_interface.Items.AddRange(new object[] { ServiceAPIInterfaceType.Disabled, ServiceAPIInterfaceType.Local, ServiceAPIInterfaceType.All });
            m_port = m_panel.AddRow("Port:", new NumericUpDown { Name = "nudPort", Minimum = 1, Maximum = 65535 });
            m_certFile = m_panel.AddRow("Certificate file (.pfx):", new TextBox { Name = "tbxCertFile" });
            m_user = m_panel.AddRow("API user:", new TextBox { Name = "tbxUser" });
            m_password = m_panel.AddRow("API password:", new TextBox { Name = "tbxPassword", UseSystemPasswordChar = true });
            Button trigger = m_panel.AddRow(null, new Button { Name = "btnTriggerSync", Text = Lang.triggerSync, Width = 160 });
            m_result = m_panel.AddRow(null, new Label { Name = "lblTriggerResult", AutoSize = true });
            trigger.Click += (s, e) => TriggerSync();
        }

        public bool MustBeConcealed { get; set; }

        public void Init()
        {
            m_interface.SelectedItem = m_settings.GetServiceApiInterface();
            m_port.Value = Math.Max(1, Math.Min(65535, m_settings.GetServiceApiPort()));
            m_certFile.Text = m_settings.GetServiceApiCertFile();
            m_user.Text = m_settings.GetServiceApiUser();
            m_password.Text = m_settings.GetServiceApiPassword();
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
            return Interface() == ServiceAPIInterfaceType.Disabled || m_certFile.Text.Trim().Length > 0 && m_user.Text.Trim().Length > 0;
        }

        public bool IsChanged()
        {
            return Interface() != m_settings.GetServiceApiInterface() || (int)m_port.Value != m_settings.GetServiceApiPort() || m_certFile.Text != m_settings.GetServiceApiCertFile()
                || m_user.Text != m_settings.GetServiceApiUser() || m_password.Text != m_settings.GetServiceApiPassword();
        }

        public void WriteSettings()
        {
            m_settings.SetServiceApiInterface(Interface());
            m_settings.SetServiceApiPort((int)m_port.Value);
            m_settings.SetServiceApiCertFile(m_certFile.Text.Trim());
            m_settings.SetServiceApiUser(m_user.Text.Trim());
            m_settings.SetServiceApiPassword(m_password.Text);
        }

        public void TriggerSync()
        {
            bool triggered = new APIClient((int)m_port.Value, m_user.Text.Trim(), m_password.Text).RunNow();
            m_result.Text = triggered ? Lang.successfullyTriggered : Lang.tryAgainAfter;
        }

        private ServiceAPIInterfaceType Interface()
        {
            return m_interface.SelectedItem is ServiceAPIInterfaceType ? (ServiceAPIInterfaceType)m_interface.SelectedItem : ServiceAPIInterfaceType.Disabled;
        }
    }
}
