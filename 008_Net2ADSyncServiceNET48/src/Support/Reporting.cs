using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using CertificateTools;
using log4net;

namespace a
{
    public enum LogLevel
    {
        Detailed,
        Normal,
        Debug,
        Info,
        T1 = Normal,
        T2 = Detailed
    }

    // Errors, warnings and changes of the sync: logged, and what the report options select is mailed to the report
    // address: status messages at once, the rest collected and sent as one report by Flush.
    public static class ErrorReporter
    {
        private static readonly ILog Log = LogManager.GetLogger("ErrorReporter");
        private static readonly List<string> s_report = new List<string>();
        private static bool s_errors, s_warnings, s_status, s_changes, s_allChanges;
        private static string s_address;
        private static int s_reportMinute;

        public static void SetOptionOne(bool reportErrors) { s_errors = reportErrors; }
        public static void SetOptionTwo(bool reportWarnings) { s_warnings = reportWarnings; }
        public static void SetOptionThree(bool reportStatus) { s_status = reportStatus; }
        public static void SetOptionFour(bool reportChanges) { s_changes = reportChanges; }
        public static void SetOptionFive(bool reportAllChanges) { s_allChanges = reportAllChanges; }

        public static void Configure(string address, int reportMinute)
        {
            s_address = address;
            s_reportMinute = reportMinute;
        }

        public static void ReportWarning(string message) { Warn(message); }
        public static void ReportWarning(string format, object[] args) { Warn(format, args); }
        public static void ReportError(string message) { Error(message); }

        public static void Warn(string format, params object[] args) { Add(s_warnings, "Warning: ", Text(format, args)); Log.Warn(Text(format, args)); }
        public static void Error(string format, params object[] args) { Add(s_errors, "Error: ", Text(format, args)); Log.Error(Text(format, args)); }
        public static void Info(string format, params object[] args) { Add(s_changes || s_allChanges, "", Text(format, args)); Log.Info(Text(format, args)); }

        public static void A(string format, params object[] args) { Warn(format, args); }
        public static void A(string message, a.LogLevel level) { AppLog.Write(message, level); }
        public static void B(string format, params object[] args) { Error(format, args); }

        // A status message, mailed at once under its own subject
        public static void ReportStatus(string message, string subject)
        {
            Log.Warn(subject + ": " + message);
            if (s_status && !string.IsNullOrEmpty(s_address))
            {
                Mailer.SendHtmlTo(subject, WebUtility.HtmlEncode(message));
            }
        }

        // Mails the collected report lines, if any
        public static void Flush()
        {
            List<string> lines;
            lock (s_report)
            {
                lines = s_report.ToList();
                s_report.Clear();
            }
            if (lines.Count > 0 && !string.IsNullOrEmpty(s_address))
            {
                Mailer.SendHtml(string.Join("<br/>", lines.Select(WebUtility.HtmlEncode)));
            }
        }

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

    // The log of the sync runs
    public static class AppLog
    {
        private static readonly ILog Log = LogManager.GetLogger("SyncRun");
        private static int s_runsPerMarker = 1;
        private static int s_run;

        public static void Initialize(int runsPerMarker) { s_runsPerMarker = Math.Max(1, runsPerMarker); }

        public static void StartRun()
        {
            if (s_run++ % s_runsPerMarker == 0)
            {
                Log.InfoFormat("---- sync run {0} ----", s_run);
            }
        }

        public static void Write(string message, LogLevel level)
        {
            if (level == LogLevel.Detailed || level == LogLevel.Debug)
            {
                Log.Debug(message);
            }
            else
            {
                Log.Info(message);
            }
        }

        public static void A(string message, LogLevel level) { Write(message, level); }
    }

    // A sync step failed: the run goes on or is retried
    public class SyncException : Exception
    {
        public SyncException(string message) : base(message)
        {
        }
    }

    // A sync step failed for good (e.g. a licence limit of the Net2 server)
    public class FatalSyncException : SyncException
    {
        public FatalSyncException(string message) : base(message)
        {
        }
    }
}
