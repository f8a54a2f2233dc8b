/*
 * Exposes typed read and write methods for sync settings stored as text under keys that come from
 * StringCache calls, on top of BaseSettingsStore. A read passes its key to j, converts the
 * returned text, and falls back to a fixed value when anything throws. A write turns the value
 * into text and passes it to A under the same key. Some settings depend on each other: the
 * not-present and disabled-user flags keep each other in step on write, the Mifare flag gates card
 * sync, and hash-only mode forces photo sync on. Lists are spread over numbered keys and end at a
 * terminator value or at a key passed to RemoveSetting.
 */
using Net2Base.DAO;
using StringTables;
using System;
using System.Collections.Generic;

namespace AdSync {
  /// <summary>
  /// Each ReadX catches every exception, so a missing key, text that doesn't parse, and a numeric
  /// overflow all give that setting's default. Each matching WriteX passes the same key to A.
  /// Booleans are written as y.ToString(), which gives "True" or "False", so bool.Parse reads them
  /// back unchanged.
  /// </summary>
  public class AdSyncSettings : BaseSettingsStore, ISettingsContract {
    public const string ServerProductName = "Net2ADSyncServer";
    public const string ServiceName = "Net2ADSyncService";
    public const string SyncedMarkerValue = "AD_SYNCED";
    private const string UnusedSettingOne = "** Not Used **";
    public const string UnusedSettingTwo = "** Not Used **";
    public const string UnusedSettingThree = "** Not Used **";
    public const string UnusedSettingFour = "** Not Used **";
    public const string UnusedSettingFive = "** Not Used **";
    public const string UnusedSettingSix = "** Not Used **";

    private const string AdServerKey = "ad_server";
    private const string AdUserNameKey = "ad_user_name";
    private const string AdPasswordKey = "ad_password";
    private const string SyncIntervalKey = "sync_interval";
    private const string IgnoreGroupCaseKey = "ign_group_case";
    private const string SyncKeyFieldKey = "net2_sync_key_field";
    private const string MarkerFieldKey = "net2_marker_field";
    private const string CardNumberAttributeKey = "ad_cardno_attr";
    private const string PinAttributeKey = "ad_pin_attr";
    private const string LicensePlateAttributeKey = "ad_license_plate_attr";
    private const string CallerIdAttributeKey = "ad_caller_id_attr";
    private const string CardTypeKey = "card_type";
    private const string CardExpectMifareKey = "card_expect_mifare";
    private const string CardExpectHexKey = "card_expect_hex";
    private const string CardExpectBytesSwappedKey = "card_expect_bytes_swapped";
    private const string MissingCardWarningKey = "give_missing_card_warning";
    private const string GroupsToDepartmentsKey = "groups_to_departments";
    private const string DepartmentAttributeKey = "AD_department_attribute";
    private const string UserFilterKey = "ad_user_filter";
    private const string PageSizeKey = "ad_page_size";
    private const string PhotoAttributeKey = "ad_photo_attr";
    private const string UsersRootOuKey = "ad_users_root_OU";
    private const string UsersDepartmentKey = "ad_users_department";
    private const string NestedGroupsKey = "use_nested_ad_groups";
    private const string IgnoreUsersDepartmentKey = "ignore_users_department";
    private const string SyncPhotosKey = "sync_ad_photos";
    private const string IgnoreExpireDateKey = "ignoreExpireDate";
    private const string SyncCardsToAdKey = "syncCardsToAD";
    private const string EnableIsaSettingsKey = "enableISAsettings";
    private const string FixedSyncTimesKey = "use_fixed_sync_times";
    private const string FixedTimeKeyFormat = "fixed_time_{0}";
    private const string SyncTimezoneKey = "sync_timezone";
    private const string SecureLdapKey = "use_secure_ldap";
    private const string FailoverServersKey = "ad_failover_servers";
    private const string SyncThreadsKey = "ad_sync_threads";
    private const string SyncTimeoutKey = "ad_sync_timeout";
    private const string SyncAccessLevelsOnceKey = "sync_al_once";
    private const string SyncPinOnceKey = "sync_pin_once";
    private const string AlarmUserDefaultKey = "alarm_user_default";
    private const string AntiPassbackDefaultKey = "anti_passback_user_default";
    private const string IndividualAccessLevelsKey = "use_individual_access_levels";
    private const string ThrottlingEnabledKey = "throttling_enabled";
    private const string CheckHashCodesOnlyKey = "check_hash_codes_only";
    private const string IgnoreDisabledUsersKey = "ignore_disabled_ad_users";
    private const string PurgeUserKey = "purge_user";
    private const string BarDisabledUserKey = "bar_disabled_ad_user";
    private const string BarredDisabledDepartmentKey = "barred_disabled_ad_users_department";
    private const string BarredNotPresentDepartmentKey = "barred_not_present_ad_users_department";
    private const string RemoveNotPresentUsersKey = "remove_not_present_ad_users";
    private const string BarNotPresentUsersKey = "bar_not_present_ad_users";
    private const string AllowSpaceSeparatorKey = "allow_space_as_sep_char";
    private const string LicencePlateSharingKey = "allow_licence_plate_sharing";
    private const string IgnoreAntipassbackFieldKey = "ignore_antipassback_field";
    private const string IgnoreAlarmUserFieldKey = "ignore_alarmuser_field";
    private const string IgnoreTempAccessLevelsKey = "ignore_temp_access_levels";
    private const string NoDepartmentDefaultKey = "defaults_to_no_department";
    private const string SleepFactorKey = "sleep_factor";
    private const string ConfiguredKey = "adconfigured";
    private const string MaxErrorCountKey = "max_allowed_error_count";
    private const string LeadingZerosKey = "leading_zeros_cardsToAD";
    private const string IgnoreOtherCardTypesKey = "ignore_other_card_types";
    private const string IgnoreLostCardsKey = "ignore_lost_cards";
    private const string AdParamKeyFormat = "AD_param_{0}";
    private const string UserFieldKeyFormat = "net2_userfield_{0}";
    private const string ParamKeyFormat = "net2_param_{0}";
    private const string AdUserFieldKeyFormat = "AD_userfield_{0}";
    private const string IgnoreImageChecksumKeyFormat = "ignore_image_md5sum_{0}";
    private const string SendActivityReportKey = "send_activity_report";
    private const string SendWarningReportKey = "send_warning_report";
    private const string SendErrorReportKey = "send_error_report";
    private const string MailReportMinuteKey = "mail_report_minute";
    private const string MailReportHourKey = "mail_report_hour";
    private const string MailOnModificationKey = "mail_on_any_modification";
    private const string DefaultServer = "localhost";
    private const bool DefaultIgnoreGroupCase = false;
    private const string DefaultUserName = "admin";
    private const string DefaultPassword = "password";
    private const int DefaultSyncIntervalMinutes = 30;
    private const bool DefaultFlagOn = true;
    private const string DefaultSyncKeyField = "Field12_50";
    private const string DefaultMarkerField = "Field14_50";
    private const string DefaultUnusedOne = "** Not Used **";
    private const string DefaultUnusedTwo = "** Not Used **";
    private const string DefaultUnusedThree = "** Not Used **";
    private const string DefaultUnusedFour = "** Not Used **";
    private const int DefaultCardType = 0;
    private const bool DefaultBoolOne = true;
    private const bool DefaultBoolTwo = true;
    private const bool DefaultBoolThree = false;
    private const bool DefaultBoolFour = true;
    private const bool DefaultBoolFive = false;
    private const bool DefaultBoolSix = true;
    private const bool DefaultBoolSeven = false;
    private const string DefaultUserFilter = "(objectClass=user)";
    private const int DefaultIntValue = -1;
    private const int DefaultCount = 20;
    private const int DefaultPageSize = 30;
    private const string DefaultDepartment = "AD_Originated";
    private const bool DefaultBoolEight = false;
    private const string DefaultPhotoAttribute = "thumbnailPhoto";
    private const bool DefaultBoolNine = false;
    private const bool DefaultBoolTen = false;
    private const bool DefaultBoolEleven = false;
    private const bool DefaultBoolTwelve = false;
    private const string DefaultEmptyText = "";
    private const short DefaultShortValue = 32;
    private const short DefaultSecondShortValue = 2;
    private const bool DefaultBoolThirteen = false;
    private const bool DefaultBoolFourteen = false;
    private const bool DefaultBoolFifteen = false;
    private const bool DefaultBoolSixteen = false;
    private const bool DefaultBoolSeventeen = false;
    private const bool DefaultBoolEighteen = false;
    private const bool DefaultBoolNineteen = false;
    private const bool DefaultBoolTwenty = false;
    private const bool DefaultBoolTwentyOne = false;
    private const string DefaultBarredDepartment = "Barred_AD_Users";
    private const bool DefaultBoolTwentyTwo = true;
    private const bool DefaultBoolTwentyThree = false;
    private const bool DefaultBoolTwentyFour = true;
    private const bool DefaultBoolTwentyFive = false;
    private const bool DefaultBoolTwentySix = false;
    private const bool DefaultBoolTwentySeven = true;
    private const bool DefaultBoolTwentyEight = false;
    private const int DefaultRetryCount = 4;

