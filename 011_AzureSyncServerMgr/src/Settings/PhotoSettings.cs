/*
 * A WinForms control that edits photo sync settings: an enable checkbox that gates the settings
 * area, a choice between a repeat interval and fixed times, and a list of times shown as label and
 * remove-button rows. Callers read and write the settings through the public get and set methods,
 * and user edits raise the handlers registered with AddChangedHandler. Each time row is kept both
 * in timeSlots and as controls in pnlTimes, spaced 36 pixels apart. nextSlotTop tracks where the
 * next row goes, and UpdateContainerHeight adds one row's height to plControls for each slot after
 * the first.
 */
using Net2AzureSyncServerMgr.Resources;
using Net2Base.DAO;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using UiAssets;

namespace AccessOptions {
    public class PhotoSyncPanel : UserControl {

        #region EventHandler

        private EventHandler changed;
        /// <summary>
        /// Adds the handler without a lock: it combines onto a snapshot of changed and publishes it
        /// with CompareExchange, retrying whenever another thread replaced the field in between, so
        /// concurrent adds and removes are not lost.
        /// </summary>
        public void AddChangedHandler(EventHandler value) {
            EventHandler eventDelegate = changed;
            while (true) {
                EventHandler comparand = eventDelegate;
                EventHandler innerEventDelegate = (EventHandler)Delegate.Combine(comparand, value);
                eventDelegate = System.Threading.Interlocked.CompareExchange<EventHandler>(ref changed, innerEventDelegate, comparand);
                if (eventDelegate == comparand) break;
            }
        }
        /// <summary>
        /// Uses the same compare-and-swap loop as AddChangedHandler but with Delegate.Remove; a
        /// handler that is not registered leaves the list as it was.
        /// </summary>
        public void RemoveChangedHandler(EventHandler value) {
            EventHandler eventDelegate = changed;
            while (true) {
                EventHandler comparand = eventDelegate;
                EventHandler innerEventDelegate = (EventHandler)Delegate.Remove(comparand, value);
                eventDelegate = System.Threading.Interlocked.CompareExchange<EventHandler>(ref changed, innerEventDelegate, comparand);
                if (eventDelegate == comparand) break;
            }
        }

        #endregion

        /// <summary>
        /// Its order matches the rows' vertical order in pnlTimes and is the order GetTimes
        /// returns.
        /// </summary>
        List<TimeSlot> timeSlots = new List<TimeSlot>();
        /// <summary>
        /// Y position inside pnlTimes for the next row; RebuildTimes resets it to 3, and each added
        /// or removed row moves it by 36.
        /// </summary>
        private int nextSlotTop;
        /// <summary>
        /// Height of plControls when it holds one row or none: 24 less than the designer height, so
        /// 159 - 24 = 135.
        /// </summary>
        private int baseContainerHeight;

        #region  Windows Form 

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel photoPanel;
        private Label lblHdrPhotoSync;
        private CheckBox chkEnable;
        private Panel plEnable;
        private Panel plControls;
        private GroupBox gbExecutionTiming;
        private TabControl tabControl1;
        private TabPage tpInterval;
        private Label lbInterval;
        private TabPage tpTimes;
        private RadioButton rbTimes;
        private RadioButton rbInterval;
        private NumericUpDown nudInterval;
        private Button btnAddNewTime;
        private Panel pnlTimes;

        #endregion

        #region constructor

