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
        public string GetMarkerUserFieldName() { return AzureSecretKey(); }
        public string GetAzureIdFieldName() { return AzureTenantId(); }

        // Special settings: disabled users are deleted, barred or ignored; removed users deleted or barred
        public bool GetDeleteDisabledUsers() { return UserSyncMode() == ResultCode.Success; }
        public bool GetBarDisabledUsers() { return UserSyncMode() == ResultCode.Pending; }
        public bool GetIgnoreDisabledUsers() { return UserSyncMode() == ResultCode.Failed; }
        public void SetDeleteDisabledUsers(bool value) { if (value) A("DisabledUserMode", (int)ResultCode.Success); }
        public void SetBarDisabledUsers(bool value) { if (value) A("DisabledUserMode", (int)ResultCode.Pending); }
        public void SetIgnoreDisabledUsers(bool value) { if (value) A("DisabledUserMode", (int)ResultCode.Failed); }
        public string GetBarredDepDisabled() { return PrimaryTenantName(); }
        public void SetBarredDepDisabled(string value) { A("DisabledUserDepartment", value); }
        public bool GetDeleteDisabledTcs() { return ExportUserPhotos(); }
        public void SetDeleteDisabledTcs(bool value) { A("DisabledUserRemoveCards", value); }
        public bool GetDeleteRemovedUsers() { return SyncMode() == TransferDirection.Upload; }
        public bool GetBarRemovedUsers() { return SyncMode() == TransferDirection.Download; }
        public void SetDeleteRemovedUsers(bool value) { if (value) A("RemovedUserMode", (int)TransferDirection.Upload); }
        public void SetBarRemovedUsers(bool value) { if (value) A("RemovedUserMode", (int)TransferDirection.Download); }
        public string GetBarredDepRemoved() { return SecondaryTenantName(); }
        public void SetBarredDepRemoved(string value) { A("RemovedUserDepartment", value); }
        public bool GetDeleteRemovedTcs() { return EnableSilentMode(); }
        public void SetDeleteRemovedTcs(bool value) { A("RemovedUserRemoveCards", value); }
        public bool GetAllowNestedAccessLevelGroups() { return ServiceEnabled(); }
        public void SetAllowNestedAccessLevelGroups(bool value) { A("NestedGroups", value); }
        public bool GetSyncAccessLevelsOnce() { return ReadOnlyMode(); }
        public void SetSyncAccessLevelsOnce(bool value) { A("SyncAccessLevelsOnce", value); }
        public bool GetSyncDepartmentsOnce() { return ReplaceExistingCards(); }
        public void SetSyncDepartmentsOnce(bool value) { A("SyncDepartmentsOnce", value); }
        public bool GetAntiPbUserDefault() { return NotifyOnChange(); }
        public void SetAntiPbUserDefault(bool value) { A("AntiPassbackUserDefault", value); }
        public bool GetAlarmUserDefault() { return DisableMissingUsers(); }
        public void SetAlarmUserDefault(bool value) { A("AlarmUserDefault", value); }
        public bool GetOnlySetAntiPassbackUserInInitialSync() { return MatchByEmail(); }
        public void SetOnlySetAntiPassbackUserInInitialSync(bool value) { A("AntiPassbackOnlyInitially", value); }
        public bool GetOnlySetAlarmUserInInitialSync() { return PreserveAzureAttributes(); }
        public void SetOnlySetAlarmUserInInitialSync(bool value) { A("AlarmUserOnlyInitially", value); }
        public bool GetAllowTempAccessLevels() { return ForceCardRefresh(); }
        public void SetAllowTempAccessLevels(bool value) { A("AllowTemporaryAccessLevels", value); }

        // Photo sync
        public bool PhotoSyncEnabled() { return RunAtStartup(); }
        public void SetPhotoSyncEnabled(bool value) { A("PhotoSyncEnabled", value); }
        public bool UsePhotoSyncTimes() { return SkipNestedGroups(); }
        public void SetUsePhotoSyncTimes(bool value) { A("PhotoSyncUseTimes", value); }
        public int GetPhotoSyncInterval() { return ConflictResolution(); }
        public void SetPhotoSyncInterval(int value) { A("PhotoSyncInterval", value); }
        public List<Time> GetPhotoSyncTimes() { return ScheduledSyncTimes(); }
        public void SetPhotoSyncTimes(List<Time> value) { SetTimes("PhotoSyncTimes", value); }

        // Program started after the sync
        public bool ProgramStartEnabled() { return AutoCreateUsers(); }
        public void SetProgramStartEnabled(bool value) { A("ProgramStartEnabled", value); }
        public bool UseProgramStartTimes() { return ForceTokenRefresh(); }
        public void SetUseProgramStartTimes(bool value) { A("ProgramStartUseTimes", value); }
        public int GetProgramStartInterval() { return RetryDelaySeconds(); }
        public void SetProgramStartInterval(int value) { A("ProgramStartInterval", value); }
        public List<Time> GetProgramStartTimes() { return ExpectedAccessTimes(); }
        public void SetProgramStartTimes(List<Time> value) { SetTimes("ProgramStartTimes", value); }
        public string GetProgramStartName() { return AzureUserNameField(); }
        public void SetProgramStartName(string value) { A("ProgramStartName", value); }
        public string GetProgramStartParameter() { return AzureUpnField(); }
        public void SetProgramStartParameter(string value) { A("ProgramStartParameter", value); }
        public string GetProgramStartUsername() { return AzureDisplayNameField(); }
        public void SetProgramStartUsername(string value) { A("ProgramStartUsername", value); }
        public string GetProgramStartPassword() { return AzureEncryptedSecret(); }
        public void SetProgramStartPassword(string value) { A("ProgramStartPassword", value); }
        public string GetProgramStartDomainname() { return AzureGroupField(); }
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
            return Enumerable.Range(0, CountIndexedEntries()).Select(ReadTenantConfig).Where(t => t != null).ToList();
        }

        public void SetTenants(List<CatalogEntry> tenants)
        {
            for (int i = 0; i < tenants.Count; i++)
            {
                SetTenantValue(i, "Name", tenants[i].Title);
                SetTenantValue(i, "ClientId", tenants[i].Section);
                SetTenantValue(i, "ClientSecret", tenants[i].Code);
            }
            A("TenantCount", tenants.Count);
        }

        public string GetTenantValue(int i, string key) { return Get("Tenant" + i + key, ""); }
        public void SetTenantValue(int i, string key, string value) { A("Tenant" + i + key, value); }

        private void SetTimes(string key, List<Time> times) { A(key, string.Join(",", times.Select(t => t.ToHourMinStr()))); }
    }
}
