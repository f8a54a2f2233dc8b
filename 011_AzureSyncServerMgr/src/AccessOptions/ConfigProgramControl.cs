/*
 * Edits the settings for running an external program: an enable flag, the executable path and
 * parameters, network credentials, and a schedule that uses either a fixed interval or a list of
 * times of day. Callers read and write all of it through the public properties and subscribe to
 * Changed, which fires when the checkbox is toggled, the mode is switched, the path is edited or
 * the time list changes. The time list lives in timeRows, and each row owns a label and a remove
 * button drawn in pnTimePanel. nextTimeTop and the inner panel height are kept in step with the
 * row count, so the scrolling area grows by 36 pixels for each row beyond the first.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using AzureSyncGui;
using Net2AzureSyncServerMgr.Resources;
using Net2Base.DAO;
using UiStrings = UiAssets.UiStrings;

#endregion

namespace AccessOptions
{
    public class TimeSettingsControl : UserControl
    {
        public event EventHandler Changed;

        public TimeSettingsControl(ToolTip toolTip)
        {
            InitializeComponent();
            //Get original height of inner panel
            originalInnerHeight = pnGeneralInner.Height - 24;
            //To hide tabs
            tabRepeatEvery.Appearance = TabAppearance.FlatButtons;
            // A fixed tab strip with zero-width, one-pixel-high items leaves no usable headers, so
            // only the radio buttons choose the page.
            tabRepeatEvery.ItemSize = new Size(0, 1);
            tabRepeatEvery.SizeMode = TabSizeMode.Fixed;
            tabRepeatEvery.Alignment = TabAlignment.Top;

            // Matches pnGeneral's enabled state to the checkbox's starting value. No subscriber
            // can be attached yet, so Changed has no listener here.
            chkAppEnabled_CheckedChanged(chkAppEnabled, EventArgs.Empty);

            ApplyLocalizedText(toolTip);

            // Sets the inner panel height for the current row count, which is zero at this point.
            UpdateHeight();

        }

        public void ApplyLocalizedText(ToolTip toolTip)
        {
            toolTip.SetToolTip(chkAppEnabled, Generic_lang.ttEnableThirdParty);
            toolTip.SetToolTip(txtEXEPath, Generic_lang.ttExecutable);
            toolTip.SetToolTip(txtParameter, Generic_lang.ttParameters);

            lblHeader.Text = Generic_lang.lblHdrThirdPartySettings;
            chkAppEnabled.Text = Generic_lang.chkEnableThirdPartyApp;
            gbxApplication.Text = Generic_lang.gbxApplication;
            lblExecutable.Text = Generic_lang.lblExecutable;
            lblParameter.Text = Generic_lang.lblParameters;
            gbxNetworkCredentials.Text = Generic_lang.gbxNetworkCredentials;
            lblUser.Text = Generic_lang.lblUser;
            lblPassword.Text = Generic_lang.lblPassword;
            lblDomain.Text = Generic_lang.lblDomain;
            gbxExecutionProperties.Text = Generic_lang.gbxExecutionTiming;
            rbnInterval.Text = Generic_lang.rbnInterval;
            lblInterval.Text = Generic_lang.lblInterval;
            rbnTimes.Text = Generic_lang.rbnTimes;
            btnAddTime.Text = Generic_lang.btnAddTime;
        }

        public bool ThirdPartyEnabled
        {
            get { return chkAppEnabled.Checked; }
            set { chkAppEnabled.Checked = value; }
        }

        public string Executable
        {
            get { return txtEXEPath.Text; }
            set { txtEXEPath.Text = value; }
        }

        public string Parameters
        {
            get { return txtParameter.Text; }
            set { txtParameter.Text = value; }
        }

        public string UserName
        {
            get { return txtUser.Text; }
            set { txtUser.Text = value; }
        }

        public string Password
        {
            get { return txtPassword.Text; }
            set { txtPassword.Text = value; }
        }

        public string Domain
        {
            get { return txtDomain.Text; }
            set { txtDomain.Text = value; }
        }

        public bool UseTimes
        {
            get { return rbnTimes.Checked; }
            set { rbnTimes.Checked = value; }
        }

        public int Interval
        {
            // NumericUpDown holds a decimal. The setter throws ArgumentOutOfRangeException below
            // the designer Minimum of 1 or above the control's Maximum.
            get { return (int) nudTimeout.Value; }
            set { nudTimeout.Value = value; }
        }


        public List<Time> Times
        {
            // Each read builds a new list from timeRows, so editing the returned list does not
            // change the rows. Assign a list back to apply it.
            get { return GetTimes(); }
            set { SetTimes(value); }
        }


        private void chkAppEnabled_CheckedChanged(object sender, EventArgs e)
        {
            pnGeneral.Enabled = chkAppEnabled.Checked;
            Changed?.Invoke(this, e);

        }

        private void rbnRunMode_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons share this handler, so one switch of mode runs it twice, once for
            // each button, and raises Changed twice.
            if (rbnInterval.Checked)
                tabRepeatEvery.SelectedTab = tabRepeatEvery.TabPages[0];
            else
                tabRepeatEvery.SelectedTab = tabRepeatEvery.TabPages[1];
            Changed?.Invoke(this, e);

        }

        private void btnEXEBrowser_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.FileName = txtEXEPath.Text;
            // The filter text comes from UiStrings. The previous path preselects the file.
            dialog.Filter = UiStrings.De();
            if (dialog.ShowDialog() == DialogResult.OK)
                txtEXEPath.Text = dialog.FileName;
        }

        private void btnAddTime_Click(object sender, EventArgs e)
        {
            // The dialog gets a snapshot of the current times. The rows are rebuilt only if it
            // raises TimesAccepted, but Changed is raised after it closes whatever the outcome.
            TimeEditorDialog dialog = new TimeEditorDialog(Times);
            dialog.TimesAccepted += TimeEditor_Validate;
            dialog.ShowDialog();
            Changed?.Invoke(this, e);
        }

        private List<Time> GetTimes()
        {
            List<Time> times = new List<Time>();
            foreach (TimeRow row in timeRows)
            {
                times.Add(row.time);
            }
            return times;
        }

        private void SetTimes(List<Time> times)
        {
            // Removes every row and its controls, restarts layout at y=3, then re-adds the times
            // in list order. An empty list leaves the panel with no rows.
            timeRows.Clear();
            pnTimePanel.Controls.Clear();
            nextTimeTop = 3;
            foreach (Time time in times)
            {
                AddTimeRow(time);
            }
        }

        private void AddTimeRow(Time time)
        {
            Label label = new Label();
            // The format string comes from UiStrings and is filled with Hour and Min.
            label.Text = string.Format(UiStrings.ct(), time.Hour, time.Min);
            label.AutoSize = true;
            label.Font = new Font(UiStrings.u(), 12f, FontStyle.Bold);
            // Traced example: the first row puts its button at y=3 and its label at y=9, moves
            // nextTimeTop to 39 and grows pnTimePanel from 34 to 39. The second row sits at 39 and
            // 45 and grows the panel to 75.
            label.Location = new Point(21, nextTimeTop + 6);
            label.Size = new Size(45, 19);
            Button button = new Button();
            button.Location = new Point(110, nextTimeTop);
            button.Size = new Size(101, 30);
            button.TabIndex = 2;
            button.Text = Generic_lang.remove;
            button.UseVisualStyleBackColor = true;
            // The remove handler finds this row by comparing the sender with each row's button.
            button.Click += btnRemoveTime_Click;
            nextTimeTop += 36;
            if (pnTimePanel.Height < nextTimeTop)
                pnTimePanel.Height = nextTimeTop;
            pnTimePanel.Controls.Add(label);
            pnTimePanel.Controls.Add(button);
            timeRows.Add(new TimeRow(label, button, time));
            UpdateHeight();
        }

        private void btnRemoveTime_Click(object sender, EventArgs e)
        {
            TimeRow removed = null;
            // Rows after the clicked button move up 36 pixels to close the gap. Rows before it
            // keep their place.
            foreach (TimeRow row in timeRows)
            {
                if (removed != null)
                {
                    row.removeButton.Top -= 36;
                    row.timeLabel.Top -= 36;
                }
                if (row.removeButton == sender)
                    removed = row;
            }
            if (removed != null)
            {
                pnTimePanel.Controls.Remove(removed.removeButton);
                pnTimePanel.Controls.Remove(removed.timeLabel);
                timeRows.Remove(removed);
                // When the list becomes empty, the panel keeps one row's height.
                if (timeRows.Count > 0)
                    pnTimePanel.Height -= 36;
                // nextTimeTop goes back by one row, so the next added row takes the freed slot at
                // the bottom.
                nextTimeTop -= 36;
                UpdateHeight();
                Changed?.Invoke(this, e);
            }
        }

        public void UpdateHeight()
        {
            // The original height already has room for one row, and each further row adds 36
            // pixels. For example, three rows give originalInnerHeight + 72.
            if (timeRows.Count <= 1)
                pnGeneralInner.Height = originalInnerHeight;
            else
            {
                pnGeneralInner.Height = originalInnerHeight + (timeRows.Count - 1) * 36;
            }
        }

        private void TimeEditor_Validate(object sender, EventArgs e)
        {
            // The sender is the editor dialog, and its accepted times replace all current rows.
            SetTimes((sender as TimeEditorDialog).GetTimes());
        }

        private void txtEXEPath_TextChanged(object sender, EventArgs e)
        {
            // Only path edits raise Changed. Edits to parameters, credentials and the interval do
            // not.
            Changed?.Invoke(this, e);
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
        /// Pairs one scheduled Time with the label and button that show it, so removing a row can
        /// drop both controls and the value together.
        /// </summary>
        private class TimeRow
        {
            public TimeRow(Label timeLabel, Button removeButton, Time time)
            {
                this.timeLabel = timeLabel;
                this.removeButton = removeButton;
                this.time = time;
            }

            public Label timeLabel;
            public Button removeButton;

            public Time time;
        }

        private void InitializeComponent()
        {
            pnMainPanel = new Panel();
            pnGeneral = new Panel();
            pnGeneralInner = new Panel();
            gbxApplication = new GroupBox();
            txtParameter = new TextBox();
            lblParameter = new Label();
            btnEXEBrowser = new PictureBox();
            lblExecutable = new Label();
            txtEXEPath = new TextBox();
            gbxExecutionProperties = new GroupBox();
            tabRepeatEvery = new TabControl();
            pageInterval = new TabPage();
            nudTimeout = new NumericUpDown();
            lblInterval = new Label();
            pageTimeOfDay = new TabPage();
            btnAddTime = new Button();
            rbnTimes = new RadioButton();
            rbnInterval = new RadioButton();
            gbxNetworkCredentials = new GroupBox();
            txtDomain = new TextBox();
            lblDomain = new Label();
            txtPassword = new TextBox();
            lblPassword = new Label();
            txtUser = new TextBox();
            lblUser = new Label();
            chkAppEnabled = new CheckBox();
            lblHeader = new Label();
            pnTimePanel = new Panel();
            pnMainPanel.SuspendLayout();
            pnGeneral.SuspendLayout();
            pnGeneralInner.SuspendLayout();
            gbxApplication.SuspendLayout();
            ((ISupportInitialize) (btnEXEBrowser)).BeginInit();
            gbxExecutionProperties.SuspendLayout();
            tabRepeatEvery.SuspendLayout();
            pageInterval.SuspendLayout();
            ((ISupportInitialize) (nudTimeout)).BeginInit();
            pageTimeOfDay.SuspendLayout();
            gbxNetworkCredentials.SuspendLayout();
            SuspendLayout();
            // 
            // pnMainPanel
            // 
            pnMainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnMainPanel.Controls.Add(pnGeneral);
            pnMainPanel.Controls.Add(chkAppEnabled);
            pnMainPanel.Controls.Add(lblHeader);
            pnMainPanel.Font = new Font(UiStrings.u(), 12f, FontStyle.Regular);
            pnMainPanel.Location = new Point(0, 0);
            pnMainPanel.Name = UiStrings.cU();
            pnMainPanel.Size = new Size(574, 385);
            pnMainPanel.TabIndex = 46;
            // 
            // pnGeneral
            // 
            pnGeneral.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnGeneral.AutoScroll = true;
            pnGeneral.Controls.Add(pnGeneralInner);
            pnGeneral.Location = new Point(3, 92);
            pnGeneral.Name = UiStrings.L();
            pnGeneral.Size = new Size(568, 289);
            pnGeneral.TabIndex = 62;
            // 
            // pnGeneralInner
            // 
            pnGeneralInner.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pnGeneralInner.BackColor = SystemColors.Control;
            pnGeneralInner.Controls.Add(gbxApplication);
            pnGeneralInner.Controls.Add(gbxExecutionProperties);
            pnGeneralInner.Controls.Add(gbxNetworkCredentials);
            pnGeneralInner.Location = new Point(0, 3);
            pnGeneralInner.Name = UiStrings.cu();
            pnGeneralInner.Size = new Size(548, 512);
            pnGeneralInner.TabIndex = 0;
            // 
            // gbxApplication
            // 
            gbxApplication.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gbxApplication.Controls.Add(txtParameter);
            gbxApplication.Controls.Add(lblParameter);
            gbxApplication.Controls.Add(btnEXEBrowser);
            gbxApplication.Controls.Add(lblExecutable);
            gbxApplication.Controls.Add(txtEXEPath);
            gbxApplication.Location = new Point(3, 3);
            gbxApplication.Name = UiStrings.DF();
            gbxApplication.Size = new Size(539, 213);
            gbxApplication.TabIndex = 8;
            gbxApplication.TabStop = false;
            gbxApplication.Text = UiStrings.Df();
            // 
            // txtParameter
            // 
            txtParameter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtParameter.Location = new Point(175, 62);
            txtParameter.Multiline = true;
            txtParameter.Name = UiStrings.DG();
            txtParameter.Size = new Size(358, 145);
            txtParameter.TabIndex = 3;
            // 
            // lblParameter
            // 
            lblParameter.AutoSize = true;
            lblParameter.Location = new Point(12, 62);
            lblParameter.Name = UiStrings.Dg();
            lblParameter.Size = new Size(87, 19);
            lblParameter.TabIndex = 9;
            lblParameter.Text = UiStrings.DH();
            // 
            // btnEXEBrowser
            // 
            btnEXEBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnEXEBrowser.Image = ImageResources.LoadBitmapSeven();
            btnEXEBrowser.Location = new Point(508, 26);
            btnEXEBrowser.Name = UiStrings.Dh();
            btnEXEBrowser.Size = new Size(24, 24);
            btnEXEBrowser.TabIndex = 8;
            btnEXEBrowser.TabStop = false;
            btnEXEBrowser.Click += btnEXEBrowser_Click;
            // 
            // lblExecutable
            // 
            lblExecutable.AutoSize = true;
            lblExecutable.Location = new Point(12, 29);
            lblExecutable.Name = UiStrings.DI();
            lblExecutable.Size = new Size(84, 19);
            lblExecutable.TabIndex = 7;
            lblExecutable.Text = UiStrings.Di();
            // 
            // txtEXEPath
            // 
            txtEXEPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtEXEPath.Location = new Point(175, 26);
            txtEXEPath.Name = UiStrings.DJ();
            txtEXEPath.Size = new Size(327, 27);
            txtEXEPath.TabIndex = 2;
            txtEXEPath.TextChanged += txtEXEPath_TextChanged;
            // 
            // gbxExecutionProperties
            // 
            gbxExecutionProperties.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gbxExecutionProperties.Controls.Add(tabRepeatEvery);
            gbxExecutionProperties.Controls.Add(rbnTimes);
            gbxExecutionProperties.Controls.Add(rbnInterval);
            gbxExecutionProperties.Location = new Point(3, 357);
            gbxExecutionProperties.Name = UiStrings.cV();
            gbxExecutionProperties.Size = new Size(539, 150);
            gbxExecutionProperties.TabIndex = 7;
            gbxExecutionProperties.TabStop = false;
            gbxExecutionProperties.Text = UiStrings.cv();
            // 
            // tabRepeatEvery
            // 
            tabRepeatEvery.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabRepeatEvery.Controls.Add(pageInterval);
            tabRepeatEvery.Controls.Add(pageTimeOfDay);
            tabRepeatEvery.Location = new Point(6, 51);
            tabRepeatEvery.Name = UiStrings.cW();
            tabRepeatEvery.SelectedIndex = 0;
            tabRepeatEvery.Size = new Size(527, 92);
            tabRepeatEvery.TabIndex = 2;
            // 
            // pageInterval
            // 
            pageInterval.BackColor = SystemColors.Control;
            pageInterval.Controls.Add(nudTimeout);
            pageInterval.Controls.Add(lblInterval);
            pageInterval.Location = new Point(4, 28);
            pageInterval.Name = UiStrings.cw();
            pageInterval.Padding = new Padding(3);
            pageInterval.Size = new Size(519, 60);
            pageInterval.TabIndex = 0;
            // 
            // nudTimeout
            // 
            nudTimeout.Location = new Point(287, 17);
            nudTimeout.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudTimeout.Name = UiStrings.cX();
            nudTimeout.Size = new Size(49, 27);
            nudTimeout.TabIndex = 7;
            nudTimeout.TextAlign = HorizontalAlignment.Right;
            nudTimeout.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lblInterval
            // 
            lblInterval.AutoSize = true;
            lblInterval.Location = new Point(6, 19);
            lblInterval.Name = UiStrings.cx();
            lblInterval.Size = new Size(214, 19);
            lblInterval.TabIndex = 0;
            lblInterval.Text = UiStrings.cY();
            // 
            // pageTimeOfDay
            // 
            pageTimeOfDay.BackColor = SystemColors.Control;
            pageTimeOfDay.Controls.Add(pnTimePanel);
            pageTimeOfDay.Controls.Add(btnAddTime);
            pageTimeOfDay.Location = new Point(4, 28);
            pageTimeOfDay.Name = UiStrings.cy();
            pageTimeOfDay.Padding = new Padding(3);
            pageTimeOfDay.Size = new Size(519, 60);
            pageTimeOfDay.TabIndex = 1;
            // 
            // btnAddTime
            // 
            btnAddTime.Location = new Point(15, 12);
            btnAddTime.Name = UiStrings.cZ();
            btnAddTime.Size = new Size(168, 32);
            btnAddTime.TabIndex = 1;
            btnAddTime.Text = UiStrings.aL();
            btnAddTime.UseVisualStyleBackColor = true;
            btnAddTime.Click += btnAddTime_Click;
            // 
            // rbnTimes
            // 
            rbnTimes.AutoSize = true;
            rbnTimes.Location = new Point(297, 26);
            rbnTimes.Name = UiStrings.cz();
            rbnTimes.Size = new Size(83, 23);
            rbnTimes.TabIndex = 1;
            rbnTimes.Text = UiStrings.DA();
            rbnTimes.UseVisualStyleBackColor = true;
            rbnTimes.CheckedChanged += rbnRunMode_CheckedChanged;
            // 
            // rbnInterval
            // 
            rbnInterval.AutoSize = true;
            rbnInterval.Checked = true;
            rbnInterval.Location = new Point(13, 26);
            rbnInterval.Name = UiStrings.Da();
            rbnInterval.Size = new Size(96, 23);
            rbnInterval.TabIndex = 0;
            rbnInterval.TabStop = true;
            rbnInterval.Text = UiStrings.DB();
            rbnInterval.UseVisualStyleBackColor = true;
            rbnInterval.CheckedChanged += rbnRunMode_CheckedChanged;
            // 
            // gbxNetworkCredentials
            // 
            gbxNetworkCredentials.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gbxNetworkCredentials.Controls.Add(txtDomain);
            gbxNetworkCredentials.Controls.Add(lblDomain);
            gbxNetworkCredentials.Controls.Add(txtPassword);
            gbxNetworkCredentials.Controls.Add(lblPassword);
            gbxNetworkCredentials.Controls.Add(txtUser);
            gbxNetworkCredentials.Controls.Add(lblUser);
            gbxNetworkCredentials.Location = new Point(3, 222);
            gbxNetworkCredentials.Name = UiStrings.Dj();
            gbxNetworkCredentials.Size = new Size(539, 129);
            gbxNetworkCredentials.TabIndex = 6;
            gbxNetworkCredentials.TabStop = false;
            gbxNetworkCredentials.Text = UiStrings.DK();
            // 
            // txtDomain
            // 
            txtDomain.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtDomain.Location = new Point(172, 89);
            txtDomain.Name = UiStrings.Dk();
            txtDomain.Size = new Size(360, 27);
            txtDomain.TabIndex = 6;
            // 
            // lblDomain
            // 
            lblDomain.AutoSize = true;
            lblDomain.Location = new Point(9, 92);
            lblDomain.Name = UiStrings.DL();
            lblDomain.Size = new Size(63, 19);
            lblDomain.TabIndex = 9;
            lblDomain.Text = UiStrings.Dl();
            // 
            // txtPassword
            // 
            txtPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtPassword.Location = new Point(172, 56);
            txtPassword.Name = UiStrings.DM();
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(360, 27);
            txtPassword.TabIndex = 5;
            // 
            // lblPassword
            // 
            lblPassword.AutoSize = true;
            lblPassword.Location = new Point(9, 59);
            lblPassword.Name = UiStrings.Dm();
            lblPassword.Size = new Size(75, 19);
            lblPassword.TabIndex = 7;
            lblPassword.Text = UiStrings.DN();
            // 
            // txtUser
            // 
            txtUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtUser.Location = new Point(172, 23);
            txtUser.Name = UiStrings.Dn();
            txtUser.Size = new Size(361, 27);
            txtUser.TabIndex = 4;
            // 
            // lblUser
            // 
            lblUser.AutoSize = true;
            lblUser.Location = new Point(9, 26);
            lblUser.Name = UiStrings.DO();
            lblUser.Size = new Size(43, 19);
            lblUser.TabIndex = 5;
            lblUser.Text = UiStrings.Do();
            // 
            // chkAppEnabled
            // 
            chkAppEnabled.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            chkAppEnabled.AutoSize = true;
            chkAppEnabled.Location = new Point(255, 49);
            chkAppEnabled.Name = UiStrings.DP();
            chkAppEnabled.RightToLeft = RightToLeft.Yes;
            chkAppEnabled.Size = new Size(286, 23);
            chkAppEnabled.TabIndex = 1;
            chkAppEnabled.Text = UiStrings.Dp();
            chkAppEnabled.UseVisualStyleBackColor = true;
            chkAppEnabled.CheckedChanged += chkAppEnabled_CheckedChanged;
            // 
            // lblHeader
            // 
            lblHeader.AutoSize = true;
            lblHeader.Font = new Font(UiStrings.u(), 26.25f, FontStyle.Regular);
            lblHeader.Location = new Point(12, 4);
            lblHeader.Name = UiStrings.DQ();
            lblHeader.Size = new Size(291, 42);
            lblHeader.TabIndex = 60;
            lblHeader.Text = UiStrings.Dq();
            // 
            // pnTimePanel
            // 
            pnTimePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pnTimePanel.BackColor = Color.Transparent;
            pnTimePanel.BorderStyle = BorderStyle.FixedSingle;
            pnTimePanel.Location = new Point(266, 10);
            pnTimePanel.Name = UiStrings.Dd();
            pnTimePanel.Size = new Size(247, 34);
            pnTimePanel.TabIndex = 2;
            // 
            // TimeSettingsControl
            // 
            AutoScaleDimensions = new SizeF(8f, 19f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnMainPanel);
            Font = new Font(UiStrings.u(), 12f, FontStyle.Regular);
            Margin = new Padding(4);
            Name = UiStrings.DR();
            Size = new Size(574, 388);
            pnMainPanel.ResumeLayout(false);
            pnMainPanel.PerformLayout();
            pnGeneral.ResumeLayout(false);
            pnGeneralInner.ResumeLayout(false);
            gbxApplication.ResumeLayout(false);
            gbxApplication.PerformLayout();
            ((ISupportInitialize) (btnEXEBrowser)).EndInit();
            gbxExecutionProperties.ResumeLayout(false);
            gbxExecutionProperties.PerformLayout();
            tabRepeatEvery.ResumeLayout(false);
            pageInterval.ResumeLayout(false);
            pageInterval.PerformLayout();
            ((ISupportInitialize) (nudTimeout)).EndInit();
            pageTimeOfDay.ResumeLayout(false);
            gbxNetworkCredentials.ResumeLayout(false);
            gbxNetworkCredentials.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// The list order matches the rows' top-to-bottom position, which the shifting in
        /// btnRemoveTime_Click relies on.
        /// </summary>
        private List<TimeRow> timeRows = new List<TimeRow>();

        /// <summary>
        /// The y coordinate for the next row's button, 36 pixels below the last row. Its label sits
        /// 6 pixels lower.
        /// </summary>
        private int nextTimeTop;
        /// <summary>
        /// The inner panel height with at most one time row, taken just after the designer layout.
        /// </summary>
        private int originalInnerHeight;
        private IContainer components;
        private Panel pnMainPanel;
        private Label lblHeader;
        private CheckBox chkAppEnabled;
        private Panel pnGeneral;
        private Panel pnGeneralInner;
        private GroupBox gbxNetworkCredentials;
        private TextBox txtDomain;
        private Label lblDomain;
        private TextBox txtPassword;
        private Label lblPassword;
        private TextBox txtUser;
        private Label lblUser;
        private GroupBox gbxExecutionProperties;
        private TabControl tabRepeatEvery;
        private TabPage pageInterval;
        private Label lblInterval;
        private TabPage pageTimeOfDay;
        private RadioButton rbnTimes;
        private RadioButton rbnInterval;
        private NumericUpDown nudTimeout;
        private GroupBox gbxApplication;
        private TextBox txtParameter;
        private Label lblParameter;
        private PictureBox btnEXEBrowser;
        private Label lblExecutable;
        private TextBox txtEXEPath;
        private Button btnAddTime;
        private Panel pnTimePanel;
    }
}
