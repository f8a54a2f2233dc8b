/*
 * Drives the page where the operator enters the AD host, credentials, root OU, user filter, secure
 * LDAP flag and failover servers, and checks that the connection works. The constructor builds a
 * connection panel and a failover panel on the host form, fills both from SyncSettings and wires
 * their events. A connection check copies the panel values into the client, runs CheckConnection
 * on a BackgroundWorker, and on completion updates m_adConfigured, the status image and
 * OnValidityChanged listeners. Editing credentials clears m_adConfigured, so the page stays
 * invalid until a new check succeeds. WriteSettings copies the panel values and that flag back
 * into SyncSettings.
 */
using Net2ADSyncServerMgr.Resources;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using Net2Base.Generic;
using Net2MgrBase.Controller;
using ADSync.Config;
using ADXS;
using System.Collections.Generic;

namespace Net2ADSyncServerMgr.Controller
{
    public class ADConnectionCtrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("ADConnectionCtrl");

        public event BoolValueChangeHandler OnValidityChanged;
        public event BoolValueChangeHandler OnActivityStartStop;
        public event BoolValueChangeHandler OnFreezePage;

        /// <summary>
        /// Starts true so that only the first Activate runs OnActivationInit; later activations
        /// just show the panel.
        /// </summary>
        private bool m_doActivate = true;

        private SyncSettings m_settings;
        private AdConnectionPanel m_panel;
        private FailOverServersControl m_failOverServersPanel;
        private ADXS.ADClient m_adClient;
        /// <summary>
        /// Set by a successful connection check and cleared by credential edits or a failed check.
        /// It starts from the stored flag and is written back by WriteSettings.
        /// </summary>
        private bool m_adConfigured;
        /// <summary>
        /// True while a background check runs, which makes IsValid return false until the check
        /// completes.
        /// </summary>
        private bool m_pageActive;

        // Properties
        public string ADRootOU
        {
            get { return m_panel.GetRootOu(); }
        }

        public string ADUserFilter
        {
            get { return m_panel.GetUserFilter(); }
        }

        public bool MustBeConcealed { get; set; }

        public ADConnectionCtrl(ADXS.ADClient adClient, Form baseForm, SyncSettings settings, ToolTip tooltip)
        {
            this.m_adClient = adClient;
            this.m_settings = settings;
            // Starts from the stored flag, so a setup verified earlier counts as valid before any
            // new check.
            m_adConfigured = m_settings.GetADConfigured();

            m_panel = new AdConnectionPanel(tooltip);
            m_panel.AddSignUpRequested(HandleADAuthentication);
            m_panel.AddHostInfoRequested(HandleADFailOver);
            
        // Fill in controls with current values
        m_panel.SetHost(m_settings.GetAdServerName());
            m_panel.SetUserName(m_settings.GetAdSearchName());
            m_panel.SetPassword(m_settings.GetAdSearchPassword());

            // Subscribed only after the host, user and password are filled in, so filling them
            // here does not reach HandleADSettingChanged through this subscription.
            m_panel.AddCredentialsChanged(HandleADSettingChanged);

            m_panel.SetUserFilter(m_settings.GetADFilter());
            m_panel.SetRootOu(m_settings.GetADRootOU());
            m_panel.SetUseSecureLdap(m_settings.GetUseSecureLDAP());

            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            m_panel.Visible = false;

            m_failOverServersPanel = new FailOverServersControl(tooltip);
            m_failOverServersPanel.Location = new System.Drawing.Point(38, 68);
            m_failOverServersPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            m_failOverServersPanel.Visible = false;
            m_failOverServersPanel.SetFailOverServers(m_settings.GetCachedAdServerList());
            m_failOverServersPanel.AddConfirmed(HandleFailOverClose);

            baseForm.Controls.Add(m_panel);
            baseForm.Controls.Add(m_failOverServersPanel);
        }

        public void Init() { }

