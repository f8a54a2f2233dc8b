/*
 * Connects a CounterSelectionPanel to a CounterDoorSettings object for the counter door page of a
 * configuration form. The constructor copies the stored values into a new hidden panel on the
 * given form. The three list setters fill that panel later, and the door list re-checks the stored
 * controller ids. IsChanged compares the panel with the settings and WriteSettings copies the
 * panel back. The page is valid while at least one door is checked, and OnValidityChanged is
 * raised each time that flips.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using UserField = App.Admin.TextItem;
using CounterAccess;
using Net2CountedAccessMgr;
using Net2CountedAccessMgr.Resources;
using Net2MgrBase.Controller;

namespace Net2CountedAccessMgr.Controller
{
    public class CounterDoorSelectionCtrl : I_Controller
    {
        private CounterSelectionPanel m_panel;
        private CounterDoorSettings m_settings;

        public event BoolValueChangeHandler OnValidityChanged; 
        /// <summary>
        /// The stored ids are passed along, so saved doors come back checked; each such check fires
        /// the panel's item check event, which reports the page as valid.
        /// </summary>
        public List<DoorControllerItem> AllDoorControllers { set => m_panel.SetDoorControllers(value, m_settings.SelectedControllerIDs); }
        public List<UserField> AllUserFields { set => m_panel.SetAllUserFields(value); }
        public List<AccessLevelItem> AllAccessLevels { set => m_panel.SetAccessLevels(value);  }
        public bool MustBeConcealed { get; set; }

        private bool m_valid = false;

        public CounterDoorSelectionCtrl(Form baseForm, CounterDoorSettings settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new CounterSelectionPanel(tooltip);
            m_panel.AddNoControllerCheckedHandler(HandleNoControllerChecked);

            // Only the name is remembered here, because the combo box stays empty until
            // AllUserFields fills it.
            m_panel.SetSelectedUserField(m_settings.SelectedUserField);
            
            m_panel.SetCountOnExit(m_settings.CountOnExit);
            // No radio buttons exist yet, so the id is only stored; the matching button is checked
            // when AllAccessLevels builds them.
            m_panel.SetSelectedAccessLevelId(m_settings.SelectedFallBackAccesslevel);
            
            baseForm.Controls.Add(m_panel);
            
            m_panel.Location = new System.Drawing.Point(38, 68);
            m_panel.Anchor =
                System.Windows.Forms.AnchorStyles.Top 
                | AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left 
                | System.Windows.Forms.AnchorStyles.Right;

            m_panel.Visible = false;

            // Initial validity comes from the saved settings: an empty id list keeps the page
            // invalid until a door gets checked.
            m_valid = m_settings.SelectedControllerIDs.Count > 0;
        }

        /// <summary>
        /// The panel passes true when the last checked door is being cleared and false otherwise;
        /// the event is raised only when that differs from the current validity.
        /// </summary>
        private void HandleNoControllerChecked(object sender, Boolean noControllerChecked)
        {
            bool nowValid = !noControllerChecked;
            if ((nowValid != m_valid) && (OnValidityChanged != null))
            {
                m_valid = nowValid;
                OnValidityChanged(this, nowValid);
            }
        }
        public bool IsChanged()
        {
            // The scalar settings are compared first, so any difference there returns true without
            // looking at the doors.
            if (     !m_settings.SelectedUserField.Equals(m_panel.GetSelectedUserField()) ||
                      m_settings.CountOnExit != m_panel.GetCountOnExit()    ||
                      m_settings.SelectedFallBackAccesslevel != m_panel.GetSelectedAccessLevelId())
            {
                return true;
            }

            List<int> currentCtrls = m_settings.SelectedControllerIDs;
            List<int> guiCtrls     = m_panel.GetCheckedDoorIds();

            // Different counts mean a change. With equal counts both lists are sorted so only
            // membership matters: saved {7, 3} and checked {3, 7} both become {3, 7}, which gives
            // false.
            if (currentCtrls.Count == guiCtrls.Count)
            {
                currentCtrls.Sort();
                guiCtrls.Sort();

                for (int index = 0; index < guiCtrls.Count; index++)
                {
                    if (guiCtrls[index] != currentCtrls[index])
                    {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }

        public void WriteSettings()
        {
            m_settings.SelectedControllerIDs = m_panel.GetCheckedDoorIds();
            m_settings.SelectedUserField = m_panel.GetSelectedUserField();
            m_settings.CountOnExit = m_panel.GetCountOnExit();
            m_settings.SelectedFallBackAccesslevel = m_panel.GetSelectedAccessLevelId();

            // An invalid page clears IsConfigured, but a valid one leaves the flag unchanged.
            if (IsValid() == false)
            {
                m_settings.IsConfigured = false;
            }
        }

        public void Init()
        {
            
        }

        public void Activate()
        {
            m_panel.Visible = true;   
        }

        public void DeActivate()
        {
            m_panel.Visible = false;
        }

        public bool IsValid()
        {
            return m_valid;
        }
    }
}
