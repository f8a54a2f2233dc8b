/*
 * Handles the server scripting page, which holds six values: engine, engine arguments, script
 * file, script arguments, working directory and custom engine. Init copies them from
 * ConfigSettings into the panel, WriteSettings copies them back, and IsChanged compares them.
 * IsValid returns a cached flag that is recalculated only when the panel raises ConfigChanged.
 * OnValidityChanged fires only when that flag flips. CheckRequested runs an explicit engine probe
 * that updates the panel's check icon and reports the result in a message box.
 */
using Net2MgrBase.Controller;
using Net2JsonRestServerMgr.Resources;
using ConfigForms;
using b;
using B;
using System;
using log4net;
using System.Windows.Forms;
using System.IO;
using ScriptEngineHelper = App.ServerHost.ExternalProcess;

namespace Net2JsonRestServerMgr.Controller
{
    public class ServerScriptingCtrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("ServerScriptingCtrl");

        public event BoolValueChangeHandler OnValidityChanged;

        private ServerScriptingPanel m_panel = null;
        private ConfigSettings m_settings = null;


        public bool MustBeConcealed { get; set; }

        /// <summary>
        /// This starts as true, and Init does not recalculate it. IsValid reports true until the
        /// panel first raises ConfigChanged.
        /// </summary>
        private bool m_IsValid = true;

        public ServerScriptingCtrl(Form baseForm, ConfigSettings settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new ServerScriptingPanel(tooltip);
            m_panel.CheckRequested += new EventHandler(HandleCheckScriptEngine);
            m_panel.ConfigChanged += new EventHandler(HandleCheckValidity);

            baseForm.Controls.Add(m_panel);
            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor = System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;
            m_panel.Visible = false;
        }

        public void WriteSettings()
        {
            m_settings.A(m_panel.GetEngine());
            m_settings.S(m_panel.GetEngineArguments());
            m_settings.s(m_panel.GetScriptFile());
            m_settings.T(m_panel.GetScriptArguments());
            m_settings.t(m_panel.GetWorkingDir());
            m_settings.U(m_panel.GetCustomEngine());
        }

        public void Init()
        {
            m_panel.SetEngine(m_settings.ae());
            m_panel.SetEngineArguments(m_settings.aF());
            m_panel.SetScriptFile(m_settings.af());
            m_panel.SetScriptArguments(m_settings.aG());
            m_panel.SetWorkingDir(m_settings.ag());
            m_panel.SetCustomEngine(m_settings.aH());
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
            return m_IsValid;
        }

        public bool IsChanged()
        {
            // The engine type is compared with !=, and the string fields with Equals. A difference
            // in any one field means the page has changed.
            bool result = m_panel.GetEngine() != m_settings.ae() ||
                !m_panel.GetEngineArguments().Equals(m_settings.aF()) ||
                !m_panel.GetScriptFile().Equals(m_settings.af()) ||
                !m_panel.GetScriptArguments().Equals(m_settings.aG()) ||
                !m_panel.GetWorkingDir().Equals(m_settings.ag()) ||
                !m_panel.GetCustomEngine().Equals(m_settings.aH());
            return result;
        }

        protected void HandleValidation(object sender, EventArgs e)
        {
            m_settings.Save();
        }

        private void HandleCheckScriptEngine(object sender, EventArgs e)
        {
            // A null response means the probe failed. Any other value is treated as the engine's
            // version text and shown to the user.
            String versionResponse = ScriptEngineHelper.ReadRuntimeVersion(m_panel.GetEngine());

            if (versionResponse != null)
            {
                m_panel.UpdateCheckIcon(ServerScriptingPanel.EngineCheckStatus.Valid);
                System.Windows.Forms.MessageBox.Show(String.Format("{0}: {1}", Lang.versionRequestResponse, versionResponse), Lang.scriptEngineOK,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                m_panel.UpdateCheckIcon(ServerScriptingPanel.EngineCheckStatus.Invalid);
                System.Windows.Forms.MessageBox.Show(Lang.scriptEngineError, Lang.error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void HandleCheckValidity(object sender, EventArgs eventArgs)
        {
            bool isValid;

            // With no engine selected, the other fields are not checked. A custom engine only
            // needs a non-blank name and is not probed. Other engine types are probed on every
            // config change.
            if (m_panel.GetEngine() == ScriptEngineHelper.ScriptEngineType.None)
            {
                isValid = true;
            }
            else
            {
                if (m_panel.GetEngine() == ScriptEngineHelper.ScriptEngineType.Custom)
                {
                    isValid = !string.IsNullOrWhiteSpace(m_panel.GetCustomEngine());
                }
                else
                {
                    isValid = ScriptEngineHelper.ReadRuntimeVersion(m_panel.GetEngine()) != null;
                }
                // An engine check that passes still needs an existing script file and either a
                // blank working directory or an existing one. For example, a valid engine with an
                // existing script and a working directory that does not exist is invalid.
                isValid = isValid && File.Exists(m_panel.GetScriptFile()) && (string.IsNullOrWhiteSpace(m_panel.GetWorkingDir()) || Directory.Exists(m_panel.GetWorkingDir()));
            }

            // Subscribers are told only when the result flips, so repeated edits that keep the
            // same state raise nothing.
            if(isValid != m_IsValid)
            {
                m_IsValid = isValid;
                if (this.OnValidityChanged != null)
                    this.OnValidityChanged(this, m_IsValid);
            }
        }
    }
}
