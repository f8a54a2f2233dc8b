/*
 * Starts the event-to-syslog bridge and keeps it polling. CustomStart builds the repository,
 * configures and opens the forwarder, schedules a first run shortly after start and logs the
 * active settings. RunSync then polls once and reschedules itself, mailing failures unless the
 * gate reports the message as already sent. CustomStop closes the forwarder's sender.
 */
namespace Net2SyslogBridge
{
    using CertificateTools;
    using at;
    using B;
    using log4net;
    using Net2SrvBase;
    using System;

    internal class SyslogLogic : BaseLogic<SyslogSettings>
    {
        private static readonly ILog log = LogManager.GetLogger(ResourceStrings.s());

        private SyslogForwarder forwarder;
        private EventRepository repository;
        private SyncGate syncGate;

        public SyslogLogic()
        {
        }

        protected override void CustomStart()
        {
            log.Info(ResourceStrings.d());
            try
            {
                // When R() returns false, startup logs a warning and throws, which the catch below
                // mails and rethrows.
                if (!base.m_settings.R())
                {
                    log.Warn(ResourceStrings.E());
                    throw new Exception(ResourceStrings.e());
                }
                // The repository must exist before InitializeForwarder, which hands it to the new
                // forwarder.
                this.syncGate = new SyncGate();
                this.repository = new EventRepository(base.m_net2XS);
                this.InitializeForwarder();
                // The first sync runs through OnStartTimer; every later one is scheduled by
                // RunSync itself.
                base.m_scheduler.CreateOneTimeTask(200.0, new Scheduler.ScheduleCallback(this.OnStartTimer), null);
                log.Info(ResourceStrings.F());
                log.Info(ResourceStrings.f());
                log.InfoFormat(ResourceStrings.G(), base.m_settings.GetSyslogHost());
                log.InfoFormat(ResourceStrings.g(), base.m_settings.GetSyslogPort());
                log.InfoFormat(ResourceStrings.H(), base.m_settings.GetSyslogUseUdp() ? ResourceStrings.I() : ResourceStrings.h());
                log.InfoFormat(ResourceStrings.i(), base.m_settings.GetAppName());
                log.InfoFormat(ResourceStrings.J(), base.m_settings.GetUseSd() ? ResourceStrings.K() : ResourceStrings.j());
                // The structured-data name and enterprise number are only logged when structured
                // data is on.
                if (base.m_settings.GetUseSd())
                {
                    log.InfoFormat(ResourceStrings.k(), base.m_settings.GetSdName(), base.m_settings.GetEnterpriseNumber());
                }
                log.InfoFormat(ResourceStrings.L(), base.m_settings.GetSyncCycleTime());
                log.Info(ResourceStrings.l());
            }
            catch (Exception exception)
            {
                // Any startup failure is mailed, logged as fatal and rethrown, so the host sees
                // the start fail.
                Mailer.SendHtmlTo(string.Format(ResourceStrings.M(), base.m_settings.GetAppName()), ResourceStrings.m() + exception.Message);
                log.Fatal(ResourceStrings.N(), exception);
                throw exception;
            }
            log.Debug(ResourceStrings.n());
        }
        protected override void CustomStop()
        {
            log.Debug(ResourceStrings.O());
            try
            {
                // Null when start failed before InitializeForwarder ran.
                if (this.forwarder != null)
                {
                    this.forwarder.Close();
                }
            }
            catch (Exception exception)
            {
                // Close errors are only logged, so stopping still completes.
                log.Error(ResourceStrings.o() + exception.Message);
            }
            log.Debug(ResourceStrings.P());
        }
        /// <summary>
        /// Runs one poll. An exception is logged every time but mailed only when AlreadyReported
        /// returns false for its message.
        /// </summary>
        private void RunSync(object state)
        {
            try
            {
                this.syncGate.BeginCycle();
                this.forwarder.Poll();
            }
            catch (Exception exception)
            {
                log.ErrorFormat(ResourceStrings.p(), exception.ToString());
                string message = string.Format(ResourceStrings.Q(), exception.Message);
                if (!this.syncGate.AlreadyReported(message, ResourceStrings.q()))
                {
                    Mailer.SendHtmlTo(string.Format(ResourceStrings.R(), base.m_settings.GetAppName()), message);
                }
            }
            finally
            {
                this.syncGate.EndCycle();
                // Scheduled in finally, so the cycle continues after failures, and the next run is
                // queued only once this one has finished.
                base.m_scheduler.CreateOneTimeTask(base.m_settings.GetSyncCycleTime(), new Scheduler.ScheduleCallback(this.RunSync), null);
            }
        }
        private void OnStartTimer(object state)
        {
            this.RunSync(state);
        }
        /// <summary>
        /// Sets the forwarder's static configuration before CreateSender, which reads useUdp, host
        /// and port; calling CreateSender first would build the sender from unset values.
        /// </summary>
        private void InitializeForwarder()
        {
            this.forwarder = new SyslogForwarder(this.repository, base.m_settings.GetSyncStartTime());
            SyslogForwarder.logLevel = base.m_settings.b();
            SyslogForwarder.useUdp = base.m_settings.GetSyslogUseUdp();
            SyslogForwarder.syslogHost = base.m_settings.GetSyslogHost();
            SyslogForwarder.syslogPort = base.m_settings.GetSyslogPort();
            SyslogForwarder.appName = base.m_settings.GetAppName();
            SyslogForwarder.msgSeparator = base.m_settings.GetMsgSeparator();
            SyslogForwarder.nonClassSeverity = base.m_settings.GetNonClassSeverity();
            SyslogForwarder.sdName = string.Format(ResourceStrings.r(), base.m_settings.GetSdName(), base.m_settings.GetEnterpriseNumber());
            SyslogForwarder.useStructuredData = base.m_settings.GetUseSd();
            this.forwarder.CreateSender();
            log.Debug(ResourceStrings.S());
        }
    }
}
