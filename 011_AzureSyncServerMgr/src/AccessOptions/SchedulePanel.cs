using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using A;
using AzureSyncGui;
using Net2AzureSyncServerMgr.Resources;
using Net2Base.DAO;

namespace AccessOptions;

public class SchedulePanel : UserControl {
    private List<ScheduleEntry> entries = new List<ScheduleEntry>();
    private Dictionary<int, string> timezoneNames = new Dictionary<int, string>();
    private int nextRowTop;
    private IContainer components;
    private Panel mainPanel;
    private Label headerLabel;
    private GroupBox fixedTimesGroupBox;
    private Panel timesScrollPanel;
    private Panel timesPanel;
    private GroupBox fixedIntervalGroupBox;
    private NumericUpDown intervalUpDown;
    private Label intervalLabel;
    private Button addTimeButton;
    private Label sampleTimeLabel1;
    private Button sampleRemoveButton2;
    private Button sampleRemoveButton1;
    private Label sampleTimeLabel2;
    private RadioButton useFixedTimesRadio;
    private RadioButton useFixedIntervalRadio;
    private GroupBox timezoneGroupBox;
    private Label timezoneLabel;
    private ComboBox timezoneComboBox;

    public event EventHandler SettingsChanged;

    public SchedulePanel(ToolTip toolTip1) {
        this.InitializeComponent();
        this.ApplyTexts(toolTip1);
        this.nextRowTop = 3;
    }

    private void ApplyTexts(ToolTip toolTip) {
        toolTip.SetToolTip(this.intervalUpDown, Generic_lang.setSyncInterval);
        toolTip.SetToolTip(this.useFixedIntervalRadio, Generic_lang.setFixedInterval);
        toolTip.SetToolTip(this.useFixedTimesRadio, Generic_lang.setFixedTimes);
        this.intervalLabel.Text = Generic_lang.syncIntervalInSec;
        this.fixedTimesGroupBox.Text = Generic_lang.syncFixedTimes;
        this.addTimeButton.Text = Generic_lang.addTime;
        this.useFixedIntervalRadio.Text = Generic_lang.useFixedInterval;
        this.useFixedTimesRadio.Text = Generic_lang.useFixedTimes;
        this.fixedIntervalGroupBox.Text = Generic_lang.syncFixedIntervalHdr;
        this.headerLabel.Text = Generic_lang.SyncTimesHdr;
        this.timezoneGroupBox.Text = Generic_lang.syncTimezone;
        this.timezoneLabel.Text = Generic_lang.selectTimezone;
    }

    public int Interval {
        get {
            return (int)this.intervalUpDown.Value;
        }
        set {
            this.intervalUpDown.Value = value;
        }
    }

    public List<SyncTimezone> Timezones {
        set {
            this.LoadTimezones(value);
        }
    }

    public List<Time> FixedTimes {
        get {
            return this.CollectFixedTimes();
        }
        set {
            this.LoadFixedTimes(value);
        }
    }

    public bool UseFixedInterval {
        get {
            return this.useFixedIntervalRadio.Checked;
        }
        set {
            this.ApplyUseFixedInterval(value);
        }
    }

    public int TimezoneId {
        get {
            return this.GetSelectedTimezoneId();
        }
        set {
            this.SelectTimezone(value);
        }
    }

    private void LoadFixedTimes(List<Time> times) {
        this.entries.Clear();
        this.timesPanel.Controls.Clear();
        this.timesPanel.Height = 218;
        this.nextRowTop = 3;
        foreach (Time item in times) {
            this.AddTimeRow(item);
        }
    }

    private void LoadTimezones(List<SyncTimezone> timezones) {
        this.timezoneComboBox.Items.Clear();
        foreach (SyncTimezone current in timezones) {
            this.timezoneComboBox.Items.Add(current);
        }
    }

    private void ApplyUseFixedInterval(bool useFixedInterval) {
        this.useFixedIntervalRadio.Checked = useFixedInterval;
        this.fixedIntervalGroupBox.Enabled = useFixedInterval;
        this.useFixedTimesRadio.Checked = !useFixedInterval;
        this.fixedTimesGroupBox.Visible = !useFixedInterval;
    }

    private List<Time> CollectFixedTimes() {
        List<Time> list = new List<Time>();
        foreach (ScheduleEntry current in this.entries) {
            list.Add(current.time);
        }
        return list;
    }