    /// <summary>
    /// This is a mutable public static field, not a constant. ReadSyncTimezone returns its current
    /// value, 1 unless reassigned, whenever its own key can't be read or parsed.
    /// </summary>
    public static int DefaultSyncInterval = 1;

    /// <summary>
    /// Both overrides return text from StringCache, not the ServerProductName and ServiceName
    /// constants above.
    /// </summary>
    public override string GetProductName() {
      return StringCache.B();
    }

    public override string GetServiceName() {
      return StringCache.b();
    }

    /// <summary>
    /// bool.Parse accepts "True" or "False" in any case, with surrounding whitespace. It throws on
    /// null or any other text, so a stored "yes" or "1" reads as false here.
    /// </summary>
    public bool ReadUseSecureLdap() {
      try {
        return bool.Parse(j(StringCache.GetString539()));
      } catch {
        return false;
      }
    }

    public void WriteUseSecureLdap(bool y) {
      A(StringCache.GetString539(), y.ToString());
    }

    public bool ReadIgnoreTempAccessLevels() {
      try {
        return bool.Parse(j(StringCache.GetString540()));
      } catch {
        return false;
      }
    }

    public void WriteIgnoreTempAccessLevels(bool y) {
      A(StringCache.GetString540(), y.ToString());
    }

    public bool ReadIgnoreGroupCase() {
      try {
        return bool.Parse(j(StringCache.GetString541()));
      } catch {
        return false;
      }
    }

    public void WriteIgnoreGroupCase(bool y) {
      A(StringCache.GetString541(), y.ToString());
    }

    /// <summary>
    /// Unlike most flags here, the three report flags fall back to true. With none of their keys
    /// stored, all three reports read as enabled.
    /// </summary>
    public bool ReadSendErrorReport() {
      try {
        return bool.Parse(j(StringCache.GetString542()));
      } catch {
        return true;
      }
    }

