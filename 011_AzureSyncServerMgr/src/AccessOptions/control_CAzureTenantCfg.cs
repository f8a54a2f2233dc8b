/*
 * Lets a user enter Azure tenant connections (tenant name, client id, client secret), check them
 * through subscribed validator callbacks, and keep them as a vertical stack of CaptionBar rows
 * inside a scrolling panel. The connection list exists only as the child controls of
 * connectionsListPanel. SetConnections adds bars, and GetConnections reads them back into new
 * CatalogEntry objects, so child order is list order. Bars are stacked top to bottom with a
 * 2-pixel gap, and the inner panel's height follows the last bar so the outer panel can scroll.
 * Editing a bar moves its values back into the input boxes and removes it, and each removal raises
 * the connections-changed event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AzureSyncGui;
using AzureTenant = AccessService.CatalogEntry;

namespace AccessOptions
{
	public class TenantConnectionsControl : UserControl
	{
		/// <summary>
		/// Returns true to accept a connection; when several validators are subscribed, a multicast
		/// call yields only the last one's result.
		/// </summary>
		public delegate bool ConnectionValidator(object sender, string tenantName, string clientId, string clientSecret);

		private TenantConnectionsControl.ConnectionValidator connectionValidator;

		private EventHandler connectionsChanged;

		private RevealTextBox secretTextBox;

		private System.ComponentModel.IContainer components;

		private Panel mainPanel;

		private Label headerLabel;

		private GroupBox tenantGroupBox;

		private Label secretLabel;

		private Label clientIdLabel;

		private Label tenantNameLabel;

		private TextBox clientIdTextBox;

		private TextBox tenantNameTextBox;

		private GroupBox connectionsGroupBox;

		private Panel connectionsScrollPanel;

		private Panel connectionsListPanel;

		private Button addButton;

		/// <summary>
		/// Lock-free subscribe: combine with the current value and publish it with CompareExchange,
		/// retrying if another thread replaced the field in between.
		/// </summary>
		public void AddConnectionValidator(TenantConnectionsControl.ConnectionValidator value)
		{
			TenantConnectionsControl.ConnectionValidator current = this.connectionValidator;
			TenantConnectionsControl.ConnectionValidator previous;
			do
			{
				previous = current;
				TenantConnectionsControl.ConnectionValidator combined = (TenantConnectionsControl.ConnectionValidator)System.Delegate.Combine(previous, value);
				current = System.Threading.Interlocked.CompareExchange<TenantConnectionsControl.ConnectionValidator>(ref this.connectionValidator, combined, previous);
			}
			while (current != previous);
		}

		/// <summary>
		/// Same retry loop as the add method, removing the delegate instead of combining it.
		/// </summary>
		public void RemoveConnectionValidator(TenantConnectionsControl.ConnectionValidator value)
		{
			TenantConnectionsControl.ConnectionValidator current = this.connectionValidator;
			TenantConnectionsControl.ConnectionValidator previous;
			do
			{
				previous = current;
				TenantConnectionsControl.ConnectionValidator reduced = (TenantConnectionsControl.ConnectionValidator)System.Delegate.Remove(previous, value);
				current = System.Threading.Interlocked.CompareExchange<TenantConnectionsControl.ConnectionValidator>(ref this.connectionValidator, reduced, previous);
			}
			while (current != previous);
		}

		/// <summary>
		/// Same lock-free pattern as the validator methods, applied to the connections-changed
		/// handlers.
		/// </summary>
		public void AddConnectionsChangedHandler(EventHandler value)
		{
			EventHandler current = this.connectionsChanged;
			EventHandler previous;
			do
			{
				previous = current;
				EventHandler combined = (EventHandler)System.Delegate.Combine(previous, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.connectionsChanged, combined, previous);
			}
			while (current != previous);
		}

		public void RemoveConnectionsChangedHandler(EventHandler value)
		{
			EventHandler current = this.connectionsChanged;
			EventHandler previous;
			do
			{
				previous = current;
				EventHandler reduced = (EventHandler)System.Delegate.Remove(previous, value);
				current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.connectionsChanged, reduced, previous);
			}
			while (current != previous);
		}

		/// <summary>
		/// Builds a fresh list on every call, so changing the returned entries does not affect the
		/// bars.
		/// </summary>
		public List<AzureTenant> GetConnections()
		{
			return this.BuildConnectionList();
		}

		/// <summary>
		/// Appends to any bars already shown; existing rows are not cleared first.
		/// </summary>
		public void SetConnections(List<AzureTenant> tenants)
		{
			this.LoadConnections(tenants);
		}

		public TenantConnectionsControl(ToolTip ToolTips)
		{
			this.InitializeComponent();
			this.ApplyLanguage();
			// The secret box is not part of the designer layout, so it is created and placed here
			// after InitializeComponent.
			this.secretTextBox = new RevealTextBox();
			this.secretTextBox.RevealButton.Text = UiAssets.UiStrings.cJ();
			this.secretTextBox.Size = new Size(382, 27);
			this.secretTextBox.Location = new System.Drawing.Point(148, 92);
			// 536 - 154 = 382 with the designer group width, which matches the other text boxes
			// and leaves the same right margin beyond x = 148.
			this.secretTextBox.Width = this.tenantGroupBox.Width - 154;
			this.secretTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			// Without this subscription, typing a secret would not re-evaluate whether the Add
			// button is enabled.
			this.secretTextBox.TextChanged += this.Input_TextChanged;
			this.tenantGroupBox.Controls.Add(this.secretTextBox);
		}

		private void ApplyLanguage()
		{
			this.headerLabel.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.lblHdrAzureConnection;
			this.addButton.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.btnAdd;
			this.tenantGroupBox.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbxTenantConnection;
			this.tenantNameLabel.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.lblTenantName;
			this.clientIdLabel.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.lblClientId;
			this.secretLabel.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.lblAzureClientSecret;
			this.connectionsGroupBox.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbxConnections;
		}

		private void AddButton_Click(object sender, EventArgs e)
		{
			// With no validator subscribed, clicking Add does nothing.
			if (this.connectionValidator != null && this.connectionValidator(this, this.tenantNameTextBox.Text, this.clientIdTextBox.Text, this.secretTextBox.Text))
			{
				this.AddFromInputs();
			}
		}

		private List<AzureTenant> BuildConnectionList()
		{
			List<AzureTenant> list = new List<AzureTenant>();
			foreach (object obj in this.connectionsListPanel.Controls)
			{
				Control control = (Control)obj;
				// Exact type comparison, so only CaptionBar instances (not subclasses) become
				// entries.
				if (control.GetType() == typeof(CaptionBar))
				{
					CaptionBar bar = control as CaptionBar;
					AzureTenant tenant = new AzureTenant();
					tenant.ClientId = bar.ClientId;
					tenant.ClientSecret = bar.ClientSecret;
					tenant.TenantName = bar.Caption;
					tenant.IsEnabled = bar.IsConnectionEnabled;
					list.Add(tenant);
				}
			}
			return list;
		}

		private void LoadConnections(List<AzureTenant> tenants)
		{
			foreach (AzureTenant tenant in tenants)
			{
				// Entries that are rejected, or any entries at all when no validator is
				// subscribed, are skipped without notice.
				if (this.connectionValidator != null && this.connectionValidator(this, tenant.TenantName, tenant.ClientId, tenant.ClientSecret))
				{
					this.AddConnectionBar(tenant.TenantName, tenant.ClientId, tenant.ClientSecret, tenant.IsEnabled);
				}
			}
		}

		private int NextTop()
		{
			// Worked example: with two bars 30 pixels high, the result is 1 + 32 + 32 = 65, and
			// the first bar sits at 1.
			int num = 1;
			foreach (object obj in this.connectionsListPanel.Controls)
			{
				Control control = (Control)obj;
				if (control.GetType() == typeof(CaptionBar))
				{
					num += control.Height + 2;
				}
			}
			return num;
		}

		private void AddFromInputs()
		{
			// Bars added from the inputs always start disabled.
			this.AddConnectionBar(this.tenantNameTextBox.Text, this.clientIdTextBox.Text, this.secretTextBox.Text, false);
		}

		private void AddConnectionBar(string tenantName, string clientId, string clientSecret, bool enabled)
		{
			CaptionBar bar = new CaptionBar();
			bar.Caption = tenantName;
			bar.ClientId = clientId;
			bar.ClientSecret = clientSecret;
			bar.IsConnectionEnabled = enabled;
			bar.DeleteClicked += new EventHandler(this.ConnectionBar_Remove);
			bar.EditClicked += new EventHandler(this.ConnectionBar_Edit);
			bar.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			bar.Top = this.NextTop();
			// The bar is 2 pixels narrower than the list panel and sits at Left 1, leaving a
			// 1-pixel border on each side.
			bar.Width = this.connectionsListPanel.Width - 2;
			bar.Left = 1;
			this.connectionsListPanel.Controls.Add(bar);
			// The list panel grows to end at the new bar, so the scroll panel's AutoScroll can
			// reach it.
			this.connectionsListPanel.Height = bar.Top + bar.Height;
			// The three inputs are reset after every bar, including bars loaded through
			// SetConnections.
			this.clientIdTextBox.Text = UiAssets.UiStrings.af();
			this.tenantNameTextBox.Text = UiAssets.UiStrings.af();
			this.secretTextBox.Text = UiAssets.UiStrings.af();
		}

		private void ConnectionBar_Remove(object sender, EventArgs e)
		{
			// After removal, the remaining bars are restacked from the top so no gap is left; with
			// none left, the height becomes 1.
			this.connectionsListPanel.Controls.Remove((Control)sender);
			int num = 1;
			foreach (object obj in this.connectionsListPanel.Controls)
			{
				Control control = (Control)obj;
				if (control.GetType() == typeof(CaptionBar))
				{
					control.Top = num;
					num += control.Height + 2;
				}
			}
			this.connectionsListPanel.Height = num;
			if (this.connectionsChanged != null)
			{
				this.connectionsChanged(this, EventArgs.Empty);
			}
		}

		private void ConnectionBar_Edit(object sender, EventArgs e)
		{
			// The values are copied before removal; putting the connection back needs Add and
			// another round of validation.
			CaptionBar bar = sender as CaptionBar;
			this.tenantNameTextBox.Text = bar.Caption;
			this.clientIdTextBox.Text = bar.ClientId;
			this.secretTextBox.Text = bar.ClientSecret;
			this.ConnectionBar_Remove(sender, e);
		}

		private void Input_TextChanged(object sender, EventArgs e)
		{
			// All three fields must contain non-whitespace text before a connection can be added.
			this.addButton.Enabled = (!string.IsNullOrWhiteSpace(this.clientIdTextBox.Text) && !string.IsNullOrWhiteSpace(this.tenantNameTextBox.Text) && !string.IsNullOrWhiteSpace(this.secretTextBox.Text));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout; the secret text box is absent here and is added by the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainPanel = new Panel();
			this.tenantGroupBox = new GroupBox();
			this.addButton = new Button();
			this.secretLabel = new Label();
			this.clientIdLabel = new Label();
			this.tenantNameLabel = new Label();
			this.clientIdTextBox = new TextBox();
			this.tenantNameTextBox = new TextBox();
			this.connectionsGroupBox = new GroupBox();
			this.connectionsScrollPanel = new Panel();
			this.connectionsListPanel = new Panel();
			this.headerLabel = new Label();
			this.mainPanel.SuspendLayout();
			this.tenantGroupBox.SuspendLayout();
			this.connectionsGroupBox.SuspendLayout();
			this.connectionsScrollPanel.SuspendLayout();
			this.SuspendLayout();
			this.mainPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.mainPanel.Controls.Add(this.tenantGroupBox);
			this.mainPanel.Controls.Add(this.connectionsGroupBox);
			this.mainPanel.Controls.Add(this.headerLabel);
			this.mainPanel.Font = new Font(UiAssets.UiStrings.u(), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.mainPanel.Location = new System.Drawing.Point(0, 0);
			this.mainPanel.Margin = new Padding(4);
			this.mainPanel.Name = UiAssets.UiStrings.CK();
			this.mainPanel.Size = new Size(574, 388);
			this.mainPanel.TabIndex = 2;
			this.tenantGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.tenantGroupBox.Controls.Add(this.addButton);
			this.tenantGroupBox.Controls.Add(this.secretLabel);
			this.tenantGroupBox.Controls.Add(this.clientIdLabel);
			this.tenantGroupBox.Controls.Add(this.tenantNameLabel);
			this.tenantGroupBox.Controls.Add(this.clientIdTextBox);
			this.tenantGroupBox.Controls.Add(this.tenantNameTextBox);
			this.tenantGroupBox.Location = new System.Drawing.Point(19, 59);
			this.tenantGroupBox.Name = UiAssets.UiStrings.cj();
			this.tenantGroupBox.Size = new Size(536, 162);
			this.tenantGroupBox.TabIndex = 63;
			this.tenantGroupBox.TabStop = false;
			this.tenantGroupBox.Text = UiAssets.UiStrings.cK();
			this.addButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.addButton.Enabled = false;
			this.addButton.Location = new System.Drawing.Point(440, 129);
			this.addButton.Name = UiAssets.UiStrings.ak();
			this.addButton.Size = new Size(90, 27);
			this.addButton.TabIndex = 6;
			this.addButton.Text = UiAssets.UiStrings.ck();
			this.addButton.UseVisualStyleBackColor = true;
			this.addButton.Click += new EventHandler(this.AddButton_Click);
			this.secretLabel.AutoSize = true;
			this.secretLabel.Location = new System.Drawing.Point(6, 95);
			this.secretLabel.Name = UiAssets.UiStrings.cL();
			this.secretLabel.Size = new Size(133, 19);
			this.secretLabel.TabIndex = 5;
			this.secretLabel.Text = UiAssets.UiStrings.cl();
			this.clientIdLabel.AutoSize = true;
			this.clientIdLabel.Location = new System.Drawing.Point(6, 62);
			this.clientIdLabel.Name = UiAssets.UiStrings.cM();
			this.clientIdLabel.Size = new Size(107, 19);
			this.clientIdLabel.TabIndex = 4;
			this.clientIdLabel.Text = UiAssets.UiStrings.cm();
			this.tenantNameLabel.AutoSize = true;
			this.tenantNameLabel.Location = new System.Drawing.Point(6, 29);
			this.tenantNameLabel.Name = UiAssets.UiStrings.cN();
			this.tenantNameLabel.Size = new Size(103, 19);
			this.tenantNameLabel.TabIndex = 3;
			this.tenantNameLabel.Text = UiAssets.UiStrings.cn();
			this.clientIdTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.clientIdTextBox.Location = new System.Drawing.Point(148, 59);
			this.clientIdTextBox.Name = UiAssets.UiStrings.cO();
			this.clientIdTextBox.Size = new Size(382, 27);
			this.clientIdTextBox.TabIndex = 1;
			this.clientIdTextBox.TextChanged += new EventHandler(this.Input_TextChanged);
			this.tenantNameTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.tenantNameTextBox.Location = new System.Drawing.Point(148, 26);
			this.tenantNameTextBox.Name = UiAssets.UiStrings.co();
			this.tenantNameTextBox.Size = new Size(382, 27);
			this.tenantNameTextBox.TabIndex = 0;
			this.tenantNameTextBox.TextChanged += new EventHandler(this.Input_TextChanged);
			this.connectionsGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.connectionsGroupBox.Controls.Add(this.connectionsScrollPanel);
			this.connectionsGroupBox.Location = new System.Drawing.Point(19, 221);
			this.connectionsGroupBox.Name = UiAssets.UiStrings.cP();
			this.connectionsGroupBox.Size = new Size(536, 164);
			this.connectionsGroupBox.TabIndex = 62;
			this.connectionsGroupBox.TabStop = false;
			this.connectionsGroupBox.Text = UiAssets.UiStrings.cp();
			this.connectionsScrollPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.connectionsScrollPanel.AutoScroll = true;
			this.connectionsScrollPanel.BackColor = SystemColors.ControlDark;
			this.connectionsScrollPanel.Controls.Add(this.connectionsListPanel);
			this.connectionsScrollPanel.Location = new System.Drawing.Point(1, 26);
			this.connectionsScrollPanel.Name = UiAssets.UiStrings.L();
			this.connectionsScrollPanel.Size = new Size(532, 138);
			this.connectionsScrollPanel.TabIndex = 0;
			this.connectionsListPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.connectionsListPanel.BackColor = SystemColors.Control;
			this.connectionsListPanel.Location = new System.Drawing.Point(1, 1);
			this.connectionsListPanel.Name = UiAssets.UiStrings.cQ();
			this.connectionsListPanel.Size = new Size(530, 17);
			this.connectionsListPanel.TabIndex = 0;
			this.headerLabel.AutoSize = true;
			this.headerLabel.Font = new Font(UiAssets.UiStrings.u(), 26.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.headerLabel.Location = new System.Drawing.Point(12, 4);
			this.headerLabel.Name = UiAssets.UiStrings.cq();
			this.headerLabel.Size = new Size(402, 42);
			this.headerLabel.TabIndex = 61;
			this.headerLabel.Text = UiAssets.UiStrings.cR();
			this.AutoScaleDimensions = new SizeF(8f, 19f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.mainPanel);
			this.Font = new Font(UiAssets.UiStrings.u(), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.Margin = new Padding(4);
			this.Name = UiAssets.UiStrings.cr();
			this.Size = new Size(574, 388);
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			this.tenantGroupBox.ResumeLayout(false);
			this.tenantGroupBox.PerformLayout();
			this.connectionsGroupBox.ResumeLayout(false);
			this.connectionsScrollPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
