/*
 * A WinForms user control that shows access levels as a checklist and reports which ids are
 * ticked, with an optional fixed level that stays ticked. SetAccessLevels fills the list.
 * SetCheckedIds applies saved ticks and then re-applies the fixed level. The ItemCheck handler
 * stops anyone unticking the fixed item. fixedLevelId is shared by all of these, and the list must
 * be filled first because the other methods only act on items already in it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ControlText;
using Net2ExpoServerMgr.Resources;
using Net2Base.Net2;


namespace App.Settings.Controls
{
    public class AccessLevelSettings : UserControl
    {
        public EventHandler SelectionChanged;


        /// <summary>
        /// Clearing first makes each call replace the list, and items with Id 0 are skipped, so id
        /// 0 can never be ticked or returned.
        /// </summary>
        public void SetAccessLevels(List<NameIdItem> allLevelList)
        {
            checkedListBox.Items.Clear();

            foreach (NameIdItem nii in allLevelList)
            {
                if (nii.Id != 0)
                    checkedListBox.Items.Add(nii);               
            }
           
        }

        /// <summary>
        /// Collects ticked ids in list order, e.g. items 3, 5, 7 with 5 and 7 ticked gives [5, 7].
        /// </summary>
        public List<int> GetCheckedIds() // get selected list
        {
            List<int> idList = new List<int>();
            for (int i = 0; i < checkedListBox.Items.Count; i++)
            {
                NameIdItem item = checkedListBox.Items[i] as NameIdItem;
                if (item != null && checkedListBox.GetItemChecked(i))
                    idList.Add(item.Id);                
            }

            return idList;            
        }

        /// <summary>
        /// Every item's tick is set from membership, so ids not passed become unticked; on null,
        /// ticks stay as they were.
        /// </summary>
        public void SetCheckedIds(List<int> selectedItems)
        {
            checkedListBox.ClearSelected();

            if (selectedItems != null)
            {
                for (int i = 0; i < checkedListBox.Items.Count; i++)
                {
                    NameIdItem item = checkedListBox.Items[i] as NameIdItem;
                    if(item != null)
                        checkedListBox.SetItemChecked(i, selectedItems.Contains(item.Id));                    
                }
            }

            // Re-ticks the fixed level even if selectedItems omitted it.
            this.SetFixedLevel(fixedLevelId);
        }

        /// <summary>
        /// Only ticks the new item; the previous one stays ticked but is no longer locked.
        /// </summary>
        public void SetFixedLevel(int accessLevelId) // eg. if rdr 1:1
        { 
            fixedLevelId = accessLevelId;            

            for (int i = 0; i < checkedListBox.Items.Count; i++)
            {

                NameIdItem item = checkedListBox.Items[i] as NameIdItem;
                if (item != null)
                {
                    if (item.Id == fixedLevelId) 
                        checkedListBox.SetItemChecked(i, true);
                }
            }
           
        }        

        public int GetFixedLevel()
        {
            return fixedLevelId;
        }

        /// <summary>
        /// -1 means no fixed level unless some item has Id -1.
        /// </summary>
        private Int32 fixedLevelId = -1;

        /// <summary>
        /// ApplyLanguage must follow InitializeComponent, which creates the labels whose texts it
        /// overwrites.
        /// </summary>
        public AccessLevelSettings(ToolTip toolTip)
        {
            this.InitializeComponent();
            this.ApplyLanguage(toolTip);
        }

        private void ApplyLanguage(ToolTip toolTip)
        {
            accessLevelLabel.Text = Lang.accessLevelSettings;
            selectAccessLevels.Text = Lang.selectAccessLevels;
            accessLevelLimited.Text = Lang.fixedAccessLevel;                       
        }


        /// <summary>
        /// The event also fires for SetItemChecked calls, so overriding NewValue blocks code as
        /// well as clicks from unticking the fixed item.
        /// </summary>
        private void CheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            NameIdItem item = checkedListBox.Items[e.Index] as NameIdItem;
            if (item != null && item.Id == fixedLevelId)
            { // lock access level - eg. when RDR 1:1 
                e.NewValue = CheckState.Checked;                
                return;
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


        private void InitializeComponent()
        {
            MainPanel = new Panel();
            accessLevelLimited = new Label();
            checkedListBox = new CheckedListBox();
            selectAccessLevels = new Label();
            accessLevelLabel = new Label();
            MainPanel.SuspendLayout();
            base.SuspendLayout();
            MainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            MainPanel.Controls.Add(accessLevelLimited);
            MainPanel.Controls.Add(checkedListBox);
            MainPanel.Controls.Add(selectAccessLevels);
            MainPanel.Controls.Add(accessLevelLabel);
            MainPanel.Font = new System.Drawing.Font(StringTable.GetString17(), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            MainPanel.Location = new System.Drawing.Point(0, 0);
            MainPanel.Name = StringTable.GetString20();
            MainPanel.Size = new System.Drawing.Size(574, 388);
            MainPanel.TabIndex = 9;
            accessLevelLimited.AutoSize = true;
            accessLevelLimited.Location = new System.Drawing.Point(15, 75);
            accessLevelLimited.Name = StringTable.GetString29();
            accessLevelLimited.Size = new System.Drawing.Size(473, 19);
            accessLevelLimited.TabIndex = 40;
            accessLevelLimited.Text = StringTable.GetString36();
            checkedListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            checkedListBox.BackColor = System.Drawing.SystemColors.Control;
            checkedListBox.CheckOnClick = true;
            checkedListBox.FormattingEnabled = true;
            checkedListBox.Location = new System.Drawing.Point(20, 115);
            checkedListBox.Name = StringTable.GetString37();
            checkedListBox.Size = new System.Drawing.Size(535, 246);
            checkedListBox.TabIndex = 39;
            checkedListBox.ItemCheck += CheckedListBox_ItemCheck;
            selectAccessLevels.AutoSize = true;
            selectAccessLevels.Location = new System.Drawing.Point(15, 56);
            selectAccessLevels.Name = StringTable.GetString38();
            selectAccessLevels.Size = new System.Drawing.Size(299, 19);
            selectAccessLevels.TabIndex = 38;
            selectAccessLevels.Text = StringTable.GetString39();
            accessLevelLabel.AutoSize = true;
            accessLevelLabel.Font = new System.Drawing.Font(StringTable.GetString17(), 26.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            accessLevelLabel.Location = new System.Drawing.Point(12, 4);
            accessLevelLabel.Name = StringTable.GetString33();
            accessLevelLabel.Size = new System.Drawing.Size(313, 42);
            accessLevelLabel.TabIndex = 32;
            accessLevelLabel.Text = StringTable.GetString40();
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(MainPanel);
            base.Name = StringTable.GetString41();
            base.Size = new System.Drawing.Size(574, 388);
            MainPanel.ResumeLayout(performLayout: false);
            MainPanel.PerformLayout();
            base.ResumeLayout(performLayout: false);
        }


        private System.ComponentModel.IContainer components;

        private Panel MainPanel;

        private Label accessLevelLabel;

        private CheckedListBox checkedListBox;

        private Label selectAccessLevels;

        private Label accessLevelLimited;
    }
}
