/*
 * Dialog in which the user picks where a department value comes from: the access level, a fixed
 * name from a list, or an Azure attribute taken from one of three combo boxes (application
 * extension attribute, user attribute, schema extension). The caller assigns the lists and current
 * choices through the public properties before showing it. On Load, each Azure combo is filled
 * with a "not used" pseudo item at index 0 followed by the supplied items, _formIsReady is set and
 * the current mode is reapplied. The mode radio buttons call EnableAppliButton, which enables only
 * the group boxes that mode uses and decides whether OK is enabled. The shared Add handler turns
 * whichever combo is past its pseudo item into an AttrPropertyExtension, shown in lblSelDepAttr,
 * and the caller reads AttributeMode, FixedDepartmentName and SelectedAttribute back afterwards.
 */
using Net2AzureSyncServerMgr.DAOs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AzureADXS.AzureDAOs;
using Net2AzureSyncServerMgr.Resources;
using AzureSyncGui;
using DepartmentSourceType = AccessService.SyncState;

namespace AccessOptions
{

    /// <summary>
    /// Mode values map to the radio buttons as follows: Idle and Running to the access level,
    /// Completed to the fixed department name, and Faulted to the Azure attribute.
    /// </summary>
    public class DepartmentSelectionForm : Form
    {
        /// <summary>
        /// Starts in the access level mode until the caller sets AttributeMode.
        /// </summary>
        private DepartmentSourceType _selectedDepartmentSourceType = DepartmentSourceType.Running;
        private AttrPropertyExtension _selDepAttribute = null;
        /// <summary>
        /// False until InitializeLists has filled the combos. While it is false, EnableAppliButton
        /// does nothing, so a mode set before Load only records the mode and checks its radio.
        /// </summary>
        private bool _formIsReady = false;
        private List<ApplicationExtensionAttribute> _departmentAppExtAttributes = null;
        private List<AzureApplicationIdAndName> _applicationsAndIds = null;
        private string _selFixedDepartmentName = string.Empty;
        private List<string> _fixedDepartments = null;
        private List<AzureUserAttributes> _departmentAzureUserAttributes = null;
        private List<SchemaExtension> _departmentSchemaExtensions = null;
        /// <summary>
        /// Radio buttons built for the selected schema extension's properties.
        /// SelectedSchemaExtensionPropValue and SelectDepartmentAttributeInGui read them.
        /// </summary>
        private List<RadioButton> _schemaExtensionsPropertyRBList = new List<RadioButton>();
        /// <summary>
        /// Radio buttons built for the selected user attribute's properties.
        /// SelectedUserAttributePropValue reads them.
        /// </summary>
        private List<RadioButton> _aadUserAttributeRBList = new List<RadioButton>();

        private IContainer components = null;
        private GroupBox gbMainDepSource;
        private PictureBox pbxHeader;
        private Button btnOK;
        private Panel pnlMain;
        private SplitContainer splitContainer;
        private GroupBox gbxNet2;
        private GroupBox gbxDepartmentSourceType;
        private Label lblDepartmentSourceTypeBg;
        private GroupBox gbxSelectedDepartmentAttr;
        private Label lblSelectedDepartmentAttrBg;
        private GroupBox gbxDepartmentName;
        private Label lblDepartmentNameBg;
        private GroupBox gbxAzureAttributes;
        private Button btnCancel;
        private PictureBox pbxLogo;
        private RadioButton rbtnUseAzureUserAttribute;
        private RadioButton rbtnUseFixedDeprtName;
        private RadioButton rbtnUseAccessLevel;
        private ComboBox cbxFixedDepartmentName;
        private Label lblUseAzureAttribute;
        private Label lblUseFixedDepartmentName;
        private Label lblUseAccessLevelName;
        private Label lblSelDepAttr;
        private GroupBox gbxDepAppAttrRel;
        private Label lblApplication;
        private ComboBox cbxDepAppAttr;
        private ComboBox cbxApplication;
        private Label lblDepAppAttr;
        private Button btnAddAppAttr;
        private TableLayoutPanel tlpAzureAttributes;
        private GroupBox gbxSchemaExtensions;
        private Label lblSchemaExtProp;
        private Panel schemaExtensionsPropertiesGb;
        private Panel schemaExtensionsPropertiesPnl;
        private Button btnEditSchemaExtProp;
        private ComboBox cbxSchemaExtensions;
        private GroupBox gbxUserAttr;
        private Label lblUserAttrProp;
        private Panel userAttrPropertiesGb;
        private Panel userAttrPropertiesPnl;
        private ComboBox cbxUserAttrs;
        private Button btnEditUaPropName;

        /// <summary>
        /// Raised with the chosen application's id each time cbxApplication's selection changes,
        /// including when a reload selects the pseudo item.
        /// </summary>
        public event NotificationHandler ApplicationSelected;

        public DepartmentSelectionForm()
        {
            // InitializeComponent must run first because MyInitializeComponent writes to the
            // controls it creates.
            InitializeComponent();
            MyInitializeComponent();
        }

