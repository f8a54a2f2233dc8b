/*
 * The counter door panel's public surface: getters read the live control values, and setters
 * remember values and show them once the matching lists exist. The fallback level id and user
 * field name are kept in fields and applied when SetAccessLevels or SetAllUserFields build the
 * controls. That lets setters and list loaders run in either order. Door ids are read straight
 * from the checklist's checked items.
 */
using UserField = App.Admin.TextItem;
using Net2CountedAccessMgr.Resources;
using Resources;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CounterAccess
{
    /// <summary>
    /// Counter door tab that is displayed in the configuration GUI
    /// </summary>
    public partial class CounterSelectionPanel : UserControl
    {
        /// <summary>
        /// Delegate function that is called when the "no controller checked" state changes
        /// </summary>
        private Net2MgrBase.Controller.BoolValueChangeHandler ValidityCallback;

        /// <summary>
        /// Id of the fall back access level
        /// </summary>
        private int m_selectedFallbackAccessLevel;

        private ToolTip m_tooltip = null;

        private List<UserField> m_allUserfields;

        /// <summary>
        /// String constant if the Counter has not been configured before using the GUI
        /// </summary>
        private string m_selectedUserFieldString = StringTable.GetString5();

        #region Add callback functions

        public void AddNoControllerCheckedHandler(Net2MgrBase.Controller.BoolValueChangeHandler callback)
        {
            // Handlers are combined, so several may listen; CounterDoorSelectionCtrl adds its
            // handler once, in its constructor.
            ValidityCallback += callback;
        }

        public void RemoveNoControllerCheckedHandler(Net2MgrBase.Controller.BoolValueChangeHandler callback)
        {
            ValidityCallback -= callback;
        }
        #endregion

        #region g/setters for valid values
        public List<int> GetCheckedDoorIds()
        {
            // A fresh list is built on every call, so callers may sort or change it without
            // touching the checklist.
            return SelectedControllerIDs;
        }

        public bool GetCountOnExit()
        {
            return cbCountonExit.Checked;
        }

        public void SetCountOnExit(bool countOnExit)
        {
            cbCountonExit.Checked = countOnExit;
        }

        public int GetSelectedAccessLevelId()
        {
            // Returns -1 when no fallback button is checked.
            return GetSelectedFallbackAccessLevel();
        }

        public void SetSelectedAccessLevelId(int accessLevelId)
        {
            // The id is kept so DisplayFallBackALs can use it if the buttons do not exist yet; if
            // buttons exist but none matches, the first one is checked.
            m_selectedFallbackAccessLevel = accessLevelId;
            DisplaySelectedFallBackAL(accessLevelId);
        }

        /// <summary>
        /// Name of the selected user field
        /// definition is based on controls available on the form
        /// </summary>
        public String GetSelectedUserField()
        {
            // cbUserField only ever receives UserField items in SetDisplayedUserFields, so this
            // cast holds.
            UserField selectedField = (UserField)cbUserField.SelectedItem;
            if (selectedField != null)
            {
                // A live selection's key replaces the remembered name, so the last chosen key is
                // still returned if the selection is later cleared.
                m_selectedUserFieldString = selectedField.Key;
            }
            return m_selectedUserFieldString;
        }

        public void SetSelectedUserField(string userFieldName)
        {
            m_selectedUserFieldString = userFieldName;
            // Before the list is filled, only the name is stored. Afterwards FindString selects
            // the first item whose display text starts with the name, ignoring case, which differs
            // from the key match in SetDisplayedUserFields. With no match, the current selection
            // stays.
            if (cbUserField.Items.Count > 0)
            {
                int index = cbUserField.FindString(userFieldName);
                if (index >= 0)
                {
                    cbUserField.SelectedIndex = index;
                }
            }
        }

        public void SetAllUserFields(List<UserField> user_fields)
        {
            m_allUserfields = user_fields;

            // When no name is remembered, the combo box is not refilled, although the list is
            // still kept.
            if (!String.IsNullOrWhiteSpace(m_selectedUserFieldString))
            {
                SetDisplayedUserFields();
            }
        }

        public void SetAccessLevels(List<AccessLevelItem> accessLevels)
        {
            DisplayFallBackALs(accessLevels);
        }

        #endregion

        /// <summary>
        /// Construct the GUI
        /// </summary>
        public CounterSelectionPanel(ToolTip toolTip)
        {
            // The controls are built before AddToolTips sets their texts, and m_tooltip is
            // assigned last; radio buttons created later still pick it up.
            CreateUserControlInterface();
            AddToolTips(toolTip);
            m_tooltip = toolTip;
        }

        private List<int> SelectedControllerIDs
        {
            get
            {
                // Serial numbers come out in the checklist's display order.
                List<int> result = new List<int>();
                foreach (DoorControllerItem controller in chklistboxControllers.CheckedItems)
                {
                    result.Add(controller.SerialNumber);
                }
                return result;
            }
        }

        public void SetDoorControllers(List<DoorControllerItem> all_controllers, List<int> selected_ids)
        {
            int index = 0;
            // Clearing drops earlier check states, so afterwards only the ids in selected_ids are
            // checked.
            chklistboxControllers.Items.Clear();

            foreach (DoorControllerItem selected in all_controllers)
            {
                chklistboxControllers.Items.Add(selected);
                if (selected_ids.Contains(selected.SerialNumber))
                {
                    // index matches the position just added. Each check fires ItemCheck and so
                    // reports validity through ValidityCallback.
                    chklistboxControllers.SetItemCheckState(index, CheckState.Checked);
                }
                index++;
            }
        }
    }
}
