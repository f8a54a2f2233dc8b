using System.Collections.Generic;
using AdSync;
using CertificateTools;
using Net2Base.DAO;

namespace ADSync.Config
{
    /// <summary>
    /// The service's settings (AdSyncSettings: the same store and keys) under the names the manager's pages use.
    /// </summary>
    public class SyncSettings : AdSyncSettings
    {
        // re-enabling disabled users marked not active: a manager option the service does not read
        private const string ReactivateDisabledUsersKey = "reactivate_disabled_ad_users";

        // AD connection
        public string GetAdServerName() { return ReadAdServer(); }
        public void SetAdServerName(string value) { WriteAdServer(value); }
        public string GetAdSearchName() { return ReadAdUserName(); }
        public void SetAdSearchName(string value) { WriteAdUserName(value); }
        public string GetAdSearchPassword() { return ReadAdPassword(); }
        public void SetAdSearchPassword(string value) { WriteAdPassword(value); }
        public string GetADFilter() { return ReadUserFilter(); }
        public void SetADFilter(string value) { WriteUserFilter(value); }
        public string GetADRootOU() { return ReadUsersRootOu(); }
        public void SetADRootOU(string value) { WriteUsersRootOu(value); }
        public bool GetADConfigured() { return ReadAdConfigured(); }
        public void SetADConfigured(bool value) { WriteAdConfigured(value); }
        public bool GetUseSecureLDAP() { return ReadUseSecureLdap(); }
        public void SetUseSecureLDAP(bool value) { WriteUseSecureLdap(value); }
        public List<string> GetCachedAdServerList() { return ReadFailoverServers(); }
        public void SetCachedAdServerList(List<string> value) { WriteFailoverServers(value); }

        // sync settings
        public string GetSyncField() { return ReadSyncKeyField(); }
        public void SetSyncField(string value) { WriteSyncKeyField(value); }
        public string GetMarkerField() { return ReadMarkerField(); }
        public void SetMarkerField(string value) { WriteMarkerField(value); }
        public string GetDefaultDepartment() { return ReadUsersDepartment(); }
        public void SetDefaultDepartment(string value) { WriteUsersDepartment(value); }
        public bool GetUserGroupAsNet2Department() { return ReadGroupsToDepartments(); }
        public void SetUserGroupAsNet2Department(bool value) { WriteGroupsToDepartments(value); }
        public bool GetExemptDepartment() { return ReadIgnoreUsersDepartment(); }
        public void SetExemptDepartment(bool value) { WriteIgnoreUsersDepartment(value); }
        public bool GetSyncADPhotos() { return ReadSyncPhotos(); }
        public void SetSyncADPhotos(bool value) { WriteSyncPhotos(value); }
        public string GetADPhotoAttribute() { return ReadPhotoAttribute(); }
        public void SetADPhotoAttribute(string value) { WritePhotoAttribute(value); }
        public string GetADDepartmentAttribute() { return ReadDepartmentAttribute(); }
        public void SetADDepartmentAttribute(string value) { WriteDepartmentAttribute(value); }

        // timing
        public int GetSyncInterval() { return ReadSyncInterval(); }
        public void SetSyncInterval(int value) { WriteSyncInterval(value); }
        public List<Time> GetFixedDTs() { return ReadTimeList(); }
        public void SetFixedDTs(List<Time> value) { WriteTimeList(value); }
        public bool GetUseFixedTimes() { return ReadUseFixedSyncTimes(); }
        public void SetUseFixedTimes(bool value) { WriteUseFixedSyncTimes(value); }
        public int GetTimeZoneId() { return ReadSyncTimezone(); }
        public void SetTimeZoneId(int value) { WriteSyncTimezone(value); }

