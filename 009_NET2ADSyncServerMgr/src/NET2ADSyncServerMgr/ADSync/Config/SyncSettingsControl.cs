using FieldChoice = App.Admin.TextItem;

namespace ADSync.Config
{
    /// <summary>
    ///     SyncSettingsControl for Active Directory sync handling
    /// </summary>
	public partial class SyncSettingsControl : System.Windows.Forms.UserControl
    {
        #region Properties


        /// <summary>
        ///     Gets or sets the AD attribute used for the department.
        /// </summary>
		public string Department
		{
			get { return this.GetAdKeyFromCombo(); }
			// Kept even if not listed, and returned while nothing is selected.
			set { this.SetAdKeyToCombo(value); }
		}


        /// <summary>
        ///     Gets or sets the selected key.
        /// </summary>
		public string AdKeyField
		{
			get { return this.GetSystemKeyFromCombo(); }
			set { this.SetSystemKeyToCombo(value); }
		}


        /// <summary>
        ///     Gets or sets the selected marker field.
        /// </summary>
		public string MarkerField
		{
			get { return this.GetSystemMarkerFieldFromCombo(); }
			set { this.SetSystemMarkerFieldToCombo(value); }
		}


        /// <summary>
        ///     Gets or sets the available key fields.
        /// </summary>
		public System.Collections.Generic.List<FieldChoice> AdKeyOptions
		{
			get { return this.GetNet2KeyItems(); }
			// Leaves out the entry whose key equals MarkerField and selects AdKeyField, else the
			// first entry. Set both fields before the lists so the choices stay distinct.
			set { this.SetNet2KeyItems(value); }
		}


        /// <summary>
        ///     Gets or sets the available marker fields.
        /// </summary>
		public System.Collections.Generic.List<FieldChoice> MarkerFieldOptions
		{
			get { return this.GetNet2MarkerFieldItems(); }
			// Leaves out the AdKeyField entry and selects MarkerField, else the first entry.
			set { this.SetNet2MarkerFieldItems(value); }
		}


        /// <summary>
        ///     Sets the available department attributes.
        /// </summary>
		public System.Collections.Generic.List<string> DepartmentOptions
		{
			// Replaces the entries and reselects a Department set earlier.
			set { this.SetAvailableAdKeysToComboBox(value); }
		}


        /// <summary>
        ///     Gets or sets the department name.
        /// </summary>
		public string DepartmentText
		{
			get { return this.GetDepartmentName(); }
			set { this.SetDepartmentNameField(value); }
		}


        /// <summary>
        ///     Gets or sets the synchronize ad groups.
        /// </summary>
        public bool GroupToDepartment
        {
            get { return GetAdGroupsState(); }
            set { SetAdGroupsState(value); }
        }


        /// <summary>
        ///     Gets or sets whether the users department is ignored.
        /// </summary>
        public bool IgnoreUsersDepartment
        {
            get { return GetIgnoreDepartmentState(); }
            set { SetIgnoreDepartmentState(value); }
        }

        /// <summary>
        ///     Gets or sets the synchronize photos.
        /// </summary>
        public bool PhotoSyncEnabled
        {
            get { return GetSyncPhotosState(); }
            // Runs the handler directly because CheckedChanged does not fire when the state is
            // unchanged.
            set { SetSyncPhotosState(value); }
        }


        /// <summary>
        ///     Gets or sets the photo attribute.
        /// </summary>
        public string PhotoAttribute
        {
            get { return GetPhotoAttribute(); }
            set { SetPhotoAttribute(value); }
        }


        /// <summary>
        ///     Sets the available photo attributes.
        /// </summary>
        public System.Collections.Generic.List<string> PhotoAttributeOptions
        {
            // Unless PhotoAttribute was set first, the first entry is selected, so the list must
            // not be empty.
            set { SetAvailablePhotoAttributes(value); }
        }
        #endregion
    }
}
