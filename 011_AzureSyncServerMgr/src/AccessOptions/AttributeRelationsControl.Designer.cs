namespace AccessOptions
{
    public partial class AttributeRelationsControl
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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributeRelationsControl));
            this.configurationAreaPanel = new System.Windows.Forms.Panel();
            this.btnEvaluateConfig = new System.Windows.Forms.Button();
            this.departmentsGb = new System.Windows.Forms.GroupBox();
            this.panelDepAttributes = new System.Windows.Forms.Panel();
            this.lblDepSource = new System.Windows.Forms.Label();
            this.lblDepOriginType = new System.Windows.Forms.Label();
            this.panelDepButtons = new System.Windows.Forms.Panel();
            this.btnEditDepAttr = new System.Windows.Forms.Button();
            this.attributeFieldsGb = new System.Windows.Forms.GroupBox();
            this.panelAttributeFields = new System.Windows.Forms.Panel();
            this.panelAttributeFieldMain = new System.Windows.Forms.Panel();
            this.btnNewAzureRelation = new System.Windows.Forms.Button();
            this.panelAttributeFieldRow = new System.Windows.Forms.Panel();
            this.attributeFieldsLH = new System.Windows.Forms.SplitContainer();
            this.lblPropExtAttrName = new System.Windows.Forms.Label();
            this.lblAzureObjectAttr = new System.Windows.Forms.Label();
            this.panelFieldItemButtons = new System.Windows.Forms.Panel();
            this.btnDismissFieldItem = new System.Windows.Forms.Button();
            this.btnEditFieldItem = new System.Windows.Forms.Button();
            this.panelProperties = new System.Windows.Forms.GroupBox();
            this.panelCardNumberFormat = new System.Windows.Forms.Panel();
            this.lblPinFormatSelected = new System.Windows.Forms.Label();
            this.lblQuestionPinAttribute = new System.Windows.Forms.Label();
            this.panelManageCardNumberButtons = new System.Windows.Forms.Panel();
            this.btnDeletePinFormat = new System.Windows.Forms.Button();
            this.btnEditPinAttr = new System.Windows.Forms.Button();
            this.panelLPAttrFormat = new System.Windows.Forms.Panel();
            this.lblCardFormatSelected = new System.Windows.Forms.Label();
            this.lblCardQuestion = new System.Windows.Forms.Label();
            this.panelManageLPAttrButtons = new System.Windows.Forms.Panel();
            this.btnDeleteCardNumber = new System.Windows.Forms.Button();
            this.btnEditCardNumber = new System.Windows.Forms.Button();
            this.panelCardLayoutFormat = new System.Windows.Forms.Panel();
            this.lblFormatSelectedLPAttr = new System.Windows.Forms.Label();
            this.lblQuestionLPAttribute = new System.Windows.Forms.Label();
            this.panelManageCardLayoutButtons = new System.Windows.Forms.Panel();
            this.btnDeleteLPAttr = new System.Windows.Forms.Button();
            this.btnEditLPAttr = new System.Windows.Forms.Button();
            this.lblExtAttrTile = new System.Windows.Forms.Label();
            this.lblConfigurationHeadline = new System.Windows.Forms.Label();
            this.configurationAreaPanel.SuspendLayout();
            this.departmentsGb.SuspendLayout();
            this.panelDepAttributes.SuspendLayout();
            this.panelDepButtons.SuspendLayout();
            this.attributeFieldsGb.SuspendLayout();
            this.panelAttributeFields.SuspendLayout();
            this.panelAttributeFieldMain.SuspendLayout();
            this.panelAttributeFieldRow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attributeFieldsLH)).BeginInit();
            this.attributeFieldsLH.Panel1.SuspendLayout();
            this.attributeFieldsLH.Panel2.SuspendLayout();
            this.attributeFieldsLH.SuspendLayout();
            this.panelFieldItemButtons.SuspendLayout();
            this.panelProperties.SuspendLayout();
            this.panelCardNumberFormat.SuspendLayout();
            this.panelManageCardNumberButtons.SuspendLayout();
            this.panelLPAttrFormat.SuspendLayout();
            this.panelManageLPAttrButtons.SuspendLayout();
            this.panelCardLayoutFormat.SuspendLayout();
            this.panelManageCardLayoutButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // configurationAreaPanel
            // 
            this.configurationAreaPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.configurationAreaPanel.BackColor = System.Drawing.SystemColors.Control;
            this.configurationAreaPanel.Controls.Add(this.btnEvaluateConfig);
            this.configurationAreaPanel.Controls.Add(this.departmentsGb);
            this.configurationAreaPanel.Controls.Add(this.attributeFieldsGb);
            this.configurationAreaPanel.Controls.Add(this.panelProperties);
            this.configurationAreaPanel.Controls.Add(this.lblConfigurationHeadline);
            this.configurationAreaPanel.Controls.Add(this.lblExtAttrTile);
            this.configurationAreaPanel.Font = new System.Drawing.Font("Segoe UI Light", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(0)));
            this.configurationAreaPanel.Location = new System.Drawing.Point(0, 0);
            this.configurationAreaPanel.Margin = new System.Windows.Forms.Padding(4);
            this.configurationAreaPanel.Name = "configurationAreaPanel";
            this.configurationAreaPanel.Size = new System.Drawing.Size(574, 388);
            this.configurationAreaPanel.TabIndex = 3;
            // 
            // btnEvaluateConfig
            // 
            this.btnEvaluateConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEvaluateConfig.BackgroundImage = global::AzureSyncGui.ImageResources.LoadBitmapThree();
            this.btnEvaluateConfig.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEvaluateConfig.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnEvaluateConfig.Location = new System.Drawing.Point(514, 52);
            this.btnEvaluateConfig.Name = "btnEvaluateConfig";
            this.btnEvaluateConfig.Size = new System.Drawing.Size(39, 39);
            this.btnEvaluateConfig.TabIndex = 68;
            this.btnEvaluateConfig.UseVisualStyleBackColor = true;
            this.btnEvaluateConfig.Click += new System.EventHandler(this.btnEvaluateConfig_Click);
            // 
            // departmentsGb
            // 
            this.departmentsGb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.departmentsGb.BackColor = System.Drawing.SystemColors.Control;
            this.departmentsGb.Controls.Add(this.panelDepAttributes);
            this.departmentsGb.Location = new System.Drawing.Point(19, 219);
            this.departmentsGb.Name = "departmentsGb";
            this.departmentsGb.Size = new System.Drawing.Size(536, 64);
            this.departmentsGb.TabIndex = 67;
            this.departmentsGb.TabStop = false;
            this.departmentsGb.Text = "departmentsGb";
            // 
            // panelDepAttributes
            // 
            this.panelDepAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDepAttributes.BackColor = System.Drawing.SystemColors.Control;
            this.panelDepAttributes.Controls.Add(this.lblDepSource);
            this.panelDepAttributes.Controls.Add(this.lblDepOriginType);
            this.panelDepAttributes.Controls.Add(this.panelDepButtons);
            this.panelDepAttributes.Location = new System.Drawing.Point(6, 26);
            this.panelDepAttributes.Name = "panelDepAttributes";
            this.panelDepAttributes.Size = new System.Drawing.Size(524, 36);
            this.panelDepAttributes.TabIndex = 2;
            // 
            // lblDepSource
            // 
            this.lblDepSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDepSource.Location = new System.Drawing.Point(128, 8);
            this.lblDepSource.Name = "lblDepSource";
            this.lblDepSource.Size = new System.Drawing.Size(358, 21);
            this.lblDepSource.TabIndex = 2;
            this.lblDepSource.Text = "Department Elements";
            // 
            // lblDepOriginType
            // 
            this.lblDepOriginType.Location = new System.Drawing.Point(5, 8);
            this.lblDepOriginType.Name = "lblDepOriginType";
            this.lblDepOriginType.Size = new System.Drawing.Size(117, 21);
            this.lblDepOriginType.TabIndex = 1;
            this.lblDepOriginType.Text = "Department (Source)";
            // 
            // panelDepButtons
            // 
            this.panelDepButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDepButtons.Controls.Add(this.btnEditDepAttr);
            this.panelDepButtons.Location = new System.Drawing.Point(492, 1);
            this.panelDepButtons.Name = "panelDepButtons";
            this.panelDepButtons.Size = new System.Drawing.Size(30, 32);
            this.panelDepButtons.TabIndex = 0;
            // 
            // btnEditDepAttr
            // 
            this.btnEditDepAttr.BackgroundImage = global::AzureSyncGui.ImageResources.LoadBitmapTwo();
            this.btnEditDepAttr.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEditDepAttr.Location = new System.Drawing.Point(1, 1);
            this.btnEditDepAttr.Name = "btnEditDepAttr";
            this.btnEditDepAttr.Size = new System.Drawing.Size(29, 29);
            this.btnEditDepAttr.TabIndex = 0;
            this.btnEditDepAttr.UseVisualStyleBackColor = true;
            this.btnEditDepAttr.Click += new System.EventHandler(this.btnEditDepAttr_Click);
            // 
            // attributeFieldsGb
            // 
            this.attributeFieldsGb.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.attributeFieldsGb.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.attributeFieldsGb.Controls.Add(this.panelAttributeFields);
            this.attributeFieldsGb.Location = new System.Drawing.Point(19, 285);
            this.attributeFieldsGb.MinimumSize = new System.Drawing.Size(500, 10);
            this.attributeFieldsGb.Name = "attributeFieldsGb";
            this.attributeFieldsGb.Size = new System.Drawing.Size(536, 101);
            this.attributeFieldsGb.TabIndex = 62;
            this.attributeFieldsGb.TabStop = false;
            this.attributeFieldsGb.Text = "attibuteGb";
            // 
            // panelAttributeFields
            // 
            this.panelAttributeFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAttributeFields.AutoScroll = true;
            this.panelAttributeFields.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelAttributeFields.Controls.Add(this.panelAttributeFieldMain);
            this.panelAttributeFields.Location = new System.Drawing.Point(6, 26);
            this.panelAttributeFields.Name = "panelAttributeFields";
            this.panelAttributeFields.Size = new System.Drawing.Size(524, 69);
            this.panelAttributeFields.TabIndex = 0;
            // 
            // panelAttributeFieldMain
            // 
            this.panelAttributeFieldMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAttributeFieldMain.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelAttributeFieldMain.Controls.Add(this.btnNewAzureRelation);
            this.panelAttributeFieldMain.Controls.Add(this.panelAttributeFieldRow);
            this.panelAttributeFieldMain.Location = new System.Drawing.Point(1, 1);
            this.panelAttributeFieldMain.Name = "panelAttributeFieldMain";
            this.panelAttributeFieldMain.Size = new System.Drawing.Size(522, 63);
            this.panelAttributeFieldMain.TabIndex = 2;
            // 
            // btnNewAzureRelation
            // 
            this.btnNewAzureRelation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewAzureRelation.BackgroundImage = global::AzureSyncGui.ImageResources.LoadBitmapEight();
            this.btnNewAzureRelation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNewAzureRelation.Location = new System.Drawing.Point(490, 33);
            this.btnNewAzureRelation.Name = "btnNewAzureRelation";
            this.btnNewAzureRelation.Size = new System.Drawing.Size(29, 29);
            this.btnNewAzureRelation.TabIndex = 2;
            this.btnNewAzureRelation.Text = "button1";
            this.btnNewAzureRelation.UseVisualStyleBackColor = true;
            this.btnNewAzureRelation.Click += new System.EventHandler(this.newAzureRelation_Click);
            // 
            // panelAttributeFieldRow
            // 
            this.panelAttributeFieldRow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelAttributeFieldRow.BackColor = System.Drawing.SystemColors.Control;
            this.panelAttributeFieldRow.Controls.Add(this.attributeFieldsLH);
            this.panelAttributeFieldRow.Controls.Add(this.panelFieldItemButtons);
            this.panelAttributeFieldRow.Location = new System.Drawing.Point(0, 0);
            this.panelAttributeFieldRow.Name = "panelAttributeFieldRow";
            this.panelAttributeFieldRow.Size = new System.Drawing.Size(523, 31);
            this.panelAttributeFieldRow.TabIndex = 1;
            // 
            // attributeFieldsLH
            // 
            this.attributeFieldsLH.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.attributeFieldsLH.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.attributeFieldsLH.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.attributeFieldsLH.Location = new System.Drawing.Point(0, 0);
            this.attributeFieldsLH.Name = "attributeFieldsLH";
            // 
            // attributeFieldsLH.Panel1
            // 
            this.attributeFieldsLH.Panel1.Controls.Add(this.lblPropExtAttrName);
            this.attributeFieldsLH.Panel1MinSize = 100;
            // 
            // attributeFieldsLH.Panel2
            // 
            this.attributeFieldsLH.Panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.attributeFieldsLH.Panel2.Controls.Add(this.lblAzureObjectAttr);
            this.attributeFieldsLH.Panel2MinSize = 100;
            this.attributeFieldsLH.Size = new System.Drawing.Size(456, 31);
            this.attributeFieldsLH.SplitterDistance = 323;
            this.attributeFieldsLH.TabIndex = 1;
            // 
            // lblPropExtAttrName
            // 
            this.lblPropExtAttrName.AutoSize = true;
            this.lblPropExtAttrName.Location = new System.Drawing.Point(2, 4);
            this.lblPropExtAttrName.Name = "lblPropExtAttrName";
            this.lblPropExtAttrName.Size = new System.Drawing.Size(49, 19);
            this.lblPropExtAttrName.TabIndex = 0;
            this.lblPropExtAttrName.Text = "lblPropExtAttrName";
            // 
            // lblAzureObjectAttr
            // 
            this.lblAzureObjectAttr.AutoSize = true;
            this.lblAzureObjectAttr.Location = new System.Drawing.Point(3, 4);
            this.lblAzureObjectAttr.Name = "lblAzureObjectAttr";
            this.lblAzureObjectAttr.Size = new System.Drawing.Size(49, 19);
            this.lblAzureObjectAttr.TabIndex = 0;
            this.lblAzureObjectAttr.Text = "lblAzureObjectAttr";
            // 
            // panelFieldItemButtons
            // 
            this.panelFieldItemButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelFieldItemButtons.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelFieldItemButtons.Controls.Add(this.btnDismissFieldItem);
            this.panelFieldItemButtons.Controls.Add(this.btnEditFieldItem);
            this.panelFieldItemButtons.Location = new System.Drawing.Point(459, 0);
            this.panelFieldItemButtons.Name = "panelFieldItemButtons";
            this.panelFieldItemButtons.Size = new System.Drawing.Size(62, 31);
            this.panelFieldItemButtons.TabIndex = 0;
            // 
            // btnDismissFieldItem
            // 
            this.btnDismissFieldItem.Location = new System.Drawing.Point(31, 1);
            this.btnDismissFieldItem.Name = "btnDismissFieldItem";
            this.btnDismissFieldItem.Size = new System.Drawing.Size(29, 29);
            this.btnDismissFieldItem.TabIndex = 1;
            this.btnDismissFieldItem.Text = "btnDismissFieldItem";
            this.btnDismissFieldItem.UseVisualStyleBackColor = true;
            // 
            // btnEditFieldItem
            // 
            this.btnEditFieldItem.Location = new System.Drawing.Point(1, 1);
            this.btnEditFieldItem.Name = "btnEditFieldItem";
            this.btnEditFieldItem.Size = new System.Drawing.Size(29, 29);
            this.btnEditFieldItem.TabIndex = 0;
            this.btnEditFieldItem.Text = "btnEditFieldItem";
            this.btnEditFieldItem.UseVisualStyleBackColor = true;
            // 
            // panelProperties
            // 
            this.panelProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelProperties.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelProperties.Controls.Add(this.panelCardLayoutFormat);
            this.panelProperties.Controls.Add(this.panelLPAttrFormat);
            this.panelProperties.Controls.Add(this.panelCardNumberFormat);
            this.panelProperties.Location = new System.Drawing.Point(19, 94);
            this.panelProperties.MinimumSize = new System.Drawing.Size(500, 110);
            this.panelProperties.Name = "panelProperties";
            this.panelProperties.Size = new System.Drawing.Size(536, 124);
            this.panelProperties.TabIndex = 66;
            this.panelProperties.TabStop = false;
            this.panelProperties.Text = "panelProperties";
            // 
            // panelCardNumberFormat
            // 
            this.panelCardNumberFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCardNumberFormat.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelCardNumberFormat.Controls.Add(this.lblPinFormatSelected);
            this.panelCardNumberFormat.Controls.Add(this.lblQuestionPinAttribute);
            this.panelCardNumberFormat.Controls.Add(this.panelManageCardNumberButtons);
            this.panelCardNumberFormat.Location = new System.Drawing.Point(8, 88);
            this.panelCardNumberFormat.Name = "panelCardNumberFormat";
            this.panelCardNumberFormat.Size = new System.Drawing.Size(522, 31);
            this.panelCardNumberFormat.TabIndex = 6;
            // 
            // lblPinFormatSelected
            // 
            this.lblPinFormatSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPinFormatSelected.Location = new System.Drawing.Point(138, 8);
            this.lblPinFormatSelected.Name = "lblPinFormatSelected";
            this.lblPinFormatSelected.Size = new System.Drawing.Size(313, 19);
            this.lblPinFormatSelected.TabIndex = 1;
            this.lblPinFormatSelected.Text = "Not used, text of the field";
            // 
            // lblQuestionPinAttribute
            // 
            this.lblQuestionPinAttribute.AutoSize = true;
            this.lblQuestionPinAttribute.Location = new System.Drawing.Point(3, 8);
            this.lblQuestionPinAttribute.Name = "lblQuestionPinAttribute";
            this.lblQuestionPinAttribute.Size = new System.Drawing.Size(95, 19);
            this.lblQuestionPinAttribute.TabIndex = 0;
            this.lblQuestionPinAttribute.Text = "Pin attribute";
            // 
            // panelManageCardNumberButtons
            // 
            this.panelManageCardNumberButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelManageCardNumberButtons.Controls.Add(this.btnDeletePinFormat);
            this.panelManageCardNumberButtons.Controls.Add(this.btnEditPinAttr);
            this.panelManageCardNumberButtons.Location = new System.Drawing.Point(458, 0);
            this.panelManageCardNumberButtons.Name = "panelManageCardNumberButtons";
            this.panelManageCardNumberButtons.Size = new System.Drawing.Size(61, 31);
            this.panelManageCardNumberButtons.TabIndex = 0;
            // 
            // btnDeletePinFormat
            // 
            this.btnDeletePinFormat.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDeletePinFormat.BackgroundImage")));
            this.btnDeletePinFormat.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDeletePinFormat.Location = new System.Drawing.Point(31, 1);
            this.btnDeletePinFormat.Name = "btnDeletePinFormat";
            this.btnDeletePinFormat.Size = new System.Drawing.Size(29, 29);
            this.btnDeletePinFormat.TabIndex = 2;
            this.btnDeletePinFormat.UseVisualStyleBackColor = true;
            this.btnDeletePinFormat.Click += new System.EventHandler(this.DeletePinAttr);
            // 
            // btnEditPinAttr
            // 
            this.btnEditPinAttr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnEditPinAttr.BackgroundImage")));
            this.btnEditPinAttr.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEditPinAttr.Location = new System.Drawing.Point(1, 1);
            this.btnEditPinAttr.Name = "btnEditPinAttr";
            this.btnEditPinAttr.Size = new System.Drawing.Size(29, 29);
            this.btnEditPinAttr.TabIndex = 1;
            this.btnEditPinAttr.Text = "button1";
            this.btnEditPinAttr.UseVisualStyleBackColor = true;
            this.btnEditPinAttr.Click += new System.EventHandler(this.btnEditPinAttr_Click);
            // 
            // panelLPAttrFormat
            // 
            this.panelLPAttrFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLPAttrFormat.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelLPAttrFormat.Controls.Add(this.lblCardFormatSelected);
            this.panelLPAttrFormat.Controls.Add(this.lblCardQuestion);
            this.panelLPAttrFormat.Controls.Add(this.panelManageLPAttrButtons);
            this.panelLPAttrFormat.Location = new System.Drawing.Point(8, 57);
            this.panelLPAttrFormat.Name = "panelLPAttrFormat";
            this.panelLPAttrFormat.Size = new System.Drawing.Size(522, 31);
            this.panelLPAttrFormat.TabIndex = 5;
            // 
            // lblCardFormatSelected
            // 
            this.lblCardFormatSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCardFormatSelected.Location = new System.Drawing.Point(138, 8);
            this.lblCardFormatSelected.Name = "lblCardFormatSelected";
            this.lblCardFormatSelected.Size = new System.Drawing.Size(313, 19);
            this.lblCardFormatSelected.TabIndex = 1;
            this.lblCardFormatSelected.Text = "Not used, text of the field";
            // 
            // lblCardQuestion
            // 
            this.lblCardQuestion.AutoSize = true;
            this.lblCardQuestion.Location = new System.Drawing.Point(3, 8);
            this.lblCardQuestion.Name = "lblCardQuestion";
            this.lblCardQuestion.Size = new System.Drawing.Size(132, 19);
            this.lblCardQuestion.TabIndex = 0;
            this.lblCardQuestion.Text = "Format of Card Layout";
            // 
            // panelManageLPAttrButtons
            // 
            this.panelManageLPAttrButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelManageLPAttrButtons.Controls.Add(this.btnDeleteCardNumber);
            this.panelManageLPAttrButtons.Controls.Add(this.btnEditCardNumber);
            this.panelManageLPAttrButtons.Location = new System.Drawing.Point(458, 0);
            this.panelManageLPAttrButtons.Name = "panelManageLPAttrButtons";
            this.panelManageLPAttrButtons.Size = new System.Drawing.Size(61, 31);
            this.panelManageLPAttrButtons.TabIndex = 0;
            // 
            // btnDeleteCardNumber
            // 
            this.btnDeleteCardNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteCardNumber.BackgroundImage")));
            this.btnDeleteCardNumber.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDeleteCardNumber.Location = new System.Drawing.Point(31, 1);
            this.btnDeleteCardNumber.Name = "btnDeleteCardNumber";
            this.btnDeleteCardNumber.Size = new System.Drawing.Size(29, 29);
            this.btnDeleteCardNumber.TabIndex = 2;
            this.btnDeleteCardNumber.UseVisualStyleBackColor = true;
            this.btnDeleteCardNumber.Click += new System.EventHandler(this.DeleteLPAttr);
            // 
            // btnEditCardNumber
            // 
            this.btnEditCardNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnEditCardNumber.BackgroundImage")));
            this.btnEditCardNumber.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEditCardNumber.Location = new System.Drawing.Point(1, 1);
            this.btnEditCardNumber.Name = "btnEditCardNumber";
            this.btnEditCardNumber.Size = new System.Drawing.Size(29, 29);
            this.btnEditCardNumber.TabIndex = 1;
            this.btnEditCardNumber.UseVisualStyleBackColor = true;
            this.btnEditCardNumber.Click += new System.EventHandler(this.btnEditLPAttr_Click);
            // 
            // panelCardLayoutFormat
            // 
            this.panelCardLayoutFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCardLayoutFormat.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelCardLayoutFormat.Controls.Add(this.lblFormatSelectedLPAttr);
            this.panelCardLayoutFormat.Controls.Add(this.lblQuestionLPAttribute);
            this.panelCardLayoutFormat.Controls.Add(this.panelManageCardLayoutButtons);
            this.panelCardLayoutFormat.Location = new System.Drawing.Point(8, 26);
            this.panelCardLayoutFormat.Name = "panelCardLayoutFormat";
            this.panelCardLayoutFormat.Size = new System.Drawing.Size(522, 31);
            this.panelCardLayoutFormat.TabIndex = 4;
            // 
            // lblFormatSelectedLPAttr
            // 
            this.lblFormatSelectedLPAttr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFormatSelectedLPAttr.Location = new System.Drawing.Point(138, 8);
            this.lblFormatSelectedLPAttr.Name = "lblFormatSelectedLPAttr";
            this.lblFormatSelectedLPAttr.Size = new System.Drawing.Size(313, 19);
            this.lblFormatSelectedLPAttr.TabIndex = 1;
            this.lblFormatSelectedLPAttr.Text = "Not used, text of the field";
            // 
            // lblQuestionLPAttribute
            // 
            this.lblQuestionLPAttribute.AutoSize = true;
            this.lblQuestionLPAttribute.Location = new System.Drawing.Point(3, 8);
            this.lblQuestionLPAttribute.Name = "lblQuestionLPAttribute";
            this.lblQuestionLPAttribute.Size = new System.Drawing.Size(103, 19);
            this.lblQuestionLPAttribute.TabIndex = 0;
            this.lblQuestionLPAttribute.Text = "Card/LP Attribute";
            // 
            // panelManageCardLayoutButtons
            // 
            this.panelManageCardLayoutButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelManageCardLayoutButtons.Controls.Add(this.btnDeleteLPAttr);
            this.panelManageCardLayoutButtons.Controls.Add(this.btnEditLPAttr);
            this.panelManageCardLayoutButtons.Location = new System.Drawing.Point(458, 0);
            this.panelManageCardLayoutButtons.Name = "panelManageCardLayoutButtons";
            this.panelManageCardLayoutButtons.Size = new System.Drawing.Size(61, 31);
            this.panelManageCardLayoutButtons.TabIndex = 0;
            // 
            // btnDeleteLPAttr
            // 
            this.btnDeleteLPAttr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteLPAttr.BackgroundImage")));
            this.btnDeleteLPAttr.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDeleteLPAttr.Location = new System.Drawing.Point(31, 1);
            this.btnDeleteLPAttr.Name = "btnDeleteLPAttr";
            this.btnDeleteLPAttr.Size = new System.Drawing.Size(29, 29);
            this.btnDeleteLPAttr.TabIndex = 1;
            this.btnDeleteLPAttr.UseVisualStyleBackColor = true;
            this.btnDeleteLPAttr.Click += new System.EventHandler(this.DeleteCardNumberAttr);
            // 
            // btnEditLPAttr
            // 
            this.btnEditLPAttr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnEditLPAttr.BackgroundImage")));
            this.btnEditLPAttr.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEditLPAttr.Location = new System.Drawing.Point(1, 1);
            this.btnEditLPAttr.Name = "btnEditLPAttr";
            this.btnEditLPAttr.Size = new System.Drawing.Size(29, 29);
            this.btnEditLPAttr.TabIndex = 0;
            this.btnEditLPAttr.UseVisualStyleBackColor = true;
            this.btnEditLPAttr.Click += new System.EventHandler(this.btnEditCardNumber_Click);
            // 
            // lblExtAttrTile
            // 
            this.lblExtAttrTile.AutoSize = true;
            this.lblExtAttrTile.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExtAttrTile.Location = new System.Drawing.Point(12, 4);
            this.lblExtAttrTile.Name = "lblExtAttrTile";
            this.lblExtAttrTile.Size = new System.Drawing.Size(533, 42);
            this.lblExtAttrTile.TabIndex = 61;
            this.lblExtAttrTile.Text = "Net2AzureSyncServer Attributes Extensions";
            // 
            // lblConfigurationHeadline
            // 
            this.lblConfigurationHeadline.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblConfigurationHeadline.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblConfigurationHeadline.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConfigurationHeadline.Location = new System.Drawing.Point(19, 52);
            this.lblConfigurationHeadline.Name = "lblConfigurationHeadline";
            this.lblConfigurationHeadline.Size = new System.Drawing.Size(492, 39);
            this.lblConfigurationHeadline.TabIndex = 63;
            this.lblConfigurationHeadline.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AttributeRelationsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.configurationAreaPanel);
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ConfigurationControl";
            this.Size = new System.Drawing.Size(574, 388);
            this.configurationAreaPanel.ResumeLayout(false);
            this.configurationAreaPanel.PerformLayout();
            this.departmentsGb.ResumeLayout(false);
            this.panelDepAttributes.ResumeLayout(false);
            this.panelDepButtons.ResumeLayout(false);
            this.attributeFieldsGb.ResumeLayout(false);
            this.panelAttributeFields.ResumeLayout(false);
            this.panelAttributeFieldMain.ResumeLayout(false);
            this.panelAttributeFieldRow.ResumeLayout(false);
            this.attributeFieldsLH.Panel1.ResumeLayout(false);
            this.attributeFieldsLH.Panel1.PerformLayout();
            this.attributeFieldsLH.Panel2.ResumeLayout(false);
            this.attributeFieldsLH.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.attributeFieldsLH)).EndInit();
            this.attributeFieldsLH.ResumeLayout(false);
            this.panelFieldItemButtons.ResumeLayout(false);
            this.panelProperties.ResumeLayout(false);
            this.panelCardLayoutFormat.ResumeLayout(false);
            this.panelCardLayoutFormat.PerformLayout();
            this.panelManageCardLayoutButtons.ResumeLayout(false);
            this.panelLPAttrFormat.ResumeLayout(false);
            this.panelLPAttrFormat.PerformLayout();
            this.panelManageLPAttrButtons.ResumeLayout(false);
            this.panelCardNumberFormat.ResumeLayout(false);
            this.panelCardNumberFormat.PerformLayout();
            this.panelManageCardNumberButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel configurationAreaPanel;
        private System.Windows.Forms.Label lblExtAttrTile;
        private System.Windows.Forms.Button btnEvaluateConfig;
        private System.Windows.Forms.GroupBox panelProperties;
        private System.Windows.Forms.GroupBox attributeFieldsGb;
        private System.Windows.Forms.Panel panelCardNumberFormat;
        private System.Windows.Forms.Label lblCardFormatSelected;
        private System.Windows.Forms.Label lblCardQuestion;
        private System.Windows.Forms.Panel panelManageCardNumberButtons;
        private System.Windows.Forms.Button btnDeleteCardNumber;
        private System.Windows.Forms.Button btnEditCardNumber;
        private System.Windows.Forms.Panel panelLPAttrFormat;
        private System.Windows.Forms.Label lblFormatSelectedLPAttr;
        private System.Windows.Forms.Label lblQuestionLPAttribute;
        private System.Windows.Forms.Panel panelManageLPAttrButtons;
        private System.Windows.Forms.Button btnDeleteLPAttr;
        private System.Windows.Forms.Button btnEditLPAttr;
        private System.Windows.Forms.Panel panelCardLayoutFormat;
        private System.Windows.Forms.Label lblPinFormatSelected;
        private System.Windows.Forms.Label lblQuestionPinAttribute;
        private System.Windows.Forms.Panel panelManageCardLayoutButtons;
        private System.Windows.Forms.Button btnDeletePinFormat;
        private System.Windows.Forms.Button btnEditPinAttr;
        private System.Windows.Forms.Panel panelAttributeFieldMain;
        private System.Windows.Forms.Panel panelAttributeFields;
        private System.Windows.Forms.Panel panelAttributeFieldRow;
        private System.Windows.Forms.Panel panelFieldItemButtons;
        private System.Windows.Forms.Button btnNewAzureRelation;
        private System.Windows.Forms.SplitContainer attributeFieldsLH;
        private System.Windows.Forms.Label lblPropExtAttrName;
        private System.Windows.Forms.Label lblAzureObjectAttr;
        private System.Windows.Forms.Button btnDismissFieldItem;
        private System.Windows.Forms.Button btnEditFieldItem;
        private System.Windows.Forms.Label lblConfigurationHeadline;
        private System.Windows.Forms.GroupBox departmentsGb;
        private System.Windows.Forms.Panel panelDepAttributes;
        private System.Windows.Forms.Label lblDepSource;
        private System.Windows.Forms.Label lblDepOriginType;
        private System.Windows.Forms.Panel panelDepButtons;
        private System.Windows.Forms.Button btnEditDepAttr;
    }
}
