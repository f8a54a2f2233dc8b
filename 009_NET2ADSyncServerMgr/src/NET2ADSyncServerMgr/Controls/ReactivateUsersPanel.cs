/*
 * Shows a list of inactive users in a grid whose only editable column is a checkbox, and lets the
 * operator pick a target department and confirm reactivation. SetUsers stores the list and
 * rebuilds the grid through CreateDataSet; on the button click, the checkbox states are copied
 * back onto the user objects, the chosen department is stored, and ReactivateConfirmed is raised.
 * After the handlers return, the flagged users are removed and the grid is rebuilt, so handlers
 * must read GetUsers and GetSelectedDepartment during the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using Net2Base.Generic;
using Net2ADSyncServerMgr.Resources;
using StringTables;
using a;

namespace ADSync.Config
{
    public partial class ReactivateUsersControl : UserControl
    {
        private event EventHandler ReactivateConfirmed;
        /// <summary>
        /// Holds the caller's list reference, not a copy, so the RemoveAll in the click handler
        /// also shrinks the list the caller passed to SetUsers.
        /// </summary>
        private List<FlaggedUserInfo> _users = null;
        private ComboItem _selectedDepartment = null;

        public void AddConfirmedHandler(EventHandler handler) { ReactivateConfirmed += handler; }
        public void RemoveConfirmedHandler(EventHandler handler) { ReactivateConfirmed -= handler; }
        public List<FlaggedUserInfo> GetUsers() { return _users; }
        public void SetUsers(List<FlaggedUserInfo> users) { this.SetDataSource(users); }
        /// <summary>
        /// store selected department for later use
        /// </summary>
        public ComboItem GetSelectedDepartment() { return _selectedDepartment; }
        public void SetSelectedDepartment(ComboItem department) { _selectedDepartment = department; }
        /// <summary>
        /// Constructor
        /// </summary>
        public ReactivateUsersControl(ToolTip toolTip)
        {
            this.InitializeComponent();

            this.SetCaptions(toolTip);
            // Without this, the grid's blank new-row placeholder would be in Rows and its null
            // cells would break the int and bool casts in TransferSelections.
            _grdInactiveUsers.AllowUserToAddRows = false;
        }
        /// <summary>
        /// Sets the captions
        /// </summary>
        private void SetCaptions(ToolTip toolTip)
        {
            _lblReactivateUsersPanel.Text = ADGeneric_lang.hdrReactivateUsersPanel;
            _lblInactiveUsersInfo.Text = ADGeneric_lang.lblInactiveUsersInfo;
            _lblMoveToDepartment.Text = ADGeneric_lang.lblMoveToDepartment;
            _btnReactivate.Text = ADGeneric_lang.btnReactivate;
            _gbx.Text = ADGeneric_lang.gbxOverview;
        }

        public void LoadDepartments(List<ComboItem> departments)
        {
            _cbxMoveToDepartment.Items.Clear();
            // OrderBy with ToList builds a new list, so the caller's list is neither sorted nor
            // given the extra entry.
            departments = departments.OrderBy(department => department.ToString()).ToList();

            ComboItem keepCurrent = new ComboItem();
            keepCurrent.A(-1);
            keepCurrent.A(ADGeneric_lang.keepCurrentDepartment);
            // Inserted after sorting so the keep-current entry stays first; with an empty input it
            // is the only item.
            departments.Insert(0, keepCurrent);
            _cbxMoveToDepartment.Items.AddRange(departments.ToArray());
            // Because index 0 is always selected here, the -1 check in the click handler only
            // triggers when this method was never called.
            _cbxMoveToDepartment.SelectedIndex = 0;
        }
        /// <summary>
        /// set datasource
        /// </summary>
        private void SetDataSource(List<FlaggedUserInfo> users)
        {
            _users = users;
            this.RefreshGrid(users);
        }
        /// <summary>
        /// transfer the selection from the grid back to the users
        /// </summary>
        private void TransferSelections()
        {
            for(int row = 0; row<_grdInactiveUsers.Rows.Count; row++){
                // Relies on CreateDataSet's column order: hidden id at 0, checkbox at 4. Rows
                // whose id matches no user are skipped.
                int userId = (int) _grdInactiveUsers.Rows[row].Cells[0].Value;
                FlaggedUserInfo user = _users.FirstOrDefault(u => u.UserId == userId);
                bool selected = (bool) _grdInactiveUsers.Rows[row].Cells[4].Value;
                if (user != null)
                {
                    user.SetIsFlagged(selected);
                }
            }
        }

        private void RefreshGrid(List<FlaggedUserInfo> users)
        {
            using (GridRefreshScope scope = new GridRefreshScope())
            {
                // The binding is dropped first because Rows.Clear throws on a data-bound
                // DataGridView.
                _grdInactiveUsers.DataSource = null;
                _grdInactiveUsers.Rows.Clear();

                DataSet dataSet = CreateDataSet(users);
                _grdInactiveUsers.DataSource = dataSet.Tables[0];

                _grdInactiveUsers.Columns[0].Visible = false;
                // In Fill mode the other columns keep the default weight of 100, so the department
                // column gets about 70/370 of the width.
                _grdInactiveUsers.Columns[3].FillWeight = 70;

                _grdInactiveUsers.Refresh();
            }
        }

        private DataSet CreateDataSet(List<FlaggedUserInfo> users)
        {
            DataSet dataSet = new DataSet();
            DataTable table = new DataTable(StringPool.GetString415());
            dataSet.Tables.Add(table);

            //Create fields
            table.Columns.Add(StringPool.GetString416(), typeof(int));
            table.Columns.Add(ADGeneric_lang.FirstName, typeof(string));
            table.Columns.Add(ADGeneric_lang.Surname, typeof(string));
            table.Columns.Add(ADGeneric_lang.Department, typeof(string));
            table.Columns.Add(ADGeneric_lang.Selected, typeof(bool));

            //Create datarows
            if (users != null)
            {
                foreach (var item in users)
                {
                    var row = table.NewRow();
                    row[0] = item.UserId;
                    row[1] = item.FirstName;
                    row[2] = item.Surname;
                    row[3] = item.DepartmentName;
                    row[4] = item.GetIsFlagged();
                    table.Rows.Add(row);
                }
            }

            table.Columns[0].ReadOnly = true;
            table.Columns[1].ReadOnly = true;
            table.Columns[2].ReadOnly = true;
            table.Columns[3].ReadOnly = true;
            // Only the checkbox column accepts edits; TransferSelections reads nothing else back.
            table.Columns[4].ReadOnly = false;

            return dataSet;
        }

        private void _btnReactivate_Click(object sender, EventArgs e)
        {
            // Runs before the department check, so the flags are updated even when the click is
            // rejected.
            this.TransferSelections();
            if (_cbxMoveToDepartment.SelectedIndex == -1)
            {
                FlexibleMessageBox.Show(ADGeneric_lang.errorSelectDepartment, ADGeneric_lang.mbSuccess, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            this.SetSelectedDepartment((ComboItem)_cbxMoveToDepartment.SelectedItem);

            // Subscribers see the flags and department set just above; the flagged users are
            // removed only after they return.
            ReactivateConfirmed?.Invoke(this, e);
            //remove reactivated users from list of inactive users
            _users.RemoveAll(user => user.GetIsFlagged());
            //Update datagrid
            this.RefreshGrid(_users);
        }
    }
}
