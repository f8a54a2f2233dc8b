using System;
using System.Collections.Generic;
using System.Linq;
using Net2Base.DAO;
using Net2MultiSyncServer.DAO;
using Net2SrvBase;
using Newtonsoft.Json;

namespace Net2MultiSyncServer.Configuration
{
    // Settings of the service, written by the manager (Net2MultiSyncServerMgr's SyncSettings2) into the same settings store
    public class ServerSettings : Net2SettingsBase
    {
        public const string ProductName = "Net2MultiSyncServer";
        public const string ChildConnections = "ChildConnections", UseFixedSyncTimes = "UseFixedSyncTimes", FixedSyncTimes = "FixedSyncTimes",
            SyncInterval = "SyncInterval", SyncTaskLimit = "SyncTaskLimit", SyncAccessLevels = "SyncAccessLevels",
            CreateMissingAccessLevels = "CreateMissingAccessLevels", LockDownCheck = "LockDownCheck", ConcurrentTaskCount = "ConcurrentTaskCount",
            BlacklistResetHours = "BlacklistResetHours", BlacklistResetMinutes = "BlacklistResetMinutes", UserIdField = "UserIdField",
            SyncMarkerField = "SyncMarkerField", ServiceApiInterface = "ServiceApiInterface", ServiceApiPort = "ServiceApiPort",
            ServiceApiCertFile = "ServiceApiCertFile", ServiceApiUser = "ServiceApiUser", ServiceApiPassword = "ServiceApiPassword";

        // Written into the sync marker field of every user this server creates on a child
        public static string ServerIdentifier = Environment.MachineName;

        public override string A() { return ProductName; }
        public override string a() { return ProductName; }

        public List<Net2ChildConnection> GetChildConnections() { return JsonConvert.DeserializeObject<List<Net2ChildConnection>>(Get(ChildConnections, "[]")); }

        public bool GetUseFixedSyncTimes() { return Flag(UseFixedSyncTimes); }
        public List<Time> GetFixedSyncTimes() { return Get(FixedSyncTimes, "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(t => Time.StrToTime(t.Trim())).ToList(); }
        public int GetSyncIntervalSeconds() { return GetInt(SyncInterval, 0); }
        public int GetSyncTaskLimit() { return GetInt(SyncTaskLimit, 0); }

        public bool GetSyncAccessLevels() { return Flag(SyncAccessLevels); }
        public bool GetCreateMissingAccessLevels() { return Flag(CreateMissingAccessLevels); }
        public bool GetTriggerOnEvent() { return Flag(LockDownCheck); }
        public int GetConcurrentTaskCount() { return GetInt(ConcurrentTaskCount, 1); }
        public int GetConcurrentTaskCountFallback() { return Math.Max(1, GetConcurrentTaskCount()); }

        public bool IsEmailAlertEnabled() { return G(); }
        public int GetBlacklistResetHours() { return GetInt(BlacklistResetHours, 0); }
        public int GetBlacklistResetMinutes() { return GetInt(BlacklistResetMinutes, 0); }
        public bool HasBlacklistReset() { return GetBlacklistResetHours() > 0 || GetBlacklistResetMinutes() > 0; }

        public string GetUserId() { return Get(UserIdField, ""); }
        public string GetSyncMarker() { return Get(SyncMarkerField, ""); }

        public ServiceAPIInterfaceType GetServiceApiInterface() { ServiceAPIInterfaceType type; return Enum.TryParse(Get(ServiceApiInterface, ""), out type) ? type : ServiceAPIInterfaceType.Disabled; }
        public bool GetServiceApiEnabled() { return GetServiceApiInterface() != ServiceAPIInterfaceType.Disabled; }
        public int GetServiceApiPort() { return GetInt(ServiceApiPort, 8443); }
        public string GetServiceApiCertFile() { return Get(ServiceApiCertFile, ""); }
        public string GetServiceApiUser() { return Get(ServiceApiUser, ""); }
        public string GetServiceApiPassword() { return Get(ServiceApiPassword, ""); }

        private bool Flag(string key) { return bool.TrueString.Equals(Get(key, ""), StringComparison.OrdinalIgnoreCase); }
    }
}
