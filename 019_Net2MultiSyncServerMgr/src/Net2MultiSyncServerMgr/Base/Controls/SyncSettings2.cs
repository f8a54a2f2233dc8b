using System.Collections.Generic;
using System.Linq;
using Net2Base.DAO;
using Net2MultiSyncServer.Configuration;
using Net2MultiSyncServer.DAO;
using Newtonsoft.Json;

namespace SyncSettings {
    // The manager's view of the service's settings (ServerSettings): the same store and keys, under the names the pages use
    public class SyncSettings2 : ServerSettings {
        public int GetNet2ServerPort() { return N(); }

        public List<Net2ChildConnection> GetNet2ChildConnections() { return GetChildConnections(); }
        public void SetNet2ChildConnections(List<Net2ChildConnection> connections) { A(ChildConnections, JsonConvert.SerializeObject(connections)); }

        public void SetUseFixedSyncTimes(bool value) { A(UseFixedSyncTimes, value); }
        public void SetFixedSyncTimes(List<Time> times) { A(FixedSyncTimes, string.Join(",", times.Select(t => t.ToHourMinStr()))); }
        public void SetSyncInterval(int seconds) { A(SyncInterval, seconds); }

        public bool GetSyncEnabled() { return GetSyncAccessLevels(); }
        public void SetSyncEnabled(bool value) { A(SyncAccessLevels, value); }
        public void SetCreateMissingAccessLevels(bool value) { A(CreateMissingAccessLevels, value); }
        public void SetConcurrentTaskCount(int value) { A(ConcurrentTaskCount, value); }
        public void SetBlacklistResetHours(int value) { A(BlacklistResetHours, value); }
        public void SetBlacklistResetMinutes(int value) { A(BlacklistResetMinutes, value); }
        public bool GetLockDownCheck() { return GetTriggerOnEvent(); }
        public void SetLockDownCheck(bool value) { A(LockDownCheck, value); }
        public string GetUserIdField() { return GetUserId(); }
        public void SetUserIdField(string value) { A(UserIdField, value); }
        public string GetSyncMarkerField() { return GetSyncMarker(); }
        public void SetSyncMarkerField(string value) { A(SyncMarkerField, value); }

        public void SetServiceApiInterface(ServiceAPIInterfaceType value) { A(ServiceApiInterface, value.ToString()); }
        public void SetServiceApiPort(int value) { A(ServiceApiPort, value); }
        public void SetServiceApiCertFile(string value) { A(ServiceApiCertFile, value); }
        public void SetServiceApiUser(string value) { A(ServiceApiUser, value); }
        public void SetServiceApiPassword(string value) { A(ServiceApiPassword, value); }
    }
}
