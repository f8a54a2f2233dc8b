/*
 * Shows parking system settings as checkboxes and numeric spinners in grouped boxes, and exposes
 * each one as a typed property so an owner can load values into the controls and read them back.
 * The constructor builds the controls first, then fills in localized captions and tooltips using a
 * ToolTip supplied by the caller. The daily clear checkbox governs the hour and minute spinners:
 * both its property setter and its CheckedChanged handler enable them only while it is checked.
 * Every value lives in its control; the class keeps no separate copy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ParkingControls  // parking system settings control
{
	public class ParkingOptionsPanel: UserControl
	{
		/// <summary>
		/// Hosts the header label and all five group boxes, and is anchored on all four sides so it
		/// stretches with the user control.
		/// </summary>
		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.Label lblReportCardAbuse;
		private System.Windows.Forms.CheckBox chkReportCardAbuse;
		private System.Windows.Forms.CheckBox chkEnableRelay2;
		private System.Windows.Forms.Label lblEnableRelay2;
		private System.Windows.Forms.Label lblCheckInterval;
		private System.Windows.Forms.NumericUpDown nudCheckInterval;
		private System.Windows.Forms.CheckBox chkUnregUsersWarn;
		private System.Windows.Forms.Label lblUnregUsersWarn;
		private System.Windows.Forms.NumericUpDown nudHoldoffTime;
		private System.Windows.Forms.Label lblHoldoffTime;
		private System.Windows.Forms.Label lblOptionsHdr;
		private System.Windows.Forms.GroupBox grpSystem;
		private System.Windows.Forms.GroupBox grpCardAbuseSettings;
		private System.Windows.Forms.GroupBox grpAutomaticAreaClear;
		private System.Windows.Forms.Label lblMinUnit;
		private System.Windows.Forms.Label lblHourUnit;
		private System.Windows.Forms.NumericUpDown nudAutoClearMinutes;
		private System.Windows.Forms.NumericUpDown nudAutoClearHour;
		private System.Windows.Forms.Label lblAutoClearTime;
		private System.Windows.Forms.CheckBox chkEnableDailyClear;
		private System.Windows.Forms.Label lblEnableDailyClear;
		private System.Windows.Forms.GroupBox grpCardAbuseActions;
		private System.Windows.Forms.Label lblEnableAntipassback;
		private System.Windows.Forms.CheckBox chkEnableAntipassback;
		private System.Windows.Forms.Label lblBlockInMin;
		private System.Windows.Forms.NumericUpDown nudCardAbuseBlockMin;
		private System.Windows.Forms.Label lblBlockMinUnit;
		private System.Windows.Forms.GroupBox grpAccessibility;
		private System.Windows.Forms.Label lblHideCounterUsers;
		private System.Windows.Forms.CheckBox chkHideCounterUsers;

		/// <summary>
		/// The setter enables the spinners itself because CheckBox raises CheckedChanged only when
		/// the value changes, so assigning an unchanged value would not run the handler.
		/// </summary>
		public bool DailyClearChecked
		{
			get
			{
				return this.chkEnableDailyClear.Checked;
			}
			set
			{
				this.chkEnableDailyClear.Checked = value;
				this.nudAutoClearHour.Enabled = value;
				this.nudAutoClearMinutes.Enabled = value;
			}
		}

		public bool Relay2Checked
		{
			get
			{
				return this.chkEnableRelay2.Checked;
			}
			set
			{
				this.chkEnableRelay2.Checked = value;
			}
		}

		public bool AntipassbackChecked
		{
			get
			{
				return this.chkEnableAntipassback.Checked;
			}
			set
			{
				this.chkEnableAntipassback.Checked = value;
			}
		}

		public bool ReportAbuseChecked
		{
			get
			{
				return this.chkReportCardAbuse.Checked;
			}
			set
			{
				this.chkReportCardAbuse.Checked = value;
			}
		}

		public bool UnRegUsersWarnChecked
		{
			get
			{
				return this.chkUnregUsersWarn.Checked;
			}
			set
			{
				this.chkUnregUsersWarn.Checked = value;
			}
		}

		public bool HideCounterUsersChecked
		{
			get
			{
				return this.chkHideCounterUsers.Checked;
			}
			set
			{
				this.chkHideCounterUsers.Checked = value;
			}
		}

		/// <summary>
		/// NumericUpDown throws ArgumentOutOfRangeException when Value is set outside
		/// Minimum..Maximum, here 0 to 99999. The getter casts the decimal to int, and with no
		/// decimal places set the value is whole.
		/// </summary>
		public int CheckInterval
		{
			get
			{
				return (int)this.nudCheckInterval.Value;
			}
			set
			{
				this.nudCheckInterval.Value = value;
			}
		}

		/// <summary>
		/// Range 0 to 23, so setting 24 throws. Together with MinutesValue (0 to 59) it forms the
		/// daily clear time, for example 2 and 30.
		/// </summary>
		public int HoursValue
		{
			get
			{
				return (int)this.nudAutoClearHour.Value;
			}
			set
			{
				this.nudAutoClearHour.Value = value;
			}
		}

		public int MinutesValue
		{
			get
			{
				return (int)this.nudAutoClearMinutes.Value;
			}
			set
			{
				this.nudAutoClearMinutes.Value = value;
			}
		}

		/// <summary>
		/// Range 0 to 99999, with the default Minimum of 0.
		/// </summary>
		public int BlockTimeInMin
		{
			get
			{
				return (int)this.nudCardAbuseBlockMin.Value;
			}
			set
			{
				this.nudCardAbuseBlockMin.Value = value;
			}
		}

		/// <summary>
		/// Range 0 to 300, starting at 20 from the designer code.
		/// </summary>
		public int HoldoffTime
		{
			get
			{
				return (int)this.nudHoldoffTime.Value;
			}
			set
			{
				this.nudHoldoffTime.Value = value;
			}
		}
		/// <summary>
		/// The order matters: InitializeLanguage writes to controls that exist only after
		/// InitializeComponent. The caller's ToolTip receives the tooltip texts, so it must not be
		/// null.
		/// </summary>
		public ParkingOptionsPanel( ToolTip toolTip )
		{
			this.InitializeComponent();
			this.InitializeLanguage( toolTip );
		}
		///Lang resources are initialized after InitializeComponent is called
		private void InitializeLanguage( ToolTip toolTip )
		{
			this.grpCardAbuseSettings.Text = Net2ParkingMgr.Resources.Lang.cardAbuseActions;
			// Each tooltip is set on both the label and its input, so hovering over either one
			// shows the same text.
			toolTip.SetToolTip( this.lblBlockInMin, Net2ParkingMgr.Resources.Lang.ttBlockTimeInMin );
			toolTip.SetToolTip( this.nudCardAbuseBlockMin, Net2ParkingMgr.Resources.Lang.ttBlockTimeInMin );
			this.lblBlockInMin.Text = Net2ParkingMgr.Resources.Lang.blockInMin;
			toolTip.SetToolTip( this.lblReportCardAbuse, Net2ParkingMgr.Resources.Lang.ttReportCardAbuse );
			toolTip.SetToolTip( this.chkReportCardAbuse, Net2ParkingMgr.Resources.Lang.ttReportCardAbuse );
			this.lblReportCardAbuse.Text = Net2ParkingMgr.Resources.Lang.reportCardAbuse;
			toolTip.SetToolTip( this.lblEnableAntipassback, Net2ParkingMgr.Resources.Lang.ttEnableAntipassback );
			toolTip.SetToolTip( this.chkEnableAntipassback, Net2ParkingMgr.Resources.Lang.ttEnableAntipassback );
			this.lblEnableAntipassback.Text = Net2ParkingMgr.Resources.Lang.enableAntipassback;
			this.grpAutomaticAreaClear.Text = Net2ParkingMgr.Resources.Lang.autoClearArea;
			this.lblMinUnit.Text = Net2ParkingMgr.Resources.Lang.minutes;
			this.lblHourUnit.Text = Net2ParkingMgr.Resources.Lang.hours;
			this.lblAutoClearTime.Text = Net2ParkingMgr.Resources.Lang.autoClearTime;
			toolTip.SetToolTip( this.lblEnableDailyClear, Net2ParkingMgr.Resources.Lang.ttEnabelDailyClear );
			toolTip.SetToolTip( this.chkEnableDailyClear, Net2ParkingMgr.Resources.Lang.ttEnabelDailyClear );
			this.lblEnableDailyClear.Text = Net2ParkingMgr.Resources.Lang.enableDailyClear;
			this.grpSystem.Text = Net2ParkingMgr.Resources.Lang.system;
			toolTip.SetToolTip( this.lblHoldoffTime, Net2ParkingMgr.Resources.Lang.ttHoldoffTime );
			toolTip.SetToolTip( this.nudHoldoffTime, Net2ParkingMgr.Resources.Lang.ttHoldoffTime );
			this.lblHoldoffTime.Text = Net2ParkingMgr.Resources.Lang.holdoffTime;
			toolTip.SetToolTip( this.lblUnregUsersWarn, Net2ParkingMgr.Resources.Lang.ttUnRegUserWarn );
			toolTip.SetToolTip( this.chkUnregUsersWarn, Net2ParkingMgr.Resources.Lang.ttUnRegUserWarn );
			this.lblUnregUsersWarn.Text = Net2ParkingMgr.Resources.Lang.unRegUsersWarn;
			toolTip.SetToolTip( this.lblCheckInterval, Net2ParkingMgr.Resources.Lang.ttCheckInterval );
			toolTip.SetToolTip( this.nudCheckInterval, Net2ParkingMgr.Resources.Lang.ttCheckInterval );
			this.lblCheckInterval.Text = Net2ParkingMgr.Resources.Lang.checkInterval;
			toolTip.SetToolTip( this.lblEnableRelay2, Net2ParkingMgr.Resources.Lang.ttEnableRelay2 );
			toolTip.SetToolTip( this.chkEnableRelay2, Net2ParkingMgr.Resources.Lang.ttEnableRelay2 );
			this.lblEnableRelay2.Text = Net2ParkingMgr.Resources.Lang.enableRelay2;
			this.grpCardAbuseActions.Text = Net2ParkingMgr.Resources.Lang.entranceRegulation;
			this.lblOptionsHdr.Text = Net2ParkingMgr.Resources.Lang.optionsHdr;
			this.lblHideCounterUsers.Text = Net2ParkingMgr.Resources.Lang.hideCounterUsers;
			this.grpAccessibility.Text = Net2ParkingMgr.Resources.Lang.accessability;
		}
		/// <summary>
		/// Wired up in InitializeComponent, so it runs when the user toggles the box and keeps the
		/// time spinners in step with it.
		/// </summary>
		private void chkEnableDailyClear_CheckedChanged( object sender, System.EventArgs e )
		{
			this.nudAutoClearHour.Enabled = this.chkEnableDailyClear.Checked;
			this.nudAutoClearMinutes.Enabled = this.chkEnableDailyClear.Checked;
		}
		/// <summary>
		/// Releases the components container when it exists, then lets the base class dispose the
		/// child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && this.components != null )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Designer layout code. Layout and NumericUpDown initialization stay suspended until the
		/// end, so the values and limits are applied together. The designer defaults are: daily
		/// clear checked, unregistered user warning checked, holdoff 20, check interval 1.
		/// Placeholder texts are replaced by InitializeLanguage.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainPanel = new System.Windows.Forms.Panel();
			this.grpAccessibility = new System.Windows.Forms.GroupBox();
			this.lblHideCounterUsers = new System.Windows.Forms.Label();
			this.chkHideCounterUsers = new System.Windows.Forms.CheckBox();
			this.grpCardAbuseActions = new System.Windows.Forms.GroupBox();
			this.lblBlockMinUnit = new System.Windows.Forms.Label();
			this.lblEnableAntipassback = new System.Windows.Forms.Label();
			this.chkEnableAntipassback = new System.Windows.Forms.CheckBox();
			this.lblBlockInMin = new System.Windows.Forms.Label();
			this.nudCardAbuseBlockMin = new System.Windows.Forms.NumericUpDown();
			this.grpCardAbuseSettings = new System.Windows.Forms.GroupBox();
			this.chkReportCardAbuse = new System.Windows.Forms.CheckBox();
			this.lblReportCardAbuse = new System.Windows.Forms.Label();
			this.grpAutomaticAreaClear = new System.Windows.Forms.GroupBox();
			this.lblMinUnit = new System.Windows.Forms.Label();
			this.lblHourUnit = new System.Windows.Forms.Label();
			this.nudAutoClearMinutes = new System.Windows.Forms.NumericUpDown();
			this.nudAutoClearHour = new System.Windows.Forms.NumericUpDown();
			this.lblAutoClearTime = new System.Windows.Forms.Label();
			this.chkEnableDailyClear = new System.Windows.Forms.CheckBox();
			this.lblEnableDailyClear = new System.Windows.Forms.Label();
			this.grpSystem = new System.Windows.Forms.GroupBox();
			this.lblHoldoffTime = new System.Windows.Forms.Label();
			this.nudHoldoffTime = new System.Windows.Forms.NumericUpDown();
			this.lblUnregUsersWarn = new System.Windows.Forms.Label();
			this.chkUnregUsersWarn = new System.Windows.Forms.CheckBox();
			this.nudCheckInterval = new System.Windows.Forms.NumericUpDown();
			this.lblCheckInterval = new System.Windows.Forms.Label();
			this.lblEnableRelay2 = new System.Windows.Forms.Label();
			this.chkEnableRelay2 = new System.Windows.Forms.CheckBox();
			this.lblOptionsHdr = new System.Windows.Forms.Label();
			this.mainPanel.SuspendLayout();
			this.grpAccessibility.SuspendLayout();
			this.grpCardAbuseActions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudCardAbuseBlockMin)).BeginInit();
			this.grpCardAbuseSettings.SuspendLayout();
			this.grpAutomaticAreaClear.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudAutoClearMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudAutoClearHour)).BeginInit();
			this.grpSystem.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudHoldoffTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCheckInterval)).BeginInit();
			this.SuspendLayout();
			this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.mainPanel.Controls.Add(this.grpAccessibility);
			this.mainPanel.Controls.Add(this.grpCardAbuseActions);
			this.mainPanel.Controls.Add(this.grpCardAbuseSettings);
			this.mainPanel.Controls.Add(this.grpAutomaticAreaClear);
			this.mainPanel.Controls.Add(this.grpSystem);
			this.mainPanel.Controls.Add(this.lblOptionsHdr);
			this.mainPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mainPanel.Location = new System.Drawing.Point(0, 0);
			this.mainPanel.Name = "cfgMainPanel";
			this.mainPanel.Size = new System.Drawing.Size(574, 388);
			this.mainPanel.TabIndex = 0;
			this.grpAccessibility.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.grpAccessibility.Controls.Add(this.lblHideCounterUsers);
			this.grpAccessibility.Controls.Add(this.chkHideCounterUsers);
			this.grpAccessibility.Location = new System.Drawing.Point(22, 323);
			this.grpAccessibility.Name = "grpAcccesability";
			this.grpAccessibility.Size = new System.Drawing.Size(529, 53);
			this.grpAccessibility.TabIndex = 66;
			this.grpAccessibility.TabStop = false;
			this.grpAccessibility.Text = "grpAccessibility";
			this.grpAccessibility.UseCompatibleTextRendering = true;
			this.lblHideCounterUsers.AutoSize = true;
			this.lblHideCounterUsers.Location = new System.Drawing.Point(6, 23);
			this.lblHideCounterUsers.Name = "lblHideCounterUsers";
			this.lblHideCounterUsers.Size = new System.Drawing.Size(242, 19);
			this.lblHideCounterUsers.TabIndex = 1;
			this.lblHideCounterUsers.Text = "lblHideCounterUsers";
			this.chkHideCounterUsers.AutoSize = true;
			this.chkHideCounterUsers.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkHideCounterUsers.Location = new System.Drawing.Point(267, 26);
			this.chkHideCounterUsers.Name = "chkHideCounterUsers";
			this.chkHideCounterUsers.Size = new System.Drawing.Size(15, 14);
			this.chkHideCounterUsers.TabIndex = 0;
			this.chkHideCounterUsers.UseVisualStyleBackColor = true;
			this.grpCardAbuseActions.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.grpCardAbuseActions.Controls.Add(this.lblBlockMinUnit);
			this.grpCardAbuseActions.Controls.Add(this.lblEnableAntipassback);
			this.grpCardAbuseActions.Controls.Add(this.chkEnableAntipassback);
			this.grpCardAbuseActions.Controls.Add(this.lblBlockInMin);
			this.grpCardAbuseActions.Controls.Add(this.nudCardAbuseBlockMin);
			this.grpCardAbuseActions.Location = new System.Drawing.Point(262, 142);
			this.grpCardAbuseActions.Name = "grpCardAbuseActions";
			this.grpCardAbuseActions.Size = new System.Drawing.Size(288, 90);
			this.grpCardAbuseActions.TabIndex = 65;
			this.grpCardAbuseActions.TabStop = false;
			this.grpCardAbuseActions.Text = "grpCardAbuseActions";
			this.lblBlockMinUnit.AutoSize = true;
			this.lblBlockMinUnit.Location = new System.Drawing.Point(252, 32);
			this.lblBlockMinUnit.Name = "lblEnableMinUnitLabel1";
			this.lblBlockMinUnit.Size = new System.Drawing.Size(33, 19);
			this.lblBlockMinUnit.TabIndex = 63;
			this.lblBlockMinUnit.Text = "min.";
			this.lblEnableAntipassback.AutoSize = true;
			this.lblEnableAntipassback.Location = new System.Drawing.Point(6, 64);
			this.lblEnableAntipassback.Name = "lblEnableAntipassback";
			this.lblEnableAntipassback.Size = new System.Drawing.Size(150, 19);
			this.lblEnableAntipassback.TabIndex = 61;
			this.lblEnableAntipassback.Text = "lblEnableAntipassback";
			this.chkEnableAntipassback.AutoSize = true;
			this.chkEnableAntipassback.Location = new System.Drawing.Point(267, 67);
			this.chkEnableAntipassback.Name = "chkEnableAntipassback";
			this.chkEnableAntipassback.Size = new System.Drawing.Size(15, 14);
			this.chkEnableAntipassback.TabIndex = 62;
			this.chkEnableAntipassback.UseVisualStyleBackColor = true;
			this.lblBlockInMin.Location = new System.Drawing.Point(6, 20);
			this.lblBlockInMin.Name = "lblBlockInMin";
			this.lblBlockInMin.Size = new System.Drawing.Size(196, 42);
			this.lblBlockInMin.TabIndex = 59;
			this.lblBlockInMin.Text = "lblBlockInMin";
			this.nudCardAbuseBlockMin.Location = new System.Drawing.Point(208, 27);
			this.nudCardAbuseBlockMin.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
			this.nudCardAbuseBlockMin.Name = "nudCardAbuseBlockMin";
			this.nudCardAbuseBlockMin.Size = new System.Drawing.Size(43, 27);
			this.nudCardAbuseBlockMin.TabIndex = 60;
			this.grpCardAbuseSettings.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.grpCardAbuseSettings.Controls.Add(this.chkReportCardAbuse);
			this.grpCardAbuseSettings.Controls.Add(this.lblReportCardAbuse);
			this.grpCardAbuseSettings.Location = new System.Drawing.Point(22, 142);
			this.grpCardAbuseSettings.Name = "grpCardAbuseSettings";
			this.grpCardAbuseSettings.Size = new System.Drawing.Size(235, 90);
			this.grpCardAbuseSettings.TabIndex = 64;
			this.grpCardAbuseSettings.TabStop = false;
			this.grpCardAbuseSettings.Text = "grpCardAbuseSettings";
			this.chkReportCardAbuse.AutoSize = true;
			this.chkReportCardAbuse.Location = new System.Drawing.Point(214, 38);
			this.chkReportCardAbuse.Name = "chkReportCardAbuse";
			this.chkReportCardAbuse.Size = new System.Drawing.Size(15, 14);
			this.chkReportCardAbuse.TabIndex = 53;
			this.chkReportCardAbuse.UseVisualStyleBackColor = true;
			this.lblReportCardAbuse.AutoSize = true;
			this.lblReportCardAbuse.Location = new System.Drawing.Point(6, 35);
			this.lblReportCardAbuse.Name = "lblReportCardAbuse";
			this.lblReportCardAbuse.Size = new System.Drawing.Size(189, 19);
			this.lblReportCardAbuse.TabIndex = 56;
			this.lblReportCardAbuse.Text = "lblReportCardAbuse";
			this.grpAutomaticAreaClear.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.grpAutomaticAreaClear.Controls.Add(this.lblMinUnit);
			this.grpAutomaticAreaClear.Controls.Add(this.lblHourUnit);
			this.grpAutomaticAreaClear.Controls.Add(this.nudAutoClearMinutes);
			this.grpAutomaticAreaClear.Controls.Add(this.nudAutoClearHour);
			this.grpAutomaticAreaClear.Controls.Add(this.lblAutoClearTime);
			this.grpAutomaticAreaClear.Controls.Add(this.chkEnableDailyClear);
			this.grpAutomaticAreaClear.Controls.Add(this.lblEnableDailyClear);
			this.grpAutomaticAreaClear.Location = new System.Drawing.Point(22, 238);
			this.grpAutomaticAreaClear.Name = "grpAutomaticAreaClear";
			this.grpAutomaticAreaClear.Size = new System.Drawing.Size(529, 79);
			this.grpAutomaticAreaClear.TabIndex = 63;
			this.grpAutomaticAreaClear.TabStop = false;
			this.grpAutomaticAreaClear.Text = "grpAutomaticAreaClear";
			this.lblMinUnit.AutoSize = true;
			this.lblMinUnit.Location = new System.Drawing.Point(287, 46);
			this.lblMinUnit.Name = "lblEnableMinUnitLabel";
			this.lblMinUnit.Size = new System.Drawing.Size(33, 19);
			this.lblMinUnit.TabIndex = 52;
			this.lblMinUnit.Text = "min.";
			this.lblHourUnit.AutoSize = true;
			this.lblHourUnit.Location = new System.Drawing.Point(184, 46);
			this.lblHourUnit.Name = "lblEnableHourUnitLabel";
			this.lblHourUnit.Size = new System.Drawing.Size(38, 19);
			this.lblHourUnit.TabIndex = 51;
			this.lblHourUnit.Text = "hour";
			this.nudAutoClearMinutes.Location = new System.Drawing.Point(326, 44);
			this.nudAutoClearMinutes.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.nudAutoClearMinutes.Name = "nudAutoClearMinutes";
			this.nudAutoClearMinutes.Size = new System.Drawing.Size(45, 27);
			this.nudAutoClearMinutes.TabIndex = 49;
			this.nudAutoClearHour.Location = new System.Drawing.Point(236, 44);
			this.nudAutoClearHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.nudAutoClearHour.Name = "nudAutoClearHour";
			this.nudAutoClearHour.Size = new System.Drawing.Size(45, 27);
			this.nudAutoClearHour.TabIndex = 48;
			this.lblAutoClearTime.AutoSize = true;
			this.lblAutoClearTime.Location = new System.Drawing.Point(6, 46);
			this.lblAutoClearTime.Name = "lblAutoClearTime";
			this.lblAutoClearTime.Size = new System.Drawing.Size(112, 19);
			this.lblAutoClearTime.TabIndex = 47;
			this.lblAutoClearTime.Text = "lblAutoClearTime";
			this.chkEnableDailyClear.AutoSize = true;
			this.chkEnableDailyClear.Checked = true;
			this.chkEnableDailyClear.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkEnableDailyClear.Location = new System.Drawing.Point(236, 23);
			this.chkEnableDailyClear.Name = "chkEnableDailyClear";
			this.chkEnableDailyClear.Size = new System.Drawing.Size(15, 14);
			this.chkEnableDailyClear.TabIndex = 46;
			this.chkEnableDailyClear.UseVisualStyleBackColor = true;
			this.chkEnableDailyClear.CheckedChanged += new System.EventHandler(this.chkEnableDailyClear_CheckedChanged);
			this.lblEnableDailyClear.AutoSize = true;
			this.lblEnableDailyClear.Location = new System.Drawing.Point(6, 20);
			this.lblEnableDailyClear.Name = "lblEnableDailyClear";
			this.lblEnableDailyClear.Size = new System.Drawing.Size(161, 19);
			this.lblEnableDailyClear.TabIndex = 45;
			this.lblEnableDailyClear.Text = "lblEnableDailyClear";
			this.grpSystem.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.grpSystem.Controls.Add(this.lblHoldoffTime);
			this.grpSystem.Controls.Add(this.nudHoldoffTime);
			this.grpSystem.Controls.Add(this.lblUnregUsersWarn);
			this.grpSystem.Controls.Add(this.chkUnregUsersWarn);
			this.grpSystem.Controls.Add(this.nudCheckInterval);
			this.grpSystem.Controls.Add(this.lblCheckInterval);
			this.grpSystem.Controls.Add(this.lblEnableRelay2);
			this.grpSystem.Controls.Add(this.chkEnableRelay2);
			this.grpSystem.Location = new System.Drawing.Point(22, 49);
			this.grpSystem.Name = "cntGrpSys";
			this.grpSystem.Size = new System.Drawing.Size(529, 87);
			this.grpSystem.TabIndex = 62;
			this.grpSystem.TabStop = false;
			this.grpSystem.Text = "cntGrpSys";
			this.lblHoldoffTime.AutoSize = true;
			this.lblHoldoffTime.Location = new System.Drawing.Point(6, 20);
			this.lblHoldoffTime.Name = "lblHoldoffTime";
			this.lblHoldoffTime.Size = new System.Drawing.Size(114, 19);
			this.lblHoldoffTime.TabIndex = 45;
			this.lblHoldoffTime.Text = "lblHoldoffTime";
			this.nudHoldoffTime.Location = new System.Drawing.Point(184, 18);
			this.nudHoldoffTime.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
			this.nudHoldoffTime.Name = "nudHoldoffTime";
			this.nudHoldoffTime.Size = new System.Drawing.Size(51, 27);
			this.nudHoldoffTime.TabIndex = 46;
			this.nudHoldoffTime.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.lblUnregUsersWarn.AutoSize = true;
			this.lblUnregUsersWarn.Location = new System.Drawing.Point(263, 20);
			this.lblUnregUsersWarn.Name = "lblUnregUsersWarn";
			this.lblUnregUsersWarn.Size = new System.Drawing.Size(245, 19);
			this.lblUnregUsersWarn.TabIndex = 47;
			this.lblUnregUsersWarn.Text = "lblUnregUsersWarn";
			this.chkUnregUsersWarn.AutoSize = true;
			this.chkUnregUsersWarn.Checked = true;
			this.chkUnregUsersWarn.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkUnregUsersWarn.Location = new System.Drawing.Point(508, 23);
			this.chkUnregUsersWarn.Name = "chkNagScreen";
			this.chkUnregUsersWarn.Size = new System.Drawing.Size(15, 14);
			this.chkUnregUsersWarn.TabIndex = 48;
			this.chkUnregUsersWarn.UseVisualStyleBackColor = true;
			this.nudCheckInterval.Location = new System.Drawing.Point(184, 51);
			this.nudCheckInterval.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
			this.nudCheckInterval.Name = "nudCheckInterval";
			this.nudCheckInterval.Size = new System.Drawing.Size(51, 27);
			this.nudCheckInterval.TabIndex = 49;
			this.nudCheckInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.lblCheckInterval.AutoSize = true;
			this.lblCheckInterval.Location = new System.Drawing.Point(6, 53);
			this.lblCheckInterval.Name = "lblCheckInterval";
			this.lblCheckInterval.Size = new System.Drawing.Size(143, 19);
			this.lblCheckInterval.TabIndex = 50;
			this.lblCheckInterval.Text = "lblCheckInterval";
			this.lblEnableRelay2.AutoSize = true;
			this.lblEnableRelay2.Location = new System.Drawing.Point(263, 53);
			this.lblEnableRelay2.Name = "lblEnableRelay2";
			this.lblEnableRelay2.Size = new System.Drawing.Size(105, 19);
			this.lblEnableRelay2.TabIndex = 51;
			this.lblEnableRelay2.Text = "lblEnableRelay2";
			this.chkEnableRelay2.AutoSize = true;
			this.chkEnableRelay2.Location = new System.Drawing.Point(508, 56);
			this.chkEnableRelay2.Name = "chkEnableRelay2";
			this.chkEnableRelay2.Size = new System.Drawing.Size(15, 14);
			this.chkEnableRelay2.TabIndex = 52;
			this.chkEnableRelay2.UseVisualStyleBackColor = true;
			this.lblOptionsHdr.AutoSize = true;
			this.lblOptionsHdr.Font = new System.Drawing.Font("Arial", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblOptionsHdr.Location = new System.Drawing.Point(12, 4);
			this.lblOptionsHdr.Name = "lblOptions";
			this.lblOptionsHdr.Size = new System.Drawing.Size(218, 42);
			this.lblOptionsHdr.TabIndex = 61;
			this.lblOptionsHdr.Text = "lblOptionsHdr";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mainPanel);
			this.Name = "ParkingOptionsPanel";
			this.Size = new System.Drawing.Size(574, 388);
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			this.grpAccessibility.ResumeLayout(false);
			this.grpAccessibility.PerformLayout();
			this.grpCardAbuseActions.ResumeLayout(false);
			this.grpCardAbuseActions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudCardAbuseBlockMin)).EndInit();
			this.grpCardAbuseSettings.ResumeLayout(false);
			this.grpCardAbuseSettings.PerformLayout();
			this.grpAutomaticAreaClear.ResumeLayout(false);
			this.grpAutomaticAreaClear.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudAutoClearMinutes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudAutoClearHour)).EndInit();
			this.grpSystem.ResumeLayout(false);
			this.grpSystem.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudHoldoffTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudCheckInterval)).EndInit();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Checked for null in Dispose before it is disposed.
		/// </summary>
		private System.ComponentModel.IContainer components;
	}
}
