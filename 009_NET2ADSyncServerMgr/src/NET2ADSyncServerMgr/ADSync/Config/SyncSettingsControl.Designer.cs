using FieldChoice = App.Admin.TextItem;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace ADSync.Config
{
    /// <summary>
    ///     SyncSettingsControl for Active Directory Sync user manager 
    /// </summary>
	partial class SyncSettingsControl
    {
        #region ControlHandling

        private string departmentName;
        private string defaultPhotoAttribute;

        /// <summary>
        ///     The available marker fields.
        /// </summary>
        private List<FieldChoice> netToADMarkerFieldItems;

        /// <summary>
        ///     The available key fields.
        /// </summary>
        private List<FieldChoice> netToADKeyItems;

        /// <summary>
        ///     SyncSettingsControl constructor
        /// </summary>
        public SyncSettingsControl(ToolTip toolTip)
        {
            InitializeComponent();
            InitializeToolTips(toolTip);
            InitializeLanguageItems();
        }


        /// <summary>
        ///     Initializes the tool tips.
        /// </summary>
        private void InitializeToolTips(ToolTip toolTip)
        {
            toolTip.SetToolTip(comboBoxNet2Key, Net2ADSyncServerMgr.Resources.ADGeneric_lang.selectNet2UsersFieldForAdKey);
            toolTip.SetToolTip(labelNet2ADKey, Net2ADSyncServerMgr.Resources.ADGeneric_lang.selectNet2UsersFieldForAdKey);
            toolTip.SetToolTip(comboBoxMarkerField, Net2ADSyncServerMgr.Resources.ADGeneric_lang.selectNet2MarkerField);
            toolTip.SetToolTip(labelNet2SyncMarkerField, Net2ADSyncServerMgr.Resources.ADGeneric_lang.selectNet2MarkerField);
            toolTip.SetToolTip(labelAdGroups, Net2ADSyncServerMgr.Resources.ADGeneric_lang.groupToDepartment);
            toolTip.SetToolTip(checkBoxAdGroups, Net2ADSyncServerMgr.Resources.ADGeneric_lang.groupToDepartment);
            toolTip.SetToolTip(labelDepartment, Net2ADSyncServerMgr.Resources.ADGeneric_lang.useOrCreateDepartment);
            toolTip.SetToolTip(textBoxDepartment, Net2ADSyncServerMgr.Resources.ADGeneric_lang.useOrCreateDepartment);
            toolTip.SetToolTip(labelIgnoreDepartment, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttIgnoreUsersDepartment);
            toolTip.SetToolTip(checkBoxIgnoreDepartment, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttIgnoreUsersDepartment);
            toolTip.SetToolTip(comboBoxPhotoAttribute, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttPhotoAttribute);
            toolTip.SetToolTip(labelPhotoAttribute, Net2ADSyncServerMgr.Resources.ADGeneric_lang.ttPhotoAttribute);
            toolTip.SetToolTip(labelSyncPhotos, Net2ADSyncServerMgr.Resources.ADGeneric_lang.activateSyncPhotos);
            toolTip.SetToolTip(checkBoxSyncPhotos, Net2ADSyncServerMgr.Resources.ADGeneric_lang.activateSyncPhotos);
        }


        /// <summary>
        ///     Initialize the language items with language selection
        /// </summary>
        private void InitializeLanguageItems()
        { 
            groupBoxSyncHandling.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.adNet2Synchronization;
            labelNet2SyncMarkerField.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.net2SyncMarkerField;
            labelNet2ADKey.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.net2ADKeyField;
            labelSAMIsAlwaysKey.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.sAMAccountIsAlwaysKeyField;
            labelSyncSettings.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.adNet2SyncSettings;
            groupBoxNet2UserHandling.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.net2UsersHandling;
            labelAdGroups.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.placeUsersInADGroup;
            labelDepartment.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.orUseNet2Department;
            labelIgnoreDepartment.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.ignoreUsersDepartment;
            labelPhotoAttribute.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.photoAttribute;
            labelSyncPhotos.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.syncPhotos;
            groupBoxPhotoSync.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.photoSync;
            labelUseDepADAttribute.Text = Net2ADSyncServerMgr.Resources.ADGeneric_lang.useDepADAttribute;

        }


        /// <summary>
        ///     Sets the available AD key items to combo box
        /// </summary>
        private void SetAvailableAdKeysToComboBox(List<string> items)
        {
            comboBoxAdKey.Items.Clear();
            comboBoxAdKey.Items.AddRange(items.ToArray());

            if (!String.IsNullOrWhiteSpace(departmentName))
            {
                SetAdKeyToCombo(departmentName);
            }
        }


        /// <summary>
        ///     Gets the selected department attribute.
        /// </summary>
        private string GetAdKeyFromCombo()
        {
            if (comboBoxAdKey.SelectedIndex >= 0)
            {
                return (string)comboBoxAdKey.SelectedItem;
            }

            return departmentName;
        }


        /// <summary>
        ///     Sets the selected department attribute.
        /// </summary>
        private void SetAdKeyToCombo(string adKey)
        {
            departmentName = adKey;
            foreach (string item in comboBoxAdKey.Items)
            {
                if (item.Equals(adKey))
                {
                    comboBoxAdKey.SelectedItem = item;
                    return;
                }
            }
        }


        /// <summary>
        ///     Sets the available photo attributes to combo box
        /// </summary>
        private void SetAvailablePhotoAttributes(List<string> photoAttribuets)
        {
            comboBoxPhotoAttribute.Items.Clear();
            foreach (var attribute in photoAttribuets)
            {
                comboBoxPhotoAttribute.Items.Add(attribute);
            }

            if (!string.IsNullOrEmpty(defaultPhotoAttribute))
            {
                PhotoAttribute = defaultPhotoAttribute;
            }
            else
            {
                comboBoxPhotoAttribute.SelectedIndex = 0;
            }
        }


        /// <summary>
        ///     Sets the photo attribute.
        /// </summary>
        private void SetPhotoAttribute(string photoAttribute)
        {
            defaultPhotoAttribute = photoAttribute;
            if (comboBoxPhotoAttribute.Items.Contains(photoAttribute))
            {
                comboBoxPhotoAttribute.SelectedItem = photoAttribute;
            }
        }


        /// <summary>
        ///     Obtains the photo attribute.
        /// </summary>
        private string GetPhotoAttribute()
        {
            if (comboBoxPhotoAttribute.SelectedIndex >= 0)
            {
                defaultPhotoAttribute = (comboBoxPhotoAttribute.SelectedItem as string);
            }

            return defaultPhotoAttribute;
        }


        /// <summary>
        ///     Sets the synchronize photos state.
        /// </summary>
        private void SetSyncPhotosState(bool sync)
        {
            checkBoxSyncPhotos.Checked = sync;
            CheckBoxSyncPhotos(checkBoxSyncPhotos, new EventArgs());
        }


        /// <summary>
        ///     Sets available attributes to combobox boxes
        /// </summary>
        private void SetAvailableItemsToComboBox(List<FieldChoice> items, string selKey, string oppSelKey, ComboBox comboBox)
        {
            comboBox.Items.Clear();
            FieldChoice sel = null;
            foreach (var item in items)
            {
                if (!item.Key.Equals(oppSelKey))
                {
                    comboBox.Items.Add(item);
                }

                if (item.Key.Equals(selKey))
                {
                    sel = item;
                }

            }

            if (sel != null)
            {
                comboBox.SelectedItem = sel;
            }
            else
            {
                comboBox.SelectedIndex = 0;
            }

        }


        /// <summary>
        ///     The selected marker.
        /// </summary>
        private string Net2MarkerField = StringTables.StringPool.GetString5();


        /// <summary>
        ///     The selected key.
        /// </summary>
        private string Net2Key = StringTables.StringPool.GetString5();


        /// <summary>
        ///     Sets the synchronize in groups state.
        /// </summary>
        /// <param name="sync">if set to <c>true</c> [synchronize].</param>
        private void SetAdGroupsState(bool sync)
        {
            checkBoxAdGroups.Checked = sync;
        }


        /// <summary>
        ///     Gets the synchronize in groups state.
        /// </summary>
        private bool GetAdGroupsState()
        {
            return checkBoxAdGroups.Checked;
        }

        /// <summary>
        ///     Sets the state of the ignore department.
        /// </summary>
        /// <param name="sync">if set to <c>true</c> [synchronize].</param>
        private void SetIgnoreDepartmentState(bool sync)
        {
            checkBoxIgnoreDepartment.Checked = sync;
        }


        /// <summary>
        ///     Gets the state of the ignore department.
        /// </summary>
        private bool GetIgnoreDepartmentState()
        {
            return checkBoxIgnoreDepartment.Checked;
        }


        /// <summary>
        ///     Sets the department name field
        /// </summary>
        /// <param name="name">The name.</param>
        private void SetDepartmentNameField(string name)
        {
            textBoxDepartment.Text = name;
        }


        /// <summary>
        ///     Gets the department name.
        /// </summary>
        private string GetDepartmentName()
        {
            return textBoxDepartment.Text;
        }



        /// <summary>
        ///     Obtains the synchronize photos state.
        /// </summary>
        /// <returns></returns>
        private bool GetSyncPhotosState()
        {
            return this.checkBoxSyncPhotos.Checked;
        }


        /// <summary>
        ///     Gets the selected key.
        /// </summary>
        private string GetSystemKeyFromCombo() 
        {
            var key = (FieldChoice)comboBoxNet2Key.SelectedItem;
            if (key != null)
            {
                this.Net2Key = key.Key;
            }
            return this.Net2Key;
        }


        /// <summary>
        ///     Sets the selected key.
        /// </summary>
		private void SetSystemKeyToCombo(string selKey)
        {
            this.Net2Key = selKey;

            int idx = IndexOfFieldKey(this.comboBoxNet2Key, selKey);

            if (idx >= 0)
            {
                this.comboBoxNet2Key.SelectedIndex = idx;
            }
        }


        /// <summary>
        ///     Gets the selected marker field.
        /// </summary>
        /// <returns></returns>
		private string GetSystemMarkerFieldFromCombo()
        {
            var markerField = (FieldChoice)comboBoxMarkerField.SelectedItem;
            if (markerField != null)
            {
                this.Net2MarkerField = markerField.Key;
            }
            return this.Net2MarkerField;
        }


        /// <summary>
        ///     Sets the selected marker field.
        /// </summary>
		private void SetSystemMarkerFieldToCombo(string selMarker)
        {
            this.Net2MarkerField = selMarker;

            int idx = IndexOfFieldKey(this.comboBoxMarkerField, selMarker);

            if (idx >= 0)
            {
                this.comboBoxMarkerField.SelectedIndex = idx;
            }
        }


        /// <summary>
        ///     Finds the index of the field choice with the given key.
        /// </summary>
        private static int IndexOfFieldKey(ComboBox comboBox, string key)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                var item = comboBox.Items[i] as FieldChoice;
                if (item != null && Equals(item.Key, key))
                {
                    return i;
                }
            }
            return -1;
        }


        /// <summary>
        ///     Gets the system user data.
        /// </summary>
		private List<FieldChoice> GetNet2KeyItems()
        {
            return this.netToADKeyItems;
        }


        /// <summary>
        ///     Sets the list of available system user data.
        /// </summary>
		private void SetNet2KeyItems(List<FieldChoice> items)
        {
            this.netToADKeyItems = items;
            this.SetAvailableItemsToComboBox(this.netToADKeyItems, this.Net2Key, this.Net2MarkerField, this.comboBoxNet2Key);
        }


        /// <summary>
        ///     Gets the system marker fields.
        /// </summary>
		private List<FieldChoice> GetNet2MarkerFieldItems()
        {
            return this.netToADMarkerFieldItems;
        }


        /// <summary>
        ///     Sets the list of available system user marker fields.
        /// </summary>
		private void SetNet2MarkerFieldItems(List<FieldChoice> items)
        {
            this.netToADMarkerFieldItems = items;
            this.SetAvailableItemsToComboBox(this.netToADMarkerFieldItems, this.Net2MarkerField, this.Net2Key, this.comboBoxMarkerField);
        }

        #endregion
        #region Eventhandling

        /// <summary>
        ///     Occurs when the settings changed.
        /// </summary>
        public event EventHandler SettingsChanged;
        

        /// <summary>
        ///     Object selected in the combo box.
        /// </summary>
        private void ComboBoxSelectionChanged(object sender, EventArgs e)
        {
            if (sender == this.comboBoxNet2Key)
            {
                this.SetAvailableItemsToComboBox(this.netToADKeyItems, this.GetSystemKeyFromCombo(), this.GetSystemMarkerFieldFromCombo(), this.comboBoxNet2Key);
            }
            else
            {
                this.SetAvailableItemsToComboBox(this.netToADMarkerFieldItems, this.GetSystemMarkerFieldFromCombo(), this.GetSystemKeyFromCombo(), this.comboBoxMarkerField);
            }
        }


        /// <summary>
        ///     Checkbox for group synchronisation is selected or not.
        /// </summary>
        private void CheckBoxAdGroups(object sender, EventArgs e)
        {
            if (checkBoxAdGroups.Checked)
            {
                textBoxDepartment.Enabled = false;
                comboBoxAdKey.Enabled = false;

                if (comboBoxAdKey.Items.Count > 0)
                {
                    this.comboBoxAdKey.SelectedIndex = 0;
                }
            }
            else
            {
                this.textBoxDepartment.Enabled = true;
                comboBoxAdKey.Enabled = true;
            }

            if (SettingsChanged != null)
            {
                SettingsChanged(this, EventArgs.Empty);
            }
        }


        /// <summary>
        ///     Comboboxselection for department changed
        /// </summary>
        private void comboBoxAdKey_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.textBoxDepartment.Enabled = comboBoxAdKey.SelectedIndex == 0 && !checkBoxAdGroups.Checked;
            
            if (SettingsChanged != null)
            {
                SettingsChanged(this, EventArgs.Empty);
            }
        }


        /// <summary>
        ///     Textbox for department field leaved.
        /// </summary>
        private void TextBoxDepartmentLeaved(object sender, EventArgs e)
        {
            if (SettingsChanged != null)
            {
                SettingsChanged(this, EventArgs.Empty);
            }
        }


        /// <summary>
        ///     Checkbox for sync photos checked
        /// </summary>
        private void CheckBoxSyncPhotos(object sender, EventArgs e)
        {
            labelSyncPhotos.Enabled = checkBoxSyncPhotos.Checked;
            labelPhotoAttribute.Enabled = checkBoxSyncPhotos.Checked;
            comboBoxPhotoAttribute.Enabled = checkBoxSyncPhotos.Checked;
        }
        #endregion
        #region InitializeComponent


        /// <summary>
        ///     Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        ///     Initializes the components.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxSyncHandling = new System.Windows.Forms.GroupBox();
            this.comboBoxMarkerField = new System.Windows.Forms.ComboBox();
            this.labelNet2SyncMarkerField = new System.Windows.Forms.Label();
            this.labelNet2ADKey = new System.Windows.Forms.Label();
            this.comboBoxNet2Key = new System.Windows.Forms.ComboBox();
            this.labelSAMIsAlwaysKey = new System.Windows.Forms.Label();
            this.labelSyncSettings = new System.Windows.Forms.Label();
            this.groupBoxNet2UserHandling = new System.Windows.Forms.GroupBox();
            this.labelUseDepADAttribute = new System.Windows.Forms.Label();
            this.comboBoxAdKey = new System.Windows.Forms.ComboBox();
            this.checkBoxIgnoreDepartment = new System.Windows.Forms.CheckBox();
            this.labelIgnoreDepartment = new System.Windows.Forms.Label();
            this.textBoxDepartment = new System.Windows.Forms.TextBox();
            this.labelDepartment = new System.Windows.Forms.Label();
            this.checkBoxAdGroups = new System.Windows.Forms.CheckBox();
            this.labelAdGroups = new System.Windows.Forms.Label();
            this.groupBoxPhotoSync = new System.Windows.Forms.GroupBox();
            this.labelSyncPhotos = new System.Windows.Forms.Label();
            this.checkBoxSyncPhotos = new System.Windows.Forms.CheckBox();
            this.labelPhotoAttribute = new System.Windows.Forms.Label();
            this.comboBoxPhotoAttribute = new System.Windows.Forms.ComboBox();
            this.groupBoxSyncHandling.SuspendLayout();
            this.groupBoxNet2UserHandling.SuspendLayout();
            this.groupBoxPhotoSync.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxSyncHandling
            // 
            this.groupBoxSyncHandling.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBoxSyncHandling.Controls.Add(this.comboBoxMarkerField);
            this.groupBoxSyncHandling.Controls.Add(this.labelNet2SyncMarkerField);
            this.groupBoxSyncHandling.Controls.Add(this.labelNet2ADKey);
            this.groupBoxSyncHandling.Controls.Add(this.comboBoxNet2Key);
            this.groupBoxSyncHandling.Controls.Add(this.labelSAMIsAlwaysKey);
            this.groupBoxSyncHandling.Location = new System.Drawing.Point(19, 48);
            this.groupBoxSyncHandling.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxSyncHandling.Name = "groupBoxSyncHandling";
            this.groupBoxSyncHandling.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxSyncHandling.Size = new System.Drawing.Size(537, 116);
            this.groupBoxSyncHandling.TabIndex = 60;
            this.groupBoxSyncHandling.TabStop = false;
            this.groupBoxSyncHandling.Text = "gbxBasicSyncConfig";
            // 
            // comboBoxMarkerField
            // 
            this.comboBoxMarkerField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxMarkerField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMarkerField.FormattingEnabled = true;
            this.comboBoxMarkerField.Location = new System.Drawing.Point(290, 81);
            this.comboBoxMarkerField.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxMarkerField.Name = "comboBoxMarkerField";
            this.comboBoxMarkerField.Size = new System.Drawing.Size(240, 27);
            this.comboBoxMarkerField.TabIndex = 45;
            this.comboBoxMarkerField.Enter += new System.EventHandler(this.ComboBoxSelectionChanged);
            // 
            // labelNet2SyncMarkerField
            // 
            this.labelNet2SyncMarkerField.AutoSize = true;
            this.labelNet2SyncMarkerField.Location = new System.Drawing.Point(8, 84);
            this.labelNet2SyncMarkerField.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelNet2SyncMarkerField.Name = "labelNet2SyncMarkerField";
            this.labelNet2SyncMarkerField.Size = new System.Drawing.Size(165, 19);
            this.labelNet2SyncMarkerField.TabIndex = 44;
            this.labelNet2SyncMarkerField.Text = "lblNet2SyncMarkerField";
            // 
            // labelNet2ADKey
            // 
            this.labelNet2ADKey.AutoSize = true;
            this.labelNet2ADKey.Location = new System.Drawing.Point(8, 51);
            this.labelNet2ADKey.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelNet2ADKey.Name = "labelNet2ADKey";
            this.labelNet2ADKey.Size = new System.Drawing.Size(213, 19);
            this.labelNet2ADKey.TabIndex = 42;
            this.labelNet2ADKey.Text = "lblNet2ADKeyFieldForSynchronization";
            // 
            // comboBoxNet2Key
            // 
            this.comboBoxNet2Key.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxNet2Key.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNet2Key.FormattingEnabled = true;
            this.comboBoxNet2Key.Location = new System.Drawing.Point(290, 48);
            this.comboBoxNet2Key.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxNet2Key.Name = "comboBoxNet2Key";
            this.comboBoxNet2Key.Size = new System.Drawing.Size(240, 27);
            this.comboBoxNet2Key.TabIndex = 41;
            this.comboBoxNet2Key.Enter += new System.EventHandler(this.ComboBoxSelectionChanged);
            // 
            // labelSAMIsAlwaysKey
            // 
            this.labelSAMIsAlwaysKey.AutoSize = true;
            this.labelSAMIsAlwaysKey.Location = new System.Drawing.Point(8, 23);
            this.labelSAMIsAlwaysKey.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSAMIsAlwaysKey.Name = "labelSAMIsAlwaysKey";
            this.labelSAMIsAlwaysKey.Size = new System.Drawing.Size(475, 19);
            this.labelSAMIsAlwaysKey.TabIndex = 39;
            this.labelSAMIsAlwaysKey.Text = "chbSAMKeyIsAlwaysTheKey - Correctly set Manager Key to AD Key";
            // 
            // labelSyncSettings
            // 
            this.labelSyncSettings.AutoSize = true;
            this.labelSyncSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSyncSettings.Location = new System.Drawing.Point(12, 4);
            this.labelSyncSettings.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSyncSettings.Name = "labelSyncSettings";
            this.labelSyncSettings.Size = new System.Drawing.Size(333, 42);
            this.labelSyncSettings.TabIndex = 61;
            this.labelSyncSettings.Text = "lblSyncSettings";
            // 
            // groupBoxNet2UserHandling
            // 
            this.groupBoxNet2UserHandling.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBoxNet2UserHandling.Controls.Add(this.labelUseDepADAttribute);
            this.groupBoxNet2UserHandling.Controls.Add(this.comboBoxAdKey);
            this.groupBoxNet2UserHandling.Controls.Add(this.checkBoxIgnoreDepartment);
            this.groupBoxNet2UserHandling.Controls.Add(this.labelIgnoreDepartment);
            this.groupBoxNet2UserHandling.Controls.Add(this.textBoxDepartment);
            this.groupBoxNet2UserHandling.Controls.Add(this.labelDepartment);
            this.groupBoxNet2UserHandling.Controls.Add(this.checkBoxAdGroups);
            this.groupBoxNet2UserHandling.Controls.Add(this.labelAdGroups);
            this.groupBoxNet2UserHandling.Location = new System.Drawing.Point(19, 250);
            this.groupBoxNet2UserHandling.Name = "groupBoxNet2UserHandling";
            this.groupBoxNet2UserHandling.Size = new System.Drawing.Size(537, 135);
            this.groupBoxNet2UserHandling.TabIndex = 65;
            this.groupBoxNet2UserHandling.TabStop = false;
            this.groupBoxNet2UserHandling.Text = "gbxNet2UserHandling";
            // 
            // labelUseDepADAttribute
            // 
            this.labelUseDepADAttribute.AutoSize = true;
            this.labelUseDepADAttribute.Location = new System.Drawing.Point(8, 71);
            this.labelUseDepADAttribute.Name = "labelUseDepADAttribute";
            this.labelUseDepADAttribute.Size = new System.Drawing.Size(117, 19);
            this.labelUseDepADAttribute.TabIndex = 45;
            this.labelUseDepADAttribute.Text = "lblUseADAttribut";
            // 
            // comboBoxAdKey
            // 
            this.comboBoxAdKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxAdKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAdKey.FormattingEnabled = true;
            this.comboBoxAdKey.Location = new System.Drawing.Point(290, 68);
            this.comboBoxAdKey.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxAdKey.Name = "comboBoxAdKey";
            this.comboBoxAdKey.Size = new System.Drawing.Size(240, 27);
            this.comboBoxAdKey.TabIndex = 44;
            this.comboBoxAdKey.SelectedIndexChanged += new System.EventHandler(this.comboBoxAdKey_SelectedIndexChanged);
            // 
            // checkBoxIgnoreDepartment
            // 
            this.checkBoxIgnoreDepartment.AutoSize = true;
            this.checkBoxIgnoreDepartment.Location = new System.Drawing.Point(515, 24);
            this.checkBoxIgnoreDepartment.Name = "checkBoxIgnoreDepartment";
            this.checkBoxIgnoreDepartment.Size = new System.Drawing.Size(15, 14);
            this.checkBoxIgnoreDepartment.TabIndex = 5;
            this.checkBoxIgnoreDepartment.UseVisualStyleBackColor = true;
            // 
            // labelIgnoreDepartment
            // 
            this.labelIgnoreDepartment.AutoSize = true;
            this.labelIgnoreDepartment.Location = new System.Drawing.Point(8, 21);
            this.labelIgnoreDepartment.Name = "labelIgnoreDepartment";
            this.labelIgnoreDepartment.Size = new System.Drawing.Size(438, 19);
            this.labelIgnoreDepartment.TabIndex = 4;
            this.labelIgnoreDepartment.Text = "chbIgnoreUsersDepartment - Ad Department is handled manually";
            // 
            // textBoxDepartment
            // 
            this.textBoxDepartment.Location = new System.Drawing.Point(290, 100);
            this.textBoxDepartment.Name = "textBoxDepartment";
            this.textBoxDepartment.Size = new System.Drawing.Size(240, 27);
            this.textBoxDepartment.TabIndex = 3;
            this.textBoxDepartment.Leave += new System.EventHandler(this.TextBoxDepartmentLeaved);
            // 
            // labelDepartment
            // 
            this.labelDepartment.AutoSize = true;
            this.labelDepartment.Location = new System.Drawing.Point(8, 103);
            this.labelDepartment.Name = "labelDepartment";
            this.labelDepartment.Size = new System.Drawing.Size(209, 19);
            this.labelDepartment.TabIndex = 2;
            this.labelDepartment.Text = "lblUseOrCreateDepartment";
            // 
            // checkBoxAdGroups
            // 
            this.checkBoxAdGroups.AutoSize = true;
            this.checkBoxAdGroups.Location = new System.Drawing.Point(515, 47);
            this.checkBoxAdGroups.Name = "checkBoxAdGroups";
            this.checkBoxAdGroups.Size = new System.Drawing.Size(15, 14);
            this.checkBoxAdGroups.TabIndex = 1;
            this.checkBoxAdGroups.UseVisualStyleBackColor = true;
            this.checkBoxAdGroups.CheckedChanged += new System.EventHandler(this.CheckBoxAdGroups);
            // 
            // labelAdGroups
            // 
            this.labelAdGroups.AutoSize = true;
            this.labelAdGroups.Location = new System.Drawing.Point(8, 44);
            this.labelAdGroups.Name = "labelAdGroups";
            this.labelAdGroups.Size = new System.Drawing.Size(458, 19);
            this.labelAdGroups.TabIndex = 0;
            this.labelAdGroups.Text = "lblPlaceUsersInAdGroupNamedAfter";
            // 
            // groupBoxPhotoSync
            // 
            this.groupBoxPhotoSync.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.groupBoxPhotoSync.Controls.Add(this.labelSyncPhotos);
            this.groupBoxPhotoSync.Controls.Add(this.checkBoxSyncPhotos);
            this.groupBoxPhotoSync.Controls.Add(this.labelPhotoAttribute);
            this.groupBoxPhotoSync.Controls.Add(this.comboBoxPhotoAttribute);
            this.groupBoxPhotoSync.Location = new System.Drawing.Point(19, 166);
            this.groupBoxPhotoSync.Name = "groupBoxPhotoSync";
            this.groupBoxPhotoSync.Size = new System.Drawing.Size(537, 83);
            this.groupBoxPhotoSync.TabIndex = 66;
            this.groupBoxPhotoSync.TabStop = false;
            this.groupBoxPhotoSync.Text = "gbxPhotoSynchronization";
            // 
            // labelSyncPhotos
            // 
            this.labelSyncPhotos.AutoSize = true;
            this.labelSyncPhotos.Location = new System.Drawing.Point(8, 24);
            this.labelSyncPhotos.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelSyncPhotos.Name = "labelSyncPhotos";
            this.labelSyncPhotos.Size = new System.Drawing.Size(246, 19);
            this.labelSyncPhotos.TabIndex = 46;
            this.labelSyncPhotos.Text = "lblActivateSyncPhotosWithNet2Source";
            // 
            // checkBoxSyncPhotos
            // 
            this.checkBoxSyncPhotos.AutoSize = true;
            this.checkBoxSyncPhotos.Location = new System.Drawing.Point(515, 27);
            this.checkBoxSyncPhotos.Name = "checkBoxSyncPhotos";
            this.checkBoxSyncPhotos.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSyncPhotos.TabIndex = 45;
            this.checkBoxSyncPhotos.UseVisualStyleBackColor = true;
            this.checkBoxSyncPhotos.CheckedChanged += new System.EventHandler(this.CheckBoxSyncPhotos);
            // 
            // labelPhotoAttribute
            // 
            this.labelPhotoAttribute.AutoSize = true;
            this.labelPhotoAttribute.Location = new System.Drawing.Point(8, 51);
            this.labelPhotoAttribute.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelPhotoAttribute.Name = "labelPhotoAttribute";
            this.labelPhotoAttribute.Size = new System.Drawing.Size(133, 19);
            this.labelPhotoAttribute.TabIndex = 44;
            this.labelPhotoAttribute.Text = "lblPhotoAttribute";
            // 
            // comboBoxPhotoAttribute
            // 
            this.comboBoxPhotoAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxPhotoAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPhotoAttribute.FormattingEnabled = true;
            this.comboBoxPhotoAttribute.Location = new System.Drawing.Point(290, 48);
            this.comboBoxPhotoAttribute.Margin = new System.Windows.Forms.Padding(4);
            this.comboBoxPhotoAttribute.Name = "comboBoxPhotoAttribute";
            this.comboBoxPhotoAttribute.Size = new System.Drawing.Size(240, 27);
            this.comboBoxPhotoAttribute.TabIndex = 43;
            // 
            // ADSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxPhotoSync);
            this.Controls.Add(this.groupBoxNet2UserHandling);
            this.Controls.Add(this.labelSyncSettings);
            this.Controls.Add(this.groupBoxSyncHandling);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ADSettingsView";
            this.Size = new System.Drawing.Size(574, 388);
            this.groupBoxSyncHandling.ResumeLayout(false);
            this.groupBoxSyncHandling.PerformLayout();
            this.groupBoxNet2UserHandling.ResumeLayout(false);
            this.groupBoxNet2UserHandling.PerformLayout();
            this.groupBoxPhotoSync.ResumeLayout(false);
            this.groupBoxPhotoSync.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private System.ComponentModel.IContainer components = null;
        System.Windows.Forms.GroupBox groupBoxSyncHandling;
        System.Windows.Forms.Label labelNet2SyncMarkerField;
        System.Windows.Forms.Label labelNet2ADKey;
        System.Windows.Forms.ComboBox comboBoxNet2Key;
        System.Windows.Forms.ComboBox comboBoxMarkerField;
        System.Windows.Forms.Label labelSAMIsAlwaysKey;
        System.Windows.Forms.Label labelSyncSettings;
        System.Windows.Forms.GroupBox groupBoxNet2UserHandling;
        System.Windows.Forms.TextBox textBoxDepartment;
        System.Windows.Forms.Label labelDepartment;
        System.Windows.Forms.CheckBox checkBoxAdGroups;
        System.Windows.Forms.Label labelAdGroups;
        System.Windows.Forms.CheckBox checkBoxIgnoreDepartment;
        System.Windows.Forms.Label labelIgnoreDepartment;
        System.Windows.Forms.GroupBox groupBoxPhotoSync;
        System.Windows.Forms.Label labelSyncPhotos;
        System.Windows.Forms.CheckBox checkBoxSyncPhotos;
        System.Windows.Forms.Label labelPhotoAttribute;
        System.Windows.Forms.ComboBox comboBoxPhotoAttribute;
        System.Windows.Forms.Label labelUseDepADAttribute;
        System.Windows.Forms.ComboBox comboBoxAdKey;
        #endregion
    }
}
