using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using a;
using AcuClient;
using Net2Base.DAO;
using Net2MgrBase.Controller;
using Net2MgrBase.UI;
using Net2ParkingMgr.Resources;
using Newtonsoft.Json;
using ParkingControls;

namespace Net2ParkingMgr.Controller
{
    // Page of the car parks (their counter users in Net2): capacity, mail reports and intercom number, and the check of the whole configuration
    public class EvaluationCtrl : I_Controller
    {
        private event BoolValueChangeHandler OnValidityChanged;
        private event BoolValueChangeHandler OnActivityStartStop;
        private event EventHandler BeforeEvaluation;
        private readonly PagePanel m_panel;
        private readonly DataGridView m_areas;
        private readonly TextBox m_result;
        private ConfigUser m_net2;
        private Dictionary<Department, Dictionary<int, DeviceRecord>> m_depDevDict = new Dictionary<Department, Dictionary<int, DeviceRecord>>();
        private bool m_useNet2Entry;
        private int m_simulatedController;
        private List<MappingRow> m_mappings = new List<MappingRow>();
        private Dictionary<int, AreaConfig> m_configs;
        private bool m_valid;

        public EvaluationCtrl(Form baseForm, ParkingConfigSettings settings, ToolTip tooltip)
        {
            m_panel = new PagePanel(baseForm, Lang.evaluationHdr);
            m_areas = m_panel.AddRow(null, new DataGridView { Name = "dgvAreas", Width = 540, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill }, 150);
            m_areas.Columns.Add(new DataGridViewTextBoxColumn { Name = "CounterUser", Visible = false });
            m_areas.Columns.Add(new DataGridViewTextBoxColumn { Name = "Area", HeaderText = Lang.evaluationHdr, ReadOnly = true });
            m_areas.Columns.Add(new DataGridViewTextBoxColumn { Name = "Capacity", HeaderText = "Capacity" });
            m_areas.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Report", HeaderText = "Report" });
            m_areas.Columns.Add(new DataGridViewTextBoxColumn { Name = "Intercom", HeaderText = "Intercom" });
            m_areas.CellValueChanged += (s, e) => { if (m_configs != null) Evaluate(); };
            tooltip.SetToolTip(m_areas, Lang.ttAreas);
            m_result = m_panel.AddRow(null, new TextBox { Name = "txtEvaluation", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Width = 540 }, 120);
        }

        public bool MustBeConcealed { get; set; }

        public void AddOnValidityChangedHandler(BoolValueChangeHandler handler) { OnValidityChanged += handler; }
        public void AddOnActivityStartStopHandler(BoolValueChangeHandler handler) { OnActivityStartStop += handler; }
        public void AddBeforeEvaluationHandler(EventHandler handler) { BeforeEvaluation += handler; }
        public void AddNet2Connector(ConfigUser net2) { m_net2 = net2; }
        public void AddDepDevDict(Dictionary<Department, Dictionary<int, DeviceRecord>> depDevDict) { m_depDevDict = depDevDict; }
        public void AddUseNet2Entry(bool use) { m_useNet2Entry = use; }
        public void AddNet2EntrySimulatedController(int controller) { m_simulatedController = controller; }
        public void AddNet2EntryMappings(List<MappingRow> mappings) { m_mappings = mappings; }

        // One row per counter user found in Net2, with its car park settings
        public void Init()
        {
            if (OnActivityStartStop != null) OnActivityStartStop(this, true);
            try
            {
                Dictionary<int, AreaConfig> configs = m_net2.GetAreaConfigs();
                m_configs = null;
                m_areas.Rows.Clear();
                foreach (DataRow row in m_net2.GetCounterUsers().Rows)
                {
                    AreaConfig config;
                    if (!configs.TryGetValue(RowValueReader.GetInt(row, 0, -1), out config)) config = new AreaConfig();
                    m_areas.Rows.Add(RowValueReader.GetInt(row, 0, -1), RowValueReader.GetString(row, 1), config.Capacity, config.Report, config.Intercom);
                }
                m_configs = configs;
            }
            finally
            {
                if (OnActivityStartStop != null) OnActivityStartStop(this, false);
            }
        }

        public void Activate()
        {
            m_panel.Visible = true;
            if (BeforeEvaluation != null) BeforeEvaluation(this, EventArgs.Empty);
            Evaluate();
        }

        public void DeActivate() { m_panel.Visible = false; }

        public bool IsValid() { return m_valid; }

        public bool IsChanged() { return m_configs != null && JsonConvert.SerializeObject(Configs()) != JsonConvert.SerializeObject(m_configs); }

        public void WriteSettings()
        {
            if (!IsChanged()) return;
            m_net2.SetAreaConfigs(Configs());
            m_configs = Configs();
        }

        // A car park with a capacity; mapped Net2 Entry panels with readers, on a simulated controller that is no Net2 controller
        private void Evaluate()
        {
            List<string> problems = new List<string>();
            if (m_areas.Rows.Count == 0) problems.Add(Lang.evalNoArea);
            foreach (DataGridViewRow row in m_areas.Rows)
            {
                if (Number(row, "Capacity") <= 0) problems.Add(string.Format(Lang.evalNoCapacity, row.Cells["Area"].Value));
            }
            if (m_useNet2Entry)
            {
                if (m_mappings.Count == 0) problems.Add(Lang.evalNoMapping);
                problems.AddRange(m_mappings.Where(m => m.Controller <= 0).Select(m => string.Format(Lang.evalBadMapping, m.Net2Entry)));
                if (m_depDevDict.Values.Any(d => d.ContainsKey(m_simulatedController))) problems.Add(string.Format(Lang.evalSimulatedController, m_simulatedController));
            }
            m_result.Text = problems.Count == 0 ? Lang.evalOk : string.Join(Environment.NewLine, problems);
            m_valid = problems.Count == 0;
            if (OnValidityChanged != null) OnValidityChanged(this, m_valid);
        }

        private Dictionary<int, AreaConfig> Configs()
        {
            Dictionary<int, AreaConfig> configs = new Dictionary<int, AreaConfig>();
            foreach (DataGridViewRow row in m_areas.Rows)
            {
                int user = Number(row, "CounterUser");
                AreaConfig old;
                configs[user] = new AreaConfig { Capacity = Number(row, "Capacity"), Report = true.Equals(row.Cells["Report"].Value), Intercom = Number(row, "Intercom"),
                    Override = m_configs.TryGetValue(user, out old) && old.Override };
            }
            return configs;
        }

        private static int Number(DataGridViewRow row, string column)
        {
            int value;
            return int.TryParse(Convert.ToString(row.Cells[column].Value), out value) ? value : 0;
        }
    }
}
