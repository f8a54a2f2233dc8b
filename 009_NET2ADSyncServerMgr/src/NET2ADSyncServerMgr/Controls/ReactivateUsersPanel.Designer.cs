namespace ADSync.Config
{
    partial class ReactivateUsersControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this._panelContainer = new System.Windows.Forms.Panel();
            this._gbx = new System.Windows.Forms.GroupBox();
            this._lblMoveToDepartment = new System.Windows.Forms.Label();
            this._cbxMoveToDepartment = new System.Windows.Forms.ComboBox();
            this._btnReactivate = new System.Windows.Forms.Button();
            this._lblInactiveUsersInfo = new System.Windows.Forms.Label();
            this._grdInactiveUsers = new System.Windows.Forms.DataGridView();
            this._lblReactivateUsersPanel = new System.Windows.Forms.Label();
            this._panelContainer.SuspendLayout();
            this._gbx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grdInactiveUsers)).BeginInit();
            this.SuspendLayout();
            // 
            // _panelContainer
            // 
            this._panelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._panelContainer.Controls.Add(this._gbx);
            this._panelContainer.Controls.Add(this._lblReactivateUsersPanel);
            this._panelContainer.Location = new System.Drawing.Point(0, 0);
            this._panelContainer.Margin = new System.Windows.Forms.Padding(4);
            this._panelContainer.Name = "_panelContainer";
            this._panelContainer.Size = new System.Drawing.Size(574, 388);
            this._panelContainer.TabIndex = 0;
            // 
            // _gbx
            // 
            this._gbx.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gbx.Controls.Add(this._lblMoveToDepartment);
            this._gbx.Controls.Add(this._cbxMoveToDepartment);
            this._gbx.Controls.Add(this._btnReactivate);
            this._gbx.Controls.Add(this._lblInactiveUsersInfo);
            this._gbx.Controls.Add(this._grdInactiveUsers);
            this._gbx.Location = new System.Drawing.Point(3, 53);
            this._gbx.Name = "_gbx";
            this._gbx.Size = new System.Drawing.Size(559, 332);
            this._gbx.TabIndex = 62;
            this._gbx.TabStop = false;
            this._gbx.Text = "_gbx";
            // 
            // _lblMoveToDepartment
            // 
            this._lblMoveToDepartment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblMoveToDepartment.AutoSize = true;
            this._lblMoveToDepartment.Location = new System.Drawing.Point(6, 276);
            this._lblMoveToDepartment.Name = "_lblMoveToDepartment";
            this._lblMoveToDepartment.Size = new System.Drawing.Size(180, 19);
            this._lblMoveToDepartment.TabIndex = 63;
            this._lblMoveToDepartment.Text = "_lblMoveToDepartment";
            // 
            // _cbxMoveToDepartment
            // 
            this._cbxMoveToDepartment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cbxMoveToDepartment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxMoveToDepartment.FormattingEnabled = true;
            this._cbxMoveToDepartment.Location = new System.Drawing.Point(10, 298);
            this._cbxMoveToDepartment.Name = "_cbxMoveToDepartment";
            this._cbxMoveToDepartment.Size = new System.Drawing.Size(221, 27);
            this._cbxMoveToDepartment.TabIndex = 62;
            // 
            // _btnReactivate
            // 
            this._btnReactivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnReactivate.Location = new System.Drawing.Point(453, 294);
            this._btnReactivate.Name = "_btnReactivate";
            this._btnReactivate.Size = new System.Drawing.Size(100, 32);
            this._btnReactivate.TabIndex = 61;
            this._btnReactivate.Text = "_btnReactivate";
            this._btnReactivate.UseVisualStyleBackColor = true;
            this._btnReactivate.Click += new System.EventHandler(this._btnReactivate_Click);
            // 
            // _lblInactiveUsersInfo
            // 
            this._lblInactiveUsersInfo.AutoSize = true;
            this._lblInactiveUsersInfo.Location = new System.Drawing.Point(6, 23);
            this._lblInactiveUsersInfo.Name = "_lblInactiveUsersInfo";
            this._lblInactiveUsersInfo.Size = new System.Drawing.Size(225, 19);
            this._lblInactiveUsersInfo.TabIndex = 61;
            this._lblInactiveUsersInfo.Text = "_lblInactiveUsersInfo";
            // 
            // _grdInactiveUsers
            // 
            this._grdInactiveUsers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._grdInactiveUsers.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._grdInactiveUsers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._grdInactiveUsers.Location = new System.Drawing.Point(6, 45);
            this._grdInactiveUsers.Name = "_grdInactiveUsers";
            this._grdInactiveUsers.Size = new System.Drawing.Size(547, 228);
            this._grdInactiveUsers.TabIndex = 60;
            // 
            // _lblReactivateUsersPanel
            // 
            this._lblReactivateUsersPanel.AutoSize = true;
            this._lblReactivateUsersPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblReactivateUsersPanel.Location = new System.Drawing.Point(16, 6);
            this._lblReactivateUsersPanel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._lblReactivateUsersPanel.Name = "_lblReactivateUsersPanel";
            this._lblReactivateUsersPanel.Size = new System.Drawing.Size(301, 42);
            this._lblReactivateUsersPanel.TabIndex = 59;
            this._lblReactivateUsersPanel.Text = "_lblReactivateUsersPanel";
            // 
            // ReactivateUsersPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this._panelContainer);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ReactivateUsersPanel";
            this.Size = new System.Drawing.Size(574, 388);
            this._panelContainer.ResumeLayout(false);
            this._panelContainer.PerformLayout();
            this._gbx.ResumeLayout(false);
            this._gbx.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grdInactiveUsers)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel _panelContainer;
        private System.Windows.Forms.Label _lblReactivateUsersPanel;
        private System.Windows.Forms.DataGridView _grdInactiveUsers;
        private System.Windows.Forms.Button _btnReactivate;
        private System.Windows.Forms.GroupBox _gbx;
        private System.Windows.Forms.Label _lblInactiveUsersInfo;
        private System.Windows.Forms.ComboBox _cbxMoveToDepartment;
        private System.Windows.Forms.Label _lblMoveToDepartment;
    }
}
