namespace Net2ExpoServerMgr.Controller {
  using System.Linq;

  /// <summary>
  /// Controller of the page of named validity durations offered to the Expo clients.
  /// </summary>
  public class ValidityDurationsCtrl : Net2MgrBase.Controller.I_Controller {
    public event Net2MgrBase.Controller.BoolValueChangeHandler OnValidityChanged;

    private App.Settings.Controls.ValidityDurationSettings m_panel;
    private App.Settings.Controls.SettingsStore m_settings;

    public bool MustBeConcealed { get; set; }

    public ValidityDurationsCtrl(System.Windows.Forms.Form baseForm, App.Settings.Controls.SettingsStore settings, System.Windows.Forms.ToolTip tooltip) {
      m_settings = settings;
      m_panel = new App.Settings.Controls.ValidityDurationSettings(tooltip);
      m_panel.ValidityChanged = (s, e) => OnValidityChanged?.Invoke(this, IsValid());
      baseForm.Controls.Add(m_panel);
      m_panel.Location = new System.Drawing.Point(38, 68);
      m_panel.Visible = false;
    }

    public void Init() {
      m_panel.SetDurations(m_settings.GetValidityDurations());
    }

    public void Activate() {
      m_panel.Visible = true;
    }

    public void DeActivate() {
      m_panel.Visible = false;
    }

    // every duration needs a name
    public bool IsValid() {
      return m_panel.GetDurations().All(d => !string.IsNullOrWhiteSpace(d.Name));
    }

    public bool IsChanged() {
      return Text(m_panel.GetDurations()) != Text(m_settings.GetValidityDurations());
    }

    public void WriteSettings() {
      m_settings.SetValidityDurations(m_panel.GetDurations());
    }

    private static string Text(System.Collections.Generic.List<Net2Base.Net2.NameIdItem> durations) {
      return string.Join("\n", durations.Select(d => d.Name + "=" + d.Id));
    }
  }
}
