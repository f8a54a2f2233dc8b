/*
 * Keeps user records in a local access-control database in step with the members of selected Azure
 * groups across one or more tenants, on a timer. CustomStart reads the settings into fields,
 * builds one AzureTenantNet2UserAttributes per tenant and schedules the first run. ScheduleNextRun
 * and OnSyncTimer then chain runs: OnSyncTimer calls RunSync when connected, and RunSync's finally
 * block schedules the next run. A run goes through SyncRunContext. RunCheckAsync loads local data
 * and each tenant's groups, ValidateAsync maps group members into AzureNet2User objects, RunSync
 * creates or updates local users, and ApplyChanges handles unmatched users, commits access levels,
 * releases held numbers, syncs photos and runs the optional external program. The isRunning,
 * isStopping and isNet2Offline flags, the failure counters, pinOwners and pendingCards are shared
 * between these steps and across runs.
 */
using A;
using AzureADXS.AzureDAOs;
using AzureADXS.Logic;
using B;
using a;
using log4net;
using Net2AzureSyncServer.DAOs;
using Net2Base.DAO;
using Net2SrvBase;
using Newtonsoft.Json.Linq;
using Strings;
using AccessMode = CertificateTools.ChannelStatus; // Stopped = the Advanced edition (merged / personal access levels), Paused = Professional
using SyncStore = B.LoggingContext;
using AccessLevelManager = B.CardSyncTarget;
using PersonalAccessLevelManager = B.PersonalAccessManager;
using DiagnosticLog = a.ErrorReporter;
using MessageLogger = a.AppLog;
using LogSeverity = a.LogLevel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace AccessService
{
    internal class AzureSyncLogic : BaseLogic<SyncSettings>
    {
        /// <summary>
        /// Created in CustomStart only after the connection check passes. Every database read and
        /// write of a run goes through it, so the department lookups that follow its creation in
        /// CustomStart must stay below it.
        /// </summary>
        private UserAccessRepository repository;

        private const string ThirdPartyPrefix = "--THIRD PARTY: ";

        /// <summary>
        /// How disabled Azure accounts are treated. ResultCode.Pending moves them to
        /// disabledDepartmentId with access level 0. ResultCode.Failed treats them like enabled
        /// accounts. Under the default value the update methods leave them alone, and
        /// HandleUnmatchedUsers deletes local records that are not enabled.
        /// </summary>
        private ResultCode disabledUserMode;

        /// <summary>
        /// How local users with no matching Azure user are treated in HandleUnmatchedUsers. The
        /// default value deletes them. TransferDirection.Download moves them to missingDepartmentId
        /// and sets their access level to 0.
        /// </summary>
        private TransferDirection missingUserMode;

        /// <summary>
        /// After CustomStart exactly one of accessLevelManager and personalAccessLevelManager is
        /// non-null, chosen by usePersonalAccessLevels. Code that uses either one tests that flag
        /// first.
        /// </summary>
        private AccessLevelManager accessLevelManager;

        private PersonalAccessLevelManager personalAccessLevelManager;

        /// <summary>
        /// Built in CustomStart with the minimum delay setting. It answers whether a run is due at
        /// start and how many seconds remain in interval mode.
        /// </summary>
        private B.SyncSchedule scheduleCalculator;

        /// <summary>
        /// Set by RunSync for the length of a run. A second RunSync that starts while it is set
        /// logs and returns, and CustomStop polls it until it clears. It is volatile because timer
        /// callbacks and the stop request may run on different threads.
        /// </summary>
        private volatile bool isRunning;

        /// <summary>
        /// Once true it is never set back to false in this class. The loops in RunSync, SyncPhotos
        /// and RunExternalProcess poll it to end early, and ScheduleNextRun stops the service
        /// instead of scheduling another run.
        /// </summary>
        private volatile bool isStopping;

        /// <summary>
        /// Set by the disconnect listener and by runs that end in connection-type errors. While it
        /// is set, ScheduleNextRun waits its 60-second fallback and OnSyncTimer skips the sync.
        /// OnNet2Connected or OnRetryTimer clears it.
        /// </summary>
        private bool isNet2Offline;

        /// <summary>
        /// The preserve flags come from the settings whose names end in Once or OnlyInitially. When
        /// one is set, the matching value is written when a user is created, but UpdateEnabledUser,
        /// UpdateDisabledUser and UpdateMappedFields leave it unchanged afterwards.
        /// </summary>
        private bool preserveAccessLevels;

        private bool preserveDepartments;

        /// <summary>
        /// Given to every new user by BuildNet2User. UpdateMappedFields restores it on existing
        /// users unless preserveAntiPassback is set or an Azure attribute drives the field.
        /// </summary>
        private bool defaultAntiPassback;

        private bool preserveAntiPassback;

        /// <summary>
        /// Same rule as defaultAntiPassback, applied to the alarm-user field, with
        /// preserveAlarmUser as its preserve flag.
        /// </summary>
        private bool defaultAlarmUser;

        private bool preserveAlarmUser;

        /// <summary>
        /// When set, ValidateAsyncState walks nested group membership through AddGroupMembers.
        /// Otherwise only each matched group itself is queried.
        /// </summary>
        private bool includeNestedGroups;

        /// <summary>
        /// Read from AllowTemporaryAccessLevels. When SaveUser fails for an enabled user who holds
        /// temporary access, this flag makes it report the failure and leave the record unsaved,
        /// instead of revoking the access and saving again.
        /// </summary>
        private bool skipRetryOnUpdate;

        /// <summary>
        /// Refreshed at every run from IsDuplicatePinAllowed. When true, CheckPinConflict returns
        /// at once and pinOwners stays empty for the run.
        /// </summary>
        private bool pinChecksDisabled;

        /// <summary>
        /// Consecutive failure counters, one per error class. All four are reset after a run that
        /// gets through its user loop. In RunSync's finally block, the general, local-store or
        /// Azure counter going above 4 (the fifth failure in a row) stops the service.
        /// syncFailureCount stops it above 2, inside the licence-limit handler.
        /// </summary>
        private int azureFailureCount;

        private int generalFailureCount;

        private int net2FailureCount;

        private int syncFailureCount;

        /// <summary>
        /// Placeholder owner ids for PINs claimed by users with a negative UserId. RunSync resets
        /// it to -10 each run, and CheckPinConflict counts it down (-10, -11, ...), so these ids
        /// never clash with the positive ids of stored users.
        /// </summary>
        private int nextTemporaryUserId;

        /// <summary>
        /// Counts completed runs for SyncRunContext.OnRunCompleted, which resets it after the sixth
        /// run.
        /// </summary>
        private int runCounter;

        /// <summary>
        /// The disabled and missing department names and ids are resolved once in CustomStart
        /// through FindDepartmentId. Each id is -1 when its move-to-department mode is not
        /// selected.
        /// </summary>
        private string disabledDepartmentName;

        private int disabledDepartmentId;

        private string missingDepartmentName;

        private int missingDepartmentId;

        /// <summary>
        /// Used when SaveUser saves a user that has been moved out of sync. clearCardsOfMissing
        /// applies to records still marked enabled, and clearCardsOfDisabled applies to the rest.
        /// </summary>
        private bool clearCardsOfMissing;

        private bool clearCardsOfDisabled;

        /// <summary>
        /// Display name of access level 0, read at start. Wherever a user loses access, id 0 is
        /// written together with this name so the stored id and name stay paired.
        /// </summary>
        private string noAccessLevelName;

        /// <summary>
        /// One-shot timer for the next sync, replaced each time ScheduleNextRun creates one and
        /// cleared when it fires.
        /// </summary>
        private System.Timers.Timer syncTimer;

        /// <summary>
        /// One-shot timer that ends an offline pause after a failed run. OnRetryTimer and
        /// OnNet2Connected both stop it and set it to null.
        /// </summary>
        private System.Timers.Timer retryTimer;

        private bool usePersonalAccessLevels;

        /// <summary>
        /// Filled only when fixed sync times are configured, and read by ScheduleNextRun only in
        /// that mode.
        /// </summary>
        private List<Time> syncTimes;

        /// <summary>
        /// Keyed by tenant index with no gaps (0, 1, 2, ...) because CustomStart stops at the first
        /// missing tenant config. RunCheckAsyncState and ValidateAsyncState index their per-tenant
        /// lists by these keys.
        /// </summary>
        private Dictionary<int, AzureTenantNet2UserAttributes> tenants;

        /// <summary>
        /// Maps each PIN to its owner id and name for the current run. RunSync rebuilds it from
        /// stored users, and CheckPinConflict adds PINs as users claim them.
        /// </summary>
        private Dictionary<string, DepartmentRef> pinOwners;

        /// <summary>
        /// True under the AccessMode.Stopped licence. It is passed to AccessLevelManager.Prepare
        /// and decides whether ApplyChanges commits the shared manager's changes.
        /// </summary>
        private bool isCalculationToolLicence;

        /// <summary>
        /// Both triggers are built in CustomStart from the program-start and photo settings.
        /// RunExternalProcess and SyncPhotos act only when ConsumeTrigger returns true, and
        /// CustomStop stops both triggers.
        /// </summary>
        private PollTrigger externalProcessTrigger;

        private PollTrigger photoSyncTrigger;

        /// <summary>
        /// Read from the settings for each tenant in CustomStart and handed to that tenant's
        /// AzureXS client.
        /// </summary>
        private int logFlags;

        private static readonly ILog Log = LogManager.GetLogger(StringTable.GetString241());

        public int LogFlags
        {
            get { return this.logFlags; }
            set { this.logFlags = value; }
        }

        /// <summary>
        /// True when bit 256 of LogFlags is set. It gates the extra per-card and per-user debug
        /// lines.
        /// </summary>
        private bool IsDebugLogging
        {
            get { return (LogFlags & 256) == 256; }
        }

        /// <summary>
        /// Card and plate numbers taken away from another user during a run and held back from
        /// reassignment, keyed by number. See PurgeReleasedCards for how long an entry survives.
        /// </summary>
        private Dictionary<string, PendingCardEntry> pendingCards = new Dictionary<string, PendingCardEntry>();

        /// <summary>
        /// Set per tenant in CustomStart, then set again in RunSync from the tenant of each user
        /// before that user is processed. AddAccessMeans and SyncCards therefore filter with the
        /// list that belongs to the user being handled.
        /// </summary>
        private List<int> ignoredCardTypes = new List<int>();

        public AzureSyncLogic()
        {
            // ConfigureDiagnostics reads m_settings here in the constructor, so the settings must
            // already be available when the object is created.
            ConfigureDiagnostics();
        }

        /// <summary>
        /// When m_settings.G() is true, the five DiagnosticLog switches take the error, warning,
        /// change and status settings, with the status setting feeding two of them. The max-lines
        /// and interval values are passed only when at least one category is on; otherwise an info
        /// line is logged. When G() is false, all five switches receive false.
        /// </summary>
        private void ConfigureDiagnostics()
        {
            if (m_settings.G())
            {
                DiagnosticLog.B(m_settings.ReportErrors());
                DiagnosticLog.A(m_settings.ReportWarnings());
                DiagnosticLog.a(m_settings.ReportChanges());
                DiagnosticLog.C(m_settings.ReportStatus());
                DiagnosticLog.b(m_settings.ReportStatus());
                if (m_settings.ReportErrors() || m_settings.ReportWarnings() || m_settings.ReportChanges() || m_settings.ReportStatus())
                {
                    DiagnosticLog.A(m_settings.ReportMaxLines(), m_settings.ReportIntervalMinutes());
                    return;
                }
                Log.Info(StringTable.GetString83());
                return;
            }
            else
            {
                DiagnosticLog.B(false);
                DiagnosticLog.A(false);
                DiagnosticLog.a(false);
                DiagnosticLog.C(false);
                DiagnosticLog.b(false);
                Log.Info(StringTable.GetString84());
            }
        }

        protected override void OnFailedToStart(string message)
        {
            // The failure text goes to DiagnosticLog with GetString87 as the second argument, the
            // same argument RunSync passes on its fatal paths. The text is also logged as fatal.
            DiagnosticLog.A(StringTable.GetString85() + message + StringTable.GetString86(), StringTable.GetString87());
            Log.Fatal(message);
        }

        protected override void CustomStart()
        {
            Log.Debug(StringTable.GetString88());
            // Settings are checked before anything else. A false R() aborts start-up with an
            // exception before the connection is used.
            this.isCalculationToolLicence = (this.m_licenceType == AccessMode.Stopped);
            if (!this.m_settings.R())
            {
                throw new Exception(StringTable.GetString89());
            }
            // Start-up needs a live connection. Without one it throws rather than waiting, because
            // the department lookups below need the repository created here.
            if (this.m_net2XS.IsConnected)
            {
                Log.Debug(StringTable.GetString90());
                this.repository = new UserAccessRepository(this.m_net2XS);
                // The reconnect and state-change listeners keep isNet2Offline current between
                // runs. ScheduleNextRun and OnSyncTimer read that flag.
                this.m_net2XS.RegisterReconnectedListener(new App.Admin.CompletionCallback(this.OnNet2Connected));
                this.m_net2XS.RegisterStateChangedListener(new App.Admin.ShutdownCallback(this.OnNet2Disconnected));
            }
            else
            {
                throw new Exception(StringTable.GetString91());
            }
            this.missingUserMode = this.m_settings.RemovedUserMode();
            this.disabledUserMode = this.m_settings.DisabledUserMode();
            // Only ResultCode.Pending needs a target department. Other modes store -1 and never
            // clear the cards of disabled users.
            if (this.disabledUserMode == ResultCode.Pending)
            {
                this.disabledDepartmentName = this.m_settings.DisabledUserDepartment();
                this.disabledDepartmentId = this.repository.FindDepartmentId(this.disabledDepartmentName);
                this.clearCardsOfDisabled = this.m_settings.DisabledUserRemoveCards();
            }
            else
            {
                this.disabledDepartmentId = -1;
                this.clearCardsOfDisabled = false;
            }
            // Only TransferDirection.Download needs a target department for missing users. Other
            // modes store -1 and never clear the cards of missing users.
            if (this.missingUserMode == TransferDirection.Download)
            {
                this.missingDepartmentName = this.m_settings.RemovedUserDepartment();
                this.missingDepartmentId = this.repository.FindDepartmentId(this.missingDepartmentName);
                this.clearCardsOfMissing = this.m_settings.RemovedUserRemoveCards();
            }
            else
            {
                this.missingDepartmentId = -1;
                this.clearCardsOfMissing = false;
            }
            if (this.m_settings.NestedGroups())
            {
                this.includeNestedGroups = true;
                Log.Info(StringTable.GetString92());
            }
            else
            {
                Log.Info(StringTable.GetString93());
            }
            // These flags are copied once. Changing a setting while the service runs has no effect
            // until the next start.
            this.preserveAccessLevels = this.m_settings.SyncAccessLevelsOnce();
            this.preserveDepartments = this.m_settings.SyncDepartmentsOnce();
            this.defaultAntiPassback = this.m_settings.AntiPassbackUserDefault();
            this.defaultAlarmUser = this.m_settings.AlarmUserDefault();
            this.preserveAlarmUser = this.m_settings.AlarmUserOnlyInitially();
            this.preserveAntiPassback = this.m_settings.AntiPassbackOnlyInitially();
            // Looked up once so later code can pair access level id 0 with its display name.
            this.noAccessLevelName = this.m_net2XS.GetAccessLevelName(0);
            // Decides in SaveUser whether enabled users holding temporary access are retried after
            // a failed save.
            this.skipRetryOnUpdate = this.m_settings.AllowTemporaryAccessLevels();
            Log.InfoFormat(StringTable.GetString94(),
                new object[]
                {
                    this.preserveAccessLevels ? StringTable.GetString96() : StringTable.GetString95(),
                    this.preserveDepartments ? StringTable.GetString96() : StringTable.GetString95(),
                    this.defaultAntiPassback ? StringTable.GetString96() : StringTable.GetString95(),
                    this.defaultAlarmUser ? StringTable.GetString96() : StringTable.GetString95(),
                    this.noAccessLevelName,
                    this.skipRetryOnUpdate ? StringTable.GetString96() : StringTable.GetString95(),
                    this.preserveAntiPassback ? StringTable.GetString96() : StringTable.GetString95(),
                    this.preserveAlarmUser ? StringTable.GetString96() : StringTable.GetString95()
                });
            if (this.missingUserMode == TransferDirection.Download)
            {
                Log.InfoFormat(StringTable.GetString97(),
                    this.missingDepartmentName,
                    this.clearCardsOfMissing ? StringTable.GetString96() : StringTable.GetString95());
            }
            if (this.disabledUserMode == ResultCode.Pending)
            {
                Log.InfoFormat(StringTable.GetString98(),
                    this.disabledDepartmentName,
                    this.clearCardsOfDisabled ? StringTable.GetString96() : StringTable.GetString95());
            }
            // Personal access levels are only possible under the AccessMode.Stopped licence. Every
            // other licence uses the shared AccessLevelManager.
            if (this.m_licenceType == AccessMode.Stopped)
            {
                this.usePersonalAccessLevels = this.m_settings.ShowAllAccessLevels();
            }
            else
            {
                this.usePersonalAccessLevels = false;
            }
            // Only picks the label for the log line below.
            string calculationTool;
            switch (this.m_licenceType)
            {
                case AccessMode.Paused:
                    calculationTool = StringTable.GetString99();
                    break;
                case AccessMode.Stopped:
                    calculationTool = StringTable.GetString100();
                    break;
                default:
                    calculationTool = StringTable.GetString101();
                    break;
            }
            Log.InfoFormat(StringTable.GetString102(), calculationTool);
            Log.InfoFormat(StringTable.GetString103(), this.usePersonalAccessLevels ? StringTable.GetString105() : StringTable.GetString104());
            if (this.usePersonalAccessLevels)
            {
                Log.InfoFormat(StringTable.GetString106(), this.m_settings.IncludeInactiveUsers() ? StringTable.GetString108() : StringTable.GetString107());
            }
            if (this.m_settings.IsPhotoSyncEnabled())
            {
                string daysAndHoursActive;
                if (this.m_settings.PhotoSyncUsesTimes())
                {
                    daysAndHoursActive = StringTable.GetString109() + string.Join<Time>(StringTable.GetString110(), this.m_settings.PhotoSyncTimes());
                }
                else
                {
                    daysAndHoursActive = string.Format(StringTable.GetString111(), this.m_settings.PhotoSyncInterval());
                }
                Log.InfoFormat(StringTable.GetString112(), daysAndHoursActive, this.m_settings.PhotoSyncBatchSize(), this.m_settings.PhotoSize());
            }
            else
            {
                Log.Info(StringTable.GetString113());
            }
            // The trigger is built even when photo sync is off, with the enabled flag passed in,
            // so CustomStop and ApplyChanges can use it without checking.
            this.photoSyncTrigger = new PollTrigger(this.m_settings.IsPhotoSyncEnabled(), this.m_settings.PhotoSyncUsesTimes(), this.m_settings.PhotoSyncInterval(), this.m_settings.PhotoSyncTimes());
            // A program is only reported when enabled and a program name is set. The trigger below
            // is still created either way.
            if (this.m_settings.IsProgramStartEnabled() && !string.IsNullOrWhiteSpace(this.m_settings.ProgramStartName()))
            {
                string daysAndHoursActive2;
                if (this.m_settings.ProgramStartUsesTimes())
                {
                    daysAndHoursActive2 = StringTable.GetString109() + string.Join<Time>(StringTable.GetString110(), this.m_settings.ProgramStartTimes());
                }
                else
                {
                    daysAndHoursActive2 = string.Format(StringTable.GetString111(), this.m_settings.ProgramStartInterval());
                }
                Log.InfoFormat(StringTable.GetString114(), string.Format(StringTable.GetString115(), this.m_settings.ProgramStartName(), this.m_settings.ProgramStartParameter()), daysAndHoursActive2);
            }
            this.externalProcessTrigger = new PollTrigger(this.m_settings.IsProgramStartEnabled(), this.m_settings.ProgramStartUsesTimes(), this.m_settings.ProgramStartInterval(), this.m_settings.ProgramStartTimes());
            this.tenants = new Dictionary<int, AzureTenantNet2UserAttributes>();
            // The Azure endpoints are static on AzureXS and are set before any tenant client is
            // created.
            AzureXS.LoginAddress = this.m_settings.AzureLoginAddress();
            AzureXS.GraphAddress = this.m_settings.GraphAddress();
            int num = this.m_settings.TenantCount();
            // Tenant configs are read by index until the first null, so the tenants dictionary
            // gets the keys 0, 1, 2 ... in order, without gaps.
            for (int i = 0; i < num; i++)
            {
                CatalogEntry catalogEntry = this.m_settings.ReadTenantConfig(i);
                if (catalogEntry == null)
                {
                    break;
                }
                AzureXS azureXS = new AzureXS(catalogEntry.TenantName, catalogEntry.ClientId, catalogEntry.ClientSecret);
                // LogFlags is read again for each tenant and copied onto that tenant's client.
                this.LogFlags = this.m_settings.b();
                azureXS.LogFlags = this.LogFlags;
                AzureTenantNet2UserAttributes azureTenantNet2UserAttributes = new AzureTenantNet2UserAttributes(catalogEntry, i, azureXS)
                {
                    CardAttributeName = this.m_settings.ReadTenantCardAttribute(i),
                    LicencePlateAttributeName = this.m_settings.ReadTenantLicencePlateAttribute(i),
                    PinAttributeName = this.m_settings.ReadTenantPinAttribute(i),
                    ValidFromDateAttributeName = this.m_settings.ReadTenantValidFromAttribute(i)
                };
                // The id mapping is added first under the key GetString116. BuildAzureUsers treats
                // that same key as the identifier of each Azure user.
                azureTenantNet2UserAttributes.AddAttributeAndNet2Field(StringTable.GetString116(), m_settings.AzureIdFieldName());
                Log.InfoFormat(StringTable.GetString117(), catalogEntry.TenantName, i, m_settings.AzureIdFieldName());
                // Each extra mapping is a pair: the Azure attribute name at index 0 and the local
                // field name at index 1. BuildNet2User and UpdateMappedFields rely on this layout.
                string[][] additionalMappings = this.m_settings.ReadAttributeMappings(i);
                for (int j = 0; j < additionalMappings.Length; j++)
                {
                    string[] array = additionalMappings[j];
                    Log.InfoFormat(StringTable.GetString118(), array[0], array[1]);
                    azureTenantNet2UserAttributes.AddAttributeAndNet2Field(array[0], array[1]);
                }
                azureTenantNet2UserAttributes.UseHexFormat = this.m_settings.ReadTenantCardHex(i);
                azureTenantNet2UserAttributes.UseMifareCards = this.m_settings.ReadTenantCardMifare(i);
                azureTenantNet2UserAttributes.UseSwappedBytes = this.m_settings.ReadTenantCardSwapped(i);
                azureTenantNet2UserAttributes.PaxtonCardType = this.m_settings.ReadTenantCardType(i);
                azureTenantNet2UserAttributes.IgnoredPaxtonCardTypes = this.m_settings.ReadIgnoredCardTypes(i);
                azureTenantNet2UserAttributes.DepartmentOrigin = this.m_settings.ReadTenantDepartmentSource(i);
                // A fixed department name is read only for SyncState.Completed, and a department
                // attribute name only for SyncState.Faulted. AssignDepartment uses the matched
                // group name for SyncState.Running.
                azureTenantNet2UserAttributes.FixedDepartmentName = (azureTenantNet2UserAttributes.DepartmentOrigin == SyncState.Completed ? this.m_settings.ReadTenantFixedDepartment(i) : StringTable.GetString119());
                if (azureTenantNet2UserAttributes.DepartmentOrigin == SyncState.Faulted)
                {
                    azureTenantNet2UserAttributes.DepartmentAttributeName = this.m_settings.ReadTenantDepartmentAttribute(i);
                }
                // Overwritten for each tenant. Only its use in the log line matters here, because
                // RunSync sets it again for every user.
                this.ignoredCardTypes = this.m_settings.ReadIgnoredCardTypes(i);
                // The names come from the CardType enum, so a configured number with no enum
                // member yields null in the joined text.
                string text = (this.ignoredCardTypes != null && Enumerable.Any<int>(this.ignoredCardTypes)) ? (StringTable.GetString15() + string.Join(StringTable.GetString110(), from cardType in this.ignoredCardTypes
                                                                                                                                                     select Enum.GetName(typeof(CardType), cardType)) + StringTable.GetString15()) : StringTable.GetString120();
                string name = Enum.GetName(typeof(SyncState), azureTenantNet2UserAttributes.DepartmentOrigin);
                Log.InfoFormat(StringTable.GetString121(), new object[]
                {
                    azureTenantNet2UserAttributes.FullCardMappingName,
                    azureTenantNet2UserAttributes.FullLicencePlateMappingName,
                    azureTenantNet2UserAttributes.FullPinMappingName,
                    azureTenantNet2UserAttributes.UseMifareCards,
                    azureTenantNet2UserAttributes.UseHexFormat,
                    azureTenantNet2UserAttributes.UseSwappedBytes,
                    azureTenantNet2UserAttributes.PaxtonCardType,
                    name,
                    azureTenantNet2UserAttributes.FixedDepartmentName,
                    azureTenantNet2UserAttributes.FullDepartmentMappingName,
                    text
                });
                this.tenants.Add(i, azureTenantNet2UserAttributes);
            }
            // Both managers use one SyncStore built on the same connection. SourceName is a static
            // set on the type before either manager is created.
            SyncStore syncStore = new SyncStore(this.m_net2XS);
            SyncStore.SourceName = StringTable.GetString122();
            // Only the manager that matches usePersonalAccessLevels is created, and the other one
            // is set to null.
            if (this.usePersonalAccessLevels)
            {
                this.personalAccessLevelManager = new PersonalAccessLevelManager(syncStore);
                this.accessLevelManager = null;
            }
            else
            {
                this.accessLevelManager = new AccessLevelManager(syncStore);
                this.personalAccessLevelManager = null;
            }
            if (this.m_settings.SyncUseTimes())
            {
                this.syncTimes = this.m_settings.SyncTimes();
            }
            this.scheduleCalculator = new B.SyncSchedule(this.m_net2XS, this.m_settings.SyncMinDelaySeconds());
            // An immediate first run is forced only in interval mode, and only when the schedule
            // calculator finds the last scheduled run already due at this moment. With fixed
            // times, the first run waits for the next listed time.
            bool forceStart = !this.m_settings.SyncUseTimes() && this.scheduleCalculator.IsDueAtStart(this.scheduleCalculator.LastScheduledRun(), DateTime.Now);
            this.ScheduleNextRun(forceStart);
            Log.Debug(StringTable.GetString123());
        }

        protected override void CustomStop()
        {
            Log.Debug(StringTable.GetString124());
            // isStopping is set before the wait so that a running sync, photo loop or external
            // program notices it and winds down.
            this.isStopping = true;
            this.photoSyncTrigger.Stop();
            this.externalProcessTrigger.Stop();
            // The wait polls isRunning every 300 ms and logs a debug line every tenth poll, about
            // every three seconds. It has no time limit.
            int i = 0;
            while (this.isRunning)
            {
                if (i % 10 == 0)
                {
                    Log.Debug(StringTable.GetString125());
                }
                Thread.Sleep(300);
                i++;
            }
            Log.Debug(StringTable.GetString126());
        }

        private void OnNet2Disconnected()
        {
            // Only flags the state. The next timer callback or ScheduleNextRun then falls back to
            // waiting instead of syncing.
            this.isNet2Offline = true;
            Log.Warn(StringTable.GetString127());
        }

        private void OnNet2Connected()
        {
            this.isNet2Offline = false;
            Log.Info(StringTable.GetString128());
            // A pending retry timer is no longer needed once the connection is back, so it is
            // stopped and dropped.
            if (this.retryTimer != null)
            {
                this.m_scheduler.StopTask(this.retryTimer);
                this.retryTimer = null;
            }
        }

        private void ScheduleNextRun(bool forceStart = false)
        {
            if (!this.isStopping)
            {
                // 60 seconds is the fallback delay. It is used while flagged offline and while the
                // connection is down without the flag.
                int num = 60;
                if (this.isNet2Offline)
                {
                    Log.Info(StringTable.GetString129());
                }
                else if (this.m_net2XS.IsConnected)
                {
                    if (forceStart)
                    {
                        // A forced start runs after 1 second instead of waiting for the schedule.
                        num = 1;
                    }
                    else if (this.m_settings.SyncUseTimes())
                    {
                        num = AcuClient.TimeHelper.SecondsUntilNextEvent(this.syncTimes, default(DateTime?));
                    }
                    else
                    {
                        num = this.scheduleCalculator.SecondsTillNextRun(this.m_settings.SyncIntervalSeconds());
                    }
                    // A negative delay is reported. Only a positive delay leads to a timer below.
                    if (num < 0)
                    {
                        DiagnosticLog.A(StringTable.GetString130(), StringTable.GetString87());
                    }
                }
                else
                {
                    Log.Warn(StringTable.GetString131());
                }
                if (num > 0)
                {
                    MessageLogger.A(string.Format(StringTable.GetString132(), num), LogSeverity.Success);
                    // The one-shot task takes milliseconds, hence the multiply; for example 60
                    // seconds becomes 60000 ms. OnSyncTimer fires once, and the next run is
                    // scheduled again from RunSync or OnSyncTimer.
                    this.syncTimer = this.m_scheduler.CreateOneTimeTask(num * 1000, new Scheduler.ScheduleCallback(this.OnSyncTimer), null);
                    return;
                }
            }
            else
            {
                // Once stopping has begun, scheduling ends here and the service is stopped
                // instead.
                Log.Debug(StringTable.GetString133());
                base.StopService();
            }
        }

        private void OnSyncTimer(object state)
        {
            Log.DebugFormat(StringTable.GetString134(), this.m_settings.SyncUseTimes() ? StringTable.GetString136() : StringTable.GetString135());
            // The fired timer is dropped before deciding whether to run.
            this.syncTimer = null;
            // The sync runs only when connected and not flagged offline. Otherwise it reschedules,
            // which while offline means another 60-second wait.
            if (this.m_net2XS.IsConnected && !this.isNet2Offline)
            {
                this.RunSync();
                return;
            }
            this.ScheduleNextRun(false);
        }

        private async void RunSync()
        {
            // The context collects all the data of one run. The fields left null here are filled
            // by RunCheckAsync and ValidateAsync before they are used.
            SyncRunContext context = new SyncRunContext();
            context.owner = this;
            // Temporary PIN owner ids restart at -10 every run, because pinOwners is rebuilt
            // below.
            this.nextTemporaryUserId = -10;
            context.groupNames = null;
            context.groupsByTenant = new List<List<AzureGroup>>();
            context.azureUsers = null;
            context.accessMeans = null;
            context.departmentIds = null;
            context.groupAttributes = new Dictionary<string, List<KeyValuePair<string, object>>>();
            context.users = null;
            Log.Debug(StringTable.GetString332());
            // Re-entry guard. A timer that fires while a run is still going only logs and returns;
            // the run in progress keeps isRunning and schedules the next run from its finally
            // block.
            if (this.isRunning)
            {
                Log.Warn(StringTable.GetString333());
                return;
            }
            this.isRunning = true;
            MessageLogger.a();
            try
            {
                // Loading runs on the thread pool. If stopping began during the load, the run ends
                // before anything is changed, and the finally block still runs.
                await context.RunCheckAsync();
                if (this.isStopping)
                {
                    return;
                }
                await context.ValidateAsync();
                // With no Azure users found in any tenant the run ends here, before
                // HandleUnmatchedUsers. An empty Azure result therefore deletes or moves no local
                // user. The failure counters are not reset on this path.
                if (context.users.Count == 0)
                {
                    DiagnosticLog.B(StringTable.GetString334());
                    return;
                }
                // When duplicate PINs are allowed, the owner map is left empty and
                // CheckPinConflict does nothing. Otherwise the map starts from the PINs of the
                // stored users.
                this.pinChecksDisabled = this.m_net2XS.IsDuplicatePinAllowed();
                if (this.pinChecksDisabled)
                {
                    this.pinOwners = new Dictionary<string, DepartmentRef>();
                    MessageLogger.A(StringTable.GetString335(), LogSeverity.Success);
                }
                else
                {
                    this.pinOwners = this.repository.GetUserIdsByPin();
                }
                // For each Azure user an access level is chosen from the names of its groups. Then
                // one of four paths runs, chosen by whether its id already has a local record and
                // whether the account counts as enabled. ResultCode.Failed counts disabled
                // accounts as enabled.
                foreach (KeyValuePair<string, AzureNet2User> keyValuePair in context.users)
                {
                    AzureNet2User value = keyValuePair.Value;
                    this.ignoredCardTypes = value.TenantProperties.IgnoredPaxtonCardTypes;
                    if (this.usePersonalAccessLevels)
                    {
                        value.Net2AccessLevel = this.personalAccessLevelManager.FindAccessLevel(value.LstAssignedAzureAccessLevelNames);
                    }
                    else
                    {
                        value.Net2AccessLevel = this.accessLevelManager.FindAccessLevel(value.LstAssignedAzureAccessLevelNames);
                    }
                    if (context.azureUsers.ContainsKey(keyValuePair.Key))
                    {
                        Net2UserInfoExAzure net2UserInfoExAzure = context.azureUsers[keyValuePair.Key];
                        if (value.IsAccountEnabled || this.disabledUserMode == ResultCode.Failed)
                        {
                            this.UpdateEnabledUser(net2UserInfoExAzure, value);
                        }
                        else
                        {
                            this.UpdateDisabledUser(net2UserInfoExAzure, value);
                        }
                    }
                    else if (value.IsAccountEnabled || this.disabledUserMode == ResultCode.Failed)
                    {
                        this.CreateEnabledUser(value);
                    }
                    else
                    {
                        this.CreateDisabledUser(value);
                    }
                    // Stopping breaks out after the current user. ApplyChanges is then skipped
                    // below, so unmatched users are not touched after a partial loop.
                    if (this.isStopping)
                    {
                        break;
                    }
                }
                // Reaching this point clears every failure streak, so only consecutive failed runs
                // add up toward the stop limits.
                this.generalFailureCount = 0;
                this.net2FailureCount = 0;
                this.azureFailureCount = 0;
                this.syncFailureCount = 0;
                if (!this.isStopping)
                {
                    context.ApplyChanges();
                }
            }
            catch (A.LicenceLimitException ex)
            {
                // BuildAzureUsers throws this when an id repeats outside the AccessMode.Stopped
                // licence. The third such failure in a row (count above 2), or any fatal one,
                // stops the service. Earlier ones only warn and the next run is scheduled.
                this.syncFailureCount++;
                if (this.syncFailureCount > 2 || ex.IsFatal())
                {
                    DiagnosticLog.A(StringTable.GetString336() + ex.Message + StringTable.GetString15(), StringTable.GetString87());
                    this.isStopping = true;
                }
                else
                {
                    Log.Warn(StringTable.GetString337() + ex.Message + StringTable.GetString12());
                }
            }
            catch (AzureException ex)
            {
                // Azure errors only add to the five-in-a-row limit checked in finally. The next
                // run is scheduled normally.
                DiagnosticLog.A(StringTable.GetString338() + ex.Message + StringTable.GetString12());
                this.azureFailureCount++;
            }
            catch (A.ControllerLimitException ex)
            {
                // A fatal controller limit first tries to free derived access levels that nobody
                // uses. If none can be freed, the service stops, and the return still passes
                // through finally. Otherwise the error is handled like a lost connection.
                if (ex.IsFatal())
                {
                    if (!context.FreeUnusedAccessLevels())
                    {
                        DiagnosticLog.A(StringTable.GetString339() + ex.Message + StringTable.GetString340(), StringTable.GetString87());
                        this.isStopping = true;
                        return;
                    }
                }
                else
                {
                    DiagnosticLog.A(StringTable.GetString341() + ex.Message + StringTable.GetString342());
                }
                // Trace: the flag is set here, and finally calls ScheduleNextRun, which sees it
                // and waits 60 seconds. OnRetryTimer clears the flag after 10 seconds, so the next
                // timer runs the sync normally.
                this.net2FailureCount++;
                this.isNet2Offline = true;
                this.retryTimer = this.m_scheduler.CreateOneTimeTask(10000.0, new Scheduler.ScheduleCallback(this.OnRetryTimer), null);
            }
            catch (App.Callbacks.SyncException ex)
            {
                // Same offline pause as above, but the retry timer clears the flag after 30
                // seconds.
                DiagnosticLog.A(StringTable.GetString341() + ex.Message + StringTable.GetString343());
                this.net2FailureCount++;
                this.isNet2Offline = true;
                this.retryTimer = this.m_scheduler.CreateOneTimeTask(30000.0, new Scheduler.ScheduleCallback(this.OnRetryTimer), null);
            }
            catch (SocketException ex)
            {
                // A socket error is treated as a lost connection, with the same 30-second offline
                // pause.
                DiagnosticLog.B(string.Format(StringTable.GetString344(), ex.Message, ex));
                this.net2FailureCount++;
                this.isNet2Offline = true;
                this.retryTimer = this.m_scheduler.CreateOneTimeTask(30000.0, new Scheduler.ScheduleCallback(this.OnRetryTimer), null);
            }
            catch (Exception arg)
            {
                // Any other error only adds to the general streak, and the next run is scheduled
                // as usual.
                DiagnosticLog.B(string.Format(StringTable.GetString345(), arg));
                this.generalFailureCount++;
            }
            finally
            {
                // The fifth consecutive failure of one class (a counter above 4) stops the
                // service. isRunning is cleared before rescheduling so the next timer can start a
                // run.
                if (this.generalFailureCount > 4 || this.net2FailureCount > 4 || this.azureFailureCount > 4)
                {
                    DiagnosticLog.A(StringTable.GetString346(), StringTable.GetString87());
                    this.isStopping = true;
                }
                this.isRunning = false;
                if (this.isStopping)
                {
                    Log.Warn(StringTable.GetString347());
                    // The service is stopped from here only when it is installed as a service.
                    // Otherwise only the warning is logged.
                    if (A.ServiceMode.IsInstalledService())
                    {
                        Log.Info(StringTable.GetString348());
                        this.StopService();
                    }
                }
                else
                {
                    this.ScheduleNextRun(false);
                    Log.Debug(StringTable.GetString349());
                }
                DiagnosticLog.d();
            }
        }

        public override bool Continue()
        {
            return !this.isStopping;
        }

        /// <summary>
        /// Ends the offline pause that a failed run started. The one-shot timer is stopped and set
        /// to null so that OnNet2Connected finds nothing left to stop.
        /// </summary>
        private void OnRetryTimer(object state)
        {
            Log.Debug(StringTable.GetString137());
            this.isNet2Offline = false;
            this.m_scheduler.StopTask(this.retryTimer);
            this.retryTimer = null;
        }

        private void UpdateDisabledUser(Net2UserInfoExAzure net2User, AzureNet2User azureUser)
        {
            bool flag = false;
            // Only the move-to-department mode changes anything. Under other modes the method
            // returns with IsHandled still false, which leaves the record to HandleUnmatchedUsers.
            if (this.disabledUserMode == ResultCode.Pending)
            {
                // The access level drops to 0 unless access levels are kept from the first sync.
                if (net2User.AccessLevelId != 0 && !this.preserveAccessLevels)
                {
                    DiagnosticLog.a(StringTable.GetString138() + net2User.AccessLevelName + StringTable.GetString139() + this.noAccessLevelName + StringTable.GetString140() + net2User.FullUserString + StringTable.GetString141());
                    net2User.AccessLevelId = 0;
                    net2User.AccessLevelName = this.noAccessLevelName;
                    flag = true;
                }
                // For disabled users the dates are synced only when the tenant maps the matching
                // attribute.
                if (azureUser.TenantProperties.ValidFromAttributeAttrIsSet)
                {
                    if (azureUser.ValidFromDate != net2User.ActivationDate)
                    {
                        DiagnosticLog.a(StringTable.GetString142(), new object[]
                        {
                            net2User.ActivationDate,
                            azureUser.ValidFromDate,
                            net2User.FullUserString
                        });
                        net2User.ActivationDate = new DateTime?(azureUser.ValidFromDate);
                        flag = true;
                    }
                }
                if (azureUser.TenantProperties.ValidToAttributeAttrIsSet)
                {
                    if (azureUser.ValidToDate != net2User.ExpiryDate)
                    {
                        DiagnosticLog.a(StringTable.GetString143(), new object[]
                        {
                            net2User.ExpiryDate,
                            azureUser.ValidToDate,
                            net2User.FullUserString
                        });
                        net2User.ExpiryDate = new DateTime?(azureUser.ValidToDate);
                        flag = true;
                    }
                }
                if (azureUser.TenantProperties.PinAttrIsSet)
                {
                    // A blank Azure PIN becomes the GetString5 placeholder. The stored PIN is
                    // compared with null mapped to that same placeholder.
                    string text = string.IsNullOrWhiteSpace(azureUser.Pincode) ? StringTable.GetString5() : azureUser.Pincode;
                    if (text != (net2User.PinCode ?? StringTable.GetString5()))
                    {
                        DiagnosticLog.a(StringTable.GetString144(), new object[]
                        {
                            net2User.FullUserString
                        });
                        // The new PIN is set first. CheckPinConflict may then set it to null if
                        // another user already holds it.
                        net2User.PinCode = text;
                        this.CheckPinConflict(net2User);
                        flag = true;
                    }
                }
                // The user is moved to the disabled department unless departments are kept from
                // the first sync.
                if (!this.preserveDepartments && net2User.DepartmentId != this.disabledDepartmentId)
                {
                    DiagnosticLog.a(StringTable.GetString145(), new object[]
                    {
                        this.disabledDepartmentName,
                        net2User.DepartmentName,
                        net2User.FullUserString
                    });
                    net2User.DepartmentId = this.disabledDepartmentId;
                    net2User.DepartmentName = this.disabledDepartmentName;
                    flag = true;
                }
                // UpdateMappedFields comes first in the OR so that it runs even when something
                // above has already changed.
                flag = (this.UpdateMappedFields(net2User, azureUser) || flag);
                // A changed record is saved as disabled, which may remove its cards. An unchanged
                // record only has its cards and plates synced, and only when cards of disabled
                // users are kept.
                if (flag)
                {
                    this.SaveUser(net2User, true, false);
                }
                else if (!this.clearCardsOfDisabled)
                {
                    this.SyncAccessMeans(net2User, azureUser);
                }
                // Marking the record handled keeps HandleUnmatchedUsers from treating it again.
                net2User.IsHandled = true;
            }
        }

        private void UpdateEnabledUser(Net2UserInfoExAzure net2User, AzureNet2User azureUser)
        {
            bool flag = false;
            if (!this.preserveAccessLevels)
            {
                // In personal mode the computed level is attached to the record. When the manager
                // says it cannot be applied to this user, the level's id and name are copied onto
                // the record, and SaveUser writes them.
                if (this.usePersonalAccessLevels)
                {
                    net2User.DeterminedPersonalAccessLevel = azureUser.Net2AccessLevel;
                    if (!this.personalAccessLevelManager.CanApplyAccessLevel(net2User.UserId, net2User.DeterminedPersonalAccessLevel))
                    {
                        DiagnosticLog.a(StringTable.GetString146() + net2User.FullUserString + StringTable.GetString147());
                        net2User.AccessLevelId = azureUser.Net2AccessLevel.AccessLevelId;
                        net2User.AccessLevelName = azureUser.Net2AccessLevel.AccessLevelName;
                        flag = true;
                    }
                }
                else if (azureUser.Net2AccessLevel.AccessLevelId != net2User.AccessLevelId)
                {
                    DiagnosticLog.a(StringTable.GetString148() + net2User.AccessLevelName + StringTable.GetString149() + azureUser.Net2AccessLevel.AccessLevelName + StringTable.GetString150() + net2User.FullUserString + StringTable.GetString151());
                    net2User.AccessLevelId = azureUser.Net2AccessLevel.AccessLevelId;
                    net2User.AccessLevelName = azureUser.Net2AccessLevel.AccessLevelName;
                    flag = true;
                }
            }
            // The activation date is compared for every enabled user, whether or not a valid-from
            // attribute is mapped.
            if (azureUser.ValidFromDate != net2User.ActivationDate)
            {
                DiagnosticLog.a(StringTable.GetString152(), new object[]
                {
                    net2User.ActivationDate,
                    azureUser.ValidFromDate,
                    net2User.FullUserString
                });
                net2User.ActivationDate = new DateTime?(azureUser.ValidFromDate);
                flag = true;
            }
            // The expiry date is synced only when the tenant maps a valid-to attribute.
            if (azureUser.TenantProperties.ValidToAttributeAttrIsSet)
            {
                if (azureUser.ValidToDate != net2User.ExpiryDate)
                {
                    DiagnosticLog.a(StringTable.GetString153(), new object[]
                    {
                        net2User.ExpiryDate,
                        azureUser.ValidToDate,
                        net2User.FullUserString
                    });
                    net2User.ExpiryDate = new DateTime?(azureUser.ValidToDate);
                    flag = true;
                }
            }
            if (azureUser.TenantProperties.PinAttrIsSet)
            {
                // Blank or null values on either side become the same placeholder, so null against
                // whitespace is not a change.
                string text = string.IsNullOrWhiteSpace(azureUser.Pincode) ? StringTable.GetString5() : azureUser.Pincode;
                string text2 = string.IsNullOrWhiteSpace(net2User.PinCode) ? StringTable.GetString5() : net2User.PinCode;
                if (text != text2)
                {
                    DiagnosticLog.a(StringTable.GetString154(), new object[]
                    {
                        net2User.FullUserString
                    });
                    net2User.PinCode = text;
                    this.CheckPinConflict(net2User);
                    flag = true;
                }
            }
            // Departments are compared by id. A name longer than the destination field is cut to
            // that length first; for example, with a limit of 20 a 25-character name keeps its
            // first 20 characters. The cut name is also written back into the Azure user object.
            if (!this.preserveDepartments && azureUser.DepartmentNameId.GetId() != net2User.DepartmentId)
            {
                int num = DateDefaults.GetDestinationFldLength(StringTable.GetString155());
                if (azureUser.DepartmentNameId.GetName().Length > num)
                {
                    azureUser.DepartmentNameId.SetName(azureUser.DepartmentNameId.GetName().Substring(0, num));
                    DiagnosticLog.A(StringTable.GetString156(), new object[]
                    {
                        net2User.FullUserString,
                        azureUser.DepartmentNameId.GetName()
                    });
                }
                DiagnosticLog.a(StringTable.GetString157(), new object[]
                {
                    net2User.DepartmentName,
                    azureUser.DepartmentNameId.GetName(),
                    net2User.FullUserString
                });
                net2User.DepartmentId = azureUser.DepartmentNameId.GetId();
                net2User.DepartmentName = azureUser.DepartmentNameId.GetName();
                flag = true;
            }
            flag = (this.UpdateMappedFields(net2User, azureUser) || flag);
            if (flag)
            {
                // A save is made only when a field changed. The user is saved as not disabled, so
                // no cards are removed.
                this.SaveUser(net2User, false, false);
            }
            // Cards and plates are synced for every enabled user, whether or not it was saved.
            this.SyncAccessMeans(net2User, azureUser);
            net2User.IsHandled = true;
        }

        private void SaveUser(Net2UserInfoExAzure net2User, bool isDisabled, bool skipImage = false)
        {
            try
            {
                // A personal level with a negative id is saved through SaveUserInfo. Every other
                // case goes through UpdateUser.
                if (this.usePersonalAccessLevels && net2User.DeterminedPersonalAccessLevel != null && net2User.DeterminedPersonalAccessLevel.AccessLevelId < 0)
                {
                    this.repository.SaveUserInfo(net2User, skipImage);
                }
                else
                {
                    this.repository.UpdateUser(net2User, skipImage);
                }
                // isDisabled means the user has been moved out of sync. A record still marked
                // enabled here is a missing user, so clearCardsOfMissing decides; otherwise
                // clearCardsOfDisabled decides.
                if (isDisabled && (net2User.IsAccountEnabled ? this.clearCardsOfMissing : this.clearCardsOfDisabled))
                {
                    this.RemoveCards(net2User);
                }
            }
            catch (Exception ex)
            {
                // A failed save is retried only for users holding temporary access. The access is
                // revoked and the same save is repeated once, unless skipRetryOnUpdate is set and
                // the user is enabled, in which case it is only reported. Users without temporary
                // access get the error reported and rethrown, which ends the run in RunSync's
                // handlers.
                if (this.repository.UserHasTemporaryAccess(net2User.UserId))
                {
                    if (this.skipRetryOnUpdate && !isDisabled)
                    {
                        DiagnosticLog.A(StringTable.GetString158() + net2User.GetFullName(true) + StringTable.GetString159());
                    }
                    else
                    {
                        this.repository.RevokeTemporaryAccess(net2User.UserId);
                        string text = isDisabled ? StringTable.GetString161() : StringTable.GetString160();
                        DiagnosticLog.A(StringTable.GetString158() + net2User.GetFullName(true) + StringTable.GetString162() + text);
                        if (this.usePersonalAccessLevels && net2User.DeterminedPersonalAccessLevel != null && net2User.DeterminedPersonalAccessLevel.AccessLevelId < 0)
                        {
                            this.repository.SaveUserInfo(net2User, skipImage);
                        }
                        else
                        {
                            this.repository.UpdateUser(net2User, skipImage);
                        }
                        if (isDisabled && (this.clearCardsOfMissing || this.clearCardsOfDisabled))
                        {
                            this.RemoveCards(net2User);
                        }
                    }
                }
                else
                {
                    DiagnosticLog.B(StringTable.GetString163() + net2User.GetFullName(true) + StringTable.GetString164() + ex.Message + StringTable.GetString165());
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes each number in the record's LstCardNumbers from the database, by number only.
        /// The in-memory list is left as it is.
        /// </summary>
        private void RemoveCards(Net2UserInfoExAzure net2User)
        {
            DiagnosticLog.a(StringTable.GetString166() + net2User.FullUserString + StringTable.GetString15());
            foreach (PaxtonAccessMeans paxtonAccessMeans in net2User.LstCardNumbers)
            {
                this.repository.DeleteAccessMeans(paxtonAccessMeans.AccessMeansNumber);
            }
        }

        /// <summary>
        /// Reloads the stored user and rewrites the whole record with only the PIN replaced,
        /// carrying over the custom field values read before the change. A missing activation date
        /// is written as DateDefaults.GetMinimumDateTime(). ExpiryDate.Value requires the stored
        /// user to have an expiry date.
        /// </summary>
        private void ClearPin(int userId)
        {
            Net2UserInfo net2UserInfo = this.repository.GetUserInfo(userId);
            string[] fields = this.m_net2XS.GetCustomFieldValues(net2UserInfo);
            net2UserInfo.PinCode = StringTable.GetString5();
            this.m_net2XS.UpdateUserRecord(net2UserInfo.UserId, net2UserInfo.AccessLevelId, net2UserInfo.DepartmentId, net2UserInfo.AntiPassbackUser, net2UserInfo.AlarmUser, net2UserInfo.FirstName, net2UserInfo.MiddleName, net2UserInfo.Surname, net2UserInfo.Telephone, net2UserInfo.Extension, net2UserInfo.PinCode, net2UserInfo.ActivationDate ?? DateDefaults.GetMinimumDateTime(), net2UserInfo.Active, net2UserInfo.Fax, net2UserInfo.ExpiryDate.Value, fields);
        }

        private void CheckPinConflict(Net2UserInfoExAzure net2User)
        {
            // When duplicate PINs are allowed, no owner tracking takes place.
            if (this.pinChecksDisabled)
            {
                return;
            }
            string pinCode = net2User.PinCode;
            // An empty PIN claims nothing and is left as it is.
            if (!string.IsNullOrEmpty(pinCode))
            {
                // A PIN held by a different owner id is a conflict. This user's PIN is set to null
                // either way, and the map keeps the first owner. For example, if stored user 42
                // holds 1234 and a new user asks for 1234, user 42's PIN is cleared in the
                // database, the new user gets none, and the map still names 42.
                if (this.pinOwners.ContainsKey(pinCode))
                {
                    if (net2User.UserId != this.pinOwners[pinCode].GetId())
                    {
                        string ownerName = this.pinOwners[pinCode].GetName();
                        int num = this.pinOwners[pinCode].GetId();
                        // A positive owner id is a stored user, whose PIN is cleared in the
                        // database. A temporary id belongs to a user claimed earlier in this run
                        // that has no stored record, so only a report is made.
                        if (num > 0)
                        {
                            this.ClearPin(num);
                            DiagnosticLog.A(StringTable.GetString167() + pinCode + StringTable.GetString168() + ownerName + StringTable.GetString169() + net2User.GetFullName(true) + StringTable.GetString170());
                        }
                        else
                        {
                            DiagnosticLog.A(StringTable.GetString167() + pinCode + StringTable.GetString168() + ownerName + StringTable.GetString169() + net2User.GetFullName(true) + StringTable.GetString12());
                        }
                        net2User.PinCode = null;
                        return;
                    }
                }
                else
                {
                    // An unclaimed PIN is recorded for this user. A negative UserId is recorded
                    // under the next temporary id, -10, then -11 and so on, so that later
                    // claimants in the run see a conflict.
                    if (net2User.UserId < 0)
                    {
                        Log.Debug(string.Format(StringTable.GetString171(), pinCode, net2User.GetFullName(true), this.nextTemporaryUserId));
                        this.pinOwners.Add(pinCode, new DepartmentRef(this.nextTemporaryUserId--, net2User.GetFullName(true)));
                        return;
                    }
                    Log.Debug(string.Format(StringTable.GetString172(), pinCode, net2User.GetFullName(true), net2User.UserId));
                    this.pinOwners.Add(pinCode, new DepartmentRef(net2User.UserId, net2User.GetFullName(true)));
                }
            }
        }

        private void CreateEnabledUser(AzureNet2User azureUser)
        {
            Net2UserInfoExAzure net2UserInfoExAzure = this.BuildNet2User(azureUser);
            // The PIN is checked before the name test, so the PIN is entered in pinOwners even
            // when the user is then skipped.
            this.CheckPinConflict(net2UserInfoExAzure);
            // A user with no first, middle or surname is not created. An error is reported
            // instead.
            if (string.IsNullOrWhiteSpace(net2UserInfoExAzure.FirstName) && string.IsNullOrWhiteSpace(net2UserInfoExAzure.MiddleName) && string.IsNullOrWhiteSpace(net2UserInfoExAzure.Surname))
            {
                DiagnosticLog.B(StringTable.GetString173() + net2UserInfoExAzure.ToString() + StringTable.GetString174(), new object[]
                {
                    LogSeverity.Error
                });
                return;
            }
            string arg;
            // In personal mode with a negative level id, the user is stored through
            // RegisterUserAreas, and the personal level is then written with the UserId the record
            // holds after that call. Otherwise a plain RegisterUser is used.
            if (this.usePersonalAccessLevels && azureUser.Net2AccessLevel != null && azureUser.Net2AccessLevel.AccessLevelId < 0)
            {
                net2UserInfoExAzure.DeterminedPersonalAccessLevel = azureUser.Net2AccessLevel;
                this.repository.RegisterUserAreas(net2UserInfoExAzure);
                this.personalAccessLevelManager.WriteAccessLevel(net2UserInfoExAzure.UserId, net2UserInfoExAzure.DeterminedPersonalAccessLevel);
                arg = StringTable.GetString175();
            }
            else
            {
                this.repository.RegisterUser(net2UserInfoExAzure);
                arg = StringTable.GetString176();
            }
            DiagnosticLog.a(StringTable.GetString177(), new object[]
            {
                net2UserInfoExAzure.FullUserString,
                arg
            });
            // Cards and plates are added after the user has been stored so they can be tied to its
            // id.
            this.AddAccessMeans(net2UserInfoExAzure);
        }

        private void CreateDisabledUser(AzureNet2User azureUser)
        {
            // Only the move-to-department mode creates disabled users. Under the default or any
            // other mode, a disabled Azure user with no local record is not created.
            if (this.disabledUserMode == ResultCode.Pending)
            {
                bool flag = false;
                Net2UserInfoExAzure net2UserInfoExAzure = this.BuildNet2User(azureUser);
                this.CheckPinConflict(net2UserInfoExAzure);
                // The values from BuildNet2User are overridden: the disabled department and access
                // level 0.
                net2UserInfoExAzure.DepartmentName = this.disabledDepartmentName;
                net2UserInfoExAzure.DepartmentId = this.disabledDepartmentId;
                net2UserInfoExAzure.AccessLevelName = this.noAccessLevelName;
                net2UserInfoExAzure.AccessLevelId = 0;
                if (string.IsNullOrWhiteSpace(net2UserInfoExAzure.FirstName) && string.IsNullOrWhiteSpace(net2UserInfoExAzure.MiddleName) && string.IsNullOrWhiteSpace(net2UserInfoExAzure.Surname))
                {
                    MessageLogger.A(StringTable.GetString178() + net2UserInfoExAzure.ToString() + StringTable.GetString174(), LogSeverity.Error);
                    return;
                }
                this.repository.RegisterUser(net2UserInfoExAzure);
                // Cards and plates are added only when cards of disabled users are kept. The log
                // line says which case applied.
                if (!this.clearCardsOfDisabled)
                {
                    this.AddAccessMeans(net2UserInfoExAzure);
                    flag = true;
                }
                string arg = flag ? StringTable.GetString180() : StringTable.GetString179();
                DiagnosticLog.a(StringTable.GetString181(), new object[]
                {
                    net2UserInfoExAzure.FullUserString,
                    arg
                });
            }
        }

        /// <summary>
        /// Lifecycle of a held number. A number taken from another user gets Count 2, so it
        /// survives the purge of that run. ValidateAsyncState sets every Count to 0 at the start of
        /// the next run. Each request for the number in that run adds 1 and is refused. At the end,
        /// entries below 2 are dropped, so the number is free from the following run unless it was
        /// requested at least twice.
        /// </summary>
        private void PurgeReleasedCards()
        {
            // Keys are collected first and removed afterwards, because a dictionary can't be
            // changed while it is enumerated.
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, PendingCardEntry> keyValuePair in this.pendingCards)
            {
                if (keyValuePair.Value.Count < 2)
                {
                    list.Add(keyValuePair.Key);
                }
            }
            foreach (string text in list)
            {
                DiagnosticLog.A(StringTable.GetString182(), new object[]
                {
                    text
                });
                this.pendingCards.Remove(text);
            }
        }

        private void AddAccessMeans(Net2UserInfoExAzure net2User)
        {
            // The ignore set comes from the current user's tenant. Ignored card types are reported
            // and skipped.
            HashSet<int> set = new HashSet<int>(this.ignoredCardTypes);
            foreach (PaxtonAccessMeans paxtonAccessMeans in net2User.LstCardNumbers)
            {
                if (set.Contains((int)paxtonAccessMeans.CardType))
                {
                    DiagnosticLog.A(string.Format(StringTable.GetString183(), paxtonAccessMeans, net2User.FullUserString));
                }
                else if (!this.IsAccessMeansTaken(paxtonAccessMeans.AccessMeansNumber, net2User, false))
                {
                    this.repository.AddAccessMeans(net2User.UserId, paxtonAccessMeans.AccessMeansNumber, (int)paxtonAccessMeans.CardType);
                    DiagnosticLog.a(StringTable.GetString184(), new object[]
                    {
                        paxtonAccessMeans.ToString(),
                        net2User.FullUserString
                    });
                }
            }
            // Plates are added with CardType.LicensePlate and pass no ignore filter.
            foreach (string text in net2User.LstLicencePlates)
            {
                if (!this.IsAccessMeansTaken(text, net2User, true))
                {
                    this.repository.AddAccessMeans(net2User.UserId, text, (int)CardType.LicensePlate);
                    DiagnosticLog.a(StringTable.GetString185(), new object[]
                    {
                        text,
                        net2User.FullUserString
                    });
                }
            }
        }

        private bool IsAccessMeansTaken(string accessMeansNumber, Net2UserInfoExAzure net2User, bool isLicencePlate = false)
        {
            // A held number is refused, and each request raises its count; see PurgeReleasedCards.
            if (this.pendingCards.ContainsKey(accessMeansNumber))
            {
                DiagnosticLog.A(StringTable.GetString186(), new object[]
                {
                    accessMeansNumber,
                    isLicencePlate ? StringTable.GetString188() : StringTable.GetString187(),
                    net2User.FullUserString
                });
                PendingCardEntry entry = this.pendingCards[accessMeansNumber];
                entry.Count++;
                return true;
            }
            int num2 = this.repository.GetUserId(accessMeansNumber, isLicencePlate);
            // An owner id of 0 or below means nobody holds the number, so it is free.
            if (num2 <= 0)
            {
                return false;
            }
            Net2UserInfo net2UserInfo = this.repository.GetUserInfo(num2);
            DiagnosticLog.A(StringTable.GetString189(), new object[]
            {
                accessMeansNumber,
                net2UserInfo.GetFullName(true),
                net2User.FullUserString,
                isLicencePlate ? StringTable.GetString191() : StringTable.GetString190()
            });
            // The number is taken from the other owner now but is not given to this user in this
            // run. The pending entry keeps it from being handed out until it is purged.
            this.repository.DeleteAccessMeans(accessMeansNumber);
            this.pendingCards.Add(accessMeansNumber, new PendingCardEntry());
            return true;
        }

        private void HandleUnmatchedUsers(Dictionary<string, Net2UserInfoExAzure> net2Users)
        {
            foreach (KeyValuePair<string, Net2UserInfoExAzure> keyValuePair in net2Users)
            {
                // Only records not marked IsHandled are considered: local users with no Azure
                // match, and disabled matches that UpdateDisabledUser left alone.
                if (!keyValuePair.Value.IsHandled)
                {
                    // A record that is not enabled, under the default disabled mode, is deleted.
                    if (!keyValuePair.Value.IsAccountEnabled && this.disabledUserMode == default(ResultCode))
                    {
                        DiagnosticLog.a(StringTable.GetString192() + keyValuePair.Value.FullUserString + StringTable.GetString193());
                        this.repository.DeleteUser(keyValuePair.Value.UserId);
                    }
                    else if (!keyValuePair.Value.IsAccountEnabled && this.disabledUserMode == ResultCode.Pending)
                    {
                        // In move-to-department mode the record is moved to the disabled
                        // department. A record already there is still saved when cards of disabled
                        // users are cleared and it has any cards, because SaveUser removes them.
                        bool flag = false;
                        if (keyValuePair.Value.DepartmentId != this.disabledDepartmentId)
                        {
                            DiagnosticLog.a(StringTable.GetString192() + keyValuePair.Value.FullUserString + StringTable.GetString194() + this.disabledDepartmentName + StringTable.GetString151());
                            keyValuePair.Value.DepartmentId = this.disabledDepartmentId;
                            keyValuePair.Value.DepartmentName = this.disabledDepartmentName;
                            flag = true;
                        }
                        else if (this.clearCardsOfDisabled && keyValuePair.Value.LstCardNumbers.Count >= 1)
                        {
                            flag = true;
                        }
                        if (flag)
                        {
                            this.SaveUser(keyValuePair.Value, true, false);
                        }
                    }
                    else if (keyValuePair.Value.IsAccountEnabled || this.disabledUserMode != ResultCode.Failed)
                    {
                        // Reached by enabled records and by disabled records under modes other
                        // than the default, Pending and Failed. A disabled record under
                        // ResultCode.Failed is left unchanged. ValidateAsyncState marks records
                        // with no Azure match as enabled, so they land here and follow
                        // missingUserMode.
                        if (this.missingUserMode == default(TransferDirection))
                        {
                            DiagnosticLog.a(StringTable.GetString192() + keyValuePair.Value.FullUserString + StringTable.GetString195());
                            this.repository.DeleteUser(keyValuePair.Value.UserId);
                        }
                        else if (this.missingUserMode == TransferDirection.Download)
                        {
                            // In move mode the department changes unless departments are kept, and
                            // the access level drops to 0. The record is saved as disabled, so the
                            // missing-user card rule applies to it.
                            bool flag2 = false;
                            if (!this.preserveDepartments && keyValuePair.Value.DepartmentId != this.missingDepartmentId)
                            {
                                DiagnosticLog.a(StringTable.GetString192() + keyValuePair.Value.FullUserString + StringTable.GetString196() + this.missingDepartmentName + StringTable.GetString151());
                                flag2 = true;
                                keyValuePair.Value.DepartmentId = this.missingDepartmentId;
                                keyValuePair.Value.DepartmentName = this.missingDepartmentName;
                            }
                            if (keyValuePair.Value.AccessLevelId != 0)
                            {
                                DiagnosticLog.a(StringTable.GetString192() + keyValuePair.Value.FullUserString + StringTable.GetString197() + this.noAccessLevelName + StringTable.GetString151());
                                flag2 = true;
                                keyValuePair.Value.AccessLevelId = 0;
                                keyValuePair.Value.AccessLevelName = this.noAccessLevelName;
                            }
                            if (flag2)
                            {
                                this.SaveUser(keyValuePair.Value, true, false);
                            }
                        }
                    }
                }
            }
        }

        private bool UpdateMappedFields(Net2UserInfoExAzure net2User, AzureNet2User azureUser)
        {
            AzureTenantNet2UserAttributes tenantProperties = azureUser.TenantProperties;
            bool flag = false;
            // Alarm and anti-passback fall back to their defaults when no Azure attribute drives
            // them and they are not kept from the first sync.
            if (!this.preserveAlarmUser && !tenantProperties.AlarmAttributeIsSet && net2User.AlarmUser != this.defaultAlarmUser)
            {
                net2User.AlarmUser = this.defaultAlarmUser;
                flag = true;
            }
            if (!this.preserveAntiPassback && !tenantProperties.AntiPassbackAttributeIsSet && net2User.AntiPassbackUser != this.defaultAntiPassback)
            {
                net2User.AntiPassbackUser = this.defaultAntiPassback;
                flag = true;
            }
            // Each Azure property is looked up in the tenant's mapping list by attribute name
            // (index 0). It is then compared with the local field named at index 1. Properties
            // with no mapping are reported.
            foreach (KeyValuePair<string, string> attr in azureUser.DictPropertyNameValue)
            {
                string[] array = Enumerable.FirstOrDefault<string[]>(tenantProperties.AllAttributeNet2Fields, field => field[0].Equals(attr.Key));
                bool flag2 = true;
                if (array == null)
                {
                    DiagnosticLog.A(StringTable.GetString201() + attr.Key + StringTable.GetString151());
                }
                else
                {
                    string text = array[1];
                    object obj = net2User.GetRawValueFromFieldName(text);
                    // A missing local value and a null Azure value both become the GetString5
                    // placeholder before they are compared.
                    if (obj == null)
                    {
                        obj = StringTable.GetString5();
                    }
                    string text2 = (attr.Value == null) ? StringTable.GetString5() : attr.Value;
                    // The two boolean fields are parsed with ValueConverter.ParseBool and compared
                    // as booleans. Each is skipped when its preserve flag is set.
                    if (text == StringTable.GetString198())
                    {
                        if (!this.preserveAlarmUser)
                        {
                            bool val = ValueConverter.ParseBool(text2);
                            if ((bool)obj != val)
                            {
                                net2User.SetValueByFieldName(val, text, 50);
                                flag = true;
                            }
                        }
                    }
                    else if (text == StringTable.GetString199())
                    {
                        if (!this.preserveAntiPassback)
                        {
                            bool val2 = ValueConverter.ParseBool(text2);
                            if ((bool)obj != val2)
                            {
                                net2User.SetValueByFieldName(val2, text, 50);
                                flag = true;
                            }
                        }
                    }
                    else if (text == StringTable.GetString200())
                    {
                        string strA = obj.ToString().Replace('\'', '|').Replace('`', '|');
                        string newValue = text2.Replace('\'', '|').Replace('`', '|');
                        if (((flag2) ? strA.Equals(newValue) : strA.Equals(newValue, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            continue;
                        }
                    }
                    else if (!text2.Equals((string)obj))
                    {
                        // Other fields are compared as strings and written with the destination
                        // field's length. The raw Azure value is written, which may be null.
                        int value = DateDefaults.GetDestinationFldLength(text);
                        net2User.SetValueByFieldName(attr.Value, text, value);
                        flag = true;
                    }
                }
            }
            if (flag)
            {
                // One change line per user, logged only if some field changed.
                DiagnosticLog.a(StringTable.GetString202() + net2User.FullUserString + StringTable.GetString141());
            }
            return flag;
        }

        private void SyncAccessMeans(Net2UserInfoExAzure net2User, AzureNet2User azureUser)
        {
            // Both card and plate sync run when either attribute is mapped. A tenant that maps
            // neither leaves existing cards and plates untouched.
            if (azureUser.TenantProperties.CardAttrIsSet || azureUser.TenantProperties.LPAttrIsSet)
            {
                this.SyncCards(net2User, azureUser);
                this.SyncLicencePlates(net2User, azureUser);
            }
        }

        /// <summary>
        /// Returns the items of source that have no item with the same number in target, or whose
        /// matching item has another card type. For example, source [111/type1, 222/type1] and
        /// target [222/type2] return both, so a change of type is handled as a removal plus an
        /// addition.
        /// </summary>
        private List<PaxtonAccessMeans> GetMissingAccessMeans(List<PaxtonAccessMeans> source, List<PaxtonAccessMeans> target)
        {
            List<PaxtonAccessMeans> list = new List<PaxtonAccessMeans>();
            foreach (PaxtonAccessMeans paxtonAccessMeans in source)
            {
                PaxtonAccessMeans paxtonAccessMeans2 = Enumerable.FirstOrDefault<PaxtonAccessMeans>(target, other => other.AccessMeansNumber == paxtonAccessMeans.AccessMeansNumber);
                if (paxtonAccessMeans2 == null || paxtonAccessMeans2.CardType != paxtonAccessMeans.CardType)
                {
                    list.Add(paxtonAccessMeans);
                }
            }
            return list;
        }

        private void SyncCards(Net2UserInfoExAzure net2User, AzureNet2User azureUser)
        {
            // When both sides are empty there is nothing to compare.
            if (net2User.LstCardNumbers.Count == 0 && azureUser.LstCards.Count == 0)
            {
                return;
            }
            HashSet<int> set = new HashSet<int>(this.ignoredCardTypes);
            // list holds local cards absent from Azure, which are deleted. list2 holds Azure cards
            // absent locally, which are added. Ignored types are left alone in both directions and
            // logged only with debug logging.
            List<PaxtonAccessMeans> list = this.GetMissingAccessMeans(net2User.LstCardNumbers, azureUser.LstCards);
            List<PaxtonAccessMeans> list2 = this.GetMissingAccessMeans(azureUser.LstCards, net2User.LstCardNumbers);
            foreach (PaxtonAccessMeans paxtonAccessMeans in list)
            {
                if (set.Contains((int)paxtonAccessMeans.CardType))
                {
                    if (this.IsDebugLogging)
                    {
                        DiagnosticLog.a(string.Format(StringTable.GetString203(), paxtonAccessMeans, net2User.FullUserString));
                    }
                }
                else
                {
                    DiagnosticLog.a(string.Format(StringTable.GetString204(), paxtonAccessMeans, net2User.FullUserString));
                    this.repository.DeleteAccessMeans(paxtonAccessMeans.AccessMeansNumber);
                }
            }
            foreach (PaxtonAccessMeans paxtonAccessMeans2 in list2)
            {
                if (set.Contains((int)paxtonAccessMeans2.CardType))
                {
                    if (this.IsDebugLogging)
                    {
                        DiagnosticLog.a(string.Format(StringTable.GetString205(), paxtonAccessMeans2, net2User.FullUserString));
                    }
                }
                else if (!this.IsAccessMeansTaken(paxtonAccessMeans2.AccessMeansNumber, net2User, false))
                {
                    DiagnosticLog.a(string.Format(StringTable.GetString206(), paxtonAccessMeans2, net2User.FullUserString));
                    this.repository.AddAccessMeans(net2User.UserId, paxtonAccessMeans2.AccessMeansNumber, (int)paxtonAccessMeans2.CardType);
                }
            }
        }

        private void SyncLicencePlates(Net2UserInfoExAzure net2User, AzureNet2User azureUser)
        {
            if (net2User.LstLicencePlates.Count <= 0 && azureUser.LstLicencePlates.Count <= 0)
            {
                return;
            }
            // Set difference through Except, so duplicates collapse. For example, local [A, B] and
            // Azure [B, C] delete A and add C.
            List<string> list = Enumerable.ToList<string>(Enumerable.Except<string>(net2User.LstLicencePlates, azureUser.LstLicencePlates));
            List<string> list2 = Enumerable.ToList<string>(Enumerable.Except<string>(azureUser.LstLicencePlates, net2User.LstLicencePlates));
            foreach (string text in list)
            {
                DiagnosticLog.a(StringTable.GetString207() + text + StringTable.GetString208() + net2User.FullUserString + StringTable.GetString151());
                this.repository.DeleteAccessMeans(text);
            }
            foreach (string text2 in list2)
            {
                if (!this.IsAccessMeansTaken(text2, net2User, true))
                {
                    DiagnosticLog.a(StringTable.GetString209() + text2 + StringTable.GetString210() + net2User.FullUserString + StringTable.GetString151());
                    this.repository.AddAccessMeans(net2User.UserId, text2, (int)CardType.LicensePlate);
                }
            }
        }

        private Net2UserInfoExAzure BuildNet2User(AzureNet2User azureUser)
        {
            Net2UserInfoExAzure net2UserInfoExAzure = new Net2UserInfoExAzure();
            AzureTenantNet2UserAttributes tenantProperties = azureUser.TenantProperties;
            // Copies every mapped attribute that the Azure user has into its local field, sized by
            // the length of the destination field.
            foreach (string[] array in tenantProperties.AllAttributeNet2Fields)
            {
                string text = array[0];
                string text2 = array[1];
                object value_ = null;
                if (azureUser.DictPropertyNameValue.ContainsKey(text))
                {
                    value_ = azureUser.DictPropertyNameValue[text];
                    int value = DateDefaults.GetDestinationFldLength(text2);
                    net2UserInfoExAzure.SetValueByFieldName(value_, text2, value);
                }
            }
            // An Azure id is required. A user without one ends the run through RunSync's general
            // exception handler.
            if (string.IsNullOrEmpty(azureUser.id))
            {
                throw new Exception(StringTable.GetString211() + net2UserInfoExAzure.FullUserString + StringTable.GetString151());
            }
            // The id field and the marker field link the record to this sync. LoadNet2UsersAsync
            // loads users using the same field names and the same GetString212 tag.
            net2UserInfoExAzure.SetValueByFieldName(azureUser.id, this.m_settings.AzureIdFieldName(), 50);
            net2UserInfoExAzure.AzureID = azureUser.id;
            net2UserInfoExAzure.ActivationDate = new DateTime?(azureUser.ValidFromDate);
            net2UserInfoExAzure.ExpiryDate = new DateTime?(azureUser.ValidToDate);
            net2UserInfoExAzure.AccessLevelId = azureUser.Net2AccessLevel.AccessLevelId;
            net2UserInfoExAzure.AccessLevelName = azureUser.Net2AccessLevel.AccessLevelName;
            net2UserInfoExAzure.SetValueByFieldName(StringTable.GetString212(), this.m_settings.MarkerUserFieldName(), 50);
            // Cards and plates are copied only when the tenant maps them. Plates become access
            // means of type LicensePlate.
            if (tenantProperties.CardAttrIsSet)
            {
                foreach (PaxtonAccessMeans accessMeans in azureUser.LstCards)
                {
                    net2UserInfoExAzure.AddAccessMeans(accessMeans);
                }
            }
            if (tenantProperties.LPAttrIsSet)
            {
                foreach (string accessMeansNumber in azureUser.LstLicencePlates)
                {
                    net2UserInfoExAzure.AddAccessMeans(new PaxtonAccessMeans(accessMeansNumber, CardType.LicensePlate, false));
                }
            }
            // The PIN is set only when mapped and not empty, so new users otherwise start without
            // one.
            if (tenantProperties.PinAttrIsSet && !string.IsNullOrEmpty(azureUser.Pincode))
            {
                net2UserInfoExAzure.PinCode = azureUser.Pincode;
            }
            net2UserInfoExAzure.DepartmentId = azureUser.DepartmentNameId.GetId();
            net2UserInfoExAzure.DepartmentName = azureUser.DepartmentNameId.GetName();
            // New users start active, with the default anti-passback and alarm values.
            net2UserInfoExAzure.Active = true;
            net2UserInfoExAzure.AntiPassbackUser = this.defaultAntiPassback;
            net2UserInfoExAzure.AlarmUser = this.defaultAlarmUser;
            return net2UserInfoExAzure;
        }

        private Dictionary<string, AzureNet2User> BuildAzureUsers(Dictionary<string, List<KeyValuePair<string, object>>> lstAADUsers, List<AzureGroupNet2AL> lstEligibleGroups, Dictionary<string, int> dictDepartments)
        {
            TenantMappingState state = new TenantMappingState();
            state.owner = this;
            state.departmentCodes = dictDepartments;
            state.accessLevelGroup = null;
            Dictionary<string, AzureNet2User> dictionary = new Dictionary<string, AzureNet2User>();
            // lstAADUsers is keyed by group id, and each value is one flat list holding the member
            // attributes of all users in that group. A new user begins whenever the first key of
            // the list comes round again; keys k1, k2, k3, k1, k2, k3 make two users. The previous
            // user gets its department when the next begins, and the last user after the loop.
            foreach (KeyValuePair<string, List<KeyValuePair<string, object>>> keyValuePair in lstAADUsers)
            {
                state.accessLevelGroup = this.FindGroup(lstEligibleGroups, keyValuePair.Key);
                // Attributes of a group that matches no eligible group are reported and skipped as
                // a whole.
                if (state.accessLevelGroup == null)
                {
                    DiagnosticLog.A(StringTable.GetString213() + keyValuePair.Key + StringTable.GetString141());
                }
                else
                {
                    int tenantIndex = state.accessLevelGroup.TenantIndex;
                    AzureTenantNet2UserAttributes azureTenantNet2UserAttributes = this.tenants[tenantIndex];
                    string text = StringTable.GetString5();
                    AzureNet2User azureNet2User = null;
                    foreach (KeyValuePair<string, object> keyValuePair2 in keyValuePair.Value)
                    {
                        if (StringTable.GetString5().Equals(text) || keyValuePair2.Key.Equals(text))
                        {
                            text = keyValuePair2.Key;
                            if (azureNet2User != null)
                            {
                                this.AssignDepartment(azureNet2User, ref state);
                            }
                            azureNet2User = new AzureNet2User(azureTenantNet2UserAttributes);
                        }
                        if (keyValuePair2.Key.Equals(StringTable.GetString214()))
                        {
                            // A null account-enabled value ends the run with an exception.
                            if ((keyValuePair2.Value as JValue).Value == null)
                            {
                                throw new Exception(StringTable.GetString215());
                            }
                            azureNet2User.IsAccountEnabled = ValueConverter.ConvertTo<bool>(keyValuePair2.Value);
                        }
                        else if (keyValuePair2.Key.Equals(StringTable.GetString216()) && keyValuePair2.Value != null)
                        {
                            azureNet2User.AddValidFromDateValue(ValueConverter.ConvertTo<DateTime>(keyValuePair2.Value).ToString(StringTable.GetString217()));
                        }
                        else if (keyValuePair2.Key.Equals(StringTable.GetString116()))
                        {
                            // The id key registers the user. A repeated id, such as the same
                            // person in two groups, is an error except under the
                            // AccessMode.Stopped licence. There the existing entry just gains this
                            // group's access level name, without duplicates.
                            string text2 = ValueConverter.ConvertTo<string>(keyValuePair2.Value);
                            if (dictionary.ContainsKey(text2))
                            {
                                if (this.m_licenceType != AccessMode.Stopped)
                                {
                                    throw new A.LicenceLimitException(StringTable.GetString218() + text2 + StringTable.GetString219(), false);
                                }
                            }
                            else
                            {
                                azureNet2User.id = text2;
                                azureNet2User.AddKeyValueIfKnown(keyValuePair2.Key, keyValuePair2.Value);
                                dictionary.Add(text2, azureNet2User);
                            }
                            if (!dictionary[text2].LstAssignedAzureAccessLevelNames.Contains(state.accessLevelGroup.MatchingAccessLevelName))
                            {
                                dictionary[text2].LstAssignedAzureAccessLevelNames.Add(state.accessLevelGroup.MatchingAccessLevelName);
                            }
                        }
                        else if (keyValuePair2.Key.Equals(StringTable.GetString220()) && keyValuePair2.Value != null && keyValuePair2.Value is List<KeyValuePair<string, object>>)
                        {
                            // Extension attributes arrive nested. Each entry's key, formatted with
                            // GetString221, is compared with the tenant's card, plate and PIN
                            // attribute names. The string properties of its JSON object are
                            // compared with the matching property names, skipping names with the
                            // GetString222 prefix or the GetString223 suffix.
                            foreach (KeyValuePair<string, object> keyValuePair3 in (keyValuePair2.Value as List<KeyValuePair<string, object>>))
                            {
                                string text3 = string.Format(StringTable.GetString221(), keyValuePair3.Key);
                                if (keyValuePair3.Value is JObject)
                                {
                                    foreach (JProperty jproperty in (keyValuePair3.Value as JObject).Properties())
                                    {
                                        if (!jproperty.Name.StartsWith(StringTable.GetString222()) && !jproperty.Name.EndsWith(StringTable.GetString223()) && jproperty.Value != null && jproperty.Value.Type == JTokenType.String)
                                        {
                                            if (text3.Equals(azureTenantNet2UserAttributes.CardAttributeName) && jproperty.Name.Equals(azureTenantNet2UserAttributes.CardAttrPropertyName))
                                            {
                                                azureNet2User.AddCardValue(jproperty.Value.ToString());
                                            }
                                            else if (text3.Equals(azureTenantNet2UserAttributes.LicencePlateAttributeName) && jproperty.Name.Equals(azureTenantNet2UserAttributes.LicencePlateAttrPropertyName))
                                            {
                                                azureNet2User.AddLicencePlateValue(jproperty.Value.ToString());
                                            }
                                            else if (text3.Equals(azureTenantNet2UserAttributes.PinAttributeName) && jproperty.Name.Equals(azureTenantNet2UserAttributes.PinAttrPropertyName))
                                            {
                                                azureNet2User.AddPinValue(jproperty.Value.ToString());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (keyValuePair2.Key.Equals(azureTenantNet2UserAttributes.ValidFromDateAttributeName))
                        {
                            // Valid-from and valid-to values may arrive as nested lists, JValue or
                            // plain strings; ExtractAttributeValue handles all three.
                            azureNet2User.AddValidFromDateValue(AzureSyncLogic.ExtractAttributeValue(keyValuePair2.Key, azureTenantNet2UserAttributes.ValidFromDateAttrPropertyName, keyValuePair2.Value));
                        }
                        else if (keyValuePair2.Key.Equals(azureTenantNet2UserAttributes.ValidToDateAttributeName))
                        {
                            azureNet2User.AddValidToDateValue(AzureSyncLogic.ExtractAttributeValue(keyValuePair2.Key, azureTenantNet2UserAttributes.ValidToDateAttrPropertyName, keyValuePair2.Value));
                        }
                        else
                        {
                            // One remaining key may feed several targets at once. It is then also
                            // kept as a plain property when AddKeyValueIfKnown accepts it.
                            if (keyValuePair2.Key.Equals(azureTenantNet2UserAttributes.CardAttributeName))
                            {
                                azureNet2User.AddCardValue(AzureSyncLogic.ExtractAttributeValue(keyValuePair2.Key, azureTenantNet2UserAttributes.CardAttrPropertyName, keyValuePair2.Value));
                            }
                            if (keyValuePair2.Key.Equals(azureTenantNet2UserAttributes.LicencePlateAttributeName))
                            {
                                azureNet2User.AddLicencePlateValue(AzureSyncLogic.ExtractAttributeValue(keyValuePair2.Key, azureTenantNet2UserAttributes.LicencePlateAttrPropertyName, keyValuePair2.Value));
                            }
                            if (keyValuePair2.Key.Equals(azureTenantNet2UserAttributes.PinAttributeName))
                            {
                                azureNet2User.AddPinValue(AzureSyncLogic.ExtractAttributeValue(keyValuePair2.Key, azureTenantNet2UserAttributes.PinAttrPropertyName, keyValuePair2.Value));
                            }
                            if (keyValuePair2.Key.Equals(azureTenantNet2UserAttributes.DepartmentAttributeName))
                            {
                                azureNet2User.AddDepartmentValue(AzureSyncLogic.ExtractAttributeValue(keyValuePair2.Key, azureTenantNet2UserAttributes.DepartmentAttrPropertyName, keyValuePair2.Value));
                            }

                            azureNet2User.AddKeyValueIfKnown(keyValuePair2.Key, keyValuePair2.Value);
                        }
                    }
                    // The last user of the group gets its department here, after the loop.
                    if (azureNet2User != null)
                    {
                        this.AssignDepartment(azureNet2User, ref state);
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Linear search by Azure group id. A miss is logged and returns null, and BuildAzureUsers
        /// then skips that group's members.
        /// </summary>
        private AzureGroupNet2AL FindGroup(List<AzureGroupNet2AL> lstEligibleGroups, string groupId)
        {
            foreach (AzureGroupNet2AL azureGroupNet2AL in lstEligibleGroups)
            {
                if (azureGroupNet2AL.MatchingAzureGroup.id.Equals(groupId))
                {
                    return azureGroupNet2AL;
                }
            }
            Log.Error(StringTable.GetString224() + groupId + StringTable.GetString141());
            return null;
        }

        /// <summary>
        /// Gives each local user the stored access means for its UserId. Users with none keep their
        /// lists as they are.
        /// </summary>
        private void AttachAccessMeans(Dictionary<string, Net2UserInfoExAzure> lstUsers, Dictionary<int, List<PaxtonAccessMeans>> dictCardsByUser)
        {
            foreach (KeyValuePair<string, Net2UserInfoExAzure> keyValuePair in lstUsers)
            {
                if (dictCardsByUser.ContainsKey(keyValuePair.Value.UserId))
                {
                    foreach (PaxtonAccessMeans accessMeans in dictCardsByUser[keyValuePair.Value.UserId])
                    {
                        keyValuePair.Value.AddAccessMeans(accessMeans);
                    }
                }
            }
        }

        /// <summary>
        /// These wrappers run the blocking repository loads on the thread pool so
        /// RunCheckAsyncState can start them all together.
        /// </summary>
        private Task<List<string>> LoadGroupNamesAsync()
        {
            return Task.Run<List<string>>(new Func<List<string>>(this.LoadGroupNames));
        }

        private Task<Dictionary<string, Net2UserInfoExAzure>> LoadNet2UsersAsync(bool forceRefresh = false)
        {
            // forceRefresh is passed through. SyncPhotos asks for a refreshed load, while the
            // start of a run does not.
            return Task.Run<Dictionary<string, Net2UserInfoExAzure>>(() => this.repository.LoadUsersForSync(this.m_settings.AzureIdFieldName(), this.m_settings.MarkerUserFieldName(), StringTable.GetString212(), forceRefresh, true));
        }

        private Task<Dictionary<int, List<PaxtonAccessMeans>>> LoadAccessMeansAsync()
        {
            return Task.Run<Dictionary<int, List<PaxtonAccessMeans>>>(new Func<Dictionary<int, List<PaxtonAccessMeans>>>(this.LoadAccessMeans));
        }

        private Task<Dictionary<string, int>> LoadDepartmentsAsync()
        {
            return Task.Run<Dictionary<string, int>>(new Func<Dictionary<string, int>>(this.LoadDepartments));
        }

        /// <summary>
        /// Pairs each local group base name with every Azure group of the tenant whose display name
        /// is exactly equal, compared case-sensitively. Two Azure groups with the same name both
        /// match, and groups without a display name never match.
        /// </summary>
        private List<AzureGroupNet2AL> MatchGroups(List<string> groupNames, List<AzureGroup> groups, int tenantIndex)
        {
            List<AzureGroupNet2AL> list = new List<AzureGroupNet2AL>();
            foreach (string groupName in groupNames)
            {
                foreach (AzureGroup group in groups)
                {
                    if (group.displayName != null && group.displayName.Equals(groupName))
                    {
                        list.Add(new AzureGroupNet2AL(group, groupName, tenantIndex));
                    }
                }
            }
            return list;
        }

        private void SyncPhotos(Dictionary<string, AzureNet2User> azureUsers)
        {
            // Runs only when not stopping, when photoSyncTrigger.ConsumeTrigger() returns true,
            // and when there is a user map.
            if (!this.isStopping && this.photoSyncTrigger.ConsumeTrigger() && azureUsers != null)
            {
                int batchSize = this.m_settings.PhotoSyncBatchSize();
                int photoSize = this.m_settings.PhotoSize();
                int failures = 0;
                string imageField = this.m_settings.MarkerUserFieldName();
                string sourceTag = StringTable.GetString212();
                Log.DebugFormat(StringTable.GetString225());
                try
                {
                    // Local users are loaded again through LoadNet2UsersAsync(true), blocking on
                    // Result.
                    Dictionary<string, Net2UserInfoExAzure> net2Users = this.LoadNet2UsersAsync(true).Result;
                    Log.DebugFormat(StringTable.GetString226(), net2Users.Count);
                    List<string> keys = Enumerable.ToList<string>(net2Users.Keys);
                    Task<List<ImageActionData>> pendingTask = null;
                    List<ImageActionData> queue = new List<ImageActionData>();
                    int index = 0;
                    int total = keys.Count;
                    bool allQueued = false;
                    // Pipeline: while one batch of up to batchSize users is checked in the
                    // background, the actions already found are applied one at a time from queue.
                    // A new batch starts only after the previous task has been collected. With 25
                    // users and a batch size of 10, the batches hold 10, 10 and 5, and the third
                    // pass also sets allQueued.
                    while (!this.isStopping)
                    {
                        if (pendingTask == null && !allQueued)
                        {
                            List<ImageActionData> batch = new List<ImageActionData>();
                            for (int i = 0; i < batchSize; i++)
                            {
                                if (this.isStopping)
                                {
                                    break;
                                }
                                if (index >= total)
                                {
                                    allQueued = true;
                                    break;
                                }
                                Net2UserInfoExAzure net2User = net2Users[keys[index++]];
                                // Users without a matching Azure user still use up a batch slot
                                // but add no action.
                                if (azureUsers.ContainsKey(net2User.AzureID))
                                {
                                    AzureNet2User azureUser = azureUsers[net2User.AzureID];
                                    batch.Add(new ImageActionData
                                    {
                                        User = net2User,
                                        TennantXS = azureUser.TenantProperties.AzureXS,
                                        ImageAction = ImageActionType.IDLE
                                    });
                                }
                            }
                            pendingTask = this.CheckPhotosAsync(batch, photoSize);
                        }
                        if (this.isStopping)
                        {
                            break;
                        }
                        // A finished batch's results move into the queue. Result rethrows if the
                        // batch check failed, and the outer catch reports it.
                        if (pendingTask != null && pendingTask.IsCompleted)
                        {
                            lock (queue)
                            {
                                queue.AddRange(pendingTask.Result);
                            }
                            pendingTask.Dispose();
                            pendingTask = null;
                        }
                        if (this.isStopping)
                        {
                            break;
                        }
                        ImageActionData next = null;
                        lock (queue)
                        {
                            if (queue.Count > 0)
                            {
                                next = queue[0];
                                queue.RemoveAt(0);
                            }
                            else
                            {
                                // The loop ends only when the queue is empty, no batch is pending
                                // and all users have been queued. Otherwise it waits 300 ms.
                                if (pendingTask == null && allQueued)
                                {
                                    break;
                                }
                                Thread.Sleep(300);
                            }
                        }
                        if (this.isStopping)
                        {
                            break;
                        }
                        if (next != null && next.ImageAction != ImageActionType.IDLE)
                        {
                            try
                            {
                                DiagnosticLog.a(string.Format(StringTable.GetString227(), next.ImageAction.ToString(), next.User.FullUserString));
                                string fieldValue = sourceTag;
                                // DELETE resets the marker field to the bare tag. ADD and UPDATE
                                // save once, read back the stored image hash, combine it with the
                                // Azure photo hash, and store tag, separator and combined hash in
                                // the marker field with a second save. CheckPhoto compares against
                                // that combined value next time.
                                if (next.ImageAction == ImageActionType.DELETE)
                                {
                                    next.User.SetValueByFieldName(fieldValue, imageField, 50);
                                    this.SaveUser(next.User, false, true);
                                }
                                else
                                {
                                    this.SaveUser(next.User, false, true);
                                    next.User.ImageHash = this.repository.GetUserImageHash(next.User.UserId);
                                    next.User.CombinedHash = AzureSyncLogic.CombineHashes(next.User.AzureImageHash, next.User.ImageHash);
                                    fieldValue = sourceTag + StringTable.GetString228() + next.User.CombinedHash;
                                    next.User.SetValueByFieldName(fieldValue, imageField, 50);
                                    this.SaveUser(next.User, false, false);
                                }
                                // failures counts consecutive apply errors. The fourth in a row
                                // (above 3) ends photo sync for this run through the outer catch.
                                failures = 0;
                            }
                            catch (Exception ex)
                            {
                                DiagnosticLog.A(StringTable.GetString229() + ex.Message);
                                failures++;
                                if (failures > 3)
                                {
                                    throw new Exception(StringTable.GetString230());
                                }
                            }
                        }
                    }
                    Log.DebugFormat(StringTable.GetString231());
                }
                catch (Exception ex)
                {
                    // The inner exception is preferred because Result wraps task errors in an
                    // AggregateException.
                    string message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                    DiagnosticLog.B(StringTable.GetString232() + message);
                }
            }
        }

        private void RunExternalProcess()
        {
            if (!this.isStopping && this.externalProcessTrigger.ConsumeTrigger())
            {
                Log.DebugFormat(StringTable.GetString233());
                try
                {
                    // Placeholders in the parameter string are replaced with the configured
                    // username, password and domain.
                    string arguments = this.m_settings.ProgramStartParameter().Replace(StringTable.GetString234(), this.m_settings.ProgramStartUsername()).Replace(StringTable.GetString235(), this.m_settings.ProgramStartPassword()).Replace(StringTable.GetString236(), this.m_settings.ProgramStartDomainname());
                    using (Process process = new Process())
                    {
                        // Output is redirected and read asynchronously. Stdout lines go to the
                        // debug log and stderr lines go through DiagnosticLog.
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.FileName = this.m_settings.ProgramStartName();
                        process.StartInfo.Arguments = arguments;
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.RedirectStandardOutput = true;
                        process.StartInfo.RedirectStandardError = true;
                        process.OutputDataReceived += new DataReceivedEventHandler(this.OnProcessOutput);
                        process.ErrorDataReceived += new DataReceivedEventHandler(this.OnProcessError);
                        process.Start();
                        process.BeginOutputReadLine();
                        process.BeginErrorReadLine();
                        bool killed = false;
                        // Polls once a second. On stop, the process is killed and the loop
                        // continues until HasExited, and the exit code line is then skipped.
                        while (true)
                        {
                            if (process.HasExited)
                            {
                                if (!killed)
                                {
                                    Log.Debug(StringTable.GetString237() + string.Format(StringTable.GetString238(), process.ExitCode));
                                }
                                break;
                            }
                            if (this.isStopping)
                            {
                                DiagnosticLog.A(StringTable.GetString239());
                                killed = true;
                                process.Kill();
                            }
                            else
                            {
                                Thread.Sleep(1000);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DiagnosticLog.B(StringTable.GetString240() + ex.Message);
                }
            }
        }

        private void OnProcessOutput(object sender, DataReceivedEventArgs e)
        {
            // Blank output lines are ignored.
            if (!string.IsNullOrWhiteSpace(e.Data))
            {
                Log.Debug(StringTable.GetString237() + e.Data);
            }
        }

        private void OnProcessError(object sender, DataReceivedEventArgs e)
        {
            // Blank error lines are ignored as well.
            if (!string.IsNullOrWhiteSpace(e.Data))
            {
                DiagnosticLog.B(StringTable.GetString237() + e.Data);
            }
        }

        /// <summary>
        /// Checks all photos of a batch in parallel, one task each, and waits for all of them. A
        /// failed check leaves its action IDLE and adds an error line. Only non-IDLE actions are
        /// returned, and more than three errors in one batch make the task fail, which SyncPhotos
        /// sees when it reads Result.
        /// </summary>
        private Task<List<ImageActionData>> CheckPhotosAsync(List<ImageActionData> actions, int photoSize)
        {
            List<string> errors = new List<string>();
            return Task.Run<List<ImageActionData>>(() =>
            {
                List<Task> tasks = new List<Task>();
                foreach (ImageActionData action in actions)
                {
                    tasks.Add(Task.Run(() =>
                    {
                        try
                        {
                            this.CheckPhoto(action, photoSize);
                        }
                        catch (Exception ex)
                        {
                            lock (errors)
                            {
                                errors.Add(string.Format(StringTable.GetString331(), action.User.FullUserString, ex.Message));
                            }
                        }
                    }));
                }
                Task.WaitAll(tasks.ToArray());
                List<ImageActionData> list = (from p in actions
                                              where p.ImageAction != ImageActionType.IDLE
                                              select p).ToList<ImageActionData>();
                foreach (string error in errors)
                {
                    DiagnosticLog.A(error);
                }
                if (errors.Count > 3)
                {
                    throw new Exception(StringTable.GetString330());
                }
                return list;
            });
        }

        private void CheckPhoto(ImageActionData action, int photoSize)
        {
            if (action == null)
            {
                return;
            }
            // Starting at IDLE means an exception from GetUserPhoto leaves the action ignored.
            action.ImageAction = ImageActionType.IDLE;
            byte[] userPhoto = action.TennantXS.GetUserPhoto(action.User.AzureID, photoSize);
            // With no Azure photo, DELETE is chosen only when a local image exists.
            if (userPhoto == null)
            {
                if (string.IsNullOrEmpty(action.User.ImageHash))
                {
                    return;
                }
                action.ImageAction = ImageActionType.DELETE;
                action.User.PhotoByteArray = null;
                return;
            }
            else
            {
                using (SHA1CryptoServiceProvider sha1CryptoServiceProvider = new SHA1CryptoServiceProvider())
                {
                    // The SHA-1 of the Azure photo bytes, in base64, identifies the current Azure
                    // photo.
                    action.User.AzureImageHash = Convert.ToBase64String(sha1CryptoServiceProvider.ComputeHash(userPhoto));
                }
                // With no local image yet, the photo is added.
                if (string.IsNullOrEmpty(action.User.ImageHash))
                {
                    action.ImageAction = ImageActionType.ADD;
                    action.User.PhotoByteArray = userPhoto;
                    return;
                }
                // UPDATE when the combination of the Azure hash and the local image hash differs
                // from the stored CombinedHash, that is, when either photo changed since the last
                // apply. A match leaves the action IDLE.
                if (!AzureSyncLogic.CombineHashes(action.User.AzureImageHash, action.User.ImageHash).Equals(action.User.CombinedHash))
                {
                    action.ImageAction = ImageActionType.UPDATE;
                    action.User.PhotoByteArray = userPhoto;
                    return;
                }
            }
        }

        /// <summary>
        /// XORs the ASCII bytes of hash with key, repeating key cyclically, and base64-encodes the
        /// result, which has as many bytes as hash. For example, hash "AB" (0x41 0x42) with key "K"
        /// (0x4B) gives 0x0A 0x09, encoded as "Cgk=". An empty or null key is first replaced by
        /// GetString6.
        /// </summary>
        private static string CombineHashes(string hash, string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                key = StringTable.GetString6();
            }
            byte[] bytes = Encoding.ASCII.GetBytes(hash);
            byte[] bytes2 = Encoding.ASCII.GetBytes(key);
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] ^= bytes2[i % bytes2.Length];
            }
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Drops every name that starts with GetString242 and ends with GetString141. If any was
        /// dropped, GetString220 is appended once at the end. With P and S for those two markers
        /// and E for GetString220, [n1, PxS, PyS, n2] becomes [n1, n2, E]. BuildAzureUsers then
        /// reads those values nested under that single key.
        /// </summary>
        internal static IList<string> FilterGroupList(IList<string> lstStrings)
        {
            bool flag = false;
            List<string> list = new List<string>();
            foreach (string text in lstStrings)
            {
                if (text.StartsWith(StringTable.GetString242()) && text.EndsWith(StringTable.GetString141()))
                {
                    flag = true;
                }
                else
                {
                    list.Add(text);
                }
            }
            if (flag)
            {
                list.Add(StringTable.GetString220());
            }
            return list;
        }

        /// <summary>
        /// Accepts three shapes: a nested key/value list (returning the value of the first entry
        /// named szKey), a JValue, or a plain string. Any other type is reported and gives null.
        /// The type checks are exact, so derived types don't match, and o must not be null.
        /// </summary>
        internal static string ExtractAttributeValue(string szAttr, string szKey, object o)
        {
            string result = null;
            if (o.GetType() == typeof(List<KeyValuePair<string, object>>))
            {
                foreach (KeyValuePair<string, object> keyValuePair in (List<KeyValuePair<string, object>>)o)
                {
                    if (keyValuePair.Key.Equals(szKey))
                    {
                        result = ValueConverter.ConvertTo<string>(keyValuePair.Value);
                        break;
                    }
                }
            }
            else if (o.GetType() == typeof(JValue))
            {
                result = ValueConverter.ConvertTo<string>(o);
            }
            else if (o.GetType() == typeof(string))
            {
                result = (string)o;
            }
            else
            {
                DiagnosticLog.A(string.Format(StringTable.GetString243(), szAttr, o.GetType()));
            }
            return result;
        }

        /// <summary>
        /// Blank names become the GetString5 placeholder. Names longer than the field length for
        /// GetString200 are cut to that length and reported.
        /// </summary>
        internal static string TruncateName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return StringTable.GetString5();
            }
            if (name.Length > DateDefaults.GetDestinationFldLength(StringTable.GetString200()))
            {
                DiagnosticLog.A(StringTable.GetString13() + name + StringTable.GetString244() + name.Substring(0, DateDefaults.GetDestinationFldLength(StringTable.GetString200())) + StringTable.GetString12());
                return name.Substring(0, DateDefaults.GetDestinationFldLength(StringTable.GetString200()));
            }
            return name;
        }

        private int GetDepartmentId(string departmentName, ref TenantMappingState state)
        {
            int num = -1;
            string key = this.repository.SanitizeText(departmentName);
            // Blank names map to department 0 without a lookup.
            if (string.IsNullOrWhiteSpace(departmentName))
            {
                return 0;
            }
            // An exact match on the sanitized key is tried first. Then the key is matched against
            // sanitized copies of all known names, so names that differ only in what SanitizeText
            // removes still find an existing department.
            if (state.departmentCodes.ContainsKey(key))
            {
                return state.departmentCodes[key];
            }
            Dictionary<string, int> dictionary = new Dictionary<string, int>();
            foreach (KeyValuePair<string, int> keyValuePair in state.departmentCodes)
            {
                if (!dictionary.ContainsKey(this.repository.SanitizeText(keyValuePair.Key)))
                {
                    dictionary.Add(this.repository.SanitizeText(keyValuePair.Key), keyValuePair.Value);
                }
            }
            if (dictionary.ContainsKey(key))
            {
                num = dictionary[key];
            }
            // An unknown name creates a department, and the new id is cached under the sanitized
            // key so later users in this run reuse it.
            if (num == -1)
            {
                num = this.repository.AddDepartment(key);
                state.departmentCodes.Add(key, num);
            }
            return num;
        }

        /// <summary>
        /// The department source is set per tenant. SyncState.Running takes the name of the
        /// access-level group the user was found in, SyncState.Completed the fixed name, and
        /// SyncState.Faulted the value read from the department attribute. Names are truncated
        /// before the id is looked up or created, and any other origin leaves the department
        /// unchanged.
        /// </summary>
        private void AssignDepartment(AzureNet2User azureUser, ref TenantMappingState state)
        {
            SyncState origin = azureUser.TenantProperties.DepartmentOrigin;
            if (origin != SyncState.Running)
            {
                if (origin != SyncState.Completed)
                {
                    if (origin == SyncState.Faulted)
                    {
                        azureUser.DepartmentNameId.SetName(AzureSyncLogic.TruncateName(azureUser.DepartmentNameId.GetName()));
                        azureUser.DepartmentNameId.SetId(this.GetDepartmentId(azureUser.DepartmentNameId.GetName(), ref state));
                    }
                }
                else
                {
                    azureUser.DepartmentNameId.SetName(AzureSyncLogic.TruncateName(azureUser.TenantProperties.FixedDepartmentName));
                    azureUser.DepartmentNameId.SetId(this.GetDepartmentId(azureUser.DepartmentNameId.GetName(), ref state));
                }
            }
            else
            {
                azureUser.DepartmentNameId.SetName(AzureSyncLogic.TruncateName(state.accessLevelGroup.MatchingAccessLevelName));
                azureUser.DepartmentNameId.SetId(this.GetDepartmentId(azureUser.DepartmentNameId.GetName(), ref state));
            }
        }

        private List<string> LoadGroupNames()
        {
            // GetString245 is also the argument FreeUnusedAccessLevels passes when listing derived
            // access levels.
            return this.repository.GetAccessLevelBaseNames(StringTable.GetString245());
        }

        private Dictionary<int, List<PaxtonAccessMeans>> LoadAccessMeans()
        {
            return this.repository.GetAllAccessMeans();
        }

        private Dictionary<string, int> LoadDepartments()
        {
            return this.repository.GetDepartmentIdsByName();
        }

        /// <summary>
        /// Count starts at 2 so that an entry created during a run survives that run's purge. See
        /// PurgeReleasedCards.
        /// </summary>
        private class PendingCardEntry
        {
            public int Count { get; set; }

            public PendingCardEntry()
            {
                this.Count = 2;
            }
        }

        /// <summary>
        /// Holds one run's loaded data and the steps that use it. RunSync creates a new one each
        /// time, so only the state kept on owner carries over between runs.
        /// </summary>
        private sealed class SyncRunContext
        {
            public AzureSyncLogic owner;

            public List<string> groupNames;

            public List<List<AzureGroup>> groupsByTenant;

            public Dictionary<string, Net2UserInfoExAzure> azureUsers;

            public Dictionary<int, List<PaxtonAccessMeans>> accessMeans;

            public Dictionary<string, int> departmentIds;

            public Dictionary<string, AzureNet2User> users;

            public Dictionary<string, List<KeyValuePair<string, object>>> groupAttributes;

            /// <summary>
            /// On every sixth completed run (when the counter goes above 5),
            /// ReportLogReset.Write(null) is called and the counter restarts at 0.
            /// </summary>
            internal void OnRunCompleted()
            {
                this.owner.runCounter++;
                if (this.owner.runCounter > 5)
                {
                    a.ReportLogReset.Write(null);
                    this.owner.runCounter = 0;
                }
            }

            internal Task<bool> RunCheckAsync()
            {
                // Task.Run with an async delegate returns the inner task, so awaiting it waits for
                // the whole load.
                return Task.Run<bool>(new Func<Task<bool>>(this.RunCheckAsyncState));
            }

            internal async Task<bool> RunCheckAsyncState()
            {
                // All loads start before the first await so that they overlap.
                Task<List<string>> groupNamesTask = this.owner.LoadGroupNamesAsync();
                List<Task<List<AzureGroup>>> groupTasks = new List<Task<List<AzureGroup>>>();
                foreach (KeyValuePair<int, AzureTenantNet2UserAttributes> tenant in this.owner.tenants)
                {
                    groupTasks.Add(tenant.Value.AzureXS.GetAllGroupsTask());
                }
                Task<Dictionary<string, Net2UserInfoExAzure>> usersTask = this.owner.LoadNet2UsersAsync(false);
                Task<Dictionary<int, List<PaxtonAccessMeans>>> accessMeansTask = this.owner.LoadAccessMeansAsync();
                Task<Dictionary<string, int>> departmentsTask = this.owner.LoadDepartmentsAsync();
                this.groupNames = await groupNamesTask;
                // Tenant groups are added in key order, so groupsByTenant[i] belongs to tenant i.
                // Indexing groupTasks by tenant.Key relies on the keys matching list positions.
                foreach (KeyValuePair<int, AzureTenantNet2UserAttributes> tenant in this.owner.tenants)
                {
                    List<AzureGroup> groups = await groupTasks[tenant.Key];
                    this.groupsByTenant.Add(groups);
                }
                this.azureUsers = await usersTask;
                this.accessMeans = await accessMeansTask;
                this.departmentIds = await departmentsTask;
                return true;
            }

            /// <summary>
            /// Records pairs of root group id and group id, then recurses into nested groups. A
            /// group already listed is logged and not followed again, which stops cycles: A
            /// containing B containing A adds [A, A] and [A, B], then stops. The check covers all
            /// roots of the tenant, so a group nested under two roots is attributed only to the
            /// first.
            /// </summary>
            internal void AddGroupMembers(AzureXS azureXS, List<string[]> groupIds, string groupId, string rootGroupId)
            {
                string[] item = new string[]
                {
                    rootGroupId,
                    groupId
                };
                if (this.owner.IsDebugLogging)
                {
                    Log.Debug(StringTable.GetString319() + rootGroupId + StringTable.GetString320() + groupId);
                }
                groupIds.Add(item);
                foreach (string memberId in azureXS.GetNestedGroupMemberIDs(groupId))
                {
                    if (Enumerable.FirstOrDefault<string[]>(groupIds, entry => entry[1] == memberId) == null)
                    {
                        this.AddGroupMembers(azureXS, groupIds, memberId, rootGroupId);
                    }
                    else
                    {
                        Log.Info(StringTable.GetString321() + memberId + StringTable.GetString322());
                    }
                }
            }

            internal void LogUsers()
            {
                if (this.owner.IsDebugLogging)
                {
                    foreach (KeyValuePair<string, AzureNet2User> keyValuePair in this.users)
                    {
                        Log.Debug(string.Format(StringTable.GetString323(), keyValuePair.Key, keyValuePair.Value));
                    }
                }
            }

            internal Task<bool> ValidateAsync()
            {
                return Task.Run<bool>(new Func<Task<bool>>(this.ValidateAsyncState));
            }

            internal async Task<bool> ValidateAsyncState()
            {
                // Access-level managers are prepared before users are mapped. Personal mode passes
                // the inverse of IncludeInactiveUsers.
                if (this.owner.usePersonalAccessLevels)
                {
                    bool useDefaults = this.owner.m_settings.IncludeInactiveUsers();
                    this.owner.personalAccessLevelManager.Prepare(!useDefaults);
                }
                else
                {
                    this.owner.accessLevelManager.Prepare(this.owner.isCalculationToolLicence);
                }
                MessageLogger.A(string.Format(StringTable.GetString350(), this.azureUsers.Count), LogSeverity.Success);
                // Stored cards are attached to local users before any comparison.
                this.owner.AttachAccessMeans(this.azureUsers, this.accessMeans);
                // MaxPinLength is static and is set from GetCardFormat for every AzureNet2User
                // built below.
                AzureNet2User.MaxPinLength = this.owner.m_net2XS.GetCardFormat();
                List<Task<Dictionary<string, List<KeyValuePair<string, object>>>>> tasks = new List<Task<Dictionary<string, List<KeyValuePair<string, object>>>>>();
                List<AzureGroupNet2AL> matchedGroups = new List<AzureGroupNet2AL>();
                // For each tenant, local group names are matched to its Azure groups and the group
                // id pairs are collected, nested or not. Then one member-property fetch is
                // started, with the tenant's attribute list passed through FilterGroupList.
                foreach (KeyValuePair<int, AzureTenantNet2UserAttributes> tenant in this.owner.tenants)
                {
                    int tenantIndex = tenant.Key;
                    List<AzureGroupNet2AL> tenantGroups = this.owner.MatchGroups(this.groupNames, this.groupsByTenant[tenantIndex], tenantIndex);
                    matchedGroups.AddRange(tenantGroups);
                    int groupNumber = 0;
                    List<string[]> groupIds = new List<string[]>();
                    foreach (AzureGroupNet2AL azureGroupNet2AL in tenantGroups)
                    {
                        MessageLogger.A(string.Format(StringTable.GetString351(), groupNumber++, azureGroupNet2AL.MatchingAccessLevelName), LogSeverity.Success);
                        if (this.owner.includeNestedGroups)
                        {
                            this.AddGroupMembers(tenant.Value.AzureXS, groupIds, azureGroupNet2AL.MatchingAzureGroup.id, azureGroupNet2AL.MatchingAzureGroup.id);
                        }
                        else
                        {
                            string[] item = new string[]
                            {
                                azureGroupNet2AL.MatchingAzureGroup.id,
                                azureGroupNet2AL.MatchingAzureGroup.id
                            };
                            groupIds.Add(item);
                        }
                    }
                    tasks.Add(tenant.Value.AzureXS.GetGroupUserMemberPropertiesTask(groupIds, AzureSyncLogic.FilterGroupList(tenant.Value.AllAttributeNames)));
                }
                // The fetches run in parallel. Their results are merged into one dictionary keyed
                // by group id, which is the key BuildAzureUsers passes to FindGroup.
                Dictionary<string, List<KeyValuePair<string, object>>>[] results = await Task.WhenAll<Dictionary<string, List<KeyValuePair<string, object>>>>(tasks);
                for (int i = 0; i < results.Length; i++)
                {
                    this.groupAttributes = this.groupAttributes.Concat(results[i]).ToDictionary(p => p.Key, p => p.Value);
                }
                this.users = this.owner.BuildAzureUsers(this.groupAttributes, matchedGroups, this.departmentIds);
                MessageLogger.A(string.Format(StringTable.GetString352(), this.users.Count), LogSeverity.Success);
                // Local users with no Azure user under the same key are counted. Those not enabled
                // are marked enabled, so HandleUnmatchedUsers applies the missing-user rules to
                // them instead of the disabled-user rules.
                Dictionary<string, Net2UserInfoExAzure> unmatched = this.azureUsers.Where(this.IsNotInUsers).ToDictionary(p => p.Key, p => p.Value);
                MessageLogger.A(string.Format(StringTable.GetString353(), unmatched.Count), LogSeverity.Success);
                foreach (KeyValuePair<string, Net2UserInfoExAzure> keyValuePair in unmatched)
                {
                    Net2UserInfoExAzure value = keyValuePair.Value;
                    if (!value.IsAccountEnabled)
                    {
                        value.IsAccountEnabled = true;
                        MessageLogger.A(StringTable.GetString354() + value.FullUserString + StringTable.GetString355() + keyValuePair.Key + StringTable.GetString356(), LogSeverity.Success);
                    }
                }
                this.LogUsers();
                // Counts are reset before the user loop; see PurgeReleasedCards.
                foreach (KeyValuePair<string, PendingCardEntry> entry in this.owner.pendingCards)
                {
                    entry.Value.Count = 0;
                }
                return true;
            }

            internal bool IsNotInUsers(KeyValuePair<string, Net2UserInfoExAzure> entry)
            {
                return !this.users.ContainsKey(entry.Key);
            }

            internal void ApplyChanges()
            {
                // Order of the final steps: unmatched users first, then the access-level commit,
                // the release of held numbers, photos, the external program and the run counter.
                // RunSync calls this only after a complete user loop.
                this.owner.HandleUnmatchedUsers(this.azureUsers);
                if (this.owner.usePersonalAccessLevels)
                {
                    this.owner.personalAccessLevelManager.Commit();
                }
                else if (this.owner.isCalculationToolLicence)
                {
                    this.owner.accessLevelManager.Commit();
                }
                this.owner.PurgeReleasedCards();
                this.owner.SyncPhotos(this.users);
                this.owner.RunExternalProcess();
                this.OnRunCompleted();
            }

            /// <summary>
            /// Deletes derived access levels with no references. Returns true only if at least one
            /// DeleteAccessLevelIfUnused call returned 1. Any exception is reported and counts as
            /// nothing freed, which makes RunSync stop the service.
            /// </summary>
            internal bool FreeUnusedAccessLevels()
            {
                try
                {
                    List<DepartmentRef> list = this.owner.repository.GetDerivedAccessLevels(StringTable.GetString245());
                    int num = 0;
                    Log.Info(string.Format(StringTable.GetString324(), list.Count));
                    foreach (DepartmentRef entry in list)
                    {
                        int num2 = this.owner.repository.GetReferenceCount(entry.GetId());
                        if (num2 == 0)
                        {
                            int num3 = this.owner.repository.DeleteAccessLevelIfUnused(entry.GetId());
                            if (num3 == 1)
                            {
                                Log.Info(string.Format(StringTable.GetString325(), entry.GetName(), entry.GetId()));
                                num++;
                            }
                            else
                            {
                                Log.Warn(string.Format(StringTable.GetString326(), entry.GetName(), entry.GetId(), num3));
                            }
                        }
                        else
                        {
                            Log.Info(string.Format(StringTable.GetString327(), entry.GetName(), entry.GetId(), num2));
                        }
                    }
                    if (num == 0)
                    {
                        Log.Warn(StringTable.GetString328());
                    }
                    return num > 0;
                }
                catch (Exception ex)
                {
                    DiagnosticLog.B(StringTable.GetString329() + ex.Message + StringTable.GetString12());
                    return false;
                }
            }
        }

        /// <summary>
        /// Passed by ref through AssignDepartment and GetDepartmentId. departmentCodes is the run's
        /// department cache. accessLevelGroup is the group of the user being mapped, which names
        /// the department under SyncState.Running.
        /// </summary>
        private struct TenantMappingState
        {
            public AzureSyncLogic owner;

            public Dictionary<string, int> departmentCodes;

            public AzureGroupNet2AL accessLevelGroup;
        }
    }
}