        public PhotoSyncPanel(System.Windows.Forms.ToolTip photoTooltip) {
            this.InitializeComponent();

            // Read right after InitializeComponent, before UpdateContainerHeight resizes
            // plControls, so it comes from the designer size.
            baseContainerHeight = plControls.Height - 24;


            // Flat buttons, an item height of 1 and fixed sizing hide the tab strip, so pages
            // change only through the radio buttons.
            tabControl1.Appearance = TabAppearance.FlatButtons;
            tabControl1.ItemSize = new Size(0, 1);
            tabControl1.SizeMode = TabSizeMode.Fixed;
            tabControl1.Alignment = TabAlignment.Top;

            // Called directly to match plEnable.Enabled to the checkbox's starting state; changed
            // is still null here, so no handler fires.
            this.chkEnable_CheckedChanged(chkEnable, EventArgs.Empty);
            this.ApplyResources(photoTooltip);

            this.UpdateContainerHeight();

        }
        public void ApplyResources(System.Windows.Forms.ToolTip toolTip) {

            toolTip.SetToolTip(chkEnable, Generic_lang.ttEnablePhotoSync);

            lblHdrPhotoSync.Text = Generic_lang.lblHdrPhotoSyncSettings;
            chkEnable.Text = Generic_lang.chkEnablePhotoSync;
            gbExecutionTiming.Text = Generic_lang.gbxExecutionTiming;
            rbInterval.Text = Generic_lang.rbnInterval;
            lbInterval.Text = Generic_lang.lblInterval;
            rbTimes.Text = Generic_lang.rbnTimes;
            btnAddNewTime.Text = Generic_lang.btnAddTime;
        }

        #endregion

        #region Public Method

        public bool IsPhotoSyncEnabled() {
            return chkEnable.Checked;
        }
        public void SetPhotoSyncEnabled(bool value) {
            chkEnable.Checked = value;
        }

        public bool IsTimesMode() {
            return rbTimes.Checked;
        }
        public void SetTimesMode(bool value) {
            rbTimes.Checked = value;
        }

        /// <summary>
        /// Converts the decimal value to int; the designer sets no decimal places, so the value is
        /// whole.
        /// </summary>
        public int GetInterval() {
            return (int)nudInterval.Value;
        }
        /// <summary>
        /// A value outside 1 to 100 (the designer minimum and the default maximum) makes
        /// NumericUpDown throw ArgumentOutOfRangeException.
        /// </summary>
        public void SetInterval(int value) {
            nudInterval.Value = value;
        }

        public List<Time> GetTimes() {
            return this.CollectTimes();
        }
        public void SetTimes(List<Time> value) {
            this.RebuildTimes(value);
        }

        #endregion

        #region CheckBox Event

        private void chkEnable_CheckedChanged(object sender, EventArgs e) {
            plEnable.Enabled = chkEnable.Checked;
            changed?.Invoke(this, e);
        }

        #endregion

        #region RadioButton Event

        /// <summary>
        /// Both radio buttons share this handler, so one switch runs it twice, once for each
        /// button, and raises changed twice. Tab page 0 is the interval page and page 1 the times
        /// page.
        /// </summary>
        private void rbTiming_CheckedChanged(object sender, EventArgs e) {
            if (rbInterval.Checked) {
                tabControl1.SelectedTab = tabControl1.TabPages[0];
            }
            else {
                tabControl1.SelectedTab = tabControl1.TabPages[1];
            }
            changed?.Invoke(this, e);
        }

        #endregion

        #region Button Event

