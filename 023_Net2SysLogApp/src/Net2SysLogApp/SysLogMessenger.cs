/*
 * Forwards new database events to a syslog server. Poll checks the connection, FetchEvents picks
 * the resume point (the saved last event ID, else a start time), and ProcessEvents sends each
 * event and saves the last ID to a file beside the assembly. Severity comes from the event's
 * flags; unclassified events are dropped or get nonClassSeverity. Configuration sits in static
 * fields set before CreateSender, so all instances share it.
 */
namespace Net2SyslogBridge
{
    using CertificateTools;
    using at;
    using B;
    using log4net;
    using Net2SysLog.DAOs;
    using SyslogNet.Client;
    using SyslogNet.Client.Serialization;
    using SyslogNet.Client.Transport;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    internal class SyslogForwarder
    {
        /// <summary>
        /// -1 means the resume point is unknown; FetchEvents then tries the saved file.
        /// </summary>
        private int lastEventId;
        private EventRepository repository;
        private ISyslogMessageSender sender;
        /// <summary>
        /// Set to syncStartTime the first time a time-based query runs and reused after, so
        /// repeated fallbacks query from the same moment.
        /// </summary>
        private DateTime? querySince;
        /// <summary>
        /// Keeps the disconnected warning to one per outage; a connected poll clears it.
        /// </summary>
        private bool disconnectWarned;
        private DateTime syncStartTime;
        private SyncGate syncGate;
        private ISyslogMessageSerializer serializer;

        private static readonly ILog log = LogManager.GetLogger(ResourceStrings.aj());
        public static Severity nonClassSeverity = (Severity)(-1);
        /// <summary>
        /// Event IDs already logged, so each unclassified event and each first message reaches the
        /// debug log once per process.
        /// </summary>
        private static HashSet<int> unclassifiedEventIds = new HashSet<int>();
        private static HashSet<int> loggedEventIds = new HashSet<int>();

        public const string NilValue = "-";
        public static readonly HashSet<char> SdReservedChars = new HashSet<char> { ' ', '=', ']', '"' };
        public static int logLevel;
        public static int syslogPort;
        public static string appName;
        public static bool useUdp;
        public static string syslogHost;
        public static bool useStructuredData;
        public static string sdName;
        public static string msgSeparator;

        /// <summary>
        /// Shared scratch space for SanitizeChars; its length covers the largest limit
        /// FormatMessage passes.
        /// </summary>
        private static char[] buffer = new char[255];

        public SyslogForwarder(EventRepository repository, DateTime startTime)
        {
            this.lastEventId = -1;
            this.syncStartTime = startTime;
            this.repository = repository;
            this.syncGate = new SyncGate();
        }
        public void CreateSender()
        {
            this.serializer = new SyslogRfc5424MessageSerializer();
            this.sender = useUdp
                ? new SyslogUdpSender(syslogHost, syslogPort)
                : (ISyslogMessageSender)new SyslogTcpSender(syslogHost, syslogPort, true);

            // Sets the default facility for every SyslogMessage in the process, not only this
            // sender's.
            SyslogMessage.DefaultFacility = Facility.LocalUse2;
        }
        private void ReportError(string message)
        {
            Mailer.SendHtmlTo(string.Format(ResourceStrings.R(), SyslogForwarder.appName), message);
        }
        /// <summary>
        /// Reads the file in the assembly's directory and parses the part after '=' on the first
        /// line that starts with the prefix and splits into exactly two parts. Example: such a line
        /// ending in 42 returns 42. A bad number, no matching line or an IO error gives -1; only IO
        /// errors are mailed, once per message.
        /// </summary>
        private int ReadLastEventId()
        {
            // Holds just the file name until the full path is built, so an early failure reports
            // the bare name.
            string path = ResourceStrings.T();
            try
            {
                string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                path = directoryName + Path.DirectorySeparatorChar + ResourceStrings.T();
                string[] lines = File.ReadAllLines(path);
                foreach (string line in lines)
                {
                    if (line.StartsWith(ResourceStrings.t()))
                    {
                        string[] parts = line.Split(new char[] { '=' });
                        if (parts.Length == 2)
                        {
                            try
                            {
                                int eventId = int.Parse(parts[1]);
                                log.DebugFormat(ResourceStrings.U(), eventId);
                                return eventId;
                            }
                            catch
                            {
                                log.WarnFormat(ResourceStrings.u(), path, parts[1]);
                                return -1;
                            }
                        }
                    }
                }
                log.WarnFormat(ResourceStrings.V(), path);
                return -1;
            }
            catch (Exception exception)
            {
                string message = string.Format(ResourceStrings.v(), path, exception.Message);
                log.Warn(message);
                if (!this.syncGate.AlreadyReported(message, ResourceStrings.W()))
                {
                    this.ReportError(message);
                }
                return -1;
            }
        }
        /// <summary>
        /// Overwrites the whole file with one formatted line; a write failure is logged and mailed
        /// through the gate, while the in-memory ID still advances.
        /// </summary>
        private void SaveLastEventId(int eventId)
        {
            try
            {
                string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string path = directoryName + Path.DirectorySeparatorChar + ResourceStrings.T();
                string contents = string.Format(ResourceStrings.w(), eventId);
                File.WriteAllText(path, contents);
                log.DebugFormat(ResourceStrings.X(), contents, path);
            }
            catch
            {
                string message = ResourceStrings.x();
                log.Warn(message);
                if (!this.syncGate.AlreadyReported(message, ResourceStrings.W()))
                {
                    this.ReportError(message);
                }
            }
        }
        /// <summary>
        /// Example: with no readable file, events since syncStartTime are queried; if events 10 to
        /// 12 return, 12 is set and saved and the next poll asks for events after 12. If nothing
        /// returns, lastEventId stays -1, so the next poll reads the file again.
        /// </summary>
        private List<EventsExDAO> FetchEvents()
        {
            if (this.lastEventId == -1)
            {
                this.lastEventId = this.ReadLastEventId();
                return this.lastEventId == -1 ? this.repository.GetEventsSince(this.querySince ?? (this.querySince = this.syncStartTime)) : this.repository.GetEventsAfter(this.lastEventId);
            }
            return this.repository.GetEventsAfter(this.lastEventId);
        }
        /// <summary>
        /// A null list means the query failed and is reported with the repository's last error; an
        /// empty list is only noted when logLevel has flag 1.
        /// </summary>
        private void ProcessEvents(List<EventsExDAO> events)
        {
            if ((events != null) && (events.Count > 0))
            {
                log.InfoFormat(ResourceStrings.Y(), events.Count);
                foreach (EventsExDAO dao in events)
                {
                    int eventID = dao.GetEventID();
                    this.SendEvent(dao);
                    // Advances even when BuildMessage dropped the event, so skipped events are not
                    // fetched again. If Send throws, the ID stays at the last event handled,
                    // nothing is saved, and the next poll resumes after that ID.
                    this.lastEventId = eventID;
                }
                this.SaveLastEventId(this.lastEventId);
            }
            else if (events == null)
            {
                string message = string.Format(ResourceStrings.y(), this.repository.GetLastError());
                log.ErrorFormat(message);
                if (!this.syncGate.AlreadyReported(message, ResourceStrings.W()))
                {
                    this.ReportError(message);
                }
            }
            else if (AcuClient.BitFlags.HasFlag(logLevel, 1))
            {
                log.DebugFormat(ResourceStrings.Z());
            }
        }
        private void SendEvent(EventsExDAO dao)
        {
            SyslogMessage message = BuildMessage(dao);
            if (message != null)
            {
                LogFirstMessage(dao, message);
                this.sender.Send(message, this.serializer);
            }
        }
        private static void LogFirstMessage(EventsExDAO dao, SyslogMessage message)
        {
            if (!loggedEventIds.Contains(dao.GetEventID()))
            {
                log.DebugFormat(ResourceStrings.z(), FormatMessage(message));
                loggedEventIds.Add(dao.GetEventID());
            }
        }
        /// <summary>
        /// Syslog priority: facility 18 with severity 4 gives 18 * 8 + 4 = 148.
        /// </summary>
        protected static int ComputePriority(Facility facility, Severity severity)
        {
            return (((int)facility) * 8) + ((int)severity);
        }
        /// <summary>
        /// Builds RFC 5424 style text for the debug log only; sending uses the serializer. Header
        /// fields are cut to 255, 48, 128 and 32 characters and filtered, and blank ones become the
        /// nil string.
        /// </summary>
        public static string FormatMessage(SyslogMessage message)
        {
            int priority = ComputePriority(message.Facility, message.Severity);
            string timestamp = message.DateTimeOffset.HasValue ? message.DateTimeOffset.Value.ToString(ResourceStrings.aB()) : null;
            StringBuilder builder = new StringBuilder();
            builder.Append(ResourceStrings.ab()).Append(priority).Append(ResourceStrings.aC());
            builder.Append(message.Version);
            builder.Append(ResourceStrings.ac()).Append(StringExtensions.TruncateOrDefault(timestamp, ResourceStrings.aD(), null));
            builder.Append(ResourceStrings.ac()).Append(StringExtensions.SanitizeChars(message.HostName, ResourceStrings.aD(), 0xff, buffer, false));
            builder.Append(ResourceStrings.ac()).Append(StringExtensions.SanitizeChars(message.AppName, ResourceStrings.aD(), 0x30, buffer, false));
            builder.Append(ResourceStrings.ac()).Append(StringExtensions.SanitizeChars(message.ProcId, ResourceStrings.aD(), 0x80, buffer, false));
            builder.Append(ResourceStrings.ac()).Append(StringExtensions.SanitizeChars(message.MsgId, ResourceStrings.aD(), 0x20, buffer, false));
            List<StructuredDataElement> list = (message.StructuredDataElements != null) ? message.StructuredDataElements.ToList<StructuredDataElement>() : null;
            if ((list != null) && list.Any<StructuredDataElement>())
            {
                foreach (StructuredDataElement element in list)
                {
                    builder.Append(ResourceStrings.ad()).Append(StringExtensions.SanitizeSdName(element.SdId, buffer));
                    foreach (KeyValuePair<string, string> pair in element.Parameters)
                    {
                        // Keys go through SanitizeSdName; each value goes through three
                        // replacements and is wrapped in ae(), and a null value is written as
                        // empty.
                        builder.Append(ResourceStrings.ac()).Append(StringExtensions.SanitizeSdName(pair.Key, buffer)).Append(ResourceStrings.aE()).Append(ResourceStrings.ae()).Append((pair.Value != null) ? pair.Value.Replace(ResourceStrings.aF(), ResourceStrings.af()).Replace(ResourceStrings.ae(), ResourceStrings.aG()).Replace(ResourceStrings.ag(), ResourceStrings.aH()) : string.Empty).Append(ResourceStrings.ae());
                    }
                    builder.Append(']');
                }
            }
            else
            {
                builder.Append(ResourceStrings.ac());
                builder.Append(ResourceStrings.aD());
            }
            if (!string.IsNullOrWhiteSpace(message.Message))
            {
                builder.Append(' ');
                // Puts the UTF-8 byte-order mark character before the message text.
                builder.Append(Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble()));
                builder.Append(message.Message);
            }
            return builder.ToString();
        }
        /// <summary>
        /// Returns null for an unclassified event when nonClassSeverity is also -1, so SendEvent
        /// sends nothing. With structured data the text is only the event ID and the fields travel
        /// in one element named sdName; otherwise the fields form the body. Process and message IDs
        /// are null.
        /// </summary>
        private static SyslogMessage BuildMessage(EventsExDAO dao)
        {
            Severity severity = GetSeverity(dao);
            if (severity == ((Severity)(-1)))
            {
                if (nonClassSeverity == ((Severity)(-1)))
                {
                    if (!unclassifiedEventIds.Contains(dao.GetEventID()))
                    {
                        log.DebugFormat(ResourceStrings.ah(), dao.ToString());
                        unclassifiedEventIds.Add(dao.GetEventID());
                    }
                    return null;
                }
                severity = nonClassSeverity;
            }
            if (useStructuredData)
            {
                StructuredDataElement element = BuildStructuredData(dao);
                string text = dao.GetEventID().ToString();
                log.DebugFormat(ResourceStrings.aI(), text);
                return new SyslogMessage(DateTimeOffset.Now, Facility.LocalUse2, severity, Environment.MachineName, appName, null, null, text, new StructuredDataElement[] { element });
            }
            string body = BuildText(dao);
            log.DebugFormat(ResourceStrings.ai(), dao.GetEventID());
            return new SyslogMessage(DateTimeOffset.Now, Facility.LocalUse2, severity, Environment.MachineName, appName, null, null, body, new StructuredDataElement[0]);
        }
        private static StructuredDataElement BuildStructuredData(EventsExDAO dao)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            // Values and FieldNames are matched by index; null or empty values are left out.
            for (int i = 0; i < dao.Values.Length; i++)
            {
                if (!string.IsNullOrEmpty(dao.Values[i]))
                {
                    parameters.Add(EventsExDAO.FieldNames[i], dao.Values[i]);
                }
            }
            return new StructuredDataElement(sdName, parameters);
        }
        private static string BuildText(EventsExDAO dao)
        {
            StringBuilder builder = new StringBuilder();
            bool fieldWritten = false;
            // Example: with values "5", "" and "x", the second is skipped and the separator goes
            // only between the first and third entries.
            for (int i = 0; i < dao.Values.Length; i++)
            {
                if (!string.IsNullOrEmpty(dao.Values[i]))
                {
                    if (fieldWritten)
                    {
                        builder.Append(msgSeparator);
                    }
                    else
                    {
                        fieldWritten = true;
                    }
                    // EscapeQuotes replaces occurrences of ae(), the same string that closes each
                    // field.
                    string value = EscapeQuotes(dao.Values[i]);
                    builder.Append(EventsExDAO.FieldNames[i]).Append(ResourceStrings.aJ()).Append(value).Append(ResourceStrings.ae());
                }
            }
            return builder.ToString();
        }
        private static string EscapeQuotes(string value)
        {
            return value?.Replace(ResourceStrings.ae(), ResourceStrings.aG());
        }
        /// <summary>
        /// The finally ends the gate cycle even when fetching or sending throws; the exception
        /// still reaches RunSync.
        /// </summary>
        public void Poll()
        {
            this.syncGate.BeginCycle();
            try
            {
                if (this.repository.IsConnected())
                {
                    List<EventsExDAO> daos = this.FetchEvents();
                    this.ProcessEvents(daos);
                    this.disconnectWarned = false;
                }
                else if (!this.disconnectWarned)
                {
                    log.Warn(ResourceStrings.aA());
                    this.disconnectWarned = true;
                }
            }
            finally
            {
                this.syncGate.EndCycle();
            }
        }
        /// <summary>
        /// Only the sender is disposed, and it is null if CreateSender never ran.
        /// </summary>
        public void Close()
        {
            if (this.sender != null)
            {
                this.sender.Dispose();
            }
            log.Info(ResourceStrings.aa());
        }
        /// <summary>
        /// Checks go from Alert down and the first match wins, so an event flagged both alert and
        /// warning is sent as Alert; Notice is tested after Informational, and no flag gives the -1
        /// sentinel.
        /// </summary>
        private static Severity GetSeverity(EventsExDAO dao)
        {
            if (dao.IsAlert())
            {
                return Severity.Alert;
            }
            if (dao.IsCritical())
            {
                return Severity.Critical;
            }
            if (dao.IsError())
            {
                return Severity.Error;
            }
            if (dao.IsWarning())
            {
                return Severity.Warning;
            }
            if (dao.IsInformational())
            {
                return Severity.Informational;
            }
            if (dao.IsNotice())
            {
                return Severity.Notice;
            }
            return (!dao.IsDebug()) ? ((Severity)(-1)) : Severity.Debug;
        }
    }
}
