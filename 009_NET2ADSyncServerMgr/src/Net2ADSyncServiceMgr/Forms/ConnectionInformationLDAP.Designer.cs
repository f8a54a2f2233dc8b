using StringTables;

namespace ADSync.Config
{
	public class AdConnectionPanel : System.Windows.Forms.UserControl
	{
		private System.EventHandler signUpRequested;
		private System.EventHandler credentialsChanged;
		private System.EventHandler hostInfoRequested;

		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel mainPanel;
		private System.Windows.Forms.GroupBox connectionGroupBox;
		private System.Windows.Forms.PictureBox statusPictureBox;
		private System.Windows.Forms.Button signUpButton;
		private System.Windows.Forms.Label hostLabel;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.TextBox hostTextBox;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.Label userNameLabel;
		private System.Windows.Forms.TextBox userNameTextBox;
		private System.Windows.Forms.GroupBox rootGroupBox;
		private System.Windows.Forms.TextBox userFilterTextBox;
		private System.Windows.Forms.Label filterLabel;
		private System.Windows.Forms.Label rootOuLabel;
		private System.Windows.Forms.TextBox rootOuTextBox;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.PictureBox hostInfoPictureBox;
		private System.Windows.Forms.CheckBox secureLdapCheckBox;

		private string previousText = StringPool.GetString5();

