using System;
using System.Collections.Generic;
using System.Linq;
using App.Grid;
using ParkingControls;

namespace Net2ParkingMgr.Controller
{
    // The service's settings (same store and keys, ServiceContext) as the manager's pages read and write them
    public class ParkingConfigSettings : ServiceContext
    {
        public int GetHoldoffTime() { return z(); }
        public void SetHoldoffTime(int value) { A(HoldoffTimeKey, value); }
        public bool GetReportAbuse() { return Y(); }
        public void SetReportAbuse(bool value) { A(ReportAbuseKey, value); }
        public int GetBlockTimeInMin() { return y(); }
        public void SetBlockTimeInMin(int value) { A(BlockTimeKey, value); }
        public bool GetRelay2() { return aB(); }
        public void SetRelay2(bool value) { A(Relay2Key, value); }
        public bool GetDailyClear() { return ab(); }
        public void SetDailyClear(bool value) { A(DailyClearKey, value); }
        public bool GetUnRegUsersWarn() { return aA(); }
        public void SetUnRegUsersWarn(bool value) { A(UnRegUsersWarnKey, value); }
        public int GetCheckInterval() { return aa(); }
        public void SetCheckInterval(int value) { A(CheckIntervalKey, value); }
        public bool GetAntipassback() { return X(); }
        public void SetAntipassback(bool value) { A(AntipassbackKey, value); }
        public bool GetHideCounterUsers() { return Flag(HideCounterUsersKey, false); }
        public void SetHideCounterUsers(bool value) { A(HideCounterUsersKey, value); }
        public DateTime GetPresenceCheckTime() { return aC(); }
        public void SetPresenceCheckTime(DateTime value) { A(PresenceCheckTimeKey, value.ToString("HH:mm:ss")); }

        public List<int> GetExitReaders() { return w(); }
        public void SetExitReaders(List<int> readers) { A(ExitReadersKey, string.Join(",", readers)); }
        public Dictionary<string, string> GetReaderInputs() { return W().ToDictionary(p => p.Key, p => p.Value); }
        public void SetReaderInputs(Dictionary<string, string> inputs) { A(ReaderInputsKey, Join(inputs)); }
        public Dictionary<string, string> GetDetectionLoops() { return v().ToDictionary(p => p.Key, p => p.Value); }
        public void SetDetectionLoops(Dictionary<string, string> loops) { A(DetectionLoopsKey, Join(loops)); }
        public bool GetUseNet2Entry() { return ac(); }
        public void SetUseNet2Entry(bool value) { A(UseNet2EntryKey, value); }
        public int GetNet2EntryController() { return GetInt(Net2EntryControllerKey, 1); }
        public void SetNet2EntryController(int value) { A(Net2EntryControllerKey, value); }

        public List<MappingRow> GetNet2EntryMappingRows()
        {
            return GetNet2EntryMappings().Select(m => new MappingRow { Net2Entry = m.Net2Entry, Controller = m.Controller, IsEntry = m.IsEntry }).ToList();
        }

        public void SetNet2EntryMappingRows(List<MappingRow> rows)
        {
            A(Net2EntryMappingsKey, string.Join(";", rows.Select(r => string.Format("{0}:{1}:{2}", r.Net2Entry, r.Controller, r.IsEntry ? 1 : 0))));
        }

        private static string Join(Dictionary<string, string> pairs)
        {
            return string.Join(";", pairs.Select(p => p.Key + "=" + p.Value));
        }
    }
}
