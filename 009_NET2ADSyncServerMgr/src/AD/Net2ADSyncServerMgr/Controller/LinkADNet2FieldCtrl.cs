/*
 * Places a field-link panel on a given form and moves field-link settings between SyncSettings and
 * that panel. Init loads the panel from the settings, splitting each semicolon-joined Net2 field
 * list into one pair per field. IsChanged and WriteSettings rebuild the settings form from the
 * panel's pairs, joining Net2 fields that share an AD attribute with semicolons. Both only act
 * after Init has set m_initialized. Panel changes recompute validity, and OnValidityChanged is
 * raised only when the result flips.
 */
#region

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ADSync.Config;
using Net2MgrBase.Controller;
using log4net;
using FieldChoice = App.Admin.TextItem;

#endregion

namespace Net2ADSyncServerMgr.Controller
{
    /// <summary>
    ///     Link net2 fields to AD fields
    /// </summary>
    public class LinkADNet2FieldCtrl : I_Controller
    {
        private static readonly ILog m_logger = LogManager.GetLogger("LinkADNet2FieldCtrl");
        private readonly SyncSettings m_settings;
        private readonly FieldLinkPanel m_forenameSelectPanel;
        /// <summary>
        /// Last validity value seen, set in Init and in HandleChange; HandleChange compares against
        /// it so the event fires only on a change of state.
        /// </summary>
        private bool m_currentValidity;
        /// <summary>
        /// Set at the end of Init; until then IsChanged reports false and WriteSettings leaves the
        /// settings untouched.
        /// </summary>
        private bool m_initialized;

        public LinkADNet2FieldCtrl(
            Form baseForm
            , SyncSettings settings
            , ToolTip tooltip)
        {
            m_settings = settings;
            m_forenameSelectPanel = new FieldLinkPanel(tooltip);
            m_forenameSelectPanel.OnChange += HandleChange;
            baseForm.Controls.Add(m_forenameSelectPanel);
            this.m_forenameSelectPanel.Location = new System.Drawing.Point(38, 68);
            this.m_forenameSelectPanel.Anchor = System.Windows.Forms.AnchorStyles.Top |
                                                System.Windows.Forms.AnchorStyles.Bottom |
                                                System.Windows.Forms.AnchorStyles.Left |
                                                System.Windows.Forms.AnchorStyles.Right;

            // The panel stays hidden until Activate is called.
            m_forenameSelectPanel.Visible = false;
        }

        public List<string[]> AllLinkedNet2Fields => m_forenameSelectPanel.GetNet2Fields();
        public List<string> AllADAttributeNames { set => m_forenameSelectPanel.setAttributeNamesInMappingTable(value); }
        public List<string[]> Net2ToAdSyncedFields => m_forenameSelectPanel.GetNet2FieldGroupsToAdFields();
        public List<string[]> AdToNet2SyncedFields => m_forenameSelectPanel.GetAdFieldGroupsToNet2Fields();
        public List<FieldChoice> AllNet2UserFieldNames { set => m_forenameSelectPanel.setNet2FieldNamesInMappingTable(value); }
        public List<FieldChoice> UnUsedNet2StringFields => m_forenameSelectPanel.GetUnUsedNet2FieldNames();
        public string Net2SyncMarkerField { set => m_forenameSelectPanel.Net2SyncMarkerField = value; }
        public string Net2ADSyncField { set => m_forenameSelectPanel.Net2ADSyncField = value; }
        public string ToADCardAttribute { set => m_forenameSelectPanel.setCardAttribute(value); }
        public string ToADPinAttribute { set => m_forenameSelectPanel.setPinAttribute(value); }
        public string ToADLicensePlateAttribute { set => m_forenameSelectPanel.setLicensePlateAttribute(value); }
        public string DepartmentADAttribute { set => m_forenameSelectPanel.setDepartmentAttribute(value); }

        public bool MustBeConcealed { get; set; }
        
        public event BoolValueChangeHandler OnValidityChanged;

        public void Init()
        {
            // The panel is reset before the settings are loaded into it.
            m_forenameSelectPanel.setAllFieldsToDefault();
            m_forenameSelectPanel.Net2ADSyncField = m_settings.NET2_AD_SYNC_FIELD;
            m_forenameSelectPanel.Net2SyncMarkerField = m_settings.NET2_SYNC_MARKER_FIELD;
            // AD-to-Net2 settings keep the Net2 list at index 1, while Net2-to-AD settings keep it
            // at index 0, hence the differing second argument.
            m_forenameSelectPanel.setupLinkedAdToNet2Fields(getSplitFieldList(m_settings.LINKED_AD_TO_NET2_FIELDS, 1));
            m_forenameSelectPanel.setupLinkedNet2ToAdFields(getSplitFieldList(m_settings.LINKED_NET2_TO_AD_FIELDS, 0));
            // Baseline for HandleChange, so the first panel change is compared against the state
            // as loaded.
            m_currentValidity = GetFieldLinkValidity();
            m_initialized = true;
        }

