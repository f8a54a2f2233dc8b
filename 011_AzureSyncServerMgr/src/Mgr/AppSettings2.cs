using System.Collections.Generic;
using System.Linq;
using AccessService;
using CertificateTools;
using Net2Base.DAO;
using LicenceKind = CertificateTools.ChannelStatus;

namespace a
{
    // The manager's view of the Azure sync service's settings: it reads them through the service's own getters (SyncSettings)
    // and writes the keys those getters read.
    public class AppSettings2 : SyncSettings
    {
        // Licence level the licence validator grants this product
        public LicenceKind GetNet2LicType()
        {
            ConfigLoader<AppSettings2> licence = new ConfigLoader<AppSettings2>(this);
            return licence.IsValid() ? licence.Status() : LicenceKind.Waiting;
        }

        public bool GetUseMailList() { return G(); }
        public string GetMarkerUserFieldName() { return MarkerUserFieldName(); }
        public string GetAzureIdFieldName() { return AzureIdFieldName(); }

        // Special settings: disabled users are deleted, barred or ignored; removed users deleted or barred
        public bool GetDeleteDisabledUsers() { return DisabledUserMode() == ResultCode.Success; }
        public bool GetBarDisabledUsers() { return DisabledUserMode() == ResultCode.Pending; }
        public bool GetIgnoreDisabledUsers() { return DisabledUserMode() == ResultCode.Failed; }
        public void SetDeleteDisabledUsers(bool value) { if (value) A("DisabledUserMode", (int)ResultCode.Success); }
        public void SetBarDisabledUsers(bool value) { if (value) A("DisabledUserMode", (int)ResultCode.Pending); }
        public void SetIgnoreDisabledUsers(bool value) { if (value) A("DisabledUserMode", (int)ResultCode.Failed); }
        public string GetBarredDepDisabled() { return DisabledUserDepartment(); }
        public void SetBarredDepDisabled(string value) { A("DisabledUserDepartment", value); }
        public bool GetDeleteDisabledTcs() { return DisabledUserRemoveCards(); }
        public void SetDeleteDisabledTcs(bool value) { A("DisabledUserRemoveCards", value); }
        public bool GetDeleteRemovedUsers() { return RemovedUserMode() == TransferDirection.Upload; }
        public bool GetBarRemovedUsers() { return RemovedUserMode() == TransferDirection.Download; }
        public void SetDeleteRemovedUsers(bool value) { if (value) A("RemovedUserMode", (int)TransferDirection.Upload); }
        public void SetBarRemovedUsers(bool value) { if (value) A("RemovedUserMode", (int)TransferDirection.Download); }
        public string GetBarredDepRemoved() { return RemovedUserDepartment(); }
        public void SetBarredDepRemoved(string value) { A("RemovedUserDepartment", value); }
        public bool GetDeleteRemovedTcs() { return RemovedUserRemoveCards(); }
        public void SetDeleteRemovedTcs(bool value) { A("RemovedUserRemoveCards", value); }
        public bool GetAllowNestedAccessLevelGroups() { return NestedGroups(); }
        public void SetAllowNestedAccessLevelGroups(bool value) { A("NestedGroups", value); }
        public bool GetSyncAccessLevelsOnce() { return SyncAccessLevelsOnce(); }
        public void SetSyncAccessLevelsOnce(bool value) { A("SyncAccessLevelsOnce", value); }
        public bool GetSyncDepartmentsOnce() { return SyncDepartmentsOnce(); }
        public void SetSyncDepartmentsOnce(bool value) { A("SyncDepartmentsOnce", value); }
        public bool GetAntiPbUserDefault() { return AntiPassbackUserDefault(); }
        public void SetAntiPbUserDefault(bool value) { A("AntiPassbackUserDefault", value); }
        public bool GetAlarmUserDefault() { return AlarmUserDefault(); }
        public void SetAlarmUserDefault(bool value) { A("AlarmUserDefault", value); }
        public bool GetOnlySetAntiPassbackUserInInitialSync() { return AntiPassbackOnlyInitially(); }
        public void SetOnlySetAntiPassbackUserInInitialSync(bool value) { A("AntiPassbackOnlyInitially", value); }
        public bool GetOnlySetAlarmUserInInitialSync() { return AlarmUserOnlyInitially(); }
        public void SetOnlySetAlarmUserInInitialSync(bool value) { A("AlarmUserOnlyInitially", value); }
        public bool GetAllowTempAccessLevels() { return AllowTemporaryAccessLevels(); }
        public void SetAllowTempAccessLevels(bool value) { A("AllowTemporaryAccessLevels", value); }

