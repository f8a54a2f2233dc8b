using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using a;
using Net2Base.DAO;
using Net2MgrBase.Controller;
using Net2ParkingMgr.Resources;
using ParkingControls;

namespace Net2ParkingMgr.Controller
{
    // Page of the readers that lead out of the car park (to the outside world): passing them counts an exit
    public class ExitControllerSelectionCtrl : PageCtrl<ParkingConfigSettings>
    {
        public event BoolValueChangeHandler OnValidityChanged;
        public Dictionary<int, DeviceRecord> DevDict;
        public Dictionary<Department, Dictionary<int, DeviceRecord>> DepDevDict;
        private readonly CheckedListBox m_readers;

        public ExitControllerSelectionCtrl(Form baseForm, ParkingConfigSettings settings, ToolTip tooltip) : base(baseForm, settings, Lang.exitHdr)
        {
            m_readers = m_panel.AddRow(Lang.exitReaders, new CheckedListBox { Name = "chkExitReaders", CheckOnClick = true, Width = 340 }, 260);
            tooltip.SetToolTip(m_readers, Lang.ttExitReaders);
            m_readers.ItemCheck += (s, e) =>
            {
                List<int> exits = Selected();
                int reader = int.Parse(((ComboItem)m_readers.Items[e.Index]).B());
                if (e.NewValue == CheckState.Checked) exits.Add(reader); else exits.Remove(reader);
                Apply(exits);
            };
        }

        // Lists the readers that may lead outside (not into a Net2 area of the outside world already) and marks the saved exits
        public override void Init()
        {
            List<int> exits = m_settings.GetExitReaders();
            m_readers.Items.Clear();
            foreach (DeviceRecord device in DevDict.Values)
            {
                for (int sub = 1; sub <= 2; sub++)
                {
                    if (device.GetAreaControllerTypeBasedOnSubAddress(sub) != DeviceRecord.ControllerType.NonAreaDoorDevice) continue;
                    int reader = device.GetReaderIdBasedOnSubAddress(sub);
                    m_readers.Items.Add(new ComboItem(reader, device.DoorName + ": " + device.GetReaderNameBasedOnSubAddress(sub)), exits.Contains(reader));
                }
            }
            Apply(exits);
            if (OnValidityChanged != null) OnValidityChanged(this, true);
        }

        public override bool IsChanged() { return DevDict != null && !Selected().OrderBy(r => r).SequenceEqual(m_settings.GetExitReaders().OrderBy(r => r)); }

        public override void WriteSettings()
        {
            if (DevDict != null) m_settings.SetExitReaders(Selected());
        }

        private List<int> Selected()
        {
            return m_readers.CheckedItems.Cast<ComboItem>().Select(i => int.Parse(i.B())).ToList();
        }

        // As the service does: the exit readers lead to the outside world
        private void Apply(List<int> exits)
        {
            foreach (DeviceRecord device in DevDict.Values.Concat(DepDevDict.Values.SelectMany(d => d.Values)))
            {
                device.ToOutsideWorld = exits.Contains(device.ToReaderId) && device.ToDirectionIsUsed;
                device.FromOutsideWorld = exits.Contains(device.FromReaderId) && device.FromDirectionIsUsed;
            }
        }
    }
}