        // evaluation
        public string GetADUserFilter() { return ReadUserFilter(); }
        public string GetNet2SyncMarkerField() { return ReadMarkerField(); }
        public string GetNet2ADSyncField() { return ReadSyncKeyField(); }
        public string GetSearchRootOU() { return ReadUsersRootOu(); }
        public string GetADCardField() { return ReadCardNumberAttribute(); }
        public string GetADCallerIdField() { return ReadCallerIdAttribute(); }
        public string GetADLicencePlateField() { return ReadLicensePlateAttribute(); }
        public string GetADPinField() { return ReadPinAttribute(); }
        public bool GetHasMifare() { return ReadCardExpectMifare(); }
        public bool GetHexCards() { return ReadCardExpectHex(); }
        public bool GetBytesSwapped() { return ReadCardExpectBytesSwapped(); }
        public bool GetHideLicPlAD() { return ReadSyncCardsToAd(); }
        public bool GetUseNestedGroups() { return ReadUseNestedGroups(); }
        public string GetADPhotoField() { return ReadPhotoAttribute(); }
        public bool GetIndividualLevels() { return ReadUseIndividualAccessLevels(); }
        public List<string[]> GetLinkedNet2ADFields() { return ReadSecondStringPairList(); }
        public LicenceLevel GetLicencecType() { return LicType; }
        public bool GetInitialEvaluationSucceeded() { return R(); }
        public bool IsFillIn() { return GetADConfigured(); }
        public bool IsValid() { return R(); }
        public void AssignIsValid(bool value) { A(Configured, value); }

        // special settings: disabled users are purged, barred, ignored (the service's three) or else marked not active
        public bool RemoveDisabledUsers { get { return ReadPurgeUser(); } set { WritePurgeUser(value); } }
        public bool BarDisabledUsers { get { return ReadBarDisabledUser(); } set { WriteBarDisabledUser(value); } }
        public bool IgnoreDisabledUsers { get { return ReadIgnoreDisabledUsers(); } set { WriteIgnoreDisabledUsers(value); } }
        public bool MarkDisabledAsNotActive
        {
            get { return !RemoveDisabledUsers && !BarDisabledUsers && !IgnoreDisabledUsers; }
            set { if (value) { WritePurgeUser(false); WriteBarDisabledUser(false); WriteIgnoreDisabledUsers(false); } }
        }
        public bool ReactivateDisabledUsers { get { return Get(ReactivateDisabledUsersKey, "false") == bool.TrueString; } set { A(ReactivateDisabledUsersKey, value); } }
        public string BarredDepartment { get { return ReadBarredDisabledDepartment(); } set { WriteBarredDisabledDepartment(value); } }
        // users no longer in AD are removed, barred or else marked not active
        public bool RemoveNotPresentUsers { get { return ReadRemoveNotPresentUsers(); } set { WriteRemoveNotPresentUsers(value); } }
        public bool BarNotPresentUsers { get { return ReadBarNotPresentUsers(); } set { WriteBarNotPresentUsers(value); } }
        public bool MarkNotPresentAsNotActive
        {
            get { return !RemoveNotPresentUsers && !BarNotPresentUsers; }
            set { if (value) { WriteRemoveNotPresentUsers(false); WriteBarNotPresentUsers(false); } }
        }
        public string BarNotPresentDepartment { get { return ReadBarredNotPresentDepartment(); } set { WriteBarredNotPresentDepartment(value); } }
        public bool IgnoreExpireDate { get { return ReadIgnoreExpireDate(); } set { WriteIgnoreExpireDate(value); } }
        public bool AllUsersAreDirectGroupMembers { get { return ReadUseNestedGroups(); } set { WriteUseNestedGroups(value); } }
        public bool SyncAccessLevelsOnceOnly { get { return ReadSyncAccessLevelsOnce(); } set { WriteSyncAccessLevelsOnce(value); } }
        public bool SyncPINOnceOnly { get { return ReadSyncPinOnce(); } set { WriteSyncPinOnce(value); } }
        public short MaximumADCallThreads { get { return ReadShortSetting(); } set { WriteShortSetting(value); } }
        public short BaseADCallTimeOut { get { return ReadSecondShortSetting(); } set { WriteSecondShortSetting(value); } }
        public bool AlarmUserDefault { get { return ReadAlarmUserDefault(); } set { WriteAlarmUserDefault(value); } }
        public bool AntiPBUserDefault { get { return ReadAntiPassbackUserDefault(); } set { WriteAntiPassbackUserDefault(value); } }
        public bool SetAlarmUsersOnlyOnce { get { return ReadIgnoreAlarmUserField(); } set { WriteIgnoreAlarmUserField(value); } }
        public bool SetAntiPBUsersOnlyOnce { get { return ReadIgnoreAntipassbackField(); } set { WriteIgnoreAntipassbackField(value); } }
        public bool AllowSpaceAsLicencePlateSeparationChar { get { return ReadAllowSpaceSeparator(); } set { WriteAllowSpaceSeparator(value); } }
        public int SleepFactor { get { return ReadSleepFactor(); } set { WriteSleepFactor(value); } }
        public bool AllowTemporaryAccessLevels { get { return ReadIgnoreTempAccessLevels(); } set { WriteIgnoreTempAccessLevels(value); } }
        public bool UseMultithreading { get { return ReadThrottlingEnabled(); } set { WriteThrottlingEnabled(value); } }
        public bool PrivateAccessLevels { get { return ReadUseIndividualAccessLevels(); } }

