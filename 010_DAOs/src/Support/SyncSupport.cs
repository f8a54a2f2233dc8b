using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using AcuClient;
using CertificateTools;
using log4net;
using Net2Base.DAO;
using Newtonsoft.Json.Linq;

namespace Net2AzureSyncServer.DAOs
{
    public enum LogSeverity
    {
        Info,
        Success,
        Warning,
        Error
    }

    // Log of what a sync run did, with the run's start as a marker line
    public static class MessageLogger
    {
        private static readonly ILog m_logger = LogManager.GetLogger("SyncRun");
        private static int m_run;

        public static void a()
        {
            m_logger.InfoFormat("---- Sync run {0} ----", ++m_run);
        }

        public static void A(string message, LogSeverity severity)
        {
            switch (severity)
            {
                case LogSeverity.Error: m_logger.Error(message); break;
                case LogSeverity.Warning: m_logger.Warn(message); break;
                default: m_logger.Info(message); break;
            }
        }

        public static void Log(string message, LogSeverity severity) { A(message, severity); }

        public static void Write(string message, LogSeverity severity) { A(message, severity); }
    }

    // Log of errors, warnings and changes; what the report options select is also mailed: status mails at once,
    // the rest collected and sent as one report when d() flushes it.
    public static class DiagnosticLog
    {
        private static readonly ILog m_logger = LogManager.GetLogger("Report");
        private static readonly List<string> m_report = new List<string>();
        private static bool m_errors, m_warnings, m_changes, m_status, m_summary;
        private static int m_maxLines = 100, m_minutesBetweenReports;

        public static void B(bool reportErrors) { m_errors = reportErrors; }
        public static void A(bool reportWarnings) { m_warnings = reportWarnings; }
        public static void a(bool reportChanges) { m_changes = reportChanges; }
        public static void C(bool reportStatus) { m_status = reportStatus; }
        public static void b(bool reportSummary) { m_summary = reportSummary; }

        public static void A(int maxLines, int minutesBetweenReports)
        {
            m_maxLines = maxLines;
            m_minutesBetweenReports = minutesBetweenReports;
        }

        public static void a(string format, params object[] args) { Add(m_changes, "Change: ", Text(format, args)); m_logger.Info(Text(format, args)); }
        public static void A(string format, params object[] args) { Add(m_warnings, "Warning: ", Text(format, args)); m_logger.Warn(Text(format, args)); }
        public static void B(string format, params object[] args) { Add(m_errors, "Error: ", Text(format, args)); m_logger.Error(Text(format, args)); }

        // A status message that is mailed at once under its own subject
        public static void A(string message, string subject)
        {
            m_logger.Error(subject + ": " + message);
            if (m_status)
            {
                Mailer.SendHtmlTo(subject, WebUtility.HtmlEncode(message));
            }
        }

        public static void HandledWarning(string message, LogSeverity severity = LogSeverity.Warning)
        {
            if (severity == LogSeverity.Error)
            {
                B(message);
            }
            else
            {
                A(message);
            }
        }

        public static void WriteStringToTraceAndMessageBox(string format, params object[] args) { A(format, args); }

        // Mails the collected report lines, if any
        public static void d()
        {
            List<string> lines;
            lock (m_report)
            {
                lines = m_report.Take(m_maxLines).ToList();
                m_report.Clear();
            }
            if (lines.Count > 0 && (m_errors || m_warnings || m_changes || m_summary))
            {
                Mailer.SendHtmlThrottled(m_minutesBetweenReports, string.Join("<br/>", lines.Select(WebUtility.HtmlEncode)));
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
                lock (m_report)
                {
                    m_report.Add(kind + text);
                }
            }
        }
    }

    // Id and name of a department, a PIN owner or a generated access level
    public class DepartmentRef
    {
        private int m_id;
        private string m_name;

        public DepartmentRef() : this(0, "")
        {
        }

        public DepartmentRef(int id, string name)
        {
            m_id = id;
            m_name = name;
        }

        public int A() { return m_id; }
        public string a() { return m_name; }
        public void A(int id) { m_id = id; }
        public void A(string name) { m_name = name; }
        public void Set(string name) { m_name = name; }
        public void SetName(string name) { m_name = name; }
        public void SetAccessLevelId(int id) { m_id = id; }
    }

    // Dates and field lengths of Net2 users; MARKER_STRING starts the names of generated (merged) access levels
    public static class DateDefaults
    {
        public const string MARKER_STRING = "DR_AL_";

