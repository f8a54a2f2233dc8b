namespace Net2ExpoServerMgr.Controller {
  /// <summary>
  /// Class representing the controller for the AccessLevelSettingsCtrl class.
  /// </summary>
  public class AccessLevelSettingsCtrl : Net2MgrBase.Controller.I_Controller {
    /// <summary>
    /// Event included as part of the I_Controller interface
    /// </summary>
    public event Net2MgrBase.Controller.BoolValueChangeHandler OnValidityChanged;

    /// <summary>
    /// The Main AccessLevelSettings displayed parent panel
    /// </summary>
    private App.Settings.Controls.AccessLevelSettings m_panel;
    /// <summary>
    /// Reference of the settings
    /// </summary>
    private App.Settings.Controls.SettingsStore m_settings;

    /// <summary>
    /// Property to set the complete set of AccessLevels (NameIdItem)
    /// </summary>
    public System.Collections.Generic.List<Net2Base.Net2.NameIdItem> AllAccessLevels {
      set {
        // Supplies the full list to choose from; the checked selection is applied separately in
        // Init from the stored ids.
        m_panel.SetAccessLevels(value);
      }
    }

    public bool MustBeConcealed { get; set; }

    /// <summary>
    /// Class constructor
    /// </summary>
    /// <param name="baseForm">The parent form we show on</param>
    /// <param name="settings">The initial settings object</param>
    public AccessLevelSettingsCtrl(System.Windows.Forms.Form baseForm, App.Settings.Controls.SettingsStore settings, System.Windows.Forms.ToolTip tooltip) {
      // Store base settings
      m_settings = settings;

      // Create settings panel
      m_panel = new App.Settings.Controls.AccessLevelSettings(tooltip);

      // Add change events in function of anything changed
      m_panel.SelectionChanged = new System.EventHandler(HandleChange);

      // Add panel to control
      baseForm.Controls.Add(m_panel);
      m_panel.Location = new System.Drawing.Point(38, 68);
      m_panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
          | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      m_panel.Visible = false;
    }

    /// <summary>
    /// Write settings from panel to config object
    /// </summary>
    public void WriteSettings() {
      m_settings.SetAccessLevelIds(m_panel.GetCheckedIds());
    }

    /// <summary>
    /// Initializes the control
    /// </summary>
    public void Init() {
      // Restores the stored selection before validity is reported below.
      m_panel.SetCheckedIds(m_settings.GetAccessLevelIds());

      // Show initial validity and support enabling & disabling of OK button
      this.HandleChange(this, System.EventArgs.Empty);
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
    /// Property to set the Id for this AccessLevelCtrl setting
    /// </summary>
    public int ForcedId {
      set {
        // Passed straight to the panel; this controller keeps no copy of the forced id.
        m_panel.SetFixedLevel(value);
      }
    }

    /// <summary>
    /// Checks if the form has valid settings
    /// </summary>
    /// <returns>Validity flag</returns>
    public bool IsValid() {
      // Valid
      return true;
    }

    /// <summary>
    /// Checks if the form's settings have changed compared to the configuration
    /// </summary>
    /// <returns>Changed flag</returns>
    public bool IsChanged() {
      // Obtain currently set AccessLevel Ids
      System.Collections.Generic.List<int> currentAccLvlIds = m_settings.GetAccessLevelIds();
      // Obtain panels AccessLevel Ids
      System.Collections.Generic.List<int> newAccLvlIds = m_panel.GetCheckedIds();
      // Both lists missing counts as unchanged.
      if (newAccLvlIds == null && currentAccLvlIds == null) {
        return false;
      }
      // Exactly one list missing, or differing counts, is a change. The null tests come first so
      // Count is only read when both lists exist.
      if ((newAccLvlIds == null && currentAccLvlIds != null)
          || (newAccLvlIds != null && currentAccLvlIds == null)
          || newAccLvlIds.Count != currentAccLvlIds.Count) {
        return true;
      }
      // Lists with the same count are compared as comma-joined text, so they match only with the
      // same ids in the same order. The panel list is sorted first: a panel list of [3, 1] becomes
      // "1,3", which matches a stored "1,3" but not "3,1".
      string currentAccLvlIdStr = string.Join(",", currentAccLvlIds);
      newAccLvlIds.Sort(); // Sorting allows for reordering of set AccessLevel Ids
      string newAccLvlIdstr = string.Join(",", newAccLvlIds);

      return !string.Equals(currentAccLvlIdStr, newAccLvlIdstr);
    }

    /// <summary>
    /// Marks the settings object as invalid
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event arguments</param>
    protected void HandleValidation(object sender, System.EventArgs e) {
      m_settings.Invalidate();
    }

    /// <summary>
    /// Invoked on any change within the settings. This will trigger the set of valid or not within the base.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HandleChange(object sender, System.EventArgs e) {
      // Nothing is raised when no listener is attached. The reported value is always true because
      // IsValid always returns true.
      if (OnValidityChanged != null) {
        OnValidityChanged.Invoke(this, this.IsValid());
      }
    }

    /// <summary>
    /// Local 'class' logger
    /// </summary>
    private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger("AccessLevelSettingsCtrl");
  }
}
