/*
 * Builds one group box per door holding a LoopTable of loop rows, at most one per sub-address 1
 * and 2, and returns the box height so the caller can stack sections. Each BuildSection call
 * replaces Rows, which DoorPanel reads by reader name to wire events and find rows.
 */
using App.Localization;
using Net2Base.DAO;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace ParkingControls
{
  internal class DoorSection
  {
    Dictionary<string, LoopRow> rows;
    string doorName;

    public Dictionary<string, LoopRow> Rows
    {
      get { return rows; }
      set { rows = value; }
    }

    public string DoorName
    {
      get { return doorName; }
      set { doorName = value; }
    }

    public DoorSection(string name)
    {
      DoorName = name;
    }

    public int BuildSection(Control parent, DeviceRecord peripheral, List<a.ComboItem> ioDevices, int top, int width)
    {
      //row height
      int rowTop = 0;
      // Starts at 1 and grows by one per added row, ending at row count + 1; only the box height
      // uses it.
      int subAddress = 1;

      Rows = new Dictionary<string, LoopRow>();
      for (int i = 1; i <= 2; i++)
      {
        string ioDoorFixedText = StringTable.GetString65();
        if (peripheral.DirectionIsUsedBasedOnSubAddress(i))
        {
          if (i == 1)
          {
            // Sub-address 1 takes its inside or outside text from ToOutsideWorld, sub-address 2
            // from FromOutsideWorld.
            ioDoorFixedText = peripheral.ToOutsideWorld ? Net2ParkingMgr.Resources.Lang.loopInside : Net2ParkingMgr.Resources.Lang.loopOutside;
          }
          else
          {
            ioDoorFixedText = peripheral.FromOutsideWorld ? Net2ParkingMgr.Resources.Lang.loopInside : Net2ParkingMgr.Resources.Lang.loopOutside;
          }
          // When both sub-addresses give the same reader name only the first row is kept, since
          // Rows is keyed by that name.
          if (Rows.ContainsKey(peripheral.GetReaderNameBasedOnSubAddress(i)))
          {
            continue;
          }
          // The loop text is the first argument and the reader name the second, so the reader name
          // decides whether the row is enabled; i becomes the row's SubAddress.
          Rows.Add(peripheral.GetReaderNameBasedOnSubAddress(i), new LoopRow(ioDoorFixedText, peripheral.GetReaderNameBasedOnSubAddress(i), ioDevices, rowTop, i));
          rowTop += 28;
          subAddress++;
        }
      }

      GroupBox gbAddon = new GroupBox();
      gbAddon.Name = UniqueNameGenerator.Next();
      parent.Controls.Add(gbAddon);

      // Two rows leave subAddress at 3 and give 3 * 28 + 28 = 112; one row gives 84, none 56.
      int height = subAddress * 28 + 28;
      gbAddon.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      gbAddon.Location = new Point(2, top);
      gbAddon.Size = new Size(width, height);
      gbAddon.BackColor = Color.Ivory;
      gbAddon.TabStop = false;
      gbAddon.Text = Net2ParkingMgr.Resources.Lang.controller + StringTable.GetString97() + peripheral.DoorName;

      // LoopTable attaches itself to gbAddon, so the object is not kept; it receives width - 4 and
      // removes 2 more.
      new LoopTable(gbAddon, Net2ParkingMgr.Resources.Lang.detectionLoop, Net2ParkingMgr.Resources.Lang.peripheral, Net2ParkingMgr.Resources.Lang.ioBoardHdr, Net2ParkingMgr.Resources.Lang.input, Rows.Values.ToList(), width - 4);
      return height;
    }
  }
}