        /// <summary>
        ///  pairs of config strings, where one is split.
        /// </summary>
        private List<string[]> getSplitFieldList(
              List<string[]> lstFields
            , int net2FldIdx)
        {
            var lst = new List<string[]>();
            // The AD attribute sits at whichever of the two indexes the Net2 list does not use.
            int adFldIdx = (net2FldIdx == 0) ? 1 : 0;
            foreach (var fld in lstFields)
            {
                string adField = fld[adFldIdx];
                // Example with net2FldIdx 1: {"mail", "F1;F2"} yields {"mail","F1"} and
                // {"mail","F2"}. A Net2 string without ';' gives one pair, and an empty one gives
                // a single pair with an empty Net2 entry.
                foreach (var net2Fld in fld[net2FldIdx].Split(';'))
                {
                    // The output keeps the same column order as the input, so entries come back
                    // out in the layout they were read in.
                    if (adFldIdx == 0) // ad,net2
                    {
                        lst.Add(new string[] { adField, net2Fld });
                    }
                    else // net2,ad
                    {
                        lst.Add(new string[] { net2Fld, adField });
                    }
                }
            }
            return lst;
        }

        public void Activate()
        {
            m_forenameSelectPanel.Visible = true;
            m_logger.Debug("Activated.");
        }

        public void DeActivate()
        {
            m_forenameSelectPanel.Visible = false;
        }

        public bool IsValid()
        {
            // Recomputed from the panel each time rather than taken from m_currentValidity.
            return GetFieldLinkValidity();
        }

        public bool IsChanged()
        {
            // Before Init the settings have not been loaded into the panel, so no comparison is
            // made.
            if (!m_initialized)
            {
                m_logger.Debug("IsChanged() called while not initialized.");
                return false;
            }
            // The panel pairs are merged into the joined settings form first, so both sides of the
            // comparison have the same shape.
            var lst1 = GetAdToNet2Fields();
            var lst2 = m_settings.LINKED_AD_TO_NET2_FIELDS;
            if (ListsDiffer(lst1, lst2))
            {
                m_logger.Debug("IsChanged(): TRUE due to different AdToNet2 lists.");
                return true;
            }
            lst1 = GetNet2ToAdFields();
            lst2 = m_settings.LINKED_NET2_TO_AD_FIELDS;
            // The comparison is by position, so the same links in a different order still count as
            // changed.
            bool ret = ListsDiffer(lst1, lst2);
            m_logger.DebugFormat("IsChanged {0} due to different Net2ToAd lists.", ret);
            return ret;
        }

        public void WriteSettings()
        {
            if (m_initialized)
            {
                // The stored lists hold one entry per AD attribute, with the Net2 fields joined by
                // ';'.
                m_settings.LINKED_AD_TO_NET2_FIELDS = GetAdToNet2Fields();
                m_settings.LINKED_NET2_TO_AD_FIELDS = GetNet2ToAdFields();
                LogLinkedFields("Linked AD to Net2", m_settings.LINKED_AD_TO_NET2_FIELDS);
                LogLinkedFields("Linked Net2 to AD fields", m_settings.LINKED_NET2_TO_AD_FIELDS);
            }
            else
            {
                m_logger.Debug("WriteSettings() called while not initialized.");
            }
        }

        /// <summary>
        ///  log linked fields fields.
        /// </summary>
        private void LogLinkedFields(
              string target
            , List<string[]> lstStrArr)
        {
            var sb = new StringBuilder("WriteSettings():  ");
            sb.Append(target).Append("\r\n");
            // An empty list only adds this note, because the loop below then appends nothing.
            if (lstStrArr.Count == 0)
            {
                sb.Append("--No fields linked--");
            }
            // Becomes true after the first pair is written, so line breaks go only between pairs.
            bool first = false;
            foreach (var arr in lstStrArr)
            {
                if (first) { sb.Append("\r\n"); }
                sb.Append(arr[0]).Append("-->").Append(arr[1]);
                first = true;
            }
            m_logger.Info(sb.ToString());
        }

