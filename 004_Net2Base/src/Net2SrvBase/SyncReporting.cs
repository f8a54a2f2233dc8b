using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using CertificateTools;
using log4net;

namespace a
{
    // Levels of the run log (the Azure sync calls it LogSeverity)
    public enum LogLevel
    {
        Detailed,
        Normal,
        Debug,
        Info,
        Success,
        Warning,
        Error,
        T1 = Normal,
        T2 = Detailed
    }

    // Errors, warnings, changes and status of a sync service (the Azure sync calls it DiagnosticLog): logged, and what
    // the report options select is mailed: status messages at once, the rest collected and sent as one report by Flush.
    public static class ErrorReporter
    {
        private static readonly ILog Log = LogManager.GetLogger("Report");
        private static readonly List<string> s_report = new List<string>();
        private static bool s_errors, s_warnings, s_status, s_changes, s_summary;
        private static string s_address;   // "" (configured, no address) mails nothing; null: not configured
        private static int s_maxLines = int.MaxValue, s_minutesBetweenReports;

        public static void SetOptionOne(bool reportErrors) { s_errors = reportErrors; }
        public static void SetOptionTwo(bool reportWarnings) { s_warnings = reportWarnings; }
        public static void SetOptionThree(bool reportStatus) { s_status = reportStatus; }
        public static void SetOptionFour(bool reportChanges) { s_changes = reportChanges; }
        public static void SetOptionFive(bool reportSummary) { s_summary = reportSummary; }
        public static void B(bool reportErrors) { s_errors = reportErrors; }
        public static void A(bool reportWarnings) { s_warnings = reportWarnings; }
        public static void a(bool reportChanges) { s_changes = reportChanges; }
        public static void C(bool reportStatus) { s_status = reportStatus; }
        public static void b(bool reportSummary) { s_summary = reportSummary; }

        public static void Configure(string address, int reportMinute) { s_address = address; }

        public static void A(int maxLines, int minutesBetweenReports)
        {
            s_maxLines = maxLines;
            s_minutesBetweenReports = minutesBetweenReports;
        }

        public static void Warn(string format, params object[] args) { Add(s_warnings, "Warning: ", Text(format, args)); Log.Warn(Text(format, args)); }
        public static void Error(string format, params object[] args) { Add(s_errors, "Error: ", Text(format, args)); Log.Error(Text(format, args)); }
        public static void Info(string format, params object[] args) { Add(s_changes, "Change: ", Text(format, args)); Log.Info(Text(format, args)); }

        public static void ReportWarning(string message) { Warn(message); }
        public static void ReportWarning(string format, object[] args) { Warn(format, args); }
        public static void ReportError(string message) { Error(message); }
        public static void A(string format, params object[] args) { Warn(format, args); }
        public static void B(string format, params object[] args) { Error(format, args); }
        public static void a(string format, params object[] args) { Info(format, args); }
        public static void WriteStringToTraceAndMessageBox(string format, params object[] args) { Warn(format, args); }
        public static void A(string message, LogLevel level) { AppLog.Write(message, level); }

        public static void HandledWarning(string message, LogLevel severity = LogLevel.Warning)
        {
            if (severity == LogLevel.Error)
            {
                Error(message);
            }
            else
            {
                Warn(message);
            }
        }

        // A status message, mailed at once under its own subject
        public static void ReportStatus(string message, string subject)
        {
            Log.Error(subject + ": " + message);
            if (s_status && s_address != "")
            {
                Mailer.SendHtmlTo(subject, WebUtility.HtmlEncode(message));
            }
        }

        public static void A(string message, string subject) { ReportStatus(message, subject); }

        // Mails the collected report lines, if any
        public static void Flush()
        {
            List<string> lines;
            lock (s_report)
            {
                lines = s_report.Take(s_maxLines).ToList();
                s_report.Clear();
            }
            if (lines.Count > 0 && s_address != "" && (s_errors || s_warnings || s_changes || s_summary))
            {
                Mailer.SendHtmlThrottled(s_minutesBetweenReports, string.Join("<br/>", lines.Select(WebUtility.HtmlEncode)));
            }
        }

        public static void d() { Flush(); }

        private static string Text(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }

        private static void Add(bool selected, string kind, string text)
        {
            if (selected)
            {
                lock (s_report)
                {
                    s_report.Add(kind + text);
                }
            }
        }
    }

    // The log of the sync runs (the Azure sync calls it MessageLogger)
    public static class AppLog
    {
        private static readonly ILog m_logger = LogManager.GetLogger("SyncRun");
        private static int s_runsPerMarker = 1;
        private static int s_run;

        public static void Initialize(int runsPerMarker) { s_runsPerMarker = Math.Max(1, runsPerMarker); }

        // Start of a sync run: a marker line every few runs
        public static void StartRun()
        {
            if (s_run++ % s_runsPerMarker == 0)
            {
                m_logger.InfoFormat("---- Sync run {0} ----", s_run);
            }
        }

        public static void a() { StartRun(); }

        public static void Write(string message, LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Error: m_logger.Error(message); break;
                case LogLevel.Warning: m_logger.Warn(message); break;
                case LogLevel.Detailed:
                case LogLevel.Debug: m_logger.Debug(message); break;
                default: m_logger.Info(message); break;
            }
        }

        public static void A(string message, LogLevel level) { Write(message, level); }
        public static void Log(string message, LogLevel level) { Write(message, level); }
    }
}

namespace A
{
    // A licence limit reached: the run is retried, or the service stops when fatal
    public class LicenceLimitException : Exception
    {
        private readonly bool m_fatal;

        public LicenceLimitException(string message, bool fatal) : base(message) { m_fatal = fatal; }

        public bool IsFatal() { return m_fatal; }
    }

    // The Net2 controllers' or server's limit reached (e.g. on access levels)
    public class ControllerLimitException : Exception
    {
        private readonly bool m_fatal;

        public ControllerLimitException(string message, bool fatal) : base(message) { m_fatal = fatal; }

        public bool IsFatal() { return m_fatal; }
    }
}
