/*
 * Runs a visitor access-code service. At start it checks the settings and the connection, logs the
 * configuration, builds the access-level and validity-duration choices, and opens a web API server
 * whose four callbacks answer initialise requests and hand out codes by clipboard, email or
 * printed badge. Each code request is checked against the settings, then its access level and
 * validity minutes are resolved and its period may be extended. A visitor is then registered under
 * a lock with either a generated PIN or a random card number. Two scheduler tasks only raise
 * volatile flags, and a separate worker thread polls them every second to revoke used or aged
 * visitors or to purge expired ones.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using log4net;
using a;
using Net2Base;
using Net2Base.Net2;
using Net2Base.WebSocket;
using Net2SrvBase;
using Net2Base.WebSocket.Net;
using Net2ExpoServer.DAO;
using Net2ExpoServer.HTTP;
using Caching;
using App.Visitors;
using LicenceType = CertificateTools.ChannelStatus; // V1500 / VX: the Professional / Advanced editions

namespace App.Visitors
{
    /// <summary>
    /// Started and stopped through the CustomStart and CustomStop overrides. It uses m_settings,
    /// m_net2XS, m_scheduler and m_licenceType, which this class uses but does not declare.
    /// </summary>
    class AccessCodeService : BaseLogic<VisitorSettings>
    {
        #region const

        private const int FlushIntervalMs = 60 * 60 * 1000; // 60 minutes (1000 * 60 * 60)
        
        #endregion

        #region members
        
        private static readonly ILog s_log = LogManager.GetLogger(StringTable.Text156());
        /// <summary>
        /// Shared by both register methods, so generating a code and adding the visitor run as one
        /// step for each request.
        /// </summary>
        private object m_syncRoot = new object();
        private B.PageStore m_pageStore;
        private List<string> m_codes;
        /// <summary>
        /// Created near the end of CustomStart; CustomStop checks it for null because start can
        /// fail before it exists.
        /// </summary>
        private WebApiServer m_server;
        /// <summary>
        /// Looked up once from the configured department name and used for every visitor added.
        /// </summary>
        private int m_departmentId;
        private VisitorService m_visitorService;
        private EmailSender m_emailSender;
        /// <summary>
        /// Copied from settings at start; when true, RevokeAgedOutVisitors treats any visitor with
        /// a recorded access as aged out.
        /// </summary>
        private bool m_limitedAccessEnabled;
        /// <summary>
        /// Default validity in minutes; 0 or less turns validity handling off, and
        /// ResolveValidityDuration ignores values above 1440.
        /// </summary>
        private int m_validityDuration;
        /// <summary>
        /// Set only when the cleanup task is scheduled; otherwise it stays false.
        /// </summary>
        private bool m_logActiveVisitors;
        private System.Threading.Thread m_workerThread;
        /// <summary>
        /// Volatile because these flags are written on other threads (CustomStop and the timer
        /// callbacks) and read by WorkerLoop on its own thread; the worker clears the two request
        /// flags itself.
        /// </summary>
        private volatile bool m_stopRequested;
        private volatile bool m_cleanupRequested;
        private volatile bool m_flushRequested;        
        /// <summary>
        /// Access levels a client may choose. It is filled only under the extended licence and is
        /// sorted by name; otherwise it is empty.
        /// </summary>
        private List<NameIdItem> m_accessLevels;
        /// <summary>
        /// Duration choices sent to clients, with Name as the label and Id as minutes. It is filled
        /// only when a default duration is set and the extended licence applies.
        /// </summary>
        private List<NameIdItem> m_validityDurations;
        /// <summary>
        /// Used whenever the client sends no level or one that is not offered, and always when the
        /// extended licence does not apply.
        /// </summary>
        private int m_defaultAccessLevelId;
        private bool m_periodSelection;

        #endregion

        public AccessCodeService()
        {
        }

        /// <summary>
        /// Does all setup inside one try block: any failure is mailed, logged as fatal and
        /// rethrown, so the service does not start. The settings check and the connection must
        /// succeed first because later steps query the visitor service.
        /// </summary>
        protected override void CustomStart()
        {
            s_log.Info(StringTable.Text038()); // starting

            // few interesting information
            try
            {
                // Both early checks mail a notice before throwing, and the catch below then mails
                // again with the exception message.
                if (!m_settings.R())
                {
                    // error initializing
                    CertificateTools.Mailer.SendHtml(StringTable.Text039());
                    throw new Exception(StringTable.Text040());
                }

                if (!m_net2XS.TryConnect())
                {
                    // error initializing
                    CertificateTools.Mailer.SendHtml(StringTable.Text041());
                    throw new Exception(StringTable.Text042());
                }

                // The visitor service works over the connection just tested, so it is created only
                // after TryConnect succeeds.
                m_visitorService = new VisitorService(m_net2XS);

                s_log.Info(StringTable.Text043());

                s_log.InfoFormat(StringTable.Text044());

                s_log.InfoFormat(StringTable.Text045(), base.LicenceName(m_settings.F()));

                s_log.Info(StringTable.Text046());
                s_log.InfoFormat(StringTable.Text047(), m_settings.GetClientPort());
                s_log.InfoFormat(StringTable.Text048(), m_settings.GetClientSecretEncrypted());

                s_log.Info(StringTable.Text049());
                s_log.InfoFormat(StringTable.Text050(), m_settings.GetVisitorDepartment());
                // Fetched once only to turn ids into names for logging; GetAccessLevelName gives
                // unknown ids a fixed fallback name.
                Dictionary<int, string> accessLevels = m_visitorService.GetAccessLevels();
                m_defaultAccessLevelId = m_settings.GetVisitorAccessLevelId();
                s_log.InfoFormat(StringTable.Text051(), m_defaultAccessLevelId, GetAccessLevelName(accessLevels, m_defaultAccessLevelId));

                m_accessLevels = new List<NameIdItem>();
                // Without the extended licence the list stays empty, so clients get no choice and
                // ResolveAccessLevelId falls back to the default.
                if (HasExtendedLicence())
                {
                    List<int> selAccLevels = m_settings.GetVisitorAccessLevelIds();
                    if (selAccLevels != null)
                    {
                        s_log.Info(StringTable.Text052());
                        foreach (int al in selAccLevels)
                        {
                            string name = GetAccessLevelName(accessLevels, al);
                            s_log.InfoFormat(StringTable.Text053(), al, name);
                            m_accessLevels.Add(new NameIdItem { Name = name, Id = al });
                        }
                        // Sorts by Name with culture-aware string.Compare, so clients receive the
                        // levels alphabetically.
                        m_accessLevels.Sort((c, d) => string.Compare(c.Name, d.Name));
                    }
                }

                s_log.InfoFormat(StringTable.Text054(), m_settings.GetVisitorCardType());
                m_limitedAccessEnabled = m_settings.GetLimitedAccessEnabled();
                s_log.InfoFormat(StringTable.Text055(), m_limitedAccessEnabled);
                m_validityDuration = m_settings.GetValidityDuration();
                m_validityDurations = new List<NameIdItem>();
                // Duration choices are read only when a default duration is set; with a default of
                // 0 the list stays empty even under the extended licence.
                if (m_validityDuration > 0)
                {
                    s_log.InfoFormat(StringTable.Text056(), m_validityDuration);
                    if (HasExtendedLicence())
                    {
                        List<NameIdItem> durations = m_settings.GetValidityDurations();
                        if (durations != null)
                        {
                            s_log.Info(StringTable.Text057());
                            foreach (NameIdItem dur in durations)
                            {
                                s_log.InfoFormat(StringTable.Text058(), dur.Name, dur.Id);
                                // Each item is copied into a new NameIdItem, so the list held here
                                // does not share item objects with the settings list.
                                m_validityDurations.Add(new NameIdItem { Name = dur.Name, Id = dur.Id });
                            }
                        }
                    }
                }
                else
                {
                    s_log.Info(StringTable.Text059());
                }

                s_log.Info(StringTable.Text060());
                // PIN mode and card-range mode exclude each other; the same flag picks the
                // register method in every handler.
                if (m_settings.GetCodeUsePin())
                {
                    // PIN code
                    s_log.Info(StringTable.Text061());
                }
                else
                {
                    // card number range
                    s_log.Info(StringTable.Text062());
                    s_log.InfoFormat(StringTable.Text063(), m_settings.GetCodeUseWiegand26());
                    s_log.InfoFormat(StringTable.Text064(), m_settings.GetCodeRangeBegin());
                    s_log.InfoFormat(StringTable.Text065(), m_settings.GetCodeRangeEnd());
                }

                // Printer
                if (m_settings.GetPrintingAllowed())
                {
                    // Period selection is read only when printing is allowed, so it stays false
                    // otherwise even though it is sent to every client on initialise.
                    m_periodSelection = m_settings.GetPeriodSelection();
                    s_log.Info(StringTable.Text066());
                    if(m_settings.GetPrinterDisabled())
                    {
                        s_log.Info(StringTable.Text067());
                    }
                    s_log.InfoFormat(StringTable.Text068(), m_settings.GetPrinterName());
                    s_log.InfoFormat(StringTable.Text069(), m_settings.GetPrinterPaperName());
                    s_log.InfoFormat(StringTable.Text070(), m_settings.GetPrinterMarginLeft());
                    s_log.InfoFormat(StringTable.Text071(), m_settings.GetPrinterMarginRight());
                    s_log.InfoFormat(StringTable.Text072(), m_settings.GetPrinterMarginTop());
                    s_log.InfoFormat(StringTable.Text073(), m_settings.GetPrinterMarginBottom());
                    s_log.InfoFormat(StringTable.Text074(), m_settings.GetPrinterLandscape());
                    s_log.InfoFormat(StringTable.Text075(), m_periodSelection);
                    s_log.InfoFormat(StringTable.Text076(), m_settings.GetPrinterFontDescription());
                    s_log.InfoFormat(StringTable.Text077(), m_settings.GetPrinterText());
                    s_log.InfoFormat(StringTable.Text078(), m_settings.GetPrinterCodeScale());

                    s_log.Info(StringTable.Text079());
                    s_log.InfoFormat(StringTable.Text080(), m_settings.GetPrinterUserName());
                    s_log.InfoFormat(StringTable.Text081(), m_settings.GetPrinterUserDomain());
                    s_log.Info(StringTable.Text082());
                }

                // Email
                if (m_settings.GetEmailingAllowed())
                {
                    s_log.Info(StringTable.Text083());
                    s_log.InfoFormat(StringTable.Text084(), m_settings.GetEmailingMaxDaysAhead());
                    s_log.InfoFormat(StringTable.Text085(), m_settings.GetEmailingMaxDaysDuration());
                    s_log.InfoFormat(StringTable.Text086(), m_settings.J());
                    s_log.InfoFormat(StringTable.Text087(), m_settings.GetEmailingSubject());
                    s_log.InfoFormat(StringTable.Text088(), m_settings.GetEmailingTextTemplatePath());
                    s_log.InfoFormat(StringTable.Text089(), m_settings.GetEmailingHtmlTemplatePath());

                    // The sender exists only when emailing is allowed; SendCardEmail and
                    // SendPinEmail throw if it is null.
                    m_emailSender = new EmailSender(m_settings.J(), m_settings.GetEmailingSubject(), m_settings.GetEmailingTextTemplatePath(), m_settings.GetEmailingHtmlTemplatePath(), m_settings.GetDateFormat());
                }

                // The clipboard limits reuse the log texts of the email limits.
                if (m_settings.GetClipboardAllowed())
                {
                    s_log.Info(StringTable.Text090());
                    s_log.InfoFormat(StringTable.Text084(), m_settings.GetClipboardMaxDaysAhead());
                    s_log.InfoFormat(StringTable.Text085(), m_settings.GetClipboardMaxDaysDuration());
                }

                // The date format is logged only for print and email, the two outputs that receive
                // it.
                if (m_settings.GetPrintingAllowed() || m_settings.GetEmailingAllowed())
                {
                    // date format
                    s_log.InfoFormat(StringTable.Text091(), m_settings.GetDateFormat());
                }

                // This is only a warning: start goes on with no output enabled, and every code
                // request is then answered with Forbidden.
                if (!m_settings.GetPrintingAllowed() && !m_settings.GetEmailingAllowed() && !m_settings.GetClipboardAllowed())
                {
                    s_log.WarnFormat(StringTable.Text092());
                }

                s_log.InfoFormat(StringTable.Text093());
                m_pageStore = new B.PageStore();
                m_codes = new List<string>();
                // Resolved by name once here; every visitor added later goes into this department.
                m_departmentId = m_visitorService.FindDepartmentId(m_settings.GetVisitorDepartment());
                s_log.DebugFormat(StringTable.Text094(), m_departmentId);
                string visitorAccessLevelName = m_visitorService.GetAccessLevelName(m_settings.GetVisitorAccessLevelId());
                s_log.DebugFormat(StringTable.Text095(), visitorAccessLevelName);

                // Handlers are assigned before Start, so no request can arrive before its callback
                // is set.
                m_server = new WebApiServer(m_settings.GetClientPort(), m_settings.GetClientSecret(), m_settings.a(1));
                m_server.OnInitialize = HandleInitialize;
                m_server.OnBaseDataQuery = HandleCodeQuery;
                m_server.OnEmail = HandleEmail;
                m_server.OnBaseData = HandlePrint;
                m_server.Start();

                s_log.DebugFormat(StringTable.Text096(), FlushIntervalMs);
                // Fires every hour and only raises a flag; the worker thread does the purge.
                m_scheduler.CreateRepeatingTask(FlushIntervalMs, OnFlushTimer, null);

                // Cleanup is scheduled only if single-use access or a validity duration needs
                // checking. The interval setting is in seconds and is multiplied by 1000, e.g. 30
                // gives 30000 ms.
                if (m_settings.GetLimitedAccessEnabled() || m_validityDuration > 0)
                {
                    m_logActiveVisitors = m_settings.a(2);
                    s_log.DebugFormat(StringTable.Text097(), m_settings.GetLimitedAccessCheckInterval());
                    m_scheduler.CreateRepeatingTask(m_settings.GetLimitedAccessCheckInterval() * 1000, OnCleanupTimer, null);
                }

                s_log.DebugFormat(StringTable.Text098(), 1000);

                // The worker starts last, so every object its jobs use exists before it first
                // polls the flags.
                m_workerThread = new System.Threading.Thread(WorkerLoop);
                m_workerThread.Start();
            }
            catch (Exception e)
            {
                CertificateTools.Mailer.SendHtmlTo(StringTable.Text099(), StringTable.Text100() + e.Message);
                s_log.Fatal(StringTable.Text099(), e);
                throw e; // throw e to stop server start
            }

            s_log.Debug(StringTable.Text101());
        }


        /// <summary>
        /// Sets the stop flag before stopping the server. The worker sees the flag after its
        /// current one-second sleep and any job in progress, and the thread is not joined. Errors
        /// from stopping the server are logged, not rethrown.
        /// </summary>
        protected override void CustomStop()
        {
            s_log.Debug(StringTable.Text102());
            try
            {
                m_stopRequested = true;
                if (m_server != null) m_server.Stop();
            }
            catch (Exception ex)
            {
                s_log.Error(StringTable.Text103() + ex.Message);
            }
            s_log.Debug(StringTable.Text104());
        }

        /// <summary>
        /// Generates a code, adds a visitor with it and returns the code. The period supplies the
        /// creation time, start and end, and duration and email are passed on unchanged. Throws
        /// with the connection's error text if the add returns a negative result or the code is
        /// empty.
        /// </summary>
        private string RegisterPinVisitor(Period p, int accessLevelId, int duration = 0, string email = null)
        {
            string code = StringTable.Text010();
            int result = -1;

            // Generation and insertion share the lock, so two concurrent requests cannot both take
            // a code before either is stored.
            lock(m_syncRoot)
            {
                code = m_visitorService.GenerateUniqueCode();
                s_log.DebugFormat(StringTable.Text105(), code);

                result = m_visitorService.AddVisitorWithNumber(p.CreationDateTime, code, m_departmentId, accessLevelId, p.StartDate, p.EndDate, duration, email);
            }

            if (result < 0 || string.IsNullOrEmpty(code))
            {
                throw new Exception(StringTable.Text106() + m_net2XS.BuildErrorMessage());
            }

            s_log.DebugFormat(StringTable.Text107(), result, code);
            return code;
        }

        /// <summary>
        /// Card variant of RegisterPinVisitor: it draws a random number from the configured range
        /// and adds a visitor holding a card of the configured type with that number. A negative
        /// result or a key of 0 or less throws.
        /// </summary>
        private int RegisterCardVisitor(Period p, int accessLevelId, int duration = 0, string email = null)
        {
            int key = 0;
            int result = -1;

            lock (m_syncRoot)
            {
                // The range bounds are read from settings on every call rather than cached at
                // start.
                key = m_visitorService.GenerateRandomInRange(m_settings.GetCodeRangeBegin(), m_settings.GetCodeRangeEnd());
                s_log.DebugFormat(StringTable.Text108(), key);

                result = m_visitorService.AddVisitorWithCard(p.CreationDateTime, key, m_settings.GetVisitorCardType(), m_departmentId, accessLevelId, p.StartDate, p.EndDate, duration, email);
            }

            if (result < 0 || key <= 0)
            {
                throw new Exception(StringTable.Text106() + m_net2XS.BuildErrorMessage());
            }

            s_log.DebugFormat(StringTable.Text109(), result, key);
            return key;
        }

        /// <summary>
        /// Fills the client's initialise reply with the lists and flag prepared at start; the lists
        /// are assigned by reference, not copied. A missing version or data object throws instead
        /// of replying.
        /// </summary>
        private void HandleInitialize(object sender, ClientVersion version, InitializeDataType data)
        {
            if (version != null && data != null)
            {
                s_log.DebugFormat(StringTable.Text110(), version);

                // set settings
                data.AccessLevels = m_accessLevels;
                data.ValidityDurations = m_validityDurations;
                data.PeriodSelection = m_periodSelection;
            }
            else
            {
                throw new Exception(StringTable.Text111());
            }
        }

        /// <summary>
        /// Clipboard path: checks that this output is allowed and that the request is within the
        /// day limits, then resolves the level, duration and period and registers a visitor. It
        /// returns a text made of a prefix plus either the PIN or a base64 PNG barcode of the card
        /// number.
        /// </summary>
        private string HandleCodeQuery(object sender, BaseDataType data)
        {
            LogRequest(StringTable.Text112(), data);

            if (!m_settings.GetClipboardAllowed())
            {
                throw new HttpStatusException(HttpStatusCode.Forbidden, StringTable.Text113());
            }

            // validate request params
            if ((data.StartDate - DateTime.Today).Value.TotalDays > m_settings.GetClipboardMaxDaysAhead())
            {
                // start too far ahead
                throw new HttpStatusException(
                    HttpStatusCode.Forbidden,
                    StringTable.Text114());
            }
            // Both limits compare fractional days. With a 7-day limit, a start 8 days ahead is
            // refused and exactly 7 is accepted; a span of End minus Start above the maximum
            // duration is refused the same way.
            if ((data.EndDate - data.StartDate).Value.TotalDays > m_settings.GetClipboardMaxDaysDuration())
            {
                // period too long
                throw new HttpStatusException(
                    HttpStatusCode.Forbidden,
                    StringTable.Text115());
            }
            // Order matters: the duration depends on whether the period is for today only, and
            // ExtendPeriod uses that duration, so the duration is resolved before extending.
            Period p = new Period(data.StartDate, data.EndDate);
            int accessLevelId = ResolveAccessLevelId(data.AccessLevelId);
            int duration = ResolveValidityDuration(data.ValidityDuration, p.IsOriginallyForTodayOnly);
            ExtendPeriod(p, duration);

            string result;
            if (m_settings.GetCodeUsePin())
            {
                string code = this.RegisterPinVisitor(p,
                    accessLevelId, 
                    duration);

                result = StringTable.Text116() + code;
            }
            else
            {
                // card number as barcode image
                int key = this.RegisterCardVisitor(p,
                    accessLevelId, 
                    duration);
                // The card number is drawn as a Code128 barcode of its decimal digits, saved as
                // PNG into memory and base64-encoded so it fits in the text result.
                System.Drawing.Image rawImage = QR.Helper.BarcodeHelper.GetFactory(CoreFiles.BarcodeSymbology.Code128).Draw(key.ToString(), 0);
                using (MemoryStream ms = new MemoryStream())
                {
                    rawImage.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    byte[] buf = ms.ToArray();

                    result = StringTable.Text117() + System.Convert.ToBase64String(buf);
                }
            }

            return result;
        }

        /// <summary>
        /// Email path: runs the same checks as the clipboard path but with the emailing limits. It
        /// then registers the visitor with the recipient address and mails the PIN or card number
        /// together with the visit window.
        /// </summary>
        private void HandleEmail(object sender, EmailDataType data)
        {
            LogRequest(StringTable.Text118(), data);

            if (!m_settings.GetEmailingAllowed())
            {
                throw new HttpStatusException(HttpStatusCode.Forbidden, StringTable.Text119());
            }

            // validate request params
            if ((data.StartDate - DateTime.Today).Value.TotalDays > m_settings.GetEmailingMaxDaysAhead())
            {
                // start too far ahead
                throw new HttpStatusException(
                    HttpStatusCode.Forbidden,
                    StringTable.Text120());
            }
            if ((data.EndDate - data.StartDate).Value.TotalDays > m_settings.GetEmailingMaxDaysDuration())
            {
                // period too long
                throw new HttpStatusException(
                    HttpStatusCode.Forbidden,
                    StringTable.Text121());
            }
            Period p = new Period(data.StartDate, data.EndDate);
            int accessLevelId = ResolveAccessLevelId(data.AccessLevelId);
            int duration = ResolveValidityDuration(data.ValidityDuration, p.IsOriginallyForTodayOnly);
            ExtendPeriod(p, duration);
            // The window defaults to the start date through one minute before the day after the
            // end date, e.g. an end date at 00:00 gives 23:59 that day. With a positive duration
            // it runs from the creation time for that many minutes, e.g. 14:00 and 90 gives 14:00
            // to 15:30.
            DateTime dt1 = p.StartDate;
            DateTime dt2 = p.EndDate.AddDays(1).AddMinutes(-1);
            if (duration > 0) // get specified range from creation time
            {
                dt1 = p.CreationDateTime;
                dt2 = dt1.AddMinutes(duration);
            }

            if (m_settings.GetCodeUsePin())
            {
                string code = RegisterPinVisitor(p, accessLevelId, duration, data.RecipientEmail);
                // The last argument tells the mail whether the window is minute-based rather than
                // whole days.
                SendPinEmail(code, data.RecipientEmail, dt1, dt2, (duration > 0));
            }
            else
            {
                int key = RegisterCardVisitor(p, accessLevelId, duration, data.RecipientEmail);
                SendCardEmail(key, data.RecipientEmail, dt1, dt2, (duration > 0));
            }
        }

        /// <summary>
        /// Print path: checks that printing is allowed, builds the period, resolves the level and
        /// duration, registers a visitor and prints a badge. Unlike the clipboard and email paths,
        /// it applies no day-ahead or duration limits.
        /// </summary>
        private void HandlePrint(object sender, BaseDataType data)
        {
            LogRequest(StringTable.Text122(), data);

            if (!m_settings.GetPrintingAllowed())
            {
                // printer unsupported
                throw new HttpStatusException(
                    HttpStatusCode.Forbidden,
                    StringTable.Text123());
            }

            // validate request params
            Period p = data != null ? new Period(data.StartDate, data.EndDate) : new Period(null, null);
            int accessLevelId = ResolveAccessLevelId(data.AccessLevelId);
            int duration = ResolveValidityDuration(data.ValidityDuration, p.IsOriginallyForTodayOnly);
            ExtendPeriod(p, duration);
            // Uses the same window rule as the email path.
            DateTime dt1 = p.StartDate;
            DateTime dt2 = p.EndDate.AddDays(1).AddMinutes(-1);
            if(duration > 0) // get specified range from creation time
            {
                dt1 = p.CreationDateTime;
                dt2 = dt1.AddMinutes(duration);
            }

            if (m_settings.GetCodeUsePin())
            {
                string code = RegisterPinVisitor(p, accessLevelId, duration);
                PrintBadge(code, true, dt1, dt2, (duration > 0));
            }
            else
            {
                int key = RegisterCardVisitor(p, accessLevelId, duration);
                // The card key is formatted with a format string from the table before printing;
                // PIN codes are printed exactly as returned.
                PrintBadge(key.ToString(StringTable.Text027()), false, dt1, dt2, (duration > 0));
            }
        }

        /// <summary>
        /// Checks that the key is between 1 and 99999999, that a sender exists and that both window
        /// ends are set, then sends. A false return and any error inside the send are both rethrown
        /// as one exception with a prefixed message.
        /// </summary>
        private void SendCardEmail(int key, string destination, DateTime? eventStart, DateTime? eventEnd, bool isPeriod)
        {
            if (key <= 0 || key > 99999999)
            {
                throw new Exception(StringTable.Text124());
            }

            if (m_emailSender == null)
            {
                throw new Exception(StringTable.Text125());
            }

            if (eventStart == null || eventEnd == null)
            {
                throw new Exception(StringTable.Text126());
            }

            try
            {
                s_log.Debug(StringTable.Text127());
                if (!m_emailSender.SendVisitorCardEmail(key, destination, (DateTime)eventStart, (DateTime)eventEnd, isPeriod))
                {
                    throw new Exception(StringTable.Text128());
                }
            }
            catch (Exception e)
            {
                throw new Exception(StringTable.Text129() + e.Message);
            }
        }

        /// <summary>
        /// PIN variant of SendCardEmail: it has no key range check and uses the basic email send.
        /// </summary>
        private void SendPinEmail(string key, string destination, DateTime? eventStart, DateTime? eventEnd, bool isPeriod)
        {
            if (m_emailSender == null)
            {
                throw new Exception(StringTable.Text125());
            }

            if (eventStart == null || eventEnd == null)
            {
                throw new Exception(StringTable.Text126());
            }

            try
            {
                s_log.Debug(StringTable.Text127());
                if (!m_emailSender.SendBasicEmail(key, destination, (DateTime)eventStart, (DateTime)eventEnd, isPeriod))
                {
                    throw new Exception(StringTable.Text128());
                }
            }
            catch (Exception e)
            {
                throw new Exception(StringTable.Text129() + e.Message);
            }
        }

        /// <summary>
        /// Builds page settings from the configured printer, paper, margins and orientation and
        /// creates the badge document while impersonating the configured printer user. The
        /// impersonation ends when the using block disposes it. With the printer disabled, the
        /// badge is built but only a warning is logged. Any failure is rethrown with a prefix.
        /// </summary>
        private void PrintBadge(string key, bool isPin, DateTime eventStart, DateTime eventEnd, bool isPeriod)
        {
            try
            {
                string userName = m_settings.GetPrinterUserName();
                string password = m_settings.GetPrinterUserPassword();
                string domain = m_settings.GetPrinterUserDomain();
                s_log.DebugFormat(StringTable.Text130(), userName, domain);
                using (new App.Admin.UserImpersonation(userName, domain, password))
                {
                    BadgePrinter pd = new BadgePrinter(
                        App.Admin.PrinterPaper.CreatePageSettings(
                            m_settings.GetPrinterName(),
                            m_settings.GetPrinterPaperName(),
                            m_settings.GetPrinterMarginLeft(),
                            m_settings.GetPrinterMarginRight(),
                            m_settings.GetPrinterMarginTop(),
                            m_settings.GetPrinterMarginBottom(),
                            m_settings.GetPrinterLandscape()
                            ),
                        key,
                        isPin,
                        m_settings.GetPrinterFont(),
                        m_settings.GetPrinterText(),
                        m_settings.GetPrinterCodeScale(),
                        eventStart,
                        eventEnd,
                        isPeriod, 
                        m_settings.GetDateFormat()
                        );
                    if (m_settings.GetPrinterDisabled())
                    {
                        // DONT PRINT
                        s_log.Warn(StringTable.Text131());
                    }
                    else
                    {
                        s_log.Debug(StringTable.Text132());
                        pd.CreateDocument().Print();
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(StringTable.Text133() + e.Message);
            }
        }

        /// <summary>
        /// Polls once a second until stop is requested. Cleanup is checked first, so when both
        /// flags are set the flush waits for a later pass. Each job clears its own flag in finally,
        /// so a failed run is not retried until its timer fires again.
        /// </summary>
        private void WorkerLoop()
        {
            s_log.Debug(StringTable.Text134());
            try
            {
                while (!m_stopRequested)
                {
                    System.Threading.Thread.Sleep(1000);

                    if (m_cleanupRequested)
                    {
                        RevokeAgedOutVisitors();
                    }
                    else if (m_flushRequested)
                    {
                        PurgeExpiredVisitors();
                    }
                }
            }
            finally
            {
                s_log.Debug(StringTable.Text135());
            }
        }

        /// <summary>
        /// The timer callbacks only set flags, so the scheduler thread does none of the database
        /// work itself.
        /// </summary>
        private void OnFlushTimer(object state)
        {
            m_flushRequested = true;
        }

        private void OnCleanupTimer(object state)
        {
            m_cleanupRequested = true;
        }

        /// <summary>
        /// Fetches the expired user ids and purges each one, logging any id that fails and going on
        /// with the rest. If the connection cannot be made, the run ends quietly and the flag is
        /// still cleared, so the next attempt waits for the next hourly tick.
        /// </summary>
        private void PurgeExpiredVisitors()
        {
            try
            {
                if (!m_net2XS.TryConnect())
                {
                    return;
                }

                List<int> userIds = m_visitorService.GetExpiredUserIds();
                if (userIds.Count > 0)
                {
                    s_log.DebugFormat(StringTable.Text136(), userIds.Count);

                    foreach (int userId in userIds)
                    {
                        if (!m_visitorService.PurgeUser(userId))
                        {
                            s_log.ErrorFormat(StringTable.Text137(), userId);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                s_log.Error(StringTable.Text138() + e.Message);
            }
            finally
            {
                s_log.Debug(StringTable.Text139());
                m_flushRequested = false;
            }
        }    
    
        /// <summary>
        /// True for two values of the licence type. This one check decides the access-level choice,
        /// the duration choice and the argument passed to GetActiveVisitors.
        /// </summary>
        private bool HasExtendedLicence()
        {
            return m_licenceType == LicenceType.Paused || m_licenceType == LicenceType.Stopped;
        }
    
        /// <summary>
        /// Returns the name for the id, or a fixed fallback text when the dictionary is null or
        /// lacks the id, so logging never throws on an unknown id.
        /// </summary>
        private string GetAccessLevelName(Dictionary<int, string> accessLevels, int id)
        {
            if (accessLevels != null && accessLevels.ContainsKey(id))
            {
                return accessLevels[id];
            }
            return StringTable.Text148();
        }

        /// <summary>
        /// Builds one debug line from the action text plus only the fields the request actually
        /// has. The recipient is added only for email requests with a non-empty address.
        /// </summary>
        private void LogRequest(string action, BaseDataType data)
        {
            StringBuilder sb = new StringBuilder(action).Append(StringTable.Text149());
            if (data != null)
            {
                if (data.StartDate.HasValue && data.EndDate.HasValue)
                {
                    sb.Append(string.Format(StringTable.Text150(), data.StartDate, data.EndDate));
                }
                if (data.AccessLevelId.HasValue)
                {
                    sb.Append(string.Format(StringTable.Text151(), data.AccessLevelId.Value));
                }
                if (data.ValidityDuration.HasValue)
                {
                    sb.Append(string.Format(StringTable.Text152(), data.ValidityDuration.Value));
                }
                EmailDataType email = data as EmailDataType;
                if (email != null && !string.IsNullOrEmpty(email.RecipientEmail))
                {
                    sb.Append(string.Format(StringTable.Text153(), email.RecipientEmail));
                }
            }
            s_log.Debug(sb.ToString());
        }

        /// <summary>
        /// Returns the requested level only when the extended licence applies and the id is in the
        /// offered list; otherwise it returns the default. E.g. default 5 with list {3, 7}: request
        /// 7 gives 7, request 9 gives 5 with a warning, and no request gives 5 with no warning.
        /// </summary>
        private int ResolveAccessLevelId(int? requested)
        {
            int result = m_defaultAccessLevelId;
            if (HasExtendedLicence() && requested.HasValue && m_accessLevels != null && m_accessLevels.Count > 0)
            {
                foreach (NameIdItem item in m_accessLevels)
                {
                    if (item.Id == requested.Value)
                    {
                        return requested.Value;
                    }
                }
                s_log.WarnFormat(StringTable.Text154(), requested, result);
            }
            return result;
        }

        /// <summary>
        /// Returns -1 for a period not limited to today, or when the matching offered item has Id
        /// 0. Returns 0 when the period is today-only but the default is outside 1 to 1440;
        /// otherwise returns minutes. E.g. default 120 with items 30 and 0 offered: request 30
        /// gives 30, request 0 gives -1, and request 45 gives 120 with a warning.
        /// </summary>
        private int ResolveValidityDuration(int? requested, bool todayOnly)
        {
            int result = 0;
            if (todayOnly)
            {
                if (m_validityDuration > 0 && m_validityDuration <= 1440)
                {
                    result = m_validityDuration;
                    if (HasExtendedLicence() && requested.HasValue && m_validityDurations != null && m_validityDurations.Count > 0)
                    {
                        foreach (NameIdItem item in m_validityDurations)
                        {
                            // The item must match the request and lie between 0 and 1440 minutes,
                            // one full day.
                            if (item.Id == requested.Value && item.Id >= 0 && item.Id <= 1440)
                            {
                                if (item.Id == 0)
                                {
                                    return -1;
                                }
                                return requested.Value;
                            }
                        }
                        s_log.WarnFormat(StringTable.Text155(), requested, result);
                    }
                }
            }
            else
            {
                result = -1;
            }
            return result;
        }
    
        /// <summary>
        /// Decides for each active visitor whether it is aged out and, if so, updates that user;
        /// failures are logged per user and the loop goes on. Single-use mode ages out anyone with
        /// a recorded access. Otherwise the visitor's own duration applies, or the default when it
        /// is 0 or over 1440. E.g. default 60, visitor 30, age 45: aged out; visitor -1: never aged
        /// out by time.
        /// </summary>
        private void RevokeAgedOutVisitors()
        {
            try
            {
                if (!m_net2XS.TryConnect())
                {
                    return;
                }

                // The licence flag is passed on as it is; what it changes is decided inside
                // GetActiveVisitors.
                List<ActiveVisitor> visitors = m_visitorService.GetActiveVisitors(HasExtendedLicence());
                if (m_logActiveVisitors)
                {
                    s_log.DebugFormat(StringTable.Text140(), visitors.Count);
                }
                foreach (ActiveVisitor active in visitors)
                {
                    bool agedout = false;
                    if (m_limitedAccessEnabled)
                    {
                        if (active.LastAccessTime != null) // visitor has already used the access
                        {
                            agedout = true;
                            s_log.DebugFormat(StringTable.Text141(), active.UserID);
                        }
                    }
                    if (!agedout && m_validityDuration > 0)
                    {
                        int dur = active.ValidityDuration;
                        if (dur == 0  || dur > 1440)
                        {
                            dur = m_validityDuration;
                        }
                        if (dur > 0 && active.AgeMin > dur)
                        {
                            agedout = true;
                            s_log.DebugFormat(StringTable.Text142(), active.UserID, m_validityDuration);
                        }
                    }
                    if (agedout)
                    {
                        if (!m_visitorService.UpdateUser(active.UserID))
                        {
                            s_log.ErrorFormat(StringTable.Text143(), active.UserID, m_visitorService.BuildErrorMessage());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                s_log.Error(StringTable.Text144() + e.Message);
            }
            finally
            {
                // Cleared even after an exception or a failed connect, so the worker does not
                // rerun the job every second.
                m_cleanupRequested = false;
            }
        }

        /// <summary>
        /// Applies only to today-only periods with a positive duration: if creation time plus the
        /// minutes falls on a later calendar date than EndDate, EndDate moves to that date at
        /// midnight. E.g. created 22:30 with 120 minutes gives 00:30 the next day, so EndDate
        /// becomes the next day; created 10:00 with 120 minutes leaves it unchanged. A null period
        /// throws.
        /// </summary>
        private void ExtendPeriod(Period p, int minutes)  // if today only selection, then entry is valid for the given minutes only
        {
            if (p == null)
            {
                throw new Exception(StringTable.Text145());
            }

            if (minutes > 0 && p.IsOriginallyForTodayOnly)
            {
                s_log.DebugFormat(StringTable.Text146(), minutes);
                DateTime dt = p.CreationDateTime.AddMinutes(minutes);
                DateTime dtTo = new DateTime(dt.Year, dt.Month, dt.Day);
                if (dtTo > p.EndDate)
                {
                    p.EndDate = dtTo;
                    s_log.DebugFormat(StringTable.Text147(), p.EndDate, minutes);
                }
            }
        }
    }
}

namespace Net2ExpoServer.HTTP
{
    /// <summary>
    /// Request body for clipboard and print requests and the base of the email request. Every field
    /// is nullable, and LogRequest adds only the fields that are present.
    /// </summary>
    public class BaseDataType
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? AccessLevelId { get; set; }
        public int? ValidityDuration { get; set; } // 0: until end date, min.
    }

    /// <summary>
    /// Adds the recipient, which is stored with the registered visitor and used as the send
    /// destination.
    /// </summary>
    public class EmailDataType:BaseDataType
    {
        public string RecipientEmail { get; set; }
    }
}

namespace App.Visitors
{
    /// <summary>
    /// Holds a numeric code and a label through paired get and set methods instead of properties;
    /// ToString formats the label and code with a template from the string table.
    /// </summary>
    public class AccessBadge
    {
        private int m_code;
        private string m_label;

        public int Code()
        {
            return m_code;
        }

        public void Code(int value)
        {
            m_code = value;
        }

        public string Label()
        {
            return m_label;
        }

        public void Label(string value)
        {
            m_label = value;
        }

        public AccessBadge(int code, string label)
        {
            Code(code);
            Label(label);
        }
        
        public override string ToString()
        {
            return  string.Format(StringTable.Text157(),
                Label(), Code());
        }
    }

    /// <summary>
    /// Carries an HTTP status code along with the message; the request handlers throw it with
    /// Forbidden when an output is not allowed or a day limit is exceeded.
    /// </summary>
    public class HttpStatusException : System.Exception
    {
        private HttpStatusCode m_statusCode;

        public HttpStatusCode StatusCode()
        {
            return m_statusCode;
        }

        public HttpStatusException(HttpStatusCode httpCode, string message) : base(message)
        {
            this.m_statusCode = httpCode;
        }
    }

    /// <summary>
    /// Adds no state; the second argument becomes the message of the base exception.
    /// </summary>
    public class HttpStatusDetailException : HttpStatusException
    {
        public HttpStatusDetailException(HttpStatusCode httpCode, string showText) : base(httpCode, showText)
        {
        }
    }
}

namespace Net2ExpoServer.HTTP
{
    /// <summary>
    /// Reply body for initialise requests, filled by HandleInitialize from the values built in
    /// CustomStart.
    /// </summary>
    public class InitializeDataType
    {
        public List<NameIdItem> AccessLevels { get; set; }
        public List<NameIdItem> ValidityDurations { get; set; }
        public bool PeriodSelection { get; set; }
    }
}