        public static DateTime GetMinimumDateTime() { return Net2UserInfo.SMALLEST_START_DATE; }
        public static DateTime GetMaximumDateTime() { return Net2UserInfo.NEVER_EXPIRES_DATE; }
        public static DateTime GetServerMaxDate() { return Net2UserInfo.NEVER_EXPIRES_DATE; }
        public static int D(string net2Field) { return Net2UserInfo.GetFieldLengthByName(net2Field); }
        public static int GetDestinationFldLength(string net2Field) { return Net2UserInfo.GetFieldLengthByName(net2Field); }
    }

    // Values of Graph properties (JSON tokens or text) as .NET values
    public static class ValueConverter
    {
        public static T A<T>(object value)
        {
            if (value is JToken token)
            {
                return token.ToObject<T>();
            }
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public static T ReadAs<T>(object value)
        {
            try
            {
                return A<T>(value);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static object B(string value) { return BG.B(value); }
    }

    // Mifare card serial numbers (decimal or hex, optionally byte-swapped) as the decimal number a Paxton reader reports
    public static class CardNumberConverter
    {
        public static long MifareHexToPaxtonDecimalCard(string number) { return Convert.ToUInt32(number.Trim(), 16); }
        public static long MifareHexSwappedToPaxtonDecimalCard(string number) { return Swap(Convert.ToUInt32(number.Trim(), 16)); }
        public static long MifareDecToPaxtonDecimalCard(string number) { return uint.Parse(number.Trim(), CultureInfo.InvariantCulture); }
        public static long MifareDecSwappedToPaxtonDecimalCard(string number) { return Swap(uint.Parse(number.Trim(), CultureInfo.InvariantCulture)); }

        private static long Swap(uint value)
        {
            return (value >> 24) | ((value >> 8) & 0xFF00) | ((value << 8) & 0xFF0000) | ((long)(value & 0xFF) << 24);
        }
    }

    public static class StringHandling
    {
        // Text for a quoted SQL literal
        public static string ProperEscape(string text) { return text == null ? "" : text.Replace("'", "''"); }
    }

    public class Net2AzureSyncException : Exception
    {
        public Net2AzureSyncException(string message) : base(message) { }
    }

    public class Net2AzureSyncNonCriticalException : Exception
    {
        public Net2AzureSyncNonCriticalException(string message) : base(message) { }
    }

    // Rows of the repository's queries; the columns are read by position, so the order of the properties matters
    public class QueryGetUserNameIdByPIN
    {
        public int? UserID { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string PIN { get; set; }
    }

    public class QueryGetUserId
    {
        public int? UserID { get; set; }
    }

    public class QueryGetDepartmentNameIds
    {
        public int? DepartmentID { get; set; }
        public string DepartmentName { get; set; }
    }

    public class QueryGetUserCards
    {
        public string CardNumber { get; set; }
        public int? CardTypeID { get; set; }
        public int? UserID { get; set; }
    }

    public class QueryGetUserLicencePlates
    {
        public string VehicleIndex { get; set; }
        public int? CardTypeID { get; set; }
        public int? UserID { get; set; }
    }

    public class QueryGetNet2UserInfo
    {
        public int? UserID { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public DateTime? ActivateDate { get; set; }
        public string PIN { get; set; }
        public string AccessLevelName { get; set; }
        public int? DepartmentID { get; set; }
        public string DepartmentName { get; set; }
        public string Telephone { get; set; }
        public string Extension { get; set; }
        public string Fax { get; set; }
        public bool? Active { get; set; }
        public string Field1_100 { get; set; }
        public string Field2_100 { get; set; }
        public string Field3_50 { get; set; }
        public string Field4_50 { get; set; }
        public string Field5_50 { get; set; }
        public string Field6_50 { get; set; }
        public string Field7_50 { get; set; }
        public string Field8_50 { get; set; }
        public string Field9_50 { get; set; }
        public string Field10_50 { get; set; }
        public string Field11_50 { get; set; }
        public string Field12_50 { get; set; }
        public string Field13_Memo { get; set; }
        public string Field14_50 { get; set; }
        public bool? AntiPassbackUser { get; set; }
        public bool? AlarmUser { get; set; }
        public int? AccessLevelID { get; set; }
        public string ImageDataHash { get; set; }
    }
}