    public void WriteSendErrorReport(bool y) {
      A(StringCache.GetString542(), y.ToString());
    }

    public bool ReadSendWarningReport() {
      try {
        return bool.Parse(j(StringCache.GetString543()));
      } catch {
        return true;
      }
    }

    public void WriteSendWarningReport(bool y) {
      A(StringCache.GetString543(), y.ToString());
    }

    public bool ReadSendActivityReport() {
      try {
        return bool.Parse(j(StringCache.GetString544()));
      } catch {
        return true;
      }
    }

    public void WriteSendActivityReport(bool y) {
      A(StringCache.GetString544(), y.ToString());
    }

    /// <summary>
    /// int.Parse throws on non-numeric text and on values outside Int32, so both "abc" and
    /// "99999999999" read as -1.
    /// </summary>
    public int ReadSleepFactor() {
      try {
        return int.Parse(j(StringCache.GetString545()));
      } catch {
        return DefaultIntValue;
      }
    }

    public void WriteSleepFactor(int y) {
      A(StringCache.GetString545(), y.ToString());
    }

    /// <summary>
    /// Falls back to 20 when the key can't be read. No range check is applied, so a stored 99 comes
    /// back as 99.
    /// </summary>
    public int ReadMailReportHour() {
      try {
        return int.Parse(j(StringCache.GetString546()));
      } catch {
        return DefaultCount;
      }
    }

    public void WriteMailReportHour(int y) {
      A(StringCache.GetString546(), y.ToString());
    }

    /// <summary>
    /// Falls back to 30 when the key can't be read or parsed.
    /// </summary>
    public int ReadMailReportMinute() {
      try {
        return int.Parse(j(StringCache.GetString547()));
      } catch {
        return DefaultPageSize;
      }
    }

    public void WriteMailReportMinute(int y) {
      A(StringCache.GetString547(), y.ToString());
    }

    public bool ReadUseIndividualAccessLevels() {
      try {
        return bool.Parse(j(StringCache.GetString548()));
      } catch {
        return false;
      }
    }

    public void WriteUseIndividualAccessLevels(bool y) {
      A(StringCache.GetString548(), y.ToString());
    }

    /// <summary>
    /// Falls back to true, unlike the neighbouring access-level flags.
    /// </summary>
    public bool ReadReuseGroupLevel() {
      try {
        return bool.Parse(j(StringCache.GetString549()));
      } catch {
        return true;
      }
    }

    public void WriteReuseGroupLevel(bool y) {
      A(StringCache.GetString549(), y.ToString());
    }

    public bool ReadSyncAccessLevelsOnce() {
      try {
        return bool.Parse(j(StringCache.GetString550()));
      } catch {
        return false;
      }
    }

    public void WriteSyncAccessLevelsOnce(bool y) {
      A(StringCache.GetString550(), y.ToString());
    }

    public bool ReadSyncPinOnce() {
      try {
        return bool.Parse(j(StringCache.GetString551()));
      } catch {
        return false;
      }
    }

    public void WriteSyncPinOnce(bool y) {
      A(StringCache.GetString551(), y.ToString());
    }

    /// <summary>
    /// Reads through the base class ReadBool, not bool.Parse. WriteThrottlingEnabled passes the
    /// bool itself to A, not its text. The catch still maps any exception to false.
    /// </summary>
    public bool ReadThrottlingEnabled() {
      try {
        return ReadBool(StringCache.GetString552());
      } catch { 
        return false; 
      }
    }

    public void WriteThrottlingEnabled(bool y) {
      A(StringCache.GetString552(), y);
    }

    /// <summary>
    /// Only the bar flag is consulted. The result is Shown when ReadBarNotPresentUsers is true and
    /// Hidden otherwise, whatever the remove flag holds.
    /// </summary>
    public Visibility ReadNotPresentUserHandling() {
      if (ReadBarNotPresentUsers()) {
        return Visibility.Shown;
      }
      return Visibility.Hidden;
    }

    /// <summary>
    /// Hidden goes to WriteRemoveNotPresentUsers(true) and Shown goes to
    /// WriteBarNotPresentUsers(true). Each of those also writes GetString555's value under the
    /// other flag's key. Any other Visibility value writes nothing.
    /// </summary>
    public void WriteNotPresentUserHandling(Visibility y) {
      switch (y) {
        case Visibility.Hidden:
          WriteRemoveNotPresentUsers(true);
          break;
        case Visibility.Shown:
          WriteBarNotPresentUsers(true);
          break;
      }
    }

    /// <summary>
    /// Falls back to true, while ReadBarNotPresentUsers falls back to false. With neither key
    /// stored, ReadNotPresentUserHandling therefore reports Hidden.
    /// </summary>
    public bool ReadRemoveNotPresentUsers() {
      try {
        return bool.Parse(j(StringCache.GetString553()));
      } catch {
        return true;
      }
    }

    public void WriteRemoveNotPresentUsers(bool y) {
      A(StringCache.GetString553(), y.ToString());

      // Only a true write touches the bar key, setting it to GetString555's value. A false write
      // leaves the bar key as it was.
      if (y) {
        A(StringCache.GetString554(), StringCache.GetString555());
      }
    }

    public bool ReadBarNotPresentUsers() {
      try {
        return bool.Parse(j(StringCache.GetString554()));
      } catch {
        return false;
      }
    }

