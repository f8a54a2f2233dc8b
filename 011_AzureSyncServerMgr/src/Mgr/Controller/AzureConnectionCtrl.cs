using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AccessOptions;
using AzureADXS.Logic;
using a;
using log4net;
using Net2MgrBase.Controller;
using AzureTenant = AccessService.CatalogEntry;

namespace Net2AzureSyncServerMgr.Controller
{
    // Page of the Azure tenants: each one added is tested first (a token from the Azure AD sign-in with its app registration)
    public class AzureConnectionCtrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("AzureConnectionCtrl");

        public event BoolValueChangeHandler OnValidityChanged;
        public event BoolValueChangeHandler OnActivityStartStop;

        private readonly AppSettings2 m_settings;
        private readonly TenantConnectionsControl m_panel;
        private readonly Label m_status;
        private bool m_valid;

        public AzureConnectionCtrl(Form baseForm, AppSettings2 settings, ToolTip tooltip)
        {
            m_settings = settings;
            AzureXS.LoginAddress = settings.AzureLoginAddress();
            AzureXS.GraphAddress = settings.GraphAddress();

            m_panel = new TenantConnectionsControl(tooltip);
            m_panel.AddConnectionValidator(TestConnection);
            m_panel.AddConnectionsChangedHandler((s, e) => SetValid(AllTenants.Count > 0));
            m_status = new Label { Name = "lblStatus", Location = new Point(19, 44), Size = new Size(536, 15), ForeColor = Color.DarkRed, Font = new Font("Microsoft Sans Serif", 8f) };
            m_panel.Controls.Add(m_status);
            m_status.BringToFront();

            baseForm.Controls.Add(m_panel);
            m_panel.Location = new Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_panel.Visible = false;
        }

        public bool MustBeConcealed { get; set; }

        public List<AzureTenant> AllTenants
        {
            get { return m_panel.GetConnections(); }
        }

        public bool Valid
        {
            set { m_valid = value; }
        }

        public void Init()
        {
            m_panel.SetConnections(m_settings.GetTenants());
            SetValid(AllTenants.Count > 0);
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
            return m_valid;
        }

        public bool IsChanged()
        {
            return !AllTenants.Select(Key).SequenceEqual(m_settings.GetTenants().Select(Key));
        }

        public void WriteSettings()
        {
            m_settings.SetTenants(AllTenants);
            m_logger.DebugFormat("WriteSettings(): tenants: {0}", string.Join(", ", AllTenants.Select(t => t.TenantName)));
        }

        private static string Key(AzureTenant tenant)
        {
            return tenant.TenantName + "\n" + tenant.ClientId + "\n" + tenant.ClientSecret;
        }

        // Validator of the tenant inputs: true (and the page valid) when the tenant's app registration gets a token
        public bool TestConnection(object sender, string tenantName, string clientId, string clientSecret)
        {
            OnActivityStartStop?.Invoke(this, true);
            try
            {
                AzureXS azure = new AzureXS(tenantName.Trim(), clientId.Trim(), clientSecret.Trim());
                bool valid = azure.IsValid();
                m_status.Text = valid ? "" : tenantName + ": " + azure.LastError;
                m_logger.InfoFormat("Tenant '{0}': {1}", tenantName, valid ? "connected" : azure.LastError);
                if (valid)
                {
                    SetValid(true);
                }
                return valid;
            }
            finally
            {
                OnActivityStartStop?.Invoke(this, false);
            }
        }

        private void SetValid(bool valid)
        {
            if (valid != m_valid)
            {
                m_valid = valid;
                OnValidityChanged?.Invoke(this, valid);
            }
        }
    }
}
