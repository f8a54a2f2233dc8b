namespace Net2ExpoServerMgr.Controller {
  /// <summary>
  /// Class representing the controller for the EmailingSettingsCtrl class.
  /// </summary>
  public class EmailingSettingsCtrl : Net2MgrBase.Controller.I_Controller {
    /// <summary>
    /// Event included as part of the I_Controller interface
    /// </summary>
    public event Net2MgrBase.Controller.BoolValueChangeHandler OnValidityChanged;

    /// <summary>
    /// The Main EmailingSettings displayed parent panel
    /// </summary>
    private App.Settings.Controls.EmailingPanel m_panel;
    /// <summary>
    /// Reference of the settings
    /// </summary>
    private App.Settings.Controls.SettingsStore m_settings;
    private bool m_initialized;

    public bool MustBeConcealed { get; set; }

    /// <summary>
    /// Class constructor
    /// </summary>
    /// <param name="baseForm">The parent form we show on</param>
    /// <param name="settings">The initial settings object</param>
    public EmailingSettingsCtrl(System.Windows.Forms.Form baseForm, App.Settings.Controls.SettingsStore settings, System.Windows.Forms.ToolTip tooltip) {
      // Store base settings
      m_settings = settings;

      // Create settings panel
      m_panel = new App.Settings.Controls.EmailingPanel(tooltip);

      // Add change events in function of anything changed
      m_panel.ValueChanged += new System.EventHandler(HandleChange);

      // Add panel to control
      m_panel.Location = new System.Drawing.Point(38, 68);
      m_panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
          | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      m_panel.Visible = false;
      // Layout and visibility are set before the panel joins the form, so it is hidden from the
      // moment it is added.
      baseForm.Controls.Add(m_panel);
    }

    public void Init() {
      m_panel.SetMailEnabled(m_settings.GetMailEnabled());
      m_panel.SetMailFormat(m_settings.GetMailFormat());
      m_panel.SetMailSubject(m_settings.GetMailSubject());
      m_panel.SetMailSender(m_settings.GetMailSender());
      m_panel.SetMailTemplate(m_settings.GetMailTemplate());
      m_panel.SetMailCopyToHost(m_settings.GetMailCopyToHost());
      // Set only after all six values are loaded. WriteSettings checks it, so a panel never filled
      // from the store cannot overwrite the stored mail settings.
      m_initialized = true;
    }

    /// <summary>
    /// Getter and setter for the display value of a message saying mail is disabled.
    /// </summary>
    public bool WarnEnableMail {
      get { return m_panel.GetWarnEnableMail(); }
      set { m_panel.SetWarnEnableMail(value); }
    }

    /// <summary>
    /// Activates the configuration form
    /// </summary>
    public void Activate() {
      m_panel.Visible = true;
    }

    public void DeActivate() {
      m_panel.Visible = false;
    }

    /// <summary>
    /// Checks if the form has valid settings
    /// </summary>
    /// <returns>Validity flag</returns>
    public bool IsValid() {
      // Invalid while the mail-disabled warning is shown or the sender is blank or whitespace.
      return !WarnEnableMail && !string.IsNullOrWhiteSpace(m_panel.GetMailSender());
    }

    /// <summary>
    /// Checks if the form's settings have changed compared to the configuration
    /// </summary>
    /// <returns>Changed flag</returns>
    public bool IsChanged() {
      return (m_settings.GetMailEnabled() != m_panel.GetMailEnabled() ||
          m_settings.GetMailFormat() != m_panel.GetMailFormat() ||
          m_settings.GetMailSubject() != m_panel.GetMailSubject() ||
          m_settings.GetMailSender() != m_panel.GetMailSender() ||
          m_settings.GetMailTemplate() != m_panel.GetMailTemplate() ||
          m_settings.GetMailCopyToHost() != m_panel.GetMailCopyToHost());
    }

    /// <summary>
    /// Write settings from panel to config object
    /// </summary>
    public void WriteSettings() {
      // Values are copied only after Init has loaded the panel; otherwise the store keeps its
      // current mail settings.
      if (m_initialized) {
        m_settings.SetMailEnabled(m_panel.GetMailEnabled());
        m_settings.SetMailFormat(m_panel.GetMailFormat());
        m_settings.SetMailSubject(m_panel.GetMailSubject());
        m_settings.SetMailSender(m_panel.GetMailSender());
        m_settings.SetMailTemplate(m_panel.GetMailTemplate());
        m_settings.SetMailCopyToHost(m_panel.GetMailCopyToHost());
      }
      // Runs whether or not values were copied. It only ever clears the store's valid flag;
      // nothing here sets it back to true.
      if (!IsValid()) {
        m_settings.SetValid(false);
      }
    }

    /// <summary>
    /// Invoked on any change within the settings. This will trigger the set of valid or not within the base.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HandleChange(object sender, System.EventArgs args) {
      CheckValidation(true);
    }

    /// <summary>
    /// Check if settings are valid and report the validity
    /// </summary>
    protected void CheckValidation(bool silent) {
      // Exceptions thrown by listeners are swallowed so a failing handler cannot break the panel's
      // change event.
      if (OnValidityChanged != null) {
        try {
          OnValidityChanged.Invoke(this, this.IsValid());
        } catch (System.Exception) { /* Ignored */ }
      }
    }


    /// <summary>
    /// Local 'class' logger
    /// </summary>
    private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger("ESC");
  }
}
