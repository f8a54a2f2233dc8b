/*
 * Shows one section per detection loop that uses at least one direction, letting each loop reader
 * be paired with an I/O entry and one of four actions, and answers queries by door name and reader
 * name. LoadDoors rebuilds every section through DoorSection.BuildSection, then wires each combo
 * and radio to two shared handlers. SetSelectedReader and the Get methods work only on the
 * doorSections filled by the last load. The isLoading flag keeps those handlers from raising
 * Changed during a rebuild, leaving one Changed at its end.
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
  /// Assigns I/O board entries to the readers of the detection loops.
  /// </summary>
  public class DoorPanel : UserControl
  {
    //member variables
    public event EventHandler Changed;
    /// <summary>
    /// Set only during the rebuild in LoadDoors and checked by both handlers.
    /// </summary>
    bool isLoading = false;
    /// <summary>
    /// Keyed by DeviceRecord.DoorName; every lookup returns its not-found value for door names
    /// missing here.
    /// </summary>
    Dictionary<string, DoorSection> doorSections;

    private System.ComponentModel.IContainer components;
    private Panel pnlMain;
    private Label lblHdr;
    private GroupBox gbControllers;
    private Panel pnl_DisplayControllers;
    private Label lblNoIoModules;

    public DoorPanel(ToolTip tt)
    {
      DoubleBuffered = true;

      doorSections = new Dictionary<string, DoorSection>();

      InitializeComponent();

      // Must run after InitializeComponent, which creates the labels whose texts Init replaces.
      Init(tt);
    }

    private void Init(ToolTip tt)
    {
      lblHdr.Text = Net2ParkingMgr.Resources.Lang.loopIoRelHdr;

      lblNoIoModules.Text = Net2ParkingMgr.Resources.Lang.noIOModules;
    }

    public void LoadDoors(Dictionary<int, DeviceRecord> detectionLoops, List<a.ComboItem> ioDevices)
    {
      //bugfix for UTC-5: do not show if no IO modules; we need at least one additional entry (besides NOT USED)
      if (ioDevices.Count <= 1)
      {
        // Previous sections and doorSections stay as they were; only the message becomes visible.
        lblNoIoModules.Visible = true;
        return;
      }

      // This also removes lblNoIoModules, which is a child of this panel.
      pnl_DisplayControllers.Controls.Clear();
      Application.DoEvents(); //bugfix: must force re-draw otherwise control might overlap title label!
      pnl_DisplayControllers.SuspendLayout();

      doorSections.Clear();
      // Set after Clear but before any combo exists, which is all the handlers need.
      isLoading = true;
      int panelWidth = pnl_DisplayControllers.Width - 4;
      int top = 0;
      foreach (KeyValuePair<int, DeviceRecord> peripheral in detectionLoops)
      {
        // Loops using neither direction get no section and so cannot be found by name later.
        if (peripheral.Value.FromDirectionIsUsed || peripheral.Value.ToDirectionIsUsed)
        {
          //peripheral is parent object for doors
          string doorName = peripheral.Value.DoorName;
          DoorSection panelPeripheral = new DoorSection(doorName);
          // Dictionary.Add throws ArgumentException if two used loops share a DoorName.
          doorSections.Add(doorName, panelPeripheral);
          // The next section starts at this one's height plus 10, e.g. heights 112 and 84 put
          // sections at 0 and 122.
          top += panelPeripheral.BuildSection(pnl_DisplayControllers, peripheral.Value, ioDevices, top, panelWidth) + 10;

          foreach (KeyValuePair<string, LoopRow> pair in panelPeripheral.Rows)
          {
            //door leave
            pair.Value.ReaderCombo.Leave += ModuleSetting_leave;
            //door selection change
            pair.Value.ReaderCombo.SelectedIndexChanged += ModuleSetting_leave;
            //door alarm action change
            for (int i = 0; i < 4; i++)
            {
              pair.Value.Radios[i].CheckedChanged += IoRelayActionPanel_Changed;
            }

            if (pair.Value.ReaderCombo.Items.Count > 0)
            {
              // Moving to index 0 fires SelectedIndexChanged, so ModuleSetting_leave disables the
              // radio panel of every new row while isLoading keeps Changed quiet.
              pair.Value.ReaderCombo.SelectedIndex = 0;
            }
          }
        }
      }
      pnl_DisplayControllers.ResumeLayout();
      isLoading = false;

      //fire event changed
      if (Changed != null)
      {
        // Raised with EventArgs.Empty after every load that gets past the module check.
        Changed(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Picks the first combo item whose B() result equals ioAddress, or index 0 when none does,
    /// then checks radio actionId, which must be 0 to 3 or LoopRow.SelectRadio throws. Unknown door
    /// or reader names do nothing.
    /// </summary>
    public void SetSelectedReader(string doorName, string doorReaderName, string ioAddress, int actionId)
    {
      if (doorSections.ContainsKey(doorName))
      {
        DoorSection panelDoor = doorSections[doorName];
        if (panelDoor.Rows.ContainsKey(doorReaderName))
        {
          int index = 0;
          int selectedIndex = 0;
          foreach (object o in panelDoor.Rows[doorReaderName].ReaderCombo.Items)
          {
            if (((a.ComboItem)o).B().Equals(ioAddress))
            {
              selectedIndex = index;
              break;
            }
            index++;
          }
          // The combo is set first: if the index changes to 0, ModuleSetting_leave clears the
          // radios, and SelectRadio afterwards still checks actionId, though on a disabled panel.
          panelDoor.Rows[doorReaderName].ReaderCombo.SelectedIndex = selectedIndex;
          panelDoor.Rows[doorReaderName].SelectRadio(actionId);
        }
      }
    }

    /// <summary>
    /// Returns the selected item's B() result, the StringTable.GetString65 string when nothing is
    /// selected, or null for unknown names.
    /// </summary>
    public string GetSelectedReaderName(string doorName, string doorReaderName)
    {
      if (doorSections.ContainsKey(doorName))
      {
        DoorSection panelDoor = doorSections[doorName];
        if (panelDoor.Rows.ContainsKey(doorReaderName))
        {
          a.ComboItem selectedDevice = (a.ComboItem)panelDoor.Rows[doorReaderName].ReaderCombo.SelectedItem;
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
    /// Returns the checked radio index 0 to 3, -1 when no radio is checked, and also -1 for unknown
    /// names.
    /// </summary>
    public int GetSelectedIndex(string doorName, string doorReaderName)
    {
      if (doorSections.ContainsKey(doorName))
      {
        DoorSection panelDoor = doorSections[doorName];
        if (panelDoor.Rows.ContainsKey(doorReaderName))
        {
          return panelDoor.Rows[doorReaderName].GetSelectedRadio();
        }
      }
      return -1;
    }

    /// <summary>
    /// Returns the row's SubAddress, 1 or 2 as set by DoorSection, or -1 for unknown names.
    /// </summary>
    public int GetSubAddress(string doorName, string doorReaderName)
    {
      if (doorSections.ContainsKey(doorName))
      {
        DoorSection panelDoor = doorSections[doorName];
        if (panelDoor.Rows.ContainsKey(doorReaderName))
        {
          return panelDoor.Rows[doorReaderName].SubAddress;
        }
      }
      return -1;
    }

    //!event handler when changes are done
    void ModuleSetting_leave(object sender, EventArgs e)
    {
      //check if module is selected
      foreach (KeyValuePair<string, DoorSection> pair in doorSections)
      {
        // The handler is shared by every combo, so it searches all rows of all sections for the
        // sender and returns at the first match.
        foreach (KeyValuePair<string, LoopRow> pair2 in pair.Value.Rows)
        {
          if (pair2.Value.ReaderCombo == sender)
          {
            //enable/disable action area
            bool isUsed = pair2.Value.ReaderCombo.SelectedIndex != 0;
            // Index 0 counts as unused: the radio panel is disabled and cleared, so
            // GetSelectedIndex then returns -1.
            pair2.Value.RadioPanel.Enabled = isUsed;
            if (!isUsed)
            {
              //call event when unchecking is done within panel
              pair2.Value.ClearRadios();
            }

            //fire event changed
            if (Changed != null && !isLoading)
            {
              // Not raised during LoadDoors.
              Changed(this, e);
            }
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
        // Runs for every radio's CheckedChanged, so moving from one radio to another raises
        // Changed twice, once for the radio unchecked and once for the one checked.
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
    /// Designer layout; Init replaces the header and no-modules texts set here, and control names
    /// come from StringTable.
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
      pnlMain.TabIndex = 46;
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
      pnl_DisplayControllers.TabIndex = 110;
      //
      // lblNoIoModules
      //
      lblNoIoModules.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      lblNoIoModules.Location = new Point(119, 134);
      lblNoIoModules.Name = StringTable.GetString98();
      lblNoIoModules.Size = new Size(331, 23);
      lblNoIoModules.TabIndex = 1;
      lblNoIoModules.Text = StringTable.GetString102();
      lblNoIoModules.TextAlign = ContentAlignment.MiddleCenter;
      //
      // lblHdr
      //
      lblHdr.AutoSize = true;
      lblHdr.Font = new Font(StringTable.GetString18(), 26.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      lblHdr.Location = new Point(12, 4);
      lblHdr.Name = StringTable.GetString49();
      lblHdr.Size = new Size(284, 42);
      lblHdr.TabIndex = 60;
      lblHdr.Text = StringTable.GetString103();
      //
      // DoorPanel
      //
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(pnlMain);
      Name = StringTable.GetString104();
      Size = new Size(574, 388);
      pnlMain.ResumeLayout(false);
      pnlMain.PerformLayout();
      gbControllers.ResumeLayout(false);
      pnl_DisplayControllers.ResumeLayout(false);
      ResumeLayout(false);
    }
  }
}
