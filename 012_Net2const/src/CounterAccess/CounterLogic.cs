/*
 * Decrements a per-user counter, kept in a user property, at each counted card event; once the
 * counter reaches zero, the user is switched to a configured access level. CustomStart checks the
 * settings and the connection, hooks ACU events and reconnect notices through UserDirectory,
 * caches settings, starts monitoring the counter doors and launches a worker thread. OnAcuEvent
 * only filters events and enqueues them. ProcessQueue, on the worker thread, takes the items one
 * at a time, loads the user, decrements the counter and saves the record. CustomStop enqueues a
 * Stop item and joins the worker, and the shared running flag also ends the rescheduling timer.
 */
using Net2SrvBase;
using log4net;
using System.Threading;
using Net2Base;
using Net2Base.DAO;
using System.Reflection;
using System;
using CertificateTools;
using Net2Proxy = Net2Base.Net2Proxy;

namespace CounterAccess
{
    public class CounterLogic : BaseLogic<CounterSettings>
    {
        private static readonly ILog log = LogManager.GetLogger(ae.ah.aa());

        private UserDirectory userDirectory;
        /// <summary>
        /// Period of the self-rescheduling timer: 300 s becomes 300 * 1000 = 300000 ms in
        /// ScheduleTimer.
        /// </summary>
        private int refreshIntervalSeconds = 300;
        private Thread workerThread;
        /// <summary>
        /// Carries work from OnAcuEvent and OnStartRequested to the worker thread; it is created in
        /// CustomStart.
        /// </summary>
        private AcuClient.BatchQueue<WorkItem> workQueue;
        /// <summary>
        /// The worker thread sets this to true when ProcessQueue begins and to false when it takes
        /// a Stop item. It is volatile because ScheduleTimer reads it from the starting thread and
        /// from the scheduler.
        /// </summary>
        private volatile bool running = false;

        /// <summary>
        /// These four values are copied from settings once in CustomStart, so later changes to them
        /// take effect only on the next start.
        /// </summary>
        private int zeroAccessLevelId = 0;
        private bool countOnExit = false;
        private string counterFieldName = null;
        private string zeroAccessLevelName = null;

        public CounterLogic() : base () { }

        protected override void CustomStart()
        {
            log.Debug(ae.ah.i());

            // If m_settings.R() returns false, start is aborted: a mail is sent and the exception
            // leaves CustomStart.
            if (!m_settings.R())
            {
                Mailer.SendHtml(ae.ah.J());
                throw new Exception(ae.ah.j());
            }

            // Start needs a connected AcuManager; without one, the same mail-and-throw path is
            // taken.
            if (!m_net2XS.IsConnected)
            {
                Mailer.SendHtml(ae.ah.K());
                throw new Exception(ae.ah.k());
            }

            userDirectory = new UserDirectory(m_net2XS);
            // A reconnect of net2XS calls OnStartRequested, which only enqueues a Start item.
            userDirectory.SetReconnectedHandler(new App.Admin.CompletionCallback(OnStartRequested));
            userDirectory.SubscribeAcuEvents(new Net2Proxy.AcuEventHandler(OnAcuEvent));

            zeroAccessLevelId = m_settings.GetZeroAccessLevelId();
            countOnExit = m_settings.GetCountOnExit();
            counterFieldName = m_settings.GetCounterFieldName();


            // An id with no matching access level yields null here, and the check further down
            // then fails the start. A missing or unparsable setting gives id 0, which is looked up
            // like any other id.
            zeroAccessLevelName = userDirectory.GetAccessLevelName(zeroAccessLevelId);

            log.InfoFormat(ae.ah.L());
            log.InfoFormat(ae.ah.l(), countOnExit);
            log.InfoFormat(ae.ah.M(), counterFieldName);
            log.InfoFormat(ae.ah.m(), zeroAccessLevelName);
            log.InfoFormat(ae.ah.N());

            // Monitors each configured counter door. ApplyDoorIds throws on the first door that
            // fails, which ends start before the worker exists.
            userDirectory.ApplyDoorIds(m_settings.GetCounterDoors());

            log.Debug(ae.ah.n());

            if (zeroAccessLevelName == null)
            {
                throw new Exception(ae.ah.O());
            }

            // The worker is created only after every check has passed, so a failed start leaves no
            // worker thread running.
            workQueue = new AcuClient.BatchQueue<WorkItem>();
            workerThread = new Thread(this.ProcessQueue);
            workerThread.Start();

            // running is set by the worker itself, and ScheduleTimer schedules nothing while it is
            // still false. This pause gives the new thread time to set it before the first timer
            // is scheduled.
            Thread.Sleep(1000);

            ScheduleTimer();
        }

