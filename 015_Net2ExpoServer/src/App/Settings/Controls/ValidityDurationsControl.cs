/*
 * Edits a list of named validity durations, each shown as a ValidityDurationEditor row stacked in
 * ListPanel at fixed 40-pixel steps. SetDurations rebuilds the rows from NameIdItem values and
 * GetDurations reads them back, with the minutes carried in Id. Adding, deleting or editing a row
 * raises ValidityChanged. The cap set through SetValidity is handed to each row as its maximum
 * when that row is created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlText;
using Net2ExpoServerMgr.Resources;
using Net2Base.Net2;


namespace App.Settings.Controls
{
    public class ValidityDurationSettings : UserControl
    {
        /// <summary>
        /// Raised with the editing row as sender on text edits, and with this control as sender
        /// when a row is added or deleted.
        /// </summary>
        public EventHandler ValidityChanged;

        /// <summary>
        /// Passed to each new row as its MaximumMinutes.
        /// </summary>
        private int validityMinutes = 1440; // 24 hours by default

        public List<NameIdItem> GetDurations()
        {
            List<NameIdItem> itemList = new List<NameIdItem>();

            foreach (Control ctrl in ListPanel.Controls)
            {
                // Only AddItem puts controls into ListPanel, so the cast holds; rows come back in
                // the panel's control order.
                ValidityDurationEditor control = (ValidityDurationEditor)ctrl;
                itemList.Add(new NameIdItem() { Name = control.Name, Id = control.Minutes });
            }

            return itemList;
        }

        public void SetDurations(List<NameIdItem> value)
        {
            // Existing rows are dropped first so the list matches value exactly; a null list
            // leaves no rows.
            ListPanel.Controls.Clear();

            if (value != null)
            {
                foreach (NameIdItem nii in value)
                {
                    // Each AddItem raises ValidityChanged, so loading n items raises it n times.
                    this.AddItem(nii.Name, nii.Id);
                }
            }
        }

        public void SetValidity(int value)
        {
            validityMinutes = value;
        }

        public int GetValidity()
        {
            return validityMinutes;
        }

        public ValidityDurationSettings(ToolTip toolTip)
        {
            this.InitializeComponent();

            myToolTip = toolTip;
            this.ApplyLanguage(toolTip);
        }

        private void ApplyLanguage(ToolTip toolTip)
        {
            validityDurationLabel.Text = Lang.validityDurationSettings;
            defineValidityDurations.Text = Lang.defineValidityDurations;
            noValidityDuration.Text = Lang.noValidityDurations;
            toolTip.SetToolTip(AddNewVDButton, Lang.ttAddValidityDuration);
        }

        private void OnItemTextEdited(object sender, EventArgs e)
        {
            ValidityChanged?.Invoke(sender, e);
        }

        private void AddNewVDButton_Click(object sender, EventArgs e)
        {
            // New rows start with a default name from the string table and 30 minutes.
            this.AddItem(StringTable.GetString19(), 30);
        }

        private void AddItem(string name, int minutes)
        {
            // Rows stack by count: with two rows present, the new one goes at Top = 2 * 40 = 80,
            // and the panel then grows to 120.
            int itpos = this.ListPanel.Controls.Count * ItemHeight;

            ValidityDurationEditor vi = new ValidityDurationEditor(myToolTip);
            vi.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            vi.Top = itpos;
            vi.Width = this.ListPanel.Width - 2; // 2 pixels to avoid the horizontal scroll bar
            vi.Left = 0;
            vi.DeleteRequested = this.OnItemDeleteRequested;
            vi.TextEdited = this.OnItemTextEdited;
            vi.Name = name;
            vi.Minutes = minutes;
            vi.MaximumMinutes = this.GetValidity();


            this.ListPanel.Controls.Add(vi);

            // Fitting the panel to its rows lets the AutoScroll outer panel show a scroll bar once
            // they overflow it.
            this.ListPanel.Height = ItemHeight * this.ListPanel.Controls.Count;

            this.RaiseValidityChanged();
        }

        private void OnItemDeleteRequested(object sender, EventArgs e)
        {
            this.ListPanel.Controls.Remove((Control)sender);

            // Re-stacks the remaining rows so no gap is left: removing the middle of three moves
            // the last from 80 to 40, and the height shrinks to 80.
            int itpos = 0;
            foreach (Control ctrl in ListPanel.Controls)
            {
                ctrl.Top = itpos;
                itpos += ItemHeight;
            }

            this.ListPanel.Height = ItemHeight * this.ListPanel.Controls.Count;

            this.RaiseValidityChanged();
        }

        private void ListPanel_Resize(object sender, EventArgs e)
        {
            // Keeps the header row holding the add button as wide as the list below it.
            this.TitlePanel.Width = this.ListPanel.Width;
        }

        private void RaiseValidityChanged() 
        {            
            ValidityChanged?.Invoke(this, EventArgs.Empty);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.MainPanel = new Panel();
            this.TitlePanel = new Panel();
            this.TipLabel = new Label();
            this.PreferenceLink = new Label();
            this.AddNewVDButton = new PictureBox();
            this.vdInternalPanel = new Panel();
            this.ListPanel = new Panel();
            this.noValidityDuration = new Label();
            this.defineValidityDurations = new Label();
            this.validityDurationLabel = new Label();
            this.MainPanel.SuspendLayout();
            this.TitlePanel.SuspendLayout();
            ((ISupportInitialize)this.AddNewVDButton).BeginInit();
            this.vdInternalPanel.SuspendLayout();
            this.SuspendLayout();
            this.MainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.MainPanel.Controls.Add(this.TitlePanel);
            this.MainPanel.Controls.Add(this.vdInternalPanel);
            this.MainPanel.Controls.Add(this.noValidityDuration);
            this.MainPanel.Controls.Add(this.defineValidityDurations);
            this.MainPanel.Controls.Add(this.validityDurationLabel);
            this.MainPanel.Font = new Font(StringTable.GetString17(), 12f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.MainPanel.Location = new Point(0, 0);
            this.MainPanel.Name = StringTable.GetString20();
            this.MainPanel.Size = new Size(574, 388);
            this.MainPanel.TabIndex = 9;
            this.TitlePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TitlePanel.Controls.Add(this.TipLabel);
            this.TitlePanel.Controls.Add(this.PreferenceLink);
            this.TitlePanel.Controls.Add(this.AddNewVDButton);
            this.TitlePanel.Location = new Point(22, 100);
            this.TitlePanel.Name = StringTable.GetString21();
            this.TitlePanel.Size = new Size(526, 28);
            this.TitlePanel.TabIndex = 43;
            this.TipLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.TipLabel.AutoSize = true;
            this.TipLabel.Font = new Font(StringTable.GetString17(), 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.TipLabel.Location = new Point(361, 6);
            this.TipLabel.Name = StringTable.GetString22();
            this.TipLabel.Size = new Size(69, 19);
            this.TipLabel.TabIndex = 45;
            this.TipLabel.Text = StringTable.GetString23();
            this.PreferenceLink.AutoSize = true;
            this.PreferenceLink.Font = new Font(StringTable.GetString17(), 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.PreferenceLink.Location = new Point(3, 6);
            this.PreferenceLink.Name = StringTable.GetString24();
            this.PreferenceLink.Size = new Size(49, 19);
            this.PreferenceLink.TabIndex = 44;
            this.PreferenceLink.Text = StringTable.GetString25();
            this.AddNewVDButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.AddNewVDButton.Image = ImageResources.GetBitmapSecondary;
            this.AddNewVDButton.Location = new Point(492, 3);
            this.AddNewVDButton.Name = StringTable.GetString26();
            this.AddNewVDButton.Size = new Size(24, 24);
            this.AddNewVDButton.TabIndex = 43;
            this.AddNewVDButton.TabStop = false;
            this.AddNewVDButton.Click += new EventHandler(this.AddNewVDButton_Click);
            this.vdInternalPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.vdInternalPanel.AutoScroll = true;
            this.vdInternalPanel.BorderStyle = BorderStyle.FixedSingle;
            this.vdInternalPanel.Controls.Add(this.ListPanel);
            this.vdInternalPanel.Location = new Point(19, 130);
            this.vdInternalPanel.Name = StringTable.GetString27();
            this.vdInternalPanel.Size = new Size(533, 242);
            this.vdInternalPanel.TabIndex = 41;
            this.ListPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ListPanel.Location = new Point(2, 3);
            this.ListPanel.Name = StringTable.GetString28();
            this.ListPanel.Size = new Size(526, 234);
            this.ListPanel.TabIndex = 0;
            this.ListPanel.Resize += new EventHandler(this.ListPanel_Resize);
            this.noValidityDuration.AutoSize = true;
            this.noValidityDuration.Location = new Point(15, 75);
            this.noValidityDuration.Name = StringTable.GetString29();
            this.noValidityDuration.Size = new Size(453, 19);
            this.noValidityDuration.TabIndex = 40;
            this.noValidityDuration.Text = StringTable.GetString30();
            this.defineValidityDurations.AutoSize = true;
            this.defineValidityDurations.Location = new Point(15, 56);
            this.defineValidityDurations.Name = StringTable.GetString31();
            this.defineValidityDurations.Size = new Size(394, 19);
            this.defineValidityDurations.TabIndex = 38;
            this.defineValidityDurations.Text = StringTable.GetString32();
            this.validityDurationLabel.AutoSize = true;
            this.validityDurationLabel.Font = new Font(StringTable.GetString17(), 26.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.validityDurationLabel.Location = new Point(12, 4);
            this.validityDurationLabel.Name = StringTable.GetString33();
            this.validityDurationLabel.Size = new Size(374, 42);
            this.validityDurationLabel.TabIndex = 32;
            this.validityDurationLabel.Text = StringTable.GetString34();
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.MainPanel);
            this.Name = StringTable.GetString35();
            this.Size = new Size(574, 388);
            this.MainPanel.ResumeLayout(false);
            this.MainPanel.PerformLayout();
            this.TitlePanel.ResumeLayout(false);
            this.TitlePanel.PerformLayout();
            ((ISupportInitialize)this.AddNewVDButton).EndInit();
            this.vdInternalPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }



        private System.Windows.Forms.ToolTip myToolTip;

        private System.ComponentModel.IContainer components;

        private Panel MainPanel;

        private Label validityDurationLabel;

        private Label defineValidityDurations;

        private Label noValidityDuration;

        private Panel vdInternalPanel;

        private Panel TitlePanel;

        private Label PreferenceLink;

        private PictureBox AddNewVDButton;

        private Label TipLabel;

        private Panel ListPanel;

        private const int ItemHeight = 40;
    }
}