        /// <summary>
        /// Applies the localized Generic_lang texts. lblUserAttrProp, lblApplication, lblDepAppAttr
        /// and the three Add buttons keep the literal texts set in InitializeComponent.
        /// </summary>
        private void MyInitializeComponent()
        {
            Text = Generic_lang.azureDepSelForm;
            gbMainDepSource.Text = Generic_lang.gbMainDepSource;
            gbxNet2.Text = Generic_lang.gbxNet2;
            gbxDepartmentSourceType.Text = Generic_lang.gbxDepartmentSourceType;
            lblUseAccessLevelName.Text = Generic_lang.lblUseAccessLevelName;
            lblUseFixedDepartmentName.Text = Generic_lang.lblUseFixedDepartmentName;
            lblUseAzureAttribute.Text = Generic_lang.lblUseAzureAttribute;
            gbxDepartmentName.Text = Generic_lang.gbxDepartmentName;
            gbxSelectedDepartmentAttr.Text = Generic_lang.gbxSelectedDepartmentAttr;
            lblSelDepAttr.Text = Generic_lang.notUsed;
            gbxAzureAttributes.Text = Generic_lang.gbxAzureAttributes;
            gbxUserAttr.Text = Generic_lang.lblUserAttr;
            gbxSchemaExtensions.Text = Generic_lang.lblSchemaExtension;
            lblSchemaExtProp.Text = Generic_lang.lblExtensionProperty;
            btnOK.Text = Generic_lang.btnOK;
            btnCancel.Text = Generic_lang.btnCancel;
            gbxDepAppAttrRel.Text = Generic_lang.gbxAppAttrRel;
        }
        /// <summary>
        /// Selects _selFixedDepartmentName in the combo by a linear search. An empty or blank name
        /// selects the first entry instead, and an empty combo is left alone.
        /// </summary>
        private void SelectFixedDepartmentName()
        {
            if (cbxFixedDepartmentName.Items.Count > 0)
            {
                if (!string.IsNullOrWhiteSpace(_selFixedDepartmentName))
                {
                    int index = -1;
                    foreach (string element in cbxFixedDepartmentName.Items)
                    {
                        index++;
                        if (element.Equals(_selFixedDepartmentName))
                        {
                            break;
                        }
                    }
                    // The loop leaves index on the last item when nothing matches, so this second
                    // comparison stops a missing name from selecting that item. For example, items
                    // A and B with name C end with index 1; B differs from C, so the selection is
                    // unchanged.
                    if (index >= 0 && cbxFixedDepartmentName.Items[index].Equals(_selFixedDepartmentName))
                    {
                        // Setting SelectedIndex raises cbxDepartments_SelectedIndexChanged, which
                        // writes the name back and sets OK's state.
                        cbxFixedDepartmentName.SelectedIndex = index;
                    }
                }
                else
                {
                    // The handler then stores this first entry as _selFixedDepartmentName.
                    cbxFixedDepartmentName.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// Records the mode and checks the radio that belongs to it. When the radio was not yet
        /// checked, its CheckedChanged handler runs and overwrites the field, so AttributeMode set
        /// to Idle reads back as Running.
        /// </summary>
        private void SElectedDepartmentSourceTypeChanged(DepartmentSourceType sourceType)
        {
            _selectedDepartmentSourceType = sourceType;
            bool alreadyChecked = false;
            switch (sourceType)
            {
                case DepartmentSourceType.Idle:
                case DepartmentSourceType.Running:
                    alreadyChecked = rbtnUseAccessLevel.Checked;
                    rbtnUseAccessLevel.Checked = true;
                    break;
                case DepartmentSourceType.Completed:
                    alreadyChecked = rbtnUseFixedDeprtName.Checked;
                    rbtnUseFixedDeprtName.Checked = true;
                    break;
                case DepartmentSourceType.Faulted:
                    alreadyChecked = rbtnUseAzureUserAttribute.Checked;
                    rbtnUseAzureUserAttribute.Checked = true;
                    break;
            }
            // Checking an already checked radio raises no CheckedChanged, so without this direct
            // call the group boxes and OK would not be refreshed.
            if (alreadyChecked)
            {
                EnableAppliButton();
            }
        }
        /// <summary>
        /// First disables all three option group boxes, then re-enables the ones the current mode
        /// uses and recomputes OK. Does nothing before Load has set _formIsReady.
        /// </summary>
        private void EnableAppliButton()
        {
            if (_formIsReady)
            {
                gbxDepartmentName.Enabled = false;
                gbxSelectedDepartmentAttr.Enabled = false;
                gbxAzureAttributes.Enabled = false;
                switch (_selectedDepartmentSourceType)
                {
                    case DepartmentSourceType.Idle:
                    case DepartmentSourceType.Running:
                        SelectDepartmentAttributeInGui(null);
                        btnOK.Enabled = true;
                        break;
                    case DepartmentSourceType.Completed:
                        gbxDepartmentName.Enabled = true;
                        SelectDepartmentAttributeInGui(null);
                        // cbxFixedDepartmentName has no pseudo item, yet OK still requires an
                        // index of at least 1.
                        btnOK.Enabled = cbxFixedDepartmentName.SelectedIndex > 0;
                        break;
                    case DepartmentSourceType.Faulted:
                        gbxAzureAttributes.Enabled = true;
                        gbxSelectedDepartmentAttr.Enabled = true;
                        SelectDepartmentAttributeInGui(_selDepAttribute);
                        // OK is allowed when any of the three Azure combos is past its pseudo item
                        // at index 0.
                        btnOK.Enabled = cbxUserAttrs.SelectedIndex > 0 || cbxSchemaExtensions.SelectedIndex > 0 || cbxDepAppAttr.SelectedIndex > 0;
                        break;
                }
            }
        }
        /// <summary>
        /// Reselects the stored attribute in the combo matching its source, checked in this order:
        /// application attribute by ID, user attribute by Name, schema extension by ID. A null
        /// attribute or one with no match leaves the combos unchanged.
        /// </summary>
        private void SelectDepartmentAttributeInGui(AttrPropertyExtension attribute)
        {
            if (attribute == null)
            {
                return;
            }
            if (attribute.AppExtAttribute != null)
            {
                foreach (ApplicationExtensionAttribute appAttribute in cbxDepAppAttr.Items)
                {
                    if (appAttribute.ID.Equals(attribute.AppExtAttribute.ID))
                    {
                        cbxDepAppAttr.SelectedItem = appAttribute;
                        return;
                    }
                }
            }
            else if (attribute.UserAttribute != null)
            {
                foreach (AzureUserAttributes userAttribute in cbxUserAttrs.Items)
                {
                    if (userAttribute.Name.Equals(attribute.UserAttribute.Name))
                    {
                        // The stored property name is copied onto the combo item before it is
                        // selected. Selecting it rebuilds the property radios and checks the one
                        // equal to SelectedUAPropertyName.
                        if (userAttribute is AzureUserAttributesWithProperties)
                        {
                            (userAttribute as AzureUserAttributesWithProperties).SelectedUAPropertyName = (attribute.UserAttribute as AzureUserAttributesWithProperties).SelectedUAPropertyName;
                        }
                        cbxUserAttrs.SelectedItem = userAttribute;
                        return;
                    }
                }
            }
            else if (attribute.SchemaExtension != null)
            {
                foreach (SchemaExtension schemaExtension in cbxSchemaExtensions.Items)
                {
                    if (attribute.SchemaExtension.ID == schemaExtension.ID)
                    {
                        // Selecting the item rebuilds _schemaExtensionsPropertyRBList through
                        // cbxSchemaExtensions_SelectedIndexChanged, so the inner loop checks the
                        // fresh radios. The outer loop keeps scanning after a match.
                        cbxSchemaExtensions.SelectedItem = schemaExtension;
                        foreach (RadioButton propertyButton in _schemaExtensionsPropertyRBList)
                        {
                            if (attribute.SchemaExtension.SelectedPropertyName.Equals(propertyButton.Text))
                            {
                                propertyButton.Checked = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the combo items with the given list, which must not be null because ToArray is
        /// called on it. Afterwards the stored name is reselected if it is present.
        /// </summary>
        private void SetFixedDepartments(List<string> departments)
        {
            _fixedDepartments = departments;
            cbxFixedDepartmentName.Items.Clear();
            cbxFixedDepartmentName.Items.AddRange(departments.ToArray());
            SelectFixedDepartmentName();
        }
        /// <summary>
        /// Stores the attribute and shows its ToString in lblSelDepAttr, or the "not used" text for
        /// null.
        /// </summary>
        private void SetSelectedDepartmentAttribute(AttrPropertyExtension attribute)
        {
            _selDepAttribute = attribute;
            if (attribute == null)
            {
                lblSelDepAttr.Text = Generic_lang.notUsed;
                return;
            }
            lblSelDepAttr.Text = attribute.ToString();
        }
        /// <summary>
        /// Setting only updates the field and the label. The combos follow it only when
        /// EnableAppliButton runs in the Azure attribute mode.
        /// </summary>
        public AttrPropertyExtension SelectedAttribute
        {
            get
            {
                return _selDepAttribute;
            }
            set
            {
                SetSelectedDepartmentAttribute(value);
            }
        }
        /// <summary>
        /// Must be non-null by Load, because LoadApplicationIdentifierCb calls ToArray on it.
        /// </summary>
        public List<AzureApplicationIdAndName> Applications
        {
            private get
            {
                return _applicationsAndIds;
            }
            set
            {
                _applicationsAndIds = value;
            }
        }
        /// <summary>
        /// Assigning reloads cbxDepAppAttr immediately: pseudo item first, enabled only if real
        /// entries exist. The value must not be null.
        /// </summary>
        public List<ApplicationExtensionAttribute> ApplicationAttributes
        {
            private get
            {
                return _departmentAppExtAttributes;
            }
            set
            {
                _departmentAppExtAttributes = value;
                LoadApplicationAttributesCb();
            }
        }
        /// <summary>
        /// Must be non-null by Load, because LoadAadUserAttributesCbWithPseudoAttribute calls
        /// ToArray on it and the Add handler reloads from it.
        /// </summary>
        public List<AzureUserAttributes> UserAttributes
        {
            private get
            {
                return _departmentAzureUserAttributes;
            }
            set
            {
                _departmentAzureUserAttributes = value;
            }
        }
        /// <summary>
        /// Must be non-null by Load, because LoadSchemaExtensionsCb calls ToArray on it.
        /// </summary>
        public List<SchemaExtension> SchemaExtensions
        {
            private get
            {
                return _departmentSchemaExtensions;
            }
            set
            {
                _departmentSchemaExtensions = value;
            }
        }
        /// <summary>
        /// Setting checks the matching radio and refreshes the GUI through
        /// SElectedDepartmentSourceTypeChanged.
        /// </summary>
        public DepartmentSourceType AttributeMode
        {
            get
            {
                return _selectedDepartmentSourceType;
            }
            set
            {
                SElectedDepartmentSourceTypeChanged(value);
            }
        }
        /// <summary>
        /// Setting selects the name if the list is already loaded. Setting FixedDepartmentNames
        /// later reselects it as well.
        /// </summary>
        public string FixedDepartmentName
        {
            get
            {
                return _selFixedDepartmentName;
            }
            set
            {
                _selFixedDepartmentName = value;
                SelectFixedDepartmentName();
            }
        }
        public List<string> FixedDepartmentNames
        {
            get
            {
                return _fixedDepartments;
            }
            set
            {
                SetFixedDepartments(value);
            }
        }
        /// <summary>
        /// Run once from Load. The order matters: combos are filled first, then the ready flag is
        /// set, then the stored mode is reapplied so the group boxes and OK reflect it.
        /// </summary>
        private void InitializeLists()
        {
            LoadApplicationIdentifierCb();
            LoadAadUserAttributesCbWithPseudoAttribute();
            LoadSchemaExtensionsCb();
            // Restores the empty height of 2 pixels, the base that RefreshSchemaExtPropPanel grows
            // from.
            schemaExtensionsPropertiesPnl.Height = 2;
            // This must be set before the next call, or EnableAppliButton would return without
            // enabling any group box.
            _formIsReady = true;
            SElectedDepartmentSourceTypeChanged(_selectedDepartmentSourceType);
        }
        private void LoadApplicationIdentifierCb()
        {
            // Clearing resets SelectedIndex to -1, so setting it to 0 below raises
            // cbxApplication_SelectedIndexChanged and ApplicationSelected with the pseudo item's
            // id.
            cbxApplication.Items.Clear();
            AzureApplicationIdAndName notUsedApplication = new AzureApplicationIdAndName { displayName = Generic_lang.notUsed, id = Generic_lang.notUsedSquared };
            cbxApplication.Items.Add(notUsedApplication);
            cbxApplication.Items.AddRange(_applicationsAndIds.ToArray());
            cbxApplication.SelectedIndex = 0;
            // Left disabled when only the pseudo item is present.
            cbxApplication.Enabled = cbxApplication.Items.Count > 1;
        }
        private void LoadSchemaExtensionsCb()
        {
            cbxSchemaExtensions.Items.Clear();
            SchemaExtension notUsedExtension = new SchemaExtension(Generic_lang.notUsedSquared, Generic_lang.notUsed);
            cbxSchemaExtensions.Items.Add(notUsedExtension);
            cbxSchemaExtensions.Items.AddRange(_departmentSchemaExtensions.ToArray());
            // This raises cbxSchemaExtensions_SelectedIndexChanged, which empties the property
            // panel and disables OK and the schema Add button.
            cbxSchemaExtensions.SelectedIndex = 0;
        }
        private void LoadApplicationAttributesCb()
        {
            cbxDepAppAttr.Items.Clear();
            ApplicationExtensionAttribute notUsedAttribute = new ApplicationExtensionAttribute("extension_" + Generic_lang.notUsedSquared, Generic_lang.notUsed, null);
            cbxDepAppAttr.Items.Add(notUsedAttribute);
            cbxDepAppAttr.Items.AddRange(_departmentAppExtAttributes.ToArray());
            cbxDepAppAttr.SelectedIndex = 0;
            // Left disabled when only the pseudo item is present.
            cbxDepAppAttr.Enabled = cbxDepAppAttr.Items.Count > 1;
        }
        private void LoadAadUserAttributesCbWithPseudoAttribute()
        {
            cbxUserAttrs.Items.Clear();
            cbxUserAttrs.Items.Add(new AzureUserAttributes(Generic_lang.notUsedSquared));
            cbxUserAttrs.Items.AddRange(_departmentAzureUserAttributes.ToArray());
            // Raises cbxUserAttrs_SelectedIndexChanged, which empties the user attribute property
            // panel and disables OK.
            cbxUserAttrs.SelectedIndex = 0;
        }
        /// <summary>
        /// Same refill as LoadApplicationAttributesCb but leaves cbxDepAppAttr's Enabled state
        /// unchanged. The Add handler uses it to bring back an item that
        /// GetDepartmentAttributeFromGui removed.
        /// </summary>
        private void LoadAppAttrsCbDefaultWithPseudoAtributAndAataFromNet2()
        {
            cbxDepAppAttr.Items.Clear();
            ApplicationExtensionAttribute notUsedAttribute = new ApplicationExtensionAttribute("extension_" + Generic_lang.notUsedSquared, Generic_lang.notUsed, null);
            cbxDepAppAttr.Items.Add(notUsedAttribute);
            cbxDepAppAttr.Items.AddRange(_departmentAppExtAttributes.ToArray());
            cbxDepAppAttr.SelectedIndex = 0;
        }
        /// <summary>
        /// Enter handler that keeps the three Azure sources mutually exclusive. Entering the
        /// application or application attribute combo resets user attributes and schema extensions
        /// to their pseudo items. Entering either of those two resets the application pair and the
        /// other one. Each reset raises that combo's SelectedIndexChanged handler.
        /// </summary>
        private void DepAppAttrValueChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == cbxDepAppAttr || comboBox == cbxApplication)
            {
                cbxUserAttrs.SelectedIndex = 0;
                cbxSchemaExtensions.SelectedIndex = 0;
            }
            else
            {
                cbxApplication.SelectedIndex = 0;
                cbxDepAppAttr.SelectedIndex = 0;
                if (comboBox == cbxUserAttrs)
                {
                    cbxSchemaExtensions.SelectedIndex = 0;
                }
                else
                {
                    cbxUserAttrs.SelectedIndex = 0;
                }
            }
            // All Add buttons end up disabled, even when the entered combo already holds a real
            // item. The SelectedIndexChanged handlers enable them again on the next change.
            btnEditSchemaExtProp.Enabled = false;
            btnEditUaPropName.Enabled = false;
            btnAddAppAttr.Enabled = false;
        }
        /// <summary>
        /// A new schema extension has to be confirmed with Add before OK is allowed again.
        /// </summary>
        private void cbxSchemaExtensions_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshSchemaExtPropPanel();
            btnOK.Enabled = false;
            btnEditSchemaExtProp.Enabled = cbxSchemaExtensions.SelectedIndex > 0;
        }
        /// <summary>
        /// A newly chosen application attribute has to be confirmed with Add before OK is allowed
        /// again.
        /// </summary>
        private void cbxDepAppAttrs_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = false;
            btnAddAppAttr.Enabled = cbxDepAppAttr.SelectedIndex > 0;
        }
        /// <summary>
        /// Builds one radio per property of the selected schema extension, stacked 24 pixels apart.
        /// For three properties, tops are 1, 25 and 49 and the panel grows from 2 to 74. With the
        /// pseudo item selected, the panel is only emptied.
        /// </summary>
        private void RefreshSchemaExtPropPanel()
        {
            schemaExtensionsPropertiesPnl.Controls.Clear();
            schemaExtensionsPropertiesPnl.Height = 2;
            if (cbxSchemaExtensions.SelectedIndex > 0)
            {
                SchemaExtension schemaExtension = (SchemaExtension)cbxSchemaExtensions.SelectedItem; int top = 1;
                RadioButton firstButton = null;
                _schemaExtensionsPropertyRBList.Clear();
                foreach (string propertyName in schemaExtension.PropertyNames)
                {
                    RadioButton propertyButton = new RadioButton();
                    propertyButton.Text = propertyName;
                    propertyButton.Height = 23;
                    propertyButton.Left = 1;
                    propertyButton.Top = top;
                    propertyButton.Width = schemaExtensionsPropertiesPnl.Width - 2;
                    propertyButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    _schemaExtensionsPropertyRBList.Add(propertyButton);
                    schemaExtensionsPropertiesPnl.Controls.Add(propertyButton);
                    top = top + 24;
                    schemaExtensionsPropertiesPnl.Height = schemaExtensionsPropertiesPnl.Height + 24;
                    if (firstButton == null)
                    {
                        firstButton = propertyButton;
                    }
                }
                // The first property is preselected. Radios in the same panel exclude each other,
                // so at most one stays checked.
                if (firstButton != null)
                {
                    firstButton.Checked = true;
                }
            }
        }
        private void DepartmentSelectionForm_Load(object sender, EventArgs e)
        {
            InitializeLists();
            // OK is enabled here whatever the mode's own rule decided, until the next selection or
            // mode change.
            btnOK.Enabled = true;
        }
        /// <summary>
        /// Returns the text of the first checked property radio, or null when none is checked or
        /// the list is empty.
        /// </summary>
        private string SelectedSchemaExtensionPropValue()
        {
            foreach (RadioButton propertyButton in _schemaExtensionsPropertyRBList)
            {
                if (propertyButton.Checked)
                {
                    return propertyButton.Text;
                }
            }

            return null;
        }
        private string SelectedUserAttributePropValue()
        {
            foreach (RadioButton propertyButton in _aadUserAttributeRBList)
            {
                if (propertyButton.Checked)
                {
                    return propertyButton.Text;
                }
            }

            return null;
        }
        /// <summary>
        /// Builds the attribute from the first combo past its pseudo item, in the order application
        /// attribute, user attribute, schema extension. If none is, all three parts stay null.
        /// </summary>
        private AttrPropertyExtension GetDepartmentAttributeFromGui()
        {
            AttrPropertyExtension attribute = new AttrPropertyExtension();
            if (cbxDepAppAttr.SelectedIndex > 0)
            {
                ApplicationExtensionAttribute appAttribute = cbxDepAppAttr.SelectedItem as ApplicationExtensionAttribute;
                // Removing the taken item stops it from being added twice. The next Add click
                // reloads this combo from the full list.
                cbxDepAppAttr.Items.Remove(appAttribute);
                cbxDepAppAttr.SelectedIndex = 0;
                attribute.AppExtAttribute = appAttribute;
            }
            else if (cbxUserAttrs.SelectedIndex > 0)
            {
                AzureUserAttributes userAttribute = cbxUserAttrs.SelectedItem as AzureUserAttributes;
                // The checked property radio's text is written onto the user attribute object
                // itself before it leaves the combo.
                if (userAttribute is AzureUserAttributesWithProperties)
                {
                    ((userAttribute as AzureUserAttributesWithProperties)).SelectedUAPropertyName = SelectedUserAttributePropValue();
                }
                cbxUserAttrs.Items.Remove(userAttribute);
                cbxUserAttrs.SelectedIndex = 0;
                attribute.UserAttribute = userAttribute;
            }
            else if (cbxSchemaExtensions.SelectedIndex > 0)
            {
                // Schema extensions stay in their combo. The chosen property name is stored on the
                // SchemaExtension object itself.
                SchemaExtension schemaExtension = cbxSchemaExtensions.SelectedItem as SchemaExtension;
                schemaExtension.SelectedPropertyName = SelectedSchemaExtensionPropValue();
                attribute.SchemaExtension = schemaExtension;
            }
            return attribute;
        }
        /// <summary>
        /// Shared click handler of all three Add buttons. It replaces SelectedAttribute with the
        /// current GUI choice, then refills the combo the previous attribute was removed from. If X
        /// was the previous user attribute, it returns to cbxUserAttrs whatever was picked now.
        /// </summary>
        private void btnAddDepAppAttr_Click(object sender, EventArgs e)
        {
            AttrPropertyExtension previousAttribute = null;
            previousAttribute = SelectedAttribute;
            SelectedAttribute = GetDepartmentAttributeFromGui();
            // Only application and user attributes are removed by GetDepartmentAttributeFromGui,
            // so only those sources need a reload. A reload restores the whole caller-supplied
            // list.
            if (previousAttribute != null)
            {
                if (previousAttribute.AppExtAttribute != null)
                {
                    LoadAppAttrsCbDefaultWithPseudoAtributAndAataFromNet2();
                }
                else if (previousAttribute.UserAttribute != null)
                {
                    LoadAadUserAttributesCbWithPseudoAttribute();
                }
            }
            // The combo resets inside GetDepartmentAttributeFromGui disable OK, so it is
            // re-enabled here.
            btnOK.Enabled = true;
        }
        /// <summary>
        /// Both the radio being unchecked and the one being checked raise CheckedChanged. Only the
        /// checked one updates the mode and refreshes the GUI.
        /// </summary>
        private void rbtnSelectedDepartment_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                if (sender == rbtnUseFixedDeprtName)
                {
                    _selectedDepartmentSourceType = DepartmentSourceType.Completed;
                }
                else if (sender == rbtnUseAccessLevel)
                {
                    _selectedDepartmentSourceType = DepartmentSourceType.Running;
                }
                else if (sender == rbtnUseAzureUserAttribute)
                {
                    _selectedDepartmentSourceType = DepartmentSourceType.Faulted;
                }
                EnableAppliButton();
            }
        }
        /// <summary>
        /// Clicking a caption label checks its radio, which then raises
        /// rbtnSelectedDepartment_CheckedChanged.
        /// </summary>
        private void rbtnLables_Click(object sender, EventArgs e)
        {
            if (sender == lblUseAccessLevelName)
            {
                rbtnUseAccessLevel.Checked = true;
            }
            else if (sender == lblUseFixedDepartmentName)
            {
                rbtnUseFixedDeprtName.Checked = true;
            }
            else if (sender == lblUseAzureAttribute)
            {
                rbtnUseAzureUserAttribute.Checked = true;
            }
        }
        private void cbxDepartments_SelectedIndexChanged(object sender, EventArgs e)
        {
            // cbxFixedDepartmentName has no pseudo item, yet OK still requires an index of at
            // least 1. The stored name becomes null when nothing is selected.
            btnOK.Enabled = cbxFixedDepartmentName.SelectedIndex > 0;
            _selFixedDepartmentName = cbxFixedDepartmentName.SelectedItem as string;
        }

        /// <summary>
        /// At the pseudo item, the attribute combo returns to its first item, or -1 when empty, and
        /// its Add button is disabled. ApplicationSelected is raised on every change either way.
        /// </summary>
        private void cbxApplication_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxApplication.SelectedIndex == 0)
            {
                cbxDepAppAttr.SelectedIndex = cbxDepAppAttr.Items.Count > 0 ? 0 : -1;
                btnAddAppAttr.Enabled = false;
            }
            string application;
            AzureApplicationIdAndName selectedApplication = cbxApplication.SelectedItem as AzureApplicationIdAndName;
            // An empty string is sent when nothing is selected.
            application =   selectedApplication == null ? string.Empty : selectedApplication.id;
            ApplicationSelected?.Invoke(this, application);
        }
        /// <summary>
        /// Empties the user attribute property panel and its radio list and restores the 2 pixel
        /// base height.
        /// </summary>
        private void CleanUserAttrrPropsPnl()
        {
            userAttrPropertiesPnl.Controls.Clear();
            userAttrPropertiesPnl.Height = 2;
            _aadUserAttributeRBList.Clear();
        }
        /// <summary>
        /// Builds one radio per property name, 24 pixels apart starting at top 1. It checks the
        /// radio equal to SelectedUAPropertyName and scrolls the outer panel to it.
        /// </summary>
        private void AadUserAttributePropertiesPnlRefresh(AzureUserAttributesWithProperties userAttribute)
        {
            int top = 1;
            RadioButton selectedButton = null;
            foreach (string propertyName in userAttribute.UAPropertyNames)
            {
                var propertyButton = new RadioButton()
                {
                    Text = propertyName,
                    Height = 23,
                    Left = 1,
                    Top = top,
                    Width = userAttrPropertiesPnl.Width - 2,
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right
                };
                _aadUserAttributeRBList.Add(propertyButton);
                userAttrPropertiesPnl.Controls.Add(propertyButton);
                top = top + 24;
                userAttrPropertiesPnl.Height = userAttrPropertiesPnl.Height + 24;
                if (propertyName.Equals(userAttribute.SelectedUAPropertyName))
                {
                    selectedButton = propertyButton;
                }
            }
            // When no property matches, no radio is checked and SelectedUserAttributePropValue
            // returns null.
            if (selectedButton != null)
            {
                selectedButton.Checked = true;
                userAttrPropertiesGb.ScrollControlIntoView(selectedButton);
            }
        }
        private void cbxUserAttrs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change to the user attribute has to be confirmed with Add before OK is allowed
            // again.
            RefreshUserAttrPropertiesPnl();
            btnOK.Enabled = false;
            btnEditUaPropName.Enabled = cbxUserAttrs.SelectedIndex > 0;
        }
        /// <summary>
        /// Always empties the panel first. Radios are then rebuilt only for a real item that is an
        /// AzureUserAttributesWithProperties.
        /// </summary>
        private void RefreshUserAttrPropertiesPnl()
        {
            CleanUserAttrrPropsPnl();
            if (cbxUserAttrs.SelectedIndex > 0)
            {
                AzureUserAttributes userAttribute = (AzureUserAttributes)cbxUserAttrs.SelectedItem;
                if (userAttribute is AzureUserAttributesWithProperties)
                {
                    AadUserAttributePropertiesPnlRefresh(userAttribute as AzureUserAttributesWithProperties);
                    return;
                }
                else if (userAttribute is AzureStringList)
                {
                    LoadAadUserAttributesPropertiesCBWithPseudoAtribute();
                    return;
                }
            }
        }
        private void LoadAadUserAttributesPropertiesCBWithPseudoAtribute()
        {
        }

