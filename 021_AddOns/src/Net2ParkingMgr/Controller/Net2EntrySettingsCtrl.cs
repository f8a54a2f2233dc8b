using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Net2Base.DAO;
using Net2MgrBase.Controller;
using ParkingControls;

namespace Net2ParkingMgr.Controller
{
    // Page of the Net2 Entry panels: whether they are used, the simulated controller number and which reader each panel stands for
    public class Net2EntrySettingsCtrl : I_Controller
    {
        public event BoolValueChangeHandler OnValidityChanged;
        public Dictionary<int, DeviceRecord> DevDict;
        private readonly ParkingConfigSettings m_settings;
        private readonly EntryMappingPanel m_panel;
        private bool m_loaded;

        public Net2EntrySettingsCtrl(Form baseForm, ParkingConfigSettings settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new EntryMappingPanel(tooltip) { Location = new Point(38, 68), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Visible = false };
            baseForm.Controls.Add(m_panel);
            m_panel.MappingChanged += (s, e) => { if (m_loaded && OnValidityChanged != null) OnValidityChanged(this, IsValid()); };
        }

        public bool MustBeConcealed { get; set; }

        public bool UseNet2Entry { get { return m_panel.GetUseEntry(); } }

        public int Net2EntrySimulatedController { get { return m_panel.GetControllerNumber(); } }

        public List<MappingRow> Net2EntryMappings { get { return m_panel.GetMappings(); } }

        public void Init()
        {
            m_loaded = false;
            m_panel.SetDeviceRecords(DevDict);
            m_panel.SetUseEntry(m_settings.GetUseNet2Entry());
            m_panel.SetControllerNumber(m_settings.GetNet2EntryController());
            m_panel.SetMappings(m_settings.GetNet2EntryMappingRows());
            m_panel.RefreshRows();
            m_loaded = true;
        }

        public void HandleBeforeEvaluation()
        {
            m_panel.LoadMappings();
        }

        public void Activate() { m_panel.Visible = true; }

        public void DeActivate() { m_panel.Visible = false; }

        // Every mapped panel has an address and a reader
        public bool IsValid()
        {
            return !m_loaded || !UseNet2Entry || Net2EntryMappings.All(m => m.Net2Entry > 0 && m.Controller > 0);
        }

        public bool IsChanged()
        {
            return m_loaded && (UseNet2Entry != m_settings.GetUseNet2Entry() || Net2EntrySimulatedController != m_settings.GetNet2EntryController()
                || Text(Net2EntryMappings) != Text(m_settings.GetNet2EntryMappingRows()));
        }

        public void WriteSettings()
        {
            if (!m_loaded) return;
            m_settings.SetUseNet2Entry(UseNet2Entry);
            m_settings.SetNet2EntryController(Net2EntrySimulatedController);
            m_settings.SetNet2EntryMappingRows(Net2EntryMappings);
        }

        private static string Text(List<MappingRow> rows)
        {
            return string.Join(";", rows.Select(r => r.Net2Entry + ":" + r.Controller + ":" + r.IsEntry));
        }
    }
}
