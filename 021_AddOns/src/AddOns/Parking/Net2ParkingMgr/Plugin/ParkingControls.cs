/*
 * Provides WinForms controls for a parking add-on. EntryMappingPanel lets the user switch entry
 * handling on, pick a controller number and edit a grid that maps entry addresses to reader names;
 * device records passed in through SetDeviceRecords turn those names into controller serial
 * numbers and inside/outside flags, and back again. ReaderGroupBuilder makes one ReaderRow for
 * each distinct used reader of a set of devices, then hands the rows to ReaderHeaderLayout, which
 * places them under a header row in a four-column table inside a group box. UniqueNameGenerator
 * supplies the control names that this built-at-runtime code needs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Net2Base.DAO;
using App.Localization;
using a;

namespace ParkingControls {

  public class EntryMappingPanel : UserControl {
    private const int MinControllerNumber = 1;
    private const int MaxControllerNumber = 16777215;
    /// <summary>
    /// Keyed device records; FindReaderName, FindInsideReader and FindOutsideReader iterate it with
    /// foreach, so SetDeviceRecords must run before RefreshRows or any read of the grid, or those
    /// loops throw on null.
    /// </summary>
    private Dictionary<int, DeviceRecord> deviceRecords;
    /// <summary>
    /// Snapshot that RefreshRows draws; filled by SetMappings or LoadMappings and never updated by
    /// grid edits on its own.
    /// </summary>
    private List<MappingRow> mappings;
    /// <summary>
    /// Public delegate field rather than an event; RaiseMappingChanged invokes it with this panel
    /// and EventArgs.Empty.
    /// </summary>
    public EventHandler MappingChanged;
    private IContainer components;
    private Panel mainPanel;
    private Label titleLabel;
    private GroupBox entrySettingsGroup;
    private CheckBox useEntryCheckBox;
    private Label mappingLabel;
    private DataGridView mappingGrid;
    private NumericUpDown controllerNumberUpDown;
    private Label controllerNumberLabel;
    private DataGridViewTextBoxColumn addressColumn;
    private DataGridViewComboBoxColumn readerColumn;
    private ContextMenuStrip rowContextMenu;
    private ToolStripMenuItem deleteRowMenuItem;

    public bool GetUseEntry() {
      return useEntryCheckBox.Checked;
    }

    /// <summary>
    /// The handler is called directly because assigning the same Checked value raises no
    /// CheckedChanged, which would leave the group and grid colours out of step; when the value
    /// does change, the handler and MappingChanged run twice.
    /// </summary>
    public void SetUseEntry(bool value) {
      useEntryCheckBox.Checked = value;
      UseEntryCheckBox_CheckedChanged(null, null);
    }

    public int GetControllerNumber() {
      return (int) controllerNumberUpDown.Value;
    }

    public void SetControllerNumber(int value) {
      controllerNumberUpDown.Value = value;
    }

    /// <summary>
    /// Rebuilds the grid from the mappings snapshot; a null snapshot just leaves the grid empty. A
    /// mapping whose controller and side match no used reader comes back as the not-found value
    /// from FindReaderName and is left out, so it is lost from the next ReadMappingsFromGrid.
    /// </summary>
    public void RefreshRows() {
      mappingGrid.Rows.Clear();
      if (mappings != null) {
        foreach (MappingRow row in mappings) {
          String readerName = FindReaderName(row.Controller, row.IsEntry);
          if (!readerName.Equals(StringTable.GetString65())) {
            Object[] values = {
              row.Net2Entry,
              readerName
            };
            // Each Add goes through MappingGrid_RowsAdded, so subscribers are notified during a
            // refresh. Combo cells need their value in the column's Items, which SetDeviceRecords
            // fills.
            mappingGrid.Rows.Add(values);
          }
        }
      }
    }

    /// <summary>
    /// Stores what the grid shows now; GetMappings reads the same way but keeps nothing.
    /// </summary>
    public void LoadMappings() {
      mappings = ReadMappingsFromGrid();
    }

    public List<MappingRow> GetMappings() {
      return ReadMappingsFromGrid();
    }

    public void SetMappings(List<MappingRow> value) {
      mappings = value;
    }

    public void SetDeviceRecords(Dictionary<int, DeviceRecord> value) {
      deviceRecords = value;
      // Finds the reader column by the name InitializeComponent gave it.
      DataGridViewComboBoxColumn column = (DataGridViewComboBoxColumn) mappingGrid.Columns[StringTable.GetString78()];
      column.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
      column.Items.Clear();
      // For each device the To reader is added before the From reader, and only for used
      // directions; equal names from different devices are added again.
      foreach (var entry in value) {
        if (entry.Value.ToDirectionIsUsed) {
          column.Items.Add(entry.Value.ToReaderName);
        }
        if (entry.Value.FromDirectionIsUsed) {
          column.Items.Add(entry.Value.FromReaderName);
        }
      }
    }

    /// <summary>
    /// The designer caps the controller number at 99; the range is widened here, so this order must
    /// stay.
    /// </summary>
    public EntryMappingPanel(ToolTip toolTip) {
      InitializeComponent();
      controllerNumberUpDown.Minimum = 1;
      controllerNumberUpDown.Maximum = MaxControllerNumber;
      ApplyLanguage(toolTip);
    }

    private void ApplyLanguage(ToolTip toolTip) {
      useEntryCheckBox.Text = Net2ParkingMgr.Resources.Lang.useNet2Entry;
      entrySettingsGroup.Text = Net2ParkingMgr.Resources.Lang.net2EntrySettings;
      controllerNumberLabel.Text = Net2ParkingMgr.Resources.Lang.simutatedController;
      toolTip.SetToolTip(controllerNumberUpDown, Net2ParkingMgr.Resources.Lang.ttSimulatedController);
      toolTip.SetToolTip(controllerNumberLabel, Net2ParkingMgr.Resources.Lang.ttSimulatedController);
      mappingGrid.Columns[0].HeaderCell.ToolTipText = Net2ParkingMgr.Resources.Lang.ttNet2EntryMapping;
      mappingGrid.Columns[1].HeaderCell.ToolTipText = Net2ParkingMgr.Resources.Lang.ttNet2EntryMapping;
      deleteRowMenuItem.Text = Net2ParkingMgr.Resources.Lang.deleteRow;
    }

    /// <summary>
    /// Greys the grid text and drops header visual styles while entry is off, so disabled headers
    /// look grey too.
    /// </summary>
    private void UseEntryCheckBox_CheckedChanged(Object sender, EventArgs args) {
      entrySettingsGroup.Enabled = useEntryCheckBox.Checked;
      Color color = useEntryCheckBox.Checked ? SystemColors.ControlText : Color.Gray;
      mappingGrid.ForeColor = color;
      mappingGrid.ColumnHeadersDefaultCellStyle.ForeColor = color;
      mappingGrid.EnableHeadersVisualStyles = useEntryCheckBox.Checked;
      RaiseMappingChanged();
    }

    /// <summary>
    /// A null cell counts as the same value FindReaderName uses for not found.
    /// </summary>
    private String GetCellText(DataGridViewRow row, int column) {
      Object value = row.Cells[column].Value;
      if (value == null) {
        return StringTable.GetString65();
      }
      return value.ToString();
    }

    /// <summary>
    /// Gives -1 for an empty cell or any text that is not a whole Int32.
    /// </summary>
    private int GetCellNumber(DataGridViewRow row, int column) {
      try {
        return Int32.Parse(GetCellText(row, column));
      } catch {
        return -1;
      }
    }

    /// <summary>
    /// Skips the grid's last row, the blank row for new entries: with three rows, indices 0 and 1
    /// are read. An inside match wins over an outside one; an unknown name gives Controller -1 and
    /// IsEntry false.
    /// </summary>
    private List<MappingRow> ReadMappingsFromGrid() {
      List<MappingRow> result = new List<MappingRow>();
      foreach (DataGridViewRow row in mappingGrid.Rows) {
        if (row.Index + 1 < mappingGrid.Rows.Count) {
          int address = this.GetCellNumber(row, 0);
          String readerName = GetCellText(row, 1);
          MappingRow mapping = new MappingRow();
          mapping.Net2Entry = address;
          bool inside = true;
          DeviceRecord record = FindInsideReader(readerName);
          if (record == null) {
            inside = false;
            record = this.FindOutsideReader(readerName);
          }
          if (record != null) {
            mapping.Controller = record.SerialNumber;
            mapping.IsEntry = inside;
          } else {
            mapping.Controller = -1;
            mapping.IsEntry = false;
          }
          result.Add(mapping);
        }
      }
      return result;
    }

    /// <summary>
    /// Inside: the From reader if it faces inside and is used, else the To reader on the same
    /// terms, else the next device with this serial. Outside: the same order, with both directions
    /// required to face outside.
    /// </summary>
    private String FindReaderName(int serialNumber, bool inside) {
      foreach (var entry in deviceRecords) {
        if (entry.Value.SerialNumber == serialNumber) {
          if (inside) {
            if (!entry.Value.FromOutsideWorld && entry.Value.FromDirectionIsUsed) {
              return entry.Value.FromReaderName;
            }
            if (entry.Value.ToOutsideWorld || !entry.Value.ToDirectionIsUsed) {
              continue;
            }
            return entry.Value.ToReaderName;
          } else {
            if (entry.Value.FromOutsideWorld && entry.Value.FromDirectionIsUsed) {
              return entry.Value.FromReaderName;
            }
            if (entry.Value.ToOutsideWorld && entry.Value.ToDirectionIsUsed) {
              return entry.Value.ToReaderName;
            }
          }
        }
      }
      return StringTable.GetString65();
    }

    private DeviceRecord FindInsideReader(String readerName) {
      foreach (var entry in deviceRecords) {
        // && binds tighter than ||, so a device matches when the name equals its From reader on
        // the inside or its To reader on the inside.
        if (readerName.Equals(entry.Value.FromReaderName) && !entry.Value.FromOutsideWorld || readerName.Equals(entry.Value.ToReaderName) && !entry.Value.ToOutsideWorld) {
          return entry.Value;
        }
      }
      return null;
    }

    private DeviceRecord FindOutsideReader(string readerName) {
      foreach (var entry in deviceRecords) {
        if (readerName.Equals(entry.Value.FromReaderName) && entry.Value.FromOutsideWorld || readerName.Equals(entry.Value.ToReaderName) && entry.Value.ToOutsideWorld) {
          return entry.Value;
        }
      }
      return null;
    }

    private void RaiseMappingChanged() {
      if (MappingChanged != null) {
        MappingChanged.Invoke(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// The grid reuses editing controls between cells, so the key filter is removed first; it is
    /// then attached only for the address column, and never stacks or stays on the reader combo.
    /// </summary>
    private void MappingGrid_EditingControlShowing(Object sender, DataGridViewEditingControlShowingEventArgs args) {
      args.Control.KeyPress -= new KeyPressEventHandler(AddressTextBox_KeyPress);
      if (mappingGrid.CurrentCell.ColumnIndex == 0) {
        TextBox textBox = args.Control as TextBox;
        if (textBox != null) {
          textBox.KeyPress += new KeyPressEventHandler(AddressTextBox_KeyPress);
        }
      }
    }

    /// <summary>
    /// Lets control keys through and blocks any other non-digit. A digit is checked against the
    /// text with it appended: "1677721" then '6' gives 16777216, above the maximum, so the key is
    /// dropped; '0' on empty text gives 0 and is dropped, so no leading zero gets in.
    /// </summary>
    private void AddressTextBox_KeyPress(Object sender, KeyPressEventArgs args) {
      if (!char.IsControl(args.KeyChar) && !char.IsDigit(args.KeyChar) && args.KeyChar != 8) {
        args.Handled = true;
        return;
      }
      if (char.IsDigit(args.KeyChar)) {
        String text = (sender as TextBox).Text + args.KeyChar;
        try {
          int number = Int32.Parse(text);
          if (number < 1 || number > MaxControllerNumber) {
            args.Handled = true;
          }
        } catch {
          // Parse fails when the appended text overflows Int32; that key is dropped too.
          args.Handled = true;
        }
      }
    }

    private void ControllerNumberUpDown_ValueChanged(Object sender, EventArgs args) {
      RaiseMappingChanged();
    }

    private void MappingGrid_CellValueChanged(Object sender, DataGridViewCellEventArgs args) {
      RaiseMappingChanged();
    }

    private void MappingGrid_RowsAdded(Object sender, DataGridViewRowsAddedEventArgs args) {
      RaiseMappingChanged();
    }

    private void MappingGrid_RowsRemoved(Object sender, DataGridViewRowsRemovedEventArgs args) {
      RaiseMappingChanged();
    }

    /// <summary>
    /// Opens the menu only on a real data row. RowCount above 1 rules out a grid holding just the
    /// blank new row, and the last index is that blank row; the row index is kept in the menu's
    /// Tag.
    /// </summary>
    private void MappingGrid_MouseClick(Object sender, MouseEventArgs args) {
      if (args.Button == MouseButtons.Right) {
        int rowIndex = mappingGrid.HitTest(args.X, args.Y).RowIndex;
        if (rowIndex >= 0 && mappingGrid.RowCount > 1 && rowIndex < mappingGrid.RowCount - 1) {
          rowContextMenu.Tag = rowIndex;
          rowContextMenu.Show(mappingGrid, new Point(args.X, args.Y));
        }
      }
    }

    /// <summary>
    /// Removes the row saved by MappingGrid_MouseClick; RowsRemoved then raises MappingChanged.
    /// </summary>
    private void DeleteRowMenuItem_Click(Object sender, EventArgs args) {
      mappingGrid.Rows.RemoveAt((int) rowContextMenu.Tag);
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: entrySettingsGroup starts disabled until SetUseEntry or the checkbox
    /// enables it, and the controller number starts at 1 with a maximum of 99 that the constructor
    /// replaces.
    /// </summary>
    private void InitializeComponent() {
      components = new Container();
      DataGridViewCellStyle addressCellStyle = new DataGridViewCellStyle();
      mainPanel = new Panel();
      useEntryCheckBox = new CheckBox();
      entrySettingsGroup = new GroupBox();
      mappingLabel = new Label();
      mappingGrid = new DataGridView();
      addressColumn = new DataGridViewTextBoxColumn();
      readerColumn = new DataGridViewComboBoxColumn();
      controllerNumberUpDown = new NumericUpDown();
      controllerNumberLabel = new Label();
      titleLabel = new Label();
      rowContextMenu = new ContextMenuStrip(components);
      deleteRowMenuItem = new ToolStripMenuItem();
      mainPanel.SuspendLayout();
      entrySettingsGroup.SuspendLayout();
      ((ISupportInitialize) mappingGrid).BeginInit();
      ((ISupportInitialize) controllerNumberUpDown).BeginInit();
      rowContextMenu.SuspendLayout();
      SuspendLayout();
      mainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      mainPanel.Controls.Add(useEntryCheckBox);
      mainPanel.Controls.Add(entrySettingsGroup);
      mainPanel.Controls.Add(titleLabel);
      mainPanel.Font = new Font(StringTable.GetString18(), 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      mainPanel.Location = new Point(0, 0);
      mainPanel.Name = StringTable.GetString19();
      mainPanel.Size = new Size(571, 382);
      mainPanel.TabIndex = 0;
      useEntryCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      useEntryCheckBox.Location = new Point(349, 60);
      useEntryCheckBox.Name = StringTable.GetString79();
      useEntryCheckBox.RightToLeft = RightToLeft.Yes;
      useEntryCheckBox.Size = new Size(199, 23);
      useEntryCheckBox.TabIndex = 65;
      useEntryCheckBox.Text = StringTable.GetString80();
      useEntryCheckBox.UseVisualStyleBackColor = true;
      useEntryCheckBox.CheckedChanged += new EventHandler(UseEntryCheckBox_CheckedChanged);
      entrySettingsGroup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      entrySettingsGroup.Controls.Add(mappingLabel);
      entrySettingsGroup.Controls.Add(mappingGrid);
      entrySettingsGroup.Controls.Add(controllerNumberUpDown);
      entrySettingsGroup.Controls.Add(controllerNumberLabel);
      entrySettingsGroup.Enabled = false;
      entrySettingsGroup.Location = new Point(19, 89);
      entrySettingsGroup.Name = StringTable.GetString81();
      entrySettingsGroup.Size = new Size(529, 259);
      entrySettingsGroup.TabIndex = 64;
      entrySettingsGroup.TabStop = false;
      entrySettingsGroup.Text = StringTable.GetString82();
      mappingLabel.AutoSize = true;
      mappingLabel.Location = new Point(13, 77);
      mappingLabel.Name = StringTable.GetString83();
      mappingLabel.Size = new Size(70, 19);
      mappingLabel.TabIndex = 62;
      mappingLabel.Text = StringTable.GetString84();
      mappingGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      mappingGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      mappingGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      mappingGrid.Columns.AddRange(new DataGridViewColumn[] { addressColumn, readerColumn });
      mappingGrid.EditMode = DataGridViewEditMode.EditOnEnter;
      mappingGrid.Location = new Point(17, 99);
      mappingGrid.MultiSelect = false;
      mappingGrid.Name = StringTable.GetString85();
      mappingGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      mappingGrid.RowTemplate.Height = 30;
      mappingGrid.ScrollBars = ScrollBars.Vertical;
      mappingGrid.Size = new Size(498, 141);
      mappingGrid.TabIndex = 61;
      mappingGrid.CellValueChanged += new DataGridViewCellEventHandler(MappingGrid_CellValueChanged);
      mappingGrid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(MappingGrid_EditingControlShowing);
      mappingGrid.RowsAdded += new DataGridViewRowsAddedEventHandler(MappingGrid_RowsAdded);
      mappingGrid.RowsRemoved += new DataGridViewRowsRemovedEventHandler(MappingGrid_RowsRemoved);
      mappingGrid.MouseClick += new MouseEventHandler(MappingGrid_MouseClick);
      addressColumn.DataPropertyName = StringTable.GetString86();
      addressCellStyle.Format = StringTable.GetString87();
      addressColumn.DefaultCellStyle = addressCellStyle;
      addressColumn.FillWeight = 50F;
      addressColumn.HeaderText = StringTable.GetString86();
      addressColumn.MinimumWidth = 100;
      addressColumn.Name = StringTable.GetString86();
      addressColumn.Resizable = DataGridViewTriState.False;
      readerColumn.DataPropertyName = StringTable.GetString78();
      readerColumn.FillWeight = 50F;
      readerColumn.HeaderText = StringTable.GetString78();
      readerColumn.MinimumWidth = 100;
      readerColumn.Name = StringTable.GetString78();
      readerColumn.Resizable = DataGridViewTriState.False;
      readerColumn.SortMode = DataGridViewColumnSortMode.Automatic;
      controllerNumberUpDown.Location = new Point(461, 40);
      controllerNumberUpDown.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
      controllerNumberUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      controllerNumberUpDown.Name = StringTable.GetString88();
      controllerNumberUpDown.Size = new Size(54, 27);
      controllerNumberUpDown.TabIndex = 60;
      controllerNumberUpDown.TextAlign = HorizontalAlignment.Right;
      controllerNumberUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
      controllerNumberUpDown.ValueChanged += new EventHandler(ControllerNumberUpDown_ValueChanged);
      controllerNumberLabel.AutoSize = true;
      controllerNumberLabel.Location = new Point(13, 42);
      controllerNumberLabel.Name = StringTable.GetString89();
      controllerNumberLabel.Size = new Size(157, 19);
      controllerNumberLabel.TabIndex = 59;
      controllerNumberLabel.Text = StringTable.GetString90();
      titleLabel.AutoSize = true;
      titleLabel.Font = new Font(StringTable.GetString18(), 26.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      titleLabel.Location = new Point(12, 4);
      titleLabel.Name = StringTable.GetString49();
      titleLabel.Size = new Size(163, 42);
      titleLabel.TabIndex = 61;
      titleLabel.Text = StringTable.GetString91();
      rowContextMenu.Items.AddRange(new ToolStripItem[] { deleteRowMenuItem });
      rowContextMenu.Name = StringTable.GetString92();
      rowContextMenu.Size = new Size(131, 26);
      deleteRowMenuItem.Image = ButtonIcons.B();
      deleteRowMenuItem.Name = StringTable.GetString93();
      deleteRowMenuItem.Size = new Size(130, 22);
      deleteRowMenuItem.Text = StringTable.GetString94();
      deleteRowMenuItem.Click += new EventHandler(DeleteRowMenuItem_Click);
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(mainPanel);
      Name = StringTable.GetString95();
      Size = new Size(574, 388);
      mainPanel.ResumeLayout(false);
      mainPanel.PerformLayout();
      entrySettingsGroup.ResumeLayout(false);
      entrySettingsGroup.PerformLayout();
      ((ISupportInitialize) mappingGrid).EndInit();
      ((ISupportInitialize) controllerNumberUpDown).EndInit();
      rowContextMenu.ResumeLayout(false);
      ResumeLayout(false);
    }
  }

  /// <summary>
  /// Gives each runtime-built control its own name by formatting a process-wide counter that only
  /// grows.
  /// </summary>
  internal static class UniqueNameGenerator {
    private static long counter = 0;

    public static string Next() {
      counter = counter + 1;
      return String.Format(StringTable.GetString96(), counter);
    }
  }

  /// <summary>
  /// Builds a table with one 28-pixel header row plus one 28-pixel row for each reader, so three
  /// rows give (3 + 1) * 28 = 84 pixels of height.
  /// </summary>
  class ReaderHeaderLayout {
    public TableLayoutPanel LayoutPanel;
    public Label DestinationHeader;
    public Label PeripheralHeader;
    public Label IoBoardHeader;
    public Label InputHeader;

    public ReaderHeaderLayout(Control parent, string destinationText, string peripheralText, string ioBoardText, string inputText, List<ReaderRow> rows, int width) {
      int height = (rows.Count + 1) * 28;
      // Two pixels come off the width passed in; BuildGroup has already taken 4 off the group
      // width.
      width = width - 2;
      DestinationHeader = new Label();
      DestinationHeader.Name = UniqueNameGenerator.Next();
      DestinationHeader.Text = destinationText;
      DestinationHeader.Location = new System.Drawing.Point(3, 5);
      DestinationHeader.Margin = new Padding(3, 5, 3, 0);
      DestinationHeader.AutoSize = true;
      PeripheralHeader = new Label();
      PeripheralHeader.Name = UniqueNameGenerator.Next();
      PeripheralHeader.Text = peripheralText;
      PeripheralHeader.Location = new System.Drawing.Point(103, 5);
      PeripheralHeader.Margin = new Padding(3, 5, 3, 0);
      PeripheralHeader.AutoSize = true;
      IoBoardHeader = new Label();
      IoBoardHeader.Name = UniqueNameGenerator.Next();
      IoBoardHeader.Text = ioBoardText;
      // Scales a position laid out for a 556-pixel width: at width 1112 this gives 276 * 1112 /
      // 556 = 552. Multiplying first keeps integer division from dropping the fraction early.
      IoBoardHeader.Location = new System.Drawing.Point(276 * width / 556, 5);
      IoBoardHeader.Margin = new Padding(3, 5, 3, 0);
      IoBoardHeader.AutoSize = true;
      InputHeader = new Label();
      InputHeader.Name = UniqueNameGenerator.Next();
      InputHeader.Text = inputText;
      InputHeader.Location = new System.Drawing.Point(449 * width / 556, 5);
      InputHeader.Margin = new Padding(3, 5, 3, 0);
      InputHeader.AutoSize = true;
      LayoutPanel = new TableLayoutPanel();
      LayoutPanel.Name = UniqueNameGenerator.Next();
      parent.Controls.Add(LayoutPanel);
      LayoutPanel.Size = new Size(width, height);
      LayoutPanel.Location = new Point(1, 25);
      LayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      LayoutPanel.ColumnCount = 4;
      // The two fixed columns fit the 94-pixel direction label and the 88-pixel radio panel plus
      // margin; the name and combo columns split what is left evenly.
      LayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
      LayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
      LayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
      LayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 94));
      LayoutPanel.RowCount = 1 + rows.Count;
      // Uses <= so the header row gets a style as well: rows.Count + 1 styles in all.
      for (int i = 0; i <= rows.Count; i++) {
        LayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
      }
      LayoutPanel.Controls.Add(DestinationHeader, 0, 0);
      LayoutPanel.Controls.Add(PeripheralHeader, 1, 0);
      LayoutPanel.Controls.Add(IoBoardHeader, 2, 0);
      LayoutPanel.Controls.Add(InputHeader, 3, 0);
      for (int j = 0; j < rows.Count; j++) {
        LayoutPanel.Controls.Add(rows[j].DirectionLabel, 0, j + 1);
        LayoutPanel.Controls.Add(rows[j].ReaderNameLabel, 1, j + 1);
        LayoutPanel.Controls.Add(rows[j].GetEntryCombo(), 2, j + 1);
        LayoutPanel.Controls.Add(rows[j].RadioPanel, 3, j + 1);
      }
    }
  }

  /// <summary>
  /// One reader's line of controls: direction label, reader name, a drop-down of the given items
  /// and four radio buttons. All of them are disabled when the reader name is null or blank.
  /// </summary>
  class ReaderRow {
    public Panel RadioPanel;
    public Label DirectionLabel;
    public Label ReaderNameLabel;
    private ComboBox entryCombo;

    public ComboBox GetEntryCombo() {
      return entryCombo;
    }

    public void SetEntryCombo(ComboBox value) {
      entryCombo = value;
    }

    /// <summary>
    /// The four buttons share RadioPanel, so WinForms lets only one of them be checked at once.
    /// </summary>
    public RadioButton[] RadioButtons = new RadioButton[4];

    public ReaderRow(string directionText, string readerName, List<ComboItem> items, int offset) {
      bool enabled = !String.IsNullOrWhiteSpace(readerName);
      DirectionLabel = new Label();
      DirectionLabel.Name = UniqueNameGenerator.Next();
      DirectionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      DirectionLabel.Text = directionText;
      DirectionLabel.AutoSize = false;
      // Offset moves each row down by 28 pixels for every row before it, matching the table's row
      // height.
      DirectionLabel.Location = new System.Drawing.Point(3, 34 + offset );
      DirectionLabel.Margin = new Padding(3, 5, 3, 0);
      DirectionLabel.Size = new Size(94, 19);
      DirectionLabel.Enabled = enabled;
      ReaderNameLabel = new Label();
      ReaderNameLabel.Name = UniqueNameGenerator.Next();
      ReaderNameLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      ReaderNameLabel.Text = readerName;
      ReaderNameLabel.AutoSize = false;
      ReaderNameLabel.Location = new System.Drawing.Point(103, 34 + offset );
      ReaderNameLabel.Margin = new Padding(3, 5, 3, 0);
      ReaderNameLabel.Size = new Size(155, 19);
      ReaderNameLabel.Enabled = enabled;
      SetEntryCombo(new ComboBox());
      GetEntryCombo().Name = UniqueNameGenerator.Next();
      GetEntryCombo().DropDownStyle = ComboBoxStyle.DropDownList;
      GetEntryCombo().Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      GetEntryCombo().FormattingEnabled = true;
      GetEntryCombo().Location = new System.Drawing.Point(271, 28 + offset );
      GetEntryCombo().Margin = new Padding(0);
      GetEntryCombo().Size = new Size(155, 27);
      GetEntryCombo().Items.AddRange(items.ToArray());
      GetEntryCombo().Enabled = enabled;
      RadioPanel = new Panel();
      RadioPanel.Name = UniqueNameGenerator.Next();
      RadioPanel.BackColor = Color.Cornsilk;
      RadioPanel.Enabled = enabled;
      RadioButtons[0] = CreateRadioButton(3, 2);
      RadioButtons[1] = CreateRadioButton(25, 2);
      RadioButtons[2] = CreateRadioButton(47, 2);
      RadioButtons[3] = CreateRadioButton(69, 2);
      RadioPanel.Controls.Add(RadioButtons[0]);
      RadioPanel.Controls.Add(RadioButtons[1]);
      RadioPanel.Controls.Add(RadioButtons[2]);
      RadioPanel.Controls.Add(RadioButtons[3]);
      RadioPanel.Location = new System.Drawing.Point(460, 28 + offset );
      RadioPanel.Margin = new Padding(5, 0, 0, 0);
      RadioPanel.Size = new Size(88, 27);
    }

    private RadioButton CreateRadioButton(int x, int y) {
      return new RadioButton() {
        Name = UniqueNameGenerator.Next(),
        AutoSize = true,
        Location = new System.Drawing.Point(x, 6 + y),
        Size = new Size(14, 13),
        TabStop = true,
        UseVisualStyleBackColor = true
      };
    }

    /// <summary>
    /// Index must be 0 to 3, or the array lookup throws.
    /// </summary>
    public void SelectRadio(int index) {
      RadioButtons[index].Checked = true;
    }

    public void ClearRadios() {
      for (int i = 0; i < 4; i++) {
        RadioButtons[i].Checked = false;
      }
    }

    /// <summary>
    /// Gives the index of the first checked button, or -1 when none is checked.
    /// </summary>
    public int GetSelectedRadio() {
      for (int i = 0; i < 4; i++) {
        if (RadioButtons[i].Checked) {
          return i;
        }
      }
      return -1;
    }
  }

  class ReaderGroupBuilder {
    private Dictionary<string, ReaderRow> rows;
    private string departmentName;

    public Dictionary<string, ReaderRow> GetRows() {
      return rows;
    }

    public void SetRows(Dictionary<string, ReaderRow> value) {
      rows = value;
    }

    public string GetDepartmentName() {
      return departmentName;
    }

    public void SetDepartmentName(string value) {
      departmentName = value;
    }

    public ReaderGroupBuilder(string name) {
      SetDepartmentName(name);
    }

    /// <summary>
    /// Turns each device's used sub-addresses 1 and 2 into rows; the direction text for sub-address
    /// 1 comes from ToOutsideWorld and for 2 from FromOutsideWorld. A reader name seen before is
    /// skipped, so each name gets one row. The returned height lets the caller work out where the
    /// next group can start.
    /// </summary>
    public int BuildGroup(Control parent, string department, Dictionary<int, DeviceRecord> devices, List<ComboItem> items, int top, int width) {
      int offset = 0;
      SetRows(new Dictionary<string, ReaderRow>());
      int rowCount = 0;
      foreach (var device in devices) {
        for (int subAddress = 1; subAddress <= 2; subAddress++) {
          string direction = StringTable.GetString65();
          if (device.Value.DirectionIsUsedBasedOnSubAddress(subAddress)) {
            if (subAddress == 1) {
              direction = device.Value.ToOutsideWorld ? Net2ParkingMgr.Resources.Lang.toOutside : Net2ParkingMgr.Resources.Lang.toInside;
            } else {
              direction = device.Value.FromOutsideWorld ? Net2ParkingMgr.Resources.Lang.toOutside : Net2ParkingMgr.Resources.Lang.toInside;
            }
            string readerName = device.Value.GetReaderNameBasedOnSubAddress(subAddress);
            if (GetRows().ContainsKey(readerName)) {
              continue;
            }
            GetRows().Add(readerName, new ReaderRow(direction, readerName, items, offset));
            offset = offset + 28;
            rowCount = rowCount + 1;
          }
        }
      }
      GroupBox group = new GroupBox();
      group.Name = UniqueNameGenerator.Next();
      parent.Controls.Add(group);
      // Header row, reader rows and one more 28 for the group caption: three readers give (3 + 1)
      // * 28 + 28 = 140.
      int height = (rowCount + 1) * 28 + 28;
      group.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      group.Location = new System.Drawing.Point(2, top);
      group.Size = new System.Drawing.Size(width, height);
      group.TabStop = false;
      group.BackColor = Color.Ivory;
      group.Text = Net2ParkingMgr.Resources.Lang.department + StringTable.GetString97() + department;
      new ReaderHeaderLayout(group, Net2ParkingMgr.Resources.Lang.destination, Net2ParkingMgr.Resources.Lang.peripheral, Net2ParkingMgr.Resources.Lang.ioBoardHdr, Net2ParkingMgr.Resources.Lang.input, GetRows().Values.ToList(), width - 4);
      return height;
    }
  }
}
