namespace Net2ExpoServerMgr.Controller {
  using System.Windows.Forms;
  using App.Settings.Controls;
  using Net2MgrBase.Controller;
  using Caching;

  /// <summary>
  /// Main controller of Net2ExpoServerMgr: the pages in order, the Net2 lists they offer, the "configured" flag on save.
  /// </summary>
  public class MainExpoConfigFormCtrl : MainConfigFormCtrl<SettingsStore, AccessLevelLookup> {
    private BasicSettingsCtrl m_basicCtrl;
    private AccessLevelSettingsCtrl m_accessLevelCtrl;
    private EmailingSettingsCtrl m_emailingCtrl;
    private bool m_net2ListsLoaded;

    protected override void SetupPanels() {
      m_controllers.Add(GetNet2ConnectionController());
      m_basicCtrl = Page(new BasicSettingsCtrl(m_mainForm, m_settings, m_tooltip));
      m_basicCtrl.OnValidityChanged += HandleControllerValidityChanged;
      m_accessLevelCtrl = Page(new AccessLevelSettingsCtrl(m_mainForm, m_settings, m_tooltip));
      m_accessLevelCtrl.OnValidityChanged += HandleControllerValidityChanged;
      Page(new ValidityDurationsCtrl(m_mainForm, m_settings, m_tooltip)).OnValidityChanged += HandleControllerValidityChanged;
      if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0) {
        Page(new PrintingSettingsCtrl(m_mainForm, m_settings, m_tooltip));
      } else {
        // printing stays as saved; the page tells that no printer is installed
        m_settings.SetPrintersChanged(AcuClient.BG.B(m_settings.GetValue(StringTable.Text194(), "false")));
        Page(new NoPrintersCtrl(m_mainForm, m_settings));
      }
      m_controllers.Add(GetMailController());
      m_emailingCtrl = Page(new EmailingSettingsCtrl(m_mainForm, m_settings, m_tooltip));
      m_emailingCtrl.OnValidityChanged += HandleControllerValidityChanged;
      Page(new ClipboardSettingsCtrl(m_mainForm, m_settings, m_tooltip)).OnValidityChanged += HandleControllerValidityChanged;
      m_controllers.Add(GetLicenceController());
      m_controllers.Add(GetServiceController(false));
      m_controllers.Add(GetLogController());
    }

    private T Page<T>(T controller) where T : I_Controller {
      controller.Init();
      m_controllers.Add(controller);
      return controller;
    }

    protected override void BeforeCheckCurentPage(I_Controller controller) {
      if ((controller == m_basicCtrl || controller == m_accessLevelCtrl) && !m_net2ListsLoaded && m_net2.IsConnected) {
        System.Collections.Generic.List<Net2Base.Net2.NameIdItem> levels = m_net2.GetSortedAccessLevels();
        m_basicCtrl.AllAccessLevels = levels;
        m_basicCtrl.AllCardTypes = m_net2.LoadCardTypes();
        m_accessLevelCtrl.AllAccessLevels = levels;
        m_accessLevelCtrl.Init();
        m_net2ListsLoaded = true;
      }
      if (controller == m_accessLevelCtrl) {
        m_accessLevelCtrl.ForcedId = m_basicCtrl.AccessLevelId;
      }
      m_emailingCtrl.WarnEnableMail = !m_mailSettingsController.IsMailEnabled();
    }

    // The service starts only when every page was valid at the last save
    protected override void OnAfterSave() {
      m_emailingCtrl.WarnEnableMail = !m_mailSettingsController.IsMailEnabled();
      m_settings.SetValid(m_controllers.TrueForAll(c => c.IsValid()));
    }
  }
}