    private void AddTimeRow(Time time) {
        Label label = new Label();
        label.Text = string.Format("{0}:{1}", time.Hour, time.Min);
        label.AutoSize = true;
        label.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
        label.Location = new Point(21, this.nextRowTop + 6);
        label.Size = new Size(45, 19);
        Button button = new Button();
        button.Location = new Point(88, this.nextRowTop);
        button.Size = new Size(101, 30);
        button.TabIndex = 2;
        button.Text = Generic_lang.remove;
        button.UseVisualStyleBackColor = true;
        button.Click += OnRemoveTimeClick;
        this.nextRowTop += 36;
        if (this.timesPanel.Height < this.nextRowTop) {
            this.timesPanel.Height = this.nextRowTop;
        }
        this.timesPanel.Controls.Add(label);
        this.timesPanel.Controls.Add(button);
        this.entries.Add(new ScheduleEntry(label, button, time));
    }

    private void OnRemoveTimeClick(object sender, EventArgs e) {
        ScheduleEntry removed = null;
        foreach (ScheduleEntry item in this.entries) {
            if (removed != null) {
                item.removeButton.Top -= 36;
                item.label.Top -= 36;
            }
            if (item.removeButton == sender) {
                removed = item;
            }
        }
        if (removed != null) {
            this.timesPanel.Controls.Remove(removed.removeButton);
            this.timesPanel.Controls.Remove(removed.label);
            this.entries.Remove(removed);
            this.timesPanel.Height -= 36;
            this.nextRowTop -= 36;
            if (this.SettingsChanged != null) {
                this.SettingsChanged(this, e);
            }
        }
    }

    private void OnAddTimeClick(object sender, EventArgs e) {
        TimeEditorDialog dialog = new TimeEditorDialog(this.FixedTimes);
        dialog.TimesAccepted += OnTimesChanged;
        dialog.ShowDialog();
        if (this.SettingsChanged != null) {
            this.SettingsChanged(this, e);
        }
    }

    private void OnTimesChanged(object sender, EventArgs e) {
        this.LoadFixedTimes((sender as TimeEditorDialog).GetTimes());
    }

    private void OnModeChanged(object sender, EventArgs e) {
        if (this.useFixedIntervalRadio.Checked) {
            this.fixedIntervalGroupBox.Enabled = true;
            this.fixedTimesGroupBox.Visible = false;
            this.intervalUpDown.Enabled = true;
            this.intervalLabel.Enabled = true;
            this.timezoneGroupBox.Visible = true;
        } else {
            this.fixedIntervalGroupBox.Enabled = false;
            this.timezoneGroupBox.Visible = false;
            this.fixedTimesGroupBox.Enabled = true;
            this.intervalUpDown.Enabled = false;
            this.intervalLabel.Enabled = false;
            this.fixedTimesGroupBox.Visible = true;
        }
        if (this.SettingsChanged != null) {
            this.SettingsChanged(this, e);
        }
    }

    private int GetSelectedTimezoneId() {
        try {
            return (this.timezoneComboBox.SelectedItem as SyncTimezone).GetId();
        } catch (Exception) {
            return 1;
        }
    }

    private void SelectTimezone(int timezoneId) {
        foreach (object item in this.timezoneComboBox.Items) {
            if (((SyncTimezone)item).GetId() == timezoneId) {
                this.timezoneComboBox.SelectedItem = item;
                break;
            }
        }
    }

