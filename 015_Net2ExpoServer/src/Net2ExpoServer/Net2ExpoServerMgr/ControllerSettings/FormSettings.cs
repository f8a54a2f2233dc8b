namespace Net2ExpoServerMgr.Controller {
  /// <summary>
  /// Class representing the controller for the BasicSettingsCtrl class.
  /// </summary>
  public class BasicSettingsCtrl : Net2MgrBase.Controller.I_Controller {
    /// <summary>
    /// Event included as part of the I_Controller interface
    /// </summary>
    public event Net2MgrBase.Controller.BoolValueChangeHandler OnValidityChanged;

    /// <summary>
    /// The Main FormSettings displayed parent panel
    /// </summary>
    private App.Settings.Controls.BasicSettingsPanel m_panel;
    /// <summary>
    /// Reference of the settings
    /// </summary>
    private App.Settings.Controls.SettingsStore m_settings;
    /// <summary>
    /// Fixed URL protocol
    /// </summary>
    private const string PROTOCOL = "HTTPS";

    /// <summary>
    /// Property to set the complete set of AccessLevels (NameIdItem)
    /// </summary>
    public System.Collections.Generic.List<Net2Base.Net2.NameIdItem> AllAccessLevels {
      set {
        m_panel.SetAccessLevels(value);
      }
    }

    /// <summary>
    /// Property to set the complete set of CardTypes (NameIdItem)
    /// </summary>
    public System.Collections.Generic.List<Net2Base.Net2.NameIdItem> AllCardTypes {
      set {
        m_panel.SetCardTypes(value);
      }
    }

    public bool MustBeConcealed { get; set; }

    /// <summary>
    /// Class constructor
    /// </summary>
    /// <param name="baseForm">The parent form we show on</param>
    /// <param name="settings">The initial settings object</param>
    public BasicSettingsCtrl(System.Windows.Forms.Form baseForm, App.Settings.Controls.SettingsStore settings, System.Windows.Forms.ToolTip tooltip) {
      // Store base settings
      m_settings = settings;

      // Create settings panel
      m_panel = new App.Settings.Controls.BasicSettingsPanel(tooltip);

      // Add change events in function of anything changed
      m_panel.ValueChanged = new System.EventHandler(HandleChange);

      // Add panel to control
      baseForm.Controls.Add(m_panel);
      m_panel.Location = new System.Drawing.Point(38, 68);
      m_panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
          | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      m_panel.Visible = false;

      // Set max. validity duration to 24 hours
      m_panel.SetMaxValidityDuration(1440);
    }

    public int AccessLevelId {
      get { return m_panel.GetAccessLevelId(); }
    }

    public bool IsValidityDurationEnabled {
      // A duration of zero or less counts as disabled.
      get { return m_panel.GetValidityDuration() > 0; }
    }

    /// <summary>
    /// Write settings from panel to config object
    /// </summary>
    public void WriteSettings() {
      // Retrieve previous port
      int previousPort = m_settings.GetPort();

      // The previous port was read before SetPort below so its ACL can still be removed once the
      // store holds the new port. The firewall and ACL steps that follow use the new port.
      m_settings.SetDepartment(m_panel.GetDepartment());
      m_settings.SetAccessLevelId(m_panel.GetAccessLevelId());
      m_settings.SetCardType(m_panel.GetCardType());
      m_settings.SetOneTimeAccess(m_panel.GetOneTimeAccess());
      m_settings.SetValidityDuration(m_panel.GetValidityDuration());
      m_settings.SetCodeUsePin(m_panel.GetCodeUsePin());
      m_settings.SetDateFormat(m_panel.GetDateFormat());
      m_settings.SetCardRangeStart(m_panel.GetCardRangeStart());
      m_settings.SetCardRangeEnd(m_panel.GetCardRangeEnd());
      m_settings.SetPort(m_panel.GetPort());
      m_settings.SetClientSecret(m_panel.GetClientSecret());
      m_settings.SetCheckInterval(m_panel.GetCheckInterval());

      // Add firewall rule for application
      ConfigureFirewall(m_settings.GetPort());

      // Delete ACL previously configured
      DeleteACL(previousPort);
      // Set new ACL
      SetACL(m_settings.GetPort());
    }

    /// <summary>
    /// Initializes the control
    /// </summary>
    public void Init() {
      m_panel.SetDepartment(m_settings.GetDepartment());
      m_panel.SetAccessLevelId(m_settings.GetAccessLevelId());
      m_panel.SetCardType(m_settings.GetCardType());
      m_panel.SetOneTimeAccess(m_settings.GetOneTimeAccess());
      m_panel.SetValidityDuration(m_settings.GetValidityDuration());
      m_panel.SetCodeUsePin(m_settings.GetCodeUsePin());
      m_panel.SetDateFormat(m_settings.GetDateFormat());
      m_panel.SetCardRangeStart(m_settings.GetCardRangeStart());
      m_panel.SetCardRangeEnd(m_settings.GetCardRangeEnd());
      m_panel.SetPort(m_settings.GetPort());
      m_panel.SetClientSecret(m_settings.GetClientSecret());
      m_panel.SetCheckInterval(m_settings.GetCheckInterval());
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
    /// Checks if the form has valid settings
    /// </summary>
    /// <returns>Validity flag</returns>
    public bool IsValid() {
      bool valid = true;

      // Invalid when any of these holds: a blank department, access level id 0, a card range
      // spanning fewer than 250 numbers, or a client secret that is blank or not exactly 36
      // characters. Example: start 1000 and end 1249 differ by 249 and pass; end 1248 fails.
      if (string.IsNullOrWhiteSpace(m_panel.GetDepartment()) ||
          m_panel.GetAccessLevelId() == 0 ||
          (m_panel.GetCardRangeEnd() - m_panel.GetCardRangeStart()) < 249 ||
          string.IsNullOrWhiteSpace(m_panel.GetClientSecret()) ||
          m_panel.GetClientSecret().Length != 36) {
        valid = false;
      }

      return valid;
    }

    /// <summary>
    /// Checks if the form's settings have changed compared to the configuration
    /// </summary>
    /// <returns>Changed flag</returns>
    public bool IsChanged() {
      // Compared field by field against the store with !=, so strings compare by value. The same
      // twelve fields are copied in Init and WriteSettings and must be kept in step here.
      return (m_panel.GetDepartment() != m_settings.GetDepartment() ||
          m_panel.GetAccessLevelId() != m_settings.GetAccessLevelId() ||
          m_panel.GetCardType() != m_settings.GetCardType() ||
          m_panel.GetOneTimeAccess() != m_settings.GetOneTimeAccess() ||
          m_panel.GetValidityDuration() != m_settings.GetValidityDuration() ||
          m_panel.GetCodeUsePin() != m_settings.GetCodeUsePin() ||
          m_panel.GetDateFormat() != m_settings.GetDateFormat() ||
          m_panel.GetCardRangeStart() != m_settings.GetCardRangeStart() ||
          m_panel.GetCardRangeEnd() != m_settings.GetCardRangeEnd() ||
          m_panel.GetPort() != m_settings.GetPort() ||
          m_panel.GetClientSecret() != m_settings.GetClientSecret() ||
          m_panel.GetCheckInterval() != m_settings.GetCheckInterval());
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
    /// Replaces the inbound TCP rule for the server executable, which is expected beside this
    /// assembly as Net2ExpoServer.exe. Failure is logged and shown as a warning but not thrown, so
    /// WriteSettings carries on to the ACL steps.
    /// </summary>
    private void ConfigureFirewall(int port) {
      string appName = "Net2ExpoServer";
      // CodeBase is a file URI. The path is unescaped so that, for example, %20 becomes a space
      // before it is used as a file path.
      System.UriBuilder uri = new System.UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
      string path = System.IO.Path.Combine(
          System.IO.Path.GetDirectoryName(System.Uri.UnescapeDataString(uri.Path)),
          $"{appName}.exe");
      string name = $"{appName} In";
      NetworkUtils.Firewall firewall = new NetworkUtils.Firewall();
      m_logger.DebugFormat("Adding firewall rule '{0}': TCP Port '{1}', path '{2}'.", name, port, path);
      // Removing by name first keeps a single rule named "Net2ExpoServer In" however often
      // settings are saved.
      firewall.RemoveRule(name); // Remove any existing rules
      bool success = firewall.AddInBoundRule(name, NetworkUtils.Firewall.Protocol.TCP, port.ToString(), "", path, false);
      if (!success) {
        m_logger.ErrorFormat("Configuring firewall failed: {0}", firewall.LastError);
        System.Windows.Forms.MessageBox.Show(Net2ExpoServerMgr.Resources.Lang.configFirewallFailed + " " + firewall.LastError, Net2ExpoServerMgr.Resources.Lang.error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
      }
    }

    /// <summary>
    /// A non-zero netsh result is turned into an exception so it takes the same path as a thrown
    /// error. Either way it is only logged as a warning and never stops SetACL from running.
    /// </summary>
    private void DeleteACL(int port) {
      string address = GetACLAddress(port);
      m_logger.DebugFormat("Deleting ACL for '{0}'", address);
      try {
        int retVal = NetshHelper.DeleteWebServiceAddress(address);
        if (retVal != 0) {
          throw new System.Exception(string.Format(Net2ExpoServerMgr.Resources.Lang.netshResult, retVal));
        }
      } catch (System.Exception e) {
        m_logger.WarnFormat("Deleting ACL failed: {0}", e.Message);
      }
    }

    /// <summary>
    /// Unlike DeleteACL, a failure here is also shown to the user; non-zero results and exceptions
    /// both end in the message box.
    /// </summary>
    private void SetACL(int port) {
      string address = GetACLAddress(port);
      m_logger.DebugFormat("Setting ACL for '{0}'", address);
      try {
        int retVal = NetshHelper.AddWebServiceAddress(address);
        if (retVal != 0) {
          throw new System.Exception(string.Format(Net2ExpoServerMgr.Resources.Lang.netshResult, retVal));
        }
      } catch (System.Exception e) {
        m_logger.ErrorFormat("Setting ACL failed: {0}", e.Message);
        System.Windows.Forms.MessageBox.Show(Net2ExpoServerMgr.Resources.Lang.setACLFailed + " " + e.Message, Net2ExpoServerMgr.Resources.Lang.error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
      }
    }

    private string GetACLAddress(int port) {
      return string.Format("{0}://+:{1}/", PROTOCOL, port);
    }

    /// <summary>
    /// Invoked on any change within the settings. This will trigger the set of valid or not within the base.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HandleChange(object sender, System.EventArgs e) {
      // Raised with the current IsValid result, both on panel edits and once from Init.
      if (OnValidityChanged != null) {
        OnValidityChanged.Invoke(this, this.IsValid());
      }
    }

    /// <summary>
    /// Local 'class' logger
    /// </summary>
    private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger("BasicSettingsCtrl");
  }
}
