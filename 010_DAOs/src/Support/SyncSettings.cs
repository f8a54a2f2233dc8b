using System;
using System.Collections.Generic;
using System.Linq;
using AcuClient;
using Net2Base.DAO;
using Net2SrvBase;

namespace AccessService
{
    public static class ServiceConfig
    {
        // Extension of the service's name given on the command line (several instances on one machine)
        public static string AzureLicenceNumber { get; set; }
    }

    // Settings of the Azure sync service, written by its manager (settings.xml of the product); the comment on each
    // says what it holds. Tenant settings carry the tenant's index: Tenant0Name, ...
    public class SyncSettings : Net2SettingsBase
    {
        public const string ProductName = "Net2AzureSyncServer";

        public override string A() { return ProductName; }
        public override string a() { return ProductName; }

        // Addresses of the Azure AD sign-in and of Microsoft Graph
        public string AzureLoginAddress() { return Get("AzureLoginAddress", "https://login.microsoftonline.com"); }
        public string GraphAddress() { return Get("GraphAddress", "https://graph.microsoft.com"); }

        // Mail report options: errors, warnings, changes, status (and summary); lines per report, minutes between reports
        public bool ReportErrors() { return Bool("MailReportErrors", false); }
        public bool ReportWarnings() { return Bool("MailReportWarnings", false); }
        public bool ReportChanges() { return Bool("MailReportChanges", false); }
        public bool ReportStatus() { return Bool("MailReportStatus", false); }
        public int ReportMaxLines() { return GetInt("MailReportMaxLines", 100); }
        public int ReportIntervalMinutes() { return GetInt("MailReportIntervalMinutes", 60); }

        // Disabled Azure users: 0 delete, 1 bar (no access level, department below), 2 ignore (handled as enabled)
        public ResultCode DisabledUserMode() { return (ResultCode)GetInt("DisabledUserMode", 0); }
        public string DisabledUserDepartment() { return Get("DisabledUserDepartment", "Disabled users"); }
        public bool DisabledUserRemoveCards() { return Bool("DisabledUserRemoveCards", false); }

        // Net2 users no longer in a synced group: 0 delete, 1 bar (department below)
        public TransferDirection RemovedUserMode() { return (TransferDirection)GetInt("RemovedUserMode", 0); }
        public string RemovedUserDepartment() { return Get("RemovedUserDepartment", "Removed users"); }
        public bool RemovedUserRemoveCards() { return Bool("RemovedUserRemoveCards", false); }

        public bool NestedGroups() { return Bool("NestedGroups", false); }
        public bool SyncAccessLevelsOnce() { return Bool("SyncAccessLevelsOnce", false); }
        public bool SyncDepartmentsOnce() { return Bool("SyncDepartmentsOnce", false); }
        public bool AntiPassbackUserDefault() { return Bool("AntiPassbackUserDefault", false); }
        public bool AlarmUserDefault() { return Bool("AlarmUserDefault", false); }
        public bool AntiPassbackOnlyInitially() { return Bool("AntiPassbackOnlyInitially", false); }
        public bool AlarmUserOnlyInitially() { return Bool("AlarmUserOnlyInitially", false); }
        // Keep a user's temporary access level when saving it fails
        public bool AllowTemporaryAccessLevels() { return Bool("AllowTemporaryAccessLevels", false); }

        // Personal access levels (individual reader areas; licence dependent), also for users of one group
        public bool ShowAllAccessLevels() { return Bool("PersonalAccessLevels", false); }
        public bool IncludeInactiveUsers() { return Bool("PersonalAccessLevelsAlways", false); }

        // Photo sync: enabled, at fixed times (else every n sync runs), n, times, users per batch, photo size (pixels)
        public bool IsPhotoSyncEnabled() { return Bool("PhotoSyncEnabled", false); }
        public bool PhotoSyncUsesTimes() { return Bool("PhotoSyncUseTimes", false); }
        public int PhotoSyncInterval() { return GetInt("PhotoSyncInterval", 1); }
        public List<Time> PhotoSyncTimes() { return Times("PhotoSyncTimes"); }
        public int PhotoSyncBatchSize() { return Math.Max(1, GetInt("PhotoSyncBatchSize", 10)); }
        public int PhotoSize() { return GetInt("PhotoSize", 240); }

