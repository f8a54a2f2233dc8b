/*
 * Manages the reporter's query-definitions page. It reads the definitions from a JSON file at the
 * settings' query config path and hands that same list to a QueryPanel placed on the main form.
 * The panel edits the list in place and raises QueriesChanged after every redisplay; the
 * controller then rewrites the whole file. Validation requests from the panel are sent as a query
 * through the Net2 web API client. Activate and DeActivate only toggle the panel's visibility, and
 * WriteSettings is empty because saving happens on each change.
 */
namespace Net2ReporterMgr.Controller {
    using Net2Reporter.DAOs;
    using Net2Reporter.Logic;
    using Net2ReporterMgr.Resources;
    using Net2ReporterMgr.Dialogs;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ReporterConfig = Net2Reporter.Host.ReportSettings;

    class ReporterSettingsController : Net2MgrBase.Controller.I_Controller {

        #region Controller Fields
        private ReporterConfig m_settings;
        private QueryPanel m_panel;
        /// <summary>
        /// The panel receives this same list instance, so its adds, removals and replacements are
        /// what SaveQueryDefinitions serializes.
        /// </summary>
        private System.Collections.Generic.List<Net2Reporter.DAOs.QueryDefinition> m_queryDefinitions;
        private Net2Settings m_net2;
        private bool m_valid;
        #endregion

        #region Constructors
        public ReporterSettingsController(Net2Settings net2, System.Windows.Forms.Form baseForm, ReporterConfig settings, System.Windows.Forms.ToolTip tooltip) : base() {
            m_net2 = net2;
            m_settings = settings;
            // m_settings must already be assigned here, because GetQueryDefenitions reads the
            // config path from it.
            m_queryDefinitions = GetQueryDefenitions();
            m_panel = new QueryPanel(tooltip, m_queryDefinitions);
            baseForm.Controls.Add(m_panel);
            m_panel.Location = new System.Drawing.Point(38, 68);
            // With all four anchors, the panel stretches with the main form from its fixed
            // top-left position.
            m_panel.Anchor =
            (System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left
            | System.Windows.Forms.AnchorStyles.Right);
            m_panel.Visible = false;
            // The handlers are attached after the panel is constructed, so the QueriesChanged
            // raised by the panel's first display is not handled and the file is not rewritten at
            // startup.
            m_panel.QueriesChanged += OnQueriesChanged;
            m_panel.ValidateQueryRequested += OnValidateQuery;
            // Nothing in this class changes m_valid after this, so IsValid returns true.
            m_valid = true;
        }
        #endregion

        #region Controller Properties
        public bool MustBeConcealed { get; set; }
        /// <summary>
        /// Passes straight through to the panel, which gives the value to each QueryEditorForm it
        /// opens.
        /// </summary>
        public bool MailServerEnabled {
            get { return m_panel.MailEnabled; }
            set { m_panel.MailEnabled = value; }
        }
        #endregion

        #region Public Methods
        public void Activate() {
            m_panel.Visible = true;
        }

        public void DeActivate() {
            m_panel.Visible = false;
        }

        public void Init() {
        }

        public bool IsChanged() {
            // Compares references, not contents. The panel was built with this same list.
            return m_queryDefinitions != m_panel.Queries;
        }

        public bool IsValid() {
            return m_valid;
        }

        public void WriteSettings() {
        }

        private void OnQueriesChanged(object sender, EventArgs e) {
            SaveQueryDefinitions();
        }

        private void OnValidateQuery(string query) {
            // The result of the Query call is discarded; only whether it throws matters.
            // Rethrowing leaves the exception unchanged, so it reaches the panel's
            // ValidateQueryRequested raiser and from there the editor's RunHandler caller.
            string validationQuery = QueryExecutor.PrepareValidationQuery(query);
            try {
                m_net2.GetWebApiClient.Query<Dictionary<string, string>>(validationQuery);
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Overwrites the whole file with indented JSON. If path lookup, serialization or writing
        /// fails, a message box is shown and the in-memory list is kept as it is.
        /// </summary>
        private void SaveQueryDefinitions() {
            try {
                string path = m_settings.GetQueryConfigPath();
                string parsed = Newtonsoft.Json.JsonConvert.SerializeObject(m_queryDefinitions, Newtonsoft.Json.Formatting.Indented);
                System.IO.File.WriteAllText(path, parsed);

            } catch (Exception e) {
                MessageBox.Show("Error:\n" + e.Message, "Save failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// If the file is missing, or any read or parse error occurs, an empty list is returned, so
        /// the page opens with no queries rather than failing.
        /// </summary>
        private List<QueryDefinition> GetQueryDefenitions() {
            List<QueryDefinition> retVal = new List<QueryDefinition>();
            try {
                string path = m_settings.GetQueryConfigPath();
                if (!System.IO.File.Exists(path))
                    return retVal;
                retVal = Newtonsoft.Json.JsonConvert.DeserializeObject<List<QueryDefinition>>(System.IO.File.ReadAllText(path));
                return retVal;
            } catch {

                return retVal;
            }
        }
        #endregion
    }
}
