/*
 * Shows an editable list of allowed users, one UserEntryControl per user, stacked vertically
 * inside a scrolling panel. SetUsers rebuilds the list and GetUsers reads it back from the child
 * controls. The add button and each entry's remove event change the list, and each entry's
 * validity event is forwarded. After each change, ResizeControlsContainer recomputes every entry's
 * Top and the inner panel's height, so the scroll panel's scrollbar follows the number of entries.
 * Every change to the list, or to an entry's validity, is reported to listeners through
 * SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using B;
using b;
using Resources;

namespace ConfigForms
{
    public class UserListPanel : UserControl
    {
        /// <summary>
        /// tooltip handler handed to the user entries
        /// </summary>
        private System.Windows.Forms.ToolTip m_TooltipHandler;

        /// <summary>
        /// list of user entries
        /// </summary>
        private List<UserEntryControl> m_userEntries;

        /// <summary>
        /// vertical space between user entries
        /// </summary>
        private const int EntrySpacing = 10;

        /// <summary>
        /// raised when the list of users or their validity changes
        /// </summary>
        public EventHandler SelectionChanged;

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel mainPanel;
        private Label addtionalLabel;
        private GroupBox addedUserGroupBox;
        private Button returnButton;
        private Button addUserButton;
        private Panel scrollPanel;
        private Panel UsersLayoutPanel;

        /// <summary>
        /// The tooltip and the entry list are set before InitializeComponent. SetLanguage runs
        /// afterwards because it replaces the texts set there.
        /// </summary>
        public UserListPanel(ToolTip c)
        {
            m_TooltipHandler = c;
            m_userEntries = new List<UserEntryControl>();
            InitializeComponent();
            SetLanguage(c);
        }

        /// <summary>
        /// sets the users by populating the panel
        /// </summary>
        /// <param name="value"></param>
        public void SetUsers(List<AllowedUser> value)
        {
            // Removing the old entries does not unsubscribe the handlers they carry.
            UsersLayoutPanel.Controls.Clear();

            LayoutSuspender.Suspend(this);
            try
            {
                // Resetting the height to zero makes AddUser place the first new entry at Top 0.
                UsersLayoutPanel.Height = 0;
                if (value != null)
                {
                    foreach (var user in value)
                    {
                        AddUser(user);
                    }
                }
            }
            finally
            {
                LayoutSuspender.Resume(this);
                // Being in the finally block, listeners are told about the change even if adding a
                // user throws.
                OnValidityChanged(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// gets the users
        /// </summary>
        /// <returns>the list of users</returns>
        public List<AllowedUser> GetUsers()
        {
            // Users are read in the order of UsersLayoutPanel's child controls, and only
            // UserEntryControl children count.
            List<AllowedUser> retval = new List<AllowedUser>();
            foreach (Control c in UsersLayoutPanel.Controls)
            {
                if (c is UserEntryControl)
                {
                    UserEntryControl us = c as UserEntryControl;
                    retval.Add(new AllowedUser()
                    {
                        UserName = us.UserName,
                        Password = us.Password
                    });
                }
            }
            return retval;
        }

        /// <summary>
        /// sets the language of all elements
        /// </summary>
        /// <param name="c"></param>

        private void SetLanguage(System.Windows.Forms.ToolTip c)
        {
            addtionalLabel.Text = Net2JsonRestServerMgr.Resources.Lang.additionalUsers;
            addedUserGroupBox.Text = Net2JsonRestServerMgr.Resources.Lang.addedUsers;
            addUserButton.Text = Net2JsonRestServerMgr.Resources.Lang.addNewUser;
            returnButton.Text = Net2JsonRestServerMgr.Resources.Lang.Return;
        }

        /// <summary>
        /// adds a new user handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">eventargs</param>
        private void AddUserButton_Click(object sender, EventArgs e)
        {
            // Both the name and the password start with the same string table value.
            var m = new AllowedUser
            {
                UserName = StringTable.GetString49(),
                Password = StringTable.GetString49()
            };
            // Listeners are notified before focus moves to the name field and the new entry is
            // scrolled into view.
            UserEntryControl us = AddUser(m);
            OnValidityChanged(this, EventArgs.Empty);
            us.DoNameSelect();
            scrollPanel.ScrollControlIntoView(us);
        }

        /// <summary>
        /// adds a new user entry
        /// </summary>
        /// <param name="u">the user</param>
        /// <returns>the UserEntryControl</returns>
        private UserEntryControl AddUser(AllowedUser u)
        {
            // A panel height of zero means there are no entries yet. Otherwise the new entry is
            // placed one spacing below the current bottom.
            int topOffset = UsersLayoutPanel.Height != 0 ? UsersLayoutPanel.Height + EntrySpacing : 0;
            UserEntryControl us = new UserEntryControl(m_TooltipHandler);
            us.UserName = u.UserName;
            us.Password = u.Password;
            us.Top = topOffset;
            us.Left = 0;
            // Sized to the scroll panel's client width, then anchored left and right so it follows
            // width changes.
            us.Width = scrollPanel.ClientSize.Width;
            us.Anchor =
                 System.Windows.Forms.AnchorStyles.Top
                 | System.Windows.Forms.AnchorStyles.Left
                 | System.Windows.Forms.AnchorStyles.Right;

            us.ValidityChanged += new EventHandler(OnValidityChanged);
            us.UserRemoved += new EventHandler(RemoveAdditionalUser);

            // Adding the entry and then resizing recomputes every entry's Top, so topOffset only
            // matters until that call.
            UsersLayoutPanel.Controls.Add(us);

            ResizeControlsContainer();

            return us;
        }

        /// <summary>
        /// handler to remove an additional user
        /// </summary>
        /// <param name="sender">the UserEntryControl</param>
        /// <param name="e">Eventargs, unused</param>
        private void RemoveAdditionalUser(object sender, EventArgs e)
        {
            // Senders that are not controls are ignored, and then no validity notification is
            // raised either.
            if (sender is Control)
            {
                try
                {
                    LayoutSuspender.Suspend(this);
                    UsersLayoutPanel.Controls.Remove((Control)sender);
                    ResizeControlsContainer();
                }
                finally
                {
                    LayoutSuspender.Resume(this);
                    OnValidityChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// resizes the container for user entries
        /// </summary>
        private void ResizeControlsContainer()
        {
            // Top is the index times the entry height plus spacing. For example, with three
            // entries 30 high, the tops are 0, 40 and 80, and the panel height becomes 3 × 40 =
            // 120.
            int count = 0;
            int height = 0;
            foreach (Control c in UsersLayoutPanel.Controls)
            {
                if (c is UserEntryControl)
                {
                    UserEntryControl us = c as UserEntryControl;
                    height = us.Height;
                    if (count == 0)
                    {
                        us.Top = 0;
                    }
                    else
                    {
                        us.Top = count * (us.Height + EntrySpacing);
                    }
                }
                count++;
            }
            // A height of zero means no UserEntryControl was found, so the panel collapses.
            if (height == 0)
            {
                UsersLayoutPanel.Height = 0;
                return;
            }
            UsersLayoutPanel.Height = count * (height + EntrySpacing);
        }

        /// <summary>
        /// raises the SelectionChanged event
        /// </summary>
        /// <param name="sender">the original sender</param>
        /// <param name="e">eventargs</param>
        private void OnValidityChanged(object sender, EventArgs e)
        {
            // Listeners always receive this panel as the sender and empty arguments, whatever the
            // original sender was.
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// return handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void ReturnButton_Click(object sender, EventArgs e)
        {
            // Only hides the panel; the entered users stay in place.
            Hide();
        }

        /// <summary>
        /// dispose logic
        /// </summary>
        /// <param name="disposing">true if disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// UsersLayoutPanel sits inside scrollPanel, which has AutoScroll on, so growing
        /// UsersLayoutPanel's height produces the scrollbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainPanel = new System.Windows.Forms.Panel();
            this.returnButton = new System.Windows.Forms.Button();
            this.addUserButton = new System.Windows.Forms.Button();
            this.addedUserGroupBox = new System.Windows.Forms.GroupBox();
            this.scrollPanel = new System.Windows.Forms.Panel();
            this.UsersLayoutPanel = new System.Windows.Forms.Panel();
            this.addtionalLabel = new System.Windows.Forms.Label();
            this.mainPanel.SuspendLayout();
            this.addedUserGroupBox.SuspendLayout();
            this.scrollPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.mainPanel.Controls.Add(this.returnButton);
            this.mainPanel.Controls.Add(this.addUserButton);
            this.mainPanel.Controls.Add(this.addedUserGroupBox);
            this.mainPanel.Controls.Add(this.addtionalLabel);
            this.mainPanel.Font = new System.Drawing.Font(StringTable.GetString5(), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = StringTable.GetString103();
            this.mainPanel.Size = new System.Drawing.Size(574, 388);
            this.mainPanel.TabIndex = 9;
            // 
            // returnButton
            // 
            this.returnButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.returnButton.Location = new System.Drawing.Point(389, 53);
            this.returnButton.Name = StringTable.GetString104();
            this.returnButton.Size = new System.Drawing.Size(165, 34);
            this.returnButton.TabIndex = 36;
            this.returnButton.Text = StringTable.GetString105();
            this.returnButton.UseVisualStyleBackColor = true;
            this.returnButton.Click += new System.EventHandler(this.ReturnButton_Click);
            // 
            // addUserButton
            // 
            this.addUserButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.addUserButton.Location = new System.Drawing.Point(185, 53);
            this.addUserButton.Name = StringTable.GetString106();
            this.addUserButton.Size = new System.Drawing.Size(198, 34);
            this.addUserButton.TabIndex = 35;
            this.addUserButton.Text = StringTable.GetString107();
            this.addUserButton.UseVisualStyleBackColor = true;
            this.addUserButton.Click += new System.EventHandler(this.AddUserButton_Click);
            // 
            // addedUserGroupBox
            // 
            this.addedUserGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.addedUserGroupBox.Controls.Add(this.scrollPanel);
            this.addedUserGroupBox.Location = new System.Drawing.Point(20, 93);
            this.addedUserGroupBox.Name = StringTable.GetString108();
            this.addedUserGroupBox.Size = new System.Drawing.Size(534, 263);
            this.addedUserGroupBox.TabIndex = 34;
            this.addedUserGroupBox.TabStop = false;
            this.addedUserGroupBox.Text = StringTable.GetString109();
            // 
            // scrollPanel
            // 
            this.scrollPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.scrollPanel.AutoScroll = true;
            this.scrollPanel.BackColor = System.Drawing.SystemColors.Control;
            this.scrollPanel.Controls.Add(this.UsersLayoutPanel);
            this.scrollPanel.Location = new System.Drawing.Point(6, 26);
            this.scrollPanel.Name = StringTable.GetString9();
            this.scrollPanel.Size = new System.Drawing.Size(522, 231);
            this.scrollPanel.TabIndex = 0;
            // 
            // UsersLayoutPanel
            // 
            this.UsersLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                | System.Windows.Forms.AnchorStyles.Right;
            this.UsersLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this.UsersLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.UsersLayoutPanel.Name = StringTable.GetString110();
            this.UsersLayoutPanel.Size = new System.Drawing.Size(522, 41);
            this.UsersLayoutPanel.TabIndex = 0;
            // 
            // addtionalLabel
            // 
            this.addtionalLabel.AutoSize = true;
            this.addtionalLabel.Font = new System.Drawing.Font(StringTable.GetString5(), 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addtionalLabel.Location = new System.Drawing.Point(12, 4);
            this.addtionalLabel.Name = StringTable.GetString39();
            this.addtionalLabel.Size = new System.Drawing.Size(245, 42);
            this.addtionalLabel.TabIndex = 32;
            this.addtionalLabel.Text = StringTable.GetString111();
            // 
            // UserListPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainPanel);
            this.Name = StringTable.GetString112();
            this.Size = new System.Drawing.Size(574, 388);
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.addedUserGroupBox.ResumeLayout(false);
            this.scrollPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
