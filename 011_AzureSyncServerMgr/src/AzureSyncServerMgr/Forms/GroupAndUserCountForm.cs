/*
 * Shows groups as rows in a scrolling panel, each row giving a group name and its member count.
 * Rows are built from a name-to-users dictionary by LoadGroups. An optional comparison dictionary,
 * set before or after LoadGroups, adds a second count to any row whose count differs.
 * SetUserMemberships adds a summary row under the group rows, at the panel's current height, so it
 * belongs after LoadGroups. That row's button opens a dialog listing the stored memberships. Each
 * GroupRow keeps a reference to its count label, so the counts can be edited after the rows are
 * built.
 */
using Net2AzureSyncServerMgr.Resources;

namespace AzureSyncGui
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using AzureADXS.AzureDAOs;

    public class AzureGroupsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Group name to users, used only to compare counts. It stays null until
        /// SetComparisonGroups runs, and UpdateCounts reads it.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<AzureADXS.AzureDAOs.AzureUser>> comparisonGroups;

        /// <summary>
        /// Stored by AddUserSummaryRow and passed as it is to the users dialog on each click, so it
        /// is null until the summary row exists.
        /// </summary>
        private System.Collections.Generic.Dictionary<AzureADXS.AzureDAOs.AzureUser, System.Collections.Generic.List<string>> userMemberships;
        /// <summary>
        /// Text shown as it is by the show-all-groups button.
        /// </summary>
        public string GroupFilter;

        /// <summary>
        /// ApplyLanguage runs after InitializeComponent because it writes to controls that
        /// InitializeComponent creates, and it replaces the designer's texts.
        /// </summary>
        public AzureGroupsForm(string groupFilter)
        {
            GroupFilter = groupFilter;
            this.InitializeComponent();
            this.ApplyLanguage();
        }

        /// <summary>
        /// Rebuilds the rows and, if comparison data came first, applies it now;
        /// SetComparisonGroups covers the other order.
        /// </summary>
        public void LoadGroups(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<AzureADXS.AzureDAOs.AzureUser>> groups)
        {
            this.BuildGroupRows(groups);
            if (comparisonGroups != null && comparisonGroups.Count > 0)
            {
                this.UpdateCounts();
            }
        }

        private void ApplyLanguage()
        {
            this.Text = Generic_lang.pageHdr;
            gbxGroups.Text = Generic_lang.gbxAll;
            lblHdrGroups.Text = Generic_lang.lblHdrGroups;
            btnShowAllGroups.Text = Generic_lang.btnShowAllGroupsFound;
            btnClose.Text = Generic_lang.btnClose;
            lblHdrNumMembers.Text = Generic_lang.lblHdrNumMembers;
        }

        /// <summary>
        /// Matches each comparison entry to the first row with exactly the same name and skips
        /// names with no row. Only when the counts differ does it append separator J and the
        /// comparison count; for example, a label "3" compared with 5 users becomes "3" + J + "5".
        /// </summary>
        private void UpdateCounts()
        {
            foreach (KeyValuePair<string, List<AzureUser>> entry in comparisonGroups)
            {
                GroupRow row = groupRows.FirstOrDefault(r => r.GroupName == entry.Key);
                if (row != null && row.MemberCount != entry.Value.Count)
                {
                    Label countLabel = row.CountLabel;
                    countLabel.Text = countLabel.Text + UiAssets.UiStrings.J() + entry.Value.Count.ToString();
                }
            }
        }

        /// <summary>
        /// Clears all rows and child controls, then lays out one 24-pixel row per group, 26 pixels
        /// apart for a 2-pixel gap. The panel height starts at 2 and grows by the final top, so 3
        /// groups give top 79 and height 81, and no groups give height 3.
        /// </summary>
        private void BuildGroupRows(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<AzureADXS.AzureDAOs.AzureUser>> groups)
        {
            groupRows.Clear();
            pnlRows.Controls.Clear();
            int top = 1;
            pnlRows.Height = 2;
            foreach (KeyValuePair<string, List<AzureUser>> entry in groups)
            {
                Panel rowPanel = new Panel
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                    Location = new Point(1, top),
                    Size = new Size(pnlRows.Width - 2, 24),
                    BackColor = shadeRow ? Color.WhiteSmoke : Color.Gainsboro
                };
                // Alternates the two backgrounds. shadeRow is a field that outlives this call, so
                // the colour of the first row depends on earlier builds.
                shadeRow = !shadeRow;
                Label nameLabel = new Label
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                    Size = new Size(410, 20),
                    Location = new Point(2, 2),
                    Text = entry.Key
                };
                Label countLabel = new Label
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Right,
                    Size = new Size(73, 20),
                    Location = new Point(rowPanel.Width - 84, 2),
                    Text = entry.Value.Count.ToString()
                };
                // The label reference is kept so UpdateCounts can change the text later without
                // looking through the controls.
                groupRows.Add(new GroupRow(entry.Key, countLabel, entry.Value.Count));
                rowPanel.Controls.Add(nameLabel);
                rowPanel.Controls.Add(countLabel);
                pnlRows.Controls.Add(rowPanel);
                top += 26;
            }
            pnlRows.Height += top;
        }

        /// <summary>
        /// Applies the counts at once only if rows already exist; otherwise LoadGroups applies them
        /// when it builds rows.
        /// </summary>
        public void SetComparisonGroups(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<AzureADXS.AzureDAOs.AzureUser>> groups)
        {
            comparisonGroups = groups;
            if (groupRows.Count > 0)
            {
                this.UpdateCounts();
            }
        }

        public void SetUserMemberships(System.Collections.Generic.Dictionary<AzureADXS.AzureDAOs.AzureUser, System.Collections.Generic.List<string>> memberships)
        {
            this.AddUserSummaryRow(memberships);
        }

        /// <summary>
        /// Places a 38-pixel summary panel 1 pixel below the current rows, then sets the panel
        /// height to 40 past that point. For example, a height of 81 puts the summary at 82 and
        /// makes the new height 122. The count shown is the number of users, which is the number of
        /// dictionary keys.
        /// </summary>
        private void AddUserSummaryRow(System.Collections.Generic.Dictionary<AzureADXS.AzureDAOs.AzureUser, System.Collections.Generic.List<string>> memberships)
        {
            userMemberships = memberships;
            int top = pnlRows.Height + 1;
            Panel summaryPanel = new Panel
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Location = new Point(1, top),
                Size = new Size(pnlRows.Width - 2, 38),
                BackColor = Color.FloralWhite,
                BorderStyle = BorderStyle.FixedSingle
            };
            top += 40;
            // The toggle has no effect on this panel's fixed colour, but it changes which shade
            // the next BuildGroupRows starts with.
            shadeRow = !shadeRow;
            Label captionLabel = new Label
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left,
                Size = new Size(369, 20),
                Location = new Point(1, 9),
                Text = Generic_lang.lblNumberOfUsers
            };
            Label countLabel = new Label
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                AutoSize = false,
                Size = new Size(54, 20),
                TextAlign = ContentAlignment.MiddleRight,
                Location = new Point(summaryPanel.Width - 112, 7),
                Text = memberships.Count.ToString()
            };
            // This button is created here in code and is not the designer's btnShowUsers; only
            // this one gets a Click handler.
            Button showUsersButton = new Button
            {
                BackgroundImage = ImageResources.LoadBitmapTwelve(),
                BackgroundImageLayout = ImageLayout.Stretch,
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Location = new Point(summaryPanel.Width - 35, 1),
                Name = UiAssets.UiStrings.j(),
                Size = new Size(34, 34),
                UseVisualStyleBackColor = true
            };
            showUsersButton.Click += new EventHandler(this.OnShowUsersClick);
            summaryPanel.Controls.Add(captionLabel);
            summaryPanel.Controls.Add(countLabel);
            summaryPanel.Controls.Add(showUsersButton);
            pnlRows.Height = top;
            pnlRows.Controls.Add(summaryPanel);
        }

        /// <summary>
        /// Makes a new dialog on each click and shows it modally with the memberships stored when
        /// the summary row was added.
        /// </summary>
        private void OnShowUsersClick(object sender, System.EventArgs e)
        {
            AccessOptions.UsersOfGroupsForm usersForm = new AccessOptions.UsersOfGroupsForm();
            usersForm.DisplayMemberships(userMemberships);
            usersForm.ShowDialog();
        }

        /// <summary>
        /// The size settings on FlexibleMessageBox are static, so they are set just for this call
        /// and put back to -1 after Show returns; otherwise later message boxes would keep the
        /// 1200x400 size.
        /// </summary>
        private void OnShowAllGroupsClick(object sender, System.EventArgs e)
        {
            Net2Base.Generic.FlexibleMessageBox.INITIAL_HEIGHT = 400;
            Net2Base.Generic.FlexibleMessageBox.INITIAL_WIDTH = 1200;
            Net2Base.Generic.FlexibleMessageBox.Show(GroupFilter, Generic_lang.allGroupStr);
            Net2Base.Generic.FlexibleMessageBox.INITIAL_WIDTH = -1;
            Net2Base.Generic.FlexibleMessageBox.INITIAL_HEIGHT = -1;
        }
        /// <summary>
        /// One entry per built row, in the dictionary's order; UpdateCounts searches it by group
        /// name.
        /// </summary>
        private System.Collections.Generic.List<AzureGroupsForm.GroupRow> groupRows = new System.Collections.Generic.List<AzureGroupsForm.GroupRow>();
        /// <summary>
        /// True means the next row gets WhiteSmoke, false means Gainsboro.
        /// </summary>
        private bool shadeRow = true;
        
        private global::System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// pnlScroll has AutoScroll, so pnlRows can grow taller than the visible area, by code that
        /// changes its Height, and the user can scroll to it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AzureGroupsForm));
            this.gbxGroups = new System.Windows.Forms.GroupBox();
            this.pnlScroll = new System.Windows.Forms.Panel();
            this.pnlRows = new System.Windows.Forms.Panel();
            this.pnlUserSummary = new System.Windows.Forms.Panel();
            this.btnShowUsers = new System.Windows.Forms.Button();
            this.lblUserCount = new System.Windows.Forms.Label();
            this.lblUserCaption = new System.Windows.Forms.Label();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblHeaderName = new System.Windows.Forms.Label();
            this.lblHeaderCount = new System.Windows.Forms.Label();
            this.lblHdrNumMembers = new System.Windows.Forms.Label();
            this.lblHdrGroups = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnShowAllGroups = new System.Windows.Forms.Button();
            this.gbxGroups.SuspendLayout();
            this.pnlScroll.SuspendLayout();
            this.pnlRows.SuspendLayout();
            this.pnlUserSummary.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxGroups
            // 
            this.gbxGroups.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gbxGroups.Controls.Add(this.pnlScroll);
            this.gbxGroups.Controls.Add(this.lblHdrNumMembers);
            this.gbxGroups.Controls.Add(this.lblHdrGroups);
            this.gbxGroups.Location = new System.Drawing.Point(13, 13);
            this.gbxGroups.Margin = new System.Windows.Forms.Padding(4);
            this.gbxGroups.Name = UiAssets.UiStrings.K();
            this.gbxGroups.Padding = new System.Windows.Forms.Padding(4);
            this.gbxGroups.Size = new System.Drawing.Size(553, 279);
            this.gbxGroups.TabIndex = 0;
            this.gbxGroups.TabStop = false;
            this.gbxGroups.Text = UiAssets.UiStrings.k();
            // 
            // pnlScroll
            // 
            this.pnlScroll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlScroll.AutoScroll = true;
            this.pnlScroll.Controls.Add(this.pnlRows);
            this.pnlScroll.Location = new System.Drawing.Point(7, 50);
            this.pnlScroll.Name = UiAssets.UiStrings.L();
            this.pnlScroll.Size = new System.Drawing.Size(539, 222);
            this.pnlScroll.TabIndex = 2;
            // 
            // pnlRows
            // 
            this.pnlRows.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlRows.Controls.Add(this.pnlUserSummary);
            this.pnlRows.Controls.Add(this.pnlHeader);
            this.pnlRows.Location = new System.Drawing.Point(4, 3);
            this.pnlRows.Name = UiAssets.UiStrings.l();
            this.pnlRows.Size = new System.Drawing.Size(532, 118);
            this.pnlRows.TabIndex = 0;
            // 
            // pnlUserSummary
            // 
            this.pnlUserSummary.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlUserSummary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUserSummary.Controls.Add(this.btnShowUsers);
            this.pnlUserSummary.Controls.Add(this.lblUserCount);
            this.pnlUserSummary.Controls.Add(this.lblUserCaption);
            this.pnlUserSummary.Location = new System.Drawing.Point(0, 27);
            this.pnlUserSummary.Name = UiAssets.UiStrings.M();
            this.pnlUserSummary.Size = new System.Drawing.Size(529, 34);
            this.pnlUserSummary.TabIndex = 3;
            // 
            // btnShowUsers
            // 
            this.btnShowUsers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnShowUsers.BackgroundImage = ImageResources.LoadBitmapTwelve();
            this.btnShowUsers.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnShowUsers.Location = new System.Drawing.Point(494, 1);
            this.btnShowUsers.Name = UiAssets.UiStrings.j();
            this.btnShowUsers.Size = new System.Drawing.Size(32, 32);
            this.btnShowUsers.TabIndex = 2;
            this.btnShowUsers.UseVisualStyleBackColor = true;
            // 
            // lblUserCount
            // 
            this.lblUserCount.Location = new System.Drawing.Point(422, 7);
            this.lblUserCount.Name = UiAssets.UiStrings.m();
            this.lblUserCount.Size = new System.Drawing.Size(54, 20);
            this.lblUserCount.TabIndex = 1;
            this.lblUserCount.Text = UiAssets.UiStrings.N();
            this.lblUserCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblUserCaption
            // 
            this.lblUserCaption.Location = new System.Drawing.Point(3, 7);
            this.lblUserCaption.Name = UiAssets.UiStrings.n();
            this.lblUserCaption.Size = new System.Drawing.Size(369, 20);
            this.lblUserCaption.TabIndex = 0;
            this.lblUserCaption.Text = UiAssets.UiStrings.O();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.lblHeaderName);
            this.pnlHeader.Controls.Add(this.lblHeaderCount);
            this.pnlHeader.Location = new System.Drawing.Point(1, 1);
            this.pnlHeader.Name = UiAssets.UiStrings.o();
            this.pnlHeader.Size = new System.Drawing.Size(529, 24);
            this.pnlHeader.TabIndex = 2;
            // 
            // lblHeaderName
            // 
            this.lblHeaderName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblHeaderName.Location = new System.Drawing.Point(1, 1);
            this.lblHeaderName.Name = UiAssets.UiStrings.P();
            this.lblHeaderName.Size = new System.Drawing.Size(412, 20);
            this.lblHeaderName.TabIndex = 0;
            this.lblHeaderName.Text = UiAssets.UiStrings.P();
            // 
            // lblHeaderCount
            // 
            this.lblHeaderCount.Location = new System.Drawing.Point(453, 1);
            this.lblHeaderCount.Name = UiAssets.UiStrings.p();
            this.lblHeaderCount.Size = new System.Drawing.Size(73, 20);
            this.lblHeaderCount.TabIndex = 1;
            this.lblHeaderCount.Text = UiAssets.UiStrings.Q();
            // 
            // lblHdrNumMembers
            // 
            this.lblHdrNumMembers.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblHdrNumMembers.AutoSize = true;
            this.lblHdrNumMembers.Location = new System.Drawing.Point(402, 28);
            this.lblHdrNumMembers.Name = UiAssets.UiStrings.q();
            this.lblHdrNumMembers.Size = new System.Drawing.Size(141, 19);
            this.lblHdrNumMembers.TabIndex = 1;
            this.lblHdrNumMembers.Text = UiAssets.UiStrings.R();
            // 
            // lblHdrGroups
            // 
            this.lblHdrGroups.AutoSize = true;
            this.lblHdrGroups.Location = new System.Drawing.Point(7, 28);
            this.lblHdrGroups.Name = UiAssets.UiStrings.r();
            this.lblHdrGroups.Size = new System.Drawing.Size(173, 19);
            this.lblHdrGroups.TabIndex = 0;
            this.lblHdrGroups.Text = UiAssets.UiStrings.S();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(473, 299);
            this.btnClose.Name = UiAssets.UiStrings.s();
            this.btnClose.Size = new System.Drawing.Size(94, 40);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = UiAssets.UiStrings.T();
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnShowAllGroups
            // 
            this.btnShowAllGroups.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnShowAllGroups.Location = new System.Drawing.Point(12, 299);
            this.btnShowAllGroups.Name = UiAssets.UiStrings.t();
            this.btnShowAllGroups.Size = new System.Drawing.Size(218, 40);
            this.btnShowAllGroups.TabIndex = 2;
            this.btnShowAllGroups.Text = UiAssets.UiStrings.U();
            this.btnShowAllGroups.UseVisualStyleBackColor = true;
            this.btnShowAllGroups.Click += new System.EventHandler(this.OnShowAllGroupsClick);
            // 
            // AzureGroupsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(575, 343);
            this.Controls.Add(this.btnShowAllGroups);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gbxGroups);
            this.Font = new System.Drawing.Font(UiAssets.UiStrings.u(), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(UiAssets.UiStrings.V())));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(580, 350);
            this.Name = UiAssets.UiStrings.v();
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = UiAssets.UiStrings.W();
            this.gbxGroups.ResumeLayout(false);
            this.gbxGroups.PerformLayout();
            this.pnlScroll.ResumeLayout(false);
            this.pnlRows.ResumeLayout(false);
            this.pnlUserSummary.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        
        private System.Windows.Forms.GroupBox gbxGroups;
        
        private System.Windows.Forms.Panel pnlScroll;
        
        private System.Windows.Forms.Panel pnlRows;
        
        private System.Windows.Forms.Label lblHeaderCount;
        
        private System.Windows.Forms.Label lblHeaderName;
        
        private System.Windows.Forms.Label lblHdrNumMembers;
        
        private System.Windows.Forms.Label lblHdrGroups;
        
        private System.Windows.Forms.Button btnClose;
        
        private System.Windows.Forms.Panel pnlHeader;
        
        private System.Windows.Forms.Panel pnlUserSummary;
        
        private System.Windows.Forms.Label lblUserCount;
        
        private System.Windows.Forms.Label lblUserCaption;
        
        private System.Windows.Forms.Button btnShowUsers;
        
        private System.Windows.Forms.Button btnShowAllGroups;

        /// <summary>
        /// Links a group name to the label that shows its count and to the count shown when the row
        /// was built; UpdateCounts compares against that count.
        /// </summary>
        private class GroupRow {
            private string groupName;

            private System.Windows.Forms.Label countLabel;

            private int memberCount;

            public string GroupName {
                get { return groupName; }
                set { groupName = value; }
            }

            public System.Windows.Forms.Label CountLabel {
                get { return countLabel; }
                set { countLabel = value; }
            }

            public int MemberCount {
                get { return memberCount; }
                set { memberCount = value; }
            }

            public GroupRow(string name, System.Windows.Forms.Label label, int count) {
                CountLabel = label;
                GroupName = name;
                MemberCount = count;
            }
        }
    }
}