		public void AddSignUpRequested(System.EventHandler value)
		{
			System.EventHandler eventHandler = this.signUpRequested;
			System.EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(eventHandler2, value);
				eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.signUpRequested, value2, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		public void RemoveSignUpRequested(System.EventHandler value)
		{
			System.EventHandler eventHandler = this.signUpRequested;
			System.EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(eventHandler2, value);
				eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.signUpRequested, value2, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		public void AddCredentialsChanged(System.EventHandler value)
		{
			System.EventHandler eventHandler = this.credentialsChanged;
			System.EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(eventHandler2, value);
				eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.credentialsChanged, value2, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		public void RemoveCredentialsChanged(System.EventHandler value)
		{
			System.EventHandler eventHandler = this.credentialsChanged;
			System.EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(eventHandler2, value);
				eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.credentialsChanged, value2, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		public void AddHostInfoRequested(System.EventHandler value)
		{
			System.EventHandler eventHandler = this.hostInfoRequested;
			System.EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(eventHandler2, value);
				eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.hostInfoRequested, value2, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		public void RemoveHostInfoRequested(System.EventHandler value)
		{
			System.EventHandler eventHandler = this.hostInfoRequested;
			System.EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(eventHandler2, value);
				eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref this.hostInfoRequested, value2, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		public void SetStatusImage(int value)
		{
			switch (value)
			{
			case 0:
				this.statusPictureBox.Image = Resources2.ResourceBitmap04();
				return;
			case 1:
				this.statusPictureBox.Image = Resources2.ResourceBitmap03();
				break;
			case 2:
				this.statusPictureBox.Image = Resources2.ResourceBitmap02();
				return;
			default:
				return;
			}
		}

		public string GetHost()
		{
			return this.hostTextBox.Text.Trim();
		}

		public void SetHost(string value)
		{
			this.hostTextBox.Text = value;
		}

		public string GetPassword()
		{
			return this.passwordTextBox.Text;
		}

		public void SetPassword(string value)
		{
			this.passwordTextBox.Text = value;
		}

		public string GetUserName()
		{
			return this.userNameTextBox.Text;
		}

		public void SetUserName(string value)
		{
			this.userNameTextBox.Text = value;
		}

		public bool GetUseSecureLdap()
		{
			return this.secureLdapCheckBox.Checked;
		}

		public void SetUseSecureLdap(bool value)
		{
			this.secureLdapCheckBox.Checked = value;
		}

		public string GetRootOu()
		{
			if (Net2ADSyncServerMgr.Resources.ADGeneric_lang.rootOUEdit.Equals(this.rootOuTextBox.Text))
			{
				return StringPool.GetString5();
			}
			return this.rootOuTextBox.Text;
		}

		public void SetRootOu(string value)
		{
			this.ApplyRootOu(value);
		}

		public string GetUserFilter()
		{
			return this.userFilterTextBox.Text;
		}

		public void SetUserFilter(string value)
		{
			this.userFilterTextBox.Text = value;
		}

		public AdConnectionPanel(System.Windows.Forms.ToolTip toolTip)
		{
			this.InitializeComponent();
			this.toolTip = toolTip;
			this.ApplyLocalization(toolTip);
		}

		private void ApplyLocalization(System.Windows.Forms.ToolTip toolTip)
		{
			toolTip.SetToolTip(this.hostTextBox, Net2ADSyncServerMgr.Resources.ADGeneric_lang.addADHostHere);
			toolTip.SetToolTip(this.hostInfoPictureBox, Net2ADSyncServerMgr.Resources.ADGeneric_lang.adAddFailOverHostsHere);
			toolTip.SetToolTip(this.userNameTextBox, Net2ADSyncServerMgr.Resources.ADGeneric_lang.userUsedForAdAttributes);
			toolTip.SetToolTip(this.passwordTextBox, Net2ADSyncServerMgr.Resources.ADGeneric_lang.addPasswordHere);
			toolTip.SetToolTip(this.userFilterTextBox, Net2ADSyncServerMgr.Resources.ADGeneric_lang.adUserFilter);
			toolTip.SetToolTip(this.signUpButton, Net2ADSyncServerMgr.Resources.ADGeneric_lang.signUpToAD);
			this.connectionGroupBox.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.adConnectionParameters;
			this.signUpButton.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.adSignUp;
			this.hostLabel.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.adHost;
			this.passwordLabel.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.password;
			this.userNameLabel.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.userName;
			this.rootGroupBox.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.adRootAndUserFilter;
			this.filterLabel.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.filter;
			this.rootOuLabel.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rootOU;
			this.titleLabel.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.adSettings;
			this.secureLdapCheckBox.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.useSecureLDAP;
		}

		private void ApplyRootOu(string rootOu)
		{
			if (string.IsNullOrWhiteSpace(rootOu))
			{
				this.rootOuTextBox.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.rootOUEdit;
				this.toolTip.SetToolTip(this.rootOuTextBox, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ouUsedAsRoot1);
				return;
			}
			this.toolTip.SetToolTip(this.rootOuTextBox, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ouUsedAsRoot2);
			this.rootOuTextBox.Text = rootOu;
		}

		private void SignUpButton_Click(object sender, System.EventArgs e)
		{
			if (this.signUpRequested != null)
			{
				this.signUpRequested(sender, e);
			}
		}

		public void SetInputsEnabled(bool enabled)
		{
			this.userNameTextBox.Enabled = enabled;
			this.hostTextBox.Enabled = enabled;
			this.passwordTextBox.Enabled = enabled;
			this.UpdateSignUpButton(enabled);
			this.rootOuTextBox.Enabled = enabled;
			this.userFilterTextBox.Enabled = enabled;
		}

		private void UpdateSignUpButton(bool enabled)
		{
			this.signUpButton.Enabled = (!string.IsNullOrWhiteSpace(this.hostTextBox.Text) && !string.IsNullOrWhiteSpace(this.userNameTextBox.Text) && !string.IsNullOrWhiteSpace(this.rootOuTextBox.Text) && !Net2ADSyncServerMgr.Resources.ADGeneric_lang.rootOUEdit.Equals(this.rootOuTextBox.Text) && enabled);
		}

		private void TextBox_Leave(object sender, System.EventArgs e)
		{
			if (sender == this.rootOuTextBox)
			{
				this.ApplyRootOu(this.rootOuTextBox.Text);
			}
			if (this.credentialsChanged != null && !this.previousText.Equals(((System.Windows.Forms.TextBox)sender).Text))
			{
				this.credentialsChanged(this, e);
			}
			this.UpdateSignUpButton(true);
		}

		private void TextBox_Enter(object sender, System.EventArgs e)
		{
			this.previousText = ((System.Windows.Forms.TextBox)sender).Text;
		}

		private void HostInfoPictureBox_Click(object sender, System.EventArgs e)
		{
			if (this.hostInfoRequested != null)
			{
				try
				{
					this.hostInfoRequested(this, System.EventArgs.Empty);
				}
				catch (System.Exception)
				{
				}
			}
		}

		private void HostTextBox_TextChanged(object sender, System.EventArgs e)
		{
			this.hostInfoPictureBox.Visible = (this.hostTextBox.Text.Trim().Length > 0);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(AdConnectionPanel));
			this.mainPanel = new System.Windows.Forms.Panel();
			this.connectionGroupBox = new System.Windows.Forms.GroupBox();
			this.secureLdapCheckBox = new System.Windows.Forms.CheckBox();
			this.hostInfoPictureBox = new System.Windows.Forms.PictureBox();
			this.statusPictureBox = new System.Windows.Forms.PictureBox();
			this.signUpButton = new System.Windows.Forms.Button();
			this.hostLabel = new System.Windows.Forms.Label();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.hostTextBox = new System.Windows.Forms.TextBox();
			this.passwordLabel = new System.Windows.Forms.Label();
			this.userNameLabel = new System.Windows.Forms.Label();
			this.userNameTextBox = new System.Windows.Forms.TextBox();
			this.rootGroupBox = new System.Windows.Forms.GroupBox();
			this.userFilterTextBox = new System.Windows.Forms.TextBox();
			this.filterLabel = new System.Windows.Forms.Label();
			this.rootOuLabel = new System.Windows.Forms.Label();
			this.rootOuTextBox = new System.Windows.Forms.TextBox();
			this.titleLabel = new System.Windows.Forms.Label();
			this.mainPanel.SuspendLayout();
			this.connectionGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.hostInfoPictureBox).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.statusPictureBox).BeginInit();
			this.rootGroupBox.SuspendLayout();
			base.SuspendLayout();
			this.mainPanel.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.mainPanel.Controls.Add(this.connectionGroupBox);
			this.mainPanel.Controls.Add(this.rootGroupBox);
			this.mainPanel.Controls.Add(this.titleLabel);
			this.mainPanel.Font = new System.Drawing.Font(StringPool.GetString7(), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.mainPanel.Location = new System.Drawing.Point(0, 0);
			this.mainPanel.Name = StringPool.GetString51();
			this.mainPanel.Size = new System.Drawing.Size(574, 388);
			this.mainPanel.TabIndex = 37;
			this.connectionGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.connectionGroupBox.Controls.Add(this.secureLdapCheckBox);
			this.connectionGroupBox.Controls.Add(this.hostInfoPictureBox);
			this.connectionGroupBox.Controls.Add(this.statusPictureBox);
			this.connectionGroupBox.Controls.Add(this.signUpButton);
			this.connectionGroupBox.Controls.Add(this.hostLabel);
			this.connectionGroupBox.Controls.Add(this.passwordTextBox);
			this.connectionGroupBox.Controls.Add(this.hostTextBox);
			this.connectionGroupBox.Controls.Add(this.passwordLabel);
			this.connectionGroupBox.Controls.Add(this.userNameLabel);
			this.connectionGroupBox.Controls.Add(this.userNameTextBox);
			this.connectionGroupBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.connectionGroupBox.Location = new System.Drawing.Point(19, 177);
			this.connectionGroupBox.Name = StringPool.GetString52();
			this.connectionGroupBox.Size = new System.Drawing.Size(537, 190);
			this.connectionGroupBox.TabIndex = 63;
			this.connectionGroupBox.TabStop = false;
			this.connectionGroupBox.Text = StringPool.GetString53();
			this.secureLdapCheckBox.AutoSize = true;
			this.secureLdapCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.secureLdapCheckBox.Location = new System.Drawing.Point(6, 150);
			this.secureLdapCheckBox.Name = StringPool.GetString54();
			this.secureLdapCheckBox.Size = new System.Drawing.Size(214, 23);
			this.secureLdapCheckBox.TabIndex = 68;
			this.secureLdapCheckBox.Text = StringPool.GetString55();
			this.secureLdapCheckBox.UseVisualStyleBackColor = true;
			this.hostInfoPictureBox.Image = (System.Drawing.Image)componentResourceManager.GetObject(StringPool.GetString56());
			this.hostInfoPictureBox.InitialImage = null;
			this.hostInfoPictureBox.Location = new System.Drawing.Point(393, 31);
			this.hostInfoPictureBox.Name = StringPool.GetString57();
			this.hostInfoPictureBox.Size = new System.Drawing.Size(24, 24);
			this.hostInfoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.hostInfoPictureBox.TabIndex = 71;
			this.hostInfoPictureBox.TabStop = false;
			this.hostInfoPictureBox.Click += new System.EventHandler(this.HostInfoPictureBox_Click);
			this.statusPictureBox.Location = new System.Drawing.Point(470, 26);
			this.statusPictureBox.Name = StringPool.GetString58();
			this.statusPictureBox.Size = new System.Drawing.Size(53, 53);
			this.statusPictureBox.TabIndex = 67;
			this.statusPictureBox.TabStop = false;
			this.signUpButton.Enabled = false;
			this.signUpButton.Font = new System.Drawing.Font(StringPool.GetString7(), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.signUpButton.Location = new System.Drawing.Point(405, 146);
			this.signUpButton.Name = StringPool.GetString59();
			this.signUpButton.Size = new System.Drawing.Size(118, 29);
			this.signUpButton.TabIndex = 66;
			this.signUpButton.Text = StringPool.GetString60();
			this.signUpButton.UseVisualStyleBackColor = true;
			this.signUpButton.Click += new System.EventHandler(this.SignUpButton_Click);
			this.hostLabel.AutoSize = true;
			this.hostLabel.Font = new System.Drawing.Font(StringPool.GetString7(), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.hostLabel.Location = new System.Drawing.Point(6, 32);
			this.hostLabel.Name = StringPool.GetString61();
			this.hostLabel.Size = new System.Drawing.Size(76, 19);
			this.hostLabel.TabIndex = 60;
			this.hostLabel.Text = StringPool.GetString62();
			this.passwordTextBox.Font = new System.Drawing.Font(StringPool.GetString7(), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.passwordTextBox.Location = new System.Drawing.Point(133, 97);
			this.passwordTextBox.Name = StringPool.GetString63();
			this.passwordTextBox.PasswordChar = '*';
			this.passwordTextBox.Size = new System.Drawing.Size(254, 27);
			this.passwordTextBox.TabIndex = 65;
			this.passwordTextBox.Enter += new System.EventHandler(this.TextBox_Enter);
			this.hostTextBox.Font = new System.Drawing.Font(StringPool.GetString7(), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.hostTextBox.Location = new System.Drawing.Point(133, 30);
			this.hostTextBox.Name = StringPool.GetString64();
			this.hostTextBox.Size = new System.Drawing.Size(254, 27);
			this.hostTextBox.TabIndex = 61;
			this.hostTextBox.Text = StringPool.GetString65();
			this.hostTextBox.TextChanged += new System.EventHandler(this.HostTextBox_TextChanged);
			this.hostTextBox.Enter += new System.EventHandler(this.TextBox_Enter);
			this.hostTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
			this.passwordLabel.AutoSize = true;
			this.passwordLabel.Font = new System.Drawing.Font(StringPool.GetString7(), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.passwordLabel.Location = new System.Drawing.Point(6, 100);
			this.passwordLabel.Name = StringPool.GetString66();
			this.passwordLabel.Size = new System.Drawing.Size(75, 19);
			this.passwordLabel.TabIndex = 64;
			this.passwordLabel.Text = StringPool.GetString67();
			this.userNameLabel.AutoSize = true;
			this.userNameLabel.Font = new System.Drawing.Font(StringPool.GetString7(), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.userNameLabel.Location = new System.Drawing.Point(6, 66);
			this.userNameLabel.Name = StringPool.GetString68();
			this.userNameLabel.Size = new System.Drawing.Size(79, 19);
			this.userNameLabel.TabIndex = 62;
			this.userNameLabel.Text = StringPool.GetString69();
			this.userNameTextBox.Font = new System.Drawing.Font(StringPool.GetString7(), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.userNameTextBox.Location = new System.Drawing.Point(133, 63);
			this.userNameTextBox.Name = StringPool.GetString70();
			this.userNameTextBox.Size = new System.Drawing.Size(254, 27);
			this.userNameTextBox.TabIndex = 63;
			this.userNameTextBox.Text = StringPool.GetString71();
			this.userNameTextBox.Enter += new System.EventHandler(this.TextBox_Enter);
			this.userNameTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
			this.rootGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.rootGroupBox.Controls.Add(this.userFilterTextBox);
			this.rootGroupBox.Controls.Add(this.filterLabel);
			this.rootGroupBox.Controls.Add(this.rootOuLabel);
			this.rootGroupBox.Controls.Add(this.rootOuTextBox);
			this.rootGroupBox.Location = new System.Drawing.Point(19, 50);
			this.rootGroupBox.Name = StringPool.GetString72();
			this.rootGroupBox.Size = new System.Drawing.Size(537, 102);
			this.rootGroupBox.TabIndex = 62;
			this.rootGroupBox.TabStop = false;
			this.rootGroupBox.Text = StringPool.GetString73();
			this.userFilterTextBox.Location = new System.Drawing.Point(93, 60);
			this.userFilterTextBox.Name = StringPool.GetString74();
			this.userFilterTextBox.Size = new System.Drawing.Size(430, 27);
			this.userFilterTextBox.TabIndex = 64;
			this.userFilterTextBox.Enter += new System.EventHandler(this.TextBox_Enter);
			this.userFilterTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
			this.filterLabel.AutoSize = true;
			this.filterLabel.Location = new System.Drawing.Point(6, 63);
			this.filterLabel.Name = StringPool.GetString75();
			this.filterLabel.Size = new System.Drawing.Size(46, 19);
			this.filterLabel.TabIndex = 63;
			this.filterLabel.Text = StringPool.GetString76();
			this.rootOuLabel.AutoSize = true;
			this.rootOuLabel.Location = new System.Drawing.Point(6, 30);
			this.rootOuLabel.Name = StringPool.GetString40();
			this.rootOuLabel.Size = new System.Drawing.Size(68, 19);
			this.rootOuLabel.TabIndex = 62;
			this.rootOuLabel.Text = StringPool.GetString77();
			this.rootOuTextBox.Location = new System.Drawing.Point(93, 27);
			this.rootOuTextBox.Name = StringPool.GetString78();
			this.rootOuTextBox.Size = new System.Drawing.Size(430, 27);
			this.rootOuTextBox.TabIndex = 61;
			this.rootOuTextBox.Enter += new System.EventHandler(this.TextBox_Enter);
			this.rootOuTextBox.Leave += new System.EventHandler(this.TextBox_Leave);
			this.titleLabel.AutoSize = true;
			this.titleLabel.Font = new System.Drawing.Font(StringPool.GetString7(), 26.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.titleLabel.Location = new System.Drawing.Point(12, 4);
			this.titleLabel.Name = StringPool.GetString48();
			this.titleLabel.Size = new System.Drawing.Size(365, 42);
			this.titleLabel.TabIndex = 57;
			this.titleLabel.Text = StringPool.GetString79();
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.mainPanel);
			base.Name = StringPool.GetString80();
			base.Size = new System.Drawing.Size(574, 388);
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			this.connectionGroupBox.ResumeLayout(false);
			this.connectionGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.hostInfoPictureBox).EndInit();
			((System.ComponentModel.ISupportInitialize)this.statusPictureBox).EndInit();
			this.rootGroupBox.ResumeLayout(false);
			this.rootGroupBox.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
