using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using a;
using App.Grid;
using Net2Base.DAO;
using Net2MgrBase.Controller;
using ParkingControls;

namespace Net2ParkingMgr.Controller
{
    // Page of the departments' readers and the IO board input that must be on for a reader to open (e.g. a car at the barrier)
    public class IOBoardControllerRelationCtrl : I_Controller
    {
        public event BoolValueChangeHandler OnValidityChanged;
        public Dictionary<int, DeviceRecord> DevDict;
        public Dictionary<Department, Dictionary<int, DeviceRecord>> DepDevDict;
        public List<ComboItem> AllIOBoards;
        private readonly ParkingConfigSettings m_settings;
        private readonly ControllerPanel m_panel;
        private List<string> m_loopInputs = new List<string>();

        public IOBoardControllerRelationCtrl(Form baseForm, ParkingConfigSettings settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new ControllerPanel(tooltip) { Location = new Point(38, 68), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Visible = false };
            baseForm.Controls.Add(m_panel);
            m_panel.Changed += (s, e) => { if (OnValidityChanged != null) OnValidityChanged(this, IsValid()); };
        }

        public bool MustBeConcealed { get; set; }

        // IO board inputs in use here ("<board>_<input>")
        public List<string> AccessIOBoards
        {
            get { return Inputs().Keys.Select(k => k.Split('_')).Select(k => k[1] + "_" + k[3]).ToList(); }
        }

        public List<string> LoopIOBoardsInUse
        {
            set { m_loopInputs = value; }
        }

        public void Init()
        {
            m_panel.LoadControllers(DepDevDict, AllIOBoards);
            foreach (KeyValuePair<string, string> input in m_settings.GetReaderInputs())
            {
                string[] key = input.Key.Split('_');
                foreach (KeyValuePair<Department, Dictionary<int, DeviceRecord>> department in DepDevDict)
                {
                    DeviceRecord device;
                    if (department.Value.TryGetValue(int.Parse(input.Value), out device))
                        m_panel.SetSelectedReader(department.Key.A(), device.GetReaderNameBasedOnSubAddress(key[2] == ServiceContext.ToReader ? 1 : 2), key[1], int.Parse(key[3]));
                }
            }
        }

        public void Activate() { m_panel.Visible = true; }

        public void DeActivate() { m_panel.Visible = false; }

        // No input twice, and none that the detection loops use
        public bool IsValid()
        {
            List<string> used = AccessIOBoards;
            return used.Count == used.Distinct().Count() && !used.Intersect(m_loopInputs).Any();
        }

        public bool IsChanged() { return DepDevDict != null && !Inputs().OrderBy(p => p.Key).SequenceEqual(m_settings.GetReaderInputs().OrderBy(p => p.Key)); }

        public void WriteSettings()
        {
            if (DepDevDict != null) m_settings.SetReaderInputs(Inputs());
        }

        // "r_<IO board>_<to|from>_<input>" = door controller, for each reader given an IO board input
        private Dictionary<string, string> Inputs()
        {
            Dictionary<string, string> inputs = new Dictionary<string, string>();
            if (DepDevDict == null) return inputs;
            foreach (KeyValuePair<Department, Dictionary<int, DeviceRecord>> department in DepDevDict)
            {
                foreach (DeviceRecord device in department.Value.Values)
                {
                    for (int sub = 1; sub <= 2; sub++)
                    {
                        string reader = device.GetReaderNameBasedOnSubAddress(sub);
                        string board = device.DirectionIsUsedBasedOnSubAddress(sub) ? m_panel.GetSelectedReaderName(department.Key.A(), reader) : null;
                        int input = m_panel.GetSelectedIndex(department.Key.A(), reader);
                        if (!string.IsNullOrEmpty(board) && board != "0" && input >= 0)
                            inputs[string.Format("r_{0}_{1}_{2}", board, sub == 1 ? ServiceContext.ToReader : ServiceContext.FromReader, input)] = device.SerialNumber.ToString();
                    }
                }
            }
            return inputs;
        }
    }
}
