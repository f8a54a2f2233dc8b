/*
 * Synchronises users from a directory service into the Net2 user database on a repeating schedule.
 * The constructor reads settings once, derives the effective flags and logs the resulting
 * configuration. CustomStart builds the repository, exactly one access target, the directory
 * connector, the user mapper and the sync engine, then calls Start. Start schedules a one-time
 * Run, and each Run calls SyncUsers and then Start again, so runs form a chain until m_stopping is
 * set. Failure counters, a retry pause flag and CustomStop (which waits on m_isSyncing) are shared
 * across these scheduler callbacks.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using A;
using ADXS;
using AL_MergeHandling.DAOs;
using B;
using log4net;
using Net2ADSyncServer.DAO;
using Net2Base.DAO;
using Net2SrvBase;
using StringTables;
using a;
using SyncException = App.Callbacks.SyncException;

namespace AdSync
{
	/// <summary>
	/// Holds effective settings fixed in the constructor and collaborators created in CustomStart;
	/// every sync method assumes CustomStart has completed, since the repository, connector, mapper
	/// and engine are null before it.
	/// </summary>
	internal class AdSyncService : BaseLogic<AdSyncSettings>
	{
		private static readonly ILog m_log = LogManager.GetLogger(StringCache.GetString374());

		#region Private Members

		private UserRepository m_userRepository;

		/// <summary>
		/// Department name to id map reloaded at the start of each SyncUsers run; AssignDepartment
		/// adds newly resolved names so later users in the same run reuse the id.
		/// </summary>
		private Dictionary<string, int> m_departments;

		/// <summary>
		/// After CustomStart exactly one of this and m_personalAccess is non-null, chosen by
		/// m_usePersonalAccess, and every later use branches on that same flag.
		/// </summary>
		private CardSyncTarget m_cardSyncTarget;

		private UserInfoMapper m_userMapper;

		private UserSyncEngine m_syncEngine;

		private ADDirectoryConnector m_adConnector;

		private LicenceExpiryChecker m_expiryChecker;

		private PersonalAccessManager m_personalAccess;

		/// <summary>
		/// The barred department name for disabled users is read from settings only in the Primary
		/// case; otherwise the constructor default is kept.
		/// </summary>
		private MergeStatus m_disabledUserHandling;

		private Visibility m_notPresentUserHandling;

		private List<Time> m_fixedExecutionTimes;

		private CardType m_cardType;

		/// <summary>
		/// Serials of devices whose queue count stopped changing; WaitForDeviceQueues skips them
		/// from then on, and nothing shown removes entries.
		/// </summary>
		private HashSet<int> m_blockedDevices;

		/// <summary>
		/// Card parsing flags; all three are true only when cards are read from the directory
		/// rather than written to it, and hex and byte swap also require Mifare.
		/// </summary>
		private bool m_expectMifare;
		private bool m_cardsInHex;
		private bool m_bytesSwapped;

		private bool m_warnNoAccessMeans;

		private bool m_isFullLicence;

		/// <summary>
		/// Each flag is true when its configured attribute name differs from the sentinel string
		/// GetString198, which marks the attribute as not used.
		/// </summary>
		private bool m_useCardProp;
		private bool m_usePinProp;
		private bool m_useLicPlateProp;
		private bool m_useMobileProp;

		private bool m_departmentFromGroup;

		private bool m_useNestedGroups;

		private bool m_photoSync;

		private bool m_syncCardsToAd;

		private bool m_leadingZeros;

		private bool m_ignoreOtherCardTypes;

		private bool m_useFixedTimes;

		private bool m_spaceIsSeparator;

		private bool m_waitForDeviceQueues;

		private bool m_useFirstDepartment;

		private string m_barredDisabledDepartment;

		private string m_barredNotPresentDepartment;

		private string m_adCardProp;

		private string m_adPinProp;

		private string m_adLicPlateProp;

		private string m_adMobileProp;

		private string m_defDept;

		private string m_syncKeyField;

		private string m_markerField;

		private string m_adPhotoProp;

		private string m_deptPropName;

		private string m_firstDepartmentName;

		private int m_siteCode;

		private int m_syncIntervalMinutes;

		private int m_timeoutSetting;

		/// <summary>
		/// Consecutive failure counters; a fully completed run resets all three to zero, and
		/// SyncUsers stops the service when run or retry errors exceed 4 or licence errors exceed
		/// 2.
		/// </summary>
		private int m_cntSyncRunErrors;
		private int m_cntRetryErrors;
		private int m_runCount;
		private int m_cntLicenceErrors;

		/// <summary>
		/// Milliseconds slept before each user; a negative value disables sleeping, while zero
		/// still calls Sleep(0).
		/// </summary>
		private int m_sleepMsBetweenUsers;

		/// <summary>
		/// Volatile because it is written by CustomStop and by SyncUsers and read by scheduler
		/// callbacks and the per-user loop.
		/// </summary>
		private volatile bool m_stopping;

		private volatile bool m_isSyncing;

		private int m_maxFailedUsers;

		/// <summary>
		/// True while a retry pause is active after a retryable exception; Start and Run then skip
		/// syncing until MakeSecondTry or the reconnect callback clears it.
		/// </summary>
		private bool m_waitingOnLastExceptionTry;

		private bool m_usePersonalAccess;

		private System.Timers.Timer m_lastExceptionTryTimer;
		#endregion

		/// <summary>
		/// Each derived flag is compared with its configured value and a warning is reported when
		/// they differ. Example: sync cards to directory configured true but no card, PIN or
		/// licence plate attribute used gives m_syncCardsToAd false and a warning.
		/// </summary>
		public AdSyncService()
		{
			m_blockedDevices = new HashSet<int>();
			m_barredDisabledDepartment = StringCache.GetString197();
			m_barredNotPresentDepartment = StringCache.GetString197();
			// Runs before any ReportWarning below so the reporter options already apply to the
			// constructor's own warnings.
			ConfigureErrorReporting();
			m_maxFailedUsers = m_settings.ReadRetryCount();
			m_adCardProp = m_settings.ReadCardNumberAttribute();
			m_useCardProp = !StringCache.GetString198().Equals(m_adCardProp);
			m_adPinProp = m_settings.ReadPinAttribute();
			m_usePinProp = !StringCache.GetString198().Equals(m_adPinProp);
			m_adMobileProp = m_settings.ReadCallerIdAttribute();
			m_useMobileProp = !StringCache.GetString198().Equals(m_adMobileProp);
			m_adLicPlateProp = m_settings.ReadLicensePlateAttribute();
			m_useLicPlateProp = !StringCache.GetString198().Equals(m_adLicPlateProp);
			m_syncCardsToAd = m_settings.ReadSyncCardsToAd() && (m_useCardProp || m_usePinProp || m_useLicPlateProp);
			if (m_syncCardsToAd != m_settings.ReadSyncCardsToAd())
			{
				ErrorReporter.ReportWarning(StringCache.GetString199());
			}
			// Card type is forced to 0 when no card attribute is used, which triggers the warning
			// if the configured type was non-zero.
			m_cardType = (CardType)(m_useCardProp ? m_settings.ReadIntSettingTwo() : 0);
			if ((int)m_cardType != m_settings.ReadIntSettingTwo())
			{
				ErrorReporter.ReportWarning(StringCache.GetString200());
			}
			m_leadingZeros = m_syncCardsToAd && m_settings.ReadLeadingZeros();
			if (m_leadingZeros != m_settings.ReadLeadingZeros())
			{
				ErrorReporter.ReportWarning(StringCache.GetString201());
			}
			// Mifare, hex and byte swap only apply when reading cards; with m_expectMifare false
			// the hex and swap flags are false regardless of their settings.
			m_expectMifare = !m_syncCardsToAd && m_settings.ReadCardExpectMifare() && m_useCardProp;
			if (m_expectMifare != m_settings.ReadCardExpectMifare())
			{
				ErrorReporter.ReportWarning(StringCache.GetString202());
			}
			m_cardsInHex = !m_syncCardsToAd && m_settings.ReadCardExpectHex() && m_expectMifare;
			m_bytesSwapped = !m_syncCardsToAd && m_settings.ReadCardExpectBytesSwapped() && m_expectMifare;
			m_ignoreOtherCardTypes = !m_syncCardsToAd && m_settings.ReadIgnoreOtherCardTypes();
			m_disabledUserHandling = m_settings.ReadDisabledUserHandling();
			m_notPresentUserHandling = m_settings.ReadNotPresentUserHandling();
			// The missing access means warning requires a card attribute and the reading
			// direction, matching the check in ApplyAccessMeans.
			m_warnNoAccessMeans = m_settings.ReadMissingCardWarning() && m_useCardProp && !m_syncCardsToAd;
			if (m_warnNoAccessMeans != m_settings.ReadMissingCardWarning())
			{
				ErrorReporter.ReportWarning(StringCache.GetString203());
			}
			m_syncIntervalMinutes = m_settings.ReadSyncInterval();
			m_timeoutSetting = m_settings.ReadSyncTimezone();
			m_syncKeyField = m_settings.ReadSyncKeyField();
			m_markerField = m_settings.ReadMarkerField();
			m_defDept = m_settings.ReadDepartmentName();
			m_departmentFromGroup = m_settings.ReadGroupsToDepartments();
			m_deptPropName = m_settings.ReadDepartmentAttribute();
			m_useFirstDepartment = m_settings.ReadDefaultsToNoDepartment();
			m_licenceType = m_settings.ReadLicenceType();
			m_useNestedGroups = m_settings.ReadUseNestedGroups();
			m_adPhotoProp = m_settings.ReadPhotoAttribute();
			m_photoSync = m_settings.ReadSyncPhotos();
			m_useFixedTimes = m_settings.ReadUseFixedSyncTimes();
			m_spaceIsSeparator = m_settings.ReadAllowSpaceSeparator();
			bool useAlternateText = m_settings.ReadIgnoreExpireDate();

			// From here the constructor only logs the effective configuration; the one state
			// change is the barred department names chosen in the two switches below.
			m_log.InfoFormat(StringCache.GetString204());
			m_log.InfoFormat(StringCache.GetString205(), LicenceName(m_settings.ReadLicenceType()));
			if (m_useCardProp)
			{
				m_log.Info(StringCache.GetString206() + m_adCardProp);
				if (m_syncCardsToAd)
				{
					if (m_cardType == default(CardType))
					{
						m_log.Info(StringCache.GetString207());
					}
					else
					{
						m_log.InfoFormat(StringCache.GetString208(), m_cardType);
					}
					m_log.InfoFormat(StringCache.GetString209(), m_leadingZeros);
				}
				else
				{
					m_log.InfoFormat(StringCache.GetString210(), m_expectMifare);
					m_log.InfoFormat(StringCache.GetString211(), m_cardsInHex);
					m_log.InfoFormat(StringCache.GetString212(), m_bytesSwapped);
					m_log.InfoFormat(StringCache.GetString213(), m_warnNoAccessMeans);
					m_log.InfoFormat(StringCache.GetString214(), m_cardType);
				}
				m_log.InfoFormat(StringCache.GetString215(), m_adCardProp);
			}
			else
			{
				m_log.Info(StringCache.GetString216());
			}

			if (m_useLicPlateProp)
			{
				m_log.Info(StringCache.GetString217() + m_adLicPlateProp);
				if (m_syncCardsToAd)
				{
					m_log.Info(StringCache.GetString218());
				}
				else
				{
					m_log.Info(StringCache.GetString219());
				}
			}
			else
			{
				m_log.Info(StringCache.GetString220());
			}

			if (m_usePinProp)
			{
				m_log.Info(StringCache.GetString221() + m_adPinProp);
				if (m_syncCardsToAd)
				{
					m_log.Info(StringCache.GetString222());
				}
				else
				{
					m_log.Info(StringCache.GetString223());
				}
			}
			else
			{
				m_log.Info(StringCache.GetString224());
			}

			if (m_useMobileProp)
			{
				m_log.Info(StringCache.GetString225() + m_adMobileProp);
				if (m_syncCardsToAd)
				{
					m_log.Info(StringCache.GetString226());
				}
				else
				{
					m_log.Info(StringCache.GetString227());
				}
			}
			else
			{
				m_log.Info(StringCache.GetString228());
			}

			if (m_useCardProp || m_useLicPlateProp || m_useMobileProp)
			{
				if (!m_syncCardsToAd)
				{
					m_log.InfoFormat(StringCache.GetString229(), m_ignoreOtherCardTypes);
					m_log.InfoFormat(StringCache.GetString230(), m_spaceIsSeparator ? StringCache.GetShortString24() : StringCache.GetString231());
				}
			}

			// Queue waiting needs a Valid licence, individual access levels and throttling; since
			// m_usePersonalAccess uses the first two conditions, waiting only happens in personal
			// access mode.
			m_waitForDeviceQueues = m_licenceType == AccessMode.Valid && m_settings.ReadUseIndividualAccessLevels() && m_settings.ReadThrottlingEnabled();
			if (m_waitForDeviceQueues)
			{
				m_log.Info(StringCache.GetString232());
			}
			else if (m_licenceType == AccessMode.Valid && m_settings.ReadUseIndividualAccessLevels())
			{
				m_log.Info(StringCache.GetString233());
			}

			m_sleepMsBetweenUsers = m_settings.ReadSleepFactor();
			if (m_sleepMsBetweenUsers >= 0)
			{
				m_log.Info(string.Format(StringCache.GetString234(), m_sleepMsBetweenUsers));
			}

			if (!m_useCardProp && !m_useMobileProp && !m_useLicPlateProp && !m_usePinProp)
			{
				m_log.InfoFormat(StringCache.GetString235());
			}
			else if (!m_syncCardsToAd)
			{
				string mode = m_settings.ReadAllowLicencePlateSharing() ? StringCache.GetString237() : StringCache.GetString236();
				m_log.Info(StringCache.GetString238() + mode + StringCache.GetString239());
			}

			if (m_useFixedTimes)
			{
				m_log.Info(StringCache.GetString240());
				m_log.Debug(StringCache.GetString241());
				foreach (Time time in m_settings.ReadTimeList())
				{
					m_log.InfoFormat(StringCache.GetString242(), time);
				}
			}
			else
			{
				m_log.InfoFormat(StringCache.GetString243(), m_syncIntervalMinutes);
				m_log.InfoFormat(StringCache.GetString244(), m_timeoutSetting);
			}

			if (m_photoSync)
			{
				m_log.InfoFormat(StringCache.GetString245(), m_adPhotoProp);
				if (m_settings.ReadCheckHashCodesOnly())
				{
					m_log.Info(StringCache.GetString246());
				}
			}
			else
			{
				m_log.Info(StringCache.GetString247());
			}

			m_log.InfoFormat(StringCache.GetString248(), m_maxFailedUsers);
			m_log.InfoFormat(StringCache.GetString249(), m_settings.ReadIgnoreTempAccessLevels());
			m_log.InfoFormat(StringCache.GetString250(), useAlternateText ? StringCache.GetString252() : StringCache.GetString251());
			m_log.InfoFormat(StringCache.GetString253(), m_settings.ReadInfoValue());
			m_log.InfoFormat(StringCache.GetString254(), m_useNestedGroups);
			m_log.InfoFormat(StringCache.GetString255(), m_settings.ReadSyncAccessLevelsOnce());
			m_log.InfoFormat(StringCache.GetString256(), m_settings.ReadSyncPinOnce());
			m_log.InfoFormat(StringCache.GetString257(), m_syncKeyField);
			m_log.InfoFormat(StringCache.GetString258(), m_markerField);
			m_log.InfoFormat(StringCache.GetString259(), m_settings.ReadIgnoreUsersDepartment());

			// In both pair lists the logged order treats element 0 and element 1 of each string[]
			// as the two sides of the mapping; a pair with fewer than two elements would throw
			// here.
			if (m_settings.ReadStringPairList().Count > 0)
			{
				foreach (string[] net2ToAdAttr in m_settings.ReadStringPairList())
				{
					string net2field = net2ToAdAttr[1];
					string adField = net2ToAdAttr[0];
					m_log.InfoFormat(StringCache.GetString260(), adField, net2field);
				}
			}
			else
			{
				m_log.Info(StringCache.GetString261());
			}

			if (m_settings.ReadSecondStringPairList().Count > 0)
			{
				foreach (string[] adToNet2Attr in m_settings.ReadSecondStringPairList())
				{
					string adField = adToNet2Attr[0];
					string net2field = adToNet2Attr[1];
					m_log.InfoFormat(StringCache.GetString262(), adField, net2field);
				}
			}
			else
			{
				m_log.Warn(StringCache.GetString263());
			}

			if (m_departmentFromGroup)
			{
				m_log.Info(StringCache.GetString264());
			}
			else if (!StringCache.GetString198().Equals(m_deptPropName))
			{
				m_log.InfoFormat(StringCache.GetString265(), m_deptPropName);
				if (m_useFirstDepartment)
				{
					m_log.Info(StringCache.GetString266() + m_deptPropName + StringCache.GetString267());
				}
				else
				{
					m_log.Info(StringCache.GetString268() + m_deptPropName + StringCache.GetString267());
				}
			}
			else
			{
				m_log.InfoFormat(StringCache.GetString269(), m_defDept);
			}

			switch (m_disabledUserHandling)
			{
				case MergeStatus.Secondary:
					m_log.Info(StringCache.GetString270());
					break;
				case MergeStatus.Unset:
					m_log.Info(StringCache.GetString271());
					break;
				case MergeStatus.Primary:
					m_barredDisabledDepartment = m_settings.ReadBarredDisabledDepartment();
					m_log.InfoFormat(StringCache.GetString272(), m_barredDisabledDepartment);
					break;
			}

			switch (m_notPresentUserHandling)
			{
				case Visibility.Hidden:
					m_log.Info(StringCache.GetString273());
					break;
				case Visibility.Shown:
					m_barredNotPresentDepartment = m_settings.ReadBarredNotPresentDepartment();
					m_log.InfoFormat(StringCache.GetString274(), m_barredNotPresentDepartment);
					break;
			}

			m_log.InfoFormat(StringCache.GetString275(), m_settings.ReadUseSecureLdap() ? StringCache.GetString277() : StringCache.GetString276());
			m_log.InfoFormat(StringCache.GetString278(), m_settings.ReadShortSetting());
			// The second short setting is only logged when the first is above 1, e.g. a value of 2
			// logs both.
			if (m_settings.ReadShortSetting() > 1)
			{
				m_log.InfoFormat(StringCache.GetString279(), m_settings.ReadSecondShortSetting());
			}
			m_log.InfoFormat(StringCache.GetString280(), m_settings.ReadAlarmUserDefault(), m_settings.ReadIgnoreAlarmUserField());
			m_log.InfoFormat(StringCache.GetString281(), m_settings.ReadAntiPassbackUserDefault(), m_settings.ReadIgnoreAntipassbackField());

			// Selects between per-user personal access levels and the card sync target for the
			// whole service lifetime.
			m_usePersonalAccess = m_licenceType == AccessMode.Valid && m_settings.ReadUseIndividualAccessLevels();
			m_isFullLicence = m_licenceType == AccessMode.Valid;
			m_log.InfoFormat(StringCache.GetString282(), m_usePersonalAccess ? StringCache.GetString284() : StringCache.GetString283());
			if (m_usePersonalAccess)
			{
				m_log.InfoFormat(StringCache.GetString285(), m_settings.ReadReuseGroupLevel() ? StringCache.GetString287() : StringCache.GetString286());
			}

			// Bit 0x80 of the option flags sets a static flag on ADClient, so it applies to every
			// ADClient use in the process.
			ADClient.HasLFx80Set = (m_settings.ReadOptionFlags() & 128) == 128;
			m_log.InfoFormat(StringCache.GetString288(), m_settings.ReadOptionFlags());

			if (m_settings.ReadReportingEnabled())
			{
				m_log.Info(string.Format(StringCache.GetString289(), m_settings.ReadReportFlagTwo()) +
					string.Format(StringCache.GetString290(), m_settings.ReadReportFlagThree()) +
					string.Format(StringCache.GetString291(), m_settings.ReadReportFlagOne()) +
					string.Format(StringCache.GetString292(), m_settings.ReadReportFlagFour()));
			}
			else
			{
				m_log.Info(StringCache.GetString293());
			}
			m_log.InfoFormat(StringCache.GetString294());
		}

		/// <summary>
		/// When reporting is enabled the five options follow the report flags and Configure is
		/// called only if at least one flag is set; when disabled all five options are cleared.
		/// </summary>
		private void ConfigureErrorReporting()
		{
			if (m_settings.ReadReportingEnabled())
			{
				ErrorReporter.SetOptionOne(m_settings.ReadReportFlagOne());
				ErrorReporter.SetOptionTwo(m_settings.ReadReportFlagTwo());
				ErrorReporter.SetOptionThree(m_settings.ReadReportFlagThree());
				ErrorReporter.SetOptionFour(m_settings.ReadReportFlagFour());
				ErrorReporter.SetOptionFive(m_settings.ReadReportFlagFour());
				if (m_settings.ReadReportFlagOne() || m_settings.ReadReportFlagTwo() || m_settings.ReadReportFlagThree() || m_settings.ReadReportFlagFour())
				{
					ErrorReporter.Configure(m_settings.ReadReportAddress(), m_settings.ReadMailReportMinute());
				}
				else
				{
					m_log.Info(StringCache.GetString295());
				}
			}
			else
			{
				ErrorReporter.SetOptionOne(false);
				ErrorReporter.SetOptionTwo(false);
				ErrorReporter.SetOptionThree(false);
				ErrorReporter.SetOptionFour(false);
				ErrorReporter.SetOptionFive(false);
				m_log.Info(StringCache.GetString296());
			}
		}

		/// <summary>
		/// Throws when not connected or when settings are invalid, which makes start fail.
		/// SetCustomAttribs registers the directory attributes before the connector connects and
		/// before any user is fetched.
		/// </summary>
		protected override void CustomStart()
		{
			m_log.Debug(StringCache.GetString297());
			if (m_net2XS.IsConnected)
			{
				m_log.Debug(StringCache.GetString298());
				if (!m_settings.AreSettingsValid())
				{
					throw new Exception(StringCache.GetString299());
				}
				m_userRepository = new UserRepository(m_net2XS);
				// A reconnection calls StopLastExceptionTryTimer, ending any retry pause early.
				m_net2XS.RegisterReconnectedListener(new App.Admin.CompletionCallback(StopLastExceptionTryTimer));

				LoggingContext context = new LoggingContext(m_net2XS);
				LoggingContext.SourceName = StringCache.GetString300();
				if (m_usePersonalAccess)
				{
					m_personalAccess = new PersonalAccessManager(context);
					m_cardSyncTarget = null;
				}
				else
				{
					m_cardSyncTarget = new CardSyncTarget(context);
					m_personalAccess = null;
				}

				bool mapperOption = m_settings.ReadAntiPassbackUserDefault();

				SetCustomAttribs();

				m_adConnector = new ADDirectoryConnector(m_settings.ReadAdServer(), m_settings.ReadFailoverServers(), m_settings.ReadAdUserName(),
					m_settings.ReadAdPassword(), m_settings.ReadUsersRootOu(), m_settings.ReadUseSecureLdap(), m_settings.ReadUserFilter());
				m_adConnector.Connect();

				m_userMapper = new UserInfoMapper(m_settings.ReadSyncKeyField(), m_settings.ReadMarkerField(), m_settings.ReadPhotoAttribute(),
					m_settings.ReadSyncPhotos(), m_settings.ReadAlarmUserDefault(), mapperOption);
				m_syncEngine = new UserSyncEngine(m_userRepository, m_adConnector, m_settings, m_personalAccess);

				// Software-only and free licences allow at most 25 departments and no nested
				// groups; the department check throws a fatal LicenceLimitException out of
				// CustomStart.
				if (m_licenceType == AccessMode.SoftwareOnlyLicence ||
					m_licenceType == AccessMode.Free)
				{
					CheckDepartmentLimit();
					if (m_useNestedGroups)
					{
						ErrorReporter.ReportWarning(StringCache.GetString301());
						m_useNestedGroups = false;
					}
				}

				if (m_useFixedTimes)
				{
					m_fixedExecutionTimes = m_settings.ReadTimeList();
				}

				m_expiryChecker = new LicenceExpiryChecker(m_net2XS, m_settings.ReadSyncTimezone());
				m_siteCode = m_net2XS.GetCardFormat();
				// In interval mode the first run waits 1 second when the expiry checker says a
				// sync is already due; fixed-time mode always waits for the next configured time.
				Start(!m_useFixedTimes && m_expiryChecker.IsSyncDue(m_expiryChecker.GetLastSyncTime(), DateTime.Now));
				AppLog.Initialize(5);
				m_firstDepartmentName = m_userRepository.GetFirstDepartmentName();
				ErrorReporter.Flush();
			}
			else
			{
				throw new Exception(StringCache.GetString302());
			}
		}

		protected override void OnFailedToStart(string errMsg)
		{
			m_log.Fatal(errMsg);
			ErrorReporter.ReportStatus(errMsg, StringCache.GetString303());
		}

		/// <summary>
		/// Clears the retry pause and cancels its scheduled task; the null check lets it run when
		/// no pause is active.
		/// </summary>
		private void StopLastExceptionTryTimer()
		{
			m_waitingOnLastExceptionTry = false;
			if (m_lastExceptionTryTimer != null)
			{
				m_scheduler.StopTask(m_lastExceptionTryTimer);
				m_lastExceptionTryTimer = null;
			}
		}

		/// <summary>
		/// Example: 26 departments throws, 25 passes.
		/// </summary>
		private void CheckDepartmentLimit()
		{
			int departmentCount = m_userRepository.CountDepartments();
			if (departmentCount > 25)
			{
				throw new LicenceLimitException(string.Format(StringCache.GetString304(), departmentCount) + StringCache.GetString305(), true);
			}
		}

		/// <summary>
		/// Computes the delay and schedules Run once; Run calls Start again, so this forms the
		/// service loop. The 60 second default is used while a retry pause is active or the
		/// connection is down, so Run keeps polling. Only a positive wait schedules Run, so a zero
		/// or negative result ends the chain.
		/// </summary>
		private void Start(bool useMinWaitTime)
		{
			if (!m_stopping)
			{
				int waitTimeSeconds = 60;
				if (m_waitingOnLastExceptionTry)
				{
					m_log.Info(StringCache.GetString306());
				}
				else if (m_net2XS.IsConnected)
				{
					if (useMinWaitTime)
					{
						waitTimeSeconds = 1;
					}
					else if (m_useFixedTimes)
					{
						waitTimeSeconds = AcuClient.TimeHelper.SecondsUntilNextEvent(m_fixedExecutionTimes, null);
					}
					else
					{
						waitTimeSeconds = m_expiryChecker.SecondsTillNextSync(m_syncIntervalMinutes);

						// Example: the threshold is 1200 seconds, so a 1500 second wait is logged.
						if (waitTimeSeconds > 20 * 60)
						{
							m_log.InfoFormat(StringCache.GetString307(), waitTimeSeconds);
						}
					}
					if (waitTimeSeconds < 0)
					{
						string msg = StringCache.GetString308();
						m_log.Fatal(msg);
						ErrorReporter.ReportStatus(msg, StringCache.GetString303());
					}
				}
				else
				{
					m_log.Warn(StringCache.GetString309());
				}
				if (waitTimeSeconds > 0)
				{
					// Seconds are converted to milliseconds, e.g. 60 becomes 60000.
					m_scheduler.CreateOneTimeTask(waitTimeSeconds * 1000, new Scheduler.ScheduleCallback(Run), null);
				}
			}
			else
			{
				m_log.Debug(StringCache.GetString310());
				// Once stopping, the service is stopped here only while the module manager reports
				// load or unload activity.
				if (ModuleManager.IsLoadUnloadActive())
				{
					m_log.Info(StringCache.GetString311());
					StopService();
				}
			}
		}

		private void Run(object o)
		{
			m_log.DebugFormat(StringCache.GetString312(), m_useFixedTimes ? StringCache.GetString314() : StringCache.GetString313());
			if (m_net2XS.IsConnected && !m_waitingOnLastExceptionTry)
			{
				bool switchedServer = SyncUsers();
				m_log.Debug(StringCache.GetString315());
				if (switchedServer)
				{
					m_log.Debug(StringCache.GetString316());
				}
				ErrorReporter.Flush();
				// Passing switchedServer makes the next run start after 1 second when SyncUsers
				// moved to a failover server.
				Start(switchedServer);
			}
			else
			{
				Start(false);
			}
		}

		/// <summary>
		/// Sets m_stopping so the user loop and Start wind down, then polls m_isSyncing every 300
		/// ms with no timeout, logging on every tenth poll, i.e. about every 3 seconds.
		/// </summary>
		protected override void CustomStop()
		{
			m_log.Debug(StringCache.GetString317());
			m_stopping = true;
			int nWait = 0;
			while (m_isSyncing)
			{
				if (nWait % 10 == 0)
				{
					m_log.Info(StringCache.GetString318());
				}
				System.Threading.Thread.Sleep(300);
				nWait++;
			}
			m_log.Debug(StringCache.GetString319());
			ErrorReporter.ReportStatus(StringCache.GetString320(), StringCache.GetString321());
		}

		/// <summary>
		/// Registers the attributes that are read from the directory user and
		/// assigns the field mapping lists of Net2UserInfoEx.
		/// </summary>
		private void SetCustomAttribs()
		{
			List<string[]> adMappingCustomProps = m_settings.ReadSecondStringPairList();
			foreach (string[] adToNet2Attr in adMappingCustomProps)
			{
				// Registers element 0 of each pair from the second list as a string attribute.
				ADUserInfo.AddADAttribute(new ADAttribute(adToNet2Attr[0], typeof(string)));
			}

			if (m_useCardProp)
			{
				ADUserInfo.AddADAttribute(new ADAttribute(m_adCardProp, typeof(string)));
			}

			if (!StringCache.GetString198().Equals(m_deptPropName))
			{
				ADUserInfo.AddADAttribute(new ADAttribute(m_deptPropName, typeof(string)));
			}

			if (m_usePinProp)
			{
				ADUserInfo.AddADAttribute(new ADAttribute(m_adPinProp, typeof(string)));
			}

			if (m_useLicPlateProp)
			{
				ADUserInfo.AddADAttribute(new ADAttribute(m_adLicPlateProp, typeof(string)));
			}

			if (m_useMobileProp)
			{
				ADUserInfo.AddADAttribute(new ADAttribute(m_adMobileProp, typeof(string)));
			}

			// The photo attribute is registered as byte[] rather than string.
			if (m_photoSync)
			{
				ADUserInfo.SetPhotoAttribute(m_adPhotoProp);
				ADUserInfo.AddADAttribute(new ADAttribute(m_adPhotoProp, typeof(byte[])));
			}

			List<string[]> propsToNet = m_settings.ReadStringPairList();
			foreach (string[] net2ToAdAttr in propsToNet)
			{
				// Registers element 1 of each pair from the first list as a string attribute.
				string net2field = net2ToAdAttr[1];
				ADUserInfo.AddADAttribute(new ADAttribute(net2field, typeof(string)));
			}
			// These static lists are shared by every Net2UserInfoEx instance.
			Net2UserInfoEx.LinkedADToNet2Fields = adMappingCustomProps;
			Net2UserInfoEx.LinkedNet2ToAdFields = propsToNet;
		}

		/// <summary>
		/// Skips names starting with the prefix GetString322 and drops duplicates with a warning,
		/// keeping first-seen order. The same prefix is the search string in
		/// CheckEmptyAccessLevels.
		/// </summary>
		private List<string> GetAccessLevelNames()
		{
			List<string> allAccessLevelNames = m_userRepository.LoadAccessLevelNames();

			List<string> retVal = new List<string>();
			foreach (string name in allAccessLevelNames)
			{
				if (name.StartsWith(StringCache.GetString322()))
				{
					continue;
				}
				if (!retVal.Contains(name))
				{
					retVal.Add(name);
				}
				else
				{
					m_log.WarnFormat(StringCache.GetString323(), name);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Thresholds: users at 254 or more throw a fatal ControllerLimitException, 250 to 253 and
		/// 235 to 249 give two different warnings. Records work the same with 63, 60 and 55.
		/// Example: 240 users gives the second user warning.
		/// </summary>
		private void CheckLicenceLimits()
		{
			int userCount = m_userRepository.CountUsers();
			if (userCount >= 254)
			{
				throw new ControllerLimitException(string.Format(StringCache.GetString324(), userCount) + StringCache.GetString325(), true);
			}

			if (userCount >= 250)
			{
				ErrorReporter.ReportWarning(StringCache.GetString326(), new object[] { userCount });
			}
			else if (userCount >= 235)
			{
				ErrorReporter.ReportWarning(StringCache.GetString327(), new object[] { userCount });
			}

			int recordCount = m_userRepository.GetRecordCount();

			if (recordCount >= 63)
			{
				throw new ControllerLimitException(string.Format(StringCache.GetString328(), recordCount) + StringCache.GetString329(), true);
			}

			if (recordCount >= 60)
			{
				ErrorReporter.ReportWarning(StringCache.GetString330(), new object[] { recordCount });
			}
			else if (recordCount >= 55)
			{
				ErrorReporter.ReportWarning(StringCache.GetString331(), new object[] { recordCount });
			}
		}

		/// <summary>
		/// Counts access levels with the prefix that have no members and a sync state of 1,
		/// returning true when at least one exists; any exception logs and returns false. SyncUsers
		/// uses a true result to avoid stopping on a fatal controller limit.
		/// </summary>
		private bool CheckEmptyAccessLevels()
		{
			try
			{
				string searchString = StringCache.GetString322();
				List<AccessLevelEntry> accessLevels = m_userRepository.LoadAccessLevelIds(searchString);
				int numberOfUsers = 0;
				m_log.Info(string.Format(StringCache.GetString332(), accessLevels.Count));
				foreach (AccessLevelEntry curLevel in accessLevels)
				{
					int cnt = m_userRepository.CountAccessLevelMembers(curLevel.GetId());
					if (cnt == 0)
					{
						int syncState = m_userRepository.GetUserSyncState(curLevel.GetId());
						if (syncState == 1)
						{
							m_log.Info(string.Format(StringCache.GetString333(), curLevel.GetName(), curLevel.GetId()));
							numberOfUsers++;
						}
						else
						{
							m_log.Warn(string.Format(StringCache.GetString334(), curLevel.GetName(), curLevel.GetId(), syncState));
						}
					}
					else
					{
						m_log.Info(string.Format(StringCache.GetString335(), curLevel.GetName(), curLevel.GetId(), cnt));
					}
				}
				if (numberOfUsers == 0)
				{
					m_log.Warn(StringCache.GetString336());
				}
				return numberOfUsers > 0;
			}
			catch (Exception ex)
			{
				m_log.Error(StringCache.GetString337() + ex.Message + StringCache.GetString89());
				return false;
			}
		}

		/// <summary>
		/// Resets the diagnostics log on every sixth call, then starts counting again from zero.
		/// </summary>
		private void ResetDiagnosticsPeriodically()
		{
			m_runCount++;
			if (m_runCount > 5)
			{
				DiagnosticsLog.Reset(null);
				m_runCount = 0;
			}
		}

		/// <summary>
		/// Performs one sync run and returns whether the directory server was switched. Exceptions
		/// are caught here and turned into counter changes, retry pauses or a stop request, so Run
		/// never sees them.
		/// </summary>
		private bool SyncUsers()
		{
			m_isSyncing = true;
			bool switchedServer = false;
			try
			{
				AppLog.StartRun();
				ResetDiagnosticsPeriodically();
				if (m_licenceType == AccessMode.Valid)
				{
					CheckLicenceLimits();
				}

				int failedUsers = 0;
				// Order matters: the server is verified and departments reloaded before the group
				// map is built from the filtered access level names, and the target is prepared
				// before users are mapped.
				m_adConnector.VerifyCurrentServer();
				m_departments = m_userRepository.LoadDepartmentIds();
				m_adConnector.BuildGroupMap(GetAccessLevelNames(), m_useNestedGroups);

				if (m_usePersonalAccess)
				{
					bool personalOption = m_settings.ReadReuseGroupLevel();
					m_personalAccess.Prepare(personalOption);
				}
				else
				{
					m_cardSyncTarget.Prepare(m_isFullLicence);
				}

				List<ADUserInfo> adUsers = m_adConnector.FetchUsers(m_settings.ReadShortSetting(), m_settings.ReadSecondShortSetting());
				// Free and software-only licences allow at most 100 directory users; 101 throws a
				// non-fatal LicenceLimitException, so only a third consecutive occurrence stops
				// the service.
				if (m_licenceType == AccessMode.Free || m_licenceType == AccessMode.SoftwareOnlyLicence)
				{
					if (adUsers != null && adUsers.Count > 100)
					{
						throw new LicenceLimitException(string.Format(StringCache.GetString338(), adUsers.Count), false);
					}
				}

				// An empty or null fetch returns early, clearing m_isSyncing itself because the
				// final lines are skipped; nothing is committed and the counters are left
				// unchanged.
				if (adUsers == null || adUsers.Count == 0)
				{
					ErrorReporter.ReportError(StringCache.GetString339());
					m_isSyncing = false;
					return false;
				}

				m_syncEngine.RunSync();
				bool completed = true;
				foreach (ADUserInfo adUser in adUsers)
				{
					// May throw LicenceLimitException when a user is in more than one group
					// without a Valid licence.
					if (ShouldStopSync(failedUsers, adUser))
					{
						completed = false;
						break;
					}
					if (m_sleepMsBetweenUsers >= 0)
					{
						System.Threading.Thread.Sleep(m_sleepMsBetweenUsers);
					}

					// Per-user pipeline: map fields, parse access means, set department and access
					// level, then reconcile with the engine. A failed initialisation is only
					// checked against the limit at the next ShouldStopSync.
					Net2UserInfoEx netUser = m_userMapper.MapToNet2User(adUser);
					AccessMeans accessMeans = DetermineAccessMeans(adUser);
					if (!InitializeNet2User(netUser, accessMeans, adUser))
					{
						ErrorReporter.ReportWarning(StringCache.GetString340() + netUser.FullUserString + StringCache.GetString341());
						failedUsers++;
					}
					else
					{
						if (!m_syncEngine.ReconcileUser(adUser, netUser))
						{
							failedUsers++;
						}
						if (m_licenceType == AccessMode.Valid && m_waitForDeviceQueues)
						{
							WaitForDeviceQueues();
						}
						// Example with m_maxFailedUsers 3: the fourth failure stops the loop and
						// the run is reported as failed.
						if (failedUsers > m_maxFailedUsers)
						{
							m_log.Warn(StringCache.GetString342());
							completed = false;
							break;
						}
					}
				}
				m_userMapper.DisableWarnings();

				// Only a run that processed every user within the failure limit commits engine and
				// target changes, resets all counters and saves the active server; a partial run
				// commits nothing.
				if (failedUsers > m_maxFailedUsers)
				{
					ErrorReporter.ReportError(string.Format(StringCache.GetString343(), failedUsers) + StringCache.GetString344());
					m_log.Error(StringCache.GetString345());
					m_cntSyncRunErrors++;
				}
				else if (completed)
				{
					m_syncEngine.CommitChanges();
					if (m_usePersonalAccess)
					{
						IAccessTarget personalTarget = m_personalAccess;
						personalTarget.Commit();
					}
					else if (m_isFullLicence)
					{
						IAccessTarget cardTarget = m_cardSyncTarget;
						cardTarget.Commit();
					}
					m_cntSyncRunErrors = 0;
					m_cntRetryErrors = 0;
					m_cntLicenceErrors = 0;
					m_adConnector.SaveActiveServer();
				}
				else
				{
					m_log.Warn(StringCache.GetString346());
				}
			}
			catch (LicenceLimitException lle)
			{
				m_cntLicenceErrors++;
				// Stops on a fatal limit or when this is the third consecutive licence error.
				if (m_cntLicenceErrors > 2 || lle.IsFatal())
				{
					ErrorReporter.ReportError(lle.Message);
					m_stopping = true;
				}
				else
				{
					m_log.Info(string.Format(StringCache.GetString347(), m_cntLicenceErrors));
				}
			}
			catch (ControllerLimitException cle)
			{
				if (cle.IsFatal())
				{
					// Setting the retry counter to 999 makes the final status use the GetString362
					// text, since the check below tests 990 or more after the increment.
					if (!CheckEmptyAccessLevels())
					{
						ErrorReporter.ReportError(StringCache.GetString348() + cle.Message + StringCache.GetString349());
						m_stopping = true;
						m_cntRetryErrors = 999;
					}
				}
				else
				{
					ErrorReporter.ReportWarning(StringCache.GetString350() + cle.Message + StringCache.GetString351());
				}
				m_cntRetryErrors++;
				// All retryable paths start a pause: 10 seconds for controller limits, 30 seconds
				// for sync and socket errors; MakeSecondTry ends it.
				m_waitingOnLastExceptionTry = true;
				m_lastExceptionTryTimer = m_scheduler.CreateOneTimeTask(10 * 1000, new Scheduler.ScheduleCallback(MakeSecondTry), null);
			}
			catch (SyncException se)
			{
				ErrorReporter.ReportError(StringCache.GetString350() + se.Message + StringCache.GetString352());
				m_cntRetryErrors++;
				m_waitingOnLastExceptionTry = true;
				m_lastExceptionTryTimer = m_scheduler.CreateOneTimeTask(30 * 1000, new Scheduler.ScheduleCallback(MakeSecondTry), null);
			}
			catch (SocketException socketEx)
			{
				m_log.ErrorFormat(StringCache.GetString353(), socketEx.Message, socketEx);
				m_cntRetryErrors++;
				m_waitingOnLastExceptionTry = true;
				m_lastExceptionTryTimer = m_scheduler.CreateOneTimeTask(30 * 1000, new Scheduler.ScheduleCallback(MakeSecondTry), null);
			}
			catch (Exception ex)
			{
				m_cntSyncRunErrors++;
				// A COMException tries the next directory server; on success the next run is
				// scheduled after 1 second through Start(true).
				if (ex is COMException)
				{
					string curServer = m_adConnector.CurrentServer;
					if (m_adConnector.SwitchToNextServer())
					{
						ErrorReporter.ReportWarning(StringCache.GetString354() + curServer + StringCache.GetString355() + ex.Message + StringCache.GetString356() + m_adConnector.CurrentServer + StringCache.GetString357());
						switchedServer = true;
					}
					else
					{
						ErrorReporter.ReportError(StringCache.GetString354() + m_adConnector.CurrentServer + StringCache.GetString355() + ex.Message + StringCache.GetString357());
					}
				}
				else
				{
					string msg = StringCache.GetString358() + ex.Message + StringCache.GetString89();
					m_log.Error(msg + StringCache.GetString359() + ex);
					ErrorReporter.ReportError(msg);
				}
			}

			// Example: five consecutive failing runs bring a counter to 5, which exceeds 4 and
			// stops the service; switchedServer is cleared so no quick rerun is requested.
			if (m_cntSyncRunErrors > 4 || m_cntRetryErrors > 4 || m_cntLicenceErrors > 2)
			{
				ErrorReporter.ReportStatus(StringCache.GetString360() + (m_cntRetryErrors >= 990 ? StringCache.GetString362() : StringCache.GetString361()), StringCache.GetString303());
				m_stopping = true;
				switchedServer = false;
			}

			m_isSyncing = false;
			return switchedServer;
		}

		public override bool Continue()
		{
			return !m_stopping;
		}

		/// <summary>
		/// Ends the retry pause; the next 60 second polling Run then syncs normally.
		/// </summary>
		private void MakeSecondTry(object state)
		{
			m_log.Debug(StringCache.GetString363());
			m_waitingOnLastExceptionTry = false;
			m_scheduler.StopTask(m_lastExceptionTryTimer);
			m_lastExceptionTryTimer = null;
		}

		private bool ShouldStopSync(int failedUsers, ADUserInfo adUser)
		{
			if (m_stopping)
			{
				return true;
			}
			if (failedUsers > m_maxFailedUsers)
			{
				return true;
			}
			if (adUser.ADAccessLevelNames.Count > 1 && m_licenceType != AccessMode.Valid)
			{
				throw new LicenceLimitException(StringCache.GetString364() + adUser.FullUserString + StringCache.GetString365(), false);
			}
			return false;
		}

		/// <summary>
		/// Polls queued device messages with a growing sleep of 200, 400, 600 ms and so on. From
		/// the 21st check onward a device whose queued count equals the snapshot kept in
		/// seenMessages for its serial is blocked; reaching that point takes 200 × (1 + … + 21) =
		/// 46200 ms. The loop ends when no messages remain or all remaining ones belong to blocked
		/// devices.
		/// </summary>
		private void WaitForDeviceQueues()
		{
			DeviceMessageList pendingMessages = new DeviceMessageList();
			DeviceMessageList seenMessages = new DeviceMessageList();
			m_userRepository.LoadQueuedMessages(pendingMessages);
			int tries = 0;
			while (pendingMessages.Count > 0)
			{
				bool onlyBlockedDevices = true;
				foreach (DeviceMessage message in pendingMessages)
				{
					if (m_blockedDevices.Contains(message.Serial))
					{
						continue;
					}
					onlyBlockedDevices = false;
					if (!seenMessages.HasDeviceMessage(message))
					{
						seenMessages.Add(new DeviceMessage(message));
					}
					else if (tries > 20)
					{
						DeviceMessage previous = seenMessages.GetDeviceMessageBySerial(message.Serial);
						if (previous != null && previous.NumQueuedMessages == message.NumQueuedMessages)
						{
							m_log.WarnFormat(StringCache.GetString366(), message.Serial);
							m_blockedDevices.Add(message.Serial);
						}
					}
				}
				if (onlyBlockedDevices)
				{
					break;
				}
				tries++;
				System.Threading.Thread.Sleep(tries * 200);
				m_userRepository.LoadQueuedMessages(pendingMessages);
			}
		}

		/// <summary>
		/// Converts a directory value to text: strings as is, the four numeric types through
		/// ToString, and object[] joined with GetString367 starting from GetShortString24; other
		/// types give null. Example: {"12", 34} appends "12", the separator, then "34". An array
		/// item of another type adds nothing but still gets a separator.
		/// </summary>
		private string AttributeToString(object value)
		{
			if (value == null)
			{
				return null;
			}
			Type type = value.GetType();
			if (type == typeof(string))
			{
				return value as string;
			}
			if (type == typeof(int) || type == typeof(double) || type == typeof(float) || type == typeof(long))
			{
				return value.ToString();
			}
			if (type == typeof(object[]))
			{
				string result = StringCache.GetShortString24();
				bool separatorNeeded = false;
				foreach (object item in (object[])value)
				{
					if (separatorNeeded)
					{
						result += StringCache.GetString367();
					}
					else
					{
						separatorNeeded = true;
					}
					if (item.GetType() == typeof(string))
					{
						result += item as string;
					}
					else if (item.GetType() == typeof(int))
					{
						result += ((int)item).ToString();
					}
				}
				return result;
			}
			return null;
		}

		/// <summary>
		/// Only enabled attributes are read; the rest stay null. Parse errors give one warning
		/// listing them all, and the user is still processed with whatever parsed.
		/// </summary>
		private AccessMeans DetermineAccessMeans(ADUserInfo adUser)
		{
			string cardValue = null;
			string pinValue = null;
			string licPlateValue = null;
			string mobileValue = null;
			if (m_useCardProp)
			{
				cardValue = AttributeToString(adUser.GetADAttributeValue(m_adCardProp));
			}
			if (m_usePinProp)
			{
				pinValue = AttributeToString(adUser.GetADAttributeValue(m_adPinProp));
			}
			if (m_useLicPlateProp)
			{
				licPlateValue = AttributeToString(adUser.GetADAttributeValue(m_adLicPlateProp));
			}
			if (m_useMobileProp)
			{
				mobileValue = AttributeToString(adUser.GetADAttributeValue(m_adMobileProp));
			}
			AccessMeans accessMeans = new AccessMeans(cardValue, pinValue, licPlateValue, mobileValue, m_expectMifare, m_cardsInHex, m_bytesSwapped,
				m_siteCode, m_cardType, m_syncCardsToAd, m_spaceIsSeparator);
			accessMeans.ParseAccessMeans();
			if (accessMeans.AllParseErrors.Count > 0)
			{
				ErrorReporter.ReportWarning(StringCache.GetString368(), new object[]
				{
					adUser.FullUserString,
					cardValue,
					pinValue,
					licPlateValue,
					accessMeans.AllParseErrors.Count > 1 ? StringCache.GetString369() : StringCache.GetShortString24(),
					string.Join(StringCache.GetString370(), accessMeans.AllParseErrors)
				});
			}
			return accessMeans;
		}

		private void ApplyAccessMeans(Net2UserInfoEx netUser, AccessMeans accessMeans, ADUserInfo adUser)
		{
			netUser.PinCode = accessMeans.PinCode;
			foreach (PaxtonCard card in accessMeans.Cards)
			{
				netUser.AddCard(card);
			}
			foreach (LicencePlateInfo licencePlate in accessMeans.LicencePlates)
			{
				netUser.AddLicencePlateInfo(licencePlate);
			}
			// Licence plates do not count here: the warning fires when there is no PIN and no
			// card.
			if (m_warnNoAccessMeans && !m_syncCardsToAd && string.IsNullOrWhiteSpace(netUser.PinCode) && accessMeans.Cards.Count == 0)
			{
				ErrorReporter.ReportWarning(StringCache.GetString371(), new object[] { adUser.FullUserString });
			}
		}

		/// <summary>
		/// Access means and department are set first; the result is false only when no access level
		/// is found.
		/// </summary>
		private bool InitializeNet2User(Net2UserInfoEx netUser, AccessMeans accessMeans, ADUserInfo adUser)
		{
			ApplyAccessMeans(netUser, accessMeans, adUser);
			SetDepartment(netUser, adUser);
			if (m_usePersonalAccess)
			{
				IAccessTarget personalTarget = m_personalAccess;
				netUser.DeterminedPersonalAccessLevel = personalTarget.FindAccessLevel(adUser.ADAccessLevelNames);
				return netUser.DeterminedPersonalAccessLevel != null;
			}
			return AssignAccessLevel(netUser, adUser);
		}

		private bool AssignAccessLevel(Net2UserInfoEx netUser, ADUserInfo adUser)
		{
			IAccessTarget cardTarget = m_cardSyncTarget;
			AccessLevel accessLevel = cardTarget.FindAccessLevel(adUser.ADAccessLevelNames);
			if (accessLevel != null)
			{
				netUser.AccessLevelId = accessLevel.AccessLevelId;
				netUser.AccessLevelName = accessLevel.AccessLevelName;
				return true;
			}
			m_log.Error(StringCache.GetString372() + adUser.FullUserString + StringCache.GetString89());
			return false;
		}

		/// <summary>
		/// Tries an exact match on the normalised name, then a match against normalised keys where
		/// the first key wins on collision, and otherwise resolves an id through the repository and
		/// caches it in m_departments for the rest of the run.
		/// </summary>
		private void AssignDepartment(Net2UserInfoEx netUser, string name)
		{
			string departmentName = m_userRepository.NormalizeDescription(name);
			if (m_departments.ContainsKey(departmentName))
			{
				netUser.DepartmentId = m_departments[departmentName];
				netUser.DepartmentName = departmentName;
				return;
			}

			Dictionary<string, int> normalizedDepartments = new Dictionary<string, int>();
			foreach (KeyValuePair<string, int> department in m_departments)
			{
				string normalizedName = m_userRepository.NormalizeDescription(department.Key);
				if (!normalizedDepartments.ContainsKey(normalizedName))
				{
					normalizedDepartments.Add(normalizedName, department.Value);
				}
			}
			if (normalizedDepartments.ContainsKey(departmentName))
			{
				netUser.DepartmentId = normalizedDepartments[departmentName];
				netUser.DepartmentName = departmentName;
				return;
			}

			netUser.DepartmentId = m_userRepository.ResolveUserId(departmentName);
			netUser.DepartmentName = departmentName;
			m_departments.Add(departmentName, netUser.DepartmentId);
			m_log.InfoFormat(StringCache.GetString373(), departmentName, netUser.DepartmentId);
		}

		/// <summary>
		/// Priority: the first group name when departments come from groups, then the department
		/// attribute, falling back to the first department or the first group when the attribute is
		/// blank, and otherwise the configured default department.
		/// </summary>
		private void SetDepartment(Net2UserInfoEx netUser, ADUserInfo adUser)
		{
			if (m_departmentFromGroup)
			{
				AssignDepartment(netUser, adUser.ADAccessLevelNames[0]);
				return;
			}
			if (!StringCache.GetString198().Equals(m_deptPropName))
			{
				string department = (string)adUser.GetADAttributeValue(m_deptPropName);
				if (string.IsNullOrWhiteSpace(department))
				{
					if (m_useFirstDepartment)
					{
						department = m_firstDepartmentName;
					}
					else
					{
						department = adUser.ADAccessLevelNames[0];
					}
				}
				AssignDepartment(netUser, department);
				return;
			}
			AssignDepartment(netUser, m_defDept);
		}
	}
}
