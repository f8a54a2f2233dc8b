/*
 * Builds the counter door panel's controls in code and holds the private routines behind its
 * public setters. The layout has a header label and a group box containing the count-on-exit check
 * box and the user field combo box. Below them, a split container holds the door controller
 * checklist on the left and a scrolling panel of fallback access level radio buttons on the right.
 * The radio buttons are rebuilt whenever access levels arrive, each carrying its id in Tag, and
 * the chosen id is read back by scanning them. Each door check change reports through
 * ValidityCallback whether the checklist is about to become empty.
 */
using UserField = App.Admin.TextItem;
using Net2CountedAccessMgr.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace CounterAccess
{
    //helper functions
    public partial class CounterSelectionPanel : UserControl
    {
        /// <summary>
        /// Creates every control before configuring any. Layout is suspended on each container, and
        /// the split container is put into initialization mode, so the property changes below do
        /// not trigger repeated layouts; everything is applied together at the end.
        /// </summary>
        private void CreateUserControlInterface()
        {
            panel1 = new System.Windows.Forms.Panel();
            splitCounterDoor = new System.Windows.Forms.SplitContainer();
            this.chklistboxControllers = new System.Windows.Forms.CheckedListBox();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            gbCounter = new System.Windows.Forms.GroupBox();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            cbCountonExit = new System.Windows.Forms.CheckBox();
            cbUserField = new System.Windows.Forms.ComboBox();
            label3 = new System.Windows.Forms.Label();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitCounterDoor)).BeginInit();
            this.splitCounterDoor.Panel1.SuspendLayout();
            this.splitCounterDoor.Panel2.SuspendLayout();
            this.splitCounterDoor.SuspendLayout();
            this.gbCounter.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(splitCounterDoor);
            this.panel1.Controls.Add(this.gbCounter);
            this.panel1.Controls.Add(label3);
            this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(574, 388);
            this.panel1.TabIndex = 13;
            // 
            // splitCounterDoor
            // 
            this.splitCounterDoor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // Placed just under the group box, which ends at y 143 (top 49 plus height 94).
            this.splitCounterDoor.Location = new System.Drawing.Point(21, 149);
            this.splitCounterDoor.Name = "splitContainerCounterDoor";
            // 
            // splitContainerCounterDoor.Panel1
            // 
            this.splitCounterDoor.Panel1.Controls.Add(this.chklistboxControllers);
            this.splitCounterDoor.Panel1.Controls.Add(this.label4);
            // 
            // splitContainerCounterDoor.Panel2
            // 
            this.splitCounterDoor.Panel2.Controls.Add(this.label5);
            this.splitCounterDoor.Panel2.Controls.Add(this.panel2);
            this.splitCounterDoor.Size = new System.Drawing.Size(533, 236);
            // The left pane is 251 wide, which fits the checklist placed at x 8 with width 239.
            this.splitCounterDoor.SplitterDistance = 251;
            this.splitCounterDoor.TabIndex = 37;
            // 
            // chklistboxControllers
            // 
            this.chklistboxControllers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // CheckOnClick toggles an item with one click instead of first selecting it.
            this.chklistboxControllers.CheckOnClick = true;
            this.chklistboxControllers.FormattingEnabled = true;
            this.chklistboxControllers.Location = new System.Drawing.Point(8, 49);
            this.chklistboxControllers.Name = "chklistboxControllers";
            this.chklistboxControllers.Size = new System.Drawing.Size(239, 180);
            this.chklistboxControllers.TabIndex = 34;
            // Every check change goes through HandleCheckedListItemCheck, including the
            // SetItemCheckState calls made by SetDoorControllers.
            this.chklistboxControllers.ItemCheck += HandleCheckedListItemCheck;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(3, 3);
            this.label4.Name = "label1";
            this.label4.Size = new System.Drawing.Size(245, 43);
            this.label4.TabIndex = 1;
            // AddToolTips later overwrites this text with the localized Lang.counterDoors value.
            this.label4.Text = "Counter doors";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.Location = new System.Drawing.Point(5, 3);
            this.label5.Name = "label1";
            this.label5.Size = new System.Drawing.Size(270, 43);
            this.label5.TabIndex = 1;
            // Overwritten by Lang.fallbackAL in AddToolTips.
            this.label5.Text = "Fallback access level";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // AutoScroll is needed because buttons are stacked 26 apart from y 3, so the seventh
            // starts at y 159 and already reaches the bottom of the 180-high panel.
            this.panel2.AutoScroll = true;
            this.panel2.BackColor = System.Drawing.SystemColors.Window;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Location = new System.Drawing.Point(9, 49);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(266, 180);
            this.panel2.TabIndex = 0;
            // 
            // gbCounter
            // 
            this.gbCounter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCounter.Controls.Add(label2);
            this.gbCounter.Controls.Add(label1);
            this.gbCounter.Controls.Add(this.cbCountonExit);
            this.gbCounter.Controls.Add(this.cbUserField);
            this.gbCounter.Location = new System.Drawing.Point(19, 49);
            this.gbCounter.Name = "gbCounter";
            this.gbCounter.Size = new System.Drawing.Size(535, 94);
            this.gbCounter.TabIndex = 36;
            this.gbCounter.TabStop = false;
            // Replaced by Lang.counterSettings in AddToolTips, like the other label and group
            // texts set here.
            this.gbCounter.Text = "Counter doors";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 23);
            this.label2.Name = "label1";
            this.label2.Size = new System.Drawing.Size(478, 19);
            this.label2.TabIndex = 38;
            // Overwritten by Lang.countOnExit in AddToolTips.
            this.label2.Text = "Use 0 (false) and 1 (true) to count out people that exited through a non counting" +
    " door";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(288, 40);
            this.label1.TabIndex = 37;
            this.label1.Text = "User field to be used to count occupants";
            // 
            // cbCountonExit
            // 
            this.cbCountonExit.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cbCountonExit.Location = new System.Drawing.Point(500, 23);
            this.cbCountonExit.Name = "cbCountonExit";
            this.cbCountonExit.Size = new System.Drawing.Size(28, 21);
            this.cbCountonExit.TabIndex = 36;
            this.cbCountonExit.UseVisualStyleBackColor = true;
            // 
            // cbUserField
            // 
            this.cbUserField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // DropDownList blocks free typing, so the selection is always one of the added entries
            // and SelectedItem can be cast back to UserField.
            this.cbUserField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUserField.FormattingEnabled = true;
            this.cbUserField.Location = new System.Drawing.Point(301, 50);
            this.cbUserField.Name = "cbUserField";
            this.cbUserField.Size = new System.Drawing.Size(228, 27);
            this.cbUserField.TabIndex = 35;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(12, 4);
            this.label3.Name = "label4";
            this.label3.Size = new System.Drawing.Size(249, 42);
            this.label3.TabIndex = 32;
            this.label3.Text = "Counter doors";
            // 
            // CounterSelectionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit; // as its main form: Font scaled it 7/6 past the form under Mono
            this.Controls.Add(this.panel1);
            this.Name = "UserControlCounterDoor";
            this.Size = new System.Drawing.Size(574, 388);
            // Passing false defers the pending layout; the single PerformLayout on panel1, which
            // holds all other controls, then applies it once.
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.splitCounterDoor.Panel1.ResumeLayout(false);
            this.splitCounterDoor.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitCounterDoor)).EndInit();
            this.splitCounterDoor.ResumeLayout(false);
            this.gbCounter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Add tooltip strings
        /// </summary>
        private void AddToolTips(ToolTip tt)
        {
            // Each input and the label describing it get the same tooltip, so hovering over either
            // shows the same help.
            tt.SetToolTip(this.chklistboxControllers, Lang.ttCounterDoor);

            tt.SetToolTip(this.cbUserField, Lang.ttUserField);
            tt.SetToolTip(this.label1, Lang.ttUserField);

            tt.SetToolTip(this.cbCountonExit, Lang.ttCountOnExit);
            tt.SetToolTip(this.label2, Lang.ttCountOnExit);

            tt.SetToolTip(this.panel2, Lang.ttFallback);
            // panel2 is still empty when the constructor calls this, so radio buttons instead get
            // their tooltip in CreateRadioButton through m_tooltip.
            foreach (Control ctrl in this.panel2.Controls)
            {
                tt.SetToolTip(ctrl, Lang.ttFallback);
            }

            // These assignments replace the literal texts set in CreateUserControlInterface with
            // localized strings.
            gbCounter.Text = Lang.counterSettings;
            label1.Text = Lang.userCounterField;
            label2.Text = Lang.countOnExit;

            label3.Text = Lang.counterSettingsHdr;
            label4.Text = Lang.counterDoors;
            label5.Text = Lang.fallbackAL;
        }

        private int GetSelectedFallbackAccessLevel()
        {
            // Radio buttons in one container exclude each other, so at most one is checked. -1 is
            // returned when none is, for example before access levels load or when no stored id
            // matched.
            foreach (Control ctrl in panel2.Controls)
            {
                if (ctrl.GetType() == typeof(RadioButton) && ((RadioButton)ctrl).Checked)
                {
                    // Tag is the boxed int AccessLevelId set in DisplayFallBackALs, so the
                    // unboxing cast matches.
                    return (int)ctrl.Tag;
                }
            }
            return -1;
        }

        private void DisplayFallBackALs(List<AccessLevelItem> accessLevels)
        {
            // Rebuilds all buttons from scratch: the first sits at y 3 and each next one 26 lower,
            // so the third lands at y 55.
            int top = 3;
            panel2.Controls.Clear();

            foreach (AccessLevelItem accessLevel in accessLevels)
            {
                RadioButton button = CreateRadioButton(20, top);
                button.Text = accessLevel.AccessLevelName;
                button.Tag = accessLevel.AccessLevelId;
                // The remembered id decides which button starts checked, even if
                // SetSelectedAccessLevelId ran before the levels arrived; with no match, no button
                // is checked.
                if (accessLevel.AccessLevelId == m_selectedFallbackAccessLevel)
                {
                    button.Checked = true;
                }
                panel2.Controls.Add(button);
                top += 26;
            }
        }

        private void DisplaySelectedFallBackAL(int accessLevelId)
        {
            // Checking one button unchecks its siblings in panel2 automatically, since radio
            // buttons sharing a container form one group.
            bool found = false;
            foreach (Control ctrl in panel2.Controls)
            {
                if (ctrl.GetType() == typeof(RadioButton) && (int)ctrl.Tag == accessLevelId)
                {
                    ((RadioButton)ctrl).Checked = true;
                    found = true;
                    break;
                }
            }

            // selected level not present => fall back to the first one
            if (!found && panel2.Controls.Count > 0 && panel2.Controls[0].GetType() == typeof(RadioButton))
            {
                ((RadioButton)panel2.Controls[0]).Checked = true;
            }
        }

        private RadioButton CreateRadioButton(int left, int top)
        {
            RadioButton button = new RadioButton();
            // The counter behind NextName is static and is only ever incremented, so names stay
            // distinct across rebuilds of the button list.
            button.Name = UniqueNameGenerator.NextName();
            button.AutoSize = true;
            button.Location = new System.Drawing.Point(left, top);
            button.Size = new System.Drawing.Size(228, 23);
            button.TabStop = true;
            button.UseVisualStyleBackColor = true;
            button.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // When the constructor was given a tooltip, each button built here shows the fallback
            // help text.
            if (m_tooltip != null)
            {
                m_tooltip.SetToolTip(button, Lang.ttFallback);
            }
            return button;
        }

        private void SetDisplayedUserFields()
        {
            // Refills the combo box from m_allUserfields and reselects by comparing each field's
            // Key with the remembered name. With no match, the first entry is selected instead.
            cbUserField.Items.Clear();
            UserField selectedField = null;

            foreach (UserField field in m_allUserfields)
            {
                cbUserField.Items.Add(field);
                if (field.Key.Equals(m_selectedUserFieldString))
                {
                    selectedField = field;
                }
            }

            if (selectedField == null)
            {
                cbUserField.SelectedIndex = 0;
                return;
            }
            cbUserField.SelectedItem = selectedField;
        }

        /// <summary>
        /// ItemCheck fires before the state changes, so CheckedItems still reflects the old state.
        /// One checked item plus an uncheck means the list is about to become empty, and true is
        /// reported. Any other change, such as checking a first door (count 0, new value Checked),
        /// reports false.
        /// </summary>
        private void HandleCheckedListItemCheck(object sender, ItemCheckEventArgs eventArgs)
        {
            // rule: the list may not be empty
            // => if last item is unchecked and no other active => announce invalid

            if ((chklistboxControllers.CheckedItems.Count == 1) &&
                (eventArgs.NewValue == CheckState.Unchecked))
            {
                ValidityCallback(this, true);
            }
            else
            {
                ValidityCallback(this, false);
            }
        }
    }
}
