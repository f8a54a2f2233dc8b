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
        public string GetAdServerName() { return ReadTextSetting(); }
        public void SetAdServerName(string value) { WriteTextSetting(value); }
        public string GetAdSearchName() { return ReadTextSettingTwo(); }
        public void SetAdSearchName(string value) { WriteTextSettingTwo(value); }
        public string GetAdSearchPassword() { return ReadEncodedText(); }
        public void SetAdSearchPassword(string value) { WriteEncodedText(value); }
        public string GetADFilter() { return ReadTextSettingThree(); }
        public void SetADFilter(string value) { WriteTextSettingThree(value); }
        public string GetADRootOU() { return ReadSecondaryText(); }
        public void SetADRootOU(string value) { WriteSecondaryText(value); }
        public bool GetADConfigured() { return ReadDefaultTrueSetting(); }
        public void SetADConfigured(bool value) { WriteDefaultTrueSetting(value); }
        public bool GetUseSecureLDAP() { return ReadFlagOne(); }
        public void SetUseSecureLDAP(bool value) { WriteBoolSetting(value); }
        public List<string> GetCachedAdServerList() { return ReadTrimmedList(); }
        public void SetCachedAdServerList(List<string> value) { WriteTrimmedList(value); }

        // sync settings
        public string GetSyncField() { return ReadFallbackText(); }
        public void SetSyncField(string value) { WriteFallbackText(value); }
        public string GetMarkerField() { return ReadFallbackTextTwo(); }
        public void SetMarkerField(string value) { WriteFallbackTextTwo(value); }
        public string GetDefaultDepartment() { return ReadFallbackStringSetting(); }
        public void SetDefaultDepartment(string value) { WriteFallbackStringSetting(value); }
        public bool GetUserGroupAsNet2Department() { return ReadDefaultTrueFlag(); }
        public void SetUserGroupAsNet2Department(bool value) { WriteDefaultTrueFlag(value); }
        public bool GetExemptDepartment() { return ReadFlagFive(); }
        public void SetExemptDepartment(bool value) { WriteFlagFive(value); }
        public bool GetSyncADPhotos() { return ReadCardFlag(); }
        public void SetSyncADPhotos(bool value) { WriteCardFlag(value); }
        public string GetADPhotoAttribute() { return ReadCardExpectText(); }
        public void SetADPhotoAttribute(string value) { WriteCardExpectText(value); }
        public string GetADDepartmentAttribute() { return ReadSecondaryLabel(); }
        public void SetADDepartmentAttribute(string value) { WriteSecondaryLabel(value); }

        // timing
        public int GetSyncInterval() { return ReadDefaultInterval(); }
        public void SetSyncInterval(int value) { WriteDefaultInterval(value); }
        public List<Time> GetFixedDTs() { return ReadTimeList(); }
        public void SetFixedDTs(List<Time> value) { WriteTimeList(value); }
        public bool GetUseFixedTimes() { return ReadFlagFour(); }
        public void SetUseFixedTimes(bool value) { WriteFlagFour(value); }
        public int GetTimeZoneId() { return ReadTimeoutSetting(); }
        public void SetTimeZoneId(int value) { WriteTimeoutSetting(value); }

        // evaluation
        public string GetADUserFilter() { return ReadTextSettingThree(); }
        public string GetNet2SyncMarkerField() { return ReadFallbackTextTwo(); }
        public string GetNet2ADSyncField() { return ReadFallbackText(); }
        public string GetSearchRootOU() { return ReadSecondaryText(); }
        public string GetADCardField() { return ReadStatusText(); }
        public string GetADCallerIdField() { return ReadOptionalString(); }
        public string GetADLicencePlateField() { return ReadDefaultTextTwo(); }
        public string GetADPinField() { return ReadDefaultText(); }
        public bool GetHasMifare() { return ReadBarredFlag(); }
        public bool GetHexCards() { return ReadEnabledDefaultFlag(); }
        public bool GetBytesSwapped() { return ReadUnusedFlag(); }
        public bool GetHideLicPlAD() { return ReadDisabledFlag(); }
        public bool GetUseNestedGroups() { return ReadFlagSix(); }
        public string GetADPhotoField() { return ReadCardExpectText(); }
        public bool GetIndividualLevels() { return ReadFlagTen(); }
        public List<string[]> GetLinkedNet2ADFields() { return ReadSecondStringPairList(); }
        public LicenceLevel GetLicencecType() { return LicType; }
        public bool GetInitialEvaluationSucceeded() { return R(); }
        public bool IsFillIn() { return GetADConfigured(); }
        public bool IsValid() { return R(); }
        public void AssignIsValid(bool value) { A(Configured, value); }

        // special settings: disabled users are purged, barred, ignored (the service's three) or else marked not active
        public bool RemoveDisabledUsers { get { return ReadUnsetFlag(); } set { WriteUnsetFlag(value); } }
        public bool BarDisabledUsers { get { return ReadOtherSyncFlag(); } set { WriteOtherSyncFlag(value); } }
        public bool IgnoreDisabledUsers { get { return ReadSyncTimeFlag(); } set { WriteSyncTimeFlag(value); } }
        public bool MarkDisabledAsNotActive
        {
            get { return !RemoveDisabledUsers && !BarDisabledUsers && !IgnoreDisabledUsers; }
            set { if (value) { WriteUnsetFlag(false); WriteOtherSyncFlag(false); WriteSyncTimeFlag(false); } }
        }
        public bool ReactivateDisabledUsers { get { return Get(ReactivateDisabledUsersKey, "false") == bool.TrueString; } set { A(ReactivateDisabledUsersKey, value); } }
        public string BarredDepartment { get { return ReadStringSetting(); } set { WriteStringSetting(value); } }
        // users no longer in AD are removed, barred or else marked not active
        public bool RemoveNotPresentUsers { get { return ReadEnabledFlag(); } set { WriteEnabledFlag(value); } }
        public bool BarNotPresentUsers { get { return ReadSyncModeFlag(); } set { WriteSyncModeFlag(value); } }
        public bool MarkNotPresentAsNotActive
        {
            get { return !RemoveNotPresentUsers && !BarNotPresentUsers; }
            set { if (value) { WriteEnabledFlag(false); WriteSyncModeFlag(false); } }
        }
        public string BarNotPresentDepartment { get { return ReadPrimaryText(); } set { WritePrimaryText(value); } }
        public bool IgnoreExpireDate { get { return ReadFlagFourteen(); } set { WriteFlagFourteen(value); } }
        public bool AllUsersAreDirectGroupMembers { get { return ReadFlagSix(); } set { WriteFlagSix(value); } }
        public bool SyncAccessLevelsOnceOnly { get { return ReadFlagEleven(); } set { WriteFlagEleven(value); } }
        public bool SyncPINOnceOnly { get { return ReadFlagEight(); } set { WriteFlagEight(value); } }
        public short MaximumADCallThreads { get { return ReadShortSetting(); } set { WriteShortSetting(value); } }
        public short BaseADCallTimeOut { get { return ReadSecondShortSetting(); } set { WriteSecondShortSetting(value); } }
        public bool AlarmUserDefault { get { return ReadFlagSixteen(); } set { WriteFlagSixteen(value); } }
        public bool AntiPBUserDefault { get { return ReadFlagFifteen(); } set { WriteFlagFifteen(value); } }
        public bool SetAlarmUsersOnlyOnce { get { return ReadFlagEighteen(); } set { WriteFlagEighteen(value); } }
        public bool SetAntiPBUsersOnlyOnce { get { return ReadFlagSeventeen(); } set { WriteFlagSeventeen(value); } }
        public bool AllowSpaceAsLicencePlateSeparationChar { get { return ReadFlagThree(); } set { WriteFlagThree(value); } }
        public int SleepFactor { get { return ReadIntSetting(); } set { WriteIntSetting(value); } }
        public bool AllowTemporaryAccessLevels { get { return ReadFlagTwo(); } set { WriteFlagTwo(value); } }
        public bool UseMultithreading { get { return ReadStandardFlag(); } set { WriteStandardFlag(value); } }
        public bool PrivateAccessLevels { get { return ReadFlagTen(); } }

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
        public string NET2_AD_SYNC_FIELD { get { return ReadFallbackText(); } }
        public string NET2_SYNC_MARKER_FIELD { get { return ReadFallbackTextTwo(); } }
        public List<string[]> LINKED_AD_TO_NET2_FIELDS { get { return ReadSecondStringPairList(); } set { WriteSecondStringPairList(value); } }
        public List<string[]> LINKED_NET2_TO_AD_FIELDS { get { return ReadStringPairList(); } set { WriteStringPairList(value); } }

        // access-level type
        public bool z() { return ReadFlagTen(); }
        public void e(bool value) { WriteFlagTen(value); }
        public bool aA() { return ReadFlagTwelve(); }
        public void F(bool value) { WriteFlagTwelve(value); }

        // card settings
        public bool aM() { return ReadDisabledFlag(); }
        public int ai() { return ReadIntSettingTwo(); }
        public string aW() { return ReadStatusText(); }
        public string aw() { return ReadDefaultText(); }
        public string aX() { return ReadDefaultTextTwo(); }
        public string ax() { return ReadOptionalString(); }
        public bool aY() { return ReadBarredFlag(); }
        public bool aZ() { return ReadUnusedFlag(); }
        public bool ay() { return ReadEnabledDefaultFlag(); }
        public bool aV() { return ReadDefaultTrueSettingTwo(); }
        public bool Be() { return ReadFlagNineteen(); }
        public bool aK() { return ReadFlagThirteen(); }
        public bool BF() { return ReadLoggedBool(); }
        public void F(int value) { WriteIntSettingTwo(value); }
        public void S(bool value) { WriteUnusedFlag(value); }
        public void r(bool value) { WriteEnabledDefaultFlag(value); }
        public void R(bool value) { WriteBarredFlag(value); }
        public void q(bool value) { WriteDefaultTrueSettingTwo(value); }
        public void u(string value) { WriteStatusText(value); }
        public void V(string value) { WriteDefaultText(value); }
        public void v(string value) { WriteDefaultTextTwo(value); }
        public void N(bool value) { WriteDisabledFlag(value); }
        public void V(bool value) { WriteFlagNineteen(value); }
        public void v(bool value) { WriteLoggedBool(value); }
        public void W(string value) { WriteOptionalString(value); }
        public void M(bool value) { WriteFlagThirteen(value); }
    }
}
