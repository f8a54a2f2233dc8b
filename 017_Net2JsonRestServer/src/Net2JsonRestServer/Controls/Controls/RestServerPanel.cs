using System;
using System.Security.Authentication;
using System.Windows.Forms;
using B;
using Net2JsonRestServerMgr.Resources;

namespace ConfigForms
{
    // Page of the REST server: interface, port, main user, SSL and its certificate; asks to check the certificate (kh)
    // and to show the additional users (kI)
    public class RestServerPanel : PanelBase
    {
        private static readonly SslProtocols[] Protocols = { SslProtocols.Tls12, SslProtocols.Tls11 | SslProtocols.Tls12, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12 };

        public event EventHandler kh;
        public event EventHandler kI;

        private readonly RadioButton m_external, m_local;
        private readonly NumericUpDown m_port;
        private readonly TextBox m_user, m_password, m_certFile, m_certPassword;
        private readonly CheckBox m_useSsl;
        private readonly ComboBox m_protocols;

        public RestServerPanel(ToolTip tt) : base(Lang.restServerSettings)
        {
            m_external = AddRow(null, new RadioButton { Name = "rbExternal", Text = Lang.externalInterface, AutoSize = true });
            m_local = AddBeside(new RadioButton { Name = "rbLocal", Text = Lang.localOnly, AutoSize = true }, 280);
            m_port = AddRow(Lang.port, new NumericUpDown { Name = "nudPort", Minimum = 1, Maximum = 65535, Width = 100 });
            m_user = AddRow(Lang.userName, new TextBox { Name = "txtUser", Width = 320 });
            m_password = AddRow(Lang.password, new TextBox { Name = "txtPassword", Width = 320, UseSystemPasswordChar = true });
            m_useSsl = AddRow(null, new CheckBox { Name = "chkUseSSL", Text = Lang.useSSL, AutoSize = true });
            m_protocols = AddBeside(new ComboBox { Name = "cbSslProtocols", DropDownStyle = ComboBoxStyle.DropDownList, Width = 320 }, 220);
            m_certFile = AddRow(Lang.certFile, new TextBox { Name = "txtCertFile", Width = 290 });
            Button browse = AddBeside(new Button { Name = "btnCertFile", Text = "...", Width = 28, Height = 27 }, 512);
            m_certPassword = AddRow(Lang.certPassword, new TextBox { Name = "txtCertPassword", Width = 320, UseSystemPasswordChar = true });
            Button check = AddRow(null, new Button { Name = "btnCheckCertificate", Text = Lang.checkCertificate, Width = 250, Height = 30 });
            Button users = AddBeside(new Button { Name = "btnAdditionalUsers", Text = Lang.additionalUsers, Width = 250, Height = 30 }, 290);
            foreach (SslProtocols p in Protocols)
                m_protocols.Items.Add(p);
            m_protocols.SelectedIndex = 0;
            m_useSsl.CheckedChanged += (s, e) => m_protocols.Enabled = m_certFile.Enabled = m_certPassword.Enabled = browse.Enabled = check.Enabled = m_useSsl.Checked;
            browse.Click += (s, e) =>
            {
                using (OpenFileDialog dlg = new OpenFileDialog { Filter = Lang.certFiles, FileName = m_certFile.Text })
                    if (dlg.ShowDialog() == DialogResult.OK)
                        m_certFile.Text = dlg.FileName;
            };
            check.Click += (s, e) => kh?.Invoke(this, EventArgs.Empty);
            users.Click += (s, e) => kI?.Invoke(this, EventArgs.Empty);
            tt.SetToolTip(m_external, Lang.ttInterface);
            tt.SetToolTip(m_local, Lang.ttInterface);
            tt.SetToolTip(m_port, Lang.ttPort);
            tt.SetToolTip(m_user, Lang.ttUser);
            tt.SetToolTip(m_password, Lang.ttPassword);
            tt.SetToolTip(m_useSsl, Lang.ttUseSSL);
            tt.SetToolTip(m_protocols, Lang.ttSSLProto);
            tt.SetToolTip(m_certFile, Lang.ttCertFile);
            tt.SetToolTip(m_certPassword, Lang.ttCertPassword);
            tt.SetToolTip(users, Lang.ttAddAdditionalUsers);
        }

        public BindMode A() { return m_local.Checked ? BindMode.Local : BindMode.External; }
        public int a() { return (int)m_port.Value; }
        public string B() { return m_user.Text; }
        public string b() { return m_password.Text; }
        public bool C() { return m_useSsl.Checked; }
        public SslProtocols c() { return (SslProtocols)m_protocols.SelectedItem; }
        public string D() { return m_certFile.Text; }
        public string d() { return m_certPassword.Text; }

        public void A(BindMode mode) { m_local.Checked = mode == BindMode.Local; m_external.Checked = mode != BindMode.Local; }
        public void A(int port) { m_port.Value = Math.Max(1, Math.Min(65535, port)); }
        public void A(string user) { m_user.Text = user; }
        public void a(string password) { m_password.Text = password; }
        public void A(bool useSsl) { m_useSsl.Checked = useSsl; m_protocols.Enabled = m_certFile.Enabled = m_certPassword.Enabled = useSsl; }
        public void A(SslProtocols protocols) { m_protocols.SelectedIndex = Math.Max(0, Array.IndexOf(Protocols, protocols)); }
        public void B(string certFile) { m_certFile.Text = certFile; }
        public void b(string certPassword) { m_certPassword.Text = certPassword; }
    }
}
