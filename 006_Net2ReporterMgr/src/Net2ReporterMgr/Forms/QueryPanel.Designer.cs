namespace Net2ReporterMgr.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    partial class QueryPanel
    {
        private System.ComponentModel.IContainer components = null;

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
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();

            pnlMain = new Panel();
            btnAddQuery = new Button();
            grpQueries = new GroupBox();
            dgvQueries = new DataGridView();
            lblTitle = new Label();
            colId = new DataGridViewTextBoxColumn();
            colSchedule = new DataGridViewTextBoxColumn();
            colEnabled = new DataGridViewCheckBoxColumn();
            colEdit = new DataGridViewButtonColumn();
            colDelete = new DataGridViewButtonColumn();

            pnlMain.SuspendLayout();
            grpQueries.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dgvQueries)).BeginInit();
            SuspendLayout();

            pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlMain.Controls.Add(btnAddQuery);
            pnlMain.Controls.Add(grpQueries);
            pnlMain.Controls.Add(lblTitle);
            pnlMain.Font = new Font(UiKeys.aF(), 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            pnlMain.Location = new Point(0, 0);
            pnlMain.Margin = new Padding(4);
            pnlMain.Name = UiKeys.af();
            pnlMain.Size = new Size(574, 388);
            pnlMain.TabIndex = 1;

            btnAddQuery.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnAddQuery.AutoSize = true;
            btnAddQuery.Font = new Font(UiKeys.aF(), 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnAddQuery.Location = new Point(475, 33);
            btnAddQuery.Name = UiKeys.aG();
            btnAddQuery.Size = new Size(84, 29);
            btnAddQuery.TabIndex = 0;
            btnAddQuery.Text = UiKeys.ag();
            btnAddQuery.UseVisualStyleBackColor = true;
            btnAddQuery.Click += new EventHandler(AddQueryClicked);

            grpQueries.Anchor = AnchorStyles.Top;
            grpQueries.Controls.Add(dgvQueries);
            grpQueries.Font = new Font(UiKeys.aF(), 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            grpQueries.Location = new Point(15, 54);
            grpQueries.Margin = new Padding(4);
            grpQueries.Name = UiKeys.aH();
            grpQueries.Padding = new Padding(4);
            grpQueries.Size = new Size(544, 330);
            grpQueries.TabIndex = 63;
            grpQueries.TabStop = false;
            grpQueries.Text = UiKeys.ah();

            dgvQueries.AllowUserToAddRows = false;
            dgvQueries.AllowUserToDeleteRows = false;
            dgvQueries.AllowUserToResizeColumns = false;
            dgvQueries.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font(UiKeys.aI(), 9.25F);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            dgvQueries.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dgvQueries.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvQueries.Columns.AddRange(new DataGridViewColumn[] { colId, colSchedule, colEnabled, colEdit, colDelete });
            dgvQueries.Location = new Point(7, 27);
            dgvQueries.MultiSelect = false;
            dgvQueries.Name = UiKeys.ai();
            dgvQueries.ReadOnly = true;
            dgvQueries.RowHeadersVisible = false;
            dgvQueries.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvQueries.Size = new Size(530, 254);
            dgvQueries.TabIndex = 0;
            dgvQueries.CellContentClick += new DataGridViewCellEventHandler(EditValueClicked);

            lblTitle.AutoSize = true;
            lblTitle.Font = new Font(UiKeys.aF(), 26.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTitle.Location = new Point(0, 0);
            lblTitle.Margin = new Padding(4, 0, 4, 0);
            lblTitle.Name = UiKeys.aJ();
            lblTitle.Size = new Size(259, 42);
            lblTitle.TabIndex = 62;
            lblTitle.Text = UiKeys.aj();

            dataGridViewCellStyle2.Font = new Font(UiKeys.aI(), 8.25F);
            colId.DefaultCellStyle = dataGridViewCellStyle2;
            colId.HeaderText = UiKeys.i();
            colId.Name = UiKeys.ac();
            colId.ReadOnly = true;
            colId.Width = 150;

            colSchedule.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Font = new Font(UiKeys.aI(), 8.25F);
            colSchedule.DefaultCellStyle = dataGridViewCellStyle3;
            colSchedule.HeaderText = UiKeys.aK();
            colSchedule.Name = UiKeys.ak();
            colSchedule.ReadOnly = true;

            colEnabled.HeaderText = UiKeys.V();
            colEnabled.Name = UiKeys.aL();
            colEnabled.ReadOnly = true;
            colEnabled.Width = 75;

            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new Font(UiKeys.aI(), 8.25F);
            colEdit.DefaultCellStyle = dataGridViewCellStyle4;
            colEdit.HeaderText = UiKeys.al();
            colEdit.Name = UiKeys.aD();
            colEdit.ReadOnly = true;
            colEdit.Text = UiKeys.al();
            colEdit.UseColumnTextForButtonValue = true;
            colEdit.Width = 80;

            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Font = new Font(UiKeys.aI(), 8.25F);
            colDelete.DefaultCellStyle = dataGridViewCellStyle5;
            colDelete.HeaderText = UiKeys.aM();
            colDelete.Name = UiKeys.ad();
            colDelete.ReadOnly = true;
            colDelete.Text = UiKeys.aM();
            colDelete.UseColumnTextForButtonValue = true;
            colDelete.Width = 80;

            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlMain);
            Font = new Font(UiKeys.aI(), 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Margin = new Padding(4);
            Name = UiKeys.am();
            Size = new Size(574, 388);

            pnlMain.ResumeLayout(false);
            pnlMain.PerformLayout();

            grpQueries.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dgvQueries)).EndInit();

            ResumeLayout(false);
        }

        private Panel pnlMain;
        private GroupBox grpQueries;
        private Label lblTitle;
        private Button btnAddQuery;
        private DataGridView dgvQueries;
        private DataGridViewTextBoxColumn colId;
        private DataGridViewTextBoxColumn colSchedule;
        private DataGridViewCheckBoxColumn colEnabled;
        private DataGridViewButtonColumn colEdit;
        private DataGridViewButtonColumn colDelete;
    }
}
