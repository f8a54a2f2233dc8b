/*
 * A Windows Forms user control that shows how attributes are assigned: a department source, three
 * single attribute slots (card, LP and pin), and a list of attribute-to-field rows built at
 * runtime. A host subscribes through the Add/Remove listener pairs and fills the control through
 * the Set methods. Button clicks update the control's own state, then raise an event carrying the
 * affected value so the host can act on it. The department source is a small state machine in
 * _depType, and its three Update methods decide what lblDepSource shows. Rows are kept in
 * _fieldItemRows and laid out in 31-pixel steps; removing one shifts the later controls up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AccessOptions
{
    using A;
    using AzureSyncGui;
    using B;
    using Net2AzureSyncServerMgr.DAOs;
    using AttributeInfo = App.Admin.TextItem;
    using DepartmentSourceType = AccessService.SyncState;
    using Resources = Net2AzureSyncServerMgr.Resources;

    public partial class AttributeRelationsControl : UserControl
    {
        /// <summary>
        /// Raised for a single row on edit or delete; carries both the row's attribute and its
        /// field item, since the row itself is gone by the time listeners run.
        /// </summary>
        public delegate void AttributeEditedHandler(object sender, AttrPropertyExtension attrPropExt, AttributeInfo fieldItem);
        /// <summary>
        /// Raised for the department, card, LP and pin slots; the attribute is a clone or null,
        /// never the stored instance.
        /// </summary>
        public delegate void AttributeChangedHandler(object sender, AttrPropertyExtension attrPropExt);

        /// <summary>
        /// One entry per visible row, in the order added; GetFieldItems returns rows in this order.
        /// </summary>
        private List<AttributeRow> _fieldItemRows = new List<AttributeRow>();

        /// <summary>
        /// Idle means neither a custom text nor a department attribute has claimed lblDepSource
        /// yet. The first of UpdateCustom or UpdateAttrPropertyExt to run moves it to Completed or
        /// Faulted.
        /// </summary>
        private DepartmentSourceType _depType = DepartmentSourceType.Idle;
        /// <summary>
        /// Kept even while the label shows something else, so UpdateOriginType(Completed) can
        /// restore it later.
        /// </summary>
        private string _depOriginalValue;
        /// <summary>
        /// Stored even while not displayed, so switching to Faulted can show it.
        /// </summary>
        private AttrPropertyExtension _depAttrPropExt;
        /// <summary>
        /// Set by ShowCardAttribute, nulled by DeleteCardNumberAttr and btnEditCardNumber_Click;
        /// the same pattern holds for the LP and pin fields below.
        /// </summary>
        private AttrPropertyExtension _cardAttrPropExt;
        private AttrPropertyExtension _pinAttrPropExt;
        private AttrPropertyExtension _lpAttrPropExt;

        /// <summary>
        /// The events are private and reachable only through the Add/Remove method pairs that
        /// follow.
        /// </summary>
        private event AttributeEditedHandler _attributeEdited;

        private event AttributeEditedHandler _attributeDeleted;

        private event AttributeChangedHandler _cardCleared;

        private event AttributeChangedHandler _lpCleared;

        private event AttributeChangedHandler _pinCleared;

        private event AttributeChangedHandler _departmentChanged;

        private event AttributeChangedHandler _cardRemoved;

        private event AttributeChangedHandler _lpRemoved;

        private event AttributeChangedHandler _pinRemoved;

        private event EventHandler _changed;

        private event EventHandler _evaluated;

        public void AddAttributeEditedListener(AttributeEditedHandler handler)
        {
            this._attributeEdited += handler;
        }

        public void RemoveAttributeEditedListener(AttributeEditedHandler handler)
        {
            this._attributeEdited -= handler;
        }

        public void AddAttributeDeletedListener(AttributeEditedHandler handler)
        {
            this._attributeDeleted += handler;
        }

        public void RemoveAttributeDeletedListener(AttributeEditedHandler handler)
        {
            this._attributeDeleted -= handler;
        }

        public void AddCardClearedListener(AttributeChangedHandler handler)
        {
            this._cardCleared += handler;
        }

        public void RemoveCardClearedListener(AttributeChangedHandler handler)
        {
            this._cardCleared -= handler;
        }

        public void AddLpClearedListener(AttributeChangedHandler handler)
        {
            this._lpCleared += handler;
        }

        public void RemoveLpClearedListener(AttributeChangedHandler handler)
        {
            this._lpCleared -= handler;
        }

        public void AddPinClearedListener(AttributeChangedHandler handler)
        {
            this._pinCleared += handler;
        }

        public void RemovePinClearedListener(AttributeChangedHandler handler)
        {
            this._pinCleared -= handler;
        }

        public void AddDepartmentChangedListener(AttributeChangedHandler handler)
        {
            this._departmentChanged += handler;
        }

        public void RemoveDepartmentChangedListener(AttributeChangedHandler handler)
        {
            this._departmentChanged -= handler;
        }

        public void AddCardRemovedListener(AttributeChangedHandler handler)
        {
            this._cardRemoved += handler;
        }

        public void RemoveCardRemovedListener(AttributeChangedHandler handler)
        {
            this._cardRemoved -= handler;
        }

        public void AddLpRemovedListener(AttributeChangedHandler handler)
        {
            this._lpRemoved += handler;
        }

        public void RemoveLpRemovedListener(AttributeChangedHandler handler)
        {
            this._lpRemoved -= handler;
        }

        public void AddPinRemovedListener(AttributeChangedHandler handler)
        {
            this._pinRemoved += handler;
        }

        public void RemovePinRemovedListener(AttributeChangedHandler handler)
        {
            this._pinRemoved -= handler;
        }

        public void AddChangedListener(EventHandler handler)
        {
            this._changed += handler;
        }

        public void RemoveChangedListener(EventHandler handler)
        {
            this._changed -= handler;
        }

        public void AddEvaluatedListener(EventHandler handler)
        {
            this._evaluated += handler;
        }

        public void RemoveEvaluatedListener(EventHandler handler)
        {
            this._evaluated -= handler;
        }

        /// <summary>
        /// true paints the button OrangeRed, false LightGreen; ResetEvaluateButton restores the
        /// system colour.
        /// </summary>
        public void SetEvaluateHighlighted(bool notTestedYet)
        {
            this.btnEvaluateConfig.BackColor = notTestedYet ? System.Drawing.Color.OrangeRed : System.Drawing.Color.LightGreen;
        }

        /// <summary>
        /// Returns the internal state, which may differ from what was set: SetOriginType(Idle)
        /// leaves Running here, not Idle.
        /// </summary>
        public DepartmentSourceType GetOriginType()
        {
            return this._depType;
        }

        /// <summary>
        /// Does nothing when originType equals the current state, so labels are only rewritten on a
        /// real change.
        /// </summary>
        public void SetOriginType(DepartmentSourceType originType)
        {
            this.UpdateOriginType(originType);
        }

        public string GetCustomOriginText()
        {
            return this._depOriginalValue;
        }

        /// <summary>
        /// The value is always stored, but shown only when the state is Idle or Completed.
        /// </summary>
        public void SetCustomOriginText(string customValue)
        {
            this.UpdateCustom(customValue);
        }

        public AttrPropertyExtension GetDepartmentAttribute()
        {
            return this._depAttrPropExt;
        }

        /// <summary>
        /// The value is always stored, but shown only when the state is Idle or Faulted.
        /// </summary>
        public void SetDepartmentAttribute(AttrPropertyExtension attrPropExt)
        {
            this.UpdateAttrPropertyExt(attrPropExt);
        }

        public void ShowTitle(string literalDesc)
        {
            // literalDesc is the single format argument applied to the _0Assigned resource string.
            this.lblConfigurationHeadline.Text = String.Format(Net2AzureSyncServerMgr.Resources.Generic_lang._0Assigned, literalDesc);
        }

        /// <summary>
        /// Builds a new list on each call, though its items reference the same field item and
        /// attribute objects held by the rows.
        /// </summary>
        public List<AttributeNet2FieldInfo> GetAttributeFields()
        {
            return this.GetFieldItems();
        }

        /// <summary>
        /// Replaces every existing row with the given items.
        /// </summary>
        public void SetAttributeFields(List<AttributeNet2FieldInfo> fieldItems)
        {
            this.SetFieldItems(fieldItems);
        }

        public AttrPropertyExtension GetCardAttribute()
        {
            return this._cardAttrPropExt;
        }

        public void SetCardAttribute(AttrPropertyExtension attrPropExt)
        {
            this.ShowCardAttribute(attrPropExt);
        }

        public AttrPropertyExtension GetLpAttribute()
        {
            return this._lpAttrPropExt;
        }

        public void SetLpAttribute(AttrPropertyExtension attrPropExt)
        {
            this.ShowLpAttribute(attrPropExt);
        }

        public AttrPropertyExtension GetPinAttribute()
        {
            return this._pinAttrPropExt;
        }

        public void SetPinAttribute(AttrPropertyExtension attrPropExt)
        {
            this.ShowPinAttribute(attrPropExt);
        }

        public AttributeRelationsControl(ToolTip customTooltip)
        {
            // Must run before AddMultilangSupport, which reads the designer-created controls.
            this.InitializeComponent();
            this.AddMultilangSupport(customTooltip);
        }

        /// <summary>
        /// Adds support for multiple languages in this user control. 
        /// </summary>
        /// <param name="customTooltip">A configured tooltip object.</param>
        private void AddMultilangSupport(ToolTip customTooltip)
        {
            customTooltip.SetToolTip(btnEvaluateConfig, Resources.Generic_lang.evaluateTT);
            customTooltip.SetToolTip(btnDeletePinFormat, Resources.Generic_lang.ttBtnDelete);
            customTooltip.SetToolTip(btnDeleteCardNumber, Resources.Generic_lang.ttBtnDelete);
            customTooltip.SetToolTip(btnDeleteLPAttr, Resources.Generic_lang.ttBtnDelete);
            customTooltip.SetToolTip(btnEditDepAttr, Resources.Generic_lang.ttBtnEditDepartment);
            customTooltip.SetToolTip(btnEditLPAttr, Resources.Generic_lang.ttBtnEditCard);
            customTooltip.SetToolTip(btnEditCardNumber, Resources.Generic_lang.ttBtnEditLP);
            customTooltip.SetToolTip(btnEditPinAttr, Resources.Generic_lang.ttBtnEditPin);
            customTooltip.SetToolTip(btnNewAzureRelation, Resources.Generic_lang.ttBtnNewRelation);

            this.lblExtAttrTile.Text = Resources.Generic_lang.lblAzureRelations;

            this.panelProperties.Text = Resources.Generic_lang.gbxAttrCard;
            this.lblQuestionLPAttribute.Text = Resources.Generic_lang.lblCard;
            this.lblCardQuestion.Text = Resources.Generic_lang.lblLPAttr;
            this.lblQuestionPinAttribute.Text = Resources.Generic_lang.lblPinAttribute;

            // All three slot labels start as notUsed until a Show method supplies an attribute
            // with content.
            this.lblPinFormatSelected.Text = this.lblCardFormatSelected.Text = this.lblFormatSelectedLPAttr.Text = Resources.Generic_lang.notUsed;
            this.departmentsGb.Text = Resources.Generic_lang.gbxDepartment;

            this.lblDepOriginType.Text = Resources.Generic_lang.lblDepOriginType;
            #pragma warning disable CS0612 // Type or member is obsolete
            this.lblDepSource.Text = Resources.Generic_lang.lblDepSource;
            #pragma warning restore CS0612 // Type or member is obsolete

            this.attributeFieldsGb.Text = Resources.Generic_lang.gbxAttrFld;
        }

        /// <summary>
        /// The attribute is stored even when null or empty; the label falls back to notUsed when it
        /// is null or HasContent is false. The card value appears in lblFormatSelectedLPAttr, the
        /// same label the card delete and edit handlers reset.
        /// </summary>
        public void ShowCardAttribute(AttrPropertyExtension attrPropExt)
        {
            this._cardAttrPropExt = attrPropExt;

            if (attrPropExt != null && attrPropExt.HasContent)
            {
                this.lblFormatSelectedLPAttr.Text = attrPropExt.ToString();
            }
            else
            {
                this.lblFormatSelectedLPAttr.Text = Resources.Generic_lang.notUsed;
            }
            
        }

        /// <summary>
        /// Same rules as ShowCardAttribute; the LP value appears in lblCardFormatSelected.
        /// </summary>
        public void ShowLpAttribute(AttrPropertyExtension attrPropExt)
        {
            this._lpAttrPropExt = attrPropExt;

            if (attrPropExt != null && attrPropExt.HasContent)
            {
                this.lblCardFormatSelected.Text = attrPropExt.ToString();
            }
            else
            {
                this.lblCardFormatSelected.Text = Resources.Generic_lang.notUsed;
            }
           
        }

        /// <summary>
        /// Same rules as ShowCardAttribute, using lblPinFormatSelected.
        /// </summary>
        public void ShowPinAttribute(AttrPropertyExtension attrPropExt)
        {
            this._pinAttrPropExt = attrPropExt;

            if (attrPropExt != null && attrPropExt.HasContent)
            {
                this.lblPinFormatSelected.Text = attrPropExt.ToString();
            }
            else
            {
                this.lblPinFormatSelected.Text = Resources.Generic_lang.notUsed;
            }
        }

        /// <summary>
        /// Returns the top position for the next row in the field item panel
        /// </summary>
        public int ComputeNextRowTop()
        {
            // Only Panel1 (the attribute labels) is scanned; every row adds one label there, so
            // the lowest Top marks the last row. Example: rows at 6 and 37 give 37 + 31 = 68. With
            // no controls the result is 6.
            int highest = 0;
            foreach (Control ctrl in this.attributeFieldsLH.Panel1.Controls)
            {
                if (ctrl.Top > highest)
                {
                    highest = ctrl.Top;
                }
            }

            if (highest == 0)
                return 6;

            return highest + 31;
        }

        /// <summary>
        /// Each branch sets _depType and the two department labels together, keeping them
        /// consistent with each other.
        /// </summary>
        private void UpdateOriginType(DepartmentSourceType originType)
        {
            if (originType != this._depType)
            {
                switch (originType)
                {
                    // Idle and Running both land in Running and switch both labels to the
                    // alternate texts; nothing stored is displayed in this state.
                    case DepartmentSourceType.Idle:
                    case DepartmentSourceType.Running:
                        this.lblDepOriginType.Text = Resources.Generic_lang.lblDepOriginType2;
                        this.lblDepSource.Text = Resources.Generic_lang.lblDepSource2;
                        this._depType = DepartmentSourceType.Running;
                        break;
                    // Restores the saved custom text only when it is non-blank; otherwise
                    // lblDepSource keeps whatever it showed before.
                    case DepartmentSourceType.Completed:
                        if (!String.IsNullOrWhiteSpace(this._depOriginalValue))
                            this.lblDepSource.Text = this._depOriginalValue;
                        this.lblDepOriginType.Text = Resources.Generic_lang.fixedName;
                        this._depType = originType;
                        break;
                    // Shows the attribute's FullString, or notUsed when that is empty. With no
                    // department attribute, lblDepSource is left unchanged.
                    case DepartmentSourceType.Faulted:
                        if(_depAttrPropExt != null)
                        {
                            string str = this._depAttrPropExt.FullString;
                            if(String.IsNullOrEmpty(str))
                                this.lblDepSource.Text = Resources.Generic_lang.notUsed;
                            else
                                this.lblDepSource.Text = str;
                        }

                        this._depType = originType;
                        this.lblDepOriginType.Text = Resources.Generic_lang.lblDepOriginType;
                        break;
                }
            }
        }

        private void UpdateCustom(string customValue)
        {
            // From Running or Faulted the text is only remembered, and the label stays as is until
            // UpdateOriginType(Completed) shows it.
            if (this._depType == DepartmentSourceType.Idle || this._depType == DepartmentSourceType.Completed)
            {
                this._depType = DepartmentSourceType.Completed;
                this.lblDepSource.Text = customValue;
            }

            this._depOriginalValue = customValue;
        }

        private void UpdateAttrPropertyExt(AttrPropertyExtension attrPropExt)
        {
            // From Running or Completed the attribute is only remembered, and the label waits for
            // UpdateOriginType(Faulted).
            if (this._depType == DepartmentSourceType.Idle || this._depType == DepartmentSourceType.Faulted)
            {
                this._depType = DepartmentSourceType.Faulted;
                // A null attribute or one with empty text shows notUsed. Note this path uses
                // ToString, while UpdateOriginType uses FullString.
                string str = attrPropExt == null ? null : attrPropExt.ToString();
                if(String.IsNullOrEmpty(str))
                    this.lblDepSource.Text = Resources.Generic_lang.notUsed;
                else
                    this.lblDepSource.Text = str;
            }

            this._depAttrPropExt = attrPropExt;
        }

        public void AddAttributeRow(AttrPropertyExtension attrPropExt, AttributeInfo fieldItem)
        {
            // The value is the new row's top coordinate, not a height.
            int row_height = this.ComputeNextRowTop();

            // Buttons sit 5 pixels above the label top, so a row at 6 puts its buttons at 1 and a
            // row at 37 puts them at 32.
            int btn_size = row_height - 5;

            // Grows the container by one row; DeleteFieldItem shrinks it by the same 31.
            this.panelAttributeFieldMain.Height += 31;

            Label lblWmsAttr = new Label();
            // A null attribute is allowed and shows notUsed, but fieldItem must not be null
            // because its Value is read directly.
            lblWmsAttr.Text = attrPropExt == null ? Resources.Generic_lang.notUsed : attrPropExt.ToString();
            lblWmsAttr.AutoSize = true;
            lblWmsAttr.Location = new System.Drawing.Point(4, row_height);

            Label lblAzureAttr = new Label();
            lblAzureAttr.Text = fieldItem.Value;
            lblAzureAttr.AutoSize = true;
            // Both labels share the same top so the two halves of the split line up.
            lblAzureAttr.Location = new System.Drawing.Point(4, row_height);

            this.attributeFieldsLH.Panel1.Controls.Add(lblWmsAttr);
            this.attributeFieldsLH.Panel2.Controls.Add(lblAzureAttr);

            Button btnEditAttribute = new Button();
            btnEditAttribute.Size = new System.Drawing.Size(29, 29);
            btnEditAttribute.Location = new System.Drawing.Point(1, btn_size);
            btnEditAttribute.BackColor = System.Drawing.SystemColors.Control;
            btnEditAttribute.BackgroundImage = ImageResources.LoadBitmapTwo();
            btnEditAttribute.BackgroundImageLayout = ImageLayout.Stretch;
            // Clicks are matched back to their row by button reference in EditFieldItem and
            // DeleteFieldItem.
            btnEditAttribute.Click += this.EditFieldItem;

            Button btnDeleteAttribute = new Button();
            btnDeleteAttribute.Size = new System.Drawing.Size(29, 29);
            btnDeleteAttribute.Location = new System.Drawing.Point(31, btn_size);
            btnDeleteAttribute.BackColor = System.Drawing.SystemColors.Control;
            btnDeleteAttribute.BackgroundImage = ImageResources.LoadBitmapOne();
            btnDeleteAttribute.BackgroundImageLayout = ImageLayout.Stretch;
            btnDeleteAttribute.Click += this.DeleteFieldItem;

            // Ties the four controls to their data so a row can later be found from a button and
            // removed as a unit.
            AttributeRow fipr = new AttributeRow() 
            { 
                AttrPropExtButton = btnEditAttribute, 
                AttrPropExtDeleteButton = btnDeleteAttribute, 
                AttrPropExtLabel = lblWmsAttr, 
                FieldItemLabel = lblAzureAttr, 
                FieldItem = fieldItem, 
                AttrPropExt = attrPropExt
            };

            this._fieldItemRows.Add(fipr);

            this.panelFieldItemButtons.Controls.Add(btnEditAttribute);
            this.panelFieldItemButtons.Controls.Add(btnDeleteAttribute);
        }

        private List<AttributeNet2FieldInfo> GetFieldItems()
        {
            List<AttributeNet2FieldInfo> fieldItems = new List<AttributeNet2FieldInfo>();

            foreach (AttributeRow fipr in this._fieldItemRows)
            {
                AttributeNet2FieldInfo cnfi = new AttributeNet2FieldInfo() { FieldItem = fipr.FieldItem, AttrPropertyExt = fipr.AttrPropExt };
                fieldItems.Add(cnfi);
            }

            return fieldItems;
        }

        private void SetFieldItems(List<AttributeNet2FieldInfo> fieldItems)
        {
            // Painting is suspended while rows are rebuilt and resumed at the end to avoid
            // redrawing after every control change.
            LayoutHelper.SuspendControlPainting(this.panelAttributeFields);
            LayoutHelper.EnableDoubleBuffering(this.panelFieldItemButtons);
            LayoutHelper.EnableDoubleBuffering(this.attributeFieldsLH.Panel1);
            LayoutHelper.EnableDoubleBuffering(this.attributeFieldsLH.Panel2);

            // Iterates over a copy because DeleteFieldItem removes entries from _fieldItemRows,
            // and changing a List while enumerating it throws.
            foreach (AttributeRow fipr in this._fieldItemRows.ToList())
            {
                this.DeleteFieldItem(fipr);
            }

            // Resets to the base height after the deletions, before rows add 31 each.
            this.panelAttributeFieldMain.Height = 31;

            foreach (AttributeNet2FieldInfo fieldItem in fieldItems)
            {
                this.AddAttributeRow(fieldItem.AttrPropertyExt, fieldItem.FieldItem);
            }

            LayoutHelper.ResumeControlPainting(this.panelAttributeFields);
        }

        /// <summary>
        /// Removes a row's controls and moves every control below it up by 31. Example: with rows
        /// at 6, 37 and 68, deleting 37 moves 68 to 37, so the next ComputeNextRowTop gives 68. The
        /// removed controls keep their Top, so it is still valid for comparison after removal.
        /// </summary>
        private void DeleteFieldItem(AttributeRow fipr)
        {
            this.attributeFieldsLH.Panel1.Controls.Remove(fipr.AttrPropExtLabel);

            foreach (Control ctrl in this.attributeFieldsLH.Panel1.Controls)
            {
                if (ctrl.Top > fipr.AttrPropExtLabel.Top)
                    ctrl.Top -= 31;
            }

            this.attributeFieldsLH.Panel2.Controls.Remove(fipr.FieldItemLabel);
            foreach (Control ctrl in this.attributeFieldsLH.Panel2.Controls)
            {
                if (ctrl.Top > fipr.FieldItemLabel.Top)
                    ctrl.Top -= 31;
            }

            this.panelFieldItemButtons.Controls.Remove(fipr.AttrPropExtButton);
            this.panelFieldItemButtons.Controls.Remove(fipr.AttrPropExtDeleteButton);

            // The edit and delete buttons share the same top, so comparing against the delete
            // button also covers the edit button of each later row.
            foreach (Control ctrl in this.panelFieldItemButtons.Controls)
            {
                if (ctrl.Top > fipr.AttrPropExtDeleteButton.Top)
                    ctrl.Top -= 31;
            } 

            this.panelAttributeFieldMain.Height -= 31;
            this._fieldItemRows.Remove(fipr);
        }

        /// <summary>
        /// The row is removed before listeners run, so a listener that re-adds it via
        /// AddAttributeRow appends a new row at the bottom. A sender that matches no row is
        /// ignored.
        /// </summary>
        private void EditFieldItem(object sender, EventArgs args)
        {
            Button btnEdit = sender as Button;
            AttributeRow fipr = this._fieldItemRows.FirstOrDefault<AttributeRow>(x => x.AttrPropExtButton == btnEdit);
            if (fipr == null)
                return;

            AttrPropertyExtension ape = fipr.AttrPropExt;
            AttributeInfo fia = fipr.FieldItem;

            this.DeleteFieldItem(fipr);

            this._attributeEdited?.Invoke(this, ape, fia);
        }

        /// <summary>
        /// Same lookup and removal as EditFieldItem, but raises _attributeDeleted instead.
        /// </summary>
        private void DeleteFieldItem(object sender, EventArgs args)
        {
            Button btnDelete = sender as Button;
            AttributeRow fipr = this._fieldItemRows.FirstOrDefault<AttributeRow>(x => x.AttrPropExtDeleteButton == btnDelete);
            if (fipr == null)
                return;


            AttrPropertyExtension ape = fipr.AttrPropExt;
            AttributeInfo fia = fipr.FieldItem; 

            this.DeleteFieldItem(fipr);

            this._attributeDeleted?.Invoke(this, ape, fia);
        }

        /// <summary>
        /// Acts only when a card attribute is set. Listeners get a clone and the original button as
        /// sender, unlike the edit handlers, which pass this.
        /// </summary>
        private void DeleteCardNumberAttr(object sender, EventArgs args)
        {
            if (this._cardAttrPropExt != null)
            {
                this.lblFormatSelectedLPAttr.Text = Resources.Generic_lang.notUsed;

                AttrPropertyExtension attrPropExt = this._cardAttrPropExt.Clone();
                //Action is performed in the caller
                this._cardAttrPropExt = null;

                this._cardRemoved?.Invoke(sender, attrPropExt);
            }
        }

        private void DeleteLPAttr(object sender, EventArgs args)
        {
            if (this._lpAttrPropExt != null)
            {
                this.lblCardFormatSelected.Text = Resources.Generic_lang.notUsed;

                AttrPropertyExtension attrPropExt = this._lpAttrPropExt.Clone();
                //Action is performed in the caller
                this._lpAttrPropExt = null;

                this._lpRemoved?.Invoke(sender, attrPropExt);
            }
        }

        private void DeletePinAttr(object sender, EventArgs args)
        {
            if (this._pinAttrPropExt != null)
            {
                this.lblPinFormatSelected.Text = Resources.Generic_lang.notUsed;
                AttrPropertyExtension attrPropExt = this._pinAttrPropExt.Clone();
                //Action is performed in the caller
                this._pinAttrPropExt = null;

                this._pinRemoved?.Invoke(sender, attrPropExt);
            }
        }

        /// <summary>
        /// Unlike the card, LP and pin edit handlers, this keeps the stored department attribute
        /// and only passes a clone, or null when none is set.
        /// </summary>
        private void btnEditDepAttr_Click(object sender, EventArgs e)
        {
            AttrPropertyExtension attrPropExt = _depAttrPropExt == null ? null : this._depAttrPropExt.Clone();

            this._departmentChanged?.Invoke(this, attrPropExt);
        }

        /// <summary>
        /// Clears the card slot and its label even when nothing was set; listeners then receive
        /// null.
        /// </summary>
        private void btnEditCardNumber_Click(object sender, EventArgs e)
        {
            this.lblFormatSelectedLPAttr.Text = Resources.Generic_lang.notUsed;

            AttrPropertyExtension attrPropExt = this._cardAttrPropExt == null ? null : this._cardAttrPropExt.Clone();
            this._cardAttrPropExt = null;


            this._cardCleared?.Invoke(this, attrPropExt);
        }

        /// <summary>
        /// Same clearing pattern as the card edit, for the LP slot and lblCardFormatSelected.
        /// </summary>
        private void btnEditLPAttr_Click(object sender, EventArgs e)
        {
            this.lblCardFormatSelected.Text = Resources.Generic_lang.notUsed;

            AttrPropertyExtension attrPropExt = this._lpAttrPropExt == null ? null : this._lpAttrPropExt.Clone();
            this._lpAttrPropExt = null;

            this._lpCleared?.Invoke(this, attrPropExt);
        }


        /// <summary>
        /// Same clearing pattern as the card edit, for the pin slot and lblPinFormatSelected.
        /// </summary>
        private void btnEditPinAttr_Click(object sender, EventArgs e)
        {
            this.lblPinFormatSelected.Text = Resources.Generic_lang.notUsed;

            AttrPropertyExtension attrPropExt = this._pinAttrPropExt == null ? null : this._pinAttrPropExt.Clone();
            this._pinAttrPropExt = null;

            this._pinCleared?.Invoke(this, attrPropExt);
        }

        /// <summary>
        /// Forwards the click's own EventArgs to _changed listeners.
        /// </summary>
        private void newAzureRelation_Click(object sender, EventArgs e)
        {
            this._changed?.Invoke(this, e);
        }

        /// <summary>
        /// Turns the button green before listeners run; a listener can still repaint it through
        /// SetEvaluateHighlighted.
        /// </summary>
        private void btnEvaluateConfig_Click(object sender, EventArgs e)
        {
            this.btnEvaluateConfig.BackColor = System.Drawing.Color.LightGreen;
            this._evaluated?.Invoke(this, System.EventArgs.Empty);
        }

        public void ResetEvaluateButton()
        {
            // Setting UseVisualStyleBackColor lets the visual style draw the button again instead
            // of the fixed colours.
            this.btnEvaluateConfig.BackColor = System.Drawing.SystemColors.Control;
            this.btnEvaluateConfig.UseVisualStyleBackColor = true;
        }

        /// <summary>
        /// Holds the controls and data for one dynamic row.
        /// </summary>
        private class AttributeRow
        {
            public Label AttrPropExtLabel;
            public Label FieldItemLabel;
            public Button AttrPropExtButton;
            public Button AttrPropExtDeleteButton;
            public AttributeInfo FieldItem;
            public AttrPropertyExtension AttrPropExt;
        }
    }
}
