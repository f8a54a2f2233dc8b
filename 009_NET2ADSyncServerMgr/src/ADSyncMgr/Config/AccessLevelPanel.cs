/*
 * Provides a settings panel for choosing global or individual access levels and, for individual
 * ones, one of two compare modes. The constructor builds the controls, then replaces their texts
 * with localized resources and puts one shared tooltip on the compare-mode labels and buttons.
 * When the global button's state changes, the compare-mode panel is enabled only for the
 * individual choice, and ChangeHandler is raised with true for global or false otherwise.
 */
namespace ADSync.Config
{
  using System;
  using System.Windows.Forms;
  using StringTables;

  public partial class AccessLevelPanel : UserControl
  {
    private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(StringPool.GetString155());

    public AccessLevelPanel(ToolTip tip)
    {
      //
      // Required for Windows Form Designer support
      //
      this.InitializeComponent(); InitializeTexts(tip);
    }

    private void InitializeTexts(ToolTip tip)
    {
      labelHeader.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.hdrAlDeployment;
      groupBoxAccessLevelSelection.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.gbxAccessLevelSelection;
      radioButtonGlobalAccessLevels.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rbGlobalAccessLevels;
      radioButtonIndividualAccessLevels.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rbIndividualAccessLevels;

      labelCheckHash.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.lblCheckHash;
      labelCheckAccessLevel.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.lblCheckAccessLevel;

      tip.SetToolTip(labelCheckAccessLevel, Net2ADSyncServerMgr.Resources.ADGeneric_lang.compareHashOrAccessLevelsTT);
      tip.SetToolTip(radioButtonDiff, Net2ADSyncServerMgr.Resources.ADGeneric_lang.compareHashOrAccessLevelsTT);
      tip.SetToolTip(labelCheckHash, Net2ADSyncServerMgr.Resources.ADGeneric_lang.compareHashOrAccessLevelsTT);
      tip.SetToolTip(radioButtonHash, Net2ADSyncServerMgr.Resources.ADGeneric_lang.compareHashOrAccessLevelsTT);
    }

    private void labelCheckAccessLevel_Click(object sender, System.EventArgs e)
    {
      // Clicking this label toggles the pair rather than selecting its own button: if Diff is
      // checked, Hash becomes checked, and otherwise Diff does.
      if (radioButtonDiff.Checked)
      {
        radioButtonDiff.Checked = false;
        radioButtonHash.Checked = true;
      }
      else
      {
        radioButtonDiff.Checked = true;
        radioButtonHash.Checked = false;
      }

    }

    private void labelCheckHash_Click(object sender, System.EventArgs e)
    {
      // Same toggle as the other label, checked from the Hash side, so clicking either label swaps
      // the current compare mode.
      if (radioButtonHash.Checked)
      {
        radioButtonDiff.Checked = true;
        radioButtonHash.Checked = false;
      }
      else
      {
        radioButtonDiff.Checked = false;
        radioButtonHash.Checked = true;
      }
    }

    private void radioButtonGlobalAccessLevels_CheckedChanged(object sender, System.EventArgs e)
    {
      // This handler fires on both check and uncheck, so picking the individual button also lands
      // here, in the else branch.
      if (radioButtonGlobalAccessLevels.Checked)
      {
        panelCompareMode.Enabled = false;
        ChangeHandler?.Invoke(this, true);
      }
      else
      {
        panelCompareMode.Enabled = true;
        ChangeHandler?.Invoke(this, false);
      }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The components container is only disposed when it exists.
      if (disposing && (components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