    public void WriteBarNotPresentUsers(bool y) {
      A(StringCache.GetString554(), y.ToString());

      // Mirrors WriteRemoveNotPresentUsers: only a true write also writes GetString555's value
      // under the remove key.
      if (y) {
        A(StringCache.GetString553(), StringCache.GetString555());
      }
    }

    /// <summary>
    /// Precedence is purge, then bar, then neither. It returns Unset if ReadPurgeUser is true, else
    /// Primary if ReadBarDisabledUser is true, else Secondary. Because ReadPurgeUser falls back to
    /// true, a store without the purge key reads as Unset even if the bar key holds true.
    /// </summary>
    public MergeStatus ReadDisabledUserHandling() {
      if (ReadPurgeUser()) {
        return MergeStatus.Unset;
      } else if (ReadBarDisabledUser()) {
        return MergeStatus.Primary;
      }
      return MergeStatus.Secondary;
    }

    /// <summary>
    /// Each case calls one writer with true. That writer also writes GetString555's value to the
    /// other two keys of the purge, bar and ignore-disabled group. A value outside the three cases
    /// writes nothing.
    /// </summary>
    public void WriteDisabledUserHandling(MergeStatus y) {
      switch (y) {
        case MergeStatus.Unset:
          WritePurgeUser(true);
          break;
        case MergeStatus.Primary:
          WriteBarDisabledUser(true);
          break;
        case MergeStatus.Secondary:
          WriteIgnoreDisabledUsers(true);
          break;
      }
    }

    public bool ReadIgnoreDisabledUsers() {
      try {
        return bool.Parse(j(StringCache.GetString556()));
      } catch {
        return false;
      }
    }

    public void WriteIgnoreDisabledUsers(bool y) {
      A(StringCache.GetString556(), y.ToString());
      // When enabling, both the bar key (GetString557) and the purge key (GetString558) get
      // GetString555's value. A false write changes only this key.
      if (y) {
        A(StringCache.GetString557(), StringCache.GetString555());
        A(StringCache.GetString558(), StringCache.GetString555());
      }
    }

    public bool ReadPurgeUser() {
      try {
        return bool.Parse(j(StringCache.GetString558()));
      } catch {
        // Falls back to true. This fallback decides ReadDisabledUserHandling and
        // ReadBarDisabledUser whenever the purge key is missing.
        return true;
      }
    }

    public void WritePurgeUser(bool y) {
      A(StringCache.GetString558(), y.ToString());
      // Same pattern as the other two group writers: a true write also sets the bar and
      // ignore-disabled keys to GetString555's value.
      if (y) {
        A(StringCache.GetString557(), StringCache.GetString555());
        A(StringCache.GetString556(), StringCache.GetString555());
      }
    }

    public bool ReadBarDisabledUser() {
      try {
        return bool.Parse(j(StringCache.GetString557()));
      } catch {
        // When the bar key can't be read or parsed, the result is the opposite of ReadPurgeUser.
        // With neither key stored that is !true, so false.
        return !ReadPurgeUser();
      }
    }

    public void WriteBarDisabledUser(bool y) {
      A(StringCache.GetString557(), y.ToString());
      // A true write also sets the purge and ignore-disabled keys to GetString555's value. This
      // keeps the three disabled-user flags in step when a mode is chosen.
      if (y) {
        A(StringCache.GetString558(), StringCache.GetString555());
        A(StringCache.GetString556(), StringCache.GetString555());
      }
    }

    /// <summary>
    /// Both barred-department reads share the GetString560 fallback, so they default to the same
    /// text.
    /// </summary>
    public string ReadBarredDisabledDepartment() {
      try {
        return j(StringCache.GetString559());
      } catch {
        return StringCache.GetString560();
      }
    }

    public void WriteBarredDisabledDepartment(string y) {
      A(StringCache.GetString559(), y);
    }

    public string ReadBarredNotPresentDepartment() {
      try {
        return j(StringCache.GetString561());
      } catch {
        return StringCache.GetString560();
      }
    }

    public void WriteBarredNotPresentDepartment(string y) {
      A(StringCache.GetString561(), y);
    }

    /// <summary>
    /// String reads return j's result unchanged. Only an exception from j triggers the fallback,
    /// not an empty value.
    /// </summary>
    public string ReadUsersDepartment() {
      try {
        return j(StringCache.GetString562());
      } catch {
        return StringCache.GetString563();
      }
    }

    public void WriteUsersDepartment(string y) {
      A(StringCache.GetString562(), y);
    }

    /// <summary>
    /// Falls back to 0 when the key can't be read or parsed.
    /// </summary>
    public int ReadIntSettingTwo() {
      try {
        return int.Parse(j(StringCache.GetString564()));
      } catch {
        return DefaultCardType;
      }
    }

    public void WriteIntSettingTwo(int y) {
      A(StringCache.GetString564(), y.ToString());
    }

    /// <summary>
    /// ReadSyncPhotos and WriteSyncPhotos also read this. A true value here forces photo sync on in
    /// both.
    /// </summary>
    public bool ReadCheckHashCodesOnly() {
      try {
        return bool.Parse(j(StringCache.GetString565()));
      } catch {
        return false;
      }
    }

    public void WriteCheckHashCodesOnly(bool y) {
      A(StringCache.GetString565(), y.ToString());
    }

    public bool ReadAllowSpaceSeparator() {
      try {
        return bool.Parse(j(StringCache.GetString566()));
      } catch {
        return false;
      }
    }

    public void WriteAllowSpaceSeparator(bool y) {
      A(StringCache.GetString566(), y.ToString());
    }