    protected override void Dispose(bool disposing) {
        if (disposing && this.components != null) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.mainPanel = new Panel();
        this.useFixedTimesRadio = new RadioButton();
        this.useFixedIntervalRadio = new RadioButton();
        this.fixedTimesGroupBox = new GroupBox();
        this.addTimeButton = new Button();
        this.timesScrollPanel = new Panel();
        this.timesPanel = new Panel();
        this.sampleRemoveButton2 = new Button();
        this.sampleRemoveButton1 = new Button();
        this.sampleTimeLabel2 = new Label();
        this.sampleTimeLabel1 = new Label();
        this.fixedIntervalGroupBox = new GroupBox();
        this.intervalUpDown = new NumericUpDown();
        this.intervalLabel = new Label();
        this.headerLabel = new Label();
        this.timezoneGroupBox = new GroupBox();
        this.timezoneLabel = new Label();
        this.timezoneComboBox = new ComboBox();
        this.mainPanel.SuspendLayout();
        this.fixedTimesGroupBox.SuspendLayout();
        this.timesScrollPanel.SuspendLayout();
        this.timesPanel.SuspendLayout();
        this.fixedIntervalGroupBox.SuspendLayout();
        this.intervalUpDown.BeginInit();
        this.timezoneGroupBox.SuspendLayout();
        this.SuspendLayout();
        this.mainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.mainPanel.Controls.Add(this.timezoneGroupBox);
        this.mainPanel.Controls.Add(this.useFixedTimesRadio);
        this.mainPanel.Controls.Add(this.useFixedIntervalRadio);
        this.mainPanel.Controls.Add(this.fixedTimesGroupBox);
        this.mainPanel.Controls.Add(this.fixedIntervalGroupBox);
        this.mainPanel.Controls.Add(this.headerLabel);
        this.mainPanel.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.mainPanel.Location = new Point(0, 0);
        this.mainPanel.Name = "panel1";
        this.mainPanel.Size = new Size(574, 388);
        this.mainPanel.TabIndex = 11;
        this.useFixedTimesRadio.Anchor = AnchorStyles.Top;
        this.useFixedTimesRadio.AutoSize = true;
        this.useFixedTimesRadio.Location = new Point(319, 60);
        this.useFixedTimesRadio.Name = "rbUseFixedTimes";
        this.useFixedTimesRadio.Size = new Size(195, 23);
        this.useFixedTimesRadio.TabIndex = 42;
        this.useFixedTimesRadio.TabStop = true;
        this.useFixedTimesRadio.Text = "rbUseFixedTimes";
        this.useFixedTimesRadio.UseVisualStyleBackColor = true;
        this.useFixedIntervalRadio.Anchor = AnchorStyles.Top;
        this.useFixedIntervalRadio.AutoSize = true;
        this.useFixedIntervalRadio.Checked = true;
        this.useFixedIntervalRadio.Location = new Point(22, 60);
        this.useFixedIntervalRadio.Name = "rbUseFixedInterval";
        this.useFixedIntervalRadio.Size = new Size(235, 23);
        this.useFixedIntervalRadio.TabIndex = 41;
        this.useFixedIntervalRadio.TabStop = true;
        this.useFixedIntervalRadio.Text = "rbUseFixedInterval";
        this.useFixedIntervalRadio.UseVisualStyleBackColor = true;
        this.useFixedIntervalRadio.CheckedChanged += OnModeChanged;
        this.fixedTimesGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
        this.fixedTimesGroupBox.Controls.Add(this.addTimeButton);
        this.fixedTimesGroupBox.Controls.Add(this.timesScrollPanel);
        this.fixedTimesGroupBox.Enabled = false;
        this.fixedTimesGroupBox.Location = new Point(19, 154);
        this.fixedTimesGroupBox.Name = "gbTimezones";
        this.fixedTimesGroupBox.Size = new Size(537, 232);
        this.fixedTimesGroupBox.TabIndex = 38;
        this.fixedTimesGroupBox.TabStop = false;
        this.fixedTimesGroupBox.Text = "gbTimezones";
        this.fixedTimesGroupBox.Visible = false;
        this.addTimeButton.Location = new Point(6, 37);
        this.addTimeButton.Name = "addtimeBTN";
        this.addTimeButton.Size = new Size(172, 30);
        this.addTimeButton.TabIndex = 1;
        this.addTimeButton.Text = "btnAddTime";
        this.addTimeButton.UseVisualStyleBackColor = true;
        this.addTimeButton.Click += OnAddTimeClick;
        this.timesScrollPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.timesScrollPanel.AutoScroll = true;
        this.timesScrollPanel.BorderStyle = BorderStyle.Fixed3D;
        this.timesScrollPanel.Controls.Add(this.timesPanel);
        this.timesScrollPanel.Location = new Point(295, 15);
        this.timesScrollPanel.Name = "panel2";
        this.timesScrollPanel.Size = new Size(234, 211);
        this.timesScrollPanel.TabIndex = 0;
        this.timesPanel.Controls.Add(this.sampleRemoveButton2);
        this.timesPanel.Controls.Add(this.sampleRemoveButton1);
        this.timesPanel.Controls.Add(this.sampleTimeLabel2);
        this.timesPanel.Controls.Add(this.sampleTimeLabel1);
        this.timesPanel.Location = new Point(3, 1);
        this.timesPanel.Name = "panel3";
        this.timesPanel.Size = new Size(201, 218);
        this.timesPanel.TabIndex = 0;
        this.sampleRemoveButton2.Location = new Point(88, 39);
        this.sampleRemoveButton2.Name = "removeTimeBTN";
        this.sampleRemoveButton2.Size = new Size(101, 30);
        this.sampleRemoveButton2.TabIndex = 3;
        this.sampleRemoveButton2.Text = "btnRemove";
        this.sampleRemoveButton2.UseVisualStyleBackColor = true;
        this.sampleRemoveButton1.Location = new Point(88, 3);
        this.sampleRemoveButton1.Name = "installTimeBTN";
        this.sampleRemoveButton1.Size = new Size(101, 30);
        this.sampleRemoveButton1.TabIndex = 2;
        this.sampleRemoveButton1.Text = "btnRemove";
        this.sampleRemoveButton1.UseVisualStyleBackColor = true;
        this.sampleTimeLabel2.AutoSize = true;
        this.sampleTimeLabel2.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.sampleTimeLabel2.Location = new Point(21, 45);
        this.sampleTimeLabel2.Name = "label2";
        this.sampleTimeLabel2.Size = new Size(45, 19);
        this.sampleTimeLabel2.TabIndex = 1;
        this.sampleTimeLabel2.Text = "label2";
        this.sampleTimeLabel1.AutoSize = true;
        this.sampleTimeLabel1.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.sampleTimeLabel1.Location = new Point(21, 9);
        this.sampleTimeLabel1.Name = "label1";
        this.sampleTimeLabel1.Size = new Size(45, 19);
        this.sampleTimeLabel1.TabIndex = 0;
        this.sampleTimeLabel1.Text = "label1";
        this.fixedIntervalGroupBox.Anchor = AnchorStyles.Top;
        this.fixedIntervalGroupBox.Controls.Add(this.intervalUpDown);
        this.fixedIntervalGroupBox.Controls.Add(this.intervalLabel);
        this.fixedIntervalGroupBox.Location = new Point(19, 89);
        this.fixedIntervalGroupBox.Name = "gbFixedInterval";
        this.fixedIntervalGroupBox.Size = new Size(537, 56);
        this.fixedIntervalGroupBox.TabIndex = 37;
        this.fixedIntervalGroupBox.TabStop = false;
        this.fixedIntervalGroupBox.Text = "gbFixedInterval";
        this.intervalUpDown.Anchor = AnchorStyles.Top;
        this.intervalUpDown.Location = new Point(296, 21);
        this.intervalUpDown.Maximum = new decimal(new [] { 650000, 0, 0, 0 });
        this.intervalUpDown.Minimum = new decimal(new [] { 10, 0, 0, 0 });
        this.intervalUpDown.Name = "intervalNUD";
        this.intervalUpDown.Size = new Size(71, 27);
        this.intervalUpDown.TabIndex = 38;
        this.intervalUpDown.Value = new decimal(new [] { 10, 0, 0, 0 });
        this.intervalLabel.Anchor = AnchorStyles.Top;
        this.intervalLabel.AutoSize = true;
        this.intervalLabel.Location = new Point(7, 25);
        this.intervalLabel.Name = "label1";
        this.intervalLabel.Size = new Size(235, 19);
        this.intervalLabel.TabIndex = 37;
        this.intervalLabel.Text = "label1";
        this.headerLabel.AutoSize = true;
        this.headerLabel.Font = new Font("Microsoft Sans Serif", 26.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.headerLabel.Location = new Point(12, 4);
        this.headerLabel.Name = "label6";
        this.headerLabel.Size = new Size(441, 42);
        this.headerLabel.TabIndex = 32;
        this.headerLabel.Text = "label6";
        this.timezoneGroupBox.Anchor = AnchorStyles.Top;
        this.timezoneGroupBox.Controls.Add(this.timezoneLabel);
        this.timezoneGroupBox.Controls.Add(this.timezoneComboBox);
        this.timezoneGroupBox.Location = new Point(19, 154);
        this.timezoneGroupBox.Name = "gbTimeZone";
        this.timezoneGroupBox.Size = new Size(537, 232);
        this.timezoneGroupBox.TabIndex = 43;
        this.timezoneGroupBox.TabStop = false;
        this.timezoneGroupBox.Text = "gbTimezone";
        this.timezoneLabel.AutoSize = true;
        this.timezoneLabel.Location = new Point(6, 43);
        this.timezoneLabel.Name = "label6";
        this.timezoneLabel.Size = new Size(127, 19);
        this.timezoneLabel.TabIndex = 1;
        this.timezoneLabel.Text = "selectTimezone";
        this.timezoneComboBox.DisplayMember = "Name";
        this.timezoneComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.timezoneComboBox.FormattingEnabled = true;
        this.timezoneComboBox.Location = new Point(184, 40);
        this.timezoneComboBox.Name = "TimezoneCB";
        this.timezoneComboBox.Size = new Size(307, 27);
        this.timezoneComboBox.TabIndex = 0;
        this.timezoneComboBox.ValueMember = "Key";
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.mainPanel);
        this.Name = "SyncConfigUC";
        this.Size = new Size(574, 388);
        this.mainPanel.ResumeLayout(false);
        this.mainPanel.PerformLayout();
        this.fixedTimesGroupBox.ResumeLayout(false);
        this.timesScrollPanel.ResumeLayout(false);
        this.timesPanel.ResumeLayout(false);
        this.timesPanel.PerformLayout();
        this.fixedIntervalGroupBox.ResumeLayout(false);
        this.fixedIntervalGroupBox.PerformLayout();
        this.intervalUpDown.EndInit();
        this.timezoneGroupBox.ResumeLayout(false);
        this.timezoneGroupBox.PerformLayout();
        this.ResumeLayout(false);
    }

    private class ScheduleEntry {
        public Label label;
        public Button removeButton;
        public Time time;

        public ScheduleEntry(Label label, Button removeButton, Time time) {
            this.label = label;
            this.removeButton = removeButton;
            this.time = time;
        }
    }
}
