/*
 * Implements a modal dialog where the user chooses which directory attribute supplies the value
 * for each of three targets (card, licence plate, pin): an application extension attribute, a user
 * attribute with an optional property, a schema extension property, or an entry of a security
 * attribute set. The caller must assign the source lists before the form loads, because the Load
 * handler fills every combo from them, sets isLoaded and only then applies CurrentTarget. Each
 * source combo starts with a "not used" entry at index 0, and entering one combo resets the
 * others, so at most one source is active. An edit button then copies that selection into the
 * current target's attribute through SelectedAttributeExtension. The form also keeps a card type
 * combo and a checked list of ignored card types in step, so that the selected type is never
 * ignored; two suppress flags stop the refill routines from re-entering their own change handlers.
 */
using Net2AzureSyncServerMgr.DAOs;
using Net2AzureSyncServerMgr.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UiAssets;

namespace AccessOptions
{
    public class CardAttributeSelectionForm : Form
    {
        /// <summary>
        /// Decides which group box is enabled, which caption the main group shows, and which
        /// attribute field b_Edit_Click writes into.
        /// </summary>
        public enum AttributeTarget
        {
            Card,
            LicencePlate,
            Pin,
        }

        /// <summary>
        /// Raised when the user selects the source application
        /// </summary>
        public event AzureSyncGui.NotificationHandler ApplicationSelected;


        #region Get/Set methods
#pragma warning disable IDE1006 // Naming Styles
        /// <summary>
        /// The setter goes through SetCardAttribute, so the label under the card group box always
        /// shows the value just assigned.
        /// </summary>
        public AttrPropertyExtension CardAttribute {
            get { return cardAttribute; }
            set { SetCardAttribute(value); }
        }
        public AttrPropertyExtension LicencePlateAttribute {
            get { return licencePlateAttribute; }
            set { SetLicencePlateAttribute(value); }
        }
        public AttrPropertyExtension PinAttribute {
            get { return pinAttribute; }
            set { SetPinAttribute(value); }
        }

        /// <summary>
        /// Existing applications for the comboselection list
        /// </summary>
        public List<AzureADXS.AzureDAOs.AzureApplicationIdAndName> Applications {
            // Read only inside the form; FillApplicationCombo calls ToArray on it during Load, so
            // it must hold a list (possibly empty) before the form is shown.
            private get { return applications; }
            set { applications = value; }
        }

        /// <summary>
        /// Application extension attributes for the comboselection list
        /// </summary>
        public List<ApplicationExtensionAttribute> ExtensionAttributes {
            private get { return extensionAttributes; }
            set {
                extensionAttributes = value;
                // The combo is rebuilt at once and reset to its "not used" entry, so assigning
                // this replaces whatever extension attribute was selected before.
                FillExtensionAttributeCombo();
            }
        }

        /// <summary>
        /// User Attributes for the comboselection list
        /// </summary>
        public List<AzureADXS.AzureDAOs.AzureUserAttributes> UserAttributes {
            private get { return userAttributes; }
            set { userAttributes = value; }
        }

        /// <summary>
        /// Schema Extensions for the comboselection list
        /// </summary>
        public List<SchemaExtension> SchemaExtensions {
            private get { return schemaExtensions; }
            set { schemaExtensions = value; }
        }

        /// <summary>
        /// Security Attribute definitions
        /// </summary>
        public List<SecurityAttributeSet> SecurityAttributeSets {
            private get { return securityAttributeSets; }
            set { securityAttributeSets = value; }
        }

        public List<ZallerenCardType> AllCardTypes {
            get { return allCardTypes; }
            set { allCardTypes = value; }
        }

        /// <summary>
        /// Set Zalleren card types 
        /// </summary>
        public List<ZallerenCardType> SourceCardTypes {
            get { return sourceCardTypes; }
            set {
                sourceCardTypes = value;
                // Must be assigned before IgnoredCardTypes or SelectedCardType, since both of
                // those setters and the two refill routines iterate this list.
                RefreshCardTypes(value);
            }
        }

        public ZallerenCardType SelectedCardType {
            // Never null: when nothing is selected, GetSelectedCardType returns a placeholder
            // rather than null.
            get { return GetSelectedCardType(); }
            set {
                // A null assignment keeps the previous selection and leaves both lists untouched.
                if (value == null) {
                    return;
                }
                // A type cannot be both selected and ignored, so it is taken out of the ignored
                // set first; it can then appear in the combo, which only lists non-ignored types.
                ignoredCardTypes.RemoveAll(ct => ct.CardType == value.CardType);
                selectedCardType = value;
                // Combo first, so that selectedCardType is settled before FillIgnoredCardList
                // leaves that type out of the checked list.
                FillCardTypeCombo();
                FillIgnoredCardList();
            }
        }

        /// <summary>
        /// Returns the all the ignored Zalleren card types
        /// </summary>
        public List<ZallerenCardType> IgnoredCardTypes {
            // Returns a copy, so a caller changing the returned list does not alter the form's
            // ignored set.
            get { return new List<ZallerenCardType>(ignoredCardTypes); }
            set {
                if (value == null) {
                    ignoredCardTypes.Clear();
                } else {
                    // Keeps only types whose CardType also exists in sourceCardTypes; for example,
                    // sources {A, B} and value {B, C} give an ignored set of {B}.
                    ignoredCardTypes = value.Where(IsSourceCardType).ToList();
                }
                FillIgnoredCardList();
                FillCardTypeCombo();
            }
        }

        public bool ExpectMifareCardNos {
            // No backing field: the value lives in the checkbox itself, so it survives until the
            // form is disposed.
            get { return cb_ExpectCardNos.Checked; }
            set { cb_ExpectCardNos.Checked = value; }
        }

        public bool ExpectBytesSwapped {
            get { return cb_ExpectByteSwapped.Checked; }
            set { cb_ExpectByteSwapped.Checked = value; }
        }

        public bool ExpectHexNumbers {
            get { return cb_ExpectHexNumbers.Checked; }
            set { cb_ExpectHexNumbers.Checked = value; }
        }

        /// <summary>
        /// The attribute that is currently edited: main card, licence plate or pin
        /// </summary>
        public AttributeTarget CurrentTarget {
            get { return currentTarget; }
            set { SetCurrentTarget(value); }
        }
        #endregion



        #region Constants and Variables
        /// <summary>
        /// Null or an attribute without content is shown as "not used" by SetCardAttribute.
        /// </summary>
        private AttrPropertyExtension cardAttribute;
        private AttrPropertyExtension licencePlateAttribute;
        private AttrPropertyExtension pinAttribute;

        /// <summary>
        /// Created in the constructor before LocalizeForm, which attaches the ignore-types tooltip
        /// to it.
        /// </summary>
        private ToolTip vToolTipHelper;

        /// <summary>
        /// Set once the form has been loaded and the selection lists are filled
        /// </summary>
        private bool isLoaded;

        private List<ApplicationExtensionAttribute> extensionAttributes;

        /// <summary>
        /// Currently selected card type
        /// </summary>
        private ZallerenCardType selectedCardType;

        /// <summary>
        /// Suppress the ignored card check events
        /// </summary>
        private bool suppressIgnoredCardCheck;

        /// <summary>
        /// Suppress the card type change event
        /// </summary>
        private bool suppressCardTypeChange;

        /// <summary>
        /// The lookup type main card, LP or pin
        /// </summary>
        private AttributeTarget currentTarget;

        private List<AzureADXS.AzureDAOs.AzureApplicationIdAndName> applications;
        private List<AzureADXS.AzureDAOs.AzureUserAttributes> userAttributes;
        private List<SchemaExtension> schemaExtensions;
        private List<SecurityAttributeSet> securityAttributeSets;
        private List<ZallerenCardType> allCardTypes;
        /// <summary>
        /// Full set of card types on offer; both the card type combo and the ignored list are built
        /// from it, matching entries by CardType.
        /// </summary>
        private List<ZallerenCardType> sourceCardTypes;

        /// <summary>
        /// Zalleren card types that are currently ignored. This is a subset of the configured zalleren card types
        /// </summary>
        private List<ZallerenCardType> ignoredCardTypes = new List<ZallerenCardType>();

        /// <summary>
        /// List of radiobuttons for the properties of the selected schema extension
        /// </summary>
        private List<RadioButton> schemaRadioButtons = new List<RadioButton>();

        /// <summary>
        /// List of radiobuttons for the properties of the selected user attribute
        /// </summary>
        private List<RadioButton> userAttributeRadioButtons = new List<RadioButton>();

        /// <summary>
        /// List of radiobuttons for the attributes of the selected security attribute set
        /// </summary>
        private List<RadioButton> securityRadioButtons = new List<RadioButton>();
        #endregion

        #region Constructor and initialisation
        /// <summary>
        /// InitializeComponent must run first because LocalizeForm writes into the controls it
        /// creates, and the tooltip must exist before LocalizeForm sets a tip on it.
        /// </summary>
        public CardAttributeSelectionForm() {
            InitializeComponent();
            #region WINFORM tooltips
            // Delays are in milliseconds: a tip appears after 1000, stays for 6000, and takes 500
            // to reappear when moving between controls.
            vToolTipHelper = new ToolTip() {
                AutoPopDelay = 6000,
                InitialDelay = 1000,
                ReshowDelay = 500,
                IsBalloon = true,
                ShowAlways = true,
            };
            // Replaces the texts set in InitializeComponent with resource strings; the main group
            // caption set here is changed again per target by SetCurrentTarget.
            LocalizeForm();
            #endregion
        }

