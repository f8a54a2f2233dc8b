/*
 * Shows a dialog that lists Azure users beside the group names they belong to. The constructor
 * builds the fixed controls and then puts localized text on them. A caller passes a user-to-groups
 * dictionary to DisplayMemberships, which adds one label row per group inside a panel. That panel
 * sits in an auto-scrolling panel, so long lists scroll.
 */
using AzureADXS.AzureDAOs;
using Net2AzureSyncServerMgr.Resources;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AccessOptions
{
    public class UsersOfGroupsForm: Form
    {
        private IContainer components;
        private Panel scrollPanel;
        private Button closeButton;
        private Panel rowsPanel;
        private Label userHeaderLabel;
        private Label groupHeaderLabel;

        #region Constructor
        public UsersOfGroupsForm()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because the labels and button it sets are
            // only created there, and it replaces the text set there.
            ApplyLocalizedText();
        }
        #endregion

        #region Overrides of Form

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region AddUsers
        public void DisplayMemberships(Dictionary<AzureUser, List<string>> memberships)
        {
            AddMembershipRows(memberships);
        }
        #endregion


        private void ApplyLocalizedText()
        {
            Text = Generic_lang.hdrUsersOfGroups;
            userHeaderLabel.Text = Generic_lang.lblUser;
            groupHeaderLabel.Text = Generic_lang.lblGrp;
            closeButton.Text = Generic_lang.btnClose;
        }
        private void AddMembershipRows(Dictionary<AzureUser, List<string>> memberships)
        {
            // Each group gets its own row, 23 pixels below the last, and the user's label shares
            // its first group's row. For a user with two groups, the rows sit at 4 and 27 and top
            // ends at 50.
            int top = 4;

            foreach (var entry in memberships)
            {
                Label userLabel = new Label();
                userLabel.Text = entry.Key.userPrincipalName;
                userLabel.Size = new Size(264, 19);
                userLabel.Location = new Point(3, top);
                userLabel.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                rowsPanel.Controls.Add(userLabel);

                foreach (string item in entry.Value)
                {
                    Label gname = new Label();
                    gname.Text = item;
                    gname.Location = new Point(272, top);
                    // Anchored right, so it widens with the panel.
                    gname.Size = new Size(rowsPanel.Width-265, 19);
                    gname.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                    rowsPanel.Controls.Add(gname);
                    top += 23;
                }
            }
            // Growing the inner panel to fit its rows lets the outer scroll panel scroll. In the
            // example above it becomes 54 pixels high.
            rowsPanel.Height = 4 + top;
        }


        #region Components
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(UsersOfGroupsForm));
            scrollPanel = new Panel();
            rowsPanel = new Panel();
            closeButton = new Button();
            userHeaderLabel = new Label();
            groupHeaderLabel = new Label();
            scrollPanel.SuspendLayout();
            SuspendLayout();
            scrollPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            scrollPanel.AutoScroll = true;
            scrollPanel.Controls.Add(rowsPanel);
            scrollPanel.Location = new Point(9, 32);
            scrollPanel.Margin = new Padding(4);
            scrollPanel.Name = UiAssets.UiStrings.L();
            scrollPanel.Size = new Size(545, 340);
            scrollPanel.TabIndex = 0;
            rowsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            rowsPanel.Location = new Point(3, 3);
            rowsPanel.Name = UiAssets.UiStrings.l();
            rowsPanel.Size = new Size(539, 33);
            rowsPanel.TabIndex = 0;
            closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeButton.DialogResult = DialogResult.OK;
            closeButton.Location = new Point(455, 380);
            closeButton.Margin = new Padding(4);
            closeButton.Name = UiAssets.UiStrings.s();
            closeButton.Size = new Size(100, 34);
            closeButton.TabIndex = 1;
            closeButton.Text = UiAssets.UiStrings.T();
            closeButton.UseVisualStyleBackColor = true;
            userHeaderLabel.AutoSize = true;
            userHeaderLabel.Font = new Font(UiAssets.UiStrings.u(), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            userHeaderLabel.Location = new Point(16, 9);
            userHeaderLabel.Name = UiAssets.UiStrings.DO();
            userHeaderLabel.Size = new Size(43, 19);
            userHeaderLabel.TabIndex = 2;
            userHeaderLabel.Text = UiAssets.UiStrings.Do();
            groupHeaderLabel.AutoSize = true;
            groupHeaderLabel.Font = new Font(UiAssets.UiStrings.u(), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            groupHeaderLabel.Location = new Point(284, 9);
            groupHeaderLabel.Name = UiAssets.UiStrings.EL();
            groupHeaderLabel.Size = new Size(62, 19);
            groupHeaderLabel.TabIndex = 3;
            groupHeaderLabel.Text = UiAssets.UiStrings.El();
            AutoScaleDimensions = new SizeF(8f, 19f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(562, 420);
            Controls.Add(groupHeaderLabel);
            Controls.Add(userHeaderLabel);
            Controls.Add(closeButton);
            Controls.Add(scrollPanel);
            Font = new Font(UiAssets.UiStrings.u(), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            Icon = (Icon)manager.GetObject(UiAssets.UiStrings.V());
            Margin = new Padding(4);
            MinimumSize = new Size(500, 400);
            Name = UiAssets.UiStrings.EM();
            StartPosition = FormStartPosition.CenterParent;
            Text = UiAssets.UiStrings.Em();
            scrollPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
