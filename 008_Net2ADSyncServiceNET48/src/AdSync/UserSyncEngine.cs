/*
 * Reconciles the user records held by the repository with users read from a directory, and can
 * write some stored values back to the directory. RunSync loads stored users, their cards, PINs
 * and photo hashes into in-memory indexes. ReconcileUser then takes one directory-derived user at
 * a time and adds, updates, reactivates or skips the matching stored user. CommitChanges deals
 * with synced stored users that no call handled, logs totals, prunes card conflicts and applies
 * personal access levels. Fields are compared by reflection over property names, and all card
 * operations share and must keep consistent the card-number index, the per-user card lists and
 * conflictingCards; RunSync must run first because the dictionaries it fills stay null until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using a;
using ADXS;
using AL_MergeHandling.DAOs;
using B;
using log4net;
using Net2ADSyncServer.DAO;
using Net2Base.DAO;
using StringTables;
using SyncException = App.Callbacks.SyncException;

namespace AdSync
{
    /// <summary>
    /// Settings are read once in the constructor. Users, cards, PINs and counters are reloaded on
    /// each RunSync, while the attribute length and type maps and conflictingCards persist for the
    /// life of the instance.
    /// </summary>
    public class UserSyncEngine
    {
        /// <summary>
        /// Card type for licence plates; addNet2Cards moves cards of this type into a user's plate
        /// list instead of its card list.
        /// </summary>
        private const CardType LicencePlateCardType = CardType.LicensePlate;
        /// <summary>
        /// Card type handled apart from ordinary cards: createStringForCardsOfUser leaves it out of
        /// the directory card string, and getNormalizedCardNumber gives it its own prefix.
        /// </summary>
        private const CardType PrefixedCardType = CardType.TelephoneNumber;

        private static readonly ILog log = LogManager.GetLogger(StringCache.GetString532());
        private UserRepository userRepository;
        private ADDirectoryConnector directoryConnector;
        /// <summary>
        /// Stored users keyed by sync-key value. ReconcileUser looks them up by sAMAccountName and
        /// CreateUserRecord adds under ADSyncValue, so a lookup only finds an entry when those
        /// values coincide.
        /// </summary>
        private Dictionary<string, Net2UserInfoEx> net2ADSyncDatabaseUsers;
        /// <summary>
        /// Stored cards per user ID, rebuilt each RunSync; StoreCard adds to it and
        /// removeCardAndEverywhere removes from it during the run.
        /// </summary>
        private Dictionary<int, List<PaxtonCard>> net2UserIdCardsDictionary;
        /// <summary>
        /// Card number to owner user ID, holding each card's raw number and, where it differs, its
        /// normalized number; checkForConflictingCards uses it to find cards that already belong to
        /// a user.
        /// </summary>
        private Dictionary<string, int> net2CardNumberUserIdDictionary;
        /// <summary>
        /// PIN to owning user ID. It stays empty when pinWatcherDisabled is set, and ReconcileUser
        /// adds the PINs of users it creates.
        /// </summary>
        private Dictionary<string, int> pinCodesWatcherDictionary;
        private string syncMarkerValue;
        private string syncKeyField;
        private string syncMarkerField;
        private string photoAttribute;
        private string cardAttribute;
        private string pinAttribute;
        private string plateAttribute;
        private string secondaryCardAttribute;
        /// <summary>
        /// Counters reset by each RunSync and reported by LogSummary at commit.
        /// </summary>
        private SyncCounters stats;
        private CardType newCardType;
        private bool photoSyncEnabled;
        private bool syncCardsToAd;
        /// <summary>
        /// Read from ReadIgnoreExpireDate; when false, InitializeFieldSets compares the
        /// GetString397/398 field pair and keeps their incoming values when copying.
        /// </summary>
        private bool compareSecondFieldPair;
        /// <summary>
        /// Read from ReadIgnoreUsersDepartment; when false, the GetString395/396 pair is compared
        /// and its incoming values are kept, and ApplyInactiveRules counts department moves.
        /// </summary>
        private bool compareFirstFieldPair;
        private bool cardAttributeSet;
        private bool pinAttributeSet;
        private bool plateAttributeSet;
        private bool secondaryCardAttributeSet;
        private bool keepNet2AccessLevel;
        private bool keepNet2PinCode;
        private bool personalAccessLevelEnabled;
        /// <summary>
        /// Set from repository.IsDatabaseAvailable(); when true, RunSync loads no PINs and
        /// ReconcileUser does no PIN collision handling.
        /// </summary>
        private bool pinWatcherDisabled;
        /// <summary>
        /// When set, a failed save in SaveUserRecord for a user that passes IsDeviceValid only
        /// produces a warning instead of RequireDeviceExists plus a second write.
        /// </summary>
        private bool keepConflictingUsers;
        /// <summary>
        /// Normalized card numbers that failed to store or are owned by another user. Entries
        /// outlive a run and cause the number to be refused; CardRetryCounter and
        /// removeUnrepeatedConflictingCards decide when an entry drops out.
        /// </summary>
        private Dictionary<string, CardRetryCounter> conflictingCards;
        /// <summary>
        /// Field key to the header text shown in difference messages from FieldsMatch.
        /// </summary>
        private Dictionary<string, string> net2FieldAttributeHeaderMapping;
        /// <summary>
        /// Property names that CopyProperties skips, so the incoming value of these properties is
        /// kept when the other stored values are copied onto the incoming record.
        /// </summary>
        private HashSet<string> net2FieldsExcludedFromComparison;
        /// <summary>
        /// Photo hashes that addNewUser and PhotoMatches treat as "do not sync this photo".
        /// </summary>
        private List<string> activePhotoSumsList;
        /// <summary>
        /// Field keys that FieldsMatch compares; a key may join several property names with ';',
        /// and the value says whether the comparison is case-sensitive.
        /// </summary>
        private Dictionary<string, bool> fieldsConsidered;
        /// <summary>
        /// Directory attribute name to its maximum length, filled on the first RunSync only; 0
        /// disables truncation in truncateValueStringIfExceedsLength.
        /// </summary>
        private Dictionary<string, int> attributeFieldLengthsDictionary;
        /// <summary>
        /// Directory attribute name to the type its values are converted to before writing, filled
        /// on the first RunSync only.
        /// </summary>
        private Dictionary<string, Type> attributeFieldTypesDictionary;
        private bool normalizeCardNumbers;
        private bool loadExtendedCards;
        private bool ignoreOtherCardTypes;
        private bool keepForeignPlates;
        private bool antiPassbackSetEnabled;
        private bool alarmSetEnabled;
        /// <summary>
        /// What happens to users whose incoming record is inactive: Unset removes or skips them,
        /// Secondary reactivates them, Primary reactivates them in a set department at access level
        /// 0.
        /// </summary>
        private MergeStatus inactiveUserAction;
        /// <summary>
        /// What happens at commit to synced stored users no directory user matched: Hidden removes
        /// them, Shown resets them to a department at access level 0.
        /// </summary>
        private Visibility unsyncedUserAction;
        private PersonalAccessManager accessManager;
        private string newAccessLevelName;
        /// <summary>
        /// Target department for the Primary inactive mode; -1 in every other mode.
        /// </summary>
        private int newDepartmentId;
        private string newDepartmentName;
        /// <summary>
        /// Target department for the Shown unsynced mode; -1 in every other mode.
        /// </summary>
        private int resetDepartmentId;
        private string resetDepartmentName;

        public UserSyncEngine(UserRepository repository, ADDirectoryConnector connector, AdSyncSettings settings, PersonalAccessManager personalAccessManager)
        {
            newDepartmentName = StringCache.GetString375();
            resetDepartmentName = StringCache.GetString376();
            userRepository = repository;
            directoryConnector = connector;
            accessManager = personalAccessManager;
            stats = new SyncCounters();
            // The configured card type to keep; addNet2Cards treats default(CardType) as "keep any
            // type" when cards are synced to the directory.
            newCardType = (CardType)settings.ReadIntSettingTwo();
            syncMarkerValue = StringCache.GetString181();
            // Personal access levels apply only when the setting is on and the access mode is
            // Personal; both CreateUserRecord and SaveUserRecord branch on this.
            personalAccessLevelEnabled = settings.ReadUseIndividualAccessLevels() && settings.ReadAccessMode() == AccessMode.Personal;
            syncMarkerField = settings.ReadMarkerField();
            syncKeyField = settings.ReadSyncKeyField();
            photoAttribute = settings.ReadPhotoAttribute();
            compareSecondFieldPair = settings.ReadIgnoreExpireDate();
            // The alarm field counts as enabled either by setting or when it appears as a linked
            // outgoing field; InitializeFieldSets and CopyProperties both read this flag, and the
            // anti-passback flag below works the same way.
            alarmSetEnabled = settings.ReadIgnoreAlarmUserField() || IsLinkedNet2Field(StringCache.GetString377());
            antiPassbackSetEnabled = settings.ReadIgnoreAntipassbackField() || IsLinkedNet2Field(StringCache.GetString378());
            keepConflictingUsers = settings.ReadIgnoreTempAccessLevels();
            cardAttribute = settings.ReadCardNumberAttribute();
            pinAttribute = settings.ReadPinAttribute();
            plateAttribute = settings.ReadLicensePlateAttribute();
            secondaryCardAttribute = settings.ReadCallerIdAttribute();
            // An attribute counts as configured when its name differs from the GetString198 value;
            // all card, PIN, plate and secondary-card branches depend on these four flags.
            cardAttributeSet = !StringCache.GetString198().Equals(cardAttribute);
            pinAttributeSet = !StringCache.GetString198().Equals(pinAttribute);
            plateAttributeSet = !StringCache.GetString198().Equals(plateAttribute);
            secondaryCardAttributeSet = !StringCache.GetString198().Equals(secondaryCardAttribute);
            syncCardsToAd = settings.ReadSyncCardsToAd();
            // Card numbers are normalized only when cards flow to the directory and the
            // leading-zeros setting is on.
            normalizeCardNumbers = syncCardsToAd && settings.ReadLeadingZeros();
            loadExtendedCards = settings.ReadIgnoreLostCards();
            // Filtering other card types applies only when cards are not synced to the directory;
            // addNet2Cards tests it before the sync-to-directory branch.
            ignoreOtherCardTypes = !syncCardsToAd && settings.ReadIgnoreOtherCardTypes();
            keepForeignPlates = settings.ReadAllowLicencePlateSharing();
            photoSyncEnabled = settings.ReadSyncPhotos();
            keepNet2AccessLevel = settings.ReadSyncAccessLevelsOnce();
            keepNet2PinCode = settings.ReadSyncPinOnce();
            pinWatcherDisabled = repository.IsDatabaseAvailable();
            inactiveUserAction = settings.ReadDisabledUserHandling();
            unsyncedUserAction = settings.ReadNotPresentUserHandling();
            activePhotoSumsList = settings.ReadStringList();
            compareFirstFieldPair = settings.ReadIgnoreUsersDepartment();
            // Created here, not in RunSync, so conflicts found in one run still block those
            // numbers in the next.
            conflictingCards = new Dictionary<string, CardRetryCounter>();
            net2FieldAttributeHeaderMapping = repository.LoadFieldTranslations();
            // The department is resolved, and created if absent, only for the mode that needs it;
            // SkipInactiveNewUser resolves it again for each new inactive user.
            if (inactiveUserAction == MergeStatus.Primary)
            {
                newDepartmentName = settings.ReadBarredDisabledDepartment();
                newDepartmentId = repository.GetOrCreateDepartmentId(newDepartmentName);
            }
            else
                newDepartmentId = -1;
            if (unsyncedUserAction == Visibility.Shown)
            {
                resetDepartmentName = settings.ReadBarredNotPresentDepartment();
                resetDepartmentId = userRepository.GetOrCreateDepartmentId(resetDepartmentName);
            }
            else
                resetDepartmentId = -1;
            // Name shown with access level ID 0, used wherever a user is forced to level 0.
            newAccessLevelName = repository.GetCardNumber(0);
            // Runs last because it reads syncKeyField, syncMarkerField and the flags set above.
            InitializeFieldSets();
        }

        /// <summary>
        /// Builds the two field tables from the settings: which properties FieldsMatch compares
        /// (and with what case rule), and which properties CopyProperties leaves as their incoming
        /// value. Property names that are compared here are, in most cases, also added to the skip
        /// set, so a detected difference is kept when the record is saved.
        /// </summary>
        private void InitializeFieldSets()
        {
            // Base skip set; it includes the sync key and marker fields so copying never
            // overwrites them on the incoming record.
            net2FieldsExcludedFromComparison = new HashSet<string>()
            {
                StringCache.GetString379(),
                StringCache.GetString380(),
                StringCache.GetString381(),
                StringCache.GetString382(),
                StringCache.GetString383(),
                StringCache.GetString384(),
                StringCache.GetString385(),
                StringCache.GetString386(),
                StringCache.GetString387(),
                StringCache.GetString388(),
                StringCache.GetString389(),
                StringCache.GetString390(),
                StringCache.GetString391(),
                StringCache.GetString392(),
                StringCache.GetString393(),
                StringCache.GetString394(),
                syncKeyField,
                syncMarkerField
            };
            fieldsConsidered = new Dictionary<string, bool>();
            // GetString393 is both skipped by copying and compared, so a difference there is
            // detected and the incoming value is saved.
            fieldsConsidered.Add(StringCache.GetString393(), true);
            // Alarm and anti-passback are compared only when their enabled flags are off.
            if (!alarmSetEnabled)
                fieldsConsidered.Add(StringCache.GetString377(), true);
            if (!antiPassbackSetEnabled)
                fieldsConsidered.Add(StringCache.GetString378(), true);
            // Without personal access levels the two access-level fields are compared directly;
            // with them, FieldsMatch checks access through accessManager instead.
            if (!personalAccessLevelEnabled)
            {
                fieldsConsidered.Add(StringCache.GetString380(), true);
                fieldsConsidered.Add(StringCache.GetString381(), true);
            }
            if (!compareFirstFieldPair)
            {
                net2FieldsExcludedFromComparison.UnionWith(new HashSet<string>()
                {
                    StringCache.GetString395(),
                    StringCache.GetString396()
                });
                // The second field of this pair is compared case-insensitively (false), and
                // FieldsMatch also treats apostrophes and backticks in it as equal.
                fieldsConsidered.Add(StringCache.GetString395(), true);
                fieldsConsidered.Add(StringCache.GetString396(), false);
            }
            if (!compareSecondFieldPair)
            {
                net2FieldsExcludedFromComparison.UnionWith(new HashSet<string>()
                {
                    StringCache.GetString397(),
                    StringCache.GetString398()
                });
                fieldsConsidered.Add(StringCache.GetString397(), true);
                fieldsConsidered.Add(StringCache.GetString398(), true);
            }
            // The GetString399 field is kept as incoming whenever a card or PIN attribute is set,
            // but compared only when cards are not pushed to the directory.
            if (cardAttributeSet || pinAttributeSet)
            {
                net2FieldsExcludedFromComparison.Add(StringCache.GetString399());
                if (!syncCardsToAd)
                    fieldsConsidered.Add(StringCache.GetString399(), true);
            }
            // Each incoming link names its target properties in element 1, separated by ';'; every
            // such property is kept as incoming and compared case-sensitively, except alarm or
            // anti-passback when their enabled flags are set.
            foreach (string[] linkedAdToNet2Field in Net2UserInfoEx.LinkedADToNet2Fields)
            {
                foreach (string key in linkedAdToNet2Field[1].Split(new char[] { ';' }))
                {
                    if (!StringCache.GetString377().Equals(key) || !alarmSetEnabled)
                    {
                        if (!StringCache.GetString378().Equals(key) || !antiPassbackSetEnabled)
                        {
                            if (!net2FieldsExcludedFromComparison.Contains(key))
                                net2FieldsExcludedFromComparison.Add(key);
                            if (!fieldsConsidered.ContainsKey(key))
                                fieldsConsidered.Add(key, true);
                        }
                    }
                }
            }
            // Outgoing links add element 0 as a compared key unless an earlier step already added
            // it, so an existing case rule is not overwritten.
            foreach (string[] linkedNet2ToAdField in Net2UserInfoEx.LinkedNet2ToAdFields)
            {
                if (!fieldsConsidered.ContainsKey(linkedNet2ToAdField[0]))
                    fieldsConsidered.Add(linkedNet2ToAdField[0], true);
            }
        }

        /// <summary>
        /// Prepares one sync pass: loads all stored cards, indexes them by number, loads PINs and
        /// users, attaches cards and photo hashes to users and resets the counters. It must run
        /// before any ReconcileUser or CommitChanges call of the pass.
        /// </summary>
        public void RunSync()
        {
            // Attribute lengths and types come from the directory connector once and are reused by
            // later passes.
            if (attributeFieldLengthsDictionary == null)
                attributeFieldLengthsDictionary = fillAttributeFieldLengthsDictionary();
            if (attributeFieldTypesDictionary == null)
                attributeFieldTypesDictionary = fillAttributeFieldTypesDictionary();
            net2UserIdCardsDictionary = userRepository.LoadAllCards(normalizeCardNumbers, loadExtendedCards);
            // Built from the freshly loaded cards, so it reflects the repository at the start of
            // the pass.
            net2CardNumberUserIdDictionary = createNet2CardToUserIdDictionary();
            if (pinWatcherDisabled)
                pinCodesWatcherDictionary = new Dictionary<string, int>();
            else
                pinCodesWatcherDictionary = userRepository.LoadUserPincodes();
            // Each known conflict starts the pass at 0 hits; an entry must be hit at least twice
            // in this pass to survive removeUnrepeatedConflictingCards at commit.
            foreach (KeyValuePair<string, CardRetryCounter> conflictingCard in conflictingCards)
                conflictingCard.Value.Occurrences = 0;
            net2ADSyncDatabaseUsers = userRepository.LoadUsersByKey(syncKeyField, syncMarkerField, syncMarkerValue, photoSyncEnabled, true);
            // Runs after both the card load and the user load, since it copies cards from one into
            // the other.
            fillCardsOfUsers();
            // Photo hashes can only be attached once users are loaded.
            if (photoSyncEnabled)
                FillActiveDiscoveryPhotoList();
            // Reset after loading so that only changes made by this pass are counted.
            stats.ResetCounters();
            LogLoadedUsers();
        }

        /// <summary>
        /// Logs how many stored users were loaded, with optional fragments for inactive users and
        /// users already in a default department.
        /// </summary>
        private void LogLoadedUsers()
        {
            int inactiveUsers;
            int defaultDepartmentUsers = 0;
            inactiveUsers = net2ADSyncDatabaseUsers.Values.Count(user => !user.Active);
            // Default-department users are counted only in modes that use such a department;
            // otherwise the ID is -1.
            if (inactiveUserAction == MergeStatus.Primary || unsyncedUserAction == Visibility.Shown)
                defaultDepartmentUsers = net2ADSyncDatabaseUsers.Values.Count(IsInDefaultDepartment);
            // Each fragment picks a plural format, a singular text or GetStringM, e.g. 3 inactive
            // users give the GetString402 format filled with 3, 1 gives GetString401, 0 gives
            // GetStringM.
            AppLog.Write(string.Format(StringCache.GetString400(), new object[]
            {
                net2ADSyncDatabaseUsers.Count,
                inactiveUsers > 1 ? string.Format(StringCache.GetString402(), inactiveUsers) : inactiveUsers == 1 ? StringCache.GetString401() : StringCache.GetStringM(),
                defaultDepartmentUsers > 0 && inactiveUsers > 0 ? StringCache.GetString404() : defaultDepartmentUsers > 0 ? StringCache.GetString403() : StringCache.GetStringM(),
                defaultDepartmentUsers > 1 ? string.Format(StringCache.GetString406(), defaultDepartmentUsers) : defaultDepartmentUsers == 1 ? StringCache.GetString405() : StringCache.GetStringM()
            }), LogLevel.Detailed);
        }

        /// <summary>
        /// Reconciles one directory-derived user (net2User) with the stored user found under its
        /// sAMAccountName: creates it if absent, updates it if synced, or leaves it alone if the
        /// stored user is not marked synced. Returns false only when adding or updating fails;
        /// skipped users return true.
        /// </summary>
        public bool ReconcileUser(ADUserInfo adUserInfo, Net2UserInfoEx net2User)
        {
            string displayName = adUserInfo.sAMAccountName;
            Net2UserInfoEx net2UserInfoEx = getNet2UserInfoEx(displayName);
            int pinCodeUserId = -1;
            // Finds which stored user, if any, already holds the incoming PIN.
            if (!pinWatcherDisabled && !string.IsNullOrWhiteSpace(net2User.PinCode) && pinCodesWatcherDictionary.ContainsKey(net2User.PinCode))
                pinCodeUserId = pinCodesWatcherDictionary[net2User.PinCode];
            bool flag = true;
            if (net2UserInfoEx == null)
            {
                // A new user holds no PIN yet, so any existing holder means a collision and the
                // PIN is replaced with the GetStringM value.
                if (pinCodeUserId != -1)
                {
                    ErrorReporter.Warn(StringCache.GetString407(), new object[] { net2User.FullUserString });
                    net2User.PinCode = StringCache.GetStringM();
                }
                // SkipInactiveNewUser may also change the record, e.g. set Active and a default
                // department, before it is created.
                if (!net2User.Active && SkipInactiveNewUser(net2User))
                    return true;
                // A record with neither name gets a placeholder surname before creation.
                if (string.IsNullOrWhiteSpace(net2User.FirstName) && string.IsNullOrWhiteSpace(net2User.Surname))
                {
                    ErrorReporter.Warn(StringCache.GetString408(), new object[] { net2User });
                    net2User.Surname = StringCache.GetString409();
                }
                flag = addNewUser(net2User);
                // Registering the new PIN lets later users in the same pass detect a collision
                // with it.
                if (!pinWatcherDisabled && !string.IsNullOrWhiteSpace(net2User.PinCode) && !pinCodesWatcherDictionary.ContainsKey(net2User.PinCode))
                    pinCodesWatcherDictionary.Add(net2User.PinCode, net2User.UserId);
            }
            else if (net2UserInfoEx.IsSynced)
            {
                // Missing names fall back to the stored names, then to a placeholder surname when
                // those are empty too.
                if (string.IsNullOrWhiteSpace(net2User.FirstName) && string.IsNullOrWhiteSpace(net2User.Surname))
                {
                    ErrorReporter.Warn(StringCache.GetString410(), new object[] { net2UserInfoEx });
                    net2User.FirstName = net2UserInfoEx.FirstName;
                    net2User.Surname = net2UserInfoEx.Surname;
                    if (string.IsNullOrWhiteSpace(net2User.FirstName) && string.IsNullOrWhiteSpace(net2User.Surname))
                        net2User.Surname = StringCache.GetString411();
                }
                // Only a PIN held by a different user is a collision; the user's own current PIN
                // is allowed.
                if (pinCodeUserId != -1 && pinCodeUserId != net2UserInfoEx.UserId)
                {
                    ErrorReporter.Warn(StringCache.GetString412(), new object[] { net2User.FullUserString });
                    net2User.PinCode = StringCache.GetStringM();
                }
                flag = updateUser(net2UserInfoEx, net2User);
            }
            else
            {
                // The stored user exists but is not marked synced, so nothing is written; IsSynced
                // is cleared on the incoming record and true is returned.
                ErrorReporter.Warn(StringCache.GetString413(), new object[] { net2UserInfoEx.FullUserString });
                net2User.IsSynced = false;
            }
            return flag;
        }

        /// <summary>
        /// Applies the inactive-user mode to a user about to be created and returns true when the
        /// user must not be created. Secondary reactivates it; Primary reactivates it in the
        /// configured department at access level 0; Unset skips it; any other mode returns false
        /// with the user still inactive.
        /// </summary>
        private bool SkipInactiveNewUser(Net2UserInfoEx net2User)
        {
            if (inactiveUserAction == MergeStatus.Secondary)
            {
                net2User.Active = true;
            }
            else if (inactiveUserAction == MergeStatus.Primary)
            {
                // Resolved per user, so a department deleted since the constructor ran is created
                // again.
                newDepartmentId = userRepository.GetOrCreateDepartmentId(newDepartmentName);
                net2User.AccessLevelId = 0;
                net2User.AccessLevelName = newAccessLevelName;
                net2User.DepartmentId = newDepartmentId;
                net2User.DepartmentName = newDepartmentName;
                net2User.Active = true;
                // In personal mode CreateUserRecord takes the access level from
                // DeterminedPersonalAccessLevel, so level 0 has to be set there too.
                if (personalAccessLevelEnabled)
                {
                    net2User.DeterminedPersonalAccessLevel = new AccessLevel()
                    {
                        AccessLevelId = 0,
                        AccessLevelName = newAccessLevelName
                    };
                }
            }
            else if (inactiveUserAction == MergeStatus.Unset)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps every outgoing linked attribute to a value type, defaulting to string before the
        /// connector fills in the real types. Dictionary.Add throws if two links name the same
        /// attribute.
        /// </summary>
        private Dictionary<string, Type> fillAttributeFieldTypesDictionary()
        {
            Dictionary<string, Type> dictionary = new Dictionary<string, Type>();
            foreach (string[] linkedNet2ToAdField in Net2UserInfoEx.LinkedNet2ToAdFields)
                dictionary.Add(linkedNet2ToAdField[1], typeof(string));
            directoryConnector.ApplyAttributeTypes(dictionary);
            return dictionary;
        }

        /// <summary>
        /// Maps every outgoing linked attribute to a maximum length, starting at 0 before the
        /// connector fills in the known lengths.
        /// </summary>
        private Dictionary<string, int> fillAttributeFieldLengthsDictionary()
        {
            Dictionary<string, int> dictionary = new Dictionary<string, int>();
            foreach (string[] linkedNet2ToAdField in Net2UserInfoEx.LinkedNet2ToAdFields)
                dictionary.Add(linkedNet2ToAdField[1], 0);
            directoryConnector.GetADFieldLengths(dictionary);
            return dictionary;
        }

        /// <summary>
        /// Attaches stored image hashes to loaded users; hashes for keys not in the loaded set are
        /// ignored.
        /// </summary>
        private void FillActiveDiscoveryPhotoList()
        {
            foreach (KeyValuePair<string, string> activeDiscoveryPhoto in userRepository.LoadUserImageHashes(syncKeyField, syncMarkerField, syncMarkerValue))
            {
                if (net2ADSyncDatabaseUsers.ContainsKey(activeDiscoveryPhoto.Key))
                    net2ADSyncDatabaseUsers[activeDiscoveryPhoto.Key].ImageHash = activeDiscoveryPhoto.Value;
            }
        }

        /// <summary>
        /// Creates the stored user. In personal mode a determined level (ID &gt;= 0) is copied onto
        /// the record and CreateUser is used, otherwise UploadUser; the user is then added to the
        /// loaded set and given its personal level. Outside personal mode only CreateUser runs.
        /// </summary>
        private void CreateUserRecord(Net2UserInfoEx net2User, bool isImageHashUsed)
        {
            if (personalAccessLevelEnabled)
            {
                // DeterminedPersonalAccessLevel must be non-null here in personal mode; a negative
                // ID means no level was determined.
                if (net2User.DeterminedPersonalAccessLevel.AccessLevelId >= 0)
                {
                    net2User.AccessLevelName = net2User.DeterminedPersonalAccessLevel.AccessLevelName;
                    net2User.AccessLevelId = net2User.DeterminedPersonalAccessLevel.AccessLevelId;
                    log.InfoFormat(StringCache.GetString414(), net2User.AccessLevelName, net2User.AccessLevelId, net2User.FullUserString);
                    userRepository.CreateUser(net2User, isImageHashUsed);
                }
                else
                    userRepository.UploadUser(net2User, isImageHashUsed);
                // Dictionary.Add throws if a user with the same ADSyncValue is already loaded; the
                // entry makes the new user visible to ApplyAccessLevels at commit.
                net2ADSyncDatabaseUsers.Add(net2User.ADSyncValue, net2User);
                accessManager.AssignAccessLevel(net2User.UserId, net2User.DeterminedPersonalAccessLevel);
                return;
            }
            userRepository.CreateUser(net2User, isImageHashUsed);
        }

        /// <summary>
        /// Creates a new stored user, writes its sync marker, then stores its cards and plates
        /// unless cards flow to the directory. Returns false if a SyncException occurs; other
        /// exceptions propagate to the caller.
        /// </summary>
        private bool addNewUser(Net2UserInfoEx net2User)
        {
            try
            {
                // When cards and PINs flow to the directory, the directory does not set the PIN of
                // a new user.
                if (syncCardsToAd)
                    net2User.PinCode = null;
                stats.UsersAdded++;
                // Marks the user handled so checkIfMatchesWereFound does not treat it as
                // unmatched.
                net2User.IsHandled = true;
                // A photo whose hash is in the ignore list is not stored and no photo marker is
                // written; only a warning is logged.
                if (activePhotoSumsList.Count > 0 && activePhotoSumsList.Contains(net2User.PhotoMD5Sum))
                {
                    CreateUserRecord(net2User, false);
                    ErrorReporter.Warn(StringCache.GetString415(), new object[] { net2User.FullUserString });
                }
                else
                {
                    CreateUserRecord(net2User, photoSyncEnabled);
                    WriteSyncMarker(net2User);
                }
                ErrorReporter.Info(StringCache.GetString416(), new object[] { net2User.FullUserString });
                // Counts new users at access level 0 in the Primary mode as default-department
                // users.
                if (net2User.AccessLevelId == 0 && inactiveUserAction == MergeStatus.Primary)
                    stats.DefaultDepartmentUsers++;
                // Cards are stored only when a card or secondary-card attribute is configured;
                // plates below only need cards not to flow to the directory.
                if (cardAttributeSet || secondaryCardAttributeSet)
                {
                    if (!syncCardsToAd)
                        insertNewUserCards(net2User);
                }
                if (!syncCardsToAd)
                    insertNewUserLicencePlate(net2User);
                return true;
            }
            catch (SyncException ex)
            {
                ErrorReporter.Error(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes an existing user. In personal mode a determined level (ID &gt;= 0) is copied onto
        /// the record and UpdateUser is used, otherwise AddUser; outside personal mode it always
        /// uses UpdateUser. logAccessLevel only controls the level log line.
        /// </summary>
        private void SaveUserRecord(Net2UserInfoEx net2User, bool isImageHashUsed, bool logAccessLevel = true)
        {
            try
            {
                if (personalAccessLevelEnabled)
                {
                    if (net2User.DeterminedPersonalAccessLevel.AccessLevelId >= 0)
                    {
                        net2User.AccessLevelId = net2User.DeterminedPersonalAccessLevel.AccessLevelId;
                        net2User.AccessLevelName = net2User.DeterminedPersonalAccessLevel.AccessLevelName;
                        if (logAccessLevel)
                            log.InfoFormat(StringCache.GetString417(), net2User.AccessLevelName, net2User.AccessLevelId, net2User.FullUserString);
                        userRepository.UpdateUser(net2User, isImageHashUsed);
                    }
                    else
                        userRepository.AddUser(net2User, isImageHashUsed);
                }
                else
                    userRepository.UpdateUser(net2User, isImageHashUsed);
            }
            catch (FatalSyncException)
            {
                // FatalSyncException passes through unchanged; updateUser turns it into a warning.
                throw;
            }
            catch (Exception ex)
            {
                // A failed write for a user that passes IsDeviceValid is either only warned about
                // or followed by RequireDeviceExists and one more write; a failure of that second
                // write propagates.
                if (userRepository.IsDeviceValid(net2User.UserId))
                {
                    if (keepConflictingUsers)
                    {
                        ErrorReporter.Warn(StringCache.GetString418() + net2User.GetFullName(true) + StringCache.GetString419());
                    }
                    else
                    {
                        userRepository.RequireDeviceExists(net2User.UserId);
                        ErrorReporter.Error(StringCache.GetString418() + net2User.GetFullName(true) + StringCache.GetString420());
                        if (personalAccessLevelEnabled)
                            userRepository.AddUser(net2User, isImageHashUsed);
                        else
                            userRepository.UpdateUser(net2User, isImageHashUsed);
                    }
                }
                else
                {
                    // For any other user the failure is logged with the user's name and the
                    // exception is rethrown.
                    log.Error(StringCache.GetString421() + net2User.GetFullName(true) + StringCache.GetString422() + ex.Message + StringCache.GetString357());
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes the photo sync marker, and with it saves the user; does nothing when photo sync
        /// is off. With no photo hash the marker is just syncMarkerValue; otherwise the user is
        /// saved first, the stored image hash read back, and the marker rebuilt from both hashes.
        /// </summary>
        private void WriteSyncMarker(Net2UserInfoEx net2User)
        {
            if (photoSyncEnabled)
            {
                if (string.IsNullOrEmpty(net2User.PhotoMD5Sum))
                {
                    net2User.SetValueByFieldName(syncMarkerValue, syncMarkerField, 50);
                    SaveUserRecord(net2User, photoSyncEnabled, true);
                    return;
                }
                // The first save stores the photo, so GetUserImageHash below returns the hash of
                // what was just stored.
                SaveUserRecord(net2User, photoSyncEnabled, true);
                string storedImageHash = userRepository.GetUserImageHash(net2User.UserId);
                // Marker = syncMarkerValue, the GetString367 separator, then CombineHashes of the
                // directory photo hash and the stored image hash; PhotoMatches rebuilds the same
                // combination to detect a change on either side.
                string markerValue = syncMarkerValue + StringCache.GetString367() + CombineHashes(net2User.PhotoMD5Sum, storedImageHash);
                net2User.SetValueByFieldName(markerValue, syncMarkerField, 50);
                // The second save writes only the new marker: the photo is not written again, and
                // the access-level line is not logged twice.
                SaveUserRecord(net2User, false, false);
            }
        }

        /// <summary>
        /// In sync-to-directory mode, writes the stored user's PIN, plates and cards to the
        /// directory when any of them differ from the directory values, and counts the updates only
        /// if the write succeeded. Returns the write result, or true when nothing differed.
        /// </summary>
        private bool SyncCardsToAd(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            bool result = true;
            // PIN change rules, e.g. stored "1234" and incoming null: present and different, so
            // changed; both null: not present, so unchanged; incoming equal to the GetStringM
            // cleared marker: always changed.
            bool pinCleared = StringCache.GetStringM().Equals(net2User.PinCode);
            bool pinPresent = !string.IsNullOrEmpty(net2UserInfoEx.PinCode) || net2User.PinCode != null;
            bool pinDiffers = net2UserInfoEx.PinCode != net2User.PinCode;
            bool pinChanged = pinCleared || pinPresent & pinDiffers;
            bool platesChanged = !PlatesMatch(net2UserInfoEx.LicencePlates, net2User.LicencePlates);
            // Card comparison is by number only; see compareBetweenCardsOfUsers.
            bool cardsChanged = !compareBetweenCardsOfUsers(net2UserInfoEx.Cards, net2User.Cards);
            if (cardsChanged | pinChanged | platesChanged)
            {
                // The stored record is the source: its values overwrite the directory attributes.
                result = WriteAdAttributes(net2UserInfoEx);
                if (result)
                {
                    // A PIN change counts as a card update when a card or PIN attribute is set,
                    // since the PIN may be written inside the card attribute string.
                    if (cardsChanged && cardAttributeSet || (cardAttributeSet || pinAttributeSet) & pinChanged)
                    {
                        ErrorReporter.Info(StringCache.GetString423(), new object[] { net2User.GetFullName(true) });
                        stats.AdCardUpdates++;
                    }
                    if (platesChanged)
                    {
                        ErrorReporter.Info(StringCache.GetString424(), new object[] { net2User.GetFullName(true) });
                        stats.AdPlateUpdates++;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// In directory-to-store mode, replaces stored cards and plates with the incoming ones when
        /// they differ. Each helper returns 1 for changes, 0 for none and -1 for failure; both run,
        /// and the result is false if either failed.
        /// </summary>
        private bool SyncCardsAndPlates(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            bool cardsSynced = true;
            bool platesSynced = true;
            if (!CardsMatch(net2UserInfoEx, net2User))
            {
                int cardResult = SyncCards(net2UserInfoEx, net2User);
                if (cardResult == 1)
                    LogConflictingCards(net2UserInfoEx, net2User);
                cardsSynced = cardResult >= 0;
            }
            if (!compareBetweenLicencePlatesOfUsers(net2UserInfoEx.LicencePlates, net2User.LicencePlates))
            {
                List<LicencePlateInfo> removedLicencePlates;
                List<LicencePlateInfo> addedLicencePlates;
                int plateResult = updateNet2LicencePlates(net2UserInfoEx, net2User, out removedLicencePlates, out addedLicencePlates);
                if (plateResult == 1)
                    LogPlateChanges(removedLicencePlates, addedLicencePlates, net2User.FullUserString);
                platesSynced = plateResult >= 0;
            }
            return cardsSynced & platesSynced;
        }

        /// <summary>
        /// Updates an existing stored user from an incoming record: applies inactive rules or
        /// keep-once overrides, writes linked fields to the directory and the merged record to the
        /// store when fields differ, refreshes the photo marker, then syncs cards and plates.
        /// Returns false on a failed directory write, card/plate failure or SyncException; a
        /// FatalSyncException yields a warning and true.
        /// </summary>
        private bool updateUser(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            bool result = true;
            try
            {
                // Every later write targets the stored user's ID.
                net2User.UserId = net2UserInfoEx.UserId;
                bool attributesUpdated = false;
                bool photoPending = false;
                // Both records are marked handled so commit does not treat the stored user as
                // unmatched.
                net2UserInfoEx.IsHandled = true;
                net2User.IsHandled = true;
                if (!net2User.Active)
                {
                    // A removed user needs no further processing.
                    if (ApplyInactiveRules(net2UserInfoEx, net2User))
                        return true;
                }
                else
                {
                    // Keep-once settings copy the stored access level and PIN onto the incoming
                    // record, so they never show up as differences.
                    if (keepNet2AccessLevel)
                    {
                        net2User.AccessLevelId = net2UserInfoEx.AccessLevelId;
                        net2User.AccessLevelName = net2UserInfoEx.AccessLevelName;
                    }
                    if (keepNet2PinCode)
                        net2User.PinCode = net2UserInfoEx.PinCode;
                }
                if (!FieldsMatch(net2UserInfoEx, net2User))
                {
                    // Linked values go to the directory first; if that write fails the store is
                    // not changed.
                    if (!updateLinkedNet2FieldsViaAdAttributes(net2UserInfoEx, net2User))
                        return false;
                    // Fills the incoming record with stored values for every property not kept as
                    // incoming, so the save below does not blank fields the directory does not
                    // supply.
                    CopyProperties(net2UserInfoEx, net2User);
                    // A PIN the directory no longer supplies is set to the cleared marker so the
                    // save removes it; in sync-to-directory mode the stored PIN is left alone.
                    if (!string.IsNullOrEmpty(net2UserInfoEx.PinCode) && net2User.PinCode == null && !syncCardsToAd)
                        net2User.PinCode = StringCache.GetStringM();
                    // With photo sync on, the save is left to WriteSyncMarker below, which saves
                    // the user itself.
                    if (photoSyncEnabled)
                        photoPending = true;
                    else
                        SaveUserRecord(net2User, photoSyncEnabled, true);
                    attributesUpdated = true;
                }
                if (photoPending || photoSyncEnabled && !PhotoMatches(net2UserInfoEx, net2User))
                {
                    WriteSyncMarker(net2User);
                    attributesUpdated = true;
                }
                // Counted once per user, however many kinds of change were written.
                if (attributesUpdated)
                    stats.UsersUpdated++;
                // Card and plate sync runs even when no fields changed, as long as any card-like
                // attribute is configured.
                if (cardAttributeSet || pinAttributeSet || plateAttributeSet || secondaryCardAttributeSet)
                {
                    if (syncCardsToAd)
                        result = SyncCardsToAd(net2UserInfoEx, net2User);
                    else
                        result = SyncCardsAndPlates(net2UserInfoEx, net2User);
                }
                return result;
            }
            catch (FatalSyncException ex)
            {
                ErrorReporter.Warn(ex.Message);
                return true;
            }
            catch (SyncException ex)
            {
                ErrorReporter.Error(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Logs one line per user listing each removed plate and each added plate with their suffix
        /// texts.
        /// </summary>
        private void LogPlateChanges(List<LicencePlateInfo> removedLicencePlates, List<LicencePlateInfo> addedLicencePlates, string net2FullUserString)
        {
            StringBuilder stringBuilder = new StringBuilder(StringCache.GetString425());
            stringBuilder.Append(net2FullUserString);
            removedLicencePlates.ForEach(plate => stringBuilder.Append(StringCache.GetString623() + plate.LicencePlate + StringCache.GetString624()));
            addedLicencePlates.ForEach(plate => stringBuilder.Append(StringCache.GetString623() + plate.LicencePlate + StringCache.GetString625()));
            ErrorReporter.Info(stringBuilder.ToString());
        }

        /// <summary>
        /// Removes stored plates missing from the incoming record and stores incoming plates
        /// missing from the stored one, listing both in the out parameters. Returns 1 when anything
        /// was removed or added, 0 otherwise, and -1 on an exception.
        /// </summary>
        private int updateNet2LicencePlates(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User, out List<LicencePlateInfo> removedLicencePlates, out List<LicencePlateInfo> addedLicencePlates)
        {
            removedLicencePlates = new List<LicencePlateInfo>();
            addedLicencePlates = new List<LicencePlateInfo>();
            // Plates are matched on LicencePlate text only.
            foreach (LicencePlateInfo net2Plate in net2UserInfoEx.LicencePlates)
            {
                if (net2User.LicencePlates.Find(plate => plate.LicencePlate == net2Plate.LicencePlate) == null)
                    removedLicencePlates.Add(net2Plate);
            }
            List<LicencePlateInfo> missingLicencePlates = new List<LicencePlateInfo>();
            foreach (LicencePlateInfo adPlate in net2User.LicencePlates)
            {
                if (net2UserInfoEx.LicencePlates.Find(plate => plate.LicencePlate == adPlate.LicencePlate) == null)
                    missingLicencePlates.Add(adPlate);
            }
            int result;
            try
            {
                foreach (LicencePlateInfo removedPlate in removedLicencePlates)
                {
                    // Each removed plate is passed to ValidateSearchText, the call
                    // removeCardAndEverywhere makes for each dropped card, with GetString426
                    // removed and the text upper-cased.
                    userRepository.ValidateSearchText(removedPlate.LicencePlate.Replace(StringCache.GetString426(), string.Empty).ToUpper());
                    stats.PlateChanges++;
                }
                foreach (LicencePlateInfo missingPlate in missingLicencePlates)
                {
                    PaxtonCard card = new PaxtonCard()
                    {
                        CardNumber = missingPlate.LicencePlate,
                        CardType = LicencePlateCardType
                    };
                    // A plate that is a known conflict or owned by another user is not stored,
                    // only logged.
                    if (checkForConflictingCards(net2User, card))
                    {
                        // Only plates stored without a conflict end up in addedLicencePlates.
                        if (TryStoreCard(net2User, card))
                            addedLicencePlates.Add(missingPlate);
                    }
                    else
                        AppLog.Write(StringCache.GetString427() + missingPlate.LicencePlate + StringCache.GetString428() + net2User.FullUserString + StringCache.GetString89(), LogLevel.Normal);
                }
                result = removedLicencePlates.Count + addedLicencePlates.Count > 0 ? 1 : 0;
            }
            catch (Exception ex)
            {
                ErrorReporter.Error(StringCache.GetString429(), new object[] { net2User.FullUserString, ex.Message });
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// Returns true when the two plate lists hold the same plate texts, or when neither a plate
        /// nor a card attribute is configured, since plates can only come from those two
        /// attributes.
        /// </summary>
        private bool compareBetweenLicencePlatesOfUsers(List<LicencePlateInfo> netLicencePlates, List<LicencePlateInfo> net2LicencePlates)
        {
            if (!plateAttributeSet && !cardAttributeSet)
                return true;
            if (netLicencePlates.Count != net2LicencePlates.Count)
                return false;
            foreach (LicencePlateInfo netLicencePlate in netLicencePlates)
            {
                if (net2LicencePlates.Find(plate => plate.LicencePlate == netLicencePlate.LicencePlate) == null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the inactive-user mode to an existing user whose incoming record is inactive;
        /// returns true only when the user was removed. In any mode other than the three handled
        /// here the user simply stays inactive.
        /// </summary>
        private bool ApplyInactiveRules(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            bool userRemoved = false;
            if (inactiveUserAction == MergeStatus.Unset)
            {
                ErrorReporter.Info(StringCache.GetString430(), new object[] { net2UserInfoEx.GetFullName(true) });
                // In Unset mode the stored user is passed to ValidateDeviceId and counted as
                // removed.
                userRepository.ValidateDeviceId(net2UserInfoEx.UserId);
                stats.UsersRemoved++;
                userRemoved = true;
            }
            else if (inactiveUserAction == MergeStatus.Secondary)
            {
                ErrorReporter.Info(StringCache.GetString431(), new object[] { net2UserInfoEx.GetFullName(true) });
                net2User.Active = true;
            }
            else if (inactiveUserAction == MergeStatus.Primary)
            {
                // The move is counted only when the user was not already in the department, and
                // only while the department field pair is being compared.
                if (net2UserInfoEx.DepartmentId != newDepartmentId && !compareFirstFieldPair)
                {
                    ErrorReporter.Info(StringCache.GetString432(), new object[] { net2UserInfoEx.GetFullName(true) });
                    stats.DefaultDepartmentUsers++;
                }
                net2User.DepartmentId = newDepartmentId;
                net2User.DepartmentName = newDepartmentName;
                net2User.Active = true;
                net2User.AccessLevelId = 0;
                net2User.AccessLevelName = newAccessLevelName;
                // In personal mode level 0 must also be set in DeterminedPersonalAccessLevel,
                // since SaveUserRecord takes the level from there.
                if (personalAccessLevelEnabled)
                {
                    net2User.DeterminedPersonalAccessLevel = new AccessLevel()
                    {
                        AccessLevelId = 0,
                        AccessLevelName = newAccessLevelName
                    };
                }
            }
            return userRemoved;
        }

        /// <summary>
        /// Writes the stored user's PIN, plates and cards to the configured directory attributes in
        /// one call and returns the connector's result. Values already written to their own
        /// attribute are left out of the card string.
        /// </summary>
        private bool WriteAdAttributes(Net2UserInfoEx net2UserInfoEx)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            bool pinCodeIncluded = false;
            bool licencePlatesIncluded = false;
            if (pinAttributeSet)
            {
                // A null PIN is written as the GetStringM value.
                dictionary.Add(pinAttribute, net2UserInfoEx.PinCode == null ? StringCache.GetStringM() : net2UserInfoEx.PinCode);
                pinCodeIncluded = true;
            }
            if (plateAttributeSet)
            {
                dictionary.Add(plateAttribute, createStringForLicencePlatesOfUser(net2UserInfoEx));
                licencePlatesIncluded = true;
            }
            if (cardAttributeSet)
                dictionary.Add(cardAttribute, createStringForCardsOfUser(net2UserInfoEx, pinCodeIncluded, licencePlatesIncluded));
            return directoryConnector.UpdateUser(net2UserInfoEx.ADSyncValue, dictionary);
        }

        /// <summary>
        /// Joins plate texts with ';', e.g. plates "AB12" and "CD34" give "AB12;CD34"; no plates
        /// give an empty string.
        /// </summary>
        private string createStringForLicencePlatesOfUser(Net2UserInfoEx net2UserInfoEx)
        {
            StringBuilder stringBuilder = new StringBuilder();
            bool flag = false;
            foreach (LicencePlateInfo licencePlate in net2UserInfoEx.LicencePlates)
            {
                if (flag)
                    stringBuilder.Append(';');
                else
                    flag = true;
                stringBuilder.Append(licencePlate.LicencePlate);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds the card-attribute string: the PIN with the GetString433 prefix when no PIN
        /// attribute is set, '#'-prefixed plates when no plate attribute is set, then card numbers,
        /// all joined by the GetString367 separator. E.g. PIN 12, plate X and card 345 with neither
        /// attribute set give prefix+"12", sep, "#X", sep, "345" (345 normalized if enabled).
        /// </summary>
        private string createStringForCardsOfUser(Net2UserInfoEx net2UserInfoEx, bool pinCodeIncluded, bool licencePlatesIncluded)
        {
            StringBuilder stringBuilder = new StringBuilder();
            bool flag = false;
            if (!string.IsNullOrEmpty(net2UserInfoEx.PinCode) && !pinCodeIncluded)
            {
                stringBuilder.Append(StringCache.GetString433()).Append(net2UserInfoEx.PinCode);
                flag = true;
            }
            if (!licencePlatesIncluded)
            {
                foreach (LicencePlateInfo licencePlate in net2UserInfoEx.LicencePlates)
                {
                    if (flag)
                        stringBuilder.Append(StringCache.GetString367());
                    else
                        flag = true;
                    stringBuilder.Append('#').Append(licencePlate.LicencePlate);
                }
            }
            foreach (PaxtonCard card in net2UserInfoEx.Cards)
            {
                // Cards of the prefixed type never go into this string, and plate-type cards are
                // skipped when plates have their own attribute.
                if (card.CardType != PrefixedCardType && !(card.CardType == LicencePlateCardType & licencePlatesIncluded))
                {
                    if (flag)
                        stringBuilder.Append(StringCache.GetString367());
                    else
                        flag = true;
                    stringBuilder.Append(getNormalizedCardNumber(card));
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the directory form of a card number: the normalized form for ordinary cards when
        /// normalization is on; otherwise the raw number with the GetString434 prefix for the
        /// prefixed type, GetString435 for plates, or no prefix.
        /// </summary>
        private string getNormalizedCardNumber(PaxtonCard card)
        {
            string str = string.Empty;
            if (normalizeCardNumbers && card.CardType != LicencePlateCardType && card.CardType != PrefixedCardType)
            {
                str = CardNumberFormatter.Normalize(card.CardNumber, CardNumberFormatter.PaxtonDigits);
            }
            else
            {
                if (card.CardType == PrefixedCardType)
                    str += StringCache.GetString434();
                else if (card.CardType == LicencePlateCardType)
                    str += StringCache.GetString435();
                str += card.CardNumber;
            }
            return str;
        }

        /// <summary>
        /// Logs cards present only in the stored record (GetString439 suffix) and cards present
        /// only in the incoming record (GetString440 suffix); cards match on both number and type.
        /// </summary>
        private void LogConflictingCards(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            StringBuilder stringBuilder = new StringBuilder(StringCache.GetString436());
            stringBuilder.Append(net2User.FullUserString);
            List<PaxtonCard> cards1 = net2UserInfoEx.Cards;
            List<PaxtonCard> cards2 = net2User.Cards;
            foreach (PaxtonCard paxtonCard1 in cards1)
            {
                bool flag = false;
                foreach (PaxtonCard paxtonCard2 in cards2)
                {
                    if (paxtonCard1.CardNumber.Equals(paxtonCard2.CardNumber) && paxtonCard1.CardType == paxtonCard2.CardType)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                    stringBuilder.Append(StringCache.GetString437()).Append(paxtonCard1.CardNumber).Append(StringCache.GetString438()).Append(paxtonCard1.CardType).Append(StringCache.GetString439());
            }
            foreach (PaxtonCard paxtonCard1 in cards2)
            {
                bool flag = false;
                foreach (PaxtonCard paxtonCard2 in cards1)
                {
                    if (paxtonCard1.CardNumber.Equals(paxtonCard2.CardNumber) && paxtonCard1.CardType == paxtonCard2.CardType)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                    stringBuilder.Append(StringCache.GetString437()).Append(paxtonCard1.CardNumber).Append(StringCache.GetString438()).Append(paxtonCard1.CardType).Append(StringCache.GetString440());
            }
            ErrorReporter.Info(stringBuilder.ToString());
        }

        /// <summary>
        /// Finishes a pass: handles unmatched users, logs the summary, prunes conflicts and applies
        /// personal access levels. An exception in any step is reported and stops the remaining
        /// steps.
        /// </summary>
        public void CommitChanges()
        {
            try
            {
                checkIfMatchesWereFound();
                // Logged after the unmatched-user step so its removals and resets are in the
                // totals.
                LogSummary();
                removeUnrepeatedConflictingCards();
                if (personalAccessLevelEnabled)
                    accessManager.ApplyAccessLevels(net2ADSyncDatabaseUsers);
            }
            catch (Exception ex)
            {
                ErrorReporter.Error(StringCache.GetString441(), new object[] { ex.Message });
            }
        }

        /// <summary>
        /// Drops conflicts hit fewer than twice in this pass, so those card numbers can be tried
        /// again next pass. Keys are collected first because removing entries while enumerating the
        /// dictionary would throw.
        /// </summary>
        private void removeUnrepeatedConflictingCards()
        {
            List<string> stringList = new List<string>();
            foreach (KeyValuePair<string, CardRetryCounter> conflictingCard in conflictingCards)
            {
                if (conflictingCard.Value.Occurrences < 2)
                    stringList.Add(conflictingCard.Key);
            }
            foreach (string str in stringList)
            {
                ErrorReporter.Warn(StringCache.GetString442() + str + StringCache.GetString443());
                conflictingCards.Remove(str);
            }
        }

        /// <summary>
        /// For stored users marked synced that no ReconcileUser call handled: in Hidden mode they
        /// are passed to ValidateDeviceId and counted as removed; in Shown mode they are moved to
        /// the reset department at level 0. Other modes leave them unchanged.
        /// </summary>
        private void checkIfMatchesWereFound()
        {
            foreach (KeyValuePair<string, Net2UserInfoEx> keyValuePair in net2ADSyncDatabaseUsers)
            {
                if (!keyValuePair.Value.IsHandled && keyValuePair.Value.IsSynced)
                {
                    if (unsyncedUserAction == Visibility.Hidden)
                    {
                        userRepository.ValidateDeviceId(keyValuePair.Value.UserId);
                        ErrorReporter.Info(StringCache.GetString444(), new object[] { keyValuePair.Value.FullUserString });
                        stats.UsersRemoved++;
                    }
                    else if (unsyncedUserAction == Visibility.Shown)
                    {
                        // A user already in the reset department at level 0 is skipped, so
                        // repeated passes do not rewrite it.
                        if (keyValuePair.Value.DepartmentId != resetDepartmentId || keyValuePair.Value.AccessLevelId != 0)
                        {
                            keyValuePair.Value.DepartmentId = resetDepartmentId;
                            keyValuePair.Value.DepartmentName = resetDepartmentName;
                            keyValuePair.Value.AccessLevelId = 0;
                            keyValuePair.Value.AccessLevelName = newAccessLevelName;
                            // A user that passes IsDeviceValid gets a warning and
                            // RequireDeviceExists before the update.
                            if (userRepository.IsDeviceValid(keyValuePair.Value.UserId))
                            {
                                ErrorReporter.Warn(StringCache.GetString445() + keyValuePair.Value.FullUserString + StringCache.GetString446());
                                userRepository.RequireDeviceExists(keyValuePair.Value.UserId);
                            }
                            // Saved without the photo, since only department and access level
                            // changed.
                            userRepository.UpdateUser(keyValuePair.Value, false);
                            ErrorReporter.Info(StringCache.GetString447(), new object[] { keyValuePair.Value.FullUserString });
                            stats.UsersReset++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the text for a count: 1 gives singular, 0 gives GetStringM, any other value
        /// (including negative) fills pluralFormat, e.g. 4 with "{0} users" style formats gives the
        /// number 4 inserted.
        /// </summary>
        private static string CountText(int count, string singular, string pluralFormat)
        {
            if (count == 1)
                return singular;
            if (count == 0)
                return StringCache.GetStringM();
            return string.Format(pluralFormat, count);
        }

        /// <summary>
        /// Logs exactly one summary: store-side changes take precedence, then directory-side card
        /// and plate updates, otherwise a no-change message. Directory counts are therefore not
        /// shown when any store-side change happened.
        /// </summary>
        private void LogSummary()
        {
            if (stats.HasChanges)
            {
                int usersUpdated = stats.UsersUpdated;
                int usersAdded = stats.UsersAdded;
                int cardChanges = stats.CardChanges;
                int usersRemoved = stats.UsersRemoved;
                int defaultDepartmentUsers = stats.DefaultDepartmentUsers;
                int usersReset = stats.UsersReset;
                int plateChanges = stats.PlateChanges;
                string defaultDepartmentText = CountText(defaultDepartmentUsers, StringCache.GetString449(), StringCache.GetString448());
                string updatedText = CountText(usersUpdated, StringCache.GetString451(), StringCache.GetString450());
                // The default-department count is appended to the updated-users text rather than
                // shown on its own.
                if (defaultDepartmentUsers > 0)
                    updatedText = updatedText + StringCache.GetString452() + defaultDepartmentText;
                ErrorReporter.Info(string.Format(StringCache.GetString453(), new object[]
                {
                    CountText(usersAdded, StringCache.GetString455(), StringCache.GetString454()),
                    CountText(usersRemoved, StringCache.GetString457(), StringCache.GetString456()),
                    CountText(usersReset, StringCache.GetString459(), StringCache.GetString458()),
                    updatedText,
                    CountText(cardChanges, StringCache.GetString461(), StringCache.GetString460()),
                    CountText(plateChanges, StringCache.GetString463(), StringCache.GetString462())
                }));
                return;
            }
            if (stats.HasCardChanges)
            {
                int adUsersUpdated = stats.AdUsersUpdated;
                int adCardUpdates = stats.AdCardUpdates;
                int adPlateUpdates = stats.AdPlateUpdates;
                ErrorReporter.Info(string.Format(StringCache.GetString464(),
                    CountText(adUsersUpdated, StringCache.GetString466(), StringCache.GetString465()),
                    CountText(adCardUpdates, StringCache.GetString468(), StringCache.GetString467()),
                    CountText(adPlateUpdates, StringCache.GetString470(), StringCache.GetString469())));
                return;
            }
            AppLog.Write(StringCache.GetString471(), LogLevel.Normal);
        }

        /// <summary>
        /// Removes stored cards the incoming record lacks, then stores incoming cards the stored
        /// record lacks. Returns 1 if either changed something, 0 if not, -1 on any exception.
        /// </summary>
        private int SyncCards(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            try
            {
                bool cardsRemoved = removeDuplicateCards(net2UserInfoEx, net2User);
                // Adding always runs, whatever the removal found.
                if (addMissingCards(net2UserInfoEx, net2User) | cardsRemoved)
                    return 1;
                return 0;
            }
            catch (Exception ex)
            {
                ErrorReporter.Error(StringCache.GetString472(), new object[] { net2User.FullUserString, ex.Message });
                return -1;
            }
        }

        /// <summary>
        /// Removes every stored card that has no incoming card with the same number and type, and
        /// returns true when at least one was removed. The stored record's own card list is not
        /// changed.
        /// </summary>
        private bool removeDuplicateCards(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            bool flag = false;
            List<PaxtonCard> paxtonCardList = new List<PaxtonCard>();
            foreach (PaxtonCard netCard in net2UserInfoEx.Cards)
            {
                bool found = false;
                foreach (PaxtonCard paxtonCard in net2User.Cards)
                {
                    if (paxtonCard.CardNumber.Equals(netCard.CardNumber) && paxtonCard.CardType == netCard.CardType)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    paxtonCardList.Add(netCard);
            }
            // Cards are collected first and removed after the scan.
            flag = paxtonCardList.Count > 0;
            foreach (PaxtonCard paxtonCard in paxtonCardList)
                removeCardAndEverywhere(net2UserInfoEx, paxtonCard);
            return flag;
        }

        /// <summary>
        /// Drops a card from the number index (raw and normalized keys), from the owner's entry in
        /// the per-user card lists, and passes its number to ValidateSearchText; counted as a plate
        /// or card change by type.
        /// </summary>
        private void removeCardAndEverywhere(Net2UserInfoEx net2UserInfoEx, PaxtonCard paxtonCard)
        {
            net2CardNumberUserIdDictionary.Remove(paxtonCard.CardNumber);
            net2CardNumberUserIdDictionary.Remove(paxtonCard.NormalizedCardNumber);
            if (net2UserIdCardsDictionary.ContainsKey(net2UserInfoEx.UserId) && net2UserIdCardsDictionary[net2UserInfoEx.UserId].Contains(paxtonCard))
                net2UserIdCardsDictionary[net2UserInfoEx.UserId].Remove(paxtonCard);
            userRepository.ValidateSearchText(paxtonCard.CardNumber);
            if (paxtonCard.CardType == LicencePlateCardType)
            {
                stats.PlateChanges++;
                return;
            }
            stats.CardChanges++;
        }

        /// <summary>
        /// Stores each incoming card that the stored record lacks (same number and type) and is not
        /// in conflict. Invalid cards, conflicting cards and cards that fail to store are removed
        /// from the incoming card list; returns true when at least one card was stored.
        /// </summary>
        private bool addMissingCards(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            bool flag = false;
            List<PaxtonCard> paxtonCardList = new List<PaxtonCard>();
            foreach (PaxtonCard current in net2User.Cards)
            {
                // Cards whose IsValidCard is false are dropped without any store attempt.
                if (!current.IsValidCard)
                {
                    paxtonCardList.Add(current);
                }
                else
                {
                    bool found = false;
                    foreach (PaxtonCard paxtonCard in net2UserInfoEx.Cards)
                    {
                        if (current.CardNumber.Equals(paxtonCard.CardNumber) && current.CardType == paxtonCard.CardType)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        if (checkForConflictingCards(net2User, current))
                        {
                            if (TryStoreSyncCard(net2User, current))
                                flag = true;
                            else
                                paxtonCardList.Add(current);
                        }
                        else
                            paxtonCardList.Add(current);
                    }
                }
            }
            // Removal after the loop avoids changing the list being enumerated.
            foreach (PaxtonCard paxtonCard in paxtonCardList)
                net2User.Cards.Remove(paxtonCard);
            return flag;
        }

        private void mergeAttributeOfUserIntoAnother(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            CopyProperties(net2UserInfoEx, net2User);
        }

        /// <summary>
        /// Copies, by reflection, every readable and writable public property of the stored record
        /// onto the incoming record, except properties in net2FieldsExcludedFromComparison, whose
        /// incoming values are kept.
        /// </summary>
        private void CopyProperties(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            foreach (PropertyInfo property in net2UserInfoEx.GetType().GetProperties())
            {
                string name = property.Name;
                // The anti-passback and alarm properties are copied only when their attribute is
                // set on the type or their enabled flag is on; otherwise they keep the incoming
                // value.
                if (!(name == StringCache.GetString378()) || Net2UserInfoEx.IsAntiPassbackAttributeSet || antiPassbackSetEnabled)
                {
                    if (!(name == StringCache.GetString377()) || Net2UserInfoEx.IsAlarmAttributeSet || alarmSetEnabled)
                    {
                        if (!net2FieldsExcludedFromComparison.Contains(name) && property.CanRead && property.CanWrite)
                        {
                            object obj = property.GetValue(net2UserInfoEx, null);
                            property.SetValue(net2User, obj, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each outgoing link, compares the stored value of the linked properties with the
        /// incoming value and, where they differ, writes the stored value to the directory
        /// attribute. All differing attributes go in one UpdateUser call; returns false only when
        /// that call fails.
        /// </summary>
        private bool updateLinkedNet2FieldsViaAdAttributes(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            Dictionary<string, string> dictionary = null;
            foreach (string[] linkedNet2ToAdField in Net2UserInfoEx.LinkedNet2ToAdFields)
            {
                // Element 0 lists the properties, joined by ';'; element 1 is the directory
                // attribute.
                string[] strArray = linkedNet2ToAdField[0].Split(new char[] { ';' });
                string attributeName = linkedNet2ToAdField[1];
                string net2Value = StringCache.GetStringM();
                string adValue = StringCache.GetStringM();
                bool validBoolValue = true;
                foreach (string key in strArray)
                {
                    PropertyInfo property = net2UserInfoEx.GetType().GetProperty(key, BindingFlags.Instance | BindingFlags.Public);
                    if (property != null && property.CanRead && property.CanWrite)
                    {
                        if (property.PropertyType == typeof(bool))
                        {
                            // An invalid bool value on the incoming side forces a write even when
                            // the texts match.
                            validBoolValue = net2User.IsValidBoolValue(key);
                            if (!validBoolValue)
                                log.InfoFormat(StringCache.GetString473(), key);
                        }
                        if (!string.IsNullOrEmpty(net2Value))
                            net2Value += StringCache.GetString149();
                        if (!string.IsNullOrEmpty(adValue))
                            adValue += StringCache.GetString149();
                        // Values are joined with the GetString149 separator, with null read as
                        // GetStringM; e.g. properties A;B with stored values x and y give x,
                        // separator, y.
                        net2Value += (property.GetValue(net2UserInfoEx, null) ?? StringCache.GetStringM())?.ToString();
                        adValue += (property.GetValue(net2User, null) ?? StringCache.GetStringM())?.ToString();
                    }
                }
                // The stored value is truncated to the attribute's length before comparing, so a
                // value already cut short in the directory does not count as a difference on every
                // pass.
                string truncatedValue = truncateValueStringIfExceedsLength(attributeName, net2Value);
                if (!truncatedValue.Equals(adValue) || !validBoolValue)
                {
                    if (dictionary == null)
                        dictionary = new Dictionary<string, string>();
                    dictionary.Add(attributeName, truncatedValue);
                }
            }
            if (dictionary != null)
            {
                Dictionary<string, object> localPropertiesDictionary = defineLocalPropertiesDictionary(dictionary);
                if (directoryConnector.UpdateUser(net2UserInfoEx.ADSyncValue, localPropertiesDictionary))
                {
                    ErrorReporter.Info(StringCache.GetString474(), new object[] { net2UserInfoEx.FullUserString });
                    stats.AdUsersUpdated++;
                }
                else
                {
                    ErrorReporter.Error(StringCache.GetString475(), new object[] { net2UserInfoEx.FullUserString });
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Converts each attribute value to its type from attributeFieldTypesDictionary: strings as
        /// is, bools via ADUtils.StringToBool, byte arrays from hex via
        /// ADUtils.HexStringToByteArray. Attributes with no known type, or with any other type, are
        /// left out of the result.
        /// </summary>
        private Dictionary<string, object> defineLocalPropertiesDictionary(Dictionary<string, string> net2FieldAttributeMapping)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            foreach (KeyValuePair<string, string> keyValuePair in net2FieldAttributeMapping)
            {
                if (attributeFieldTypesDictionary.ContainsKey(keyValuePair.Key))
                {
                    if (attributeFieldTypesDictionary[keyValuePair.Key] == typeof(string))
                        dictionary.Add(keyValuePair.Key, keyValuePair.Value);
                    else if (attributeFieldTypesDictionary[keyValuePair.Key] == typeof(bool))
                        dictionary.Add(keyValuePair.Key, ADUtils.StringToBool(keyValuePair.Value));
                    else if (attributeFieldTypesDictionary[keyValuePair.Key] == typeof(byte[]))
                        dictionary.Add(keyValuePair.Key, ADUtils.HexStringToByteArray(keyValuePair.Value));
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Cuts a value to the attribute's length. An attribute missing from the length map gets 64
        /// with a warning; byte[] attributes double the length because their values are hex text
        /// with two characters per byte; a length of 0 or less means no limit. E.g. a byte[]
        /// attribute of length 20 allows 40 characters, so a 50-character value keeps its first 40.
        /// </summary>
        private string truncateValueStringIfExceedsLength(string net2FieldName, string attributeValueString)
        {
            if (net2FieldName == null)
                return attributeValueString;
            int length = 64;
            if (attributeFieldLengthsDictionary.ContainsKey(net2FieldName))
                length = attributeFieldLengthsDictionary[net2FieldName];
            else
                log.WarnFormat(StringCache.GetString476(), net2FieldName);
            if (attributeFieldTypesDictionary.ContainsKey(net2FieldName) && attributeFieldTypesDictionary[net2FieldName] == typeof(byte[]))
                length *= 2;
            if (attributeValueString.Length > length && length > 0)
            {
                string str = attributeValueString.Substring(0, length);
                ErrorReporter.Warn(StringCache.GetString477(), new object[] { net2FieldName, attributeValueString, str });
                return str;
            }
            return attributeValueString;
        }

        /// <summary>
        /// Returns the directory attribute of the outgoing link whose element 0 equals the given
        /// key exactly, or null when none does.
        /// </summary>
        private string getLinkedNet2FieldName(string adFieldName)
        {
            foreach (string[] linkedNet2ToAdField in Net2UserInfoEx.LinkedNet2ToAdFields)
            {
                if (linkedNet2ToAdField[0].Equals(adFieldName))
                    return linkedNet2ToAdField[1];
            }
            return null;
        }

        /// <summary>
        /// Returns true when the incoming record matches the stored one on every compared field,
        /// and logs one message listing all differences otherwise. In personal mode, unless access
        /// levels are kept, an access level that cannot be applied or a restricted current level
        /// also counts as a difference.
        /// </summary>
        private bool FieldsMatch(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int differenceCount = 0;
            if (personalAccessLevelEnabled && !keepNet2AccessLevel)
            {
                if (!accessManager.CanApplyAccessLevel(net2UserInfoEx.UserId, net2User.DeterminedPersonalAccessLevel))
                {
                    stringBuilder.Append(StringCache.GetString478());
                    differenceCount++;
                }
                else if (((IAccessTarget)accessManager).IsRestricted(net2UserInfoEx.AccessLevelName))
                {
                    log.InfoFormat(StringCache.GetString479(), net2UserInfoEx.AccessLevelName, net2UserInfoEx.FullUserString);
                    stringBuilder.Append(StringCache.GetString478());
                    differenceCount++;
                }
            }
            // Property values are concatenated without a separator, so a key naming several
            // properties compares them as one string.
            foreach (KeyValuePair<string, bool> keyValuePair in fieldsConsidered)
            {
                bool caseSensitive = keyValuePair.Value;
                string[] strArray = keyValuePair.Key.Split(new char[] { ';' });
                string linkedNet2FieldName = getLinkedNet2FieldName(keyValuePair.Key);
                string net2Value = StringCache.GetStringM();
                string adValue = StringCache.GetStringM();
                bool validBoolValue = true;
                bool equal;
                foreach (string propertyName in strArray)
                {
                    PropertyInfo property = net2UserInfoEx.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public);
                    if (property != null && property.CanRead && property.CanWrite)
                    {
                        // Bool validity is checked only for properties that are themselves linked
                        // outgoing fields.
                        if (property.PropertyType == typeof(bool) && IsLinkedNet2Field(propertyName))
                            validBoolValue = net2User.IsValidBoolValue(propertyName);
                        net2Value += (property.GetValue(net2UserInfoEx, null) ?? StringCache.GetStringM())?.ToString();
                        adValue += (property.GetValue(net2User, null) ?? StringCache.GetStringM())?.ToString();
                    }
                }
                // Stored values of outgoing linked fields are truncated the same way as when
                // written, so a truncated directory value still compares equal.
                if (linkedNet2FieldName != null)
                    net2Value = truncateValueStringIfExceedsLength(linkedNet2FieldName, net2Value);
                // For this key apostrophes and backticks both become '|', so values differing only
                // in those characters count as equal; otherwise the normal comparison below runs.
                if (keyValuePair.Key == StringCache.GetString396())
                {
                    string net2Normalized = net2Value.Replace('\'', '|').Replace('`', '|');
                    string adNormalized = adValue.Replace('\'', '|').Replace('`', '|');
                    if (caseSensitive ? net2Normalized.Equals(adNormalized) : net2Normalized.Equals(adNormalized, StringComparison.InvariantCultureIgnoreCase))
                        continue;
                }
                equal = caseSensitive ? net2Value.Equals(adValue) : net2Value.Equals(adValue, StringComparison.InvariantCultureIgnoreCase);
                if (!equal || !validBoolValue)
                {
                    // The header shown in the message comes from the translation map when it has
                    // the key.
                    string header = keyValuePair.Key;
                    if (net2FieldAttributeHeaderMapping.ContainsKey(keyValuePair.Key))
                        header = net2FieldAttributeHeaderMapping[keyValuePair.Key];
                    if (differenceCount > 0)
                        stringBuilder.Append(StringCache.GetString370());
                    stringBuilder.Append(StringCache.GetStringL()).Append(header).Append(StringCache.GetStringL());
                    if (!equal)
                        stringBuilder.Append(StringCache.GetString480()).Append(net2Value).Append(StringCache.GetStringL()).Append(StringCache.GetString481()).Append(adValue).Append(StringCache.GetStringL());
                    differenceCount++;
                }
            }
            if (differenceCount > 0)
            {
                if (differenceCount == 1)
                    ErrorReporter.Info(StringCache.GetString482(), new object[] { stringBuilder.ToString(), net2User.FullUserString });
                else
                    ErrorReporter.Info(StringCache.GetString483(), new object[] { stringBuilder.ToString(), net2User.FullUserString });
            }
            return differenceCount == 0;
        }

        /// <summary>
        /// True when the name equals element 0 of an outgoing link exactly; a ';'-joined element
        /// only matches the whole joined string.
        /// </summary>
        private bool IsLinkedNet2Field(string fieldName)
        {
            foreach (string[] linkedNet2ToAdField in Net2UserInfoEx.LinkedNet2ToAdFields)
            {
                if (fieldName.Equals(linkedNet2ToAdField[0]))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the stored photo is up to date. With photo sync off, both hashes
        /// empty, or the incoming photo empty or ignored, it counts as a match; one side empty or
        /// no stored combined hash counts as a change; otherwise the stored marker must equal the
        /// combined hash rebuilt from both sides.
        /// </summary>
        private bool PhotoMatches(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            if (photoSyncEnabled)
            {
                if (string.IsNullOrEmpty(net2UserInfoEx.ImageHash) && string.IsNullOrEmpty(net2User.PhotoMD5Sum))
                    return true;
                // The ignore check runs only when the list has entries; an empty incoming hash
                // also counts as a match there.
                if (activePhotoSumsList.Count > 0)
                {
                    if (string.IsNullOrEmpty(net2User.PhotoMD5Sum) || activePhotoSumsList.Contains(net2User.PhotoMD5Sum))
                    {
                        ErrorReporter.Warn(StringCache.GetString484(), new object[] { net2UserInfoEx.FullUserString });
                        return true;
                    }
                }
                if (string.IsNullOrEmpty(net2UserInfoEx.ImageHash) || string.IsNullOrEmpty(net2User.PhotoMD5Sum))
                {
                    ErrorReporter.Info(StringCache.GetString485(), new object[] { net2UserInfoEx.GetFullName(true), string.IsNullOrEmpty(net2UserInfoEx.ImageHash) ? StringCache.GetString487() : StringCache.GetString486() });
                    return false;
                }
                if (net2UserInfoEx.CombinedHash == null)
                    return false;
                // Same argument order as in WriteSyncMarker, so an unchanged photo on both sides
                // reproduces the stored marker.
                string combinedHash = CombineHashes(net2User.PhotoMD5Sum, net2UserInfoEx.ImageHash);
                bool flag = net2UserInfoEx.CombinedHash.Equals(combinedHash);
                if (!flag)
                    ErrorReporter.Info(StringCache.GetString488(), new object[] { net2UserInfoEx.GetFullName(true) });
                return flag;
            }
            return true;
        }

        /// <summary>
        /// Mixes two hash strings into one: the ASCII bytes of photoHash are XORed with the bytes
        /// of storedHash, repeated as needed, and the result is Base64-encoded. The result has
        /// photoHash's byte length before encoding; photoHash must not be null, since GetBytes
        /// throws on null.
        /// </summary>
        private string CombineHashes(string photoHash, string storedHash)
        {
            if (string.IsNullOrEmpty(storedHash))
                storedHash = StringCache.GetString426();
            byte[] photoBytes = Encoding.ASCII.GetBytes(photoHash);
            byte[] storedBytes = Encoding.ASCII.GetBytes(storedHash);
            // E.g. a 32-byte photo hash with a 40-byte stored hash pairs byte i with stored byte i
            // % 40, so only the first 32 stored bytes are used.
            for (int index = 0; index < photoBytes.Length; index++)
                photoBytes[index] = (byte)(photoBytes[index] ^ storedBytes[index % storedBytes.Length]);
            return Convert.ToBase64String(photoBytes);
        }

        /// <summary>
        /// Returns true when the stored and incoming cards match, or when no card, secondary-card
        /// or plate attribute is configured. An active incoming user with no cards while the stored
        /// user has some is logged as a warning and treated as a mismatch.
        /// </summary>
        private bool CardsMatch(Net2UserInfoEx net2UserInfoEx, Net2UserInfoEx net2User)
        {
            if (!cardAttributeSet && !secondaryCardAttributeSet && !plateAttributeSet)
                return true;
            if (net2User.Cards.Count == 0 && net2UserInfoEx.Cards.Count > 0 && net2User.Active)
            {
                ErrorReporter.Warn(StringCache.GetString489(), new object[] { net2User.FullUserString, net2UserInfoEx.FullUserString, net2UserInfoEx.AllCardsAsString() });
                return false;
            }
            // Equal counts are required before type comparison.
            if (net2User.Cards.Count != net2UserInfoEx.Cards.Count)
                return false;
            return CardTypesMatch(net2UserInfoEx.Cards, net2User.Cards);
        }

        /// <summary>
        /// Returns true when both plate lists hold the same plate texts. A plate read from the card
        /// attribute while a plate attribute is configured counts as a mismatch, so
        /// WriteAdAttributes rewrites it into the plate attribute.
        /// </summary>
        private bool PlatesMatch(List<LicencePlateInfo> netLicencePlates, List<LicencePlateInfo> net2LicencePlates)
        {
            if (netLicencePlates.Count != net2LicencePlates.Count)
                return false;
            foreach (LicencePlateInfo netLicencePlate in netLicencePlates)
            {
                LicencePlateInfo licencePlateInfo = net2LicencePlates.Find(plate => plate.LicencePlate == netLicencePlate.LicencePlate);
                if (licencePlateInfo == null)
                    return false;
                if (plateAttributeSet && licencePlateInfo.FromADCardAttribute)
                {
                    ErrorReporter.Warn(StringCache.GetString490(), new object[] { licencePlateInfo.LicencePlate });
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares card numbers in both directions, ignoring type. Stored prefixed-type cards are
        /// skipped in the first direction because they are never written to the directory card
        /// string.
        /// </summary>
        private bool compareBetweenCardsOfUsers(List<PaxtonCard> netCards, List<PaxtonCard> net2Cards)
        {
            foreach (PaxtonCard netCard in netCards)
            {
                if (netCard.CardType != PrefixedCardType && net2Cards.Find(card => card.CardNumber == netCard.CardNumber) == null)
                    return false;
            }
            foreach (PaxtonCard net2Card in net2Cards)
            {
                if (netCards.Find(card => card.CardNumber == net2Card.CardNumber) == null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Each stored card needs an incoming card with the same number. Types must also match when
        /// the stored card is prefixed or plate type, or the incoming card has a non-default type;
        /// e.g. an incoming card of default type matches a stored ordinary card of any type.
        /// </summary>
        private bool CardTypesMatch(List<PaxtonCard> netCards, List<PaxtonCard> net2Cards)
        {
            foreach (PaxtonCard netCard in netCards)
            {
                PaxtonCard paxtonCard = net2Cards.Find(card => card.CardNumber == netCard.CardNumber);
                if (paxtonCard == null)
                    return false;
                if ((netCard.CardType == PrefixedCardType || netCard.CardType == LicencePlateCardType || paxtonCard.CardType != default(CardType)) && netCard.CardType != paxtonCard.CardType)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the stored user under the given key, or null when there is none.
        /// </summary>
        private Net2UserInfoEx getNet2UserInfoEx(string displayName)
        {
            if (net2ADSyncDatabaseUsers.ContainsKey(displayName))
                return net2ADSyncDatabaseUsers[displayName];
            return null;
        }

        /// <summary>
        /// Decides whether a card may be stored for the user. Known conflicts get one more hit and
        /// are refused; a card indexed to another user goes to removeForeignOwnershipCard and is
        /// refused; a card indexed to this same user is dropped from the index so it can be stored
        /// again; an unindexed card is allowed.
        /// </summary>
        private bool checkForConflictingCards(Net2UserInfoEx net2UserInfoEx, PaxtonCard desiredCard)
        {
            if (conflictingCards.ContainsKey(desiredCard.NormalizedCardNumber))
            {
                conflictingCards[desiredCard.NormalizedCardNumber].Occurrences++;
                AppLog.Write(StringCache.GetString442() + desiredCard.NormalizedCardNumber + StringCache.GetString491() + net2UserInfoEx.FullUserString + StringCache.GetString492(), LogLevel.Normal);
                return false;
            }
            // Both the raw and the normalized number are checked, since the index holds both
            // forms.
            if (net2CardNumberUserIdDictionary.ContainsKey(desiredCard.CardNumber) || net2CardNumberUserIdDictionary.ContainsKey(desiredCard.NormalizedCardNumber))
            {
                int ownerId;
                if (net2CardNumberUserIdDictionary.ContainsKey(desiredCard.CardNumber))
                    ownerId = net2CardNumberUserIdDictionary[desiredCard.CardNumber];
                else
                    ownerId = net2CardNumberUserIdDictionary[desiredCard.NormalizedCardNumber];
                if (ownerId != net2UserInfoEx.UserId)
                {
                    removeForeignOwnershipCard(ownerId, net2UserInfoEx, desiredCard);
                    return false;
                }
                // Dropping the index entries first keeps StoreCard's index Add from throwing on
                // the re-stored number.
                userRepository.ValidateSearchText(desiredCard.CardNumber);
                net2CardNumberUserIdDictionary.Remove(desiredCard.CardNumber);
                net2CardNumberUserIdDictionary.Remove(desiredCard.NormalizedCardNumber);
                log.InfoFormat(StringCache.GetString493(), desiredCard.CardNumber, net2UserInfoEx.GetFullName(true));
            }
            return true;
        }

        /// <summary>
        /// Stores the cards of a newly created user, logging when the user has no card, plate or
        /// PIN at all. Cards that conflict or fail to store are removed from the user's card list
        /// afterwards.
        /// </summary>
        private void insertNewUserCards(Net2UserInfoEx net2User)
        {
            if (net2User.Cards.Count == 0 && net2User.LicencePlates.Count == 0 && string.IsNullOrWhiteSpace(net2User.PinCode))
                log.InfoFormat(StringCache.GetString494(), net2User.FullUserString);
            List<PaxtonCard> paxtonCardList = new List<PaxtonCard>();
            foreach (PaxtonCard card in net2User.Cards)
            {
                if (checkForConflictingCards(net2User, card))
                {
                    if (TryStoreSyncCard(net2User, card))
                        ErrorReporter.Info(StringCache.GetString495(), new object[] { card, net2User.FullUserString });
                    else
                        paxtonCardList.Add(card);
                }
                else
                    paxtonCardList.Add(card);
            }
            foreach (PaxtonCard paxtonCard in paxtonCardList)
            {
                log.Debug(StringCache.GetString496() + paxtonCard.CardNumber + StringCache.GetString497() + net2User.FullUserString + StringCache.GetString357());
                net2User.Cards.Remove(paxtonCard);
            }
        }

        /// <summary>
        /// Stores each plate of a new user as a plate-type card; the &amp;&amp; means the store
        /// runs only when the conflict check passes, and refused plates stay in the user's plate
        /// list.
        /// </summary>
        private void insertNewUserLicencePlate(Net2UserInfoEx net2User)
        {
            foreach (LicencePlateInfo licencePlate in net2User.LicencePlates)
            {
                PaxtonCard card = new PaxtonCard()
                {
                    CardNumber = licencePlate.LicencePlate,
                    CardType = LicencePlateCardType
                };
                if (checkForConflictingCards(net2User, card) && TryStoreCard(net2User, card))
                    ErrorReporter.Info(StringCache.GetString498(), new object[] { card, net2User.FullUserString });
            }
        }

        /// <summary>
        /// Adds a card for the user in the repository, then counts it and records it in the number
        /// index (raw and, if different, normalized) and the per-user list. The indexes are updated
        /// only after the repository call returns, and index Add throws if the number is already
        /// indexed.
        /// </summary>
        private bool StoreCard(Net2UserInfoEx net2User, PaxtonCard card)
        {
            userRepository.AddCard(net2User.UserId, card);
            if (card.CardType == LicencePlateCardType)
                stats.PlateChanges++;
            else
                stats.CardChanges++;
            net2CardNumberUserIdDictionary.Add(card.CardNumber, net2User.UserId);
            if (!card.CardNumber.Equals(card.NormalizedCardNumber))
                net2CardNumberUserIdDictionary.Add(card.NormalizedCardNumber, net2User.UserId);
            if (!net2UserIdCardsDictionary.ContainsKey(net2User.UserId))
                net2UserIdCardsDictionary.Add(net2User.UserId, new List<PaxtonCard>());
            net2UserIdCardsDictionary[net2User.UserId].Add(card);
            return true;
        }

        /// <summary>
        /// Stores a card, catching any exception. If the message contains the GetString499 text,
        /// details about the card's current holder, found via FindUserByRawCard, are logged, the
        /// number is registered as a conflict and false is returned; any other exception is
        /// rethrown.
        /// </summary>
        private bool TryStoreCard(Net2UserInfoEx net2User, PaxtonCard card)
        {
            try
            {
                return StoreCard(net2User, card);
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains(StringCache.GetString499()))
                {
                    AppLog.Write(StringCache.GetString500() + card.NormalizedCardNumber + StringCache.GetString501() + net2User.FullUserString + StringCache.GetString502() + ex.Message + StringCache.GetString89(), LogLevel.Normal);
                    Net2UserInfo owner = userRepository.FindUserByRawCard(card);
                    if (owner != null)
                    {
                        if (net2UserIdCardsDictionary.ContainsKey(owner.UserId))
                        {
                            if (net2UserIdCardsDictionary[owner.UserId].Count == 0)
                            {
                                AppLog.Write(StringCache.GetString503() + card.NormalizedCardNumber + StringCache.GetString504() + owner.GetFullName(true) + StringCache.GetString505(), LogLevel.Normal);
                            }
                            else
                            {
                                AppLog.Write(StringCache.GetString503() + card.NormalizedCardNumber + StringCache.GetString504() + owner.GetFullName(true) + StringCache.GetString506(), LogLevel.Normal);
                                foreach (PaxtonCard ownerCard in net2UserIdCardsDictionary[owner.UserId])
                                    AppLog.Write(StringCache.GetString507() + ownerCard.NormalizedCardNumber + StringCache.GetStringL(), LogLevel.Normal);
                            }
                        }
                        else
                            AppLog.Write(StringCache.GetString508() + card.NormalizedCardNumber + StringCache.GetString509(), LogLevel.Normal);
                        ErrorReporter.Warn(StringCache.GetString510() + card.CardNumber + StringCache.GetString511() + string.Format(StringCache.GetString512(), net2User.FullUserString, net2User.UserId) + string.Format(StringCache.GetString513(), owner.GetFullName(true), owner.UserId));
                    }
                    else
                        ErrorReporter.Warn(StringCache.GetString510() + card.CardNumber + StringCache.GetString511() + string.Format(StringCache.GetString512(), net2User.FullUserString, net2User.UserId) + StringCache.GetString514());
                    // The new conflict starts with 2 hits, so it survives the commit of this pass;
                    // the caller already checked it was not registered.
                    conflictingCards.Add(card.NormalizedCardNumber, new CardRetryCounter());
                    return false;
                }
                throw;
            }
        }

        /// <summary>
        /// Same as TryStoreCard but catches only SyncException, checks for the GetString515 text,
        /// and finds the holder with FindUserByCard.
        /// </summary>
        private bool TryStoreSyncCard(Net2UserInfoEx net2User, PaxtonCard card)
        {
            try
            {
                return StoreCard(net2User, card);
            }
            catch (SyncException ex)
            {
                if (ex.Message.Contains(StringCache.GetString515()))
                {
                    AppLog.Write(StringCache.GetString516() + card.CardNumber + StringCache.GetString501() + net2User.FullUserString + StringCache.GetString502() + ex.Message + StringCache.GetString89(), LogLevel.Normal);
                    Net2UserInfo owner = userRepository.FindUserByCard(card);
                    if (owner != null)
                    {
                        if (net2UserIdCardsDictionary.ContainsKey(owner.UserId))
                        {
                            if (net2UserIdCardsDictionary[owner.UserId].Count == 0)
                            {
                                AppLog.Write(StringCache.GetString517() + card.CardNumber + StringCache.GetString504() + owner.GetFullName(true) + StringCache.GetString505(), LogLevel.Normal);
                            }
                            else
                            {
                                AppLog.Write(StringCache.GetString503() + card.NormalizedCardNumber + StringCache.GetString504() + owner.GetFullName(true) + StringCache.GetString518(), LogLevel.Normal);
                                foreach (PaxtonCard ownerCard in net2UserIdCardsDictionary[owner.UserId])
                                    AppLog.Write(StringCache.GetString507() + ownerCard.CardNumber + StringCache.GetStringL(), LogLevel.Normal);
                            }
                        }
                        else
                            AppLog.Write(string.Format(StringCache.GetString519(), owner.GetFullName(true), net2User.UserId, card.CardNumber) + StringCache.GetString520(), LogLevel.Normal);
                        ErrorReporter.Warn(StringCache.GetString442() + card.CardNumber + StringCache.GetString511() + string.Format(StringCache.GetString512(), net2User.FullUserString, net2User.UserId) + string.Format(StringCache.GetString521(), owner.GetFullName(true), owner.UserId));
                    }
                    else
                        ErrorReporter.Warn(StringCache.GetString442() + card.CardNumber + StringCache.GetString511() + string.Format(StringCache.GetString512(), net2User.FullUserString, net2User.UserId) + StringCache.GetString522());
                    conflictingCards.Add(card.NormalizedCardNumber, new CardRetryCounter());
                    return false;
                }
                throw;
            }
        }

        /// <summary>
        /// Handles a card the user wants that the index shows as another user's. A plate with
        /// sharing allowed and a known holder is only logged and no conflict is recorded.
        /// Otherwise, with a known holder the number is passed to ValidateSearchText (normalized
        /// form if it differs from the raw one) and counted; in both cases the number is then
        /// registered as a conflict or given another hit.
        /// </summary>
        private void removeForeignOwnershipCard(int ownerId, Net2UserInfoEx net2User, PaxtonCard paxtonCard)
        {
            Net2UserInfo owner = userRepository.GetUserInfo(ownerId);
            bool isLicencePlate = paxtonCard.CardType == LicencePlateCardType;
            if (isLicencePlate && keepForeignPlates && owner != null)
            {
                ErrorReporter.Info(StringCache.GetString523(), new object[] { paxtonCard.CardNumber, owner.GetFullName(true), net2User.GetFullName(true) });
                return;
            }
            if (owner == null)
            {
                ErrorReporter.Warn(StringCache.GetString524(), new object[] { isLicencePlate ? StringCache.GetString526() : StringCache.GetString525(), paxtonCard.CardNumber, net2User.FullUserString });
            }
            else
            {
                ErrorReporter.Warn(StringCache.GetString527(), new object[] { isLicencePlate ? StringCache.GetString526() : StringCache.GetString525(), paxtonCard, net2User.FullUserString, owner.GetFullName(true) });
                // When the normalized form differs, that form is the one passed on, and the change
                // is counted as a plate change.
                if (!paxtonCard.CardNumber.Equals(paxtonCard.NormalizedCardNumber))
                {
                    log.DebugFormat(StringCache.GetString528(), paxtonCard.NormalizedCardNumber, paxtonCard.CardNumber);
                    userRepository.ValidateSearchText(paxtonCard.NormalizedCardNumber);
                    stats.PlateChanges++;
                }
                else
                {
                    log.DebugFormat(StringCache.GetString529(), isLicencePlate ? StringCache.GetString531() : StringCache.GetString530(), paxtonCard.CardNumber);
                    userRepository.ValidateSearchText(paxtonCard.CardNumber);
                    if (isLicencePlate)
                        stats.PlateChanges++;
                    else
                        stats.CardChanges++;
                }
            }
            // A first sighting starts at 2 hits; a repeat sighting adds one.
            if (!conflictingCards.ContainsKey(paxtonCard.NormalizedCardNumber))
            {
                conflictingCards.Add(paxtonCard.NormalizedCardNumber, new CardRetryCounter());
                return;
            }
            conflictingCards[paxtonCard.NormalizedCardNumber].Occurrences++;
        }

        /// <summary>
        /// Builds the card-number-to-owner index from the per-user card lists. The first owner seen
        /// for a raw number keeps it and later duplicates are only logged; a normalized form is
        /// added when it differs from the raw number and is not yet taken.
        /// </summary>
        private Dictionary<string, int> createNet2CardToUserIdDictionary()
        {
            Dictionary<string, int> dictionary = new Dictionary<string, int>();
            foreach (KeyValuePair<int, List<PaxtonCard>> keyValuePair in net2UserIdCardsDictionary)
            {
                foreach (PaxtonCard card in keyValuePair.Value)
                {
                    if (!dictionary.ContainsKey(card.CardNumber))
                        dictionary.Add(card.CardNumber, keyValuePair.Key);
                    else
                        log.WarnFormat(StringCache.GetString533(), card.CardNumber, keyValuePair.Key, dictionary[card.CardNumber]);
                    if (!card.CardNumber.Equals(card.NormalizedCardNumber) && !dictionary.ContainsKey(card.NormalizedCardNumber))
                        dictionary.Add(card.NormalizedCardNumber, keyValuePair.Key);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Copies the user's stored cards onto its record: plate-type cards become plates, and
        /// other cards are filtered by the card settings.
        /// </summary>
        private void addNet2Cards(Net2UserInfoEx net2User)
        {
            if (net2UserIdCardsDictionary.ContainsKey(net2User.UserId))
            {
                foreach (PaxtonCard card in net2UserIdCardsDictionary[net2User.UserId])
                {
                    if (card.CardType == LicencePlateCardType)
                    {
                        net2User.AddLicencePlate(card.CardNumber);
                    }
                    else if (ignoreOtherCardTypes)
                    {
                        if (cardAttributeSet && (card.CardType == newCardType || card.CardType == PrefixedCardType) || !cardAttributeSet && secondaryCardAttributeSet && card.CardType == PrefixedCardType)
                            net2User.AddCard(card);
                    }
                    else if (syncCardsToAd)
                    {
                        if (card.CardType != PrefixedCardType && (newCardType == default(CardType) || card.CardType == newCardType))
                        {
                            net2User.AddCard(card);
                        }
                        else
                        {
                            string message;
                            if (card.CardType == PrefixedCardType)
                                message = StringCache.GetString534() + card.CardNumber + StringCache.GetString535() + net2User.FullUserString + StringCache.GetString536();
                            else
                                message = StringCache.GetString534() + card.CardNumber + StringCache.GetString535() + net2User.FullUserString + StringCache.GetString537() + string.Format(StringCache.GetString538(), card.CardType, newCardType);
                            AppLog.Write(message, LogLevel.Normal);
                        }
                    }
                    else
                    {
                        net2User.AddCard(card);
                    }
                }
            }
        }

        /// <summary>
        /// Attaches stored cards and plates to every loaded user.
        /// </summary>
        private void fillCardsOfUsers()
        {
            foreach (KeyValuePair<string, Net2UserInfoEx> keyValuePair in net2ADSyncDatabaseUsers)
                addNet2Cards(keyValuePair.Value);
        }

        /// <summary>
        /// True when the user's department is the inactive-user or unsynced-user department; both
        /// are -1 when their mode is off.
        /// </summary>
        private bool IsInDefaultDepartment(Net2UserInfoEx net2User)
        {
            return net2User.DepartmentId == newDepartmentId || net2User.DepartmentId == resetDepartmentId;
        }

        /// <summary>
        /// Hit counter for a conflicting card number. It starts at 2 so a conflict found in a pass
        /// outlives that pass's commit; RunSync sets it to 0, and removeUnrepeatedConflictingCards
        /// drops entries with fewer than 2 hits.
        /// </summary>
        private class CardRetryCounter
        {
            public int Occurrences { get; set; }

            public CardRetryCounter()
            {
                Occurrences = 2;
            }
        }

        /// <summary>
        /// Per-pass change counters. Store-side counters feed HasChanges and directory-side
        /// counters feed HasCardChanges; LogSummary checks HasChanges first.
        /// </summary>
        private class SyncCounters
        {
            public int UsersUpdated { get; set; }

            public int UsersAdded { get; set; }

            public int CardChanges { get; set; }

            public int AdUsersUpdated { get; set; }

            public int AdCardUpdates { get; set; }

            public int AdPlateUpdates { get; set; }

            public int UsersRemoved { get; set; }

            public int DefaultDepartmentUsers { get; set; }

            public int UsersReset { get; set; }

            public int PlateChanges { get; set; }

            public bool HasChanges
            {
                get
                {
                    return UsersRemoved > 0 || UsersAdded > 0 || UsersUpdated > 0 || CardChanges > 0 || DefaultDepartmentUsers > 0 || UsersReset > 0 || PlateChanges > 0;
                }
            }

            public bool HasCardChanges
            {
                get
                {
                    return AdUsersUpdated > 0 || AdCardUpdates > 0 || AdPlateUpdates > 0;
                }
            }

            public void ResetCounters()
            {
                UsersUpdated = 0;
                UsersAdded = 0;
                CardChanges = 0;
                AdUsersUpdated = 0;
                AdCardUpdates = 0;
                AdPlateUpdates = 0;
                UsersRemoved = 0;
                DefaultDepartmentUsers = 0;
                UsersReset = 0;
                PlateChanges = 0;
            }
        }
    }
}
