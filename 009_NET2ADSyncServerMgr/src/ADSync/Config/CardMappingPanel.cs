/*
 * A user control for editing a card-mapping configuration. It chooses which attribute names feed
 * the card number, PIN, licence plate and card-type roles, plus a Net2 card type, a sync direction
 * and card-format options. The host calls LoadCardTypes, sets the Selected* attribute properties
 * (these only cache names), then calls SetValueLists, which fills the combos and reselects the
 * cached names. Combo and checkbox events run UpdateControlStates, which enables, disables and
 * resets controls according to the direction and chosen attributes. The updating flag and the
 * cached fields keep these event-driven passes from overwriting one another or the user's stored
 * preferences.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Net2Base.DAO;
using Net2ADSyncServerMgr.Resources;
using StringTables;

namespace ADSync.Config {
  /// <summary>
  /// Control state is split between the WinForms controls and cached fields; the getters mostly
  /// read controls, while several setters only write caches that later passes apply.
  /// </summary>
  public class CardMappingPanel : UserControl {
    /// <summary>
    /// Controls must exist before ApplyTexts touches them; the tooltip is kept so UpdateValueLists
    /// can retitle the card-type tooltips later.
    /// </summary>
    public CardMappingPanel(ToolTip toolTip) {
      InitializeComponent();
      ApplyTexts(toolTip);
    }

    /// <summary>
    /// Replaces the designer's placeholder texts with localized strings; gbxMapping.Text is
    /// assigned twice and the later gbxMapping string is the one shown.
    /// </summary>
    private void ApplyTexts(ToolTip toolTip) {
      mainToolTip = toolTip;
      toolTip.SetToolTip(cmbCardAttribute, ADGeneric_lang.selectADCardAttribute);
      toolTip.SetToolTip(lblCardAttribute, ADGeneric_lang.selectADCardAttribute);

      toolTip.SetToolTip(cmbNetCardType, ADGeneric_lang.selectCardTypeToNet2);
      toolTip.SetToolTip(lblNetCardType, ADGeneric_lang.selectCardTypeToNet2);
      toolTip.SetToolTip(cbxMifare, ADGeneric_lang.setCheckedIfUsingMifare);
      toolTip.SetToolTip(cbxCardsInHex, ADGeneric_lang.mifareMostlyInHex);
      toolTip.SetToolTip(cbxSwapBytes, ADGeneric_lang.bytesAreSomeTimesSwapped);
      toolTip.SetToolTip(cbxWarnOnMissingCard, ADGeneric_lang.addMissingCardWarning);
      toolTip.SetToolTip(rbSyncToAd, ADGeneric_lang.syncCardToADTT);
      toolTip.SetToolTip(rbSyncToNet2, ADGeneric_lang.syncCardToNet2TT);
      toolTip.SetToolTip(cbxLeadingZeros, ADGeneric_lang.leadingZerosInfo);
      toolTip.SetToolTip(cbxIgnoreOtherCardTypes, ADGeneric_lang.ttIgnoreOtherCardTypes);
      toolTip.SetToolTip(cmbLicensePlate, ADGeneric_lang.selectADLicensePlateAttribute);
      toolTip.SetToolTip(cbxSharedLicensePlate, ADGeneric_lang.ttSharedLP);

      gbxCardPin.Text = ADGeneric_lang.cardPinSettings;
      cbxSwapBytes.Text = ADGeneric_lang.swapBytes;
      cbxMifare.Text = ADGeneric_lang.adContainsMifare;
      gbxMapping.Text = ADGeneric_lang.adNet2Mapping;
      lblNetCardType.Text = ADGeneric_lang.cardType;
      lblCardAttribute.Text = ADGeneric_lang.adCardAttribute;

      lblTitle.Text = ADGeneric_lang.adCardSettings;
      cbxWarnOnMissingCard.Text = ADGeneric_lang.warnOnMissingCard;
      cbxCardsInHex.Text = ADGeneric_lang.cardsInHex;
      rbSyncToNet2.Text = ADGeneric_lang.syncCardToNet2;
      rbSyncToAd.Text = ADGeneric_lang.syncCardToAD;
      gbxMapping.Text = ADGeneric_lang.gbxMapping;
      lblPinAttribute.Text = ADGeneric_lang.adPinAttribute;
      cbxLeadingZeros.Text = ADGeneric_lang.leadingZeros;
      cbxIgnoreOtherCardTypes.Text = ADGeneric_lang.ignoreOtherCardTypes;
      lblLicensePlate.Text = ADGeneric_lang.adLicensePlateAttribute;

      cbxSharedLicensePlate.Text = ADGeneric_lang.cbxSharedLP;
    }

    /// <summary>
    /// Fills cmbNetCardType in dictionary order, skipping LicensePlate, and selects the entry whose
    /// integer value equals selectedCardType, or index 0 if none matches. Example: {A=0,
    /// LicensePlate, B=5} with 5 gives items [A, B] and index 1. Setting SelectedIndex raises
    /// cmbNetCardType_SelectedIndexChanged.
    /// </summary>
    public void LoadCardTypes(Dictionary<CardType, string> cardTypes, int selectedCardType) {
      var ind = 0;
      cmbNetCardType.Items.Clear();
      var i = 0;
      foreach (var kvp in cardTypes) {
        // CardTypes licenceplate and activedirectory are to be ignored.
        if (kvp.Key == CardType.LicensePlate) {
          ++i;
          continue;
        }

        var entry = new CardTypeEntry(kvp.Value, kvp.Key);
        cmbNetCardType.Items.Add(entry);
        if ((int)kvp.Key == selectedCardType) {
          // Count - 1 is the position just added, which can differ from the dictionary position
          // because skipped keys add no item.
          ind = cmbNetCardType.Items.Count - 1;
        }
        ++i;
      }

      cmbNetCardType.SelectedIndex = ind;
      // Remembered so UpdateAttributeSelectedState can restore the choice after
      // UpdateNoAttributeState clears it to -1.
      lastCardTypeIndex = ind;
    }

    /// <summary>
    /// The lists are kept by reference, one per direction; the radio state picks which one the
    /// combos show.
    /// </summary>
    public void SetValueLists(List<string> toAdValues, List<string> toNet2Values) {
      syncToAdValues = toAdValues;
      syncToNet2Values = toNet2Values;
      UpdateValueLists();
    }

    /// <summary>
    /// Depends on mainToolTip, so it must run after the constructor. Renames the first card-type
    /// entry: the syncAllCardTypes text when syncing to AD, and unspecified toward Net2.
    /// </summary>
    private void UpdateValueLists() {
      currentValues = rbSyncToAd.Checked ? syncToAdValues : syncToNet2Values;
      CardTypeEntry firstEntry = null;

      if (cmbNetCardType.Items.Count > 0) {
        firstEntry = cmbNetCardType.Items[0] as CardTypeEntry;
      }

      // Captured before the remove/insert below, which disturbs the selection, so the user's card
      // type can be put back afterwards.
      var index = cmbNetCardType.SelectedIndex;
      if (rbSyncToAd.Checked) {
        currentValues = syncToAdValues;
        if (firstEntry != null) {
          firstEntry.SetName(ADGeneric_lang.syncAllCardTypes);
          mainToolTip.SetToolTip(cmbNetCardType, ADGeneric_lang.selectCardTypeToAD);
          mainToolTip.SetToolTip(lblNetCardType, ADGeneric_lang.selectCardTypeToAD);
        }
      } else {
        currentValues = syncToNet2Values;
        if (firstEntry != null) {
          firstEntry.SetName(ADGeneric_lang.unspecified);
          mainToolTip.SetToolTip(cmbNetCardType, ADGeneric_lang.selectCardTypeToNet2);
          mainToolTip.SetToolTip(lblNetCardType, ADGeneric_lang.selectCardTypeToNet2);
        }
      }

      // Removing and reinserting the same entry makes the combo show its new name.
      if (firstEntry != null) {
        cmbNetCardType.Items.RemoveAt(0);
        cmbNetCardType.Items.Insert(0, firstEntry);
        cmbNetCardType.SelectedIndex = index;
      }

      FillAttributeCombos();
    }

    /// <summary>
    /// Does nothing until SetValueLists supplies a list. Each combo gets the current list minus the
    /// names cached for the other three roles, then reselects its own cached name, falling back to
    /// index 0 when that name is null or absent. Example: card "a", PIN "b" gives a card combo
    /// without "b" and a PIN combo without "a". Each SelectedIndex assignment can raise
    /// cmbAttribute_SelectedIndexChanged.
    /// </summary>
    private void FillAttributeCombos() {
      if (currentValues != null) {
        FillCombo(cmbCardTypeAttribute, currentValues, pinAttribute, licensePlateAttribute, cardAttribute);
        FillCombo(cmbCardAttribute, currentValues, pinAttribute, licensePlateAttribute, cardTypeAttribute);
        FillCombo(cmbPinAttribute, currentValues, cardAttribute, licensePlateAttribute, cardTypeAttribute);
        FillCombo(cmbLicensePlate, currentValues, cardAttribute, pinAttribute, cardTypeAttribute);
        
        var index = cardAttribute == null ? 0 : cmbCardAttribute.Items.IndexOf(cardAttribute);
        cmbCardAttribute.SelectedIndex = index >= 0 ? index : 0;

        index = pinAttribute == null ? 0 : cmbPinAttribute.Items.IndexOf(pinAttribute);
        cmbPinAttribute.SelectedIndex = index >= 0 ? index : 0;

        index = licensePlateAttribute == null ? 0 : cmbLicensePlate.Items.IndexOf(licensePlateAttribute);
        cmbLicensePlate.SelectedIndex = index >= 0 ? index : 0;

        // The card-type attribute alone also treats blank or whitespace as no choice.
        index = string.IsNullOrWhiteSpace(cardTypeAttribute)
          ? 0
          : cmbCardTypeAttribute.Items.IndexOf(cardTypeAttribute);

        cmbCardTypeAttribute.SelectedIndex = index >= 0 ? index : 0;
      }
    }

    /// <summary>
    /// Comparison is ordinal and case-sensitive; one fixed pool string is added even when excluded,
    /// so it can appear in every combo at once. Duplicate values are added as often as they occur.
    /// </summary>
    private void FillCombo(ComboBox combo, List<string> values, params string[] excluded) {
      combo.Items.Clear();
      foreach (var item in values) {
        if (!excluded.Any(s => string.Equals(s, item))
            || item.Equals(StringPool.GetString6())
        )
          combo.Items.Add(item);
      }
    }

    /// <summary>
    /// The state methods change checkboxes, radios and combo selections whose events call back
    /// here; the flag makes those nested calls return at once. Index 0, the first list entry,
    /// counts as no card attribute, like -1.
    /// </summary>
    private void UpdateControlStates() {
      if (updating) return;
      updating = true;

      if (cmbCardAttribute.SelectedIndex > 0) {
        UpdateAttributeSelectedState();
      } else {
        UpdateNoAttributeState();
      }
      updating = false;
    }

    private void cbxMifare_CheckedChanged(object sender, EventArgs e) {
      UpdateControlStates();
    }

    /// <summary>
    /// Both radios share this handler and each switch fires it for both; only the newly checked one
    /// acts, so the refresh runs once. UpdateValueLists is not guarded by updating, so it still
    /// runs when a state pass flips a radio.
    /// </summary>
    private void rbSync_CheckedChanged(object sender, EventArgs e) {
      var rb = sender as RadioButton;
      if (rb.Checked) {
        UpdateControlStates();
        UpdateValueLists();
      }
    }

    private void cmbAttribute_SelectedIndexChanged(object sender, EventArgs e) {
      UpdateControlStates();
    }

    /// <summary>
    /// Rebuilds the entered combo from the cached names of the other roles, which change only on
    /// Leave. The card-type combo is always filled from the to-Net2 list, unlike in
    /// FillAttributeCombos.
    /// </summary>
    private void cmbAttribute_Enter(object sender, EventArgs e) {
      var cbx = sender as ComboBox;
      var tmp = cbx.SelectedItem;

      if (sender == cmbCardAttribute) {
        FillCombo(cmbCardAttribute, currentValues, pinAttribute, licensePlateAttribute, cardTypeAttribute);
      } else if (sender == cmbPinAttribute) {
        FillCombo(cmbPinAttribute, currentValues, cardAttribute, licensePlateAttribute, cardTypeAttribute);
      } else if (sender == cmbCardTypeAttribute) {
        FillCombo(cmbCardTypeAttribute, syncToNet2Values, pinAttribute, licensePlateAttribute, cardAttribute);
      } else {
        FillCombo(cmbLicensePlate, currentValues, cardAttribute, pinAttribute, cardTypeAttribute);
      }

      // Retain SelectedItem
      if (tmp != null) {
        cbx.SelectedItem = tmp;
      }
    }

    /// <summary>
    /// The Leave handlers cache the selected name (null when nothing is selected); these caches
    /// drive exclusion in FillCombo and reselection in FillAttributeCombos.
    /// </summary>
    private void cmbCardAttribute_Leave(object sender, EventArgs e) {
      cardAttribute = cmbCardAttribute.SelectedItem as String;
    }

    private void cmbPinAttribute_Leave(object sender, EventArgs e) {
      pinAttribute = cmbPinAttribute.SelectedItem as String;
    }

    private void cmbCardTypeAttribute_Leave(object sender, EventArgs e) {
      cardTypeAttribute = cmbCardTypeAttribute.SelectedItem as String;
    }

    private void cmbLicensePlate_Leave(object sender, EventArgs e) {
      licensePlateAttribute = cmbLicensePlate.SelectedItem as String;
    }

    /// <summary>
    /// Shows a modal help dialog and returns when it is closed.
    /// </summary>
    private void picCardAttributeInfo_Click(object sender, EventArgs e) {
      var aInfo = new CardAttributeInfoDialog();

      aInfo.Text = ADGeneric_lang.cardAttributeInfo;
      aInfo.SetInfoText(ADGeneric_lang.cardAttributeInfoText);

      aInfo.ShowDialog();
    }

    /// <summary>
    /// Handles Click rather than CheckedChanged, so the state methods' programmatic Checked = false
    /// does not erase the stored preference they later restore.
    /// </summary>
    private void cbxIgnoreOtherCardTypes_Click(object sender, EventArgs e) {
      ignoreOtherCardTypes = cbxIgnoreOtherCardTypes.Checked;
    }

    /// <summary>
    /// Ignores changes made during a state pass for the same reason, keeping the cached value as
    /// the user's choice.
    /// </summary>
    private void cbxSharedLicensePlate_CheckedChanged(object sender, EventArgs e) {
      if (!updating) {
        sharedLicensePlate = cbxSharedLicensePlate.Checked;
      }
    }

    private void cmbNetCardType_SelectedIndexChanged(object sender, EventArgs e) {
      UpdateControlStates();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Reads the combo, not the cache, and returns a fixed pool string when nothing is selected, as
    /// after a state pass sets index -1. The setter only caches; it takes effect at the next
    /// FillAttributeCombos.
    /// </summary>
    public string SelectedCardType {
      get {
        return (cmbCardTypeAttribute.SelectedItem == null) ? StringPool.GetString5() : cmbCardTypeAttribute.SelectedItem as String;
      }
      set {
        cardTypeAttribute = value;
      }
    }

    public bool MifareChecked {
      get {
        return cbxMifare.Checked;
      }
      set {
        // The flag makes the CheckedChanged handler's UpdateControlStates return at once, so
        // setting this does not refresh dependent controls.
        updating = true;
        cbxMifare.Checked = value;
        updating = false;
      }
    }

    public bool SwapBytes {
      get {
        return cbxSwapBytes.Checked;
      }
      set {
        cbxSwapBytes.Checked = value;
      }
    }

    public bool CardsInHex {
      get {
        return cbxCardsInHex.Checked;
      }
      set {
        cbxCardsInHex.Checked = value;
      }
    }

    public bool WarnOnMissingCard {
      get {
        return cbxWarnOnMissingCard.Checked;
      }
      set {
        cbxWarnOnMissingCard.Checked = value;
      }
    }

    public bool SharedLicensePlate {
      get {
        return cbxSharedLicensePlate.Checked;
      }
      // Only caches; the checkbox receives the value when a state pass runs with a licence plate
      // chosen and direction toward Net2.
      set {
        sharedLicensePlate = value;
      }
    }

    /// <summary>
    /// Checking one radio unchecks the other in the same group box, which raises
    /// rbSync_CheckedChanged and refreshes states and lists.
    /// </summary>
    public bool SyncToAd {
      get {
        return rbSyncToAd.Checked;
      }
      set {
        if (value) {
          rbSyncToAd.Checked = true;
          return;
        }

        rbSyncToNet2.Checked = true;
      }
    }

    /// <summary>
    /// Returns 0 when nothing is selected, as after UpdateNoAttributeState clears the combo.
    /// </summary>
    public int SelectedNetCardType {
      get {
        var entry = cmbNetCardType.SelectedItem as CardTypeEntry;
        return entry == null ? 0 : (int)entry.CardType();
      }
    }

    public bool LeadingZeros {
      get {
        return cbxLeadingZeros.Checked;
      }
      set {
        cbxLeadingZeros.Checked = value;
      }
    }

    public bool IgnoreOtherCardTypes {
      get {
        return cbxIgnoreOtherCardTypes.Checked;
      }
      set {
        // Writes the cache as well as the checkbox, because later state passes restore the
        // checkbox from the cache.
        ignoreOtherCardTypes = value;
        cbxIgnoreOtherCardTypes.Checked = value;
      }
    }

    /// <summary>
    /// These three setters only cache names; call them before SetValueLists or a direction change
    /// so FillAttributeCombos selects them.
    /// </summary>
    public string SelectedCardAttribute
    {
      get { return cmbCardAttribute.SelectedItem as string; }
      set { cardAttribute = value; }
    }

    public string SelectedPinAttribute
    {
      get { return cmbPinAttribute.SelectedItem as string; }
      set { pinAttribute = value; }
    }

    public string SelectedLicensePlate
    {
      get { return cmbLicensePlate.SelectedItem as string; }
      set { licensePlateAttribute = value; }
    }

    private List<string> syncToAdValues;
    private List<string> syncToNet2Values;
    /// <summary>
    /// Either syncToAdValues or syncToNet2Values, chosen by the direction radios.
    /// </summary>
    private List<string> currentValues;
    private string cardAttribute;
    private string pinAttribute;
    private string licensePlateAttribute;
    private string cardTypeAttribute;
    /// <summary>
    /// True while a state pass or the MifareChecked setter runs.
    /// </summary>
    private bool updating;
    private bool ignoreOtherCardTypes;
    private bool sharedLicensePlate;
    private ToolTip mainToolTip;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel pnlMain;
    private System.Windows.Forms.GroupBox gbxCardPin;
    private System.Windows.Forms.CheckBox cbxWarnOnMissingCard;
    private System.Windows.Forms.CheckBox cbxSwapBytes;
    private System.Windows.Forms.CheckBox cbxCardsInHex;
    private System.Windows.Forms.CheckBox cbxMifare;
    private System.Windows.Forms.GroupBox gbxMapping;
    private System.Windows.Forms.ComboBox cmbCardAttribute;
    private System.Windows.Forms.Label lblCardAttribute;
    private System.Windows.Forms.Label lblTitle;
    private System.Windows.Forms.RadioButton rbSyncToAd;
    private System.Windows.Forms.RadioButton rbSyncToNet2;
    private System.Windows.Forms.Label lblPinAttribute;
    private System.Windows.Forms.ComboBox cmbPinAttribute;
    private System.Windows.Forms.CheckBox cbxLeadingZeros;
    private System.Windows.Forms.Label lblLicensePlate;
    private System.Windows.Forms.ComboBox cmbLicensePlate;
    private System.Windows.Forms.CheckBox cbxIgnoreOtherCardTypes;
    private System.Windows.Forms.PictureBox picCardAttributeInfo;
    private System.Windows.Forms.Label lblCardTypeAttribute;
    private System.Windows.Forms.ComboBox cmbCardTypeAttribute;
    private System.Windows.Forms.Label lblNetCardType;
    private System.Windows.Forms.ComboBox cmbNetCardType;
    private System.Windows.Forms.CheckBox cbxSharedLicensePlate;
    /// <summary>
    /// Holds the last non-negative card-type index; -1 until LoadCardTypes runs.
    /// </summary>
    int lastCardTypeIndex = -1;

    /// <summary>
    /// Four attribute combos share the SelectedIndexChanged and Enter handlers; each has its own
    /// Leave handler.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CardMappingPanel));
      this.pnlMain = new System.Windows.Forms.Panel();
      this.gbxCardPin = new System.Windows.Forms.GroupBox();
      this.cbxWarnOnMissingCard = new System.Windows.Forms.CheckBox();
      this.cbxSwapBytes = new System.Windows.Forms.CheckBox();
      this.cbxCardsInHex = new System.Windows.Forms.CheckBox();
      this.cbxMifare = new System.Windows.Forms.CheckBox();
      this.gbxMapping = new System.Windows.Forms.GroupBox();
      this.cbxSharedLicensePlate = new System.Windows.Forms.CheckBox();
      this.lblCardTypeAttribute = new System.Windows.Forms.Label();
      this.cmbCardTypeAttribute = new System.Windows.Forms.ComboBox();
      this.rbSyncToAd = new System.Windows.Forms.RadioButton();
      this.lblNetCardType = new System.Windows.Forms.Label();
      this.cmbNetCardType = new System.Windows.Forms.ComboBox();
      this.picCardAttributeInfo = new System.Windows.Forms.PictureBox();
      this.cbxIgnoreOtherCardTypes = new System.Windows.Forms.CheckBox();
      this.lblLicensePlate = new System.Windows.Forms.Label();
      this.cmbLicensePlate = new System.Windows.Forms.ComboBox();
      this.cbxLeadingZeros = new System.Windows.Forms.CheckBox();
      this.lblPinAttribute = new System.Windows.Forms.Label();
      this.cmbPinAttribute = new System.Windows.Forms.ComboBox();
      this.rbSyncToNet2 = new System.Windows.Forms.RadioButton();
      this.cmbCardAttribute = new System.Windows.Forms.ComboBox();
      this.lblCardAttribute = new System.Windows.Forms.Label();
      this.lblTitle = new System.Windows.Forms.Label();
      this.pnlMain.SuspendLayout();
      this.gbxCardPin.SuspendLayout();
      this.gbxMapping.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picCardAttributeInfo)).BeginInit();
      this.SuspendLayout();
      this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top 
      | System.Windows.Forms.AnchorStyles.Bottom) 
      | System.Windows.Forms.AnchorStyles.Left) 
      | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlMain.Controls.Add(this.gbxCardPin);
      this.pnlMain.Controls.Add(this.gbxMapping);
      this.pnlMain.Controls.Add(this.lblTitle);
      this.pnlMain.Font = new System.Drawing.Font(StringPool.GetString7(), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.pnlMain.Location = new System.Drawing.Point(0, 0);
      this.pnlMain.Name = StringPool.GetString8();
      this.pnlMain.Size = new System.Drawing.Size(574, 388);
      this.pnlMain.TabIndex = 44;
      this.gbxCardPin.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.gbxCardPin.Controls.Add(this.cbxWarnOnMissingCard);
      this.gbxCardPin.Controls.Add(this.cbxSwapBytes);
      this.gbxCardPin.Controls.Add(this.cbxCardsInHex);
      this.gbxCardPin.Controls.Add(this.cbxMifare);
      this.gbxCardPin.Location = new System.Drawing.Point(19, 315);
      this.gbxCardPin.Name = StringPool.GetString9();
      this.gbxCardPin.Size = new System.Drawing.Size(537, 70);
      this.gbxCardPin.TabIndex = 64;
      this.gbxCardPin.TabStop = false;
      this.gbxCardPin.Text = StringPool.GetString10();
      this.cbxWarnOnMissingCard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
      | System.Windows.Forms.AnchorStyles.Right)));
      this.cbxWarnOnMissingCard.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.cbxWarnOnMissingCard.Location = new System.Drawing.Point(270, 42);
      this.cbxWarnOnMissingCard.Name = StringPool.GetString11();
      this.cbxWarnOnMissingCard.Size = new System.Drawing.Size(259, 23);
      this.cbxWarnOnMissingCard.TabIndex = 78;
      this.cbxWarnOnMissingCard.Text = StringPool.GetString12();
      this.cbxWarnOnMissingCard.UseVisualStyleBackColor = true;
      this.cbxSwapBytes.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.cbxSwapBytes.Location = new System.Drawing.Point(6, 40);
      this.cbxSwapBytes.Name = StringPool.GetString13();
      this.cbxSwapBytes.Size = new System.Drawing.Size(240, 23);
      this.cbxSwapBytes.TabIndex = 72;
      this.cbxSwapBytes.Text = StringPool.GetString14();
      this.cbxSwapBytes.UseVisualStyleBackColor = true;
      this.cbxCardsInHex.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
      | System.Windows.Forms.AnchorStyles.Right)));
      this.cbxCardsInHex.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.cbxCardsInHex.Location = new System.Drawing.Point(270, 18);
      this.cbxCardsInHex.Name = StringPool.GetString15();
      this.cbxCardsInHex.Size = new System.Drawing.Size(259, 23);
      this.cbxCardsInHex.TabIndex = 71;
      this.cbxCardsInHex.Text = StringPool.GetString16();
      this.cbxCardsInHex.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
      this.cbxCardsInHex.UseVisualStyleBackColor = true;
      this.cbxMifare.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.cbxMifare.Location = new System.Drawing.Point(6, 18);
      this.cbxMifare.Name = StringPool.GetString17();
      this.cbxMifare.Size = new System.Drawing.Size(240, 23);
      this.cbxMifare.TabIndex = 75;
      this.cbxMifare.Text = StringPool.GetString18();
      this.cbxMifare.UseVisualStyleBackColor = true;
      this.cbxMifare.CheckedChanged += new System.EventHandler(this.cbxMifare_CheckedChanged);
      this.gbxMapping.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.gbxMapping.Controls.Add(this.cbxSharedLicensePlate);
      this.gbxMapping.Controls.Add(this.lblCardTypeAttribute);
      this.gbxMapping.Controls.Add(this.cmbCardTypeAttribute);
      this.gbxMapping.Controls.Add(this.rbSyncToAd);
      this.gbxMapping.Controls.Add(this.lblNetCardType);
      this.gbxMapping.Controls.Add(this.cmbNetCardType);
      this.gbxMapping.Controls.Add(this.picCardAttributeInfo);
      this.gbxMapping.Controls.Add(this.cbxIgnoreOtherCardTypes);
      this.gbxMapping.Controls.Add(this.lblLicensePlate);
      this.gbxMapping.Controls.Add(this.cmbLicensePlate);
      this.gbxMapping.Controls.Add(this.cbxLeadingZeros);
      this.gbxMapping.Controls.Add(this.lblPinAttribute);
      this.gbxMapping.Controls.Add(this.cmbPinAttribute);
      this.gbxMapping.Controls.Add(this.rbSyncToNet2);
      this.gbxMapping.Controls.Add(this.cmbCardAttribute);
      this.gbxMapping.Controls.Add(this.lblCardAttribute);
      this.gbxMapping.Location = new System.Drawing.Point(19, 50);
      this.gbxMapping.Name = StringPool.GetString19();
      this.gbxMapping.Size = new System.Drawing.Size(537, 262);
      this.gbxMapping.TabIndex = 63;
      this.gbxMapping.TabStop = false;
      this.gbxMapping.Text = StringPool.GetString20();
      this.cbxSharedLicensePlate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.cbxSharedLicensePlate.Location = new System.Drawing.Point(6, 232);
      this.cbxSharedLicensePlate.Name = StringPool.GetString21();
      this.cbxSharedLicensePlate.Size = new System.Drawing.Size(523, 23);
      this.cbxSharedLicensePlate.TabIndex = 93;
      this.cbxSharedLicensePlate.Text = StringPool.GetString22();
      this.cbxSharedLicensePlate.UseVisualStyleBackColor = true;
      this.cbxSharedLicensePlate.CheckedChanged += new System.EventHandler(this.cbxSharedLicensePlate_CheckedChanged);
      this.lblCardTypeAttribute.AutoSize = true;
      this.lblCardTypeAttribute.Location = new System.Drawing.Point(6, 154);
      this.lblCardTypeAttribute.Name = StringPool.GetString23();
      this.lblCardTypeAttribute.Size = new System.Drawing.Size(203, 19);
      this.lblCardTypeAttribute.TabIndex = 92;
      this.lblCardTypeAttribute.Text = StringPool.GetString24();
      this.cmbCardTypeAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
      | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbCardTypeAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbCardTypeAttribute.FormattingEnabled = true;
      this.cmbCardTypeAttribute.Location = new System.Drawing.Point(234, 151);
      this.cmbCardTypeAttribute.Name = StringPool.GetString25();
      this.cmbCardTypeAttribute.Size = new System.Drawing.Size(295, 27);
      this.cmbCardTypeAttribute.TabIndex = 91;
      this.cmbCardTypeAttribute.SelectedIndexChanged += new System.EventHandler(this.cmbAttribute_SelectedIndexChanged);
      this.cmbCardTypeAttribute.Enter += new System.EventHandler(this.cmbAttribute_Enter);
      this.cmbCardTypeAttribute.Leave += new System.EventHandler(this.cmbCardTypeAttribute_Leave);
      this.rbSyncToAd.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.rbSyncToAd.Location = new System.Drawing.Point(270, 184);
      this.rbSyncToAd.Name = StringPool.GetString26();
      this.rbSyncToAd.Size = new System.Drawing.Size(259, 23);
      this.rbSyncToAd.TabIndex = 70;
      this.rbSyncToAd.TabStop = true;
      this.rbSyncToAd.Text = StringPool.GetString27();
      this.rbSyncToAd.UseVisualStyleBackColor = true;
      this.rbSyncToAd.CheckedChanged += new System.EventHandler(this.rbSync_CheckedChanged);
      this.lblNetCardType.AutoSize = true;
      this.lblNetCardType.Location = new System.Drawing.Point(6, 58);
      this.lblNetCardType.Name = StringPool.GetString28();
      this.lblNetCardType.Size = new System.Drawing.Size(110, 19);
      this.lblNetCardType.TabIndex = 90;
      this.lblNetCardType.Text = StringPool.GetString29();
      this.cmbNetCardType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
      | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbNetCardType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbNetCardType.FormattingEnabled = true;
      this.cmbNetCardType.Location = new System.Drawing.Point(234, 55);
      this.cmbNetCardType.Name = StringPool.GetString30();
      this.cmbNetCardType.Size = new System.Drawing.Size(295, 27);
      this.cmbNetCardType.TabIndex = 89;
      this.cmbNetCardType.SelectedIndexChanged += new System.EventHandler(this.cmbNetCardType_SelectedIndexChanged);
      this.picCardAttributeInfo.Cursor = System.Windows.Forms.Cursors.Hand;
      this.picCardAttributeInfo.Image = ((System.Drawing.Image)(resources.GetObject(StringPool.GetString31())));
      this.picCardAttributeInfo.Location = new System.Drawing.Point(184, 23);
      this.picCardAttributeInfo.Name = StringPool.GetString32();
      this.picCardAttributeInfo.Size = new System.Drawing.Size(24, 24);
      this.picCardAttributeInfo.TabIndex = 88;
      this.picCardAttributeInfo.TabStop = false;
      this.picCardAttributeInfo.Click += new System.EventHandler(this.picCardAttributeInfo_Click);
      this.cbxIgnoreOtherCardTypes.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.cbxIgnoreOtherCardTypes.Location = new System.Drawing.Point(270, 208);
      this.cbxIgnoreOtherCardTypes.Name = StringPool.GetString33();
      this.cbxIgnoreOtherCardTypes.Size = new System.Drawing.Size(259, 23);
      this.cbxIgnoreOtherCardTypes.TabIndex = 87;
      this.cbxIgnoreOtherCardTypes.Text = StringPool.GetString34();
      this.cbxIgnoreOtherCardTypes.UseVisualStyleBackColor = true;
      this.cbxIgnoreOtherCardTypes.Click += new System.EventHandler(this.cbxIgnoreOtherCardTypes_Click);
      this.lblLicensePlate.AutoSize = true;
      this.lblLicensePlate.Location = new System.Drawing.Point(6, 122);
      this.lblLicensePlate.Name = StringPool.GetString35();
      this.lblLicensePlate.Size = new System.Drawing.Size(182, 19);
      this.lblLicensePlate.TabIndex = 86;
      this.lblLicensePlate.Text = StringPool.GetString36();
      this.cmbLicensePlate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
      | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbLicensePlate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbLicensePlate.FormattingEnabled = true;
      this.cmbLicensePlate.Location = new System.Drawing.Point(234, 119);
      this.cmbLicensePlate.Name = StringPool.GetString37();
      this.cmbLicensePlate.Size = new System.Drawing.Size(295, 27);
      this.cmbLicensePlate.TabIndex = 85;
      this.cmbLicensePlate.SelectedIndexChanged += new System.EventHandler(this.cmbAttribute_SelectedIndexChanged);
      this.cmbLicensePlate.Enter += new System.EventHandler(this.cmbAttribute_Enter);
      this.cmbLicensePlate.Leave += new System.EventHandler(this.cmbLicensePlate_Leave);
      this.cbxLeadingZeros.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.cbxLeadingZeros.Location = new System.Drawing.Point(6, 208);
      this.cbxLeadingZeros.Name = StringPool.GetString38();
      this.cbxLeadingZeros.Size = new System.Drawing.Size(240, 23);
      this.cbxLeadingZeros.TabIndex = 79;
      this.cbxLeadingZeros.Text = StringPool.GetString39();
      this.cbxLeadingZeros.UseVisualStyleBackColor = true;
      this.lblPinAttribute.AutoSize = true;
      this.lblPinAttribute.Location = new System.Drawing.Point(6, 90);
      this.lblPinAttribute.Name = StringPool.GetString40();
      this.lblPinAttribute.Size = new System.Drawing.Size(118, 19);
      this.lblPinAttribute.TabIndex = 84;
      this.lblPinAttribute.Text = StringPool.GetString41();
      this.cmbPinAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
      | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbPinAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbPinAttribute.FormattingEnabled = true;
      this.cmbPinAttribute.Location = new System.Drawing.Point(234, 87);
      this.cmbPinAttribute.Name = StringPool.GetString42();
      this.cmbPinAttribute.Size = new System.Drawing.Size(295, 27);
      this.cmbPinAttribute.TabIndex = 83;
      this.cmbPinAttribute.SelectedIndexChanged += new System.EventHandler(this.cmbAttribute_SelectedIndexChanged);
      this.cmbPinAttribute.Enter += new System.EventHandler(this.cmbAttribute_Enter);
      this.cmbPinAttribute.Leave += new System.EventHandler(this.cmbPinAttribute_Leave);
      this.rbSyncToNet2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.rbSyncToNet2.Location = new System.Drawing.Point(6, 184);
      this.rbSyncToNet2.Name = StringPool.GetString43();
      this.rbSyncToNet2.Size = new System.Drawing.Size(240, 23);
      this.rbSyncToNet2.TabIndex = 69;
      this.rbSyncToNet2.TabStop = true;
      this.rbSyncToNet2.Text = StringPool.GetString44();
      this.rbSyncToNet2.UseVisualStyleBackColor = true;
      this.rbSyncToNet2.CheckedChanged += new System.EventHandler(this.rbSync_CheckedChanged);
      this.cmbCardAttribute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
      | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbCardAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbCardAttribute.FormattingEnabled = true;
      this.cmbCardAttribute.Location = new System.Drawing.Point(234, 23);
      this.cmbCardAttribute.Name = StringPool.GetString45();
      this.cmbCardAttribute.Size = new System.Drawing.Size(295, 27);
      this.cmbCardAttribute.TabIndex = 64;
      this.cmbCardAttribute.SelectedIndexChanged += new System.EventHandler(this.cmbAttribute_SelectedIndexChanged);
      this.cmbCardAttribute.Enter += new System.EventHandler(this.cmbAttribute_Enter);
      this.cmbCardAttribute.Leave += new System.EventHandler(this.cmbCardAttribute_Leave);
      this.lblCardAttribute.AutoSize = true;
      this.lblCardAttribute.Location = new System.Drawing.Point(6, 26);
      this.lblCardAttribute.Name = StringPool.GetString46();
      this.lblCardAttribute.Size = new System.Drawing.Size(144, 19);
      this.lblCardAttribute.TabIndex = 63;
      this.lblCardAttribute.Text = StringPool.GetString47();
      this.lblTitle.AutoSize = true;
      this.lblTitle.Font = new System.Drawing.Font(StringPool.GetString7(), 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblTitle.Location = new System.Drawing.Point(12, 4);
      this.lblTitle.Name = StringPool.GetString48();
      this.lblTitle.Size = new System.Drawing.Size(253, 42);
      this.lblTitle.TabIndex = 60;
      this.lblTitle.Text = StringPool.GetString49();
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.pnlMain);
      this.Name = StringPool.GetString50();
      this.Size = new System.Drawing.Size(574, 388);
      this.pnlMain.ResumeLayout(false);
      this.pnlMain.PerformLayout();
      this.gbxCardPin.ResumeLayout(false);
      this.gbxMapping.ResumeLayout(false);
      this.gbxMapping.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picCardAttributeInfo)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Runs when a card attribute is chosen. Toward AD it restores the card type, clears and locks
    /// the Net2-only options and allows leading zeros. Toward Net2 it restores cached shared-plate
    /// and ignore preferences and disallows leading zeros. Example: card type 2, attribute cleared
    /// (index -1, memory stays 2), attribute chosen again brings back 2.
    /// </summary>
    void UpdateAttributeSelectedState() {
      var selectedIndex = cmbNetCardType.SelectedIndex;
      if (selectedIndex >= 0) lastCardTypeIndex = selectedIndex;

      rbSyncToNet2.Enabled = true;

      if (rbSyncToAd.Checked) {
        rbSyncToAd.BackColor = Color.Gold;
        cmbNetCardType.SelectedIndex = lastCardTypeIndex >= 0 ? lastCardTypeIndex : 0;
        cmbNetCardType.Enabled = true;
        lblNetCardType.Enabled = true;

        cmbCardTypeAttribute.SelectedIndex = -1;
        cmbCardTypeAttribute.Enabled = false;
        lblCardTypeAttribute.Enabled = false;

        cbxMifare.Enabled = false;
        cbxMifare.Checked = false;
        cbxLeadingZeros.Enabled = true;

        cbxIgnoreOtherCardTypes.Enabled = false;
        cbxIgnoreOtherCardTypes.Checked = false;

        cbxWarnOnMissingCard.Enabled = false;
        cbxWarnOnMissingCard.Checked = false;

        cbxSharedLicensePlate.Enabled = false;
        cbxSharedLicensePlate.Checked = false;
      } else {
        rbSyncToAd.BackColor = System.Drawing.SystemColors.Control;
        cmbNetCardType.Enabled = true;
        lblNetCardType.Enabled = true;
        cmbCardTypeAttribute.Enabled = true;
        lblCardTypeAttribute.Enabled = true;

        cbxMifare.Enabled = true;
        // Uses the index captured on entry; 0 is the first entry (unspecified toward Net2), so
        // ignoring other types needs a specific type.
        cbxIgnoreOtherCardTypes.Enabled = selectedIndex > 0;
        cbxSharedLicensePlate.Enabled = true;
        cbxSharedLicensePlate.Checked = sharedLicensePlate;

        cbxIgnoreOtherCardTypes.Checked = selectedIndex > 0 ? ignoreOtherCardTypes : false;

        if (cmbNetCardType.SelectedIndex < 0) {
          cmbNetCardType.SelectedIndex = lastCardTypeIndex >= 0 ? lastCardTypeIndex : 0;
        }

        cbxLeadingZeros.Enabled = false;
        cbxLeadingZeros.Checked = false;

        cbxWarnOnMissingCard.Enabled = cmbCardAttribute.SelectedIndex > 0;
      }

      // In the AD branch Mifare was just unchecked, so only the else part applies there. Checking
      // Mifare forces the Net2 direction and locks the AD radio, since hex and swap options are
      // only offered with Mifare.
      if (cbxMifare.Checked) {
        cbxSwapBytes.Enabled = true;
        cbxCardsInHex.Enabled = true;
        rbSyncToNet2.Checked = true;
        rbSyncToAd.Enabled = false;
      } else {
        rbSyncToAd.Enabled = true;
        cbxCardsInHex.Enabled = false;
        cbxCardsInHex.Checked = false;
        cbxSwapBytes.Enabled = false;
        cbxSwapBytes.Checked = false;
      }

    }

    /// <summary>
    /// Runs when no card attribute is chosen: clears and disables the card type and every
    /// card-format option. The PIN, licence plate and card-type choices then decide which direction
    /// and ignore options are allowed.
    /// </summary>
    void UpdateNoAttributeState() {
      var hasPin = cmbPinAttribute.SelectedIndex > 0;
      var hasLicensePlate = cmbLicensePlate.SelectedIndex > 0;
      var hasCardType = cmbCardTypeAttribute.SelectedIndex > 0;
      var toNet2 = rbSyncToNet2.Checked;

      cmbNetCardType.SelectedIndex = -1;
      cmbNetCardType.Enabled = false;
      lblNetCardType.Enabled = false;

      cbxWarnOnMissingCard.Enabled = false;
      cbxWarnOnMissingCard.Checked = false;

      cbxMifare.Enabled = false;
      cbxMifare.Checked = false;

      cbxCardsInHex.Enabled = false;
      cbxCardsInHex.Checked = false;

      cbxSwapBytes.Enabled = false;
      cbxSwapBytes.Checked = false;

      cbxLeadingZeros.Enabled = false;
      cbxLeadingZeros.Checked = false;

      if (toNet2) {
        cmbCardTypeAttribute.Enabled = true;
        lblCardTypeAttribute.Enabled = true;
        
        cbxSharedLicensePlate.Enabled = hasLicensePlate;
        cbxSharedLicensePlate.Checked = hasLicensePlate ? sharedLicensePlate : false;
      } else {
        cmbCardTypeAttribute.SelectedIndex = -1;
        cmbCardTypeAttribute.Enabled = false;
        lblCardTypeAttribute.Enabled = false;
        cbxSharedLicensePlate.Enabled = false;
        cbxSharedLicensePlate.Checked = false;
        // The combo was just cleared, so a card type read earlier no longer counts toward the AD
        // direction.
        hasCardType = false;
      }

      if (toNet2 && (hasPin || hasLicensePlate || hasCardType)) {
        cbxIgnoreOtherCardTypes.Enabled = true;
        cbxIgnoreOtherCardTypes.Checked = ignoreOtherCardTypes;
      } else {
        cbxIgnoreOtherCardTypes.Enabled = false;
        cbxIgnoreOtherCardTypes.Checked = false;
      }

      rbSyncToAd.BackColor = rbSyncToAd.Checked ? Color.Gold : SystemColors.Control;
      // cbxMifare was unchecked above, so only a PIN or licence plate decides this. Example: PIN
      // index 2, plate 0, card type 0 enables both radios, and ignoring other types only toward
      // Net2.
      rbSyncToAd.Enabled = (hasPin || hasLicensePlate) && !cbxMifare.Checked;
      rbSyncToNet2.Enabled = hasPin || hasLicensePlate || hasCardType;
    }

  }
}
