namespace Net2MgrBase.Controller {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using AcuClient;
    using CertificateTools;
    using Net2MgrBase.Resources;

    // Page of the Net2 server connection: host, port, operator and password; valid once signed in with an allowed operator.
    public class Net2ConnectionCtrl<T> : PageCtrl<T> where T : ConfigSourceBase {
        public event BoolValueChangeHandler OnValidityChanged;
        public event BoolValueChangeHandler OnActivityStartStop;

        private readonly AcuManager m_net2;
        private readonly Func<object, object, bool> m_checkOperator;
        private readonly TextBox m_host, m_port, m_operator, m_password;
        private readonly CheckBox m_selfSigned;
        private readonly Label m_status;
        private bool m_valid;

        public Net2ConnectionCtrl(Form baseForm, T settings, AcuManager net2, ToolTip tooltip, Func<object, object, bool> checkOperator) : base(baseForm, settings, Generic_lang.net2Title) {
            m_net2 = net2;
            m_checkOperator = checkOperator;
            m_host = m_panel.AddRow(Generic_lang.net2Host, new TextBox { Name = "txtHost" });
            m_port = m_panel.AddRow(Generic_lang.net2Port, new TextBox { Name = "txtPort" });
            m_selfSigned = m_panel.AddRow(Generic_lang.allowSelfSigned, new CheckBox { Name = "chkSelfSigned" });
            m_operator = m_panel.AddRow(Generic_lang.net2Operator, new TextBox { Name = "txtOperator" });
            m_password = m_panel.AddRow(Generic_lang.net2Password, new TextBox { Name = "txtPassword", UseSystemPasswordChar = true });
            Button connect = m_panel.AddRow(null, new Button { Name = "btnConnect", Text = Generic_lang.connect, Width = 120 });
            m_status = m_panel.AddRow(null, new Label { Name = "lblStatus", Size = new Size(540, 60) }, 60);
            connect.Click += (s, e) => Connect();
            foreach (Control c in new Control[] { m_host, m_port, m_selfSigned, m_operator, m_password })
                c.TextChanged += (s, e) => SetValid(false);
            m_selfSigned.CheckedChanged += (s, e) => SetValid(false);
        }

        public string Net2Host {
            get { return m_host.Text.Trim(); }
        }

        public override void Init() {
            m_host.Text = m_settings.M();
            m_port.Text = m_settings.N().ToString();
            m_selfSigned.Checked = m_settings.m();
            m_operator.Text = m_settings.O();
            m_password.Text = m_settings.o();
        }

        public override bool IsValid() {
            return m_valid;
        }

        public override bool IsChanged() {
            return Net2Host != m_settings.M() || m_port.Text != m_settings.N().ToString() || m_selfSigned.Checked != m_settings.m()
                || m_operator.Text != m_settings.O() || m_password.Text != m_settings.o();
        }

        public override void WriteSettings() {
            int port;
            m_settings.A(ConfigSourceBase.Net2Host, Net2Host);
            m_settings.A(ConfigSourceBase.Net2Port, int.TryParse(m_port.Text, out port) ? port : m_settings.N());
            m_settings.A(ConfigSourceBase.Net2AllowSelfSigned, m_selfSigned.Checked);
            m_settings.A(ConfigSourceBase.Net2Operator, m_operator.Text);
            m_settings.A(ConfigSourceBase.Net2Password, m_password.Text);
        }

        // Signs in to the Net2 server with the entered values; the operator's level must be allowed by the manager
        public void Connect() {
            if (Net2Host.Length == 0) {
                m_status.Text = Generic_lang.net2HostNotEmpty;
                return;
            }
            int port;
            int.TryParse(m_port.Text, out port);
            OnActivityStartStop?.Invoke(this, true);
            try {
                m_net2.Configure(m_operator.Text, m_password.Text, Net2Host, port, m_selfSigned.Checked);
                bool allowed = m_checkOperator(this, m_net2.GetCount());
                m_status.Text = allowed ? Generic_lang.net2SignupSuccessful : Generic_lang.insufficientOperatorRights;
                SetValid(allowed);
            } catch (Exception ex) {
                m_status.Text = string.Format(Generic_lang.netConnectionFailedWithMess, ex.Message);
                SetValid(false);
            } finally {
                OnActivityStartStop?.Invoke(this, false);
            }
        }

        private void SetValid(bool valid) {
            if (valid == m_valid)
                return;
            m_valid = valid;
            OnValidityChanged?.Invoke(this, valid);
        }
    }
}
