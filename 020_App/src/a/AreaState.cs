using System;
using System.Collections.Generic;

namespace a
{
    // A car park area's settings, kept per counter user in the Net2 application setting Net2Parking/Areas (written by the manager)
    public class AreaConfig
    {
        public int Capacity;
        public bool Report = true;
        public int Intercom = -1;
        public bool Override;
    }

    // A car park area: a Net2 area with its counter user (a Net2 user "Car park" <area name> of the department that parks there)
    public class AreaState
    {
        private readonly int counterUser, department, area, intercom;
        private readonly string name;
        private readonly bool report, overridden;
        private int count, capacity;
        private bool full;
        private Dictionary<int, DateTime> cardUse = new Dictionary<int, DateTime>();
        private readonly List<int> devices = new List<int>(), exitOnly = new List<int>();
        private readonly HashSet<int> exits = new HashSet<int>();

        public AreaState(int counterUser, int department, int area, string name, AreaConfig config)
        {
            this.counterUser = counterUser;
            this.department = department;
            this.area = area;
            this.name = name;
            capacity = config.Capacity;
            report = config.Report;
            intercom = config.Intercom;
            overridden = config.Override;
        }

        public int A() { return counterUser; }
        public int a() { return department; }
        public string b() { return name; }
        public int B() { return area; }
        public void B(int value) { count = value; }
        public int C() { return capacity; }
        public void A(int value) { capacity = value; }
        public int c() { return intercom; }
        public Dictionary<int, DateTime> D() { return cardUse; }
        public void a(Dictionary<int, DateTime> value) { cardUse = value; }
        public bool d() { return full; }
        public int E() { return count; }
        public bool F() { return full; }
        public void A(bool value) { full = value; }
        public bool f() { return report; }
        public bool G() { return overridden; }
        // Door controllers of the area; those without a reader into it
        public List<int> H() { return devices; }
        public List<int> g() { return exitOnly; }

        public void AddDevice(int device, bool toExit, bool fromExit)
        {
            devices.Add(device);
            if (toExit) exits.Add(device * 10 + 1);
            if (fromExit) exits.Add(device * 10 + 2);
        }

        // The reader leads out of the area
        public bool A(int device, int subAddress) { return exits.Contains(device * 10 + subAddress); }

        // The card was let through at the area less than blockMinutes ago
        public bool a(int card, int blockMinutes)
        {
            DateTime last;
            return blockMinutes > 0 && cardUse.TryGetValue(card, out last) && last.AddMinutes(blockMinutes) > DateTime.Now;
        }

        public override string ToString() { return string.Format("{0} ({1}/{2})", name, count, capacity); }
    }
}
