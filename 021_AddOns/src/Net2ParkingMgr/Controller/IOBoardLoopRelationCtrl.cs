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
    // Page of the detection loops: the IO board input of a loop at a reader; a car on it counts and opens like a card would
    public class IOBoardLoopRelationCtrl : I_Controller
    {
        public event BoolValueChangeHandler OnValidityChanged;
        public Dictionary<int, DeviceRecord> DevDict;
        public List<ComboItem> AllIOBoards;
        private readonly ParkingConfigSettings m_settings;
        private readonly DoorPanel m_panel;
        private List<string> m_accessInputs = new List<string>();

        public IOBoardLoopRelationCtrl(Form baseForm, ParkingConfigSettings settings, ToolTip tooltip)
        {
            m_settings = settings;
            m_panel = new DoorPanel(tooltip) { Location = new Point(38, 68), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Visible = false };
            baseForm.Controls.Add(m_panel);
            m_panel.Changed += (s, e) => { if (OnValidityChanged != null) OnValidityChanged(this, IsValid()); };
        }

        public bool MustBeConcealed { get; set; }

        public List<string> AccessIOBoardsInUse
        {
            set { m_accessInputs = value; }
        }

        // IO board inputs of the loops ("<board>_<input>")
        public List<string> LoopIOControllers
        {
            get { return Loops().Keys.Select(k => k.Split('_')).Select(k => k[1] + "_" + k[3]).ToList(); }
        }

        public void Init()
        {
            m_panel.LoadDoors(DevDict, AllIOBoards);
            foreach (KeyValuePair<string, string> loop in m_settings.GetDetectionLoops())
            {
                string[] key = loop.Key.Split('_');
                DeviceRecord device;
                if (DevDict.TryGetValue(int.Parse(loop.Value), out device))
                    m_panel.SetSelectedReader(device.DoorName, device.GetReaderNameBasedOnSubAddress(key[2] == ServiceContext.ToReader ? 1 : 2), key[1], int.Parse(key[3]));
            }
        }

        public void Activate() { m_panel.Visible = true; }

        public void DeActivate() { m_panel.Visible = false; }

        public bool IsValid()
        {
            List<string> used = LoopIOControllers;
            return used.Count == used.Distinct().Count() && !used.Intersect(m_accessInputs).Any();
        }

        public bool IsChanged() { return DevDict != null && !Loops().OrderBy(p => p.Key).SequenceEqual(m_settings.GetDetectionLoops().OrderBy(p => p.Key)); }

        public void WriteSettings()
        {
            if (DevDict != null) m_settings.SetDetectionLoops(Loops());
        }

        // "l_<IO board>_<to|from>_<input>_<area>" = door controller; the area is the one the controller's inside reader leads into
        private Dictionary<string, string> Loops()
        {
            Dictionary<string, string> loops = new Dictionary<string, string>();
            if (DevDict == null) return loops;
            foreach (DeviceRecord device in DevDict.Values)
            {
                int area = device.ToDirectionIsUsed && !device.ToOutsideWorld ? device.ToAreaId : device.FromAreaId;
                for (int sub = 1; sub <= 2; sub++)
                {
                    string reader = device.GetReaderNameBasedOnSubAddress(sub);
                    string board = device.DirectionIsUsedBasedOnSubAddress(sub) ? m_panel.GetSelectedReaderName(device.DoorName, reader) : null;
                    int input = m_panel.GetSelectedIndex(device.DoorName, reader);
                    if (!string.IsNullOrEmpty(board) && board != "0" && input >= 0)
                        loops[string.Format("l_{0}_{1}_{2}_{3}", board, sub == 1 ? ServiceContext.ToReader : ServiceContext.FromReader, input, area)] = device.SerialNumber.ToString();
                }
            }
            return loops;
        }
    }
}
