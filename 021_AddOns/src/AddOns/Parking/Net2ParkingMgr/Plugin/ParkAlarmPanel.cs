/*
 * Builds a scrollable list of groups, one per distinct A() value of the given Department keys,
 * where each reader row pairs a combo of I/O entries with four action radio buttons.
 * LoadControllers rebuilds everything, records each group in readerGroups and wires every combo
 * and radio to two shared handlers. SetSelectedReader and the Get methods look rows up in
 * readerGroups, so they only find rows built by the last load. The isLoading flag, shared by
 * LoadControllers and both handlers, holds back per-control Changed events during a rebuild, so
 * listeners see just the single Changed raised at its end.
 */
using App.Localization;
using Net2Base.DAO;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;



namespace ParkingControls
{
  /// <summary>
  /// Assigns I/O board entries to the readers of each department.
  /// </summary>
  public class ControllerPanel : UserControl
  {
    //member variables
    public event EventHandler Changed;
    /// <summary>
    /// True only while LoadControllers rebuilds the rows; both handlers check it, so selecting
    /// index 0 on each new combo does not raise Changed once per row.
    /// </summary>
    bool isLoading = false;
    /// <summary>
    /// Maps each department's A() value to the builder holding its reader rows; filled by
    /// LoadControllers and read by every lookup method, which returns its not-found value for keys
    /// missing here.
    /// </summary>
    Dictionary<int, ReaderGroupBuilder> readerGroups;

    private System.ComponentModel.IContainer components;
    private Panel pnlMain;
    private Label lblHdr;
    private GroupBox gbControllers;
    private Panel pnl_DisplayControllers;
    private Label lblNoIoModules;

    public ControllerPanel(ToolTip tt)
    {
      DoubleBuffered = true;

      readerGroups = new Dictionary<int, ReaderGroupBuilder>();

      InitializeComponent();

      // Must follow InitializeComponent, whose designer texts it replaces with the localized
      // header and no-modules message.
      Init(tt);
    }

    private void Init(ToolTip tt)
    {
      lblHdr.Text = Net2ParkingMgr.Resources.Lang.depIoRelHdr;

      lblNoIoModules.Text = Net2ParkingMgr.Resources.Lang.noIOModules;
    }

