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

    // Settings of the Azure sync service, written by its manager (settings.xml of the product). The getter names are
    // the service's; the comment on each says what it holds. Tenant settings carry the tenant's index: Tenant0Name, ...
    public class SyncSettings : Net2SettingsBase
    {
        public const string ProductName = "Net2AzureSyncServer";

        public override string A() { return ProductName; }
        public override string a() { return ProductName; }

        // Addresses of the Azure AD sign-in and of Microsoft Graph
        public string AzureLoginAddress() { return Get("AzureLoginAddress", "https://login.microsoftonline.com"); }
        public string GraphAddress() { return Get("GraphAddress", "https://graph.microsoft.com"); }

        // Mail report options: errors, warnings, changes, status (and summary); lines per report, minutes between reports
        public bool DeleteUnmatchedUsers() { return Bool("MailReportErrors", false); }
        public bool UseAzureGroups() { return Bool("MailReportWarnings", false); }
        public bool SendMailReports() { return Bool("MailReportChanges", false); }
        public bool AutoSyncEnabled() { return Bool("MailReportStatus", false); }
        public int BatchSize() { return GetInt("MailReportMaxLines", 100); }
        public int TimeoutSeconds() { return GetInt("MailReportIntervalMinutes", 60); }

        // Disabled Azure users: 0 delete, 1 bar (no access level, department below), 2 ignore (handled as enabled)
        public ResultCode UserSyncMode() { return (ResultCode)GetInt("DisabledUserMode", 0); }
        public string PrimaryTenantName() { return Get("DisabledUserDepartment", "Disabled users"); }
        public bool ExportUserPhotos() { return Bool("DisabledUserRemoveCards", false); }

        // Net2 users no longer in a synced group: 0 delete, 1 bar (department below)
        public TransferDirection SyncMode() { return (TransferDirection)GetInt("RemovedUserMode", 0); }
        public string SecondaryTenantName() { return Get("RemovedUserDepartment", "Removed users"); }
        public bool EnableSilentMode() { return Bool("RemovedUserRemoveCards", false); }

        public bool ServiceEnabled() { return Bool("NestedGroups", false); }
        public bool ReadOnlyMode() { return Bool("SyncAccessLevelsOnce", false); }
        public bool ReplaceExistingCards() { return Bool("SyncDepartmentsOnce", false); }
        public bool NotifyOnChange() { return Bool("AntiPassbackUserDefault", false); }
        public bool DisableMissingUsers() { return Bool("AlarmUserDefault", false); }
        public bool MatchByEmail() { return Bool("AntiPassbackOnlyInitially", false); }
        public bool PreserveAzureAttributes() { return Bool("AlarmUserOnlyInitially", false); }
        // Keep a user's temporary access level when saving it fails
        public bool ForceCardRefresh() { return Bool("AllowTemporaryAccessLevels", false); }

        // Personal access levels (individual reader areas; licence dependent), also for users of one group
        public bool ShowAllAccessLevels() { return Bool("PersonalAccessLevels", false); }
        public bool IncludeInactiveUsers() { return Bool("PersonalAccessLevelsAlways", false); }

        // Photo sync: enabled, at fixed times (else every n sync runs), n, times, users per batch, photo size (pixels)
        public bool RunAtStartup() { return Bool("PhotoSyncEnabled", false); }
        public bool SkipNestedGroups() { return Bool("PhotoSyncUseTimes", false); }
        public int ConflictResolution() { return GetInt("PhotoSyncInterval", 1); }
        public List<Time> ScheduledSyncTimes() { return Times("PhotoSyncTimes"); }
        public int RetryCount() { return Math.Max(1, GetInt("PhotoSyncBatchSize", 10)); }
        public int CheckIntervalSeconds() { return GetInt("PhotoSize", 240); }

        // Program started after a sync run: enabled, at fixed times (else every n runs), n, times, program, parameters,
        // and the user, password and domain put into the parameters
        public bool AutoCreateUsers() { return Bool("ProgramStartEnabled", false); }
        public bool ForceTokenRefresh() { return Bool("ProgramStartUseTimes", false); }
        public int RetryDelaySeconds() { return GetInt("ProgramStartInterval", 1); }
        public List<Time> ExpectedAccessTimes() { return Times("ProgramStartTimes"); }
        public string AzureUserNameField() { return Get("ProgramStartName", ""); }
        public string AzureUpnField() { return Get("ProgramStartParameter", ""); }
        public string AzureDisplayNameField() { return Get("ProgramStartUsername", ""); }
        public string AzureEncryptedSecret() { return Get("ProgramStartPassword", ""); }
        public string AzureGroupField() { return Get("ProgramStartDomainname", ""); }

        // Sync timing: at fixed times (else every n minutes), the times, n, and the least seconds between two runs
        public bool ValidateCardFormat() { return Bool("SyncUseTimes", false); }
        public List<Time> DailyAccessTimes() { return Times("SyncTimes"); }
        public int SyncIntervalSeconds() { return GetInt("SyncIntervalSeconds", 3600); }
        public int MaxRetryCount() { return GetInt("SyncMinDelaySeconds", 5); }

        // Net2 user fields holding the Azure object id and the sync marker ("AzureSync[;photo hash]")
        public string AzureTenantId() { return Get("AzureIdFieldName", "Field11_50"); }
        public string AzureSecretKey() { return Get("MarkerUserFieldName", "Field12_50"); }

        // Tenants: Azure tenant (name or id), app registration (client id, secret)
        public int CountIndexedEntries() { return GetInt("TenantCount", 0); }

        public CatalogEntry ReadTenantConfig(int i)
        {
            if (Get(Tenant(i, "Name"), "") == "")
            {
                return null;
            }
            return new CatalogEntry { Title = Get(Tenant(i, "Name"), ""), Section = Get(Tenant(i, "ClientId"), ""), Code = Get(Tenant(i, "ClientSecret"), ""), IsEnabled = Bool(Tenant(i, "Enabled"), true) };
        }

        // Azure attributes ("attribute", "attribute.property" or "[attribute set].attribute") of card, plate, PIN, valid-from
        public string ReadTenantClientId(int i) { return Get(Tenant(i, "CardAttribute"), ""); }
        public string ReadTenantDomain(int i) { return Get(Tenant(i, "LicencePlateAttribute"), ""); }
        public string ReadTenantClientSecret(int i) { return Get(Tenant(i, "PinAttribute"), ""); }
        public string ReadTenantName(int i) { return Get(Tenant(i, "ValidFromAttribute"), ""); }

        // Further attributes copied into Net2 user fields: "attribute=Net2Field;attribute=Net2Field"
        public string[][] ReadAttributeMappings(int i)
        {
            return Get(Tenant(i, "FieldMappings"), "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(m => m.Split('=')).Where(m => m.Length == 2).Select(m => new[] { m[0].Trim(), m[1].Trim() }).ToArray();
        }

        // Card numbers: hex, Mifare serial numbers, byte-swapped; Net2 card type; card types the sync leaves alone
        public bool ReadTenantFlag(int i) { return Bool(Tenant(i, "CardHex"), false); }
        public bool ReadTenantEnabled(int i) { return Bool(Tenant(i, "CardMifare"), false); }
        public bool ReadTenantActive(int i) { return Bool(Tenant(i, "CardSwapped"), false); }
        public int ReadTenantPriority(int i) { return GetInt(Tenant(i, "CardType"), 1); }

        public List<int> ReadIgnoredCardTypes(int i)
        {
            return Get(Tenant(i, "IgnoredCardTypes"), "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(t => int.Parse(t.Trim())).ToList();
        }

        // Department: 0 none, 1 the access level's name, 2 a fixed department, 3 an Azure attribute
        public SyncState ReadTenantAccessLevel(int i) { return (SyncState)GetInt(Tenant(i, "DepartmentSource"), 0); }
        public string ReadTenantAlias(int i) { return Get(Tenant(i, "FixedDepartment"), ""); }
        public string ReadTenantNote(int i) { return Get(Tenant(i, "DepartmentAttribute"), ""); }

        private static string Tenant(int i, string key) { return "Tenant" + i + key; }

        private bool Bool(string key, bool defaultValue) { return BG.B(Get(key, defaultValue.ToString())); }

        // Times of day "HH:mm[:ss]", comma separated
        private List<Time> Times(string key)
        {
            return Get(key, "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(t => Time.StrToTime(t.Trim())).ToList();
        }
    }
}
