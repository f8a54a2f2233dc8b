using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Net2Parking.Config;
using Net2SrvBase;

namespace App.Grid
{
    // The settings of the Net2 Parking service (DataFolder/Net2Parking/settings.xml); its manager writes them (ParkingConfigSettings)
    public class ServiceContext : Net2SettingsBase
    {
        public const string ProductName = "Net2Parking";
        // Settings keys name a reader "to" (reader 1) or "from" (reader 2)
        public const string ToReader = "to", FromReader = "from";
        public const string DetectionLoopsKey = "DetectionLoops", ReaderInputsKey = "ReaderInputs", UseNet2EntryKey = "UseNet2Entry",
            Net2EntryAddressKey = "Net2EntryAddress", Net2EntryControllerKey = "Net2EntryController", Net2EntryMappingsKey = "Net2EntryMappings",
            AccessGroupKey = "AccessGroup", DailyClearKey = "DailyClear", PresenceCheckTimeKey = "PresenceCheckTime",
            UnRegUsersWarnKey = "UnRegUsersWarn", CheckIntervalKey = "CheckInterval", ExitReadersKey = "ExitReaders",
            BlockTimeKey = "BlockTimeInMin", ReportAbuseKey = "ReportAbuse", HoldoffTimeKey = "HoldoffTime", AntipassbackKey = "Antipassback",
            Relay2Key = "Relay2", HideCounterUsersKey = "HideCounterUsers", DebugKey = "DebugKey";

        public override string A() { return ProductName; }
        public override string a() { return ProductName; }

        public bool x() { return b() != 0; }
        // Debug unlock: the character at the position of the DebugKey setting
        public bool A(int pos, char c) { string key = Get(DebugKey, ""); return pos < key.Length && key[pos] == c; }
        // Detection loops: "x_<IO board>_<to|from>_<input>_<area>" = door controller
        public IEnumerable<KeyValuePair<string, string>> v() { return Pairs(DetectionLoopsKey); }
        // IO inputs that must be on for a reader: "x_<IO board>_<to|from>_<input>" = door controller
        public IEnumerable<KeyValuePair<string, string>> W() { return Pairs(ReaderInputsKey); }
        public bool ac() { return Flag(UseNet2EntryKey, false); }
        public string aD() { return Get(Net2EntryAddressKey, "127.0.0.1"); }
        public string Z() { return Get(AccessGroupKey, ""); }
        public bool ab() { return Flag(DailyClearKey, true); }
        public DateTime aC() { DateTime time; return DateTime.TryParseExact(Get(PresenceCheckTimeKey, ""), "HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time) ? time : DateTime.Today; }
        public bool aA() { return Flag(UnRegUsersWarnKey, true); }
        public int aa() { return GetInt(CheckIntervalKey, 1); }
        // Readers (Net2 reader ids) that lead out of the car park
        public List<int> w() { return Get(ExitReadersKey, "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList(); }
        public int y() { return GetInt(BlockTimeKey, 0); }
        public bool Y() { return Flag(ReportAbuseKey, false); }
        public int z() { return GetInt(HoldoffTimeKey, 20); }
        public bool X() { return Flag(AntipassbackKey, false); }
        public bool aB() { return Flag(Relay2Key, false); }

        // Net2 Entry panel address, door controller, 1 when the reader leads in: "address:controller:1;..."
        public List<MappingElement> GetNet2EntryMappings()
        {
            return Get(Net2EntryMappingsKey, "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(m => m.Split(':'))
                .Select(m => new MappingElement { Net2Entry = int.Parse(m[0]), Controller = int.Parse(m[1]), IsEntry = m[2] == "1" }).ToList();
        }

        protected bool Flag(string key, bool defaultValue) { bool value; return bool.TryParse(Get(key, ""), out value) ? value : defaultValue; }

        protected IEnumerable<KeyValuePair<string, string>> Pairs(string key)
        {
            return Get(key, "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('='))
                .Select(p => new KeyValuePair<string, string>(p[0], p[1])).ToList();
        }
    }
}