        // Program started after a sync run: enabled, at fixed times (else every n runs), n, times, program, parameters,
        // and the user, password and domain put into the parameters
        public bool IsProgramStartEnabled() { return Bool("ProgramStartEnabled", false); }
        public bool ProgramStartUsesTimes() { return Bool("ProgramStartUseTimes", false); }
        public int ProgramStartInterval() { return GetInt("ProgramStartInterval", 1); }
        public List<Time> ProgramStartTimes() { return Times("ProgramStartTimes"); }
        public string ProgramStartName() { return Get("ProgramStartName", ""); }
        public string ProgramStartParameter() { return Get("ProgramStartParameter", ""); }
        public string ProgramStartUsername() { return Get("ProgramStartUsername", ""); }
        public string ProgramStartPassword() { return Get("ProgramStartPassword", ""); }
        public string ProgramStartDomainname() { return Get("ProgramStartDomainname", ""); }

        // Sync timing: at fixed times (else every n minutes), the times, n, and the least seconds between two runs
        public bool SyncUseTimes() { return Bool("SyncUseTimes", false); }
        public List<Time> SyncTimes() { return Times("SyncTimes"); }
        public int SyncIntervalSeconds() { return GetInt("SyncIntervalSeconds", 3600); }
        public int SyncMinDelaySeconds() { return GetInt("SyncMinDelaySeconds", 5); }

        // Net2 user fields holding the Azure object id and the sync marker ("AzureSync[;photo hash]")
        public string AzureIdFieldName() { return Get("AzureIdFieldName", "Field11_50"); }
        public string MarkerUserFieldName() { return Get("MarkerUserFieldName", "Field12_50"); }

        // Tenants: Azure tenant (name or id), app registration (client id, secret)
        public int TenantCount() { return GetInt("TenantCount", 0); }

        public CatalogEntry ReadTenantConfig(int i)
        {
            if (Get(Tenant(i, "Name"), "") == "")
            {
                return null;
            }
            return new CatalogEntry { TenantName = Get(Tenant(i, "Name"), ""), ClientId = Get(Tenant(i, "ClientId"), ""), ClientSecret = Get(Tenant(i, "ClientSecret"), ""), IsEnabled = Bool(Tenant(i, "Enabled"), true) };
        }

        // Azure attributes ("attribute", "attribute.property" or "[attribute set].attribute") of card, plate, PIN, valid-from
        public string ReadTenantCardAttribute(int i) { return Get(Tenant(i, "CardAttribute"), ""); }
        public string ReadTenantLicencePlateAttribute(int i) { return Get(Tenant(i, "LicencePlateAttribute"), ""); }
        public string ReadTenantPinAttribute(int i) { return Get(Tenant(i, "PinAttribute"), ""); }
        public string ReadTenantValidFromAttribute(int i) { return Get(Tenant(i, "ValidFromAttribute"), ""); }

        // Further attributes copied into Net2 user fields: "attribute=Net2Field;attribute=Net2Field"
        public string[][] ReadAttributeMappings(int i)
        {
            return Get(Tenant(i, "FieldMappings"), "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(m => m.Split('=')).Where(m => m.Length == 2).Select(m => new[] { m[0].Trim(), m[1].Trim() }).ToArray();
        }

        // Card numbers: hex, Mifare serial numbers, byte-swapped; Net2 card type; card types the sync leaves alone
        public bool ReadTenantCardHex(int i) { return Bool(Tenant(i, "CardHex"), false); }
        public bool ReadTenantCardMifare(int i) { return Bool(Tenant(i, "CardMifare"), false); }
        public bool ReadTenantCardSwapped(int i) { return Bool(Tenant(i, "CardSwapped"), false); }
        public int ReadTenantCardType(int i) { return GetInt(Tenant(i, "CardType"), 1); }

        public List<int> ReadIgnoredCardTypes(int i)
        {
            return Get(Tenant(i, "IgnoredCardTypes"), "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(t => int.Parse(t.Trim())).ToList();
        }

        // Department: 0 none, 1 the access level's name, 2 a fixed department, 3 an Azure attribute
        public SyncState ReadTenantDepartmentSource(int i) { return (SyncState)GetInt(Tenant(i, "DepartmentSource"), 0); }
        public string ReadTenantFixedDepartment(int i) { return Get(Tenant(i, "FixedDepartment"), ""); }
        public string ReadTenantDepartmentAttribute(int i) { return Get(Tenant(i, "DepartmentAttribute"), ""); }

        private static string Tenant(int i, string key) { return "Tenant" + i + key; }

        private bool Bool(string key, bool defaultValue) { return BG.B(Get(key, defaultValue.ToString())); }

        // Times of day "HH:mm[:ss]", comma separated
        private List<Time> Times(string key)
        {
            return Get(key, "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(t => Time.StrToTime(t.Trim())).ToList();
        }
    }
}