    public bool ReadAllowLicencePlateSharing() {
      try {
        return bool.Parse(j(StringCache.GetString567()));
      } catch {
        return false;
      }
    }

    public void WriteAllowLicencePlateSharing(bool y) {
      A(StringCache.GetString567(), y.ToString());
    }

    public bool ReadUseFixedSyncTimes() {
      try {
        return bool.Parse(j(StringCache.GetString568()));
      } catch {
        return false;
      }
    }

    public void WriteUseFixedSyncTimes(bool y) {
      A(StringCache.GetString568(), y.ToString());
    }

    /// <summary>
    /// Entries come back in ascending order via Time.CompareTo, whatever their key order. A list
    /// saved with WriteTimeList can therefore read back in a different order.
    /// </summary>
    public List<Time> ReadTimeList() {
      List<Time> times = ReadTimes(StringCache.GetString569());
      times.Sort((first, second) => first.CompareTo(second));
      return times;
    }

    public void WriteTimeList(List<Time> y) {
      WriteTimes(StringCache.GetString569(), y);
    }

    /// <summary>
    /// Falls back to the static DefaultSyncInterval field, not a constant, so the default follows
    /// any runtime change to that field.
    /// </summary>
    public int ReadSyncTimezone() {
      try {
        return int.Parse(j(StringCache.GetString570()));
      } catch {
        return DefaultSyncInterval;
      }
    }

    public void WriteSyncTimezone(int y) {
      A(StringCache.GetString570(), y.ToString());
    }

    /// <summary>
    /// Probes keys made by formatting keyFormat with 0, 1, 2 and so on. It stops at the first value
    /// that is null (TryReadValue caught an exception) or that equals StringCache.M().
    /// </summary>
    private List<Time> ReadTimes(string keyFormat) {
      List<Time> times = new List<Time>();
      int index = 0;
      while (true) {
        string key = string.Format(keyFormat, index++);
        string value = TryReadValue(key);
        if ((value == null) || StringCache.M().Equals(value)) {
          break;
        }
        // Each value is split on '_', with parts[0] as the hour and parts[1] as the minute; "7_30"
        // gives Time(7, 30). These parses sit outside any try, so a value without '_' or with
        // non-numeric parts throws out of ReadTimeList.
        string[] parts = value.Split(new[] { '_' });
        times.Add(new Time(int.Parse(parts[0]), int.Parse(parts[1])));
      }
      return times;
    }

    /// <summary>
    /// Maps any exception from j to null. ReadTimes treats null as the end of the list.
    /// </summary>
    private string TryReadValue(string key) {
      try {
        return j(key);
      } catch {
        return null;
      }
    }

    /// <summary>
    /// Writes n entries at indexes 0 to n-1 using the GetString571 format with Hour and Min, then
    /// writes StringCache.M() at index n. That terminator makes ReadTimes stop at n even when an
    /// older, longer list left entries at higher indexes. For example, writing two times over five
    /// leaves indexes 3 and 4 stored but never read.
    /// </summary>
    private void WriteTimes(string keyFormat, List<Time> times) {
      int index = 0;
      foreach (Time time in times) {
        string key = string.Format(keyFormat, index++);
        string value = string.Format(StringCache.GetString571(), time.Hour, time.Min);
        A(key, value);
      }
      string endKey = string.Format(keyFormat, index);
      A(endKey, StringCache.M());
    }

    /// <summary>
    /// Returns false whenever ReadCardExpectMifare is true, and that read falls back to true. With
    /// no card keys stored, this therefore reads false before its own key is consulted.
    /// </summary>
    public bool ReadSyncCardsToAd() {
      try {
        if (ReadCardExpectMifare()) {
          return false;
        }
        return bool.Parse(j(StringCache.GetString572()));
      } catch {
        return false;
      }
    }

    /// <summary>
    /// Throws when asked to enable while ReadCardExpectMifare is true. The check runs before A, so
    /// nothing is written in that case. Writing false is always accepted.
    /// </summary>
    public void WriteSyncCardsToAd(bool y) {
      if (ReadCardExpectMifare() && y) {
        throw new Exception(StringCache.GetString573());
      }
      A(StringCache.GetString572(), y.ToString());
    }

    public bool ReadIgnoreUsersDepartment() {
      try {
        return bool.Parse(j(StringCache.GetString574()));
      } catch {
        return false;
      }
    }

    public void WriteIgnoreUsersDepartment(bool y) {
      A(StringCache.GetString574(), y.ToString());
    }

    public bool ReadIgnoreExpireDate() {
      try {
        return bool.Parse(j(StringCache.GetString575()));
      } catch {
        return false;
      }
    }

    public void WriteIgnoreExpireDate(bool y) {
      A(StringCache.GetString575(), y.ToString());
    }

    public bool ReadUseNestedGroups() {
      try {
        return bool.Parse(j(StringCache.GetString576()));
      } catch {
        return false;
      }
    }

    public void WriteUseNestedGroups(bool y) {
      A(StringCache.GetString576(), y.ToString());
    }

    public bool ReadSyncPhotos() {
      try {
        // The result is ReadCheckHashCodesOnly() OR the stored flag. If the stored flag is missing
        // or unparseable, the catch still returns ReadCheckHashCodesOnly(), so hash-only mode
        // alone makes this true.
        return ReadCheckHashCodesOnly() || bool.Parse(j(StringCache.GetString577()));
      } catch {
        return ReadCheckHashCodesOnly();
      }
    }

