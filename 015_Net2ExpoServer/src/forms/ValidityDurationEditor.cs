/*
 * A single row editor for a named validity duration in minutes, with a label showing the value
 * split into hours and minutes. Changes to the name or the minutes raise TextEdited, and clicking
 * the remove image raises DeleteRequested. The owner subscribes to these events and reads Name and
 * Minutes back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ControlText;
using Net2ExpoServerMgr.Resources;

namespace App.Settings.Controls {
	public class ValidityDurationEditor : UserControl {
		#region Fields

		public EventHandler DeleteRequested;
		public EventHandler TextEdited;

		private System.ComponentModel.IContainer components;
		private TextBox tbName;
		private NumericUpDown numValidity;
		private Label labelDuration;
		private PictureBox picRemove;

		#endregion Fields

		#region Properties

		public new string Name { get { return tbName.Text; } set { tbName.Text = value; } }
		/// <summary>
		/// Setting Minutes refreshes the label directly; NumericUpDown throws if the value falls
		/// outside its Minimum–Maximum range.
		/// </summary>
		public int Minutes { get { return (int)numValidity.Value; } set { numValidity.Value = value; DisplayDuration(); } }
		/// <summary>
		/// Replaces the designer default of 1440; a Maximum below the current value pulls the value
		/// down to it.
		/// </summary>
		public int MaximumMinutes { set { numValidity.Maximum = value; } }
		#endregion Properties

		#region Constructor

		public ValidityDurationEditor(ToolTip tt) {
			InitializeComponent();
			// Sets the label from the initial value, since ValueChanged has not fired yet.
			DisplayDuration();
			ApplyTooltips(tt);
		}

		private void ApplyTooltips(ToolTip tt) {
			tt.SetToolTip(tbName, Lang.ttValidityDurationName);
			tt.SetToolTip(numValidity, Lang.ttValidityDurationMinutes);
			tt.SetToolTip(picRemove, Lang.ttDeleteValidityDuration);
		}

		#endregion Constructor

		#region Event Handling

		private void RemoveClickHandling(object sender, EventArgs e) {
			DeleteRequested?.Invoke(this, EventArgs.Empty);
		}

		private void NameChangedHandling(object sender, EventArgs e) {
			TextEdited?.Invoke(this, EventArgs.Empty);
		}

		private void ValueChangedHandling(object sender, EventArgs e) {
			DisplayDuration();
			// Any minutes change is also reported as TextEdited, so listeners need only one event
			// for both edits.
			NameChangedHandling(this, EventArgs.Empty);
		}

		#endregion Event Handling

		#region Helpers

		private void DisplayDuration() {
			int min = (int)numValidity.Value;
			// For example, 135 minutes gives hr = 2 and minutes = 135 − 120 = 15.
			int hr = (int)Math.Floor((decimal)min / 60);
			int minutes = min - hr * 60;
			labelDuration.Text = string.Format(StringTable.GetString10(), hr, minutes);
		}

		#endregion Helpers

		#region Designer

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			tbName = new TextBox();
			numValidity = new NumericUpDown();
			labelDuration = new Label();
			picRemove = new PictureBox();
			((System.ComponentModel.ISupportInitialize)(numValidity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(picRemove)).BeginInit();
			SuspendLayout();
			// 
			// tbName
			// 
			tbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			tbName.Location = new Point(4, 4);
			tbName.Margin = new Padding(4);
			tbName.Name = StringTable.GetString11();
			tbName.Size = new Size(352, 27);
			tbName.TabIndex = 0;
			tbName.TextChanged += new EventHandler(NameChangedHandling);
			// 
			// numValidity
			// 
			numValidity.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			numValidity.Location = new Point(366, 4);
			numValidity.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
			numValidity.Name = StringTable.GetString12();
			numValidity.Size = new Size(63, 27);
			numValidity.TabIndex = 1;
			numValidity.TextAlign = HorizontalAlignment.Right;
			numValidity.ValueChanged += new EventHandler(ValueChangedHandling);
			// 
			// labelDuration
			// 
			labelDuration.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			labelDuration.AutoSize = true;
			labelDuration.Font = new Font(StringTable.GetString13(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			labelDuration.Location = new Point(432, 8);
			labelDuration.Name = StringTable.GetString14();
			labelDuration.Size = new Size(58, 18);
			labelDuration.TabIndex = 2;
			labelDuration.Text = StringTable.GetString15();
			// 
			// picRemove
			// 
			picRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			picRemove.Image = ImageResources.GetDeleteBitmap;
			picRemove.Location = new Point(494, 6);
			picRemove.Name = StringTable.GetString16();
			picRemove.Size = new Size(24, 24);
			picRemove.TabIndex = 3;
			picRemove.TabStop = false;
			picRemove.Click += new EventHandler(RemoveClickHandling);
			// 
			// ValidityDurationEditor
			// 
			AutoScaleDimensions = new SizeF(8F, 19F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(picRemove);
			Controls.Add(labelDuration);
			Controls.Add(numValidity);
			Controls.Add(tbName);
			Font = new Font(StringTable.GetString17(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			Margin = new Padding(4);
			base.Name = StringTable.GetString18();
			Size = new Size(526, 37);
			((System.ComponentModel.ISupportInitialize)(numValidity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(picRemove)).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion Designer
	}
}
