/*
 * Shows the query definitions as grid rows with id, schedule text and enabled flag, and lets the
 * user add, edit and delete them. It works directly on the list passed to its constructor, so the
 * owner sees every change. Each redisplay raises QueriesChanged. Validation requests from an
 * editor form are passed on through ValidateQueryRequested. The Edit and Delete button columns are
 * recognised by the column names set in the designer.
 */
namespace Net2ReporterMgr.Dialogs {
    using Net2Reporter.DAOs;
    using Net2ReporterMgr.Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    public partial class QueryPanel : UserControl {

        public event EventHandler QueriesChanged;
        /// <summary>
        /// Raised with the query text when an open editor form asks to run a query. Exceptions from
        /// the handler propagate back to the editor.
        /// </summary>
        public event QueryEditorForm.QueryRunCallback ValidateQueryRequested;

        private ToolTip m_tooltip;

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<QueryDefinition> Queries {
            get { return m_queryDefinitions; }
        }

        public string FilePath {
            get { return m_filePath; }
            set { m_filePath = value; }
        }

        private string m_filePath;

        /// <summary>
        /// The field initializer runs before this body, so this assignment replaces that empty list
        /// with the caller's list.
        /// </summary>
        public QueryPanel(ToolTip tooltip, List<QueryDefinition> queryDefinitions) {
            InitializeComponent();
            m_tooltip = tooltip;
            m_queryDefinitions = queryDefinitions;
            SetToolTips(m_tooltip);
            DisplayQueryDefinitions();
        }
        private System.Collections.Generic.List<Net2Reporter.DAOs.QueryDefinition> m_queryDefinitions = new System.Collections.Generic.List<Net2Reporter.DAOs.QueryDefinition>();

        public bool MailEnabled {
            get { return m_mailServerEnabled; }
            set { m_mailServerEnabled = value; }
        }
        private bool m_mailServerEnabled;

        #region private methods

        private void SetToolTips(ToolTip tooltip) {
            // Replaces the designer texts with localized Lang strings.
            grpQueries.Text = Lang.QuerySettings;
            btnAddQuery.Text = Lang.AddQuery;
            lblTitle.Text = Lang.ReporterSettings;
            colId.HeaderText = Lang.QueryId;
            colSchedule.HeaderText = Lang.Schedule;
            colEnabled.HeaderText = Lang.Enabled;
            colEdit.HeaderText = Lang.Edit;
            colEdit.Text = Lang.Edit;
            colDelete.HeaderText = Lang.Delete;
            colDelete.Text = Lang.Delete;
        }

        private void EditValueClicked(object sender, DataGridViewCellEventArgs e) {
            // A negative row index means a header cell was clicked.
            if (e.RowIndex < 0) return;

            // UiKeys.ac() is colId's name, so this reads the row's query id.
            string id = dgvQueries.Rows[e.RowIndex].Cells[UiKeys.ac()].Value.ToString();
            if (string.IsNullOrEmpty(id)) return;

            var query = m_queryDefinitions.First(x => x.Id == id);
            if (query == null) return;

            // UiKeys.aD() is colEdit's name. After an OK result the grid is rebuilt, which also
            // raises QueriesChanged.
            if (dgvQueries.Columns[e.ColumnIndex].Name == UiKeys.aD()) {
                using (var editForm = new QueryEditorForm(m_tooltip, query, m_queryDefinitions, m_mailServerEnabled)) {
                    editForm.RunHandler += OnValidateQuery;
                    if (editForm.ShowDialog() == DialogResult.OK) {
                        DisplayQueryDefinitions();
                    }
                }
            }

            // UiKeys.ad() is colDelete's name. The definition is removed from the shared list only
            // after a Yes confirmation.
            if (dgvQueries.Columns[e.ColumnIndex].Name == UiKeys.ad()) {
                if (MessageBox.Show(Lang.ConfirmDeleteQuery, Lang.ConfirmDelete, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                    m_queryDefinitions.Remove(query);
                    DisplayQueryDefinitions();
                }
            }
        }

        private void DisplayQueryDefinitions() {
            // Rebuilds every row from the list, so row order always follows list order.
            dgvQueries.Rows.Clear();
            foreach (var queryDef in m_queryDefinitions) {
                string sc = GetScheduleText(queryDef.Schedule);
                object[] tabValues = new object[] { queryDef.Id, sc, queryDef.Enabled };
                dgvQueries.Rows.Add(tabValues);
            }
            InvoqueChanged();
        }

        private string GetScheduleText(Net2Reporter.DAOs.Schedule sc) {
            // A null schedule or an unknown type gives the UiKeys.aE() text. UiKeys.ae() is the
            // time format string.
            if (sc == null) return UiKeys.aE();
            string time = sc.Time.ToString(UiKeys.ae());
            string txt = UiKeys.aE();
            switch (sc.Type) {
                case Net2Reporter.DAOs.ScheduleType.Daily: txt = string.Format(Lang.ScheduleDailyAt, time); break;
                case Net2Reporter.DAOs.ScheduleType.Weekly:
                    // Example: a Weekly schedule with DayOfWeek set fills ScheduleWeeklyAtWithDay
                    // with the day as {0} and the time as {1}. Without a day, only the time is
                    // passed to ScheduleWeeklyAt.
                    txt = sc.DayOfWeek.HasValue ? string.Format(Lang.ScheduleWeeklyAtWithDay, sc.DayOfWeek.Value, time) : string.Format(Lang.ScheduleWeeklyAt, time);
                    break;
                case Net2Reporter.DAOs.ScheduleType.Monthly: txt = sc.DayOfMonth.HasValue ? string.Format(Lang.ScheduleMonthlyAtDay, sc.DayOfMonth.Value, time) : string.Format(Lang.ScheduleMonthlyAt, time); break;
                default:
                    txt = UiKeys.aE();
                    break;
            }
            return txt;
        }

        private void AddQueryClicked(object sender, EventArgs e) {
            // Schedule and Output are created up front so the editor starts with non-null parts.
            QueryDefinition query = new QueryDefinition();
            query.Schedule = new Schedule();
            query.Output = new OutputDefinition();
            using (var editForm = new QueryEditorForm(m_tooltip, query, m_queryDefinitions, m_mailServerEnabled)) {
                editForm.RunHandler += OnValidateQuery;
                if (editForm.ShowDialog() == DialogResult.OK) {
                    var saved = editForm.Tag as QueryDefinition;
                    if (saved != null) {
                        // The definition returned in the editor's Tag replaces an existing entry
                        // with the same Id, or is appended. The grid is redisplayed on OK even
                        // when Tag holds no definition.
                        var existing = m_queryDefinitions.FindIndex(x => x.Id == saved.Id);
                        if (existing >= 0) {
                            m_queryDefinitions[existing] = saved;
                        } else {
                            m_queryDefinitions.Add(saved);
                        }
                    }
                    DisplayQueryDefinitions();
                }
            }
        }

        private void InvoqueChanged() {
            QueriesChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnValidateQuery(string query) {
            ValidateQueryRequested?.Invoke(query);
        }
        #endregion
    }
}