    public void WriteSyncPhotos(bool y) {
      // Stores true whenever hash-only mode is on, even if y is false. Turning hash-only mode off
      // later doesn't change what was stored here.
      y = y || ReadCheckHashCodesOnly();
      A(StringCache.GetString577(), y.ToString());
    }

    public bool ReadEnableIsaSettings() {
      try {
        return bool.Parse(j(StringCache.GetString578()));
      } catch {
        return false;
      }
    }
    public void WriteEnableIsaSettings(bool y) {
      A(StringCache.GetString578(), y.ToString());
    }

    public string ReadPhotoAttribute() {
      try {
        return j(StringCache.GetString579());
      } catch {
        return StringCache.GetString580();
      }
    }
    public void WritePhotoAttribute(string y) {
      A(StringCache.GetString579(), y);
    }

    public string ReadUserFilter() {
      try {
        return j(StringCache.GetString581());
      } catch {
        return StringCache.GetString582();
      }
    }
    public void WriteUserFilter(string y) {
      A(StringCache.GetString581(), y);
    }

    /// <summary>
    /// Falls back to StringCache.M(), the same value ReadTimes treats as a list terminator.
    /// </summary>
    public string ReadUsersRootOu() {
      try {
        return j(StringCache.GetString583());
      } catch {
        return StringCache.M();
      }
    }
    public void WriteUsersRootOu(string y) {
      A(StringCache.GetString583(), y);
    }

    /// <summary>
    /// Reads pairs at index 0, 1 and so on from two key formats until j throws
    /// SettingNotFoundException, the loop's only normal exit. If index n has a first value but no
    /// second, that partial pair is dropped. Any other exception type from j reaches the caller.
    /// </summary>
    public List<string[]> ReadStringPairList() {
      List<string[]> pairs = new List<string[]>();
      try {
        int index = 0;
        while (true) {
          string firstKey = string.Format(StringCache.GetString584(), index);
          // The index is incremented only after both keys are formatted, so both halves of a pair
          // use the same index.
          string secondKey = string.Format(StringCache.GetString585(), index++);
          string[] pair = new string[2] { j(firstKey), j(secondKey) };
          pairs.Add(pair);
        }
      } catch (SettingNotFoundException) {

      }
      return pairs;
    }

    /// <summary>
    /// Each pair needs at least two elements; pair[0] and pair[1] go to the two keys at the same
    /// index. After the loop, RemoveSetting is called on both keys at index n, the first index the
    /// reader would probe next. Keys above index n are not touched.
    /// </summary>
    public void WriteStringPairList(List<string[]> pairs) {
      int index = 0;
      foreach (string[] pair in pairs) {
        string firstKey = string.Format(StringCache.GetString584(), index);
        string secondKey = string.Format(StringCache.GetString585(), index++);
        A(firstKey, pair[0]);
        A(secondKey, pair[1]);
      }
      string firstEndKey = string.Format(StringCache.GetString584(), index);
      string secondEndKey = string.Format(StringCache.GetString585(), index++);
      // Both removals share one try. If the first throws SettingNotFoundException, the second is
      // skipped.
      try {
        RemoveSetting(firstEndKey);
        RemoveSetting(secondEndKey);
      } catch (SettingNotFoundException) {

      }
    }

    /// <summary>
    /// Same layout and stopping rule as ReadStringPairList, over the GetString586 and GetString587
    /// key formats.
    /// </summary>
    public List<string[]> ReadSecondStringPairList() {
      List<string[]> pairs = new List<string[]>();
      try {
        int index = 0;
        while (true) {
          string firstKey = string.Format(StringCache.GetString586(), index);
          string secondKey = string.Format(StringCache.GetString587(), index++);
          string[] pair = new string[2] { j(firstKey), j(secondKey) };
          pairs.Add(pair);
        }
      } catch (SettingNotFoundException) {

      }
      return pairs;
    }

    /// <summary>
    /// Same shape as WriteStringPairList, including the RemoveSetting calls at index n and the
    /// shared try around them.
    /// </summary>
    public void WriteSecondStringPairList(List<string[]> pairs) {
      int index = 0;
      foreach (string[] pair in pairs) {
        string firstKey = string.Format(StringCache.GetString586(), index);
        string secondKey = string.Format(StringCache.GetString587(), index++);
        A(firstKey, pair[0]);
        A(secondKey, pair[1]);
      }
      string firstEndKey = string.Format(StringCache.GetString586(), index);
      string secondEndKey = string.Format(StringCache.GetString587(), index++);
      try {
        RemoveSetting(firstEndKey);
        RemoveSetting(secondEndKey);
      } catch (SettingNotFoundException) {

      }
    }

    /// <summary>
    /// Appends values from keys 0, 1 and so on until j throws SettingNotFoundException. An empty
    /// store returns an empty list, and other exceptions reach the caller.
    /// </summary>
    public List<string> ReadStringList() {
      List<string> list = new List<string>();
      try {
        int index = 0;
        while (true) {
          list.Add(j(string.Format(StringCache.GetString588(), index++)));
        }
      } catch (SettingNotFoundException) {

      }
      return list;
    }

    /// <summary>
    /// Writes items at indexes 0 to n-1, then calls RemoveSetting on the key at index n, where
    /// ReadStringList would probe next.
    /// </summary>
    public void WriteStringList(List<string> list) {
      int index = 0;
      foreach (string item in list) {
        string key = string.Format(StringCache.GetString588(), index++);
        A(key, item);
      }
      string endKey = string.Format(StringCache.GetString588(), index++);
      try {
        RemoveSetting(endKey);
      } catch (SettingNotFoundException) {

      }
    }