        /// <summary>
        /// If the stored flag says AD is configured and host, user, password and root OU are all
        /// non-blank, the connection is checked again in silent mode. In silent mode no success box
        /// is shown, but a failure still shows an error.
        /// </summary>
        private void OnActivationInit()
        {
            // Update user controls
            m_panel.SetInputsEnabled(true);

            // Check AD connection
            if (m_adConfigured &&
                !string.IsNullOrWhiteSpace(m_panel.GetHost()) &&
                    !string.IsNullOrWhiteSpace(m_panel.GetUserName()) &&
                        !string.IsNullOrWhiteSpace(m_panel.GetPassword()) &&
                            !string.IsNullOrWhiteSpace(m_panel.GetRootOu()))
            { AuthenticateToAD(true); }
        }

        public void Activate()
        {
            m_panel.Visible = true;
            m_logger.Debug("ADConnectionCtrl -> Activated");

            // Activation stuff
            if (m_doActivate)
            {
                OnActivationInit();
                m_doActivate = false;
            }
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public bool IsValid()
        {
            // Example: configured with a check running gives false; configured and idle gives
            // true.
            return (m_adConfigured && !m_pageActive);
        }

        public bool IsChanged()
        {
            // Any difference between the panel and the stored settings counts as a change. This
            // includes the order of the failover list, because AreListsEqual compares position by
            // position. A flip of the verified flag alone also counts, e.g. a successful check on
            // unchanged credentials when the page was loaded as unconfigured.
            bool changed = !m_panel.GetHost().Equals(m_settings.GetAdServerName()) ||
                 !m_panel.GetUserName().Equals(m_settings.GetAdSearchName()) ||
                     !m_panel.GetPassword().Equals(m_settings.GetAdSearchPassword()) ||
                         !m_panel.GetUserFilter().Equals(m_settings.GetADFilter()) ||
                             !m_panel.GetRootOu().Equals(m_settings.GetADRootOU()) ||
                                !AreListsEqual(m_failOverServersPanel.GetFailOverServers(), m_settings.GetCachedAdServerList()) ||
                                    m_panel.GetUseSecureLdap() != m_settings.GetUseSecureLDAP() ||
                                        !(m_adConfigured == m_settings.GetADConfigured());
            m_logger.DebugFormat("IsChanged(): {0}.", changed);
            return changed;
        }

        public void WriteSettings()
        {
            m_settings.SetAdServerName(m_panel.GetHost());
            m_settings.SetAdSearchName(m_panel.GetUserName());
            m_settings.SetAdSearchPassword(m_panel.GetPassword());
            m_settings.SetADFilter(m_panel.GetUserFilter());
            m_settings.SetADRootOU(m_panel.GetRootOu());
            m_settings.SetADConfigured(m_adConfigured);
            m_settings.SetUseSecureLDAP(m_panel.GetUseSecureLdap());
            m_settings.SetCachedAdServerList(m_failOverServersPanel.GetFailOverServers());

            // The password is stored in the settings but left out of this log line.
            string secListStr = "[" + string.Join(", ", m_settings.GetCachedAdServerList()) + "]";
            m_logger.DebugFormat("WriteSettings(): AD server: '{0}', AdUserName: {1}, ADFilter: '{2}', ADRootOU: '{3}', AD configured: '{4}' Secure LDAP connection: {5}, Failover servers: {6}",
                m_settings.GetAdServerName(), m_settings.GetAdSearchName(), m_settings.GetADFilter(), m_settings.GetADRootOU(), m_settings.GetADConfigured(), m_settings.GetUseSecureLDAP(), secListStr);
        }

        /// <summary>
        /// On start, disables the panel and marks the page busy; on stop, reverses both. In each
        /// case the state is passed on to OnActivityStartStop listeners.
        /// </summary>
        private void ActivityStartStop(bool start)
        {
            m_panel.Enabled = !start;
            m_pageActive = start;

            OnActivityStartStop?.Invoke(this, start);
        }

        private void HandleADAuthentication(object sender, EventArgs e)
        {
            // The page is reported invalid while a manual check runs; CheckADConnectionCompleted
            // reports the outcome.
            OnValidityChanged?.Invoke(this, false);
            AuthenticateToAD(false);
        }

        private void HandleADFailOver(object sender, EventArgs e)
        {
            // Uses the host currently typed in the panel, not the stored one. OnFreezePage(true)
            // asks listeners to lock the page until HandleFailOverClose releases it.
            m_failOverServersPanel.SetPrimaryServer(m_panel.GetHost());
            m_failOverServersPanel.Validate();
            m_failOverServersPanel.Visible = true;
            m_failOverServersPanel.BringToFront();

            OnFreezePage?.Invoke(this, true);
        }

        private void HandleFailOverClose(object sender, EventArgs e)
        {
            OnFreezePage?.Invoke(this, false);
        }

        private void HandleADSettingChanged(object sender, EventArgs e)
        {
            // If we have configured AD and some setting changed, we need to
            // validate the AD connection again
            if (m_adConfigured)
            {
                // Only the change from configured to unconfigured notifies listeners; editing a
                // page that is already unconfigured raises nothing.
                m_adConfigured = false;
                m_panel.SetStatusImage(0);

                // Tell the control panel that user must succesfully authenticate
                OnValidityChanged?.Invoke(this, false);
            }
        }

        private void AuthenticateToAD(bool silent)
        {
            // Do it in a non-blocking manner
            m_panel.SetStatusImage(1);
            // In this class, status image 1 is shown while checking, 2 after success and 0 after a
            // failure or reset.
            ActivityStartStop(true);

            // Set ADXS parameters and launch the check
            m_adClient.SetParams(m_panel.GetHost(), m_panel.GetUserName(), m_panel.GetPassword(), m_panel.GetUseSecureLdap());

            // Create background worker to asynchronously authenticate against AD
            BackgroundWorker backgroundProcessor = new BackgroundWorker();
            backgroundProcessor.DoWork += new DoWorkEventHandler(CheckADConnectionASync);
            backgroundProcessor.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CheckADConnectionCompleted);
            backgroundProcessor.WorkerReportsProgress = false;
            // The silent flag is passed as the worker argument and decides the casing of the
            // success result.
            backgroundProcessor.RunWorkerAsync(silent);

            m_panel.Enabled = false;
        }