        // The licence level of the licence file, as the service's licence states give it
        public LicenceLevel LicType
        {
            get
            {
                ChannelStatus licence = ReadLicenceType();
                if (licence == AccessMode.Valid)
                    return LicenceLevel.Ultimate;
                return licence == AccessMode.Free || licence == AccessMode.SoftwareOnlyLicence ? LicenceLevel.BLUE : LicenceLevel.IP;
            }
        }

        // photos
        public List<string> PhotosToIgnore { get { return ReadStringList(); } set { WriteStringList(value); } }

        // field links
        public string NET2_AD_SYNC_FIELD { get { return ReadSyncKeyField(); } }
        public string NET2_SYNC_MARKER_FIELD { get { return ReadMarkerField(); } }
        public List<string[]> LINKED_AD_TO_NET2_FIELDS { get { return ReadSecondStringPairList(); } set { WriteSecondStringPairList(value); } }
        public List<string[]> LINKED_NET2_TO_AD_FIELDS { get { return ReadStringPairList(); } set { WriteStringPairList(value); } }

        // access-level type
        public bool GetUseIndividualAccessLevels() { return ReadUseIndividualAccessLevels(); }
        public void SetUseIndividualAccessLevels(bool value) { WriteUseIndividualAccessLevels(value); }
        public bool GetCheckHashCodesOnly() { return ReadCheckHashCodesOnly(); }
        public void SetCheckHashCodesOnly(bool value) { WriteCheckHashCodesOnly(value); }

        // card settings
        public bool GetSyncCardsToAd() { return ReadSyncCardsToAd(); }
        public int GetNewCardType() { return ReadIntSettingTwo(); }
        public string GetADCardAttribute() { return ReadCardNumberAttribute(); }
        public string GetADPinAttribute() { return ReadPinAttribute(); }
        public string GetADLicensePlateAttribute() { return ReadLicensePlateAttribute(); }
        public string GetADCallerIdAttribute() { return ReadCallerIdAttribute(); }
        public bool GetCardExpectMifare() { return ReadCardExpectMifare(); }
        public bool GetCardExpectBytesSwapped() { return ReadCardExpectBytesSwapped(); }
        public bool GetCardExpectHex() { return ReadCardExpectHex(); }
        public bool GetMissingCardWarning() { return ReadMissingCardWarning(); }
        public bool GetLeadingZeros() { return ReadLeadingZeros(); }
        public bool GetLicencePlateSharing() { return ReadAllowLicencePlateSharing(); }
        public bool GetIgnoreOtherCardTypes() { return ReadIgnoreOtherCardTypes(); }
        public void SetNewCardType(int value) { WriteIntSettingTwo(value); }
        public void SetCardExpectBytesSwapped(bool value) { WriteCardExpectBytesSwapped(value); }
        public void SetCardExpectHex(bool value) { WriteCardExpectHex(value); }
        public void SetCardExpectMifare(bool value) { WriteCardExpectMifare(value); }
        public void SetMissingCardWarning(bool value) { WriteMissingCardWarning(value); }
        public void SetADCardAttribute(string value) { WriteCardNumberAttribute(value); }
        public void SetADPinAttribute(string value) { WritePinAttribute(value); }
        public void SetADLicensePlateAttribute(string value) { WriteLicensePlateAttribute(value); }
        public void SetSyncCardsToAd(bool value) { WriteSyncCardsToAd(value); }
        public void SetLeadingZeros(bool value) { WriteLeadingZeros(value); }
        public void SetIgnoreOtherCardTypes(bool value) { WriteIgnoreOtherCardTypes(value); }
        public void SetADCallerIdAttribute(string value) { WriteCallerIdAttribute(value); }
        public void SetLicencePlateSharing(bool value) { WriteAllowLicencePlateSharing(value); }
    }
}