    public string ReadAdServer() {
      try {
        return j(StringCache.GetString589());
      } catch {
        return StringCache.GetString590();
      }
    }
    public void WriteAdServer(string y) {
      A(StringCache.GetString589(), y);
    }

    public string ReadAdUserName() {
      try {
        return j(StringCache.GetString591());
      } catch {
        return StringCache.GetString592();
      }
    }
    public void WriteAdUserName(string y) {
      A(StringCache.GetString591(), y);
    }

    /// <summary>
    /// The stored text goes through TextCodec.Decode. Any failure, including text Decode rejects,
    /// returns GetString594's value instead of throwing. WriteAdPassword stores TextCodec.Encode(y,
    /// true), so the two methods are meant to be used as a pair.
    /// </summary>
    public string ReadAdPassword() {
      try {
        return TextCodec.Decode(j(StringCache.GetString593()));
      } catch {
        return StringCache.GetString594();
      }
    }
    public void WriteAdPassword(string y) {
      A(StringCache.GetString593(), TextCodec.Encode(y, true));
    }


    /// <summary>
    /// Falls back to 30 when the key can't be read or parsed.
    /// </summary>
    public int ReadSyncInterval() {
      try {
        return int.Parse(j(StringCache.GetString595()));
      } catch {
        return DefaultSyncIntervalMinutes;
      }
    }
    public void WriteSyncInterval(int y) {
      A(StringCache.GetString595(), y.ToString());
    }

    /// <summary>
    /// Falls back to true, so a store without this key reads as configured.
    /// </summary>
    public bool ReadAdConfigured() {
      try {
        return bool.Parse(j(StringCache.GetString596()));
      } catch {
        return true;
      }
    }
    public void WriteAdConfigured(bool y) {
      A(StringCache.GetString596(), y.ToString());
    }

    public string ReadSyncKeyField() {
      try {
        return j(StringCache.GetString597());
      } catch {
        return StringCache.ae();
      }
    }
    public void WriteSyncKeyField(string y) {
      A(StringCache.GetString597(), y);
    }

    /// <summary>
    /// Falls back to true.
    /// </summary>
    public bool ReadMissingCardWarning() {
      try {
        return bool.Parse(j(StringCache.GetString598()));
      } catch {
        return true;
      }
    }
    public void WriteMissingCardWarning(bool y) {
      A(StringCache.GetString598(), y.ToString());
    }

    public string ReadMarkerField() {
      try {
        return j(StringCache.GetString599());
      } catch {
        return StringCache.ag();
      }
    }
    public void WriteMarkerField(string y) {
      A(StringCache.GetString599(), y);
    }

    /// <summary>
    /// A missing key reads as bV(), and WriteCardNumberAttribute stores bV() for null or whitespace
    /// input. A blank write and an absent key therefore read back the same. The PIN, licence plate
    /// and caller ID attributes follow the same rule.
    /// </summary>
    public string ReadCardNumberAttribute() {
      try {
        return j(StringCache.GetString600());
      } catch {
        return StringCache.bV();
      }
    }
    public void WriteCardNumberAttribute(string y) {
      if (string.IsNullOrWhiteSpace(y)) {
        y = StringCache.bV();
      }
      A(StringCache.GetString600(), y);
    }

    public string ReadPinAttribute() {
      try {
        return j(StringCache.GetString601());
      } catch {
        return StringCache.bV();
      }
    }
    public void WritePinAttribute(string y) {
      if (string.IsNullOrWhiteSpace(y)) {
        y = StringCache.bV();
      }
      A(StringCache.GetString601(), y);
    }

    public string ReadLicensePlateAttribute() {
      try {
        return j(StringCache.GetString602());
      } catch {
        return StringCache.bV();
      }
    }
    public void WriteLicensePlateAttribute(string y) {
      if (string.IsNullOrWhiteSpace(y)) {
        y = StringCache.bV();
      }
      A(StringCache.GetString602(), y);
    }

    public string ReadCallerIdAttribute() {
      try {
        // Returns bV() whenever ReadSyncCardsToAd is true, ignoring whatever caller ID attribute
        // is stored.
        if (ReadSyncCardsToAd()) {
          return StringCache.bV();
        }
        return j(StringCache.GetString603());
      } catch {
        return StringCache.bV();
      }
    }
    public void WriteCallerIdAttribute(string y) {
      if (string.IsNullOrWhiteSpace(y)) {
        y = StringCache.bV();
      }
      A(StringCache.GetString603(), y);
    }
    /// <summary>
    /// Falls back to true. ReadSyncCardsToAd and WriteSyncCardsToAd both depend on this value.
    /// </summary>
    public bool ReadCardExpectMifare() {
      try {
        return bool.Parse(j(StringCache.GetString604()));
      } catch {
        return true;
      }
    }
    public void WriteCardExpectMifare(bool y) {
      A(StringCache.GetString604(), y.ToString());
    }

    /// <summary>
    /// Falls back to true; the byte-swapped flag below falls back to false.
    /// </summary>
    public bool ReadCardExpectHex() {
      try {
        return bool.Parse(j(StringCache.GetString605()));
      } catch {
        return true;
      }
    }
    public void WriteCardExpectHex(bool y) {
      A(StringCache.GetString605(), y.ToString());
    }

    public bool ReadCardExpectBytesSwapped() {
      try {
        return bool.Parse(j(StringCache.GetString606()));
      } catch {
        return false;
      }
    }
    public void WriteCardExpectBytesSwapped(bool y) {
      A(StringCache.GetString606(), y.ToString());
    }

