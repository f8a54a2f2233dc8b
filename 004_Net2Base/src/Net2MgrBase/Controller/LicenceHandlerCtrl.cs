namespace Net2MgrBase.Controller {
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using CertificateTools;
    using Net2MgrBase.Resources;

    // Page of the licence: its state and expiry as the licence validator sees them; loads a licence file into place.
    public class LicenceHandlerCtrl<TSettings> : PageCtrl<TSettings> where TSettings : ConfigSourceBase {
        public event IntValueChangeHandler OnLicenceTypeChanged;

        private readonly Label m_status, m_required, m_expiry;

        public LicenceHandlerCtrl(Form baseForm, TSettings settings, ToolTip tooltip) : base(baseForm, settings, Generic_lang.licenceTitle) {
            m_status = m_panel.AddRow(Generic_lang.licenceStatus, new Label { Name = "lblLicence", Size = new Size(340, 40) }, 40);
            m_required = m_panel.AddRow(Generic_lang.licenceRequired, new Label { Name = "lblRequired", AutoSize = true });
            m_expiry = m_panel.AddRow(Generic_lang.licenceExpiry, new Label { Name = "lblExpiry", AutoSize = true });
            Button load = m_panel.AddRow(null, new Button { Name = "btnLoadLicence", Text = Generic_lang.loadLicence, Width = 180 });
            load.Click += (s, e) => {
                using (OpenFileDialog dlg = new OpenFileDialog()) {
                    if (dlg.ShowDialog(baseForm) == DialogResult.OK)
                        LoadLicenceFile(dlg.FileName);
                }
            };
        }

        public string LicenceState {
            get { return m_status.Text; }
        }

        protected override void Refresh() {
            ShowLicence();
        }

        // Puts the file where the validator reads the licence and shows what the validator makes of it
        public void LoadLicenceFile(string path) {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigSourceBase.W()));
            File.Copy(path, ConfigSourceBase.W(), true);
            OnLicenceTypeChanged?.Invoke(this, ShowLicence());
        }

        private int ShowLicence() {
            m_required.Text = ConfigLoader<TSettings>.GetStatusText(m_settings.F());
            try {
                ConfigLoader<TSettings> loader = new ConfigLoader<TSettings>(m_settings);
                m_status.Text = loader.IsValid() ? ConfigLoader<TSettings>.GetStatusText(loader.Status()) : Generic_lang.licenceInvalid;
                DateTime? expiry = File.Exists(ConfigSourceBase.W()) ? new LicenseManager(m_settings.A()).ReadExpirationDate(ConfigSourceBase.W()) : null;
                m_expiry.Text = expiry.HasValue ? expiry.Value.ToShortDateString() : "-";
                return loader.IsValid() ? (int)loader.Status() : -1;
            } catch (Exception ex) {
                m_status.Text = Generic_lang.licenceInvalid + ": " + ex.Message;
                m_expiry.Text = "-";
                return -1;
            }
        }
    }
}