    public void LoadControllers(Dictionary<Department, Dictionary<int, DeviceRecord>> peripheralDoors, List<a.ComboItem> ioDevices)
    {
      //bugfix for UTC-5: do not show if no IO modules; we need at least one additional entry (besides NOT USED)
      if (ioDevices.Count <= 1)
      {
        // With one or no entries the method returns before touching readerGroups or the existing
        // rows; it only shows the message.
        lblNoIoModules.Visible = true;
        return;
      }

      isLoading = true;
      // This also removes lblNoIoModules, which InitializeComponent made a child of this panel.
      pnl_DisplayControllers.Controls.Clear();
      Application.DoEvents(); //bugfix: must force re-draw otherwise control might overlap title label!
      pnl_DisplayControllers.SuspendLayout();

      readerGroups.Clear();
      int top = 0;
      // Leaves 4 px for borders; at the designer width of 566 each group is 562 wide.
      int peripheralWidth = pnl_DisplayControllers.Width - 4;
      foreach (KeyValuePair<Department, Dictionary<int, DeviceRecord>> peripheral in peripheralDoors)
      {
        // Departments sharing an A() value get only the first group; later ones are skipped, so
        // Dictionary.Add below never sees a duplicate key.
        if (readerGroups.ContainsKey(peripheral.Key.A()))
        {
          continue;
        }
        //peripheral is parent object for doors
        ReaderGroupBuilder panelPeripheral = new ReaderGroupBuilder(peripheral.Key.B());
        readerGroups.Add(peripheral.Key.A(), panelPeripheral);
        // The next group's top is BuildGroup's return value plus a 10 px gap, e.g. a return of 84
        // at top 0 puts the next group at 94.
        top += panelPeripheral.BuildGroup(pnl_DisplayControllers, peripheral.Key.B(), peripheral.Value, ioDevices, top, peripheralWidth) + 10;

        foreach (KeyValuePair<string, ReaderRow> pair in panelPeripheral.GetRows())
        {
          //door leave
          pair.Value.GetEntryCombo().Leave += ModuleSetting_leave;
          //door selection change
          pair.Value.GetEntryCombo().SelectedIndexChanged += ModuleSetting_leave;
          //door alarm action change
          for (int i = 0; i < 4; i++)
          {
            pair.Value.RadioButtons[i].CheckedChanged += IoRelayActionPanel_Changed;
          }

          if (pair.Value.GetEntryCombo().Items.Count > 0)
          {
            // Moving from no selection to index 0 fires SelectedIndexChanged, so
            // ModuleSetting_leave runs for each new row while isLoading keeps it from raising
            // Changed.
            pair.Value.GetEntryCombo().SelectedIndex = 0;
          }
        }
      }
      pnl_DisplayControllers.ResumeLayout();
      isLoading = false;

      //fire event changed
      if (Changed != null)
      {
        // Raised once per load that gets past the module check, with EventArgs.Empty, even when no
        // group was built.
        Changed(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Selects the first combo entry whose B() result equals ioAddress, falling back to index 0
    /// when none matches, then passes actionId to the row's SelectRadio. An unknown peripheralId or
    /// reader name does nothing.
    /// </summary>
    public void SetSelectedReader(int peripheralId, string doorReaderName, string ioAddress, int actionId)
    {
      if (readerGroups.ContainsKey(peripheralId))
      {
        ReaderGroupBuilder panelPeripheral = readerGroups[peripheralId];
        if (panelPeripheral.GetRows().ContainsKey(doorReaderName))
        {
          int index = 0;
          int selectedIndex = 0;
          foreach (object o in panelPeripheral.GetRows()[doorReaderName].GetEntryCombo().Items)
          {
            if (((a.ComboItem)o).B().Equals(ioAddress))
            {
              selectedIndex = index;
              break;
            }
            index++;
          }
          // The combo is set before the radio: an index change to 0 runs ModuleSetting_leave,
          // which clears the radios, so the reverse order would lose actionId.
          panelPeripheral.GetRows()[doorReaderName].GetEntryCombo().SelectedIndex = selectedIndex;
          panelPeripheral.GetRows()[doorReaderName].SelectRadio(actionId);
        }
      }
    }

    /// <summary>
    /// Returns the B() result of the selected entry, the StringTable.GetString65 string when
    /// nothing is selected, or null when the key or reader name is unknown.
    /// </summary>
    public string GetSelectedReaderName(int peripheralId, string doorReaderName)
    {
      if (readerGroups.ContainsKey(peripheralId))
      {
        ReaderGroupBuilder panelPeripheral = readerGroups[peripheralId];
        if (panelPeripheral.GetRows().ContainsKey(doorReaderName))
        {
          a.ComboItem selectedDevice = (a.ComboItem)panelPeripheral.GetRows()[doorReaderName].GetEntryCombo().SelectedItem;
          if (selectedDevice == null)
          {
            return StringTable.GetString65();
          }
          return selectedDevice.B();
        }
      }
      return null;
    }

    /// <summary>
    /// Returns the row's GetSelectedRadio result, or -1 when the department key or reader name is
    /// unknown.
    /// </summary>
    public int GetSelectedIndex(int peripheralId, string doorReaderName)
    {
      if (readerGroups.ContainsKey(peripheralId))
      {
        ReaderGroupBuilder panelPeripheral = readerGroups[peripheralId];
        if (panelPeripheral.GetRows().ContainsKey(doorReaderName))
        {
          return panelPeripheral.GetRows()[doorReaderName].GetSelectedRadio();
        }
      }
      return -1;
    }

    //!event changed when I/O module changed
    void ModuleSetting_leave(object sender, EventArgs e)
    {
      //check if module is selected
      foreach (KeyValuePair<int, ReaderGroupBuilder> pair in readerGroups)
      {
        // The handler is shared by all combos, so it searches every row of every group for the
        // combo that raised the event.
        foreach (KeyValuePair<string, ReaderRow> pair2 in pair.Value.GetRows())
        {
          if (pair2.Value.GetEntryCombo() == sender)
          {
            //enable/disable action area
            bool isUsed = pair2.Value.GetEntryCombo().SelectedIndex != 0;
            // Index 0 counts as unused: the action radios are disabled and unchecked, so an unused
            // row reports no action.
            pair2.Value.RadioPanel.Enabled = isUsed;
            if (!isUsed)
            {
              //call event when unchecking is done within panel
              pair2.Value.ClearRadios();
            }

            //fire event changed
            if (Changed != null && !isLoading)
            {
              // Passes the original EventArgs through.
              Changed(this, e);
            }
            // Each combo belongs to one row, so the search stops at the first match.
            return;
          }
        }
      }
    }

    //!radio button selected for actions
    void IoRelayActionPanel_Changed(object sender, EventArgs e)
    {
      //fire event changed
      if (Changed != null && !isLoading)
      {
        // Runs on every CheckedChanged, for unchecking as well as checking.
        Changed(this, e);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-style layout; control names come from StringTable, and Init later replaces the
    /// header and no-modules texts set here.
    /// </summary>
    private void InitializeComponent()
    {
      pnlMain = new Panel();
      gbControllers = new GroupBox();
      pnl_DisplayControllers = new Panel();
      lblNoIoModules = new Label();
      lblHdr = new Label();
      pnlMain.SuspendLayout();
      gbControllers.SuspendLayout();
      pnl_DisplayControllers.SuspendLayout();
      SuspendLayout();
      //
      // pnlMain
      //
      pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      pnlMain.BackColor = SystemColors.Control;
      pnlMain.Controls.Add(gbControllers);
      pnlMain.Controls.Add(lblHdr);
      pnlMain.Font = new Font(StringTable.GetString18(), 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      pnlMain.Location = new Point(0, 0);
      pnlMain.Name = StringTable.GetString66();
      pnlMain.Size = new Size(574, 388);
      pnlMain.TabIndex = 45;
      //
      // gbControllers
      //
      gbControllers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      gbControllers.Controls.Add(pnl_DisplayControllers);
      gbControllers.Location = new Point(3, 44);
      gbControllers.Name = StringTable.GetString20();
      gbControllers.Size = new Size(568, 341);
      gbControllers.TabIndex = 110;
      gbControllers.TabStop = false;
      //
      // pnl_DisplayControllers
      //
      pnl_DisplayControllers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      pnl_DisplayControllers.AutoScroll = true;
      pnl_DisplayControllers.BackColor = SystemColors.ControlDark;
      pnl_DisplayControllers.Controls.Add(lblNoIoModules);
      pnl_DisplayControllers.Location = new Point(1, 14);
      pnl_DisplayControllers.Name = StringTable.GetString73();
      pnl_DisplayControllers.Size = new Size(566, 325);
      pnl_DisplayControllers.TabIndex = 111;
      //
      // lblNoIoModules
      //
      lblNoIoModules.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      lblNoIoModules.Location = new Point(119, 134);
      lblNoIoModules.Name = StringTable.GetString98();
      lblNoIoModules.Size = new Size(331, 23);
      lblNoIoModules.TabIndex = 0;
      lblNoIoModules.Text = StringTable.GetString99();
      lblNoIoModules.TextAlign = ContentAlignment.MiddleCenter;
      //
      // lblHdr
      //
      lblHdr.AutoSize = true;
      lblHdr.Font = new Font(StringTable.GetString18(), 26.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      lblHdr.Location = new Point(12, 4);
      lblHdr.Name = StringTable.GetString49();
      lblHdr.Size = new Size(440, 42);
      lblHdr.TabIndex = 60;
      lblHdr.Text = StringTable.GetString100();
      //
      // ControllerPanel
      //
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(pnlMain);
      Name = StringTable.GetString101();
      Size = new Size(574, 388);
      pnlMain.ResumeLayout(false);
      pnlMain.PerformLayout();
      gbControllers.ResumeLayout(false);
      pnl_DisplayControllers.ResumeLayout(false);
      ResumeLayout(false);
    }
  }
}