        // Photo sync
        public bool PhotoSyncEnabled() { return IsPhotoSyncEnabled(); }
        public void SetPhotoSyncEnabled(bool value) { A("PhotoSyncEnabled", value); }
        public bool UsePhotoSyncTimes() { return PhotoSyncUsesTimes(); }
        public void SetUsePhotoSyncTimes(bool value) { A("PhotoSyncUseTimes", value); }
        public int GetPhotoSyncInterval() { return PhotoSyncInterval(); }
        public void SetPhotoSyncInterval(int value) { A("PhotoSyncInterval", value); }
        public List<Time> GetPhotoSyncTimes() { return PhotoSyncTimes(); }
        public void SetPhotoSyncTimes(List<Time> value) { SetTimes("PhotoSyncTimes", value); }

        // Program started after the sync
        public bool ProgramStartEnabled() { return IsProgramStartEnabled(); }
        public void SetProgramStartEnabled(bool value) { A("ProgramStartEnabled", value); }
        public bool UseProgramStartTimes() { return ProgramStartUsesTimes(); }
        public void SetUseProgramStartTimes(bool value) { A("ProgramStartUseTimes", value); }
        public int GetProgramStartInterval() { return ProgramStartInterval(); }
        public void SetProgramStartInterval(int value) { A("ProgramStartInterval", value); }
        public List<Time> GetProgramStartTimes() { return ProgramStartTimes(); }
        public void SetProgramStartTimes(List<Time> value) { SetTimes("ProgramStartTimes", value); }
        public string GetProgramStartName() { return ProgramStartName(); }
        public void SetProgramStartName(string value) { A("ProgramStartName", value); }
        public string GetProgramStartParameter() { return ProgramStartParameter(); }
        public void SetProgramStartParameter(string value) { A("ProgramStartParameter", value); }
        public string GetProgramStartUsername() { return ProgramStartUsername(); }
        public void SetProgramStartUsername(string value) { A("ProgramStartUsername", value); }
        public string GetProgramStartPassword() { return ProgramStartPassword(); }
        public void SetProgramStartPassword(string value) { A("ProgramStartPassword", value); }
        public string GetProgramStartDomainname() { return ProgramStartDomainname(); }
        public void SetProgramStartDomainname(string value) { A("ProgramStartDomainname", value); }

        // Sync timing; the timezone is kept for the page only, the service reads none
        public void SetSyncUseTimes(bool value) { A("SyncUseTimes", value); }
        public void SetSyncTimes(List<Time> value) { SetTimes("SyncTimes", value); }
        public void SetSyncInterval(int value) { A("SyncIntervalSeconds", value); }
        public int GetSyncTimezone() { return GetInt("SyncTimezone", 1); }
        public void SetSyncTimezone(int value) { A("SyncTimezone", value); }

        // Access level type (licence dependent) and mail reports
        public void SetPersonalAccessLevels(bool value) { A("PersonalAccessLevels", value); }
        public void SetPersonalAccessLevelsAlways(bool value) { A("PersonalAccessLevelsAlways", value); }
        public void SetReports(bool errors, bool warnings, bool changes, bool status, int maxLines, int intervalMinutes)
        {
            A("MailReportErrors", errors);
            A("MailReportWarnings", warnings);
            A("MailReportChanges", changes);
            A("MailReportStatus", status);
            A("MailReportMaxLines", maxLines);
            A("MailReportIntervalMinutes", intervalMinutes);
        }

        // Tenants, each under its index: the connection, then its attributes (TenantValue with the key's name after the index)
        public List<CatalogEntry> GetTenants()
        {
            return Enumerable.Range(0, TenantCount()).Select(ReadTenantConfig).Where(t => t != null).ToList();
        }

        public void SetTenants(List<CatalogEntry> tenants)
        {
            for (int i = 0; i < tenants.Count; i++)
            {
                SetTenantValue(i, "Name", tenants[i].TenantName);
                SetTenantValue(i, "ClientId", tenants[i].ClientId);
                SetTenantValue(i, "ClientSecret", tenants[i].ClientSecret);
            }
            A("TenantCount", tenants.Count);
        }

        public string GetTenantValue(int i, string key) { return Get("Tenant" + i + key, ""); }
        public void SetTenantValue(int i, string key, string value) { A("Tenant" + i + key, value); }

        private void SetTimes(string key, List<Time> times) { A(key, string.Join(",", times.Select(t => t.ToHourMinStr()))); }
    }
}
