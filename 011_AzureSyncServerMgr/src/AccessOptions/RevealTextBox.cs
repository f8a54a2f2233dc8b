using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AzureSyncGui;

namespace AccessOptions;

public class RevealTextBox : TextBox {
    private readonly Button revealButton;
    private bool isMasked;

    [DllImport("user32.dll", EntryPoint = "SendMessage")]
    private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

    public event EventHandler RevealClick {
        add {
            this.RevealButton.Click += value;
        }
        remove {
            this.RevealButton.Click -= value;
        }
    }

    public Button RevealButton {
        get {
            return this.revealButton;
        }
    }

    public event VisibilityChangedHandler VisibilityChanged;

    public RevealTextBox() {
        this.revealButton = new Button {
            Cursor = Cursors.Default
        };
        this.RevealButton.SizeChanged += OnRevealButtonSizeChanged;
        this.RevealButton.Image = ImageResources.LoadBitmapSix();
        this.RevealButton.Width = 27;
        this.RevealButton.Click += OnRevealButtonClick;
        this.Controls.Add(this.RevealButton);
    }

    private void OnRevealButtonClick(object sender, EventArgs e) {
        this.ApplyMasking(!this.isMasked);
        if (this.VisibilityChanged != null) {
            this.VisibilityChanged(this, this.isMasked);
        }
    }

    public bool IsMasked {
        get {
            return this.isMasked;
        }
        set {
            this.ApplyMasking(value);
        }
    }

    private void ApplyMasking(bool masked) {
        this.isMasked = masked;
        base.PasswordChar = (this.isMasked ? '*' : '\0');
        this.RevealButton.Image = (this.isMasked ? ImageResources.LoadBitmapEleven() : ImageResources.LoadBitmapSix());
    }

    protected override void OnResize(EventArgs e) {
        base.OnResize(e);
        this.RevealButton.Size = new Size(this.RevealButton.Width, base.ClientSize.Height + 2);
        this.RevealButton.Location = new Point(base.ClientSize.Width - this.RevealButton.Width, -1);
        SendMessage(base.Handle, 211, (IntPtr)2, (IntPtr)(this.RevealButton.Width << 16));
    }

    private void OnRevealButtonSizeChanged(object sender, EventArgs e) {
        this.OnResize(e);
    }

    public delegate void VisibilityChangedHandler(object sender, bool isMasked);
}
