namespace Net2MgrBase.Controller {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using AcuClient;
    using CertificateTools;
    using Net2MgrBase.Resources;
    using Net2MgrBase.UI;

    // Controller of a manager's main form: the pages in order, moving between them, saving them into the settings store.
    public abstract class MainConfigFormCtrl<TSettings, TNet2> where TSettings : ConfigSourceBase, new() where TNet2 : AcuManager, new() {
        protected static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger("MainConfigFormCtrl");

        protected List<I_Controller> m_controllers = new List<I_Controller>();
        protected Form m_mainForm;
        protected TSettings m_settings;
        protected TNet2 m_net2;
        protected ToolTip m_tooltip;
        protected MailSettingsCtrl<TSettings> m_mailSettingsController;
        protected int m_currentPageIdx;

        private readonly MainForm m_form;
        private ServiceHandlingCtrl<TSettings> m_serviceController;
        private bool m_busy;

        public MainConfigFormCtrl() {
            m_settings = new TSettings();
            ConfigSourceBase.Product = m_settings.A();
            m_net2 = new TNet2();
            m_tooltip = new ToolTip();
            m_form = new MainForm();
            m_form.Text = string.Format(Generic_lang.mainTitle, m_settings.A());
            m_form.BackButton.Click += (s, e) => ShowPage(FindPage(-1));
            m_form.NextButton.Click += (s, e) => OnButtonNextClicked(s, e);
            m_form.SaveButton.Click += (s, e) => Save();
            m_form.FormClosing += OnFormClosing;
            m_mainForm = m_form;
        }

        // Builds the pages once and shows the first one; Main runs the returned form
        public Form CreateForm() {
            if (m_controllers.Count == 0) {
                SetupPanels();
                ShowPage(FindPage(0));
            }
            return m_mainForm;
        }

        public I_Controller CurrentPage {
            get { return m_controllers[m_currentPageIdx]; }
        }

        #region Pages
        protected abstract void SetupPanels();

        protected I_Controller GetNet2ConnectionController() {
            Net2ConnectionCtrl<ConfigSourceBase> ctrl = new Net2ConnectionCtrl<ConfigSourceBase>(m_mainForm, m_settings, m_net2, m_tooltip, HandleCheckOperator);
            ctrl.OnValidityChanged += HandleControllerValidityChanged;
            ctrl.OnActivityStartStop += HandleActivityStartStop;
            ctrl.Init();
            return ctrl;
        }

        protected I_Controller GetMailController() {
            m_mailSettingsController = new MailSettingsCtrl<TSettings>(m_mainForm, m_settings, m_tooltip);
            m_mailSettingsController.OnActivityStartStop += HandleActivityStartStop;
            m_mailSettingsController.Init();
            return m_mailSettingsController;
        }

        protected I_Controller GetLicenceController() {
            LicenceHandlerCtrl<TSettings> ctrl = new LicenceHandlerCtrl<TSettings>(m_mainForm, m_settings, m_tooltip);
            ctrl.OnLicenceTypeChanged += HandleLicenceTypeChanged;
            ctrl.Init();
            return ctrl;
        }

        protected I_Controller GetServiceController(bool showWebApp = false) {
            m_serviceController = new ServiceHandlingCtrl<TSettings>(m_mainForm, m_settings, m_tooltip, showWebApp);
            m_serviceController.Init();
            return m_serviceController;
        }

        protected I_Controller GetLogController() {
            LogViewerCtrl<TSettings> ctrl = new LogViewerCtrl<TSettings>(m_mainForm, m_settings, m_tooltip);
            ctrl.Init();
            return ctrl;
        }

        protected bool IsServiceRunning() {
            return m_serviceController != null && m_serviceController.IsRunning();
        }
        #endregion

        #region Moving between pages and saving
        // Index of the next shown page from the current one in the given direction (0: the first shown page), -1 if none
        private int FindPage(int direction) {
            int start = direction == 0 ? 0 : m_currentPageIdx + direction;
            int step = direction == 0 ? 1 : direction;
            for (int i = start; i >= 0 && i < m_controllers.Count; i += step) {
                if (!m_controllers[i].MustBeConcealed)
                    return i;
            }
            return -1;
        }

        private void ShowPage(int idx) {
            if (idx < 0)
                return;
            if (m_currentPageIdx < m_controllers.Count)
                m_controllers[m_currentPageIdx].DeActivate();
            m_currentPageIdx = idx;
            BeforeCheckCurentPage(m_controllers[idx]);
            m_controllers[idx].Activate();
            UpdateButtons();
        }

        private void UpdateButtons() {
            m_form.BackButton.Enabled = !m_busy && FindPage(-1) >= 0;
            m_form.EnableNextButton(!m_busy && FindPage(1) >= 0 && CurrentPage.IsValid());
            m_form.SaveButton.Enabled = !m_busy;
        }

        protected virtual void OnButtonNextClicked(object sender, EventArgs e) {
            if (CurrentPage.IsValid())
                ShowPage(FindPage(1));
        }

        // Every page writes its settings; the service starts only once all pages were valid at a save (R())
        public void Save() {
            foreach (I_Controller controller in m_controllers)
                controller.WriteSettings();
            m_settings.A(ConfigSourceBase.Configured, m_controllers.TrueForAll(c => c.IsValid()));
            OnAfterSave();
            m_logger.Info("Settings saved");
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e) {
            if (!m_controllers.Exists(c => c.IsChanged()))
                return;
            DialogResult answer = MessageBox.Show(Generic_lang.saveChanges, Generic_lang.mbWarningMessage, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Yes)
                Save();
            e.Cancel = answer == DialogResult.Cancel;
        }
        #endregion

        #region Page events and hooks
        protected void HandleControllerValidityChanged(object sender, bool isValid) {
            UpdateButtons();
            CustomControllerValidityChanged(sender, isValid);
        }

        protected void HandleActivityStartStop(object sender, bool active) {
            m_busy = active;
            m_mainForm.Cursor = active ? Cursors.WaitCursor : Cursors.Default;
            UpdateButtons();
        }

        protected virtual void CustomControllerValidityChanged(object sender, bool isNowValid) {
        }

        protected virtual void BeforeCheckCurentPage(I_Controller controller) {
        }

        protected virtual void OnAfterSave() {
        }

        protected virtual void HandleLicenceTypeChanged(object sender, int licenceType) {
        }

        // Whether an operator of this level may configure the service
        protected virtual bool HandleCheckOperator(object sender, object operatorLevel) {
            return true;
        }

        public virtual void SetWebUrl() {
        }
        #endregion
    }

    public abstract class MainConfigFormCtrl<TSettings, TNet2, TContext> : MainConfigFormCtrl<TSettings, TNet2> where TSettings : ConfigSourceBase, new() where TNet2 : AcuManager, new() {
    }
}
