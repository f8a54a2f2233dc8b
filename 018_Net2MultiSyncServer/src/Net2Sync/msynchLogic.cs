/*
 * Watches the Net2 event log and turns selected user events into queued sync work. Start launches
 * two background loops that share one cancellation source. PollEventsAsync reads events past
 * _maxEventId about once a second, adds those of types 590, 591 and 592 to a de-duplicated pending
 * set, and persists the highest id seen. RunEventLoop drains that set every five seconds, looks up
 * the user matching each event's text, and enqueues a SyncEvent on MainSynchronization's
 * _eventQueue to update or remove that user. StopAsync cancels both loops and waits for them to
 * end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Net2MultiSyncServer.DAO;
using Net2MultiSyncServer.Logic;
using System.Threading;
using System.Data;
using Net2MultiSyncServer.Common;
using Net2Connection = AcuClient.AcuManager;
using Net2Base.WebSocket.Server;
using Net2MultiSyncServer.Configuration;
using Strings;

namespace Net2Sync
{
    internal class SyncWorker
    {
        /// <summary>
        /// Persists _maxEventId under a name derived from the process's AppDomain name, so polling
        /// resumes from the last saved id after a restart.
        /// </summary>
        private Net2MultiSyncServer.DAO.MaxEventIdStore _maxEventIdStore = new Net2MultiSyncServer.DAO.MaxEventIdStore(StringPool.GetString20(), GetStoreName());

        private Net2Connection _connection;

        private ServerSettings _settings;

        private EventQueryService _eventQuery;

        /// <summary>
        /// Highest event id already read; zero means none is stored, which PollEventsAsync treats
        /// as a first run.
        /// </summary>
        private int _maxEventId;

        private int _eventQueryLimit = 570;
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(StringPool.GetString25());

        private readonly MainSynchronization _mainSync;

        private Task _eventLoopTask;

        private Task _pollTask;

        private CancellationTokenSource _cts;

        private readonly object _lock = new object();
        /// <summary>
        /// Pairs of event type and event text awaiting processing. The set drops exact duplicates,
        /// and every access goes through _lock because the poll loop adds while the event loop
        /// removes.
        /// </summary>
        private HashSet<KeyValuePair<int, string>> _pendingEvents = new HashSet<KeyValuePair<int, string>>();

        public SyncWorker(Net2Connection connection, ServerSettings settings, MainSynchronization mainSync)
        {
            _connection = connection;
            _settings = settings;
            _mainSync = mainSync;
        }

        internal void Start()
        {
            try
            {
                _maxEventId = _maxEventIdStore.Load();
                _cts = new CancellationTokenSource();
                // Both loops start before _eventQuery is assigned below; the poll loop's null
                // check makes its early passes only wait until the service exists.
                _pollTask = Task.Run(() => StartPollLoop());
                _eventLoopTask = Task.Run(() => StartEventLoop());
                _eventQuery = new EventQueryService(_settings, _connection);
                Log.Info(StringPool.GetString21());
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
            }
        }

        private static string GetStoreName()
        {
            return AppDomain.CurrentDomain.FriendlyName.Replace(StringPool.GetString22(), StringPool.GetString23()).Replace(StringPool.GetString24(), StringPool.GetString23());
        }

        private Task StartPollLoop()
        { 
            return PollEventsAsync(_cts.Token, 1);
        }

        /// <summary>
        /// Passing true makes the first pass run at once instead of waiting for the five-second
        /// interval.
        /// </summary>
        private Task StartEventLoop()
        { 
            return RunEventLoop(_cts.Token, true);
        }

        public async Task RunEventLoop(CancellationToken token, bool skipDelay)
        {
            token.ThrowIfCancellationRequested();
            // Translations are loaded once per loop start, not on each pass.
            Translator.LoadTranslations(_connection.GetUserFieldItems(false, false));
            int intervalSeconds = 5;
            // nextCheck is reset from the clock after each pass, so the five-second wait runs from
            // the end of a pass: a pass that takes two seconds starts the next one seven seconds
            // after it began.
            DateTime nextCheck = DateTime.Now;

            while (!token.IsCancellationRequested)
            {
               DateTime now = DateTime.Now;

                if (!skipDelay && now < nextCheck)
                {
                    TimeSpan delay = nextCheck - now;

                    try
                    {
                        await Task.Delay(delay, token); // 根據秒數延遲
                    }
                    catch (TaskCanceledException)
                    {
                        break; // 任務已取消，退出循環
                    }
                }

                // **檢查佇列並執行任務**
                List<KeyValuePair<int, string>> list;
                lock (_lock)
                {
                    // Processing works on a snapshot, so the lock is not held during database
                    // calls and new events can be added meanwhile.
                    list = _pendingEvents.ToList();
                }

                if (list.Count > 0)
                {
                    foreach (KeyValuePair<int, string> item in list)
                    {
                        token.ThrowIfCancellationRequested();
                        // The event text, after a substring replacement, is wrapped between two
                        // pooled strings to form the user query passed to UserLoader.
                        string rfId = item.Value.Replace(StringPool.GetString90(), StringPool.GetString161());
                        string cmd = StringPool.GetString162() + rfId + StringPool.GetString163();

                        token.ThrowIfCancellationRequested();

                        DataSet dataSet = UserLoader.QueryUsersFromDatabase(_connection, cmd);
                        if (dataSet == null)
                        {
                            // A null result skips the removal at the end, so the item stays
                            // pending and is retried on the next pass.
                            continue;
                        }
                        if (dataSet.Tables[0].Rows.Count == 0)
                        {
                            // With no matching user, type 592 enqueues a removal keyed by the
                            // query text; other types are dropped without action.
                            if (item.Key == 592)
                            {
                                token.ThrowIfCancellationRequested();
                                _mainSync._eventQueue.Enqueue(new SyncEvent(StringPool.GetString164(), cmd, () => _mainSync.RemoveUserAsync(token, cmd)));
                            }
                        }
                        else if (dataSet.Tables[0].Rows.Count > 1)
                        {
                            // More than one match is logged and reported, and the item is then
                            // removed without any sync.
                            Log.Warn(StringPool.GetString165() + rfId + StringPool.GetString166());
                            global::a.ErrorNotifier.SendEmail(StringPool.GetString167(), StringPool.GetString168() + rfId + StringPool.GetString169());
                        }
                        else
                        {
                            try
                            {
                                token.ThrowIfCancellationRequested();

                                MainServerDAO mainServerDAO = new MainServerDAO(_connection, _settings);
                                token.ThrowIfCancellationRequested();

                                // With exactly one match, the user id from that row loads the full
                                // user record, and the event type picks the stage set on it before
                                // an update is queued. Type 592 with an existing user only logs a
                                // warning.
                                int userId = Convert.ToInt32(dataSet.Tables[0].Rows[0][StringPool.GetString92()]);
                                Net2UserInfoMultiSync net2UserInfoMultiSync = mainServerDAO.GetUserById(userId)?.FirstOrDefault();

                                if (net2UserInfoMultiSync != null)
                                {
                                    if (item.Key == 590)
                                    {
                                        net2UserInfoMultiSync.SyncAction = Stage.Second;

                                        token.ThrowIfCancellationRequested();
                                        // The lambda captures the token and this user object; the
                                        // update runs later, when the queued event is executed.
                                        _mainSync._eventQueue.Enqueue(new SyncEvent(StringPool.GetString170() + net2UserInfoMultiSync.SyncAction.ToString(), net2UserInfoMultiSync.UserId.ToString(), () => _mainSync.UpdateUserAsync(token, net2UserInfoMultiSync)));
                                    }
                                    else if (item.Key == 591)
                                    {
                                        net2UserInfoMultiSync.SyncAction = Stage.Third;

                                        token.ThrowIfCancellationRequested();
                                        _mainSync._eventQueue.Enqueue(new SyncEvent(StringPool.GetString171() + net2UserInfoMultiSync.SyncAction.ToString(), net2UserInfoMultiSync.UserId.ToString(), () => _mainSync.UpdateUserAsync(token, net2UserInfoMultiSync)));
                                    }
                                    else if (item.Key == 592)
                                    {
                                        Log.Warn(StringPool.GetString172());
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors here, including a cancellation thrown inside the try, are
                                // only logged, and the item is still removed below.
                                Log.Error(StringPool.GetString173() + ex.Message);
                            }
                        }
                        lock (_lock)
                        {
                            token.ThrowIfCancellationRequested();
                            // Removing the pair only after processing keeps it in the set
                            // meanwhile, so an identical event polled during processing is
                            // rejected by Add and not handled twice. If the token is cancelled,
                            // the throw here ends the loop with an OperationCanceledException that
                            // StopAsync catches.
                            _pendingEvents.Remove(item);
                        }
                    }
                }

                // **設置下一次檢查時間**
                nextCheck = DateTime.Now + TimeSpan.FromSeconds(intervalSeconds);
                skipDelay = false; // 首次执行后禁用立即执行
            }
        }

        /// <summary>
        /// Reads new events every delaySeconds seconds until cancelled, advancing and saving
        /// _maxEventId after each non-empty read.
        /// </summary>
        private async Task PollEventsAsync(CancellationToken token, int delaySeconds)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    token.ThrowIfCancellationRequested();
                    if (_eventQuery != null)
                    {
                        token.ThrowIfCancellationRequested();
                        // With no stored id, the first read only advances and saves _maxEventId
                        // and queues nothing, so past events are not replayed. For example, rows
                        // with ids 10 to 50 set it to 50, and later reads pass 50. The id is saved
                        // even when no rows came back.
                        if (_maxEventId == 0)
                        {
                            DataSet dataSet = _eventQuery.QueryNewEvents(_maxEventId, _eventQueryLimit);
                            if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                            {
                                // The new value is the largest id among the returned rows; the
                                // DefaultIfEmpty fallback is not reached because the row count was
                                // checked above. Rows with ids 101, 105 and 103 give 105.
                                _maxEventId = (from d in dataSet.Tables[0].AsEnumerable()
                                      select d.Field<int>(StringPool.GetString160()) into d
                                      select d).DefaultIfEmpty(_maxEventId).Max();
                            }
                            _maxEventIdStore.Save(_maxEventId);
                        }
                        else
                        {
                            token.ThrowIfCancellationRequested();
                            DataSet dataSet = _eventQuery.QueryNewEvents(_maxEventId, _eventQueryLimit);
                            if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                            {
                                _maxEventId = (from d in dataSet.Tables[0].AsEnumerable()
                                      select d.Field<int>(StringPool.GetString160()) into d
                                      select d).DefaultIfEmpty(_maxEventId).Max();
                                int addedCount = 0;
                                lock (_lock)
                                {
                                    foreach (DataRow item in dataSet.Tables[0].Rows)
                                    {
                                        string text = item.Field<string>(StringPool.GetString174()) ?? string.Empty;
                                        int eventType = item.Field<int>(StringPool.GetString175());
                                        // Only these three types are kept, but rows of other types
                                        // still count toward the new _maxEventId.
                                        if (eventType == 590 || eventType == 591 || eventType == 592)
                                        {
                                            if (_pendingEvents.Add(new KeyValuePair<int, string>(eventType, text)))
                                            {
                                                addedCount++;
                                            }
                                            else
                                            {
                                                Log.DebugFormat(StringPool.GetString176(), eventType, text);
                                            }
                                        }
                                    }
                                }
                                Log.InfoFormat(StringPool.GetString177(), addedCount);
                                _maxEventIdStore.Save(_maxEventId);
                            }
                        }
                    }
                }
                catch (TaskCanceledException)
                {
                    break;
                }
                catch (Exception ex)
                {
                    // A failure after cancellation rethrows and ends the task. Otherwise the error
                    // is logged only while the connection is up, and the loop retries after the
                    // usual delay.
                    token.ThrowIfCancellationRequested();
                    if (_connection.IsConnected)
                    {
                        Log.Error(StringPool.GetString178() + ex.Message);
                    }
                }
                try
                {
                    token.ThrowIfCancellationRequested();
                    await Task.Delay(delaySeconds * 1000, token);
                }
                catch (TaskCanceledException)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Cancelling must come first, since both loops run until their token is cancelled and
        /// awaiting them before that would not return.
        /// </summary>
        internal async Task StopAsync()
        {
            Log.Debug(StringPool.GetString179());
            _cts?.Cancel();
            if (_eventLoopTask != null)
            {
                try
                {
                    await _eventLoopTask;
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                    Log.Error(ex.Message);
                }
            }
            if (_eventLoopTask != null)
            {
                _eventLoopTask.Dispose();
            }
            if (_pollTask != null)
            {
                try
                {
                    // Only cancellation is caught for the poll task, so any other exception from
                    // it reaches the caller and the dispose steps below are skipped.
                    await _pollTask;
                }
                catch (OperationCanceledException)
                {
                }
            }
            if (_pollTask != null)
            {
                _pollTask.Dispose();
            }
            // The source is disposed only after both loops have been awaited, so neither still
            // reads its token.
            if (_cts != null)
            {
                _cts.Dispose();
            }
        }
    }
}