        private void CheckADConnectionASync(object sender, DoWorkEventArgs e)
        {
            bool silent = (bool)e.Argument;

            try
            {
                // Runs on a worker thread, so it uses only the parameters already copied into the
                // client and never reads the panel controls.
                m_adClient.CheckConnection();

                // The casing records the mode: "ok" for a silent check, "OK" for a manual one. Any
                // exception becomes its message.
                if (silent)
                    e.Result = "ok";
                else
                    e.Result = "OK";
            }
            catch (Exception ex) { e.Result = ex.Message; }          // Return exception in Result property
        }

        /// <summary>
        /// The worker was started from the UI thread, so this completion handler runs there and can
        /// update the controls.
        /// </summary>
        private void CheckADConnectionCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_panel.Enabled = true;

            // This case-insensitive test treats both "ok" and "OK" as success. The case-sensitive
            // test below shows the success box only for "OK", which comes from a manual check.
            if (string.Equals("ok", (string)e.Result, StringComparison.OrdinalIgnoreCase))
            {
                // OK
                m_adConfigured = true;

                if (string.Equals("OK", (string)e.Result))
                {
                    // Notify the operator only if he requested a check manually
                    FlexibleMessageBox.Show(ADGeneric_lang.adSuccessfullySignedUp, ADGeneric_lang.mbSuccess, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                m_panel.SetStatusImage(2);
            }
            else
            {
                // Exception
                m_logger.Error("Failed to signup to AD: " + e.Result?.ToString());
                FlexibleMessageBox.Show(ADGeneric_lang.adSignUpFailed + e.Result?.ToString(), ADGeneric_lang.mbErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);

                m_panel.SetStatusImage(0);
                m_adConfigured = false;
            }

            // Tell we can modify settings again
            m_panel.SetInputsEnabled(true);

            // m_pageActive is cleared before OnValidityChanged fires, so listeners that call
            // IsValid see the final state.
            ActivityStartStop(false);

            // Notify the status of the AD connection
            OnValidityChanged?.Invoke(this, m_adConfigured);
        }

        /// <summary>
        /// Compares in order: ["a","b"] and ["b","a"] are unequal. A null on either side returns
        /// false, so two null lists also count as a change.
        /// </summary>
        private bool AreListsEqual(List<string> list1, List<string> list2)
        {
            if (list1 == null || list2 == null || list1.Count != list2.Count)
                return false;

            for (int i = 0; i < list1.Count; i++)
            {
                if (!list1[i].Equals(list2[i]))
                    return false;
            }

            return true;
        }
    }
}