        /// <summary>
        /// Localize the static code forms content
        /// </summary>
        private void LocalizeForm() {
            Text = Net2AzureSyncServerMgr.Resources.Generic_lang.pageHdrCardAttrSel;
            vGb_CardData_MainForm.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbMainCardPinLp;
            vGb_NativeAttributes.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbxNet2AM;
            vGb_ExtendedProperties.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbxAzureAttributes;
            vGb_CardSettings.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbxCardSettings;
            vGb_AttributeRelation.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbxAppAttrRel;
            cb_ExpectCardNos.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.cbxExpectMifareCardNos;
            cb_ExpectByteSwapped.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.cbxExpectBytesSwapped;
            cb_ExpectHexNumbers.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.cbxExpectHexNumbers;
            lbl_CardType.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.lblCardType;
            lbl_ApplicationAttr.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.lblApplicationAttr;
            vGb_UserAttributes.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbxUserAttr;
            lbl_UserAttribute.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.lblUserAttrProp;
            lblSchemaExtension2.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.lblSchemaExtension2;
            vGb_SchemaExtension.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.lblExtProperty2;
            vGb_SecurityAttributes.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbxSecurityAttrSet;
            lbl_SecurityAttribute.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.lblSecurityAttr;
            vGb_CardAttribute.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbxCardAttribute;
            vGb_LicenceplateAttribute.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbxLicenceplateAttribute;
            vGb_PinAttribute.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbxPinAttribute;
            b_OK.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.btnOK;
            b_Cancel.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.btnCancel;
            lblSourceApplication.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.lblSourceApplication;
            lbl_IgnoreTypes.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.lblIgnoreTypes;
            // The only tooltip in the form; it explains the ignored card type list.
            vToolTipHelper.SetToolTip(lbl_IgnoreTypes, Net2AzureSyncServerMgr.Resources.Generic_lang.lblIgnoreTooltip);
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Set the attribute that is edited
        /// </summary>
        /// <param name="target"></param>
        private void SetCurrentTarget(AttributeTarget target) {
            // Before Load the combos are empty, so only the field is stored; InitializeSelections
            // calls this method again once isLoaded is set, and the UI is updated then.
            if (isLoaded) {
                // Everything is disabled first so that exactly one target group is left enabled by
                // the switch below, and no edit button stays enabled from an earlier selection.
                vGb_CardAttribute.Enabled = false;
                vGb_LicenceplateAttribute.Enabled = false;
                vGb_PinAttribute.Enabled = false;
                b_EditSchemaExtension.Enabled = false;
                b_EditUserAttribute.Enabled = false;
                b_EditApplicationAttribute.Enabled = false;
                b_EditSecurityAttribute.Enabled = false;

                // Each case enables its own group, restores that attribute's stored selection in
                // the combos and sets the main caption; card settings apply only to the card
                // target.
                switch (target) {
                case AttributeTarget.Card:
                    vGb_CardAttribute.Enabled = true;
                    ShowAttributeSelection(cardAttribute);
                    vGb_CardData_MainForm.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbMainCard;
                    vGb_CardSettings.Enabled = true;
                    break;
                case AttributeTarget.LicencePlate:
                    vGb_LicenceplateAttribute.Enabled = true;
                    ShowAttributeSelection(licencePlateAttribute);
                    vGb_CardData_MainForm.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbMainLp;
                    vGb_CardSettings.Enabled = false;
                    break;
                case AttributeTarget.Pin:
                    vGb_PinAttribute.Enabled = true;
                    ShowAttributeSelection(pinAttribute);
                    vGb_CardData_MainForm.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.gbMainPin;
                    vGb_CardSettings.Enabled = false;
                    break;
                }
            }
            // Stored even before load, so the target chosen by a caller ahead of Load is the one
            // applied during InitializeSelections.
            currentTarget = target;
        }

        /// <summary>
        /// Initialize the selection fields for the current object selected. For instance cardnumber is displayed and the fields for the definition of the cardnumber are set
        /// </summary>
        /// <param name="t"></param>
        private void ShowAttributeSelection(AttrPropertyExtension t) {
            // With no stored attribute the combos keep whatever selection they have, normally the
            // "not used" entries after loading.
            if (t == null) {
                return;
            }
            // The sources are tried in a fixed order (application extension, user attribute,
            // schema extension, security attribute), and the first one that is set is restored
            // before returning.
            if (t.AppExtAttribute != null) {
                // Setting SelectedItem raises combo_Application_SelectedIndexChanged and hence
                // ApplicationSelected, so the extension loop below sees whatever the combo holds
                // after any handler of that event has reassigned ExtensionAttributes.
                foreach (AzureADXS.AzureDAOs.AzureApplicationIdAndName iaan in combo_Application.Items) {
                    if (iaan.id == t.AppExtAttribute.ApplicationNameIdAndName.id) {
                        combo_Application.SelectedItem = iaan;
                        break;
                    }
                }

                foreach (ApplicationExtensionAttribute aaea in cmbExtensionAttributes.Items) {
                    // Matched by FullAttributeName; if no item matches, the combo keeps its
                    // current selection.
                    if (aaea.FullAttributeName.Equals(t.AppExtAttribute.FullAttributeName)) {
                        cmbExtensionAttributes.SelectedItem = aaea;
                        break;
                    }
                }
                return;
            }
            if (t.UserAttribute != null) {
                foreach (AzureADXS.AzureDAOs.AzureUserAttributes uaua in comboUserAttributes.Items) {
                    // Matched by Name; the stored property name is copied onto the combo's own
                    // item before it is selected, because the resulting SelectedIndexChanged
                    // handler builds the radio buttons and checks the one named on that item.
                    if (uaua.Name.Equals(t.UserAttribute.Name)) {
                        if (uaua is AzureADXS.AzureDAOs.AzureUserAttributesWithProperties) {
                            (uaua as AzureADXS.AzureDAOs.AzureUserAttributesWithProperties).SelectedUAPropertyName = (t.UserAttribute as AzureADXS.AzureDAOs.AzureUserAttributesWithProperties).SelectedUAPropertyName;
                        }
                        comboUserAttributes.SelectedItem = uaua;
                        break;
                    }
                }
                return;
            }
            if (t.SchemaExtension != null) {
                foreach (SchemaExtension se in cmbSchemaExtension.Items) {
                    // Selecting the item raises cmbSchemaExtension_SelectedIndexChanged, which
                    // rebuilds schemaRadioButtons and checks the first property; the inner loop
                    // then checks the stored property instead, and radio buttons in one panel
                    // uncheck each other.
                    if (t.SchemaExtension.ID == se.ID) {
                        cmbSchemaExtension.SelectedItem = se;
                        // and check the previously selected property
                        foreach (RadioButton radioButton in schemaRadioButtons) {
                            if (t.SchemaExtension.SelectedPropertyName.Equals(radioButton.Text)) {
                                radioButton.Checked = true;
                                break;
                            }
                        }
                    }
                }
                return;
            }
            if (t.SecurityAttribute != null) {
                foreach (SecurityAttributeSet se in comboSecurityAttributeSet.Items) {
                    // Compared by Name; the handler raised by the selection builds the radio
                    // buttons from the combo item, and the inner loop then checks the name stored
                    // on t.
                    if (t.SecurityAttribute.Name == se.Name) {
                        comboSecurityAttributeSet.SelectedItem = se;
                        // and check the previously selected attribute
                        foreach (RadioButton radioButton in securityRadioButtons) {
                            // The static string.Equals also copes with a null stored attribute
                            // name.
                            if (string.Equals(t.SecurityAttribute.SelectedAttributeName, radioButton.Text)) {
                                radioButton.Checked = true;
                                break;
                            }
                        }
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Returns the selected Zalleren Card type
        /// </summary> 
        private ZallerenCardType GetSelectedCardType() {
            // An index of -1 means no item is selected, for example when every source type is
            // ignored.
            if (cmb_CardType.SelectedIndex >= 0) {
                return (ZallerenCardType)cmb_CardType.SelectedItem;
            }
            // Placeholder made from UiStrings.bB() and the default CardType value, so callers
            // never get null from here.
            return new ZallerenCardType(UiStrings.bB(), default(Net2Base.DAO.CardType));
        }

        /// <summary>
        /// Rebuilds both card type views from sourceCardTypes.
        /// </summary>
        private void RefreshCardTypes(List<ZallerenCardType> lpct) {
            FillCardTypeCombo();
            FillIgnoredCardList();
        }

        /// <summary>
        /// Fills the card type lookup with the card types that are not ignored and selects the current card type
        /// </summary>
        private void FillCardTypeCombo()
        {
            // Clearing and refilling the items raises SelectedIndexChanged; without the flag the
            // handler would overwrite selectedCardType and rebuild the ignored list halfway
            // through this update.
            suppressCardTypeChange = true;
            try
            {
                cmb_CardType.BeginUpdate();
                cmb_CardType.Items.Clear();
                // Candidates are the source types not in the ignored set, compared by CardType.
                List<ZallerenCardType> 
                lZallerenCardType = sourceCardTypes
                .Where(IsNotIgnored)
                .ToList();
                cmb_CardType.Items.AddRange((lZallerenCardType).ToArray());

                // Keeps the current type when it is still listed. Example: sources {A, B, C},
                // ignored {B}, selected C gives items {A, C} with C selected; with B selected
                // instead, A is chosen and becomes selectedCardType. With no items left, nothing
                // is selected and the field keeps its value.
                if (selectedCardType != null &&
                    lZallerenCardType.Any(HasSelectedCardType)) {
                    // Selects the list's own object with the same CardType, since SelectedItem has
                    // to be an item of the combo.
                    cmb_CardType.SelectedItem = lZallerenCardType.First(IsSelectedCardType);
                } else if (cmb_CardType.Items.Count > 0) {
                    cmb_CardType.SelectedIndex = 0;
                    // The fallback choice is written back so the field and the combo agree.
                    selectedCardType = cmb_CardType.SelectedItem as ZallerenCardType;
                }

            } finally {
                // In finally so that the flag is cleared and drawing resumes even if filling
                // throws.
                cmb_CardType.EndUpdate();
                suppressCardTypeChange = false;
            }
        }

        /// <summary>
        /// Fills the ignore checkboxes with the zalleren card configuration and checks all the ignored card types
        /// </summary>
        private void FillIgnoredCardList()
        {
            // SetItemChecked below raises ItemCheck; the flag stops that from scheduling
            // ApplyCheckedIgnoredCards during the rebuild.
            suppressIgnoredCardCheck = true;
            try
            {
                clb_IgnoredCards.BeginUpdate();
                clb_IgnoredCards.Items.Clear();
                foreach (ZallerenCardType ZallerenCardType in sourceCardTypes)
                {
                    // The selected type is left out so that it can never be checked as ignored;
                    // with no selection every source type is listed.
                    if (selectedCardType == null || ZallerenCardType.CardType != selectedCardType.CardType)
                    {
                        // Add returns the new item's index, which SetItemChecked needs.
                        int index = clb_IgnoredCards.Items.Add(ZallerenCardType);
                        if (ignoredCardTypes.Any(ct => ct.CardType == ZallerenCardType.CardType))
                        {
                            clb_IgnoredCards.SetItemChecked(index, true);
                        }
                    }
                }
            } finally {
                clb_IgnoredCards.EndUpdate();
                suppressIgnoredCardCheck = false;
            }
        }

        #region card get/Set
        /// <summary>
        /// Keeps the value even when it is null or empty; only the label text differs, showing the
        /// attribute's ToString when it has content.
        /// </summary>
        private void SetCardAttribute(AttrPropertyExtension t) {
            cardAttribute = t;
            if (t == null || !t.HasContent) {
                lbl_UnConfiguredCard.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.notUsedSquared;
                return;
            }
            lbl_UnConfiguredCard.Text = t.ToString();
        }

        /// <summary>
        /// Same rule as SetCardAttribute, for the licence plate label.
        /// </summary>
        private void SetLicencePlateAttribute(AttrPropertyExtension t) {
            licencePlateAttribute = t;
            if (t == null || !t.HasContent) {
                lbl_UnConfiguredLicencePlate.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.notUsedSquared;
                return;
            }
            lbl_UnConfiguredLicencePlate.Text = t.ToString();
        }

        /// <summary>
        /// Same rule as SetCardAttribute, for the pin label.
        /// </summary>
        private void SetPinAttribute(AttrPropertyExtension t) {
            pinAttribute = t;
            if (t == null || !t.HasContent) {
                lbl_UnConfiguredPin.Text = Net2AzureSyncServerMgr.Resources.Generic_lang.notUsedSquared;
                return;
            }
            lbl_UnConfiguredPin.Text = t.ToString();
        }
        #endregion

        #region Selection lists
        /// <summary>
        /// Fills all the selection lists and shows the selection of the current attribute
        /// </summary>
        private void InitializeSelections() {
            // All four combos must be filled before isLoaded is set and the target applied,
            // because ShowAttributeSelection searches their items.
            FillApplicationCombo();
            FillUserAttributeCombo();
            FillSchemaExtensionCombo();
            FillSecurityAttributeCombo();
            // Resets the schema property panel to the collapsed height that the clear routines
            // also use.
            panelExtensionSelector.Height = 2;
            isLoaded = true;
            SetCurrentTarget(currentTarget);
        }

        private void FillSchemaExtensionCombo() {
            cmbSchemaExtension.Items.Clear();
            // The "not used" entry sits at index 0; every handler treats only an index above 0 as
            // a real selection.
            SchemaExtension notUsed = new SchemaExtension(Net2AzureSyncServerMgr.Resources.Generic_lang.notUsed, Net2AzureSyncServerMgr.Resources.Generic_lang.notUsedSquared);
            cmbSchemaExtension.Items.Add(notUsed);
            cmbSchemaExtension.Items.AddRange(SchemaExtensions.ToArray());
            // Setting the index raises the change handler, which clears the radio panel and
            // disables OK and the edit button.
            cmbSchemaExtension.SelectedIndex = 0;
        }

        private void FillApplicationCombo() {
            combo_Application.Items.Clear();
            // The "not used" entry has the "not used" text as its displayName (the combo's
            // DisplayMember) and the squared variant as its id, which is what ApplicationSelected
            // reports for it.
            AzureADXS.AzureDAOs.AzureApplicationIdAndName notUsed = new AzureADXS.AzureDAOs.AzureApplicationIdAndName { displayName = Net2AzureSyncServerMgr.Resources.Generic_lang.notUsed, id = Net2AzureSyncServerMgr.Resources.Generic_lang.notUsedSquared };
            combo_Application.Items.Add(notUsed);
            combo_Application.Items.AddRange(Applications.ToArray());
            combo_Application.SelectedIndex = 0;
            // Disabled when the list holds only the "not used" entry.
            combo_Application.Enabled = combo_Application.Items.Count > 1;
        }

        private void FillUserAttributeCombo() {
            comboUserAttributes.Items.Clear();
            comboUserAttributes.Items.Add(new AzureADXS.AzureDAOs.AzureUserAttributes(Net2AzureSyncServerMgr.Resources.Generic_lang.notUsedSquared));
            comboUserAttributes.Items.AddRange(UserAttributes.ToArray());
            comboUserAttributes.SelectedIndex = 0;
        }

        private void FillExtensionAttributeCombo() {
            cmbExtensionAttributes.Items.Clear();
            // The "not used" entry's full name is UiStrings.aN() followed by the squared "not
            // used" text, and it carries no application.
            ApplicationExtensionAttribute notUsed = new ApplicationExtensionAttribute(UiStrings.aN() + Net2AzureSyncServerMgr.Resources.Generic_lang.notUsedSquared, Net2AzureSyncServerMgr.Resources.Generic_lang.notUsed, null);
            cmbExtensionAttributes.Items.Add(notUsed);
            cmbExtensionAttributes.Items.AddRange(extensionAttributes.ToArray());
            cmbExtensionAttributes.SelectedIndex = 0;
            // Disabled when no extension attribute exists besides "not used".
            cmbExtensionAttributes.Enabled = cmbExtensionAttributes.Items.Count > 1;
        }

        private void FillSecurityAttributeCombo() {
            comboSecurityAttributeSet.Items.Clear();
            SecurityAttributeSet notUsed = new SecurityAttributeSet(Net2AzureSyncServerMgr.Resources.Generic_lang.notUsedSquared);
            comboSecurityAttributeSet.Items.Add(notUsed);
            comboSecurityAttributeSet.Items.AddRange(SecurityAttributeSets.ToArray());
            comboSecurityAttributeSet.SelectedIndex = 0;
        }
        #endregion
        #endregion


        #region User interaction methods

        /// <summary>
        /// Called when the user enters one of the attribute comboboxes. Resets the other attribute sources to not used
        /// </summary>
        private void combo_Enter(object ao, EventArgs az)
        {
            // Called on Enter for the application, extension, schema and security combos, and
            // through comboUserAttributes_Enter for the user combo.
            ComboBox combo = ao as ComboBox;
            // The application and extension combos together form one source, so entering either
            // resets the other three sources.
            if (combo == cmbExtensionAttributes || combo == combo_Application) {
                comboUserAttributes.SelectedIndex = 0;
                cmbSchemaExtension.SelectedIndex = 0;
                comboSecurityAttributeSet.SelectedIndex = 0;
            } else {
                // For the other three combos the application pair is reset along with the two that
                // were not entered; entering the schema combo, for example, resets application,
                // extension, security and user and leaves the schema selection as it was.
                combo_Application.SelectedIndex = 0;
                cmbExtensionAttributes.SelectedIndex = 0;
                if (combo != comboSecurityAttributeSet) {
                    comboSecurityAttributeSet.SelectedIndex = 0;
                }
                if (combo != comboUserAttributes) {
                    comboUserAttributes.SelectedIndex = 0;
                }
                if (combo != cmbSchemaExtension) {
                    cmbSchemaExtension.SelectedIndex = 0;
                }
            }
            // Every edit button starts disabled; a reset to index 0 leaves its own button
            // disabled, and the entered combo's button is enabled again only when its selection
            // changes.
            b_EditSchemaExtension.Enabled = false;
            b_EditUserAttribute.Enabled = false;
            b_EditApplicationAttribute.Enabled = false;
            b_EditSecurityAttribute.Enabled = false;
        }

        /// <summary>
        /// Removes the property radio buttons, collapses the panel and empties the list read by
        /// SelectedUserAttributePropertyName.
        /// </summary>
        private void ClearUserAttributeProperties() {
            panelExtensionInfo.Controls.Clear();
            panelExtensionInfo.Height = 2;
            userAttributeRadioButtons.Clear();
        }

        private void ClearSecurityAttributes() {
            panelSecurityAttributes.Controls.Clear();
            panelSecurityAttributes.Height = 2;
            securityRadioButtons.Clear();
        }

        /// <summary>
        /// One radio button per property name, stacked 24 pixels apart (23 high plus a 1 pixel
        /// gap); the panel grows by 24 each time so its scroll container can scroll. Three names
        /// give tops 1, 25 and 49 and a panel height of 2 + 72 = 74.
        /// </summary>
        private void ShowUserAttributeProperties(AzureADXS.AzureDAOs.AzureUserAttributesWithProperties t) {
            int top = 1;
            RadioButton rb1 = null;
            foreach (string s in t.UAPropertyNames) {
                RadioButton rb = new RadioButton() {
                    Text = s,
                    Height = 23,
                    Left = 1,
                    Top = top,
                    Width = panelExtensionInfo.Width - 2,
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                };

                userAttributeRadioButtons.Add(rb);
                panelExtensionInfo.Controls.Add(rb);
                top += 24;
                panelExtensionInfo.Height += 24;
                // Remembered rather than checked at once; after the loop only this button is
                // checked and scrolled into view.
                if (s.Equals(t.SelectedUAPropertyName)) {
                    // select the previously chosen property
                    rb1 = rb;
                }
            }
            // With no match nothing is checked, and SelectedUserAttributePropertyName then returns
            // null.
            if (rb1 != null) {
                rb1.Checked = true;
                panelUserAttributeScroll.ScrollControlIntoView(rb1);
            }
        }

        /// <summary>
        /// Clearing first keeps repeated calls from stacking a second set of buttons on the first.
        /// </summary>
        private void InitializeUserAttributeProperties() {
            ClearUserAttributeProperties();
            // Index 0 is "not used"; an attribute that is not the with-properties type also leaves
            // the panel empty.
            if (comboUserAttributes.SelectedIndex > 0) {
                AzureADXS.AzureDAOs.AzureUserAttributes uaua = (AzureADXS.AzureDAOs.AzureUserAttributes)comboUserAttributes.SelectedItem;
                if (uaua is AzureADXS.AzureDAOs.AzureUserAttributesWithProperties) {
                    ShowUserAttributeProperties(uaua as AzureADXS.AzureDAOs.AzureUserAttributesWithProperties);
                }
            }
        }

        /// <summary>
        /// Same layout and restore logic as ShowUserAttributeProperties, using the set's
        /// AttributeNames and SelectedAttributeName.
        /// </summary>
        private void ShowSecurityAttributes(SecurityAttributeSet t) {
            int top = 1;
            RadioButton rb1 = null;
            foreach (string s in t.AttributeNames) {
                RadioButton rb = new RadioButton() {
                    Text = s,
                    Height = 23,
                    Left = 1,
                    Top = top,
                    Width = panelSecurityAttributes.Width - 2,
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                };

                securityRadioButtons.Add(rb);
                panelSecurityAttributes.Controls.Add(rb);
                top += 24;
                panelSecurityAttributes.Height += 24;
                if (s.Equals(t.SelectedAttributeName)) {
                    // select the previously chosen attribute
                    rb1 = rb;
                }
            }
            if (rb1 != null) {
                rb1.Checked = true;
                panelSecurityAttributeScroll.ScrollControlIntoView(rb1);
            }
        }

        // set the selected SecurityAttributeSet and present with the attributes of the selected set
        private void InitializeSecurityAttributes() {
            // Rebuilt from scratch on each selection change, so only the current set's attributes
            // are offered.
            ClearSecurityAttributes();
            if (comboSecurityAttributeSet.SelectedIndex > 0) {
                SecurityAttributeSet attributeSet = (SecurityAttributeSet)comboSecurityAttributeSet.SelectedItem;
                ShowSecurityAttributes(attributeSet);
            }
        }

        #region Combo selection changed
        /// <summary>
        /// Called when the user enters the user attribute combobox
        /// </summary>
        private void comboUserAttributes_Enter(object ao, EventArgs e)
        {
            // Entering does not change the selection, so no SelectedIndexChanged is raised; the
            // radio buttons for the item already shown are rebuilt here instead.
            combo_Enter(ao, e);
            InitializeUserAttributeProperties();
        }

        private void cmbSchemaExtension_SelectedIndexChanged(object ao, EventArgs az) {
            // OK stays disabled until an edit button stores the new choice; the edit button is
            // enabled only for a real entry.
            ShowSchemaExtensionProperties();
            b_OK.Enabled = false;
            b_EditSchemaExtension.Enabled = cmbSchemaExtension.SelectedIndex > 0;
        }

        /// <summary>
        /// Called when the application extension attribute selection changes
        /// </summary>
        private void cmbExtensionAttributes_SelectedIndexChanged(object ao, EventArgs az)
        {
            // Same rule as the other combos: OK waits for the edit button, which needs a real
            // entry.
            b_OK.Enabled = false;
            b_EditApplicationAttribute.Enabled = cmbExtensionAttributes.SelectedIndex > 0;
        }

        /// <summary>
        /// Called when the user attribute selection changes
        /// </summary>
        private void comboUserAttributes_SelectedIndexChanged(object ao, EventArgs az) {
            // Rebuilds the property buttons for the new item before the button states are updated.
            InitializeUserAttributeProperties();
            b_OK.Enabled = false;
            b_EditUserAttribute.Enabled = comboUserAttributes.SelectedIndex > 0;

        }

        private void comboSecurityAttributeSet_SelectedIndexChanged(object ao, EventArgs az) {
            // Rebuilds the attribute buttons for the new set before the button states are updated.
            InitializeSecurityAttributes();
            b_OK.Enabled = false;
            b_EditSecurityAttribute.Enabled = comboSecurityAttributeSet.SelectedIndex > 0;
        }
        #endregion

        /// <summary>
        /// Shows the properties of the selected schema extension and selects the first one
        /// </summary>
        private void ShowSchemaExtensionProperties()
        {
            // The panel is cleared for every selection, including "not used", which leaves it
            // empty.
            panelExtensionSelector.Controls.Clear();
            panelExtensionSelector.Height = 2;
            if (cmbSchemaExtension.SelectedIndex > 0) {
                SchemaExtension item = (SchemaExtension)cmbSchemaExtension.SelectedItem;
                int top = 1;
                RadioButton rb1 = null;
                schemaRadioButtons.Clear();
                foreach (string s in item.PropertyNames) {
                    RadioButton rb = new RadioButton() {
                        Text = s,
                        Height = 23,
                        Left = 1,
                        Top = top,
                        Width = panelExtensionSelector.Width - 2,
                        Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                    };

                    schemaRadioButtons.Add(rb);
                    panelExtensionSelector.Controls.Add(rb);
                    top += 24;
                    panelExtensionSelector.Height += 24;
                    // The first property is checked by default; ShowAttributeSelection later
                    // overrides this with a stored property when one exists.
                    if (rb1 == null) {
                        // select the first one to make the user understand what to do with it
                        rb1 = rb;
                    }
                }
                if (rb1 != null) {
                    rb1.Checked = true;
                    panelExtensionAttribute.ScrollControlIntoView(rb1);
                }
            }
        }

        /// <summary>
        /// The fills inside InitializeSelections set SelectedIndex, whose handlers disable OK, so
        /// OK is enabled again once they have run.
        /// </summary>
        private void CardAttributeSelectionForm_Load(object ao, EventArgs az) {
            InitializeSelections();
            b_OK.Enabled = true;
        }
        #endregion

        /// <summary>
        /// Returns the selected schema extension property
        /// </summary>
        private string SelectedSchemaPropertyName {
            get {
                // Text of the first checked radio button, or null when none is checked or no
                // buttons exist.
                foreach (RadioButton rb in schemaRadioButtons) {
                    if (rb.Checked) {
                        return rb.Text;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the selected user attribute property
        /// </summary>
        private string SelectedUserAttributePropertyName {
            get {
                foreach (RadioButton rb in userAttributeRadioButtons) {
                    if (rb.Checked) {
                        return rb.Text;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the selected Security property
        /// </summary>
        private string SelectedSecurityAttributeName {
            get {
                foreach (RadioButton rb in securityRadioButtons) {
                    if (rb.Checked) {
                        return rb.Text;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the selected configuration
        /// </summary>
        /// <returns></returns>
        private AttrPropertyExtension SelectedAttributeExtension {
            get {
                // A new object is built on each read. Only the first combo with a real entry is
                // used, in the order extension attribute, user attribute, schema extension,
                // security set; with none of them chosen the object is returned without any source
                // set.
                AttrPropertyExtension ape = new AttrPropertyExtension();
                if (cmbExtensionAttributes.SelectedIndex > 0) {
                    ApplicationExtensionAttribute sa = cmbExtensionAttributes.SelectedItem as ApplicationExtensionAttribute;
                    ape.AppExtAttribute = sa;
                } else
                if (comboUserAttributes.SelectedIndex > 0) {
                    AzureADXS.AzureDAOs.AzureUserAttributes ua = comboUserAttributes.SelectedItem as AzureADXS.AzureDAOs.AzureUserAttributes;
                    // The chosen property name is written onto the combo's own item, and that same
                    // object is stored in the result.
                    if (ua is AzureADXS.AzureDAOs.AzureUserAttributesWithProperties) {
                        (ua as AzureADXS.AzureDAOs.AzureUserAttributesWithProperties).SelectedUAPropertyName = SelectedUserAttributePropertyName;
                    }
                    ape.UserAttribute = ua;
                } else
                if (cmbSchemaExtension.SelectedIndex > 0) {
                    SchemaExtension se = cmbSchemaExtension.SelectedItem as SchemaExtension;
                    se.SelectedPropertyName = SelectedSchemaPropertyName;
                    ape.SchemaExtension = se;
                } else
                if (comboSecurityAttributeSet.SelectedIndex > 0) {
                    SecurityAttributeSet se = comboSecurityAttributeSet.SelectedItem as SecurityAttributeSet;
                    se.SelectedAttributeName = SelectedSecurityAttributeName;
                    ape.SecurityAttribute = se;
                }
                return ape;
            }
        }

        /// <summary>
        /// Stores the selected configuration in the current attribute
        /// </summary>
        private void b_Edit_Click(object ao, EventArgs az) {
            // Any target other than card and licence plate, that is pin, falls to the last branch;
            // the property setters also refresh the target's label.
            if (currentTarget == AttributeTarget.Card) {
                CardAttribute = SelectedAttributeExtension;
            } else if (currentTarget == AttributeTarget.LicencePlate) {
                LicencePlateAttribute = SelectedAttributeExtension;
            } else {
                PinAttribute = SelectedAttributeExtension;
            }
            // OK becomes available again once the selection has been stored into a target.
            b_OK.Enabled = true;
        }

        /// <summary>
        /// Byte-swapped and hex options only make sense with card numbers: turning card numbers off
        /// unchecks and disables both, and turning it on enables them without checking them.
        /// </summary>
        private void cb_CommonCheckedChange(object ao, EventArgs az) {
            if (cb_ExpectCardNos.Checked) {
                cb_ExpectByteSwapped.Enabled = true;
                cb_ExpectHexNumbers.Enabled = true;
            } else {
                cb_ExpectHexNumbers.Checked = false;
                cb_ExpectHexNumbers.Enabled = false;
                cb_ExpectByteSwapped.Checked = false;
                cb_ExpectByteSwapped.Enabled = false;
            }
        }

        private void cmb_CardType_SelectedIndexChanged(object ao, EventArgs az) {
            ZallerenCardType selected;
            // Set before the suppress check, so it also runs during FillCardTypeCombo and when the
            // two checkboxes wired to this handler change.
            b_OK.Enabled = cmbExtensionAttributes.SelectedIndex > 0 || cmbSchemaExtension.SelectedIndex > 0 ||
                       comboUserAttributes.SelectedIndex > 0;
            // Set during FillCardTypeCombo, whose own logic keeps selectedCardType in step.
            if (suppressCardTypeChange) {
                return;
            }
            // GetSelectedCardType returns a placeholder rather than null, so the selection is
            // always written to the field.
            selected = GetSelectedCardType();
            selectedCardType = selected;
            if (selected != null) {
                // A type the user has just selected is dropped from the ignored set, and the list
                // rebuilt below no longer offers it.
                ignoredCardTypes.RemoveAll(ct => ct.CardType == selected.CardType);
            }
            FillIgnoredCardList();
        }

        /// <summary>
        /// Called when the user selects the source application
        /// </summary>
        private void combo_Application_SelectedIndexChanged(object ao, EventArgs az) {
            // Choosing "not used" resets the extension combo to its first entry, or to no
            // selection when it is empty, and disables its edit button.
            if (combo_Application.SelectedIndex == 0) {
                cmbExtensionAttributes.SelectedIndex = cmbExtensionAttributes.Items.Count > 0 ? 0 : -1;
                b_EditApplicationAttribute.Enabled = false;
            }
            string sa;
            // Null when nothing is selected; UiStrings.af() is then sent instead of an id.
            AzureADXS.AzureDAOs.AzureApplicationIdAndName select = combo_Application.SelectedItem as AzureADXS.AzureDAOs.AzureApplicationIdAndName;
            if (select == null) {
                sa = UiStrings.af();
            } else {
                sa = select.id;
            }
            // Raised on every index change, including the ones caused by FillApplicationCombo and
            // ShowAttributeSelection; with no subscriber nothing happens.
            ApplicationSelected?.Invoke(this, sa);
        }

        #region Event handling methods
        private void clb_IgnoredCards_ItemCheck(object ao, ItemCheckEventArgs az) {
            // Set while FillIgnoredCardList rebuilds the list, so programmatic checks are not
            // taken as user choices.
            if (suppressIgnoredCardCheck) {
                return;
            }
            // ItemCheck fires before CheckedItems includes the new state, so the update is queued
            // with BeginInvoke and reads the list after the check has been applied.
            BeginInvoke(new Action(ApplyCheckedIgnoredCards));
        }
        #endregion


        #region Cleanup code


        /// <summary>
        /// Disposes the designer's component container, when one exists, along with the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Container for designer-created components; Dispose releases it.
        /// </summary>
        private IContainer components;
        private GroupBox vGb_CardData_MainForm;
        private PictureBox pictureBoxHeader;
        private Button b_OK;
        private Panel panelMain;
        private SplitContainer splitContainerAttributes;
        private GroupBox vGb_NativeAttributes;
        private GroupBox vGb_PinAttribute;
        private Label lbl_UnConfiguredPin;
        private GroupBox vGb_LicenceplateAttribute;
        private Label lbl_UnConfiguredLicencePlate;
        private GroupBox vGb_CardAttribute;
        private Label lbl_UnConfiguredCard;
        private GroupBox vGb_CardSettings;
        private Label lbl_CardType;
        private ComboBox cmb_CardType;
        private CheckBox cb_ExpectByteSwapped;
        private CheckBox cb_ExpectHexNumbers;
        private CheckBox cb_ExpectCardNos;
        private GroupBox vGb_ExtendedProperties;
        private Label lbl_ApplicationAttr;
        private ComboBox cmbExtensionAttributes;
        private Button b_Cancel;
        private Button b_EditSchemaExtension;
        private Button b_EditUserAttribute;
        private PictureBox pictureBoxLogo;
        private Label lblSourceApplication;
        private ComboBox combo_Application;
        private GroupBox vGb_AttributeRelation;
        private Button b_EditApplicationAttribute;
        private TableLayoutPanel tableLayoutAzureAttributes;
        private GroupBox vGb_SchemaExtension;
        private Label lblSchemaExtension2;
        private Panel panelExtensionAttribute;
        private Panel panelExtensionSelector;
        private ComboBox cmbSchemaExtension;
        private GroupBox vGb_UserAttributes;
        private Label lbl_UserAttribute;
        private Panel panelUserAttributeScroll;
        private Panel panelExtensionInfo;
        private ComboBox comboUserAttributes;
        private GroupBox vGb_SecurityAttributes;
        private Label lbl_SecurityAttribute;
        private Panel panelSecurityAttributeScroll;
        private Panel panelSecurityAttributes;
        private ComboBox comboSecurityAttributeSet;
        private Button b_EditSecurityAttribute;
        private Label lbl_IgnoreTypes;
        private CheckedListBox clb_IgnoredCards;

        /// <summary>
        /// Builds and lays out every control and wires the events: each attribute combo's Enter and
        /// SelectedIndexChanged, the four edit buttons to b_Edit_Click, the card numbers checkbox
        /// to cb_CommonCheckedChange, and the byte-swapped and hex checkboxes to
        /// cmb_CardType_SelectedIndexChanged. Control names and the initial texts come from
        /// UiStrings calls, and LocalizeForm replaces the visible texts afterwards.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CardAttributeSelectionForm));
            vGb_CardData_MainForm = new GroupBox();
            panelMain = new Panel();
            splitContainerAttributes = new SplitContainer();
            vGb_NativeAttributes = new GroupBox();
            vGb_PinAttribute = new GroupBox();
            lbl_UnConfiguredPin = new Label();
            vGb_LicenceplateAttribute = new GroupBox();
            lbl_UnConfiguredLicencePlate = new Label();
            vGb_CardAttribute = new GroupBox();
            lbl_UnConfiguredCard = new Label();
            vGb_CardSettings = new GroupBox();
            lbl_CardType = new Label();
            cmb_CardType = new ComboBox();
            cb_ExpectByteSwapped = new CheckBox();
            cb_ExpectHexNumbers = new CheckBox();
            cb_ExpectCardNos = new CheckBox();
            vGb_ExtendedProperties = new GroupBox();
            tableLayoutAzureAttributes = new TableLayoutPanel();
            vGb_SecurityAttributes = new GroupBox();
            lbl_SecurityAttribute = new Label();
            panelSecurityAttributeScroll = new Panel();
            panelSecurityAttributes = new Panel();
            comboSecurityAttributeSet = new ComboBox();
            b_EditSecurityAttribute = new Button();
            vGb_SchemaExtension = new GroupBox();
            lblSchemaExtension2 = new Label();
            panelExtensionAttribute = new Panel();
            panelExtensionSelector = new Panel();
            b_EditSchemaExtension = new Button();
            cmbSchemaExtension = new ComboBox();
            vGb_UserAttributes = new GroupBox();
            lbl_UserAttribute = new Label();
            panelUserAttributeScroll = new Panel();
            panelExtensionInfo = new Panel();
            comboUserAttributes = new ComboBox();
            b_EditUserAttribute = new Button();
            vGb_AttributeRelation = new GroupBox();
            b_EditApplicationAttribute = new Button();
            lblSourceApplication = new Label();
            cmbExtensionAttributes = new ComboBox();
            combo_Application = new ComboBox();
            lbl_ApplicationAttr = new Label();
            pictureBoxHeader = new PictureBox();
            b_OK = new Button();
            b_Cancel = new Button();
            pictureBoxLogo = new PictureBox();
            lbl_IgnoreTypes = new Label();
            clb_IgnoredCards = new CheckedListBox();
            vGb_CardData_MainForm.SuspendLayout();
            panelMain.SuspendLayout();
            ((ISupportInitialize)splitContainerAttributes).BeginInit();
            splitContainerAttributes.Panel1.SuspendLayout();
            splitContainerAttributes.Panel2.SuspendLayout();
            splitContainerAttributes.SuspendLayout();
            vGb_NativeAttributes.SuspendLayout();
            vGb_PinAttribute.SuspendLayout();
            vGb_LicenceplateAttribute.SuspendLayout();
            vGb_CardAttribute.SuspendLayout();
            vGb_CardSettings.SuspendLayout();
            vGb_ExtendedProperties.SuspendLayout();
            tableLayoutAzureAttributes.SuspendLayout();
            vGb_SecurityAttributes.SuspendLayout();
            panelSecurityAttributeScroll.SuspendLayout();
            vGb_SchemaExtension.SuspendLayout();
            panelExtensionAttribute.SuspendLayout();
            vGb_UserAttributes.SuspendLayout();
            panelUserAttributeScroll.SuspendLayout();
            vGb_AttributeRelation.SuspendLayout();
            ((ISupportInitialize)pictureBoxHeader).BeginInit();
            ((ISupportInitialize)pictureBoxLogo).BeginInit();
            SuspendLayout();
            // 
            // vGb_CardData_MainForm
            // 
            vGb_CardData_MainForm.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            vGb_CardData_MainForm.Controls.Add(panelMain);
            vGb_CardData_MainForm.Location = new Point(8, 44);
            vGb_CardData_MainForm.Margin = new Padding(4);
            vGb_CardData_MainForm.Name = UiStrings.bb();
            vGb_CardData_MainForm.Padding = new Padding(4);
            vGb_CardData_MainForm.Size = new Size(744, 643);
            vGb_CardData_MainForm.TabIndex = 1;
            vGb_CardData_MainForm.TabStop = false;
            vGb_CardData_MainForm.Text = UiStrings.bC();
            // 
            // panelMain
            // 
            panelMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelMain.Controls.Add(splitContainerAttributes);
            panelMain.Location = new Point(4, 27);
            panelMain.Name = UiStrings.o();
            panelMain.Size = new Size(736, 611);
            panelMain.TabIndex = 0;
            // 
            // splitContainerAttributes
            // 
            splitContainerAttributes.BorderStyle = BorderStyle.FixedSingle;
            splitContainerAttributes.Dock = DockStyle.Fill;
            splitContainerAttributes.Location = new Point(0, 0);
            splitContainerAttributes.Name = UiStrings.ao();
            splitContainerAttributes.Panel1.AutoScroll = true;
            splitContainerAttributes.Panel1.AutoScrollMinSize = new Size(280, 280);
            splitContainerAttributes.Panel1.BackColor = SystemColors.ControlLightLight;
            splitContainerAttributes.Panel1.Controls.Add(vGb_NativeAttributes);
            splitContainerAttributes.Panel1MinSize = 300;
            splitContainerAttributes.Panel2.AutoScroll = true;
            splitContainerAttributes.Panel2.AutoScrollMinSize = new Size(280, 280);
            splitContainerAttributes.Panel2.BackColor = SystemColors.Control;
            splitContainerAttributes.Panel2.Controls.Add(vGb_ExtendedProperties);
            splitContainerAttributes.Panel2MinSize = 300;
            splitContainerAttributes.Size = new Size(736, 611);
            splitContainerAttributes.SplitterDistance = 370;
            splitContainerAttributes.TabIndex = 2;
            // 
            // vGb_NativeAttributes
            // 
            vGb_NativeAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            vGb_NativeAttributes.Controls.Add(vGb_PinAttribute);
            vGb_NativeAttributes.Controls.Add(vGb_LicenceplateAttribute);
            vGb_NativeAttributes.Controls.Add(vGb_CardAttribute);
            vGb_NativeAttributes.Controls.Add(vGb_CardSettings);
            vGb_NativeAttributes.Location = new Point(3, 3);
            vGb_NativeAttributes.MinimumSize = new Size(280, 330);
            vGb_NativeAttributes.Name = UiStrings.bc();
            vGb_NativeAttributes.Size = new Size(358, 398);
            vGb_NativeAttributes.TabIndex = 0;
            vGb_NativeAttributes.TabStop = false;
            vGb_NativeAttributes.Text = UiStrings.bD();
            // 
            // vGb_PinAttribute
            // 
            vGb_PinAttribute.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            vGb_PinAttribute.Controls.Add(lbl_UnConfiguredPin);
            vGb_PinAttribute.Enabled = false;
            vGb_PinAttribute.Location = new Point(6, 322);
            vGb_PinAttribute.Name = UiStrings.bd();
            vGb_PinAttribute.Size = new Size(352, 55);
            vGb_PinAttribute.TabIndex = 84;
            vGb_PinAttribute.TabStop = false;
            vGb_PinAttribute.Text = UiStrings.bE();
            // 
            // lbl_UnConfiguredPin
            // 
            lbl_UnConfiguredPin.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lbl_UnConfiguredPin.Location = new Point(4, 25);
            lbl_UnConfiguredPin.Name = UiStrings.BO();
            lbl_UnConfiguredPin.Size = new Size(342, 23);
            lbl_UnConfiguredPin.TabIndex = 0;
            // 
            // vGb_LicenceplateAttribute
            // 
            vGb_LicenceplateAttribute.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            vGb_LicenceplateAttribute.Controls.Add(lbl_UnConfiguredLicencePlate);
            vGb_LicenceplateAttribute.Enabled = false;
            vGb_LicenceplateAttribute.Location = new Point(6, 263);
            vGb_LicenceplateAttribute.Name = UiStrings.be();
            vGb_LicenceplateAttribute.Size = new Size(352, 55);
            vGb_LicenceplateAttribute.TabIndex = 83;
            vGb_LicenceplateAttribute.TabStop = false;
            vGb_LicenceplateAttribute.Text = UiStrings.bF();
            // 
            // lbl_UnConfiguredLicencePlate
            // 
            lbl_UnConfiguredLicencePlate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lbl_UnConfiguredLicencePlate.Location = new Point(4, 25);
            lbl_UnConfiguredLicencePlate.Name = UiStrings.Bq();
            lbl_UnConfiguredLicencePlate.Size = new Size(342, 23);
            lbl_UnConfiguredLicencePlate.TabIndex = 0;
            // 
            // vGb_CardAttribute
            // 
            vGb_CardAttribute.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            vGb_CardAttribute.Controls.Add(lbl_UnConfiguredCard);
            vGb_CardAttribute.Location = new Point(6, 205);
            vGb_CardAttribute.Name = UiStrings.bf();
            vGb_CardAttribute.Size = new Size(352, 55);
            vGb_CardAttribute.TabIndex = 82;
            vGb_CardAttribute.TabStop = false;
            vGb_CardAttribute.Text = UiStrings.bG();
            // 
            // lbl_UnConfiguredCard
            // 
            lbl_UnConfiguredCard.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lbl_UnConfiguredCard.Location = new Point(4, 25);
            lbl_UnConfiguredCard.Name = UiStrings.Bs();
            lbl_UnConfiguredCard.Size = new Size(342, 23);
            lbl_UnConfiguredCard.TabIndex = 0;
            // 
            // vGb_CardSettings
            // 
            vGb_CardSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            vGb_CardSettings.BackColor = Color.FloralWhite;
            vGb_CardSettings.Controls.Add(lbl_IgnoreTypes);
            vGb_CardSettings.Controls.Add(clb_IgnoredCards);
            vGb_CardSettings.Controls.Add(lbl_CardType);
            vGb_CardSettings.Controls.Add(cmb_CardType);
            vGb_CardSettings.Controls.Add(cb_ExpectByteSwapped);
            vGb_CardSettings.Controls.Add(cb_ExpectHexNumbers);
            vGb_CardSettings.Controls.Add(cb_ExpectCardNos);
            vGb_CardSettings.Location = new Point(6, 22);
            vGb_CardSettings.Name = UiStrings.bg();
            vGb_CardSettings.Size = new Size(352, 180);
            vGb_CardSettings.TabIndex = 81;
            vGb_CardSettings.TabStop = false;
            vGb_CardSettings.Text = UiStrings.bH();
            // 
            // lbl_CardType
            // 
            lbl_CardType.AutoSize = true;
            lbl_CardType.Location = new Point(4, 98);
            lbl_CardType.Name = UiStrings.bh();
            lbl_CardType.Size = new Size(108, 19);
            lbl_CardType.TabIndex = 77;
            lbl_CardType.Text = UiStrings.bI();
            // 
            // cmb_CardType
            // 
            cmb_CardType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cmb_CardType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb_CardType.FormattingEnabled = true;
            cmb_CardType.Location = new Point(120, 95);
            cmb_CardType.Name = UiStrings.bi();
            cmb_CardType.Size = new Size(226, 27);
            cmb_CardType.TabIndex = 76;
            cmb_CardType.SelectedIndexChanged += new EventHandler(cmb_CardType_SelectedIndexChanged);
            // 
            // cb_ExpectByteSwapped
            // 
            cb_ExpectByteSwapped.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cb_ExpectByteSwapped.CheckAlign = ContentAlignment.MiddleRight;
            cb_ExpectByteSwapped.Enabled = false;
            cb_ExpectByteSwapped.Location = new Point(8, 45);
            cb_ExpectByteSwapped.Name = UiStrings.bJ();
            cb_ExpectByteSwapped.Size = new Size(338, 23);
            cb_ExpectByteSwapped.TabIndex = 72;
            cb_ExpectByteSwapped.Text = UiStrings.bj();
            cb_ExpectByteSwapped.TextAlign = ContentAlignment.MiddleCenter;
            cb_ExpectByteSwapped.UseVisualStyleBackColor = true;
            cb_ExpectByteSwapped.CheckedChanged += new EventHandler(cmb_CardType_SelectedIndexChanged);
            // 
            // cb_ExpectHexNumbers
            // 
            cb_ExpectHexNumbers.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cb_ExpectHexNumbers.CheckAlign = ContentAlignment.MiddleRight;
            cb_ExpectHexNumbers.Enabled = false;
            cb_ExpectHexNumbers.Location = new Point(8, 69);
            cb_ExpectHexNumbers.Name = UiStrings.bK();
            cb_ExpectHexNumbers.Size = new Size(338, 23);
            cb_ExpectHexNumbers.TabIndex = 71;
            cb_ExpectHexNumbers.Text = UiStrings.bk();
            cb_ExpectHexNumbers.TextAlign = ContentAlignment.MiddleCenter;
            cb_ExpectHexNumbers.TextImageRelation = TextImageRelation.ImageAboveText;
            cb_ExpectHexNumbers.UseVisualStyleBackColor = true;
            cb_ExpectHexNumbers.CheckedChanged += new EventHandler(cmb_CardType_SelectedIndexChanged);
            // 
            // cb_ExpectCardNos
            // 
            cb_ExpectCardNos.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cb_ExpectCardNos.CheckAlign = ContentAlignment.MiddleRight;
            cb_ExpectCardNos.Location = new Point(8, 21);
            cb_ExpectCardNos.Name = UiStrings.bL();
            cb_ExpectCardNos.Size = new Size(338, 23);
            cb_ExpectCardNos.TabIndex = 75;
            cb_ExpectCardNos.Text = UiStrings.bl();
            cb_ExpectCardNos.TextAlign = ContentAlignment.MiddleCenter;
            cb_ExpectCardNos.UseVisualStyleBackColor = true;
            cb_ExpectCardNos.CheckedChanged += new EventHandler(cb_CommonCheckedChange);
            // 
            // vGb_ExtendedProperties
            // 
            vGb_ExtendedProperties.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            vGb_ExtendedProperties.Controls.Add(tableLayoutAzureAttributes);
            vGb_ExtendedProperties.Controls.Add(vGb_AttributeRelation);
            vGb_ExtendedProperties.Location = new Point(3, 3);
            vGb_ExtendedProperties.MinimumSize = new Size(280, 330);
            vGb_ExtendedProperties.Name = UiStrings.BT();
            vGb_ExtendedProperties.Size = new Size(354, 603);
            vGb_ExtendedProperties.TabIndex = 0;
            vGb_ExtendedProperties.TabStop = false;
            vGb_ExtendedProperties.Text = UiStrings.Bt();
            // 
            // tableLayoutAzureAttributes
            // 
            tableLayoutAzureAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutAzureAttributes.ColumnCount = 1;
            tableLayoutAzureAttributes.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutAzureAttributes.Controls.Add(vGb_SecurityAttributes, 0, 2);
            tableLayoutAzureAttributes.Controls.Add(vGb_SchemaExtension, 0, 1);
            tableLayoutAzureAttributes.Controls.Add(vGb_UserAttributes, 0, 0);
            tableLayoutAzureAttributes.Location = new Point(1, 162);
            tableLayoutAzureAttributes.Name = UiStrings.@as();
            tableLayoutAzureAttributes.RowCount = 3;
            tableLayoutAzureAttributes.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            tableLayoutAzureAttributes.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            tableLayoutAzureAttributes.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            tableLayoutAzureAttributes.Size = new Size(352, 435);
            tableLayoutAzureAttributes.TabIndex = 65;
            // 
            // vGb_SecurityAttributes
            // 
            vGb_SecurityAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            vGb_SecurityAttributes.Controls.Add(lbl_SecurityAttribute);
            vGb_SecurityAttributes.Controls.Add(panelSecurityAttributeScroll);
            vGb_SecurityAttributes.Controls.Add(comboSecurityAttributeSet);
            vGb_SecurityAttributes.Controls.Add(b_EditSecurityAttribute);
            vGb_SecurityAttributes.Location = new Point(2, 292);
            vGb_SecurityAttributes.Margin = new Padding(2);
            vGb_SecurityAttributes.Name = UiStrings.bM();
            vGb_SecurityAttributes.Size = new Size(348, 141);
            vGb_SecurityAttributes.TabIndex = 66;
            vGb_SecurityAttributes.TabStop = false;
            vGb_SecurityAttributes.Text = UiStrings.bm();
            // 
            // lbl_SecurityAttribute
            // 
            lbl_SecurityAttribute.AutoSize = true;
            lbl_SecurityAttribute.Location = new Point(8, 55);
            lbl_SecurityAttribute.Name = UiStrings.bN();
            lbl_SecurityAttribute.Size = new Size(124, 19);
            lbl_SecurityAttribute.TabIndex = 69;
            lbl_SecurityAttribute.Text = UiStrings.bn();
            // 
            // panelSecurityAttributeScroll
            // 
            panelSecurityAttributeScroll.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelSecurityAttributeScroll.AutoScroll = true;
            panelSecurityAttributeScroll.BackColor = SystemColors.ControlLightLight;
            panelSecurityAttributeScroll.BorderStyle = BorderStyle.FixedSingle;
            panelSecurityAttributeScroll.Controls.Add(panelSecurityAttributes);
            panelSecurityAttributeScroll.Location = new Point(6, 77);
            panelSecurityAttributeScroll.Name = UiStrings.bO();
            panelSecurityAttributeScroll.Size = new Size(288, 57);
            panelSecurityAttributeScroll.TabIndex = 68;
            // 
            // panelSecurityAttributes
            // 
            panelSecurityAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelSecurityAttributes.Location = new Point(3, 3);
            panelSecurityAttributes.Name = UiStrings.bo();
            panelSecurityAttributes.Size = new Size(280, 26);
            panelSecurityAttributes.TabIndex = 0;
            // 
            // comboSecurityAttributeSet
            // 
            comboSecurityAttributeSet.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboSecurityAttributeSet.DropDownStyle = ComboBoxStyle.DropDownList;
            comboSecurityAttributeSet.FormattingEnabled = true;
            comboSecurityAttributeSet.Location = new Point(6, 25);
            comboSecurityAttributeSet.Margin = new Padding(4);
            comboSecurityAttributeSet.Name = UiStrings.bP();
            comboSecurityAttributeSet.Size = new Size(288, 27);
            comboSecurityAttributeSet.TabIndex = 66;
            comboSecurityAttributeSet.SelectedIndexChanged += new EventHandler(comboSecurityAttributeSet_SelectedIndexChanged);
            comboSecurityAttributeSet.Enter += new EventHandler(combo_Enter);
            // 
            // b_EditSecurityAttribute
            // 
            b_EditSecurityAttribute.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            b_EditSecurityAttribute.Enabled = false;
            b_EditSecurityAttribute.Location = new Point(300, 24);
            b_EditSecurityAttribute.Name = UiStrings.bp();
            b_EditSecurityAttribute.Size = new Size(42, 28);
            b_EditSecurityAttribute.TabIndex = 60;
            b_EditSecurityAttribute.Text = UiStrings.Bu();
            b_EditSecurityAttribute.UseVisualStyleBackColor = true;
            b_EditSecurityAttribute.Click += new EventHandler(b_Edit_Click);
            // 
            // vGb_SchemaExtension
            // 
            vGb_SchemaExtension.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            vGb_SchemaExtension.Controls.Add(lblSchemaExtension2);
            vGb_SchemaExtension.Controls.Add(panelExtensionAttribute);
            vGb_SchemaExtension.Controls.Add(b_EditSchemaExtension);
            vGb_SchemaExtension.Controls.Add(cmbSchemaExtension);
            vGb_SchemaExtension.Location = new Point(2, 147);
            vGb_SchemaExtension.Margin = new Padding(2);
            vGb_SchemaExtension.Name = UiStrings.aT();
            vGb_SchemaExtension.Size = new Size(348, 141);
            vGb_SchemaExtension.TabIndex = 65;
            vGb_SchemaExtension.TabStop = false;
            vGb_SchemaExtension.Text = UiStrings.at();
            // 
            // lblSchemaExtension2
            // 
            lblSchemaExtension2.AutoSize = true;
            lblSchemaExtension2.Location = new Point(8, 55);
            lblSchemaExtension2.Name = UiStrings.bQ();
            lblSchemaExtension2.Size = new Size(188, 19);
            lblSchemaExtension2.TabIndex = 61;
            lblSchemaExtension2.Text = UiStrings.au();
            // 
            // panelExtensionAttribute
            // 
            panelExtensionAttribute.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelExtensionAttribute.AutoScroll = true;
            panelExtensionAttribute.BackColor = SystemColors.ControlLightLight;
            panelExtensionAttribute.BorderStyle = BorderStyle.FixedSingle;
            panelExtensionAttribute.Controls.Add(panelExtensionSelector);
            panelExtensionAttribute.Location = new Point(6, 77);
            panelExtensionAttribute.Name = UiStrings.aV();
            panelExtensionAttribute.Size = new Size(288, 58);
            panelExtensionAttribute.TabIndex = 60;
            // 
            // panelExtensionSelector
            // 
            panelExtensionSelector.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelExtensionSelector.Location = new Point(3, 3);
            panelExtensionSelector.Name = UiStrings.Bv();
            panelExtensionSelector.Size = new Size(280, 26);
            panelExtensionSelector.TabIndex = 0;
            // 
            // b_EditSchemaExtension
            // 
            b_EditSchemaExtension.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            b_EditSchemaExtension.Enabled = false;
            b_EditSchemaExtension.Location = new Point(300, 24);
            b_EditSchemaExtension.Name = UiStrings.BW();
            b_EditSchemaExtension.Size = new Size(42, 28);
            b_EditSchemaExtension.TabIndex = 61;
            b_EditSchemaExtension.Text = UiStrings.Bu();
            b_EditSchemaExtension.UseVisualStyleBackColor = true;
            b_EditSchemaExtension.Click += new EventHandler(b_Edit_Click);
            // 
            // cmbSchemaExtension
            // 
            cmbSchemaExtension.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cmbSchemaExtension.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSchemaExtension.FormattingEnabled = true;
            cmbSchemaExtension.Location = new Point(6, 25);
            cmbSchemaExtension.Margin = new Padding(4);
            cmbSchemaExtension.Name = UiStrings.aW();
            cmbSchemaExtension.Size = new Size(288, 27);
            cmbSchemaExtension.TabIndex = 59;
            cmbSchemaExtension.SelectedIndexChanged += new EventHandler(cmbSchemaExtension_SelectedIndexChanged);
            cmbSchemaExtension.Enter += new EventHandler(combo_Enter);
            // 
            // vGb_UserAttributes
            // 
            vGb_UserAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            vGb_UserAttributes.Controls.Add(lbl_UserAttribute);
            vGb_UserAttributes.Controls.Add(panelUserAttributeScroll);
            vGb_UserAttributes.Controls.Add(comboUserAttributes);
            vGb_UserAttributes.Controls.Add(b_EditUserAttribute);
            vGb_UserAttributes.Location = new Point(2, 2);
            vGb_UserAttributes.Margin = new Padding(2);
            vGb_UserAttributes.Name = UiStrings.aw();
            vGb_UserAttributes.Size = new Size(348, 141);
            vGb_UserAttributes.TabIndex = 64;
            vGb_UserAttributes.TabStop = false;
            vGb_UserAttributes.Text = UiStrings.aX();
            // 
            // lbl_UserAttribute
            // 
            lbl_UserAttribute.AutoSize = true;
            lbl_UserAttribute.Location = new Point(8, 55);
            lbl_UserAttribute.Name = UiStrings.ax();
            lbl_UserAttribute.Size = new Size(161, 19);
            lbl_UserAttribute.TabIndex = 69;
            lbl_UserAttribute.Text = UiStrings.aY();
            // 
            // panelUserAttributeScroll
            // 
            panelUserAttributeScroll.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panelUserAttributeScroll.AutoScroll = true;
            panelUserAttributeScroll.BackColor = SystemColors.ControlLightLight;
            panelUserAttributeScroll.BorderStyle = BorderStyle.FixedSingle;
            panelUserAttributeScroll.Controls.Add(panelExtensionInfo);
            panelUserAttributeScroll.Location = new Point(6, 77);
            panelUserAttributeScroll.Name = UiStrings.ay();
            panelUserAttributeScroll.Size = new Size(288, 58);
            panelUserAttributeScroll.TabIndex = 68;
            // 
            // panelExtensionInfo
            // 
            panelExtensionInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelExtensionInfo.Location = new Point(3, 3);
            panelExtensionInfo.Name = UiStrings.aZ();
            panelExtensionInfo.Size = new Size(280, 26);
            panelExtensionInfo.TabIndex = 0;
            // 
            // comboUserAttributes
            // 
            comboUserAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboUserAttributes.DropDownStyle = ComboBoxStyle.DropDownList;
            comboUserAttributes.FormattingEnabled = true;
            comboUserAttributes.Location = new Point(6, 25);
            comboUserAttributes.Margin = new Padding(4);
            comboUserAttributes.Name = UiStrings.az();
            comboUserAttributes.Size = new Size(288, 27);
            comboUserAttributes.TabIndex = 66;
            comboUserAttributes.SelectedIndexChanged += new EventHandler(comboUserAttributes_SelectedIndexChanged);
            comboUserAttributes.Enter += new EventHandler(comboUserAttributes_Enter);
            // 
            // b_EditUserAttribute
            // 
            b_EditUserAttribute.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            b_EditUserAttribute.Enabled = false;
            b_EditUserAttribute.Location = new Point(300, 24);
            b_EditUserAttribute.Name = UiStrings.BU();
            b_EditUserAttribute.Size = new Size(42, 28);
            b_EditUserAttribute.TabIndex = 60;
            b_EditUserAttribute.Text = UiStrings.Bu();
            b_EditUserAttribute.UseVisualStyleBackColor = true;
            b_EditUserAttribute.Click += new EventHandler(b_Edit_Click);
            // 
            // vGb_AttributeRelation
            // 
            vGb_AttributeRelation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            vGb_AttributeRelation.BackColor = SystemColors.ControlLightLight;
            vGb_AttributeRelation.Controls.Add(b_EditApplicationAttribute);
            vGb_AttributeRelation.Controls.Add(lblSourceApplication);
            vGb_AttributeRelation.Controls.Add(cmbExtensionAttributes);
            vGb_AttributeRelation.Controls.Add(combo_Application);
            vGb_AttributeRelation.Controls.Add(lbl_ApplicationAttr);
            vGb_AttributeRelation.Location = new Point(3, 22);
            vGb_AttributeRelation.Name = UiStrings.BA();
            vGb_AttributeRelation.Size = new Size(348, 138);
            vGb_AttributeRelation.TabIndex = 62;
            vGb_AttributeRelation.TabStop = false;
            vGb_AttributeRelation.Text = UiStrings.bq();
            // 
            // b_EditApplicationAttribute
            // 
            b_EditApplicationAttribute.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            b_EditApplicationAttribute.Enabled = false;
            b_EditApplicationAttribute.Location = new Point(300, 102);
            b_EditApplicationAttribute.Name = UiStrings.BX();
            b_EditApplicationAttribute.Size = new Size(42, 28);
            b_EditApplicationAttribute.TabIndex = 64;
            b_EditApplicationAttribute.Text = UiStrings.Bu();
            b_EditApplicationAttribute.UseVisualStyleBackColor = true;
            b_EditApplicationAttribute.Click += new EventHandler(b_Edit_Click);
            // 
            // lblSourceApplication
            // 
            lblSourceApplication.AutoSize = true;
            lblSourceApplication.Location = new Point(7, 23);
            lblSourceApplication.Name = UiStrings.BB();
            lblSourceApplication.Size = new Size(132, 19);
            lblSourceApplication.TabIndex = 63;
            lblSourceApplication.Text = UiStrings.Bb();
            // 
            // cmbExtensionAttributes
            // 
            cmbExtensionAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cmbExtensionAttributes.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbExtensionAttributes.FormattingEnabled = true;
            cmbExtensionAttributes.Location = new Point(6, 103);
            cmbExtensionAttributes.Margin = new Padding(4);
            cmbExtensionAttributes.Name = UiStrings.BC();
            cmbExtensionAttributes.Size = new Size(288, 27);
            cmbExtensionAttributes.TabIndex = 51;
            cmbExtensionAttributes.SelectedIndexChanged += new EventHandler(cmbExtensionAttributes_SelectedIndexChanged);
            cmbExtensionAttributes.Enter += new EventHandler(combo_Enter);
            // 
            // combo_Application
            // 
            combo_Application.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            combo_Application.DropDownStyle = ComboBoxStyle.DropDownList;
            combo_Application.FormattingEnabled = true;
            combo_Application.Location = new Point(6, 46);
            combo_Application.Margin = new Padding(4);
            combo_Application.Name = UiStrings.Bc();
            combo_Application.DisplayMember = "displayName";
            combo_Application.Size = new Size(288, 27);
            combo_Application.TabIndex = 62;
            combo_Application.SelectedIndexChanged += new EventHandler(combo_Application_SelectedIndexChanged);
            combo_Application.Enter += new EventHandler(combo_Enter);
            // 
            // lbl_ApplicationAttr
            // 
            lbl_ApplicationAttr.AutoSize = true;
            lbl_ApplicationAttr.Location = new Point(7, 80);
            lbl_ApplicationAttr.Name = UiStrings.BD();
            lbl_ApplicationAttr.Size = new Size(163, 19);
            lbl_ApplicationAttr.TabIndex = 55;
            lbl_ApplicationAttr.Text = UiStrings.BY();
            // 
            // pictureBoxHeader
            // 
            pictureBoxHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pictureBoxHeader.BackColor = Color.White;
            pictureBoxHeader.InitialImage = null;
            pictureBoxHeader.Location = new Point(0, 0);
            pictureBoxHeader.Name = UiStrings.Be();
            pictureBoxHeader.Padding = new Padding(4);
            pictureBoxHeader.Size = new Size(761, 44);
            pictureBoxHeader.TabIndex = 12;
            pictureBoxHeader.TabStop = false;
            // 
            // b_OK
            // 
            b_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            b_OK.DialogResult = DialogResult.OK;
            b_OK.Location = new Point(556, 693);
            b_OK.Name = UiStrings.By();
            b_OK.Size = new Size(95, 34);
            b_OK.TabIndex = 42;
            b_OK.Text = UiStrings.aj();
            b_OK.UseVisualStyleBackColor = true;
            // 
            // b_Cancel
            // 
            b_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            b_Cancel.DialogResult = DialogResult.Cancel;
            b_Cancel.Location = new Point(657, 693);
            b_Cancel.Name = UiStrings.BZ();
            b_Cancel.Size = new Size(95, 34);
            b_Cancel.TabIndex = 43;
            b_Cancel.Text = UiStrings.Bz();
            b_Cancel.UseVisualStyleBackColor = true;
            // 
            // pictureBoxLogo
            // 
            pictureBoxLogo.BackColor = SystemColors.ControlLightLight;
            pictureBoxLogo.BackgroundImage = AzureSyncGui.ImageResources.LoadBitmapNine();
            pictureBoxLogo.BackgroundImageLayout = ImageLayout.None;
            pictureBoxLogo.Location = new Point(2, 2);
            pictureBoxLogo.Name = UiStrings.BF();
            pictureBoxLogo.Size = new Size(160, 40);
            pictureBoxLogo.TabIndex = 44;
            pictureBoxLogo.TabStop = false;
            // 
            // lbl_IgnoreTypes
            // 
            lbl_IgnoreTypes.AutoSize = true;
            lbl_IgnoreTypes.Location = new Point(4, 128);
            lbl_IgnoreTypes.Name = UiStrings.bR();
            lbl_IgnoreTypes.Size = new Size(93, 19);
            lbl_IgnoreTypes.TabIndex = 81;
            lbl_IgnoreTypes.Text = UiStrings.br();
            // 
            // clb_IgnoredCards
            // 
            clb_IgnoredCards.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            clb_IgnoredCards.CheckOnClick = true;
            clb_IgnoredCards.FormattingEnabled = true;
            clb_IgnoredCards.Location = new Point(120, 128);
            clb_IgnoredCards.Name = UiStrings.bS();
            clb_IgnoredCards.ScrollAlwaysVisible = true;
            clb_IgnoredCards.Size = new Size(226, 48);
            clb_IgnoredCards.TabIndex = 80;
            clb_IgnoredCards.ItemCheck += new ItemCheckEventHandler(clb_IgnoredCards_ItemCheck);
            // 
            // CardAttributeSelectionForm
            // 
            AutoScaleDimensions = new SizeF(8F, 19F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(760, 737);
            Controls.Add(pictureBoxLogo);
            Controls.Add(b_Cancel);
            Controls.Add(b_OK);
            Controls.Add(pictureBoxHeader);
            Controls.Add(vGb_CardData_MainForm);
            Font = new Font(UiStrings.u(), 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Icon = (System.Drawing.Icon)resources.GetObject(UiStrings.V());
            Margin = new Padding(4);
            MinimumSize = new Size(654, 580);
            Name = UiStrings.bs();
            StartPosition = FormStartPosition.CenterParent;
            Text = UiStrings.bT();
            Load += new EventHandler(CardAttributeSelectionForm_Load);
            vGb_CardData_MainForm.ResumeLayout(false);
            panelMain.ResumeLayout(false);
            splitContainerAttributes.Panel1.ResumeLayout(false);
            splitContainerAttributes.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainerAttributes).EndInit();
            splitContainerAttributes.ResumeLayout(false);
            vGb_NativeAttributes.ResumeLayout(false);
            vGb_PinAttribute.ResumeLayout(false);
            vGb_LicenceplateAttribute.ResumeLayout(false);
            vGb_CardAttribute.ResumeLayout(false);
            vGb_CardSettings.ResumeLayout(false);
            vGb_CardSettings.PerformLayout();
            vGb_ExtendedProperties.ResumeLayout(false);
            tableLayoutAzureAttributes.ResumeLayout(false);
            vGb_SecurityAttributes.ResumeLayout(false);
            vGb_SecurityAttributes.PerformLayout();
            panelSecurityAttributeScroll.ResumeLayout(false);
            vGb_SchemaExtension.ResumeLayout(false);
            vGb_SchemaExtension.PerformLayout();
            panelExtensionAttribute.ResumeLayout(false);
            vGb_UserAttributes.ResumeLayout(false);
            vGb_UserAttributes.PerformLayout();
            panelUserAttributeScroll.ResumeLayout(false);
            vGb_AttributeRelation.ResumeLayout(false);
            vGb_AttributeRelation.PerformLayout();
            ((ISupportInitialize)pictureBoxHeader).EndInit();
            ((ISupportInitialize)pictureBoxLogo).EndInit();
            ResumeLayout(false);
        }
        #endregion

        #region HELP methods
        /// <summary>
        /// True when a source type shares this CardType; used to filter values passed to
        /// IgnoredCardTypes.
        /// </summary>
        private bool IsSourceCardType(ZallerenCardType ZallerenCardType) {
            return sourceCardTypes.Any(ZallerenCardType1 => ZallerenCardType1.CardType == ZallerenCardType.CardType);
        }

        /// <summary>
        /// Compares by CardType, so a different object with the same CardType still counts as
        /// ignored.
        /// </summary>
        private bool IsNotIgnored(ZallerenCardType ZallerenCardType)
        {
            return !ignoredCardTypes.Any(ZallerenCardType1 => ZallerenCardType1.CardType == ZallerenCardType.CardType);
        }

        /// <summary>
        /// Reads selectedCardType without a null check; FillCardTypeCombo calls it only after
        /// checking that field is set.
        /// </summary>
        private bool HasSelectedCardType(ZallerenCardType ZallerenCardType)
        {
            return ZallerenCardType.CardType == selectedCardType.CardType;
        }

        /// <summary>
        /// Same test as HasSelectedCardType; FillCardTypeCombo calls it with First only after Any
        /// has found a match, so First cannot throw there.
        /// </summary>
        private bool IsSelectedCardType(ZallerenCardType ZallerenCardType)
        {
            return ZallerenCardType.CardType == selectedCardType.CardType;        
        }
        /// <summary>
        /// Runs after the queued ItemCheck, when CheckedItems reflects the user's click. The
        /// checked items replace the ignored set, and the combo is refilled so that ignored types
        /// drop out; for example, sources {A, B, C} with A selected and B checked give a combo of
        /// {A, C}. The checked list itself is not rebuilt.
        /// </summary>
        private void ApplyCheckedIgnoredCards() {
            List<ZallerenCardType> lpct = clb_IgnoredCards.CheckedItems.Cast<ZallerenCardType>().ToList();

            ignoredCardTypes = lpct;
            FillCardTypeCombo();        
        }
        #endregion
    }

#pragma warning restore IDE1006 // Naming Styles
}
