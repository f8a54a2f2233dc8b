namespace Net2ExpoServerMgr.Controller {
  /// <summary>
  /// Class representing the controller for the settings panel for displaying no printers
  /// </summary>
  class NoPrintersCtrl : Net2MgrBase.Controller.I_Controller {
    /// <summary>
    /// The Main printing settings panel
    /// </summary>
    private App.Settings.Controls.PrintingSettingsPanel m_panel;
    /// <summary>
    /// Reference of the settings
    /// </summary>
    private App.Settings.Controls.SettingsStore m_settings;

    public bool MustBeConcealed { get; set; }

    /// <summary>
    /// Class constructor
    /// </summary>
    /// <param name="baseForm">The parent form we show on</param>
    /// <param name="settings">The initial settings object</param>
    public NoPrintersCtrl(System.Windows.Forms.Form baseForm, App.Settings.Controls.SettingsStore settings) {
      // Store base settings
      m_settings = settings;

      // Create settings panel
      m_panel = new App.Settings.Controls.PrintingSettingsPanel();

      // Add panel to control
      baseForm.Controls.Add(m_panel);
    }

    /// <summary>
    /// Activates the form
    /// </summary>
    public void Activate() {
      m_panel.Visible = true;
    }

    /// <summary>
    /// DeActivates the form
    /// </summary>
    public void DeActivate() {
      m_panel.Visible = false;
    }

    /// <summary>
    /// Initializes the control
    /// </summary>
    public void Init() {
      // Layout is applied here rather than in the constructor. The panel joins the form at
      // construction but is only positioned and anchored to stretch with the form once Init runs.
      m_panel.Location = new System.Drawing.Point(38, 68);
      m_panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
          | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      m_panel.Visible = false;
    }

    /// <summary>
    /// Checks if the form's settings have changed compared to the configuration
    /// </summary>
    /// <returns>Changed flag</returns>
    public bool IsChanged() {
      // The change state lives in the store's printers flag, not in panel values. WriteSettings
      // clears that flag, so this reports false after a write until the store sets it again.
      return m_settings.GetPrintersChanged();
    }

    /// <summary>
    /// Checks if the form has valid settings
    /// </summary>
    /// <returns>Validity flag</returns>
    public bool IsValid() {
      // Always valid
      return true;
    }

    /// <summary>
    /// Write settings from panel to config object
    /// </summary>
    public void WriteSettings() {
      // No additional data to write
      m_settings.SetPrintersChanged(false);
    }
  }
}
