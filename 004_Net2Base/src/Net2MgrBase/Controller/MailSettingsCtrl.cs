namespace Net2MgrBase.Controller {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CertificateTools;
    using Net2MgrBase.Resources;

    // Page of the mail settings the service sends with: SMTP server, port, account, sender, recipients; a test mail.
    public class MailSettingsCtrl<TSettings> : PageCtrl<TSettings> where TSettings : ConfigSourceBase {
        public event BoolValueChangeHandler OnMailHandlingEnabledChanged;
        public event BoolValueChangeHandler OnActivityStartStop;

        private readonly CheckBox m_enabled;
        private readonly TextBox m_server, m_port, m_user, m_password, m_sender, m_recipients;
        private readonly Label m_status;

        public MailSettingsCtrl(Form baseForm, TSettings settings, ToolTip tooltip) : base(baseForm, settings, Generic_lang.mailTitle) {
            m_enabled = m_panel.AddRow(Generic_lang.mailEnabled, new CheckBox { Name = "chkMailEnabled" });
            m_server = m_panel.AddRow(Generic_lang.smtpServer, new TextBox { Name = "txtServer" });
            m_port = m_panel.AddRow(Generic_lang.smtpPort, new TextBox { Name = "txtPort" });
            m_user = m_panel.AddRow(Generic_lang.smtpUser, new TextBox { Name = "txtUser" });
            m_password = m_panel.AddRow(Generic_lang.smtpPassword, new TextBox { Name = "txtPassword", UseSystemPasswordChar = true });
            m_sender = m_panel.AddRow(Generic_lang.mailSender, new TextBox { Name = "txtSender" });
            m_recipients = m_panel.AddRow(Generic_lang.mailRecipients, new TextBox { Name = "txtRecipients" });
            Button test = m_panel.AddRow(null, new Button { Name = "btnTestMail", Text = Generic_lang.testMail, Width = 160 });
            m_status = m_panel.AddRow(null, new Label { Name = "lblStatus", Size = new Size(540, 40) }, 40);
            test.Click += (s, e) => SendTestMail();
            m_enabled.CheckedChanged += (s, e) => OnMailHandlingEnabledChanged?.Invoke(this, m_enabled.Checked);
        }

        public bool IsMailEnabled() {
            return m_enabled.Checked;
        }

        public override void Init() {
            m_enabled.Checked = m_settings.G();
            m_server.Text = m_settings.i();
            m_port.Text = m_settings.L().ToString();
            m_user.Text = m_settings.p();
            m_password.Text = m_settings.P();
            m_sender.Text = m_settings.J();
            m_recipients.Text = m_settings.j();
        }

        public override bool IsChanged() {
            return m_enabled.Checked != m_settings.G() || m_server.Text != m_settings.i() || m_port.Text != m_settings.L().ToString()
                || m_user.Text != m_settings.p() || m_password.Text != m_settings.P() || m_sender.Text != m_settings.J() || m_recipients.Text != m_settings.j();
        }

        public override void WriteSettings() {
            m_settings.A(ConfigSourceBase.MailEnabled, m_enabled.Checked);
            m_settings.A(ConfigSourceBase.MailServer, m_server.Text.Trim());
            m_settings.A(ConfigSourceBase.MailPort, Port());
            m_settings.A(ConfigSourceBase.MailUser, m_user.Text);
            m_settings.A(ConfigSourceBase.MailPassword, m_password.Text);
            m_settings.A(ConfigSourceBase.MailSender, m_sender.Text.Trim());
            m_settings.A(ConfigSourceBase.MailRecipients, m_recipients.Text.Trim());
        }

        private int Port() {
            int port;
            return int.TryParse(m_port.Text, out port) ? port : m_settings.L();
        }

        // Sends a mail with the entered values to the recipients, whether or not mail is enabled yet
        public void SendTestMail() {
            OnActivityStartStop?.Invoke(this, true);
            try {
                MailBody body = new MailBody();
                body.SetText(string.Format(Generic_lang.testMailSubject, m_settings.A()));
                Mailer.SendBodyOrThrow(m_recipients.Text.Trim(), m_sender.Text.Trim(), string.Format(Generic_lang.testMailSubject, m_settings.A()), body,
                    m_settings.d(), m_settings.K(), m_user.Text, m_password.Text, m_server.Text.Trim(), Port());
                m_status.Text = Generic_lang.testMailSent;
            } catch (Exception ex) {
                m_status.Text = ex.Message;
            } finally {
                OnActivityStartStop?.Invoke(this, false);
            }
        }
    }
}