    public bool ReadDefaultsToNoDepartment() {
      try {
        return bool.Parse(j(StringCache.GetString607()));
      } catch {
        return false;
      }
    }

    /// <summary>
    /// Falls back to true.
    /// </summary>
    public bool ReadGroupsToDepartments() {
      try {
        return bool.Parse(j(StringCache.GetString608()));
      } catch {
        return true;
      }
    }
    public void WriteGroupsToDepartments(bool y) {
      A(StringCache.GetString608(), y.ToString());
    }

    public string ReadDepartmentAttribute() {
      try {
        return j(StringCache.GetString609());
      } catch {
        return StringCache.M();
      }
    }
    public void WriteDepartmentAttribute(string y) {
      // Calling ToString on a string returns the same string. A null y throws
      // NullReferenceException before A is called.
      A(StringCache.GetString609(), y.ToString());
    }

    /// <summary>
    /// Reads one key and splits it with SplitList. Any failure reads as SplitList(StringCache.M())
    /// instead.
    /// </summary>
    public List<string> ReadFailoverServers() {
      try {
        return SplitList(j(StringCache.GetString610()));
      } catch {
        return SplitList(StringCache.M());
      }
    }
    public void WriteFailoverServers(List<string> y) {
      // A null list stores StringCache.M(). Otherwise the items are joined with StringCache.Bw()
      // as the separator, while ReadFailoverServers splits the stored text on ','.
      if (y == null) {
        A(StringCache.GetString610(), StringCache.M());
        return;
      }
      A(StringCache.GetString610(), string.Join(StringCache.Bw(), y));
    }

    /// <summary>
    /// short.Parse throws for values outside -32768 to 32767, so a stored "40000" reads as 32.
    /// </summary>
    public short ReadShortSetting() {
      try {
        return short.Parse(j(StringCache.GetString611()));
      } catch {
        return DefaultShortValue;
      }
    }
    public void WriteShortSetting(short y) {
      A(StringCache.GetString611(), y.ToString());
    }

    /// <summary>
    /// Falls back to 2 on a missing key, unparseable text or an out-of-range value.
    /// </summary>
    public short ReadSecondShortSetting() {
      try {
        return short.Parse(j(StringCache.GetString612()));
      } catch {
        return DefaultSecondShortValue;
      }
    }
    public void WriteSecondShortSetting(short y) {
      A(StringCache.GetString612(), y.ToString());
    }

    /// <summary>
    /// The alarm-user and anti-passback defaults, and the two matching ignore-field flags, all fall
    /// back to false.
    /// </summary>
    public bool ReadAlarmUserDefault() {
      try {
        return bool.Parse(j(StringCache.GetString613()));
      } catch {
        return false;
      }
    }

    public void WriteAlarmUserDefault(bool y) {
      A(StringCache.GetString613(), y.ToString());
    }

    public bool ReadAntiPassbackUserDefault() {
      try {
        return bool.Parse(j(StringCache.GetString614()));
      } catch {
        return false;
      }
    }

    public void WriteAntiPassbackUserDefault(bool y) {
      A(StringCache.GetString614(), y.ToString());
    }

    public bool ReadIgnoreAlarmUserField() {
      try {
        return bool.Parse(j(StringCache.GetString615()));
      } catch {
        return false;
      }
    }

    public void WriteIgnoreAlarmUserField(bool y) {
      A(StringCache.GetString615(), y.ToString());
    }

    public bool ReadIgnoreAntipassbackField() {
      try {
        return bool.Parse(j(StringCache.GetString616()));
      } catch {
        return false;
      }
    }

    public void WriteIgnoreAntipassbackField(bool y) {
      A(StringCache.GetString616(), y.ToString());
    }

    public bool ReadLeadingZeros() {
      try {
        return bool.Parse(j(StringCache.GetString617()));
      } catch {
        return false;
      }
    }

    public void WriteLeadingZeros(bool y) {
      A(StringCache.GetString617(), y.ToString());
    }

    public bool ReadIgnoreLostCards() {
      try {
        return bool.Parse(j(StringCache.GetString618()));
      } catch {
        return false;
      }
    }

    public void WriteIgnoreLostCards(bool y) {
      A(StringCache.GetString618(), y.ToString());
    }

    /// <summary>
    /// Logs the parsed value at info level on success, and a warning on any failure before
    /// returning false. Every call therefore adds one log line.
    /// </summary>
    public bool ReadIgnoreOtherCardTypes() {
      try {
        bool value = bool.Parse(j(StringCache.GetString619()));
        Log.InfoFormat(StringCache.GetString620(), value);
        return value;
      } catch {
        Log.Warn(StringCache.GetString621());
        return false;
      }
    }
    public void WriteIgnoreOtherCardTypes(bool y) {
      A(StringCache.GetString619(), y.ToString());
    }

    /// <summary>
    /// Falls back to 4 when the key can't be read or parsed.
    /// </summary>
    public int ReadRetryCount() {
      try {
        return int.Parse(j(StringCache.GetString622()));
      } catch {
        return DefaultRetryCount;
      }
    }

    /// <summary>
    /// Trims only the whole text, then splits on ','. Items aren't trimmed and empty items are
    /// kept, so "a, b,,c" gives "a", " b", "" and "c". Text that is empty or only whitespace gives
    /// an empty list.
    /// </summary>
    private List<string> SplitList(string text) {
      text = text.Trim();
      if (string.IsNullOrEmpty(text)) {
        return new List<string>();
      } else {
        return new List<string>(text.Split(new char[] { ',' }));
      }
    }
  }
}
