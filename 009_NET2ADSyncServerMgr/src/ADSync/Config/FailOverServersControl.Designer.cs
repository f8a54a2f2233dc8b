namespace ADSync.Config
{
    public partial class FailOverServersControl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private static readonly int iMaxFailoverServers = 4;
        private static readonly int iServerRowStart = 20;
        private static readonly int serverControlWidth = 530;
        private static readonly int serverControlHeight = 40;
        private static readonly int serverControlSpacing = 2;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FailOverServersControl));
            this.OuterPanel = new System.Windows.Forms.Panel();
            this.picPlus = new System.Windows.Forms.PictureBox();
            this.FailOverServers = new System.Windows.Forms.GroupBox();
            this.PrimaryServer = new System.Windows.Forms.GroupBox();
            this.txtPrimaryServer = new System.Windows.Forms.TextBox();
            this.lblPrimaryServer = new System.Windows.Forms.Label();
            this.lblHdr = new System.Windows.Forms.Label();
            this.butClose = new System.Windows.Forms.Button();
            this.OuterPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPlus)).BeginInit();
            this.PrimaryServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // OuterPanel
            // 
            this.OuterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OuterPanel.Controls.Add(this.picPlus);
            this.OuterPanel.Controls.Add(this.FailOverServers);
            this.OuterPanel.Controls.Add(this.PrimaryServer);
            this.OuterPanel.Controls.Add(this.lblHdr);
            this.OuterPanel.Controls.Add(this.butClose);
            this.OuterPanel.Font = new System.Drawing.Font(StringTables.StringPool.GetString7(), 12F);
            this.OuterPanel.Location = new System.Drawing.Point(0, 0);
            this.OuterPanel.Name = "OuterPanel";
            this.OuterPanel.Size = new System.Drawing.Size(574, 388);
            this.OuterPanel.TabIndex = 49;
            // 
            // picPlus
            // 
            this.picPlus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.picPlus.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picPlus.Image = ((System.Drawing.Image)(resources.GetObject("picPlus.Image")));
            this.picPlus.Location = new System.Drawing.Point(272, 119);
            this.picPlus.Name = "picPlus";
            this.picPlus.Size = new System.Drawing.Size(32, 32);
            this.picPlus.TabIndex = 7;
            this.picPlus.TabStop = false;
            this.picPlus.Click += new System.EventHandler(this.picPlus_Click);
            // 
            // FailOverServers
            // 
            this.FailOverServers.Location = new System.Drawing.Point(19, 146);
            this.FailOverServers.Name = "FailOverServers";
            this.FailOverServers.Size = new System.Drawing.Size(537, 192);
            this.FailOverServers.TabIndex = 6;
            this.FailOverServers.TabStop = false;
            this.FailOverServers.Text = "grpFailOverServers";
            // 
            // PrimaryServer
            // 
            this.PrimaryServer.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.PrimaryServer.Controls.Add(this.txtPrimaryServer);
            this.PrimaryServer.Controls.Add(this.lblPrimaryServer);
            this.PrimaryServer.Font = new System.Drawing.Font(StringTables.StringPool.GetString7(), 12F);
            this.PrimaryServer.Location = new System.Drawing.Point(19, 50);
            this.PrimaryServer.Name = "PrimaryServer";
            this.PrimaryServer.Size = new System.Drawing.Size(537, 61);
            this.PrimaryServer.TabIndex = 5;
            this.PrimaryServer.TabStop = false;
            // 
            // txtPrimaryServer
            // 
            this.txtPrimaryServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPrimaryServer.Location = new System.Drawing.Point(144, 24);
            this.txtPrimaryServer.Name = "txtPrimaryServer";
            this.txtPrimaryServer.ReadOnly = true;
            this.txtPrimaryServer.Size = new System.Drawing.Size(373, 27);
            this.txtPrimaryServer.TabIndex = 1;
            // 
            // lblPrimaryServer
            // 
            this.lblPrimaryServer.AutoSize = true;
            this.lblPrimaryServer.Location = new System.Drawing.Point(6, 27);
            this.lblPrimaryServer.Name = "lblPrimaryServer";
            this.lblPrimaryServer.Size = new System.Drawing.Size(106, 19);
            this.lblPrimaryServer.TabIndex = 0;
            this.lblPrimaryServer.Text = "lblPrimaryServer";
            // 
            // lblHdr
            // 
            this.lblHdr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHdr.Font = new System.Drawing.Font(StringTables.StringPool.GetString7(), 14F);
            this.lblHdr.Location = new System.Drawing.Point(15, 17);
            this.lblHdr.Name = "lblHdr";
            this.lblHdr.Size = new System.Drawing.Size(543, 23);
            this.lblHdr.TabIndex = 4;
            this.lblHdr.Text = "lblHdr";
            this.lblHdr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // butClose
            // 
            this.butClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.butClose.Location = new System.Drawing.Point(240, 346);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(95, 34);
            this.butClose.TabIndex = 2;
            this.butClose.Text = "butClose";
            this.butClose.UseVisualStyleBackColor = true;
            this.butClose.Click += new System.EventHandler(this.Close_button_Click);
            // 
            // FailOverServersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.OuterPanel);
            this.Name = "FailoverServers_crtl";
            this.Size = new System.Drawing.Size(574, 388);
            this.OuterPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picPlus)).EndInit();
            this.PrimaryServer.ResumeLayout(false);
            this.PrimaryServer.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Custom event handling programs
        private event System.EventHandler Confirmed;

        public void AddConfirmed(System.EventHandler handler)
        {
            this.Confirmed += handler;
        }

        public void RemoveConfirmed(System.EventHandler handler)
        {
            this.Confirmed -= handler;
        }
        #endregion

        private System.Windows.Forms.ToolTip tt;
        private System.Windows.Forms.Panel OuterPanel;
        private System.Windows.Forms.Button butClose;
        private System.Windows.Forms.Label lblHdr;
        private System.Windows.Forms.GroupBox PrimaryServer;
        private System.Windows.Forms.GroupBox FailOverServers;
        private System.Windows.Forms.TextBox txtPrimaryServer;
        private System.Windows.Forms.Label lblPrimaryServer;
        private System.Windows.Forms.PictureBox picPlus;
    }
}
