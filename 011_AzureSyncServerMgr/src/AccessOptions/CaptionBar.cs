using AzureSyncGui;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AccessOptions;

public class CaptionBar : UserControl {
    private IContainer components;
    private Button editButton;
    private Label titleLabel;
    private Label captionLabel;
    private Button deleteButton;
    private string clientId;
    private string clientSecret;
    private bool isConnectionEnabled;

    public event EventHandler EditClicked;

    public event EventHandler DeleteClicked;

    public string Caption {
        get {
            return this.captionLabel.Text;
        }
        set {
            this.captionLabel.Text = value;
        }
    }

    public string ClientId {
        get {
            return this.clientId;
        }
        set {
            this.clientId = value;
        }
    }

    public string ClientSecret {
        get {
            return this.clientSecret;
        }
        set {
            this.clientSecret = value;
        }
    }

    public bool IsConnectionEnabled {
        get {
            return this.isConnectionEnabled;
        }
        set {
            this.isConnectionEnabled = value;
        }
    }

    public CaptionBar() {
        this.InitializeComponent();
    }

    private void OnEditButtonClick(object sender, EventArgs e) {
        if (this.EditClicked != null) {
            this.EditClicked(this, e);
        }
    }

    private void OnDeleteButtonClick(object sender, EventArgs e) {
        if (this.DeleteClicked != null) {
            this.DeleteClicked(this, e);
        }
    }

    protected override void Dispose(bool disposing) {
        if (disposing && this.components != null) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.titleLabel = new Label();
        this.captionLabel = new Label();
        this.deleteButton = new Button();
        this.editButton = new Button();
        this.SuspendLayout();
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.titleLabel.Location = new Point(7, 5);
        this.titleLabel.Margin = new Padding(4, 0, 4, 0);
        this.titleLabel.Name = "label1";
        this.titleLabel.Size = new Size(57, 19);
        this.titleLabel.TabIndex = 0;
        this.titleLabel.Text = "label1";
        this.captionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.captionLabel.Location = new Point(71, 5);
        this.captionLabel.Name = "edControl";
        this.captionLabel.Size = new Size(385, 19);
        this.captionLabel.TabIndex = 2;
        this.captionLabel.Text = "label1";
        this.deleteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.deleteButton.BackgroundImage = ImageResources.LoadBitmapOne();
        this.deleteButton.BackgroundImageLayout = ImageLayout.Stretch;
        this.deleteButton.Location = new Point(498, 0);
        this.deleteButton.Margin = new Padding(4);
        this.deleteButton.Name = "deleteCardMASKBTN";
        this.deleteButton.Size = new Size(29, 29);
        this.deleteButton.TabIndex = 3;
        this.deleteButton.UseVisualStyleBackColor = true;
        this.deleteButton.Click += OnDeleteButtonClick;
        this.editButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.editButton.BackgroundImage = ImageResources.LoadBitmapTwo();
        this.editButton.BackgroundImageLayout = ImageLayout.Stretch;
        this.editButton.Location = new Point(468, 0);
        this.editButton.Margin = new Padding(4);
        this.editButton.Name = "editCardMASKBTN";
        this.editButton.Size = new Size(29, 29);
        this.editButton.TabIndex = 1;
        this.editButton.UseVisualStyleBackColor = true;
        this.editButton.Click += OnEditButtonClick;
        this.AutoScaleDimensions = new SizeF(8f, 19f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = SystemColors.Control;
        this.Controls.Add(this.deleteButton);
        this.Controls.Add(this.captionLabel);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.editButton);
        this.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.Margin = new Padding(4);
        this.Name = "CardUC";
        this.Size = new Size(528, 29);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
