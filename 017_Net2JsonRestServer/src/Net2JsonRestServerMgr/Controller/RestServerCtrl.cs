/*
 * Handles the REST server settings page, which uses two panels on the same form: the main panel
 * and a user-list panel placed at the same point. Init loads both panels from ConfigSettings.
 * WriteSettings copies them back, then updates the Windows firewall rule and the HTTP ACL through
 * NetshRunner, both built from the port and bind mode. IsValid checks the main panel's name and
 * every allowed user's name. OnValidityChanged reports that result each time the user-list
 * selection changes.
 */
using NetworkUtils;
using Net2MgrBase.Controller;
using Net2JsonRestServerMgr.Resources;
using ConfigForms;
using b;
using A;
using B;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using log4net;
using System.Windows.Forms;

namespace Net2JsonRestServerMgr.Controller
{
    public class RestServerCtrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("RestServerCtrl");

        /// <summary>
        /// Raised only by HandleChange, with the current IsValid result; no subscriber means
        /// nothing is raised.
        /// </summary>
        public event BoolValueChangeHandler OnValidityChanged;

        private RestServerPanel m_panel = null;
        private UserListPanel m_usersPanel = null;
        private ConfigSettings m_settings = null;

        public bool MustBeConcealed { get; set; }  
        
        public RestServerCtrl(Form baseForm, ConfigSettings settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new RestServerPanel(tooltip);
            // These two subscriptions connect the panel's events to the certificate report and to
            // showing the user list on top of the main panel.
            m_panel.kh += new EventHandler(HandleCheckCertificate);
            m_panel.kI += new EventHandler(HandleAdditionalUsers);

            baseForm.Controls.Add(m_panel);
            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;
            m_panel.Visible = false;

            // The user list sits at the same position and anchor as the main panel, so bringing it
            // to the front in HandleAdditionalUsers covers the main panel completely.
            m_usersPanel = new UserListPanel(tooltip);
            // Each selection change in the user list runs HandleChange, which recomputes validity
            // for the whole page.
            m_usersPanel.SelectionChanged = new EventHandler(HandleChange);

            m_usersPanel.Location = new System.Drawing.Point(38, 68);
            m_usersPanel.Anchor = System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;
            m_usersPanel.Visible = false;
            baseForm.Controls.Add(m_usersPanel);
        }

        public void WriteSettings()
        {
            // The bind mode and port are read before any writes so that DeleteACL can rebuild the
            // old address after the panel's values replace them. The protocol is not captured, so
            // both ACL calls use the protocol read after the writes.
            BindMode extInterface = m_settings.z();
            int port = m_settings.aA();

            m_settings.A(m_panel.A());
            m_settings.e(m_panel.a());
            m_settings.p(m_panel.B());
            m_settings.Q(m_panel.b());
            m_settings.E(m_panel.C());
            m_settings.A(m_panel.c());
            m_settings.q(m_panel.D());
            m_settings.R(m_panel.d());
            // The scheme string follows the panel's boolean value C(): true stores "https",
            // anything else stores "http".
            m_settings.P((m_panel.C() == true) ? "https" : "http");
            m_settings.A(m_usersPanel.GetUsers());

            // The firewall is updated before the ACL. A firewall failure shows a message box but
            // does not stop the ACL steps.
            ConfigureFirewall(m_settings.aA(), m_settings.z());

            // Delete old URL in ACL
            DeleteACL(m_settings.Z(), extInterface, port);
            // The delete runs first, so an unchanged address is removed and then set again. A
            // failed delete only logs a warning, and SetACL still runs.
            SetACL(m_settings.Z(), m_settings.z(), m_settings.aA());
        }

        public void Init()
        {
            m_panel.A(m_settings.z());
            m_panel.A(m_settings.aA());
            m_panel.A(m_settings.aa());
            m_panel.a(m_settings.aB());
            m_panel.A(m_settings.ab());
            m_panel.A(m_settings.aC());
            m_panel.B(m_settings.ac());
            m_panel.b(m_settings.aD());
            m_usersPanel.SetUsers(m_settings.aI());
        }

        public void Activate()
        {
            m_panel.Visible = true;
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
            // Both panels are hidden here, but Activate shows only the main panel. The user list
            // appears again only through HandleAdditionalUsers.
            m_usersPanel.Visible = false;
        }

        public bool IsValid()
        {
            // Names must be non-empty and unique across the main panel's value B() and all allowed
            // users. For example, B() "admin" with users "bob" and "admin" fails on the second
            // "admin". List.Contains compares strings case-sensitively, so "Admin" and "admin"
            // both pass.
            List<string> userNames = new List<string>();

            if (String.IsNullOrEmpty(m_panel.B()))
            {
                return false;
            }
            userNames.Add(m_panel.B());

            foreach (AllowedUser x in m_usersPanel.GetUsers())
            {
                if(String.IsNullOrEmpty(x.A()))
                {
                    return false;
                }

                if (userNames.Contains(x.A()))
                {
                    return false;
                }
                userNames.Add(x.A());
            }

            return true;
        }

        public bool IsChanged()
        {
            // Every field pair and the user list must match to report no change. One mismatch
            // anywhere makes IsChanged return true.
            if (m_panel.A() == m_settings.z() &&
                m_panel.a() == m_settings.aA() &&
                m_panel.B().Equals(m_settings.aa()) &&
                m_panel.b().Equals(m_settings.aB()) &&
                m_panel.C().Equals(m_settings.ab()) &&
                m_panel.c().Equals(m_settings.aC()) &&
                m_panel.D().Equals(m_settings.ac()) &&
                m_panel.d().Equals(m_settings.aD()) &&
                !(IsAddedUsersChanged()))
            {
                return false;
            }

            return true;
        }