        protected override void CustomStop()
        {
            log.Debug(ae.ah.o());

            // The Stop item ends ProcessQueue's loop when the worker takes it. The null check
            // covers a start that failed before the queue was made.
            if (workQueue != null)
            {
                workQueue.Enqueue(new StopWorkItem());
            }

            // Join blocks the caller until the worker has left ProcessQueue, so no card event is
            // processed after CustomStop returns.
            if (workerThread != null && workerThread.IsAlive)
            {
                workerThread.Join();
            }
        }

        // Handler goes directly to processing queue
        private void OnStartRequested()
        {
            log.Debug(ae.ah.P());
            // This method is registered in CustomStart as UserDirectory's reconnect handler.
            workQueue.Enqueue(new StartWorkItem());
        }

        private void OnWorkerFinished()
        {
        
        }

        /// <summary>
        /// Worker loop run on workerThread. The inner loop handles items until a Stop item clears
        /// running. An exception is caught by the middle catch and the loop goes on, but errorCount
        /// counts failures in a row and is reset after each item handled without error. Example:
        /// four failing items in a row raise errorCount to 4, which is above 3, so the exception is
        /// rethrown to the outer catch, which logs, sends mail and ends the worker.
        /// </summary>
        private void ProcessQueue()
        {
            log.Debug(ae.ah.r());

            try
            {
                running = true;
                int errorCount = 0;

                while (running)
                {
                    try
                    {
                        while (running)
                        {
                            WorkItem item = workQueue.Dequeue();

                            log.DebugFormat(ae.ah.S(), WorkItem.KindName(item.GetKind()));

                            // Entry and Exit items are cast to CardEvent, which both EntryEvent
                            // and ExitEvent derive from; any other kind is only logged above.
                            switch (item.GetKind())
                            {
                                case WorkItem.WorkItemKind.Stop:
                                    log.Info(ae.ah.s());
                                    running = false;
                                    break;

                                case WorkItem.WorkItemKind.Entry:
                                    HandleEntry((CardEvent)item);
                                    break;

                                case WorkItem.WorkItemKind.Exit:
                                    HandleExit((CardEvent)item);
                                    break;

                                default:
                                    break;
                            }

                            errorCount = 0;
                        }
                    }
                    catch (Exception e)
                    {
                        errorCount++;
                        log.FatalFormat(ae.ah.T(), errorCount, e.Message);

                        if (errorCount > 3)
                        {
                            throw e;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // This is reached after more than three failures in a row, and the worker thread
                // then ends.
                log.FatalFormat(ae.ah.t(), e.Message);
                Mailer.SendHtmlTo(ae.ah.U(), ae.ah.u() + e.Message);

            }
            finally
            {
                OnWorkerFinished();
            }

            log.Info(ae.ah.V());
        }

        /// <summary>
        /// Runs on the scheduler. It only logs and reschedules, so the timer repeats every
        /// refreshIntervalSeconds until running turns false.
        /// </summary>
        private void OnTimer(object state)
        {
            log.Debug(ae.ah.v());
            ScheduleTimer();
        }

        private void ScheduleTimer()
        {
            if (running)
            {
                m_scheduler.CreateOneTimeTask(refreshIntervalSeconds * 1000, OnTimer, null);
            }
        }

        /// <summary>
        /// Entries and exits are counted the same way: each decrements the counter by one.
        /// </summary>
        private void HandleEntry(CardEvent cardEvent)
        {
            this.ProcessCardEvent(cardEvent);
        }

        private void HandleExit(CardEvent cardEvent)
        {
            this.ProcessCardEvent(cardEvent);
        }

        /// <summary>
        /// Counter rule: a user whose readable counter is n is saved with n - 1, and also gets the
        /// zero access level when n - 1 &lt;= 0. Example: 3 becomes 2 and access is unchanged; 1
        /// becomes 0 and the access level is replaced. A counter already at 0 becomes -1; from then
        /// on ReadCounter returns -1, so later events for that user are skipped with a warning.
        /// </summary>
        private void ProcessCardEvent(CardEvent cardEvent)
        {
            int userId = cardEvent.GetUserId();

            // Non-positive ids are rejected before any database query.
            if (userId <= 0)
            {
                log.Warn(ae.ah.W());
                return;
            }

            // LoadUserInfo returns null when no row matches and throws when the query itself
            // fails. A throw reaches ProcessQueue's error counting.
            Net2UserInfo ui = userDirectory.LoadUserInfo(userId);

            if (ui == null)
            {
                log.WarnFormat(ae.ah.w(), userId);
                return;
            }

            int counter = ReadCounter(ui);

            if (counter < 0)
            {
                log.WarnFormat(ae.ah.X(), ui.FirstName, ui.Surname);
                return;
            }

            counter--;

            // The counter is changed before the access level, and both reach the database in the
            // single SaveUserInfo call below.
            WriteCounter(ui, counter);

            if (counter <= 0)
            {
                ApplyZeroAccessLevel(ui);
                log.DebugFormat(ae.ah.x(), ui.FirstName, ui.Surname, zeroAccessLevelName);
            }
            else
            {
                log.DebugFormat(ae.ah.Y(), ui.FirstName, ui.Surname, counter);
            }

            // A failed save throws ConfigurationException, which ProcessQueue counts as an error,
            // and the decrement is not stored.
            userDirectory.SaveUserInfo(ui);
        }

        /// <summary>
        /// Looks up the public instance property named by counterFieldName on the Net2UserInfo and
        /// converts its value. A non-blank string is parsed as an int and an int is taken as it is.
        /// Anything else gives -1: null, blank or unparsable text, other types, or a missing or
        /// unreadable property. Example: "5" gives 5, while " " and "abc" give -1.
        /// </summary>
        private int ReadCounter(Net2UserInfo userInfo)
        {
            PropertyInfo pi = userInfo.GetType().GetProperty(counterFieldName, BindingFlags.Instance | BindingFlags.Public);

            int res = -1;
            object value = ae.ah.y();

            if (null != pi && pi.CanRead)
            {
                value = pi.GetValue(userInfo, null);

                if (value != null)
                {
                    if (value.GetType() == typeof(System.String) && !String.IsNullOrWhiteSpace((string)value))
                    {
                        if (!int.TryParse((string)value, out res))
                        {
                            res = -1;
                        }
                    }
                    else if (value.GetType() == typeof(System.Int32))
                    {
                        res = (int)value;
                    }
                }
            }

            // Any negative result is logged with the raw value and the user's full name, including
            // a stored negative number such as "-1".
            if (res < 0)
            {
                log.DebugFormat(ae.ah.Z(), counterFieldName, value != null ? value.ToString() : null, userInfo.GetFullName(true));
            }

            return res;
        }

        /// <summary>
        /// ProcessCardEvent calls this only after ReadCounter found a readable value, so the
        /// property exists at that point. If the property has no setter, nothing is written.
        /// </summary>
        private void WriteCounter(Net2UserInfo userInfo, int counter)
        {
            PropertyInfo pi = userInfo.GetType().GetProperty(counterFieldName, BindingFlags.Instance | BindingFlags.Public);

            if (null != pi && pi.CanWrite)
            {
                pi.SetValue(userInfo, counter.ToString(), null);
            }
        }

        /// <summary>
        /// This changes only the in-memory record; SaveUserInfo stores it.
        /// </summary>
        private void ApplyZeroAccessLevel(Net2UserInfo userInfo)
        {
            userInfo.AccessLevelId = zeroAccessLevelId;
        }

        /// <summary>
        /// Called for each ACU event delivered to the listener registered in CustomStart. An event
        /// is considered only if its type is in the listed set, its user id is positive and its
        /// door is a configured counter door. Direction 1 becomes an EntryEvent, and direction 2
        /// becomes an ExitEvent only when countOnExit is set; everything else is logged. Counting
        /// itself happens on the worker thread.
        /// </summary>
        private void OnAcuEvent(DateTime eventTime, int acuAddress, short eventType, short eventSubType, int doorId, short direction, int userId, int cardNumber)
        {
            log.DebugFormat(ae.ah.z(), acuAddress, eventType, eventSubType, doorId, direction, userId, cardNumber);

            switch (eventType)
            {
                case 15:
                case 110:
                case 22:
                case 20:
                case 30:
                case 26:
                    {
                        // GetCounterDoors reads the door list from settings again on every
                        // matching event.
                        if (userId > 0 && m_settings.GetCounterDoors().Contains(doorId))
                        {
                            if (direction == 1) // Entry
                            {
                                workQueue.Enqueue(new EntryEvent(userId, doorId, eventTime));
                            }
                            else if (direction == 2 && countOnExit) // Exit
                            {
                                workQueue.Enqueue(new ExitEvent(userId, doorId, eventTime));
                            }
                            else
                            {
                                log.DebugFormat(ae.ah.aA(), direction, userId, countOnExit);
                            }
                        }
                    }
                    break;

                default:
                    break;
            }
        }
    }
}