        private bool ListsDiffer(List<string[]> lst1, List<string[]> lst2)
        {
            // Pairs are compared element by element, in order and with case-sensitive string
            // equality.
            if (lst1.Count != lst2.Count)
            {
                return true;
            }
            for (int i = 0; i < lst1.Count; i++)
            {
                if (!lst1[i][0].Equals(lst2[i][0])
                    || !lst1[i][1].Equals(lst2[i][1]))
                {
                    return true;
                }
            }
            return false;
        }

        // The fields of the same attribute are "pasted in the same string"
        private List<string[]> GetNet2ToAdFields()
        {
            // Each panel pair holds the Net2 field at index 0 and the AD attribute at index 1.
            var lstToIter = m_forenameSelectPanel.GetNet2ToAdFieldPairs();
            var lstToSave = new List<string[]>();
            foreach (var arrFields in lstToIter)
            {
                string net2Field = arrFields[0]; // merged string
                string attrField = arrFields[1];
                // Example: the pairs {"F1","mail"} and {"F2","mail"} produce {"F1","mail"}, which
                // is then edited in place to {"F1;F2","mail"}.
                if (AddNet2ToAdField(attrField, net2Field, lstToSave))
                {
                    lstToSave.Add(new string[] {net2Field, attrField});
                }
            }
            return lstToSave;
        }

        private List<string[]> GetAdToNet2Fields()
        {
            var lstToIter = m_forenameSelectPanel.GetAdToNet2FieldPairs();
            var lstToSave = new List<string[]>();
            foreach (var arrFields in lstToIter)
            {
                string net2Field = arrFields[1];
                string attrField = arrFields[0]; // merged string
                // Same merging as GetNet2ToAdFields, but with the attribute at index 0 and the
                // Net2 list at index 1.
                if (AddAdToNet2Field(attrField, net2Field, lstToSave))
                {
                    lstToSave.Add(new string[] {attrField, net2Field});
                }
            }
            return lstToSave;
        }

        /// <summary>
        /// Scans the saved entries for one whose index 0 equals the attribute. If found, it appends
        /// the Net2 field to that entry's index 1 in place and returns false, so the caller adds
        /// nothing. Otherwise it returns true and the caller adds a new entry.
        /// </summary>
        private bool AddAdToNet2Field(
              string attribute
            , string net2Field
            , List<string[]> lstToSave)
        {
            foreach (string[] savedPair in lstToSave)
            {
                if (savedPair[0].Equals(attribute))
                {
                    savedPair[1] += ";" + net2Field;
                    m_logger.InfoFormat(" ** Added *extra* net2Field: '{0}' to attribute: '{1}'."
                      , net2Field, attribute);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Mirror of AddAdToNet2Field for the Net2-to-AD layout: it matches the attribute at index
        /// 1 and appends to the Net2 list at index 0.
        /// </summary>
        private bool AddNet2ToAdField(
            string attribute
            , string net2Field
            , List<string[]> lstToSave)
        {
            foreach (string[] savedPair in lstToSave)
            {
                if (savedPair[1].Equals(attribute))
                {
                    savedPair[0] += ";" + net2Field;
                    m_logger.InfoFormat("** Added *extra* net2Field: '{0}' to AD attribute: '{1}'."
                        , net2Field, attribute);
                    return false;
                }
            }
            return true;
        }

        private void HandleChange(object sender, EventArgs e)
        {
            // With no subscriber the check is skipped and m_currentValidity is left as it was, so
            // a later subscriber is compared against that older value.
            if (OnValidityChanged != null)
            {
                bool isValid = GetFieldLinkValidity();
                if (isValid != m_currentValidity)
                {
                    m_currentValidity = isValid;
                    OnValidityChanged(this, isValid);
                }
            }
        }

        /// <summary>
        ///  Validation: Surname must be linked
        /// </summary>
        private bool GetFieldLinkValidity()
        {
            var lst = AllLinkedNet2Fields;
            // Starts valid only when the sync field is exactly "Surname".
            bool isOK = m_forenameSelectPanel.Net2ADSyncField != null
                        && m_forenameSelectPanel.Net2ADSyncField.Equals("Surname");
            foreach (var arr in lst)
            {
                // Any linked pair with an empty side makes the whole link set invalid, even when
                // Surname is already linked.
                if (string.IsNullOrEmpty(arr[0]) || string.IsNullOrEmpty(arr[1]))
                {
                    return false;
                }
                // Contains also matches a joined entry such as "Forename;Surname", and any value
                // that merely includes the text.
                if (arr[1].Contains("Surname"))
                {
                    isOK = true;
                }
            }
            m_logger.DebugFormat("GetFieldLinkValidity(): {0}.", isOK);
            return isOK;
        }

    }
}