        protected void HandleValidation(object sender, EventArgs e)
        {
            m_settings.Save();
        }

        private void ConfigureFirewall(int port, BindMode extInterface)
        {
            const string RuleName = "Net2JsonRestServer";
            // CodeBase is a URI, so it is unescaped back to a file path (for example, %20 becomes
            // a space). The firewall rule points at the executable expected in that same
            // directory.
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            string path = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
            path = System.IO.Path.Combine(path, RuleName + ".exe");
            string inRuleName = RuleName + " In";

            NetworkUtils.Firewall fw = new NetworkUtils.Firewall();
            // For an external bind, the old rule is removed and then added again so that only one
            // rule with this name exists. Any other mode just removes the rule.
            if (extInterface == BindMode.External)
            {
                m_logger.DebugFormat("Adding firewall rule '{0}': TCP Port '{1}', path '{2}'.", inRuleName, port, path);
                // The return value is ignored here, unlike in the else branch, so a failed removal
                // does not prevent the add.
                fw.RemoveRule(inRuleName);
                if (fw.AddInBoundRule(inRuleName, NetworkUtils.Firewall.Protocol.TCP, port.ToString(), "", path, false) == false)
                {
                    m_logger.ErrorFormat("Configuring firewall failed: {0}", fw.LastError);
                    MessageBox.Show(Lang.configFirewallFailed + " " + fw.LastError);
                    return;
                }
            }
            else
            {
                m_logger.DebugFormat("Removing firewal rule '{0}'.", inRuleName);
                if (fw.RemoveRule(inRuleName) == false)
                {
                    m_logger.ErrorFormat("Configuring firewall failed: {0}", fw.LastError);
                    MessageBox.Show(Lang.configFirewallFailed + " " + fw.LastError);
                    return;
                }
            }
        }

        private void DeleteACL(string protocol, BindMode extInterface, int port)
        {
            string aclAddress = GetACLAddress(protocol, extInterface, port);

            m_logger.DebugFormat("Deleting ACL for '{0}'", aclAddress);
            try
            {
                // A nonzero netsh result is turned into an exception and caught just below. A
                // failed delete is only logged as a warning and is not shown to the user.
                int netshResult = NetshRunner.B(aclAddress);

                if (netshResult != 0)
                {
                    throw new Exception(string.Format(Lang.netshResult, netshResult));
                }
            }
            catch (Exception ex)
            {
                m_logger.WarnFormat("Deleting ACL failed: {0}", ex.Message);
            }
        }

        private void SetACL(string protocol, BindMode extInterface, int port)
        {
            string aclAddress = GetACLAddress(protocol, extInterface, port);

            m_logger.DebugFormat("Setting ACL for '{0}'", aclAddress);
            try
            {
                // Unlike DeleteACL, a failure here is shown in a warning box. The settings written
                // earlier in WriteSettings are not rolled back.
                int netshResult = NetshRunner.a(aclAddress);
                if (netshResult != 0)
                {
                    throw new Exception(string.Format(Lang.netshResult, netshResult));
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorFormat("Setting ACL failed: {0}", ex.Message);
                MessageBox.Show(Lang.setACLFailed + " " + ex.Message, Lang.error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private string GetACLAddress(string protocol, BindMode extInterface, int port)
        {
            string aclAddress;

            if (extInterface == BindMode.Local)
            {
                aclAddress = string.Format("{0}://localhost:{1}/", protocol, port);
            }
            else
            {
                aclAddress = string.Format("{0}://+:{1}/", protocol, port);
            }

            return aclAddress;
        }

        private void HandleCheckCertificate(object sender, EventArgs eventArgs)
        {
            try
            {
                X509Certificate2Collection collection = new X509Certificate2Collection();

                // PersistKeySet keeps any imported private key in the key store instead of
                // deleting it when the objects are released. Any exception from the import goes to
                // the catch and is shown as an error box.
                collection.Import(m_panel.D(), m_panel.d(), X509KeyStorageFlags.PersistKeySet);

                StringBuilder sb = new StringBuilder();

                // Each certificate gets one block of subject, issuer and expiry lines. If the
                // import yields no certificates, the information box is empty.
                foreach (X509Certificate2 cert in collection)
                {
                    sb.Append("--- " + Lang.certificate + " ---\r\n");
                    sb.Append("  " + Lang.subject + ": " + cert.Subject + "\r\n");
                    sb.Append("  " + Lang.issuer + ": " + cert.Issuer + "\r\n");
                    sb.Append("  " + Lang.expires + ": " + cert.GetExpirationDateString() + "\r\n");
                }

                MessageBox.Show(sb.ToString(), Lang.info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Lang.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void HandleAdditionalUsers(object sender, EventArgs eventArgs)
        {
            m_usersPanel.Visible = true;
            m_usersPanel.BringToFront();
        }

        private bool IsAddedUsersChanged()
        {
            List<AllowedUser> settings = m_settings.aI();
            List<AllowedUser> panel = m_usersPanel.GetUsers();

            // The comparison is pairwise by index, so the same users in a different order count as
            // a change.
            if(settings.Count != panel.Count)
            {
                return true;
            }

            for(int i = 0; i < settings.Count; ++i)
            {
                if(settings[i].Equals(panel[i]) == false)
                {
                    return true;
                }
            }

            return false;
        }

        private void HandleChange(object sender, EventArgs e)
        {
            if (this.OnValidityChanged != null)
                this.OnValidityChanged(this, IsValid());
        }
    }
}
