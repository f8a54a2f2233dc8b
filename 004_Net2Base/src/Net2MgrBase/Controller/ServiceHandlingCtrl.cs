namespace Net2MgrBase.Controller {
    using System;
    using System.Drawing;
    using System.ServiceProcess;
    using System.Windows.Forms;
    using CertificateTools;
    using Net2MgrBase.Resources;

    // Page of the service: its state, start and stop through the Windows service controller; elsewhere it says there is none.
    public class ServiceHandlingCtrl<TSettings> : PageCtrl<TSettings> where TSettings : ConfigSourceBase {
        private readonly Label m_state;
        private readonly Button m_start, m_stop;
        private readonly LinkLabel m_webApp;
        private readonly PictureBox m_webAppImage;

        public ServiceHandlingCtrl(Form baseForm, TSettings settings, ToolTip tooltip, bool showWebApp) : base(baseForm, settings, Generic_lang.serviceTitle) {
            m_panel.AddRow(Generic_lang.serviceName, new Label { Text = settings.A(), AutoSize = true });
            m_state = m_panel.AddRow(Generic_lang.serviceState, new Label { Name = "lblState", Size = new Size(340, 60) }, 60);
            m_start = m_panel.AddRow(null, new Button { Name = "btnStart", Text = Generic_lang.start, Width = 120 });
            m_stop = m_panel.AddRow(null, new Button { Name = "btnStop", Text = Generic_lang.stop, Width = 120 });
            m_webApp = m_panel.AddRow(null, new LinkLabel { Name = "lnkWebApp", AutoSize = true, Visible = showWebApp });
            m_webAppImage = m_panel.AddRow(null, new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(64, 64), Visible = showWebApp }, 64);
            m_start.Click += (s, e) => StartStop(true);
            m_stop.Click += (s, e) => StartStop(false);
            m_webApp.LinkClicked += (s, e) => System.Diagnostics.Process.Start(m_webApp.Text);
        }

        public string WebAppURL {
            set { m_webApp.Text = value ?? ""; }
        }

        public Image WebAppImage {
            set { m_webAppImage.Image = value; }
        }

        private static bool HasServiceControl {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        public bool IsRunning() {
            try {
                return HasServiceControl && new ServiceController(m_settings.A()).Status == ServiceControllerStatus.Running;
            } catch (InvalidOperationException) {
                return false;
            }
        }

        protected override void Refresh() {
            ShowState();
        }

        private void ShowState() {
            m_start.Enabled = m_stop.Enabled = HasServiceControl;
            if (!HasServiceControl) {
                m_state.Text = Generic_lang.noServiceControl;
                return;
            }
            try {
                ServiceControllerStatus status = new ServiceController(m_settings.A()).Status;
                m_state.Text = status.ToString();
                m_start.Enabled = status == ServiceControllerStatus.Stopped;
                m_stop.Enabled = status == ServiceControllerStatus.Running;
            } catch (InvalidOperationException ex) {
                m_state.Text = ex.Message;
                m_start.Enabled = m_stop.Enabled = false;
            }
        }

        private void StartStop(bool start) {
            try {
                using (ServiceController sc = new ServiceController(m_settings.A())) {
                    if (start)
                        sc.Start();
                    else
                        sc.Stop();
                    sc.WaitForStatus(start ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, Generic_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            ShowState();
        }
    }
}
