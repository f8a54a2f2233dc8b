namespace Net2ExpoServerMgr.Controller {
  using System.Collections.Generic;
  using System.Windows.Forms;
  using Caching;

  /// <summary>
  /// Controller of the printing page: each field holds the service setting of its key (Caching.StringTable of the service).
  /// </summary>
  public class PrintingSettingsCtrl : Net2MgrBase.Controller.I_Controller {
    private App.Settings.Controls.PrintingSettingsPanel m_panel;
    private App.Settings.Controls.SettingsStore m_settings;
    private readonly Dictionary<Control, string[]> m_keys = new Dictionary<Control, string[]>();

    public bool MustBeConcealed { get; set; }

    public PrintingSettingsCtrl(Form baseForm, App.Settings.Controls.SettingsStore settings, ToolTip tooltip) {
      m_settings = settings;
      m_panel = new App.Settings.Controls.PrintingSettingsPanel(tooltip);
      baseForm.Controls.Add(m_panel);
      m_panel.Location = new System.Drawing.Point(38, 68);
      m_panel.Visible = false;
      // control => key, default
      m_keys[m_panel.chkAllowed] = new[] { StringTable.Text194(), "false" };
      m_keys[m_panel.cmbPrinter] = new[] { StringTable.Text195(), StringTable.Text196() };
      m_keys[m_panel.cmbPaper] = new[] { StringTable.Text197(), StringTable.Text198() };
      m_keys[m_panel.numLeft] = new[] { StringTable.Text199(), "0" };
      m_keys[m_panel.numRight] = new[] { StringTable.Text200(), "0" };
      m_keys[m_panel.numTop] = new[] { StringTable.Text201(), "0" };
      m_keys[m_panel.numBottom] = new[] { StringTable.Text202(), "0" };
      m_keys[m_panel.chkLandscape] = new[] { StringTable.Text203(), "false" };
      m_keys[m_panel.chkPeriodSelection] = new[] { StringTable.Text204(), "false" };
      m_keys[m_panel.txtFont] = new[] { StringTable.Text205(), StringTable.Text206() };
      m_keys[m_panel.txtText] = new[] { StringTable.Text207(), StringTable.Text208() };
      m_keys[m_panel.numCodeScale] = new[] { StringTable.Text209(), "100" };
      m_keys[m_panel.txtUser] = new[] { StringTable.Text210(), "" };
      m_keys[m_panel.txtPassword] = new[] { StringTable.Text211(), "" };
    }

    public void Init() {
      foreach (KeyValuePair<Control, string[]> field in m_keys) {
        string value = m_settings.GetValue(field.Value[0], field.Value[1]);
        if (field.Key is CheckBox) {
          ((CheckBox)field.Key).Checked = AcuClient.BG.B(value);
        } else if (field.Key is NumericUpDown) {
          ((NumericUpDown)field.Key).Value = decimal.Parse(value);
        } else {
          field.Key.Text = value;
        }
      }
    }

    public void Activate() {
      m_panel.Visible = true;
    }

    public void DeActivate() {
      m_panel.Visible = false;
    }

    public bool IsValid() {
      return true;
    }

    public bool IsChanged() {
      foreach (KeyValuePair<Control, string[]> field in m_keys) {
        if (Value(field.Key) != m_settings.GetValue(field.Value[0], field.Value[1])) {
          return true;
        }
      }
      return false;
    }

    public void WriteSettings() {
      foreach (KeyValuePair<Control, string[]> field in m_keys) {
        m_settings.A(field.Value[0], Value(field.Key));
      }
    }

    private static string Value(Control field) {
      if (field is CheckBox) {
        return ((CheckBox)field).Checked ? "true" : "false";
      }
      if (field is NumericUpDown) {
        return ((int)((NumericUpDown)field).Value).ToString();
      }
      return field.Text;
    }
  }
}