        /// <summary>
        /// Wired to cbxUserAttrs.Enter. After the exclusivity reset, it rebuilds the property
        /// radios for the current user attribute.
        /// </summary>
        private void cbxDepAppAttr_Enter(object sender, EventArgs e)
        {
            DepAppAttrValueChanged(sender, e);
            RefreshUserAttrPropertiesPnl();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container together with the form's own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Three group boxes start disabled until EnableAppliButton runs, and the
        /// Add buttons start disabled. All three Add buttons share btnAddDepAppAttr_Click. OK and
        /// Cancel carry DialogResult values, so clicking either closes the dialog with that result.
        /// Load calls DepartmentSelectionForm_Load.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DepartmentSelectionForm));
            this.gbMainDepSource = new GroupBox();
            this.pnlMain = new Panel();
            this.splitContainer = new SplitContainer();
            this.gbxNet2 = new GroupBox();
            this.gbxDepartmentSourceType = new GroupBox();
            this.lblUseAzureAttribute = new Label();
            this.lblUseFixedDepartmentName = new Label();
            this.lblUseAccessLevelName = new Label();
            this.rbtnUseAzureUserAttribute = new RadioButton();
            this.rbtnUseFixedDeprtName = new RadioButton();
            this.rbtnUseAccessLevel = new RadioButton();
            this.lblDepartmentSourceTypeBg = new Label();
            this.gbxSelectedDepartmentAttr = new GroupBox();
            this.lblSelDepAttr = new Label();
            this.lblSelectedDepartmentAttrBg = new Label();
            this.gbxDepartmentName = new GroupBox();
            this.cbxFixedDepartmentName = new ComboBox();
            this.lblDepartmentNameBg = new Label();
            this.gbxAzureAttributes = new GroupBox();
            this.tlpAzureAttributes = new TableLayoutPanel();
            this.gbxUserAttr = new GroupBox();
            this.lblUserAttrProp = new Label();
            this.userAttrPropertiesGb = new Panel();
            this.userAttrPropertiesPnl = new Panel();
            this.cbxUserAttrs = new ComboBox();
            this.btnEditUaPropName = new Button();
            this.gbxSchemaExtensions = new GroupBox();
            this.lblSchemaExtProp = new Label();
            this.schemaExtensionsPropertiesGb = new Panel();
            this.schemaExtensionsPropertiesPnl = new Panel();
            this.btnEditSchemaExtProp = new Button();
            this.cbxSchemaExtensions = new ComboBox();
            this.gbxDepAppAttrRel = new GroupBox();
            this.btnAddAppAttr = new Button();
            this.lblApplication = new Label();
            this.cbxDepAppAttr = new ComboBox();
            this.cbxApplication = new ComboBox();
            this.lblDepAppAttr = new Label();
            this.pbxHeader = new PictureBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pbxLogo = new PictureBox();
            this.gbMainDepSource.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((ISupportInitialize)this.splitContainer).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.gbxNet2.SuspendLayout();
            this.gbxDepartmentSourceType.SuspendLayout();
            this.gbxSelectedDepartmentAttr.SuspendLayout();
            this.gbxDepartmentName.SuspendLayout();
            this.gbxAzureAttributes.SuspendLayout();
            this.tlpAzureAttributes.SuspendLayout();
            this.gbxUserAttr.SuspendLayout();
            this.userAttrPropertiesGb.SuspendLayout();
            this.gbxSchemaExtensions.SuspendLayout();
            this.schemaExtensionsPropertiesGb.SuspendLayout();
            this.gbxDepAppAttrRel.SuspendLayout();
            ((ISupportInitialize)this.pbxHeader).BeginInit();
            ((ISupportInitialize)this.pbxLogo).BeginInit();
            this.SuspendLayout();
            // 
            // gbMainDepSource
            // 
            this.gbMainDepSource.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gbMainDepSource.Controls.Add(this.pnlMain);
            this.gbMainDepSource.Location = new Point(8, 44);
            this.gbMainDepSource.Margin = new Padding(4);
            this.gbMainDepSource.Name = "gbMainDepSource";
            this.gbMainDepSource.Padding = new Padding(4);
            this.gbMainDepSource.Size = new Size(623, 561);
            this.gbMainDepSource.TabIndex = 1;
            this.gbMainDepSource.TabStop = false;
            this.gbMainDepSource.Text = Generic_lang.gbMainDepSource;
            // 
            // pnlMain
            // 
            this.pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlMain.Controls.Add(this.splitContainer);
            this.pnlMain.Location = new Point(4, 27);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(615, 529);
            this.pnlMain.TabIndex = 0;
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer.BorderStyle = BorderStyle.FixedSingle;
            this.splitContainer.Location = new Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.AutoScroll = true;
            this.splitContainer.Panel1.AutoScrollMinSize = new Size(280, 280);
            this.splitContainer.Panel1.BackColor = SystemColors.ControlLightLight;
            this.splitContainer.Panel1.Controls.Add(this.gbxNet2);
            this.splitContainer.Panel1MinSize = 300;
            this.splitContainer.Panel2.AutoScroll = true;
            this.splitContainer.Panel2.AutoScrollMinSize = new Size(280, 280);
            this.splitContainer.Panel2.BackColor = SystemColors.Control;
            this.splitContainer.Panel2.Controls.Add(this.gbxAzureAttributes);
            this.splitContainer.Panel2MinSize = 300;
            this.splitContainer.Size = new Size(615, 529);
            this.splitContainer.SplitterDistance = 307;
            this.splitContainer.TabIndex = 2;
            // 
            // gbxNet2
            // 
            this.gbxNet2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.gbxNet2.Controls.Add(this.gbxDepartmentSourceType);
            this.gbxNet2.Controls.Add(this.gbxSelectedDepartmentAttr);
            this.gbxNet2.Controls.Add(this.gbxDepartmentName);
            this.gbxNet2.Location = new Point(3, 3);
            this.gbxNet2.MinimumSize = new Size(280, 300);
            this.gbxNet2.Name = "gbxNet2";
            this.gbxNet2.Size = new Size(295, 319);
            this.gbxNet2.TabIndex = 0;
            this.gbxNet2.TabStop = false;
            this.gbxNet2.Text = Generic_lang.gbxNet2;
            // 
            // gbxDepartmentSourceType
            // 
            this.gbxDepartmentSourceType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.gbxDepartmentSourceType.Controls.Add(this.lblUseAzureAttribute);
            this.gbxDepartmentSourceType.Controls.Add(this.lblUseFixedDepartmentName);
            this.gbxDepartmentSourceType.Controls.Add(this.lblUseAccessLevelName);
            this.gbxDepartmentSourceType.Controls.Add(this.rbtnUseAzureUserAttribute);
            this.gbxDepartmentSourceType.Controls.Add(this.rbtnUseFixedDeprtName);
            this.gbxDepartmentSourceType.Controls.Add(this.rbtnUseAccessLevel);
            this.gbxDepartmentSourceType.Controls.Add(this.lblDepartmentSourceTypeBg);
            this.gbxDepartmentSourceType.Location = new Point(6, 21);
            this.gbxDepartmentSourceType.Name = "gbxDepartmentSourceType";
            this.gbxDepartmentSourceType.Size = new Size(283, 117);
            this.gbxDepartmentSourceType.TabIndex = 84;
            this.gbxDepartmentSourceType.TabStop = false;
            this.gbxDepartmentSourceType.Text = Generic_lang.gbxDepartmentSourceType;
            // 
            // lblUseAzureAttribute
            // 
            this.lblUseAzureAttribute.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblUseAzureAttribute.Location = new Point(28, 90);
            this.lblUseAzureAttribute.Name = "lblUseAzureAttribute";
            this.lblUseAzureAttribute.Size = new Size(249, 22);
            this.lblUseAzureAttribute.TabIndex = 6;
            this.lblUseAzureAttribute.Text = Generic_lang.lblUseAzureAttribute;
            this.lblUseAzureAttribute.Click += new EventHandler(this.rbtnLables_Click);
            // 
            // lblUseFixedDepartmentName
            // 
            this.lblUseFixedDepartmentName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblUseFixedDepartmentName.Location = new Point(28, 65);
            this.lblUseFixedDepartmentName.Name = "lblUseFixedDepartmentName";
            this.lblUseFixedDepartmentName.Size = new Size(249, 23);
            this.lblUseFixedDepartmentName.TabIndex = 5;
            this.lblUseFixedDepartmentName.Text = Generic_lang.lblUseFixedDepartmentName;
            this.lblUseFixedDepartmentName.Click += new EventHandler(this.rbtnLables_Click);
            // 
            // lblUseAccessLevelName
            // 
            this.lblUseAccessLevelName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblUseAccessLevelName.Location = new Point(28, 23);
            this.lblUseAccessLevelName.Name = "lblUseAccessLevelName";
            this.lblUseAccessLevelName.Size = new Size(249, 42);
            this.lblUseAccessLevelName.TabIndex = 4;
            this.lblUseAccessLevelName.Text = Generic_lang.lblUseAccessLevelName;
            this.lblUseAccessLevelName.Click += new EventHandler(this.rbtnLables_Click);
            // 
            // rbtnUseAzureUserAttribute
            // 
            this.rbtnUseAzureUserAttribute.AutoSize = true;
            this.rbtnUseAzureUserAttribute.Location = new Point(8, 94);
            this.rbtnUseAzureUserAttribute.Name = "rbtnUseAzureUserAttribute";
            this.rbtnUseAzureUserAttribute.Size = new Size(14, 13);
            this.rbtnUseAzureUserAttribute.TabIndex = 3;
            this.rbtnUseAzureUserAttribute.TabStop = true;
            this.rbtnUseAzureUserAttribute.UseVisualStyleBackColor = true;
            this.rbtnUseAzureUserAttribute.CheckedChanged += new EventHandler(this.rbtnSelectedDepartment_CheckedChanged);
            // 
            // rbtnUseFixedDeprtName
            // 
            this.rbtnUseFixedDeprtName.AutoSize = true;
            this.rbtnUseFixedDeprtName.Location = new Point(8, 68);
            this.rbtnUseFixedDeprtName.Name = "rbtnUseFixedDeprtName";
            this.rbtnUseFixedDeprtName.Size = new Size(14, 13);
            this.rbtnUseFixedDeprtName.TabIndex = 2;
            this.rbtnUseFixedDeprtName.TabStop = true;
            this.rbtnUseFixedDeprtName.UseVisualStyleBackColor = true;
            this.rbtnUseFixedDeprtName.CheckedChanged += new EventHandler(this.rbtnSelectedDepartment_CheckedChanged);
            // 
            // rbtnUseAccessLevel
            // 
            this.rbtnUseAccessLevel.AutoSize = true;
            this.rbtnUseAccessLevel.Location = new Point(8, 27);
            this.rbtnUseAccessLevel.Name = "rbtnUseAccessLevel";
            this.rbtnUseAccessLevel.Size = new Size(14, 13);
            this.rbtnUseAccessLevel.TabIndex = 1;
            this.rbtnUseAccessLevel.TabStop = true;
            this.rbtnUseAccessLevel.UseVisualStyleBackColor = true;
            this.rbtnUseAccessLevel.CheckedChanged += new EventHandler(this.rbtnSelectedDepartment_CheckedChanged);
            // 
            // lblDepartmentSourceTypeBg
            // 
            this.lblDepartmentSourceTypeBg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDepartmentSourceTypeBg.Location = new Point(4, 25);
            this.lblDepartmentSourceTypeBg.Name = "lblDepartmentSourceTypeBg";
            this.lblDepartmentSourceTypeBg.Size = new Size(273, 23);
            this.lblDepartmentSourceTypeBg.TabIndex = 0;
            // 
            // gbxSelectedDepartmentAttr
            // 
            this.gbxSelectedDepartmentAttr.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.gbxSelectedDepartmentAttr.Controls.Add(this.lblSelDepAttr);
            this.gbxSelectedDepartmentAttr.Controls.Add(this.lblSelectedDepartmentAttrBg);
            this.gbxSelectedDepartmentAttr.Enabled = false;
            this.gbxSelectedDepartmentAttr.Location = new Point(6, 218);
            this.gbxSelectedDepartmentAttr.Name = "gbxSelectedDepartmentAttr";
            this.gbxSelectedDepartmentAttr.Size = new Size(283, 94);
            this.gbxSelectedDepartmentAttr.TabIndex = 83;
            this.gbxSelectedDepartmentAttr.TabStop = false;
            this.gbxSelectedDepartmentAttr.Text = Generic_lang.gbxSelectedDepartmentAttr;
            // 
            // lblSelDepAttr
            // 
            this.lblSelDepAttr.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSelDepAttr.BackColor = SystemColors.ControlLightLight;
            this.lblSelDepAttr.Location = new Point(6, 25);
            this.lblSelDepAttr.Name = "lblSelDepAttr";
            this.lblSelDepAttr.Size = new Size(269, 61);
            this.lblSelDepAttr.TabIndex = 1;
            this.lblSelDepAttr.Text = Generic_lang.notUsed;
            // 
            // lblSelectedDepartmentAttrBg
            // 
            this.lblSelectedDepartmentAttrBg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSelectedDepartmentAttrBg.Location = new Point(4, 25);
            this.lblSelectedDepartmentAttrBg.Name = "lblSelectedDepartmentAttrBg";
            this.lblSelectedDepartmentAttrBg.Size = new Size(273, 23);
            this.lblSelectedDepartmentAttrBg.TabIndex = 0;
            // 
            // gbxDepartmentName
            // 
            this.gbxDepartmentName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.gbxDepartmentName.Controls.Add(this.cbxFixedDepartmentName);
            this.gbxDepartmentName.Controls.Add(this.lblDepartmentNameBg);
            this.gbxDepartmentName.Enabled = false;
            this.gbxDepartmentName.Location = new Point(6, 144);
            this.gbxDepartmentName.Name = "gbxDepartmentName";
            this.gbxDepartmentName.Size = new Size(283, 68);
            this.gbxDepartmentName.TabIndex = 82;
            this.gbxDepartmentName.TabStop = false;
            this.gbxDepartmentName.Text = Generic_lang.gbxDepartmentName;
            // 
            // cbxFixedDepartmentName
            // 
            this.cbxFixedDepartmentName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbxFixedDepartmentName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxFixedDepartmentName.FormattingEnabled = true;
            this.cbxFixedDepartmentName.Location = new Point(8, 31);
            this.cbxFixedDepartmentName.Name = "cbxFixedDepartmentName";
            this.cbxFixedDepartmentName.Size = new Size(268, 27);
            this.cbxFixedDepartmentName.TabIndex = 1;
            this.cbxFixedDepartmentName.SelectedIndexChanged += new EventHandler(this.cbxDepartments_SelectedIndexChanged);
            // 
            // lblDepartmentNameBg
            // 
            this.lblDepartmentNameBg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblDepartmentNameBg.Location = new Point(4, 25);
            this.lblDepartmentNameBg.Name = "lblDepartmentNameBg";
            this.lblDepartmentNameBg.Size = new Size(273, 23);
            this.lblDepartmentNameBg.TabIndex = 0;
            // 
            // gbxAzureAttributes
            // 
            this.gbxAzureAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gbxAzureAttributes.Controls.Add(this.tlpAzureAttributes);
            this.gbxAzureAttributes.Controls.Add(this.gbxDepAppAttrRel);
            this.gbxAzureAttributes.Enabled = false;
            this.gbxAzureAttributes.Location = new Point(3, 3);
            this.gbxAzureAttributes.MinimumSize = new Size(280, 300);
            this.gbxAzureAttributes.Name = "gbxAzureAttributes";
            this.gbxAzureAttributes.Size = new Size(293, 522);
            this.gbxAzureAttributes.TabIndex = 0;
            this.gbxAzureAttributes.TabStop = false;
            this.gbxAzureAttributes.Text = Generic_lang.gbxAzureAttributes;
            // 
            // tlpAzureAttributes
            // 
            this.tlpAzureAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tlpAzureAttributes.ColumnCount = 1;
            this.tlpAzureAttributes.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpAzureAttributes.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tlpAzureAttributes.Controls.Add(this.gbxUserAttr, 0, 0);
            this.tlpAzureAttributes.Controls.Add(this.gbxSchemaExtensions, 0, 1);
            this.tlpAzureAttributes.Location = new Point(1, 162);
            this.tlpAzureAttributes.Name = "tlpAzureAttributes";
            this.tlpAzureAttributes.RowCount = 2;
            this.tlpAzureAttributes.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpAzureAttributes.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpAzureAttributes.Size = new Size(291, 359);
            this.tlpAzureAttributes.TabIndex = 66;
            // 
            // gbxUserAttr
            // 
            this.gbxUserAttr.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gbxUserAttr.Controls.Add(this.lblUserAttrProp);
            this.gbxUserAttr.Controls.Add(this.userAttrPropertiesGb);
            this.gbxUserAttr.Controls.Add(this.cbxUserAttrs);
            this.gbxUserAttr.Controls.Add(this.btnEditUaPropName);
            this.gbxUserAttr.Location = new Point(2, 2);
            this.gbxUserAttr.Margin = new Padding(2);
            this.gbxUserAttr.Name = "gbxUserAttr";
            this.gbxUserAttr.Size = new Size(287, 175);
            this.gbxUserAttr.TabIndex = 64;
            this.gbxUserAttr.TabStop = false;
            this.gbxUserAttr.Text = Generic_lang.lblUserAttr;
            // 
            // lblUserAttrProp
            // 
            this.lblUserAttrProp.AutoSize = true;
            this.lblUserAttrProp.Location = new Point(8, 55);
            this.lblUserAttrProp.Name = "lblUserAttrProp";
            this.lblUserAttrProp.Size = new Size(161, 19);
            this.lblUserAttrProp.TabIndex = 69;
            this.lblUserAttrProp.Text = "Attribute property";
            // 
            // userAttrPropertiesGb
            // 
            this.userAttrPropertiesGb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.userAttrPropertiesGb.AutoScroll = true;
            this.userAttrPropertiesGb.BackColor = SystemColors.ControlLightLight;
            this.userAttrPropertiesGb.BorderStyle = BorderStyle.FixedSingle;
            this.userAttrPropertiesGb.Controls.Add(this.userAttrPropertiesPnl);
            this.userAttrPropertiesGb.Location = new Point(6, 77);
            this.userAttrPropertiesGb.Name = "userAttrPropertiesGb";
            this.userAttrPropertiesGb.Size = new Size(227, 92);
            this.userAttrPropertiesGb.TabIndex = 68;
            // 
            // userAttrPropertiesPnl
            // 
            this.userAttrPropertiesPnl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.userAttrPropertiesPnl.Location = new Point(3, 3);
            this.userAttrPropertiesPnl.Name = "userAttrPropertiesPnl";
            this.userAttrPropertiesPnl.Size = new Size(219, 26);
            this.userAttrPropertiesPnl.TabIndex = 0;
            // 
            // cbxUserAttrs
            // 
            this.cbxUserAttrs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbxUserAttrs.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxUserAttrs.FormattingEnabled = true;
            this.cbxUserAttrs.Location = new Point(6, 25);
            this.cbxUserAttrs.Margin = new Padding(4);
            this.cbxUserAttrs.Name = "cbxUserAttrs";
            this.cbxUserAttrs.Size = new Size(227, 27);
            this.cbxUserAttrs.TabIndex = 66;
            this.cbxUserAttrs.SelectedIndexChanged += new EventHandler(this.cbxUserAttrs_SelectedIndexChanged);
            this.cbxUserAttrs.Enter += new EventHandler(this.cbxDepAppAttr_Enter);
            // 
            // btnEditUaPropName
            // 
            this.btnEditUaPropName.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnEditUaPropName.Enabled = false;
            this.btnEditUaPropName.Location = new Point(239, 24);
            this.btnEditUaPropName.Name = "btnEditUaPropName";
            this.btnEditUaPropName.Size = new Size(42, 28);
            this.btnEditUaPropName.TabIndex = 60;
            this.btnEditUaPropName.Text = "Add";
            this.btnEditUaPropName.UseVisualStyleBackColor = true;
            this.btnEditUaPropName.Click += new EventHandler(this.btnAddDepAppAttr_Click);
            // 
            // gbxSchemaExtensions
            // 
            this.gbxSchemaExtensions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gbxSchemaExtensions.Controls.Add(this.lblSchemaExtProp);
            this.gbxSchemaExtensions.Controls.Add(this.schemaExtensionsPropertiesGb);
            this.gbxSchemaExtensions.Controls.Add(this.btnEditSchemaExtProp);
            this.gbxSchemaExtensions.Controls.Add(this.cbxSchemaExtensions);
            this.gbxSchemaExtensions.Location = new Point(2, 181);
            this.gbxSchemaExtensions.Margin = new Padding(2);
            this.gbxSchemaExtensions.Name = "gbxSchemaExtensions";
            this.gbxSchemaExtensions.Size = new Size(287, 176);
            this.gbxSchemaExtensions.TabIndex = 65;
            this.gbxSchemaExtensions.TabStop = false;
            this.gbxSchemaExtensions.Text = Generic_lang.lblSchemaExtension;
            // 
            // lblSchemaExtProp
            // 
            this.lblSchemaExtProp.AutoSize = true;
            this.lblSchemaExtProp.Location = new Point(8, 55);
            this.lblSchemaExtProp.Name = "lblSchemaExtProp";
            this.lblSchemaExtProp.Size = new Size(188, 19);
            this.lblSchemaExtProp.TabIndex = 61;
            this.lblSchemaExtProp.Text = Generic_lang.lblExtensionProperty;
            // 
            // schemaExtensionsPropertiesGb
            // 
            this.schemaExtensionsPropertiesGb.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.schemaExtensionsPropertiesGb.AutoScroll = true;
            this.schemaExtensionsPropertiesGb.BackColor = SystemColors.ControlLightLight;
            this.schemaExtensionsPropertiesGb.BorderStyle = BorderStyle.FixedSingle;
            this.schemaExtensionsPropertiesGb.Controls.Add(this.schemaExtensionsPropertiesPnl);
            this.schemaExtensionsPropertiesGb.Location = new Point(6, 77);
            this.schemaExtensionsPropertiesGb.Name = "schemaExtensionsPropertiesGb";
            this.schemaExtensionsPropertiesGb.Size = new Size(227, 93);
            this.schemaExtensionsPropertiesGb.TabIndex = 60;
            // 
            // schemaExtensionsPropertiesPnl
            // 
            this.schemaExtensionsPropertiesPnl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.schemaExtensionsPropertiesPnl.Location = new Point(3, 3);
            this.schemaExtensionsPropertiesPnl.Name = "schemaExtensionsPropertiesPnl";
            this.schemaExtensionsPropertiesPnl.Size = new Size(219, 26);
            this.schemaExtensionsPropertiesPnl.TabIndex = 0;
            // 
            // btnEditSchemaExtProp
            // 
            this.btnEditSchemaExtProp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnEditSchemaExtProp.Enabled = false;
            this.btnEditSchemaExtProp.Location = new Point(239, 24);
            this.btnEditSchemaExtProp.Name = "btnEditSchemaExtProp";
            this.btnEditSchemaExtProp.Size = new Size(42, 28);
            this.btnEditSchemaExtProp.TabIndex = 61;
            this.btnEditSchemaExtProp.Text = "Add";
            this.btnEditSchemaExtProp.UseVisualStyleBackColor = true;
            this.btnEditSchemaExtProp.Click += new EventHandler(this.btnAddDepAppAttr_Click);
            // 
            // cbxSchemaExtensions
            // 
            this.cbxSchemaExtensions.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbxSchemaExtensions.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxSchemaExtensions.FormattingEnabled = true;
            this.cbxSchemaExtensions.Location = new Point(6, 25);
            this.cbxSchemaExtensions.Margin = new Padding(4);
            this.cbxSchemaExtensions.Name = "cbxSchemaExtensions";
            this.cbxSchemaExtensions.Size = new Size(227, 27);
            this.cbxSchemaExtensions.TabIndex = 59;
            this.cbxSchemaExtensions.SelectedIndexChanged += new EventHandler(this.cbxSchemaExtensions_SelectedIndexChanged);
            this.cbxSchemaExtensions.Enter += new EventHandler(this.DepAppAttrValueChanged);
            // 
            // gbxDepAppAttrRel
            // 
            this.gbxDepAppAttrRel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.gbxDepAppAttrRel.BackColor = SystemColors.ControlLightLight;
            this.gbxDepAppAttrRel.Controls.Add(this.btnAddAppAttr);
            this.gbxDepAppAttrRel.Controls.Add(this.lblApplication);
            this.gbxDepAppAttrRel.Controls.Add(this.cbxDepAppAttr);
            this.gbxDepAppAttrRel.Controls.Add(this.cbxApplication);
            this.gbxDepAppAttrRel.Controls.Add(this.lblDepAppAttr);
            this.gbxDepAppAttrRel.Location = new Point(3, 22);
            this.gbxDepAppAttrRel.Name = "gbxDepAppAttrRel";
            this.gbxDepAppAttrRel.Size = new Size(287, 138);
            this.gbxDepAppAttrRel.TabIndex = 63;
            this.gbxDepAppAttrRel.TabStop = false;
            this.gbxDepAppAttrRel.Text = Generic_lang.gbxAppAttrRel;
            // 
            // btnAddAppAttr
            // 
            this.btnAddAppAttr.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAddAppAttr.Enabled = false;
            this.btnAddAppAttr.Location = new Point(239, 102);
            this.btnAddAppAttr.Name = "btnAddAppAttr";
            this.btnAddAppAttr.Size = new Size(42, 28);
            this.btnAddAppAttr.TabIndex = 64;
            this.btnAddAppAttr.Text = "Add";
            this.btnAddAppAttr.UseVisualStyleBackColor = true;
            this.btnAddAppAttr.Click += new EventHandler(this.btnAddDepAppAttr_Click);
            // 
            // lblApplication
            // 
            this.lblApplication.AutoSize = true;
            this.lblApplication.Location = new Point(7, 23);
            this.lblApplication.Name = "lblApplication";
            this.lblApplication.Size = new Size(132, 19);
            this.lblApplication.TabIndex = 63;
            this.lblApplication.Text = "Application";
            // 
            // cbxDepAppAttr
            // 
            this.cbxDepAppAttr.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbxDepAppAttr.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxDepAppAttr.FormattingEnabled = true;
            this.cbxDepAppAttr.Location = new Point(6, 103);
            this.cbxDepAppAttr.Margin = new Padding(4);
            this.cbxDepAppAttr.Name = "cbxDepAppAttr";
            this.cbxDepAppAttr.Size = new Size(227, 27);
            this.cbxDepAppAttr.TabIndex = 51;
            this.cbxDepAppAttr.SelectedIndexChanged += new EventHandler(this.cbxDepAppAttrs_SelectedIndexChanged);
            this.cbxDepAppAttr.Enter += new EventHandler(this.DepAppAttrValueChanged);
            // 
            // cbxApplication
            // 
            this.cbxApplication.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cbxApplication.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxApplication.FormattingEnabled = true;
            this.cbxApplication.Location = new Point(6, 46);
            this.cbxApplication.Margin = new Padding(4);
            this.cbxApplication.Name = "cbxApplication";
            this.cbxApplication.DisplayMember = "displayName";
            this.cbxApplication.Size = new Size(227, 27);
            this.cbxApplication.TabIndex = 62;
            this.cbxApplication.SelectedIndexChanged += new EventHandler(this.cbxApplication_SelectedIndexChanged);
            this.cbxApplication.Enter += new EventHandler(this.DepAppAttrValueChanged);
            // 
            // lblDepAppAttr
            // 
            this.lblDepAppAttr.AutoSize = true;
            this.lblDepAppAttr.Location = new Point(7, 80);
            this.lblDepAppAttr.Name = "lblDepAppAttr";
            this.lblDepAppAttr.Size = new Size(163, 19);
            this.lblDepAppAttr.TabIndex = 55;
            this.lblDepAppAttr.Text = "Application attribute";
            // 
            // pbxHeader
            // 
            this.pbxHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pbxHeader.BackColor = Color.White;
            this.pbxHeader.InitialImage = null;
            this.pbxHeader.Location = new Point(0, 0);
            this.pbxHeader.Name = "pbxHeader";
            this.pbxHeader.Padding = new Padding(4);
            this.pbxHeader.Size = new Size(640, 44);
            this.pbxHeader.TabIndex = 12;
            this.pbxHeader.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(435, 615);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(95, 34);
            this.btnOK.TabIndex = 42;
            this.btnOK.Text = Generic_lang.btnOK;
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(536, 615);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(95, 34);
            this.btnCancel.TabIndex = 43;
            this.btnCancel.Text = Generic_lang.btnCancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pbxLogo
            // 
            this.pbxLogo.BackColor = SystemColors.ControlLightLight;
            this.pbxLogo.BackgroundImage = ImageResources.LoadBitmapNine();
            this.pbxLogo.BackgroundImageLayout = ImageLayout.None;
            this.pbxLogo.Location = new Point(2, 2);
            this.pbxLogo.Name = "pbxLogo";
            this.pbxLogo.Size = new Size(160, 42);
            this.pbxLogo.TabIndex = 44;
            this.pbxLogo.TabStop = false;
            // 
            // DepartmentSelectionForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 19F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(639, 655);
            this.Controls.Add(this.pbxLogo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pbxHeader);
            this.Controls.Add(this.gbMainDepSource);
            this.Font = new Font("Calibri", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(4);
            this.MinimumSize = new Size(654, 580);
            this.Name = "DepartmentSelectionForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Generic_lang.azureDepSelForm;
            this.Load += new EventHandler(this.DepartmentSelectionForm_Load);
            this.gbMainDepSource.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)this.splitContainer).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.gbxNet2.ResumeLayout(false);
            this.gbxDepartmentSourceType.ResumeLayout(false);
            this.gbxDepartmentSourceType.PerformLayout();
            this.gbxSelectedDepartmentAttr.ResumeLayout(false);
            this.gbxDepartmentName.ResumeLayout(false);
            this.gbxAzureAttributes.ResumeLayout(false);
            this.tlpAzureAttributes.ResumeLayout(false);
            this.gbxUserAttr.ResumeLayout(false);
            this.gbxUserAttr.PerformLayout();
            this.userAttrPropertiesGb.ResumeLayout(false);
            this.gbxSchemaExtensions.ResumeLayout(false);
            this.gbxSchemaExtensions.PerformLayout();
            this.schemaExtensionsPropertiesGb.ResumeLayout(false);
            this.gbxDepAppAttrRel.ResumeLayout(false);
            this.gbxDepAppAttrRel.PerformLayout();
            ((ISupportInitialize)this.pbxHeader).EndInit();
            ((ISupportInitialize)this.pbxLogo).EndInit();
            this.ResumeLayout(false);
        }

        public enum OptionKind
        {
            First = 0,
            Second = 1,
            Third = 2
        }
        
    }
}
