/*
 * Synchronizes users, departments and access levels from a main server connection to a set of
 * child server connections. Init picks a scheduler, either fixed times or a fixed interval, and
 * runs it on a background task. The scheduler does not sync directly; it enqueues full-sync
 * SyncEvents through an EventDispatcher that drains a BatchQueue under the same cancellation
 * token. Each full sync rebuilds the master snapshot, connects every enabled and non-blacklisted
 * child, validates its settings against the master, then updates children concurrently under a
 * semaphore; single-user update and remove requests use the same per-child fan-out. Failures feed
 * shared state guarded by m_lockObject: a host blacklist, per-host failure counts and a list of
 * already-emailed errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Net2MultiSyncServer.DAO;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Net2MultiSyncServer.Configuration;
using Net2Sync;
using a;
using AcuClient;
using Net2Connection = AcuClient.AcuManager;
using ChildConnectionArgs = App.Admin.FileRecord;

namespace Net2MultiSyncServer.Logic
{
    /// <summary>
    /// One instance is shared by the scheduler task, the dispatcher task and the parallel per-child
    /// tasks, which is why the failure-tracking fields below are touched under m_lockObject or
    /// marked volatile.
    /// </summary>
    internal class MainSynchronization
    {

        /// <summary>
        /// One named logger is shared by all instances of the class.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger("MainSync");

        /// <summary>
        /// Main server connection: the source of master data, and also handed to TimeslotManager
        /// and SyncWorker.
        /// </summary>
        private Net2Connection m_net2XS;
        private ServerSettings m_settings;
        /// <summary>
        /// Live child connections built by setupChildServers; they are cleared there without
        /// disposal, disposed after each fan-out and again on stop.
        /// </summary>
        private List<Net2Connection> m_net2XSChilds;

        /// <summary>
        /// Guards m_sentErrors and m_dictHostsWithProblem, and blacklist writes from
        /// UpdateChildServer, because child updates run on several thread-pool tasks at once.
        /// </summary>
        private volatile object m_lockObject;
        /// <summary>
        /// Supplies the next time at which the blacklist is due to be cleared; every scheduler path
        /// compares it with DateTime.Now.
        /// </summary>
        private ResetScheduler m_multiSyncTimeProvider;
        /// <summary>
        /// Master snapshot; SynchronizeAllAsync replaces it on each run, and
        /// SetChildServerConnections creates it without users only when it is still null.
        /// </summary>
        private MainServerDAO m_master;
        /// <summary>
        /// Validated child DAOs for the current fan-out, rebuilt from m_net2XSChilds by SetChilds.
        /// </summary>
        private List<ChildServerDAO> m_net2Childs;
        /// <summary>
        /// Counts consecutive update failures per host and is reset to 0 on success. Trace:
        /// failures one to three raise the count 1, 2, 3 with no email; the fourth sees 3 &gt; 2
        /// and calls SendEmail, as does each later failure.
        /// </summary>
        private Dictionary<String, int> m_dictHostsWithProblem;
        private volatile bool m_running;
        /// <summary>
        /// Host to reason map; listed hosts are skipped by setupChildServers and SetChilds until a
        /// full sync runs with clearBlacklist set.
        /// </summary>
        private volatile Dictionary<String, String> m_blackListedServers;
        /// <summary>
        /// Email bodies already sent, with timestamps; SendEmail skips a body already in this list,
        /// and ClearSentErrorsFromYesterday prunes old entries so they can be sent again.
        /// </summary>
        private volatile List<MultiSyncError> m_sentErrors;
        /// <summary>
        /// Hosts whose connection reported not connected in SetChilds; a host is removed once it
        /// reports connected again, and the set decides which message CheckConnection logs.
        /// </summary>
        private volatile HashSet<String> m_serversThatLostConnection;

        /// <summary>
        /// Scheduler task assigned inside the Init background task; it stays null when no
        /// scheduling mode is configured or before that task has run.
        /// </summary>
        private Task _schedulerTask;
        /// <summary>
        /// Single cancellation source shared by the scheduler, the dispatcher and every queued full
        /// sync.
        /// </summary>
        private CancellationTokenSource _cts;

        /// <summary>
        /// Configured fixed times, read only in the fixed-times path and by TimedRunSchedulerAsync.
        /// </summary>
        private List<Net2Base.DAO.Time> m_lstSyncTimes;
        /// <summary>
        /// Created on the Init background task just before the scheduler starts, so
        /// IntervalRunSchedulerAsync can rely on it.
        /// </summary>
        private TimeslotManager m_timeslotManager;

        //EventSynchronization
        private SyncWorker m_eventSynchronization;
        /// <summary>
        /// Queue that RunNow and the schedulers fill through _eventSyncProcessor and that the
        /// dispatcher drains.
        /// </summary>
        public BatchQueue<SyncEvent> _eventQueue;
        /// <summary>
        /// Runs queued SyncEvents, so every full sync runs on the dispatcher task rather than
        /// inside the scheduler loop.
        /// </summary>
        public EventDispatcher _eventSyncProcessor;
        /// <summary>
        /// Task running DispatchAsync; StopSynchronizationAsync awaits it after cancelling.
        /// </summary>
        private Task _schedulerEventSyncProcessor;

        /// <summary>
        /// Only builds empty state and the queue-dispatcher pair; no connection or task starts
        /// until Init.
        /// </summary>
        public MainSynchronization(Net2Connection net2XS, ServerSettings settings)
        {
            m_net2XS = net2XS;
            m_settings = settings;
            m_multiSyncTimeProvider = new ResetScheduler(settings);
            m_net2XSChilds = new List<Net2Connection>();
            m_net2Childs = new List<ChildServerDAO>();
            m_blackListedServers = new Dictionary<String, String>();
            m_lockObject = new object();
            m_sentErrors = new List<MultiSyncError>();
            m_serversThatLostConnection = new HashSet<String>();
            m_dictHostsWithProblem = new Dictionary<String, int>();

            //EventSynchronization
            _eventQueue = new BatchQueue<SyncEvent>(200, 0, false);
            _eventSyncProcessor = new EventDispatcher(_eventQueue);
        }


        /// <summary>
        /// Checks the child configuration, then starts scheduling on a thread-pool task without
        /// waiting for it, starts the optional SyncWorker and starts the dispatcher. RunNow and
        /// StopSynchronizationAsync rely on _cts created here.
        /// </summary>
        internal void Init()
        {
            List<Net2ChildConnection> lstChildren = m_settings.GetChildConnections();
            // An empty child list and a list where every child is disabled both stop Init before
            // any task starts.
            if (!lstChildren.Any())
            {
                throw new Exception("There are no Net2 child servers.");
            }
            if (!lstChildren.Any(s => s.IsDisabled == false))
            {
                throw new Exception("All Net2 child servers are disabled.");
            }

            // Created before any task starts, so the scheduler, the dispatcher and queued syncs
            // all observe one token.
            _cts = new CancellationTokenSource();
			// Run the task on a separate thread
			Task.Run(() =>
            {
                //Scheduler
                m_timeslotManager = new TimeslotManager(m_net2XS, m_settings.GetSyncTaskLimit());
                // Fixed times take precedence; the interval path is used only when fixed times are
                // off and the interval is above zero.
                if (m_settings.GetUseFixedSyncTimes())
                {
                    m_lstSyncTimes = m_settings.GetFixedSyncTimes();

                    // Inside this branch GetUseFixedSyncTimes() is true, so the first operand is
                    // false and startImmediately evaluates to false; the first fixed-time sync
                    // waits for the next configured time.
                    bool startImmediately = !m_settings.GetUseFixedSyncTimes() &&  m_timeslotManager.IsTimeBetween(m_timeslotManager.GetCurrentTimeAsDateTime(), DateTime.Now);
                    // The returned task is stored, not awaited; the log line below runs once the
                    // scheduler first yields at an await, not when scheduling ends.
                    _schedulerTask = TimedRunSchedulerAsync(_cts.Token, startImmediately);
                    m_logger.Info("TimedRunScheduler logic finished.");
                }
                else if (m_settings.GetSyncIntervalSeconds() > 0)
                {
                    // firstrender true makes the first pass enqueue a sync without waiting for the
                    // interval.
                    _schedulerTask = IntervalRunSchedulerAsync(_cts.Token, true);
                    m_logger.Info("IntervalRunScheduler logic finished.");

                }
                else
                {
                    // No scheduler starts in this case and _schedulerTask stays null, but the
                    // dispatcher below still runs, so RunNow keeps working.
                    m_logger.Fatal("No valid synchronization started. Please check the configuration.");
                }


            });

            //EventSynchronization
            if (m_settings.GetServiceApiEnabled())
            {
                // The SyncWorker receives this instance along with the main connection and
                // settings.
                m_eventSynchronization = new SyncWorker(m_net2XS, m_settings, this);
                if (m_eventSynchronization != null)
                {
                    // Start failures are emailed inside StartSyncEventsThread rather than thrown,
                    // so Init carries on.
                    StartSyncEventsThread();
                }
            }
            // The dispatcher starts in every scheduling mode and runs until the token is
            // cancelled.
            if (_eventSyncProcessor != null)
            {
                // Task.Run with an async delegate yields a task that completes when DispatchAsync
                // itself finishes, so awaiting it on stop waits for the dispatcher loop.
                _schedulerEventSyncProcessor = Task.Run(() => _eventSyncProcessor.DispatchAsync(_cts.Token));
            }

            // Logged while the scheduler setup may still be running on its own task.
            m_logger.Info("Init finished.");
        }

        /// <summary>
        /// Set true on each scheduler loop pass and false when a loop exits, when a stop sees
        /// cancellation, or when no valid children remain and blacklist reset is off.
        /// </summary>
        internal bool IsRunning => m_running;

        /// <summary>
        /// Cancels first so that delays and the dispatcher wake up, stops the SyncWorker, awaits
        /// the scheduler and dispatcher tasks, then disposes child connections and the token
        /// source. Only cancellation exceptions are caught around the awaits; any other exception
        /// leaves this method before the disposal steps.
        /// </summary>
        internal async Task StopSynchronizationAsync()
        {
            m_logger.Debug($"MainSync - Stop method called.");
            // Null-conditional because _cts exists only after Init.
            _cts?.Cancel();
            if (m_eventSynchronization != null)
                await m_eventSynchronization.StopAsync();

            if (_schedulerTask != null)
            {
                try
                {
                    // The schedulers usually exit by break and complete normally; the timed
                    // scheduler ends as cancelled when the token fires during its one-second
                    // pause, which lands in the catch below.
                    await _schedulerTask;
                }
                catch (OperationCanceledException)
                {
                    m_running = false;
                }
            }
            if (_schedulerEventSyncProcessor != null)
            {
                try
                {
                    await _schedulerEventSyncProcessor;
                }
                catch (OperationCanceledException)
                {
                    m_running = false;
                }
            }

            // Each dispose is wrapped separately, so one failing connection does not stop the
            // others from being disposed.
            foreach (var child in m_net2XSChilds)
            {
                if (child != null)
                {
                    try
                    {
                        child.Dispose();
                    }
                    catch (Exception) { }
                }
            }

            // Leaves the list empty so a later setup starts from no connections.
            m_net2XSChilds.Clear();

            // Clean up tasks and tokens
            _schedulerTask?.Dispose();
            // Disposed after all awaits so no task still reads the token.
            _cts?.Dispose();
        }

        /// <summary>
        /// Queues one full sync on demand and returns the dispatcher's Enqueue result, or false
        /// when Enqueue throws.
        /// </summary>
        public bool RunNow()
        {
            m_logger.Debug($"MainSync RunNow called");

            // Check whether the blacklist must be reset.
            DateTime nextResetTime = m_multiSyncTimeProvider.GetResetTime();
            bool shouldResetBlacklist = false;
            // The blacklist is due when its reset time has passed; for example a reset time of
            // 02:00 checked at 03:00 gives true.
            if (nextResetTime < DateTime.Now)
            {
                shouldResetBlacklist = true;
            }

            try
            {
                // shouldResetBlacklist is fixed at call time, while _cts.Token is read only when
                // the dispatcher invokes the lambda.
                return _eventSyncProcessor.Enqueue(
                    new SyncEvent("SynchronizeAllAsync", "full sync", () =>
                        SynchronizeAllAsync(_cts.Token, shouldResetBlacklist)
                    )
                    
               );
            }
            catch (Exception)
            {
                m_logger.Debug($"MainSync RunNow failed");
            }
            return false;
        }

        /// <summary>
        /// Computes the next fixed time, waits until then, enqueues one full sync for that time,
        /// pauses a second, then recomputes; lastSyncTime prevents queuing twice for the same
        /// computed time.
        /// </summary>
        public async Task TimedRunSchedulerAsync(CancellationToken token, bool startImmediately)
        {
            // Check whether the blacklist must be reset.

            DateTime nextBlacklistResetTime = m_multiSyncTimeProvider.GetResetTime();
            bool shouldResetBlacklist = false;

            // Relative seconds are turned into an absolute time so that the loop can compare it
            // against DateTime.Now after each wake-up.
            int secondsToNextSync = SyncTimeCalculator.GetSecondsToNextSynchronization(m_lstSyncTimes);
            DateTime nextSyncTime = DateTime.Now.AddSeconds(secondsToNextSync);

            // Run an immediate, initial sync, if desired.
            if (startImmediately && !token.IsCancellationRequested)
            {
                // Uses <= here, so a reset time equal to now already counts as due.
                shouldResetBlacklist = nextBlacklistResetTime <= DateTime.Now;


                _eventSyncProcessor.Enqueue(
                    new SyncEvent("SynchronizeAllAsync", "full sync (immediate)", () =>
                        SynchronizeAllAsync(token, shouldResetBlacklist)
                    )

               );

                m_logger.Info("Add 'full sync' to processor queue (immediate).");

                // Fetches the following reset time so the loop below compares against a fresh
                // value.
                if (shouldResetBlacklist)
                {
                    // Refresh the blacklist reset time.
                    nextBlacklistResetTime = m_multiSyncTimeProvider.GetResetTime();
                }
            }




            // DateTime.MinValue differs from any computed time, so the first reached slot always
            // enqueues.
            DateTime lastSyncTime = DateTime.MinValue;
            // Loop and run the sync once the next sync time has been reached.
            while (!token.IsCancellationRequested)
            {
                // Set on every pass, so IsRunning turns true again after CheckConnection has
                // cleared it.
                m_running = true;
                DateTime now = DateTime.Now;

                // If we are before the next sync time, wait for the difference.
                if (now < nextSyncTime)
                {
                    var diffInMs = nextSyncTime - now;
                    // Logged before every wait, giving one line per pending slot.
                    m_logger.DebugFormat("Next synchronisation scheduled for {0}.", nextSyncTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    try
                    {
                        // Cancellation during the wait throws TaskCanceledException; the break
                        // skips the sync and falls to the code after the loop.
                        await Task.Delay(diffInMs, token);
                    }
                    catch (TaskCanceledException)
                    {
                        // Shutdown was requested so do not sync.
                        break;
                    }
                }

                // The sync is only run if we are ready to reach the next sync time.
                if (lastSyncTime != nextSyncTime)
                {
                    // Once set, the flag stays true until the refresh step below confirms the
                    // reset time passed and fetches a new one.
                    if (nextBlacklistResetTime <= DateTime.Now)
                    {
                        shouldResetBlacklist = true;
                    }


                    try
                    {
                        // Copied into a local so the queued lambda keeps this value even though
                        // shouldResetBlacklist is cleared a few lines later, possibly before the
                        // dispatcher runs the event.
                        bool resetBlacklistForSync = shouldResetBlacklist;
                        _eventSyncProcessor.Enqueue(
                            new SyncEvent("SynchronizeAllAsync", "full sync", () =>
                                SynchronizeAllAsync(token, resetBlacklistForSync)
                            )

                       );

                        // Marks this slot as queued; the next pass enqueues only after
                        // nextSyncTime is recomputed.
                        lastSyncTime = nextSyncTime;
                        m_logger.Info("Add 'full sync' to processor queue.");


                        // Wait one second to let the UI update and allow the synchronisation to clear the flag.
                        await Task.Delay(1000, token);

                    }
                    catch (Exception)
                    {
                        // Rethrowing lets cancellation during the one-second pause end the task as
                        // cancelled, which StopSynchronizationAsync catches.
                        throw;
                    }



                    // Refresh the blacklist reset and sync time.
                    if (shouldResetBlacklist)
                    {
                        // The next reset time is fetched and the flag cleared only after the
                        // current reset time has passed.
                        if (nextBlacklistResetTime <= DateTime.Now)
                        {
                            nextBlacklistResetTime = m_multiSyncTimeProvider.GetResetTime();
                            m_logger.DebugFormat("Next blacklist reset scheduled for {0}.", nextBlacklistResetTime.ToString("yyyy-MM-dd HH:mm:ss"));
                            shouldResetBlacklist = false;
                        }
                    }

                    // Recomputed after the pause, so a sync time reached during the pause is not
                    // reused.
                    secondsToNextSync = SyncTimeCalculator.GetSecondsToNextSynchronization(m_lstSyncTimes);
                    nextSyncTime = DateTime.Now.AddSeconds(secondsToNextSync);

                    // Keeps the loop from spinning; for example a result of 0 seconds sets the
                    // next time to now plus one second.
                    if (nextSyncTime <= DateTime.Now)
                        nextSyncTime = DateTime.Now.AddSeconds(1);
                }
            }

            m_logger.Info("TimedRunSchedulerAsync is stopping.");
            // Reached after a break or when the loop condition sees cancellation.
            m_running = false;
        }

        /// <summary>
        /// Enqueues a sync at most once per slot, advancing nextSyncTime by a fixed step each pass;
        /// with firstrender true the first pass skips the wait and syncs at once.
        /// </summary>
        public async Task IntervalRunSchedulerAsync(CancellationToken token, bool firstrender)
        {
            // Check whether the blacklist must be reset.
            int secondsToNextSync = m_timeslotManager.GetTimeslotIntervalToNext(m_settings.GetSyncIntervalSeconds());
            // Starting at now, with firstrender, makes the first pass run without delay.
            DateTime nextSyncTime = DateTime.Now; //only for first interation
            DateTime nextBlacklistResetTime = m_multiSyncTimeProvider.GetResetTime();
            bool shouldResetBlacklist = false;
            bool hasSyncedThisSlot = false;




            // Loop and run the sync once the interval has passed.
            while (!token.IsCancellationRequested)
            {
                m_running = true;
                DateTime now = DateTime.Now;

                // If we are before the next sync time, wait for the difference.
                if (!firstrender && now < nextSyncTime)
                {
                    // Waits only for the remainder of the slot, for example 90 seconds when the
                    // next sync is 10:05:00 and now is 10:03:30.
                    var diffInMs = nextSyncTime - now;
                    m_logger.DebugFormat("Next synchronisation scheduled for {0}.\n", nextSyncTime.ToString("HH:mm:ss"));
                    try
                    {
                        await Task.Delay(diffInMs, token);
                    }
                    catch (TaskCanceledException)
                    {
                        // Shutdown was requested so do not sync.
                        break;
                    }
                }

                // Uses a strict comparison, unlike the <= in the timed scheduler.
                if (nextBlacklistResetTime < DateTime.Now)
                {
                    shouldResetBlacklist = true;
                }
                if (!hasSyncedThisSlot)
                {

                    // Set before enqueuing so a pass in the same slot cannot queue a second sync.
                    hasSyncedThisSlot = true;
                    // Snapshot of the flag for the lambda, since the flag may be cleared below
                    // before the dispatcher runs the event.
                    bool resetBlacklistForSync = shouldResetBlacklist;
                    _eventSyncProcessor.Enqueue(
                        new SyncEvent("SynchronizeAllAsync", "full sync", () =>
                            SynchronizeAllAsync(token, resetBlacklistForSync)
                        )

                 );
                }


                // Refresh the blacklist reset and sync time.
                if (shouldResetBlacklist)
                {
                    // Refreshes the reset time and clears the flag only once the current reset
                    // time has passed.
                    if (nextBlacklistResetTime < DateTime.Now)
                    {
                        nextBlacklistResetTime = m_multiSyncTimeProvider.GetResetTime();
                        m_logger.DebugFormat("Next blacklist reset scheduled for {0}.\n", nextBlacklistResetTime.ToString("HH:mm:ss"));
                        shouldResetBlacklist = false;
                    }
                }

                // Advances by one step; for example a step of 300 moves 10:00:00 to 10:05:00, and
                // if that time has already passed the next line clamps it to now, so a late loop
                // runs one sync instead of several catch-up syncs.
                nextSyncTime += TimeSpan.FromSeconds(secondsToNextSync);
                if (nextSyncTime < DateTime.Now)
                    nextSyncTime = DateTime.Now;

                // With a step of 0 or less, hasSyncedThisSlot stays true after the first pass, so
                // only that first sync is queued.
                if (secondsToNextSync > 0)
                    hasSyncedThisSlot = false; //only if not in first slot
                // Cleared after the first pass so later passes wait for nextSyncTime.
                firstrender = false;
            }

            // Reached only after the loop ends through cancellation.
            m_running = false;
        }

        /// <summary>
        /// Rebuilds child connections, then runs RemoveUserFromChild for every valid child on
        /// thread-pool tasks with limited concurrency, and finally disposes all child connections.
        /// </summary>
        public async Task RemoveUserAsync(CancellationToken token, string whereQuery)
        {
            SetChildServerConnections();

            int tasksAtMax = m_settings.GetConcurrentTaskCountFallback();
            // The semaphore count caps parallel children; for example 3 lets three children run
            // while the rest wait in WaitAsync.
            SemaphoreSlim semaphore = new SemaphoreSlim(tasksAtMax);

            if ( m_net2Childs.Any())
            {
                // The async lambda creates one task per child; ToList materializes them so they
                // all start now, and the semaphore throttles them.
                var tasks = m_net2Childs.Select(async child =>
                {
                    // If cancellation happens here the lambda throws before the try, so Release is
                    // skipped for a slot that was never taken.
                    await semaphore.WaitAsync(token);
                    try
                    {
                        await Task.Run(() =>
                        {
                            RemoveUserFromChild(child, token, whereQuery);

                        }, token);
                    }
                    catch (OperationCanceledException)
                    {
                        m_logger.Warn($"Delete user synchronization for child {child.Host} was canceled.");
                        // Rethrown so Task.WhenAll ends with cancellation and the outer catch logs
                        // it.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // Other failures are logged per child and do not stop the remaining
                        // children.
                        m_logger.Error($"Delete user synchronization failed for child {child.Host} Message:{ex.Message}", ex);
                    }
                    finally
                    {
                        m_logger.Info($"Delete user synchronization finnished for child {child.Host}");
                        // Released in finally so a failing child still frees its slot.
                        semaphore.Release();
                    }
                }).ToList(); 


                try
                {
                    // Wait for all tasks to finish (or for cancellation)
                    await Task.WhenAll(tasks);
                    m_logger.InfoFormat("DeleteUser: all tasks finished");
                }
                catch (OperationCanceledException)
                {
                    m_logger.Warn("DeleteUser: Was canceled before all tasks completed.");
                }
                finally
                {
                    // Disposes the connections underlying m_net2Childs, so the next operation must
                    // reconnect through SetChildServerConnections.
                    foreach (var child in m_net2XSChilds)
                    {
                        if (child != null)
                        {
                            try
                            {
                                child.Dispose();
                            }
                            catch (Exception) { }
                        }
                    }
                }
            }
            else
            {
                // Reached when no child passed connection, blacklist and validation checks.
                m_logger.Warn("RemoveUserAsync - No child servers to synchronize.");
            }
        }

        /// <summary>
        /// Same fan-out as RemoveUserAsync, calling UpdateUserFromChild for each child, but without
        /// a per-child completion log.
        /// </summary>
        public async Task UpdateUserAsync(CancellationToken token, Net2UserInfoMultiSync user)
        {
            SetChildServerConnections();

            int tasksAtMax = m_settings.GetConcurrentTaskCountFallback();
            // Caps concurrent child updates at the configured count.
            SemaphoreSlim semaphore = new SemaphoreSlim(tasksAtMax);

            if (m_net2Childs.Any())
            {
                var tasks = m_net2Childs.Select(async child =>
                {
                    // Cancellation before a slot is taken skips the try and its Release.
                    await semaphore.WaitAsync(token);
                    try
                    {
                        await Task.Run(() =>
                        {
                            UpdateUserFromChild(child, token, user);

                        }, token);
                    }
                    catch (OperationCanceledException)
                    {
                        m_logger.Warn($"Update user synchronization for child {child.Host} was canceled.");
                        // Rethrown so Task.WhenAll reports cancellation to the catch below.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        m_logger.Error($"Update user synchronization failed for child {child.Host} Message:{ex.Message}", ex);
                    }
                    finally
                    {
                        // Frees the slot whether the update succeeded, failed or was cancelled.
                        semaphore.Release();
                    }
                }).ToList(); // Forces tasks to start concurrently


                try
                {
                    // Wait for all tasks to finish (or for cancellation)
                    await Task.WhenAll(tasks);
                }
                catch (OperationCanceledException)
                {
                    m_logger.Warn("UpdateUser: Was canceled before all tasks completed.");
                }
                finally
                {
                    // Connections are disposed after every update, so each call reconnects all
                    // children.
                    foreach (var child in m_net2XSChilds)
                    {
                        if (child != null)
                        {
                            try
                            {
                                child.Dispose();
                            }
                            catch (Exception) { }
                        }
                    }
                }
            }
            else
            {
                m_logger.Warn("UpdateUserAsync - No child servers to synchronize.");
            }
        }

        /// <summary>
        /// Runs one full sync: load translations, rebuild the master with users, optionally prune
        /// sent errors and clear the blacklist, reconnect and validate children, then update each
        /// child in parallel and dispose the connections.
        /// </summary>
        private async Task SynchronizeAllAsync(CancellationToken token, bool clearBlacklist)
        {
            // Translations are reloaded from the main server's user fields on every run, before
            // master data is read.
            Translator.LoadTranslations(m_net2XS.GetUserFieldItems(false, false));

            // made a call to get master info (all users, access levels, departments etc.)
            m_logger.Info("Get Master data.");
            // Rebuilding with users requires at least one user and one access level; otherwise the
            // run stops before any child is touched.
            if (!SetMaster())
            {
                // If setting the master failed, we should not continue.
                m_logger.Warn("Cowardly refusing to continue synchronizing, since either no users or no access levels were read from the master.");
                return;
            }
            m_logger.Info($"Master server has {m_master.Users.Count} users.");

            // Sent errors are pruned only when email alerts are on and a blacklist reset is
            // configured.
            if (m_settings.IsEmailAlertEnabled() && m_settings.HasBlacklistReset())
            {
                ClearSentErrorsFromYesterday();
            }

            if (clearBlacklist)
            {
                // Cleared before SetChildServerConnections, so previously blacklisted hosts are
                // reconnected and revalidated in this same run; this happens before any child task
                // starts.
                m_blackListedServers.Clear();
                m_logger.Debug("Blacklist is reset.");
            }

            // Uses the fresh master for validation, since m_master is no longer null.
            SetChildServerConnections();

            // Cancellation here propagates out of the queued event before any child task is
            // created.
            token.ThrowIfCancellationRequested();

            int tasksAtMax = m_settings.GetConcurrentTaskCountFallback();
            // Limits how many children are synchronized at once.
            SemaphoreSlim semaphore = new SemaphoreSlim(tasksAtMax);

            if (m_net2Childs.Any())
            {
                var tasks = m_net2Childs.Select(async child =>
                {
                    await semaphore.WaitAsync(token);
                    try
                    {
                        await Task.Run(() =>
                        {
                            // Runs synchronously on the pool thread, while the semaphore keeps the
                            // number of busy threads at the configured limit.
                            SynchronizeChild(child, token);

                        }, token);
                    }
                    catch (OperationCanceledException)
                    {
                        m_logger.Warn($"Synchronization for child {child.Host} was canceled.");
                        // Rethrown so Task.WhenAll ends as cancelled and the catch below logs it
                        // once.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // One child's failure is logged and the rest continue; UpdateChildServer
                        // already turns most failures into blacklist entries.
                        m_logger.Error($"Synchronization failed for child {child.Host} Message:{ex.Message}", ex);
                    }
                    finally
                    {
                        m_logger.Info($"Synchronization finnished for child {child.Host}");
                        // The finally releases the slot for every outcome of the child task.
                        semaphore.Release();
                    }
                }).ToList(); // Forces tasks to start concurrently


                try
                {
                    // Wait for all tasks to finish (or for cancellation)
                    await Task.WhenAll(tasks);
                    m_logger.Info("SynchronizeAllAsync: all tasks finished");
                }
                catch (OperationCanceledException)
                {
                    m_logger.Warn("SynchronizeAllAsync: Was canceled before all tasks completed.");
                }
                finally
                {
                    // Connections are disposed even after cancellation; errors from Dispose are
                    // ignored.
                    foreach (var child in m_net2XSChilds)
                    {
                        if (child != null)
                        {
                            try
                            {
                                child.Dispose();
                            }
                            catch (Exception) { }
                        }
                    }
                }
            }
            else
            {
                // Reached when no child passed connection, blacklist and validation checks, for
                // example when all were blacklisted.
                m_logger.Warn("SynchronizeAll - No child servers to synchronize.");
            }
        }

        /// <summary>
        /// Builds one connection per configured child that is neither blacklisted nor disabled and
        /// keeps only those whose TryConnect succeeds. A failed connection is emailed but not
        /// blacklisted, so it is retried on the next run.
        /// </summary>
        private void setupChildServers()
        {
            // Get all child servers.
            List<Net2ChildConnection> lstChildren = m_settings.GetChildConnections();
            try
            {
                int countDisabled = 0;
                // Clears without disposing; earlier connections were disposed after the previous
                // fan-out.
                m_net2XSChilds.Clear();
                foreach (var connection in lstChildren)
                {
                    // Blacklisted hosts are skipped without counting them as disabled.
                    if (m_blackListedServers.Count <= 0 || !m_blackListedServers.ContainsKey(connection.Host))
                    {
                        if (connection.IsDisabled)
                        {
                            countDisabled++;
                            continue; // server is intentionally disabled, so we skip it.
                        }

                        // The static settings source is assigned just before each connection is
                        // created, one host at a time in this loop.
                        Net2Connection.SetSettingsSource = new ChildConnectionArgs(connection.Host, connection.AllowSelfSignedCert, connection.Port, connection.OperatorName, connection.OperatorPassword);
                        Net2Connection net2Host = new Net2Connection();
                        // Only connections that succeed are kept; SetChilds later checks
                        // IsConnected on them again.
                        if (net2Host.TryConnect())
                        {
                            m_net2XSChilds.Add(net2Host);
                        }
                        else
                        {
                            // Emails through ErrorNotifier directly, so neither the email-enabled
                            // setting nor the duplicate check in SendEmail applies here.
                            m_logger.ErrorFormat("Authentication failed for child server {0}.", connection.Host);
							string sErr = "Net2MultiSyncServer error";
                            // For host "h1" this yields "An exception occurred for child server
                            // h1:" followed by the message; a null host drops the suffix.
                            string errMsg = string.Format("An exception occurred{0}:\n Authentication failed.", connection.Host == null ? "" : " for child server " + connection.Host);
                            ErrorNotifier.SendEmail(sErr, errMsg);
                            continue;
                        }
                    }
                }
                // The blacklisted figure is the whole blacklist size, which may include hosts not
                // in this configuration.
                m_logger.InfoFormat("Correctly authenticated {0} child server(s) of a total of {1} ({2} disabled, {3} blacklisted).", m_net2XSChilds.Count, lstChildren.Count, countDisabled, m_blackListedServers.Count);
            }
            catch (Exception ex)
            {
                // Connections added before the exception stay in m_net2XSChilds and are still
                // used.
                m_logger.ErrorFormat("Unexpected error while setting up child servers: {0}.", ex.Message);
                return;
            }
        }


        /// <summary>
        /// Drops sent errors stamped on or before 23:59:59 of the previous day, so today's repeats
        /// can be emailed again.
        /// </summary>
        private void ClearSentErrorsFromYesterday()
        {
            // Remove all sent errors from yesterday, so the errors can be sent again today.
            var dayBefore = DateTime.Now;
            dayBefore = dayBefore.AddDays(-1);
            // For example, called at 08:00 on day D, the cutoff is 23:59:59 on day D-1; entries
            // from D-1 and earlier are removed.
            DateTime yesterday = DateTime.Parse(dayBefore.ToString("yyyy-MM-dd") + " 23:59:59");
            lock (m_lockObject)
            {
                if (m_sentErrors.Any(e => e.TimeStamp <= yesterday))
                {
                    // Replaces the list with a filtered copy while holding the lock that SendEmail
                    // also takes.
                    m_sentErrors = m_sentErrors.Where(e => e.TimeStamp > yesterday).ToList();
                    m_logger.Debug("Cleared sent errors from yesterday, so they can be sent again today.");
                }
            }
        }

        /// <summary>
        /// For a valid child: compute missing departments, optionally missing access levels, then
        /// push the master users, checking cancellation between steps.
        /// </summary>
        private void SynchronizeChild(ChildServerDAO childServer, CancellationToken token)
        {
            // A null child leads to the same reporting as CheckConnection.
            if (childServer == null)
            {
                if (!m_serversThatLostConnection.Any())
                {
                    // With a blacklist reset configured, only a warning is logged because servers
                    // are re-evaluated later.
                    if (m_settings.HasBlacklistReset())
                    {
                        m_logger.Warn($"There are no correctly configured Net2 child servers. \nAfter the blacklist reset, the servers will be re-evaluated.");
                        return;
                    }
                    // Clears IsRunning; the scheduler loops set it back to true on their next
                    // pass.
                    m_running = false;
                    string msg = $"Synchronization is skipped, because there are no correctly configured Net2 child servers.";
                    m_logger.Fatal(msg);
                    SendEmail(msg);
                }
                else
                {
                    m_logger.ErrorFormat("Connection is lost for the following child servers: {0}", string.Join(", ", m_serversThatLostConnection));
                }
                return;
            }
            token.ThrowIfCancellationRequested();

            // Always computed, so each child update knows which master departments it lacks.
            SetMissingDepartmentsForChildServer(childServer);
            token.ThrowIfCancellationRequested();

            // Missing access levels are computed only when both access-level sync and creation of
            // missing levels are enabled.
            if (m_settings.GetSyncAccessLevels() && m_settings.GetCreateMissingAccessLevels())
            {
                SetMissingAccessLevelsForChildServer(childServer);
            }
            token.ThrowIfCancellationRequested();

            // Duplicated master users are passed along with the users so the child update can
            // treat them separately.
            UpdateChildServer(childServer, m_master.Users, token, m_master.DuplicatedUsers);
        }


        /// <summary>
        /// Deletes one user from a child: looks up matches for whereQuery and acts only when
        /// exactly one is found. Errors, including cancellation raised inside the try, are logged
        /// here and not propagated.
        /// </summary>
        private void RemoveUserFromChild(ChildServerDAO childServer, CancellationToken token, string whereQuery)
        {
            if (childServer == null)
            {
                // Reports why no child exists instead of attempting a delete.
                CheckConnection();
                return;

            }
            else { 
                token.ThrowIfCancellationRequested();
            }

            try
            {
                token.ThrowIfCancellationRequested();

                // ToList materializes the query once so the count checks below do not run it
                // again.
                List<Net2UserInfoMultiSync> users = childServer.GetUserByUsernameForDelete(whereQuery).ToList();

                Net2UserInfoMultiSync userToDelete = null;

                if (users.Count == 1)
                {
                    userToDelete = users.FirstOrDefault();
                }

                // Two or more matches mean the target is ambiguous, so this child is left
                // unchanged.
                if (users.Count > 1)
                {
                    m_logger.Warn($"User scheduled for deletion is present as a duplicate and will not be removed from child server {childServer.Host} ");
                    return;
                }

                if (userToDelete != null)
                {
                    // The delete is sent through UpdateSingleUser with SyncAction set to
                    // Stage.Fourth.
                    userToDelete.SyncAction = Stage.Fourth;
                    childServer.UpdateSingleUser(userToDelete, token);
                }
                else
                {
                    m_logger.Info($"User to delete not found on child server {childServer.Host} do nothing");
                    return;
                }

            }
            catch (Exception ex)
            {
                m_logger.Error($"Delete user failed for child {childServer.Host} Message:{ex.Message}", ex);
            }

        }

        /// <summary>
        /// Pushes one user to a child, taking the user's data from the master by id and only the
        /// SyncAction from the request; errors, including cancellation inside the try, are logged
        /// and not propagated.
        /// </summary>
        private void UpdateUserFromChild(ChildServerDAO childServer, CancellationToken token, Net2UserInfoMultiSync user)
        {
            if (childServer == null)
            {
                if (childServer == null)
                {
                    CheckConnection();
                    return;
                }
            }

            try
            {
                token.ThrowIfCancellationRequested();

                // The master copy is used so the child receives master values; if the id is not
                // found, nothing is sent.
                Net2UserInfoMultiSync updateUser = m_master.GetUserById(user.UserId).FirstOrDefault();

                if (updateUser != null)
                {
                    // Carries the requested action onto the master copy before sending.
                    updateUser.SyncAction = user.SyncAction;
                    childServer.UpdateSingleUser(updateUser, token);
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }

        }

        /// <summary>
        /// Runs the full update for one child and records the outcome: success resets the host's
        /// failure count, cancellation is rethrown, and any other error blacklists the host and
        /// raises its count.
        /// </summary>
        private void UpdateChildServer(ChildServerDAO child, Dictionary<int, Net2UserInfoMultiSync> users, CancellationToken token, Dictionary<int, Net2UserInfoMultiSync> duplicatedMasterUsers = null)
        {
            try
            {
                m_logger.DebugFormat("---------- Updating child server {0}. ----------", child.Host);
                // Users, token and duplicated master users are passed unchanged to the child DAO.
                child.Update(users, token, duplicatedMasterUsers);
                lock (m_lockObject)
                {
                    // Only hosts that failed before have an entry; a success leaves other hosts
                    // absent.
                    if (m_dictHostsWithProblem.ContainsKey(child.Host))
                    {
                        m_dictHostsWithProblem[child.Host] = 0;
                    }
                }
                m_logger.DebugFormat("---------- Updating child server {0} finished. ----------", child.Host);
            }
            catch (OperationCanceledException)
            {
                // Rethrown so SynchronizeAllAsync sees cancellation rather than a blacklistable
                // failure.
                throw;
            }
            catch (Exception ex)
            {
                // Tracks whether PutServerOnBlackList already logged this error, to avoid logging
                // it twice.
                bool isLogged = false;
                lock (m_lockObject)
                {
                // ALERT: put this host on the blacklist.
                if (m_blackListedServers.Count == 0 || !m_blackListedServers.ContainsKey(child.Host))
                {
                    // Checked first because Dictionary.Add throws on a host that is already
                    // listed.
                    PutServerOnBlackList(child.Host, ex.Message);
                    isLogged = true;
                }

                // Add this host to the dict with host+nr of times or update this dict
                if (m_dictHostsWithProblem.ContainsKey(child.Host))
                {
                    // Email is sent once the count exceeds 2 before this failure, which is the
                    // fourth consecutive failure; SendEmail then suppresses identical bodies.
                    if (m_dictHostsWithProblem[child.Host] > 2) //finaly send an error per email
                    {
                        SendEmail(ex.Message, child.Host);
                    }
                }
                else
                {
                    // First failure starts at 0, and the increment below makes it 1.
                    m_dictHostsWithProblem.Add(child.Host, 0);
                }
                m_dictHostsWithProblem[child.Host]++;
                }

                if (!isLogged)
                {
                    // Logged only when the host was already blacklisted.
                    m_logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Records the host and reason, logs a warning and emails through ErrorNotifier on each
        /// call. Callers check the blacklist first, since a second Add for the same host throws
        /// ArgumentException.
        /// </summary>
        private void PutServerOnBlackList(string host, string reasonForBlackListing)
        {
            m_blackListedServers.Add(host, reasonForBlackListing);
            m_logger.WarnFormat("Blacklisted child server {0}, because: {1}", host, reasonForBlackListing);
			string sErr = "Net2MultiSyncServer Blacklisted child";
            // For host "h1" the body reads "Blacklisted child server h1:" followed by the reason.
            string errMsg = string.Format("Blacklisted child {0}:\n {1}", host == null ? "" : "server " + host, reasonForBlackListing);
            ErrorNotifier.SendEmail(sErr, errMsg);
        }



        /// <summary>
        /// Sends a fatal-error email when alerts are enabled, at most once per identical body until
        /// ClearSentErrorsFromYesterday prunes it.
        /// </summary>
        private void SendEmail(string errorMessage, string host = null)
        {
            if (!m_settings.IsEmailAlertEnabled())
            {
                return;
            }
            
			string sErr = "Net2MultiSyncServer fatal error";
            // For message "x" and host "h1", the body is "A FATAL exception occurred for server
            // h1:" followed by a newline and " x".
            string body = string.Format("A FATAL exception occurred{0}:\n {1}", host == null ? "" : " for server " + host, errorMessage);
            // The restart hint is added only without a blacklist reset, because otherwise servers
            // are re-evaluated automatically.
            if (!m_settings.HasBlacklistReset())
            {
                body += "\n\nAfter fixing this problem, please restart the service.";
            }

            lock (m_lockObject)
            {
                // Deduplicates on the full body text, so the same message for a different host is
                // still sent.
                if (!m_sentErrors.Any(e => e.ErrorMessage.Equals(body)))
                {
                    m_sentErrors.Add(new MultiSyncError(body));
                    ErrorNotifier.SendEmail(sErr, body);
                }
            }
        }

        /// <summary>
        /// Compares the string key from each department on both sides and stores the master keys
        /// the child lacks.
        /// </summary>
        private void SetMissingDepartmentsForChildServer(ChildServerDAO child)
        {
            
            // Distinct removes exact duplicates from the master list; the child side needs none
            // because it is only searched.
            string[] departmentsAtMaster = m_master.Departments.Select(d => d.a()).Distinct().ToArray();
            string[] departmentsAtChild = child.Departments.Select(d => d.a()).ToArray();
            child.MissingDepartments = GetMissingEntries(departmentsAtMaster, departmentsAtChild);
        }

        private void SetMissingAccessLevelsForChildServer(ChildServerDAO child)
        {
            // The master's case-preserving names are used, so any missing levels are reported with
            // the master's spelling.
            string[] accessLevelsAtMaster = m_master.AccessLevelNamesWithCase.ToArray();
            string[] accessLevelsAtChild = child.AccessLevels.Select(al => al.Key).ToArray();
            child.MissingAccessLevels = GetMissingEntries(accessLevelsAtMaster, accessLevelsAtChild);
        }

        /// <summary>
        /// Returns master entries with no case-insensitive match on the child, keeping master
        /// order. For example, master "Sales","HR" against child "sales" gives "HR".
        /// </summary>
        private string[] GetMissingEntries(string[] entriesFromMaster, string[] entriesFromChild)
        {
            var missingEntries = new List<string>();
            foreach (string entry in entriesFromMaster)
            {
                if (!entriesFromChild.Any(s => s.Equals(entry, StringComparison.OrdinalIgnoreCase)))
                {
                    missingEntries.Add(entry);
                }
            }
            return missingEntries.ToArray();
        }

        /// <summary>
        /// Always builds a new MainServerDAO from the main connection. With getUsers true it needs
        /// at least one user and one access level; with false it returns true whenever the
        /// constructor does not throw, since m_master was just assigned.
        /// </summary>
        private bool SetMaster(bool getUsers = true) //obj generated based on getUsers flag: if false only the access levels and the departments are loaded
        {
            m_master = new MainServerDAO(m_net2XS, m_settings);

            if (getUsers)
            {
                return m_master.Users.Count > 0 && m_master.AccessLevels.Count > 0;
            }
            else if (m_master != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Turns each connected, non-blacklisted connection into a ChildServerDAO and keeps it if
        /// IsChildServerValid passes; invalid ones are blacklisted and disconnected ones are
        /// recorded in m_serversThatLostConnection.
        /// </summary>
        private void SetChilds()
        {
            m_logger.Debug("---------- Start setting child servers. ----------");
            // With no connections m_net2Childs is left as the caller cleared it, so the fan-out
            // reports no child servers.
            if (!m_net2XSChilds.Any())
            {
                return;
            }

            m_net2Childs.Clear();
            foreach (var net2 in m_net2XSChilds)
            {
                // The blacklist is checked here by ServerAddress, while setupChildServers checks
                // it by configured Host.
                if (m_blackListedServers.Count <= 0 || !m_blackListedServers.ContainsKey(net2.ServerAddress))
                {
                    if (net2.IsConnected)
                    {
                        // A host that is connected again is no longer treated as lost.
                        if (m_serversThatLostConnection.Contains(net2.ServerAddress))
                            m_serversThatLostConnection.Remove(net2.ServerAddress);
                    }
                    else
                    {
                        // if the server still lost the connection we create a record for checking again
                        if (m_serversThatLostConnection.Contains(net2.ServerAddress))
                            continue;
                        // A newly lost host is recorded once; an already recorded one is skipped
                        // the same way.
                        m_serversThatLostConnection.Add(net2.ServerAddress);
                        continue;
                    }

                    // The DAO is built from the live connection; validation needs the master to be
                    // set.
                    ChildServerDAO child = new ChildServerDAO(net2, m_settings);
                    if (IsChildServerValid(child))
                    {
                        m_net2Childs.Add(child);
                        m_logger.DebugFormat("Child server {0} has valid settings.", child.Host);
                    }
                    else
                    {
                        // Blacklisting here also emails the reason, in addition to the email
                        // IsChildServerValid sends.
                        PutServerOnBlackList(child.Host, "This child server has invalid settings.");
                    }
                }
            }
            m_logger.Debug("---------- End setting child servers. ----------");
        }

        /// <summary>
        /// Compares the child with the master on language, advanced permissions, PIN length,
        /// duplicate PINs and extended user mode, and on lockdown when trigger-on-event is enabled.
        /// All mismatches are collected and emailed together.
        /// </summary>
        private bool IsChildServerValid(ChildServerDAO childServer)
        {
            // AreLanguageSettingsEqual can throw when either side lacks an access level with id 0.
            bool isLanguageSettingsEqual = AreLanguageSettingsEqual(childServer);
            // Holds the master's flag value, compared with the child's flag below.
            bool isAdvancedPermissionDifferent = m_master.IsAdvancedPermissionsEnabled;
            int pinLength = m_master.PINLength;
            bool allowDuplicatePins = m_master.AllowDuplicatePins;
            bool isExtendedUserModeEnabled = m_master.IsExtendedUserModeEnabled;
            bool isLockDownEnabled = m_master.IsLockDownEnabled;
            string errMsg;
            List<string> errors = new List<string>();

            if (!isLanguageSettingsEqual)
            {
                errMsg = "Language settings are different from the main server.";
                m_logger.Error(errMsg);
                errors.Add(errMsg);
            }

            if (isAdvancedPermissionDifferent != childServer.IsAdvancedPermissionsEnabled)
            {
                errMsg = $"Advanced Permissions is {(isAdvancedPermissionDifferent ? "enabled" : "not enabled")} for the main server, but {(childServer.IsAdvancedPermissionsEnabled ? "enabled" : "not enabled")} for child server {childServer.Host}.";
                m_logger.ErrorFormat(errMsg);
                errors.Add(errMsg);
            }

            if (pinLength != childServer.PINLength)
            {
                errMsg = $"PIN length is {pinLength} for the main server, but {childServer.PINLength} for child server {childServer.Host}.";
                m_logger.ErrorFormat(errMsg);
                errors.Add(errMsg);
            }

            if (allowDuplicatePins != childServer.AllowDuplicatePins)
            {
                errMsg = $"Duplicate pins are {(allowDuplicatePins ? "allowed" : "not allowed")} for the main server, but {(childServer.AllowDuplicatePins ? "allowed" : "not allowed")} for child server {childServer.Host}.";
                m_logger.ErrorFormat(errMsg);
                errors.Add(errMsg);
            }

            if (isExtendedUserModeEnabled != childServer.IsExtendedUserModeEnabled)
            {
                errMsg = $"50.000 user mode is {(isExtendedUserModeEnabled ? "enabled" : "not enabled")} for the main server, but {(childServer.IsExtendedUserModeEnabled ? "enabled" : "not enabled")} for child server {childServer.Host}.";
                m_logger.ErrorFormat(errMsg);
                errors.Add(errMsg);
            }


            // Lockdown parity is enforced only when trigger-on-event is enabled.
            if (m_settings.GetTriggerOnEvent())
            {
                if (isLockDownEnabled != childServer.IsLockDownEnabled)
                {
                    errMsg = $"Security lockdown is {(isLockDownEnabled ? "enabled" : "not enabled")} for the main server, but {(childServer.IsLockDownEnabled ? "enabled" : "not enabled")} for child server {childServer.Host}.";
                    m_logger.ErrorFormat(errMsg);
                    errors.Add(errMsg);
                }
            }

            // A single mismatch makes the child invalid.
            bool valid = errors.Count == 0;
            if (!valid)
            {
                // One email joins all mismatches with newlines, tagged with the child host.
                SendEmail(string.Join("\n",errors), childServer.Host);
            }
            return valid;
        }

        /// <summary>
        /// Compares the name of access level id 0 on both sides, case-sensitively. Child levels map
        /// name to id while master levels map id to name, which is why Key and Value swap roles
        /// between the two lookups; First throws if either side has no id 0.
        /// </summary>
        private bool AreLanguageSettingsEqual(ChildServerDAO childServer)
        {
            int noAccess = 0;
            string childAccessLevel = childServer.AccessLevels.First(al => al.Value == noAccess).Key;
            string mainAccessLevel = m_master.AccessLevels.First(al => al.Key == noAccess).Value;

            return childAccessLevel.Equals(mainAccessLevel);
        }

        /// <summary>
        /// Start failures are emailed through ErrorNotifier and not rethrown, so Init carries on
        /// without the SyncWorker.
        /// </summary>
        private void StartSyncEventsThread()
        {
            try
            {
                m_eventSynchronization.Start();

            }
            catch (Exception ex)
            {
				string sErr = "Net2MultiSyncServer: fatal error";
                ErrorNotifier.SendEmail(sErr, ex.Message);
            }
        }

        /// <summary>
        /// Ensures a master exists, loading it without users if needed, then rebuilds connections
        /// and validated children from scratch on every call.
        /// </summary>
        private void SetChildServerConnections()
        {
            //1. Set master server if not already set
            if (m_master == null)
            {
                // Loading without users keeps single-user requests working before the first full
                // sync has filled the master.
                if (!SetMaster(false))
                {
                    m_logger.Warn("Cowardly refusing to continue setting child servers, since master server could not be set.");
                    return;
                }
            }

            //2. Set child server connections if not already set
            m_net2Childs.Clear();
            if (!m_net2Childs.Any())
            {
                if ( m_settings.GetChildConnections().Any())
                {
                    // Connections are built only when some children are configured; SetChilds then
                    // turns them into validated DAOs.
                    setupChildServers();
                }
                SetChilds();
            }

        }

        /// <summary>
        /// Reports why no usable child exists: lost connections are logged by host; otherwise a
        /// blacklist reset only warns, and without one IsRunning is cleared and a fatal email is
        /// sent.
        /// </summary>
        private void CheckConnection()
        {
            if (!m_serversThatLostConnection.Any())
            {
                if (m_settings.HasBlacklistReset())
                {
                    m_logger.Warn($"There are no correctly configured Net2 child servers. \nAfter the blacklist reset, the servers will be re-evaluated.");
                    return;
                }
                // IsRunning goes false until a scheduler loop pass sets it again.
                m_running = false;
                string msg = $"Synchronization is skipped, because there are no correctly configured Net2 child servers.";
                m_logger.Fatal(msg);
                // SendEmail deduplicates this fixed text, so repeated runs send it once until
                // pruned.
                SendEmail(msg);
            }
            else
            {
                // Lists every host currently recorded as lost, not just the one being processed.
                m_logger.ErrorFormat("Connection is lost for the following child servers: {0}", string.Join(", ", m_serversThatLostConnection));
            }
        }
    }
}