        /// <summary>
        /// The dialog gets a fresh list from GetTimes. If the dialog raises TimesAccepted,
        /// timeEditor_TimesChanged rebuilds the rows. changed is raised after ShowDialog returns,
        /// whether or not the times were accepted.
        /// </summary>
        private void btnAddNewTime_Click(object sender, EventArgs e) {

            AzureSyncGui.TimeEditorDialog editor = new AzureSyncGui.TimeEditorDialog(this.GetTimes());
            editor.TimesAccepted += timeEditor_TimesChanged;
            editor.ShowDialog();

            changed?.Invoke(this, e);
        }
        private List<Time> CollectTimes() {
            List<Time> result = new List<Time>();
            foreach (TimeSlot item in timeSlots) {
                result.Add(item.TimeValue);
            }
            return result;
        }
        /// <summary>
        /// Clears both the slot list and the row controls, then appends rows in list order; a null
        /// list throws in the foreach.
        /// </summary>
        private void RebuildTimes(List<Time> times) {

            timeSlots.Clear();
            pnlTimes.Controls.Clear();

            nextSlotTop = 3;
            foreach (Time item in times) {
                AddTimeSlot(item);
            }
        }
        /// <summary>
        /// Example: the first row puts its button at y=3 and its label at y=9; nextSlotTop becomes
        /// 39, which is more than the designer height of 34, so pnlTimes grows to 39. The second
        /// row goes at 39 and 45.
        /// </summary>
        private void AddTimeSlot(Time time) {

            Label lalbel = new Label();
            lalbel.Text = string.Format(UiStrings.ct(), time.Hour, time.Min);
            lalbel.AutoSize = true;
            lalbel.Font = new Font(UiStrings.u(), (float)12, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lalbel.Location = new System.Drawing.Point(21, nextSlotTop + 6);
            lalbel.Size = new Size(45, 19);

            Button button = new Button();
            button.Location = new System.Drawing.Point(110, nextSlotTop);
            button.Size = new Size(101, 30);
            button.TabIndex = 2;
            button.Text = Generic_lang.@remove;
            button.UseVisualStyleBackColor = true;
            button.Click += removeButton_Click;

            nextSlotTop += 36;
            if (pnlTimes.Height < nextSlotTop) {
                pnlTimes.Height = nextSlotTop;
            }

            pnlTimes.Controls.Add(lalbel);
            pnlTimes.Controls.Add(button);
            timeSlots.Add(new TimeSlot(lalbel, button, time));

            this.UpdateContainerHeight();


        }
        /// <summary>
        /// Rows after the clicked one move up 36; the clicked row itself does not move. Example:
        /// rows at 3, 39 and 75; removing the middle one moves the last to 39, nextSlotTop goes
        /// from 111 to 75, and pnlTimes shrinks to 75. If the last row is removed, the panel keeps
        /// its height.
        /// </summary>
        private void removeButton_Click(object sender, EventArgs e) {

            TimeSlot temp = null;
            foreach (TimeSlot item in timeSlots) {
                if (temp != null) {
                    item.RemoveButton.Top -= 36;
                    item.TimeLabel.Top -= 36;
                }
                if (item.RemoveButton == sender) {
                    temp = item;
                }
            }
            if (temp != null) {
                pnlTimes.Controls.Remove(temp.RemoveButton);
                pnlTimes.Controls.Remove(temp.TimeLabel);
                timeSlots.Remove(temp);
                if (timeSlots.Count > 0) {
                    pnlTimes.Height -= 36;
                }
                nextSlotTop -= 36;

                this.UpdateContainerHeight();
                changed?.Invoke(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Example: three slots give 135 + 2 × 36 = 207.
        /// </summary>
        public void UpdateContainerHeight() {
            if (timeSlots.Count <= 1) {
                plControls.Height = baseContainerHeight;
            } else {
                plControls.Height = baseContainerHeight + ((timeSlots.Count - 1) * 36);
            }
        }

        /// <summary>
        /// Replaces every row with the dialog's list of times.
        /// </summary>
        private void timeEditor_TimesChanged(object sender, EventArgs e) {
            this.SetTimes((sender as AzureSyncGui.TimeEditorDialog).GetTimes());
        }

        protected override void Dispose(bool disposing) {
            if ((disposing) && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Links a row's label and remove button to its Time, so removeButton_Click can find the
        /// row by the button reference.
        /// </summary>
        private class TimeSlot {
            public Label TimeLabel;
            public Button RemoveButton;
            public Time TimeValue;
            public TimeSlot(Label lalbel, Button button, Time time) {
                TimeLabel = lalbel;
                RemoveButton = button;
                TimeValue = time;
            }
        }

        /// <summary>
        /// rbInterval starts checked and nudInterval starts at its minimum of 1.
        /// </summary>
        private void InitializeComponent() {
            photoPanel = new System.Windows.Forms.Panel();
            plEnable = new System.Windows.Forms.Panel();
            plControls = new System.Windows.Forms.Panel();
            gbExecutionTiming = new System.Windows.Forms.GroupBox();
            tabControl1 = new System.Windows.Forms.TabControl();
            tpInterval = new System.Windows.Forms.TabPage();
            nudInterval = new System.Windows.Forms.NumericUpDown();
            lbInterval = new System.Windows.Forms.Label();
            tpTimes = new System.Windows.Forms.TabPage();
            btnAddNewTime = new System.Windows.Forms.Button();
            rbTimes = new System.Windows.Forms.RadioButton();
            rbInterval = new System.Windows.Forms.RadioButton();
            chkEnable = new System.Windows.Forms.CheckBox();
            lblHdrPhotoSync = new System.Windows.Forms.Label();
            pnlTimes = new System.Windows.Forms.Panel();
            photoPanel.SuspendLayout();
            plEnable.SuspendLayout();
            plControls.SuspendLayout();
            gbExecutionTiming.SuspendLayout();
            tabControl1.SuspendLayout();
            tpInterval.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(nudInterval)).BeginInit();
            tpTimes.SuspendLayout();
            this.SuspendLayout();
            // 
            // photoPanel
            // 
            photoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            photoPanel.Controls.Add(plEnable);
            photoPanel.Controls.Add(chkEnable);
            photoPanel.Controls.Add(lblHdrPhotoSync);
            photoPanel.Font = new System.Drawing.Font(UiStrings.u(), (float)12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            photoPanel.Location = new System.Drawing.Point(0, 0);
            photoPanel.Name = UiStrings.cU();
            photoPanel.Size = new System.Drawing.Size(574, 385);
            photoPanel.TabIndex = 46;
            // 
            // plEnable
            // 
            plEnable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom))));
            plEnable.AutoScroll = true;
            plEnable.Controls.Add(plControls);
            plEnable.Location = new System.Drawing.Point(3, 78);
            plEnable.Name = UiStrings.L();
            plEnable.Size = new System.Drawing.Size(568, 303);
            plEnable.TabIndex = 62;
            // 
            // plControls
            // 
            plControls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            plControls.BackColor = System.Drawing.SystemColors.Control;
            plControls.Controls.Add(gbExecutionTiming);
            plControls.Location = new System.Drawing.Point(0, 3);
            plControls.Name = UiStrings.cu();
            plControls.Size = new System.Drawing.Size(565, 159);
            plControls.TabIndex = 0;
            // 
            // gbExecutionTiming
            // 
            gbExecutionTiming.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            gbExecutionTiming.Controls.Add(tabControl1);
            gbExecutionTiming.Controls.Add(rbTimes);
            gbExecutionTiming.Controls.Add(rbInterval);
            gbExecutionTiming.Location = new System.Drawing.Point(3, 8);
            gbExecutionTiming.Name = UiStrings.cV();
            gbExecutionTiming.Size = new System.Drawing.Size(559, 148);
            gbExecutionTiming.TabIndex = 7;
            gbExecutionTiming.TabStop = false;
            gbExecutionTiming.Text = UiStrings.cv();
            // 
            // tabControl1
            // 
            tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            tabControl1.Controls.Add(tpInterval);
            tabControl1.Controls.Add(tpTimes);
            tabControl1.Location = new System.Drawing.Point(6, 51);
            tabControl1.Name = UiStrings.cW();
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(547, 91);
            tabControl1.TabIndex = 2;
            // 
            // tpInterval
            // 
            tpInterval.BackColor = System.Drawing.SystemColors.Control;
            tpInterval.Controls.Add(nudInterval);
            tpInterval.Controls.Add(lbInterval);
            tpInterval.Location = new System.Drawing.Point(4, 28);
            tpInterval.Name = UiStrings.cw();
            tpInterval.Padding = new System.Windows.Forms.Padding(3);
            tpInterval.Size = new System.Drawing.Size(539, 59);
            tpInterval.TabIndex = 0;
            // 
            // nudInterval
            // 
            nudInterval.Location = new System.Drawing.Point(287, 17);
            nudInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            nudInterval.Name = UiStrings.cX();
            nudInterval.Size = new System.Drawing.Size(49, 27);
            nudInterval.TabIndex = 7;
            nudInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            nudInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lbInterval
            // 
            lbInterval.AutoSize = true;
            lbInterval.Location = new System.Drawing.Point(6, 19);
            lbInterval.Name = UiStrings.cx();
            lbInterval.Size = new System.Drawing.Size(214, 19);
            lbInterval.TabIndex = 0;
            lbInterval.Text = UiStrings.cY();
            // 
            // tpTimes
            // 
            tpTimes.BackColor = System.Drawing.SystemColors.Control;
            tpTimes.Controls.Add(pnlTimes);
            tpTimes.Controls.Add(btnAddNewTime);
            tpTimes.Location = new System.Drawing.Point(4, 28);
            tpTimes.Name = UiStrings.cy();
            tpTimes.Padding = new System.Windows.Forms.Padding(3);
            tpTimes.Size = new System.Drawing.Size(539, 59);
            tpTimes.TabIndex = 1;
            // 
            // btnAddNewTime
            // 
            btnAddNewTime.Location = new System.Drawing.Point(15, 12);
            btnAddNewTime.Name = UiStrings.cZ();
            btnAddNewTime.Size = new System.Drawing.Size(168, 32);
            btnAddNewTime.TabIndex = 1;
            btnAddNewTime.Text = UiStrings.aL();
            btnAddNewTime.UseVisualStyleBackColor = true;
            btnAddNewTime.Click += btnAddNewTime_Click;
            // 
            // rbTimes
            // 
            rbTimes.AutoSize = true;
            rbTimes.Location = new System.Drawing.Point(297, 26);
            rbTimes.Name = UiStrings.cz();
            rbTimes.Size = new System.Drawing.Size(83, 23);
            rbTimes.TabIndex = 1;
            rbTimes.Text = UiStrings.DA();
            rbTimes.UseVisualStyleBackColor = true;
            rbTimes.CheckedChanged += rbTiming_CheckedChanged;
            // 
            // rbInterval
            // 
            rbInterval.AutoSize = true;
            rbInterval.Checked = true;
            rbInterval.Location = new System.Drawing.Point(13, 26);
            rbInterval.Name = UiStrings.Da();
            rbInterval.Size = new System.Drawing.Size(96, 23);
            rbInterval.TabIndex = 0;
            rbInterval.TabStop = true;
            rbInterval.Text = UiStrings.DB();
            rbInterval.UseVisualStyleBackColor = true;
            rbInterval.CheckedChanged += rbTiming_CheckedChanged;
            // 
            // chkEnable
            // 
            chkEnable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            chkEnable.AutoSize = true;
            chkEnable.Location = new System.Drawing.Point(323, 49);
            chkEnable.Name = UiStrings.Db();
            chkEnable.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            chkEnable.Size = new System.Drawing.Size(218, 23);
            chkEnable.TabIndex = 1;
            chkEnable.Text = UiStrings.DC();
            chkEnable.UseVisualStyleBackColor = true;
            chkEnable.CheckedChanged += chkEnable_CheckedChanged;
            // 
            // lblHdrPhotoSync
            // 
            lblHdrPhotoSync.AutoSize = true;
            lblHdrPhotoSync.Font = new Font(UiStrings.u(), (float)26.25, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblHdrPhotoSync.Location = new System.Drawing.Point(12, 4);
            lblHdrPhotoSync.Name = UiStrings.Dc();
            lblHdrPhotoSync.Size = new System.Drawing.Size(448, 42);
            lblHdrPhotoSync.TabIndex = 60;
            lblHdrPhotoSync.Text = UiStrings.DD();
            // 
            // pnlTimes
            // 
            pnlTimes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            pnlTimes.BackColor = System.Drawing.Color.Transparent;
            pnlTimes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pnlTimes.Location = new System.Drawing.Point(252, 10);
            pnlTimes.Name = UiStrings.Dd();
            pnlTimes.Size = new System.Drawing.Size(281, 34);
            pnlTimes.TabIndex = 2;
            // 
            // PhotoSyncPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF((float)8, (float)19);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(photoPanel);
            this.Font = new System.Drawing.Font(UiStrings.u(), (float)12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = UiStrings.DE();
            this.Size = new System.Drawing.Size(574, 388);
            photoPanel.ResumeLayout(false);
            photoPanel.PerformLayout();
            plEnable.ResumeLayout(false);
            plControls.ResumeLayout(false);
            gbExecutionTiming.ResumeLayout(false);
            gbExecutionTiming.PerformLayout();
            tabControl1.ResumeLayout(false);
            tpInterval.ResumeLayout(false);
            tpInterval.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(nudInterval)).EndInit();
            tpTimes.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
