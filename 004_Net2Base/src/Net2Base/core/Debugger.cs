/*
 * Sends log messages to log4net and to a mailed daily digest. Errors are deduplicated by hash and
 * held in memory until the digest. Warnings and debug text are either mailed at once or appended
 * to per-period files under a program data folder. File writes happen only after SetFlushTime has
 * started the timer with a valid time. At each digest time the timer mails and deletes the
 * previous period's files, creates the new period's files, mails pending errors and re-arms
 * itself.
 */
using App.Strings;
using CertificateTools;
using log4net;
using log4net.Core;
using Net2Base.DAO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Timers;

namespace AcuClient
{
    public static class LogWriter
    {
        private static readonly ILog log = LogManager.GetLogger(StringTable.GetString437());

        /// <summary>
        /// Hash codes of warnings already logged in the current period. Messages are matched by
        /// GetHashCode, not by text, and FlushWarnings empties the set.
        /// </summary>
        private static HashSet<int> isWarningSet = new HashSet<int>();
        /// <summary>
        /// Hash codes of errors already queued in ErrorList, so a repeated error message is
        /// collected once per digest.
        /// </summary>
        private static HashSet<int> isErrorSet = new HashSet<int>();
        /// <summary>
        /// Formatted error entries waiting for the next digest mail. They are guarded by errorLock
        /// together with isErrorSet.
        /// </summary>
        private static List<string> ErrorList = new List<string>();
        private static readonly object errorLock = new object();
        private static readonly object warningLock = new object();

        /// <summary>
        /// FolderFor resolves both folders and creates them on disk when the type is first used.
        /// </summary>
        private static readonly string WarningDefaultFolder = FolderFor(StringTable.GetString439());
        private static readonly string DebugDefaultFolder = FolderFor(StringTable.GetString438());

        /// <summary>
        /// Written after each file entry. ReadEntries splits on it to get the entries back.
        /// </summary>
        private static string exceptionDelimiter = StringTable.GetString440();

        #region Events
        
        private static int DigestHour
        {
            get { return _DigestHour; }
            set { _DigestHour = value; }
        }

        private static int DigestMinutes
        {
            get { return _DigestMinutes; }
            set { _DigestMinutes = value; }
        }

        public static bool EmailErrors
        {
            get { return _EmailErrors; }
            set { _EmailErrors = value; }
        }

        public static bool LogWarningsToFile
        {
            get { return _LogWarningsToFile; }
            set { _LogWarningsToFile = value; }
        }

        public static bool LogDebugToFile
        {
            get { return _LogDebugToFile; }
            set { _LogDebugToFile = value; }
        }

        public static bool EmailWarnings
        {
            get { return _EmailWarnings; }
            set { _EmailWarnings = value; }
        }

        public static bool EmailDebug
        {
            get { return _EmailDebug; }
            set { _EmailDebug = value; }
        }

        /// <summary>
        /// The digest time defaults to 08:30 local time.
        /// </summary>
        private static int _DigestHour = 8;
        private static int _DigestMinutes = 30;

        private static bool _EmailErrors = true;
        private static bool _LogWarningsToFile = true;
        private static bool _LogDebugToFile = false;
        private static bool _EmailWarnings = false;

        private static bool _EmailDebug = false;

        public static string MailTarget = StringTable.GetString441();

        /// <summary>
        /// Accepts hours 0–23 and minutes 0–59. A valid time mails and deletes files from earlier
        /// periods, then arms the timer. Any other value stops the timer, which also turns off file
        /// logging in Warn and Debug.
        /// </summary>
        public static void SetFlushTime(int intHour, int intMinutes)
        {
            if (intHour >= 0 && intHour < 24 && intMinutes >= 0 && intMinutes < 60)
            {
                DigestHour = intHour;
                DigestMinutes = intMinutes;

                // Leftovers go out first because the flush methods only read the previous period's
                // file, so older files would otherwise never be read.
                SendLeftoverLogs();
                StartDispatcher();
            }
            else
            {
                StopDispatcher();
                log.Warn(StringTable.GetString399());
            }
        }

        private static System.Timers.Timer dispatcher;
        #endregion Events

        #region Event Methods
        /// <summary>
        /// Send a mail with the errors generated
        /// </summary>
        public static void EmailPendingErrors()
        {
            // The list is copied and cleared under the lock, and the mail is sent outside it, so
            // Error callers don't wait on mail delivery. When EmailErrors is false the entries are
            // discarded.
            string pending = null;
            lock (errorLock)
            {
                if (EmailErrors && ErrorList.Count > 0)
                    pending = string.Join(StringTable.GetString155(), ErrorList);
                ErrorList.Clear();
                isErrorSet.Clear();
            }
            if (pending != null)
                SendMail(StringTable.GetString400() + pending + StringTable.GetString401(), StringTable.GetString402());
        }

        #region WARNINGS
        /// <summary>
        /// Sets a warning message <para/>
        /// Works as the 'String.Format' method
        /// </summary>
        /// <param name="intMessage">message format</param>
        /// <param name="args">message format attributes</param>
        public static void Warn(string intMessage, params object[] args)
        {
            // string.Format throws FormatException if the placeholders in intMessage don't match
            // args.
            Warn(string.Format(intMessage, args));
        }

        /// <summary>
        /// Sets a warning message
        /// </summary>
        /// <param name="intMessage">message to show</param>
        public static void Warn(string intMessage)
        {
            // Identical text gives the same hash, so a warning repeated within one period is
            // logged and stored once. It can appear again after FlushWarnings clears the set.
            var hashCode = intMessage.GetHashCode();

            bool isNew;
            lock (warningLock)
                isNew = isWarningSet.Add(hashCode);

            if (isNew)
            {
                log.Warn(StringTable.GetString403() + intMessage);

                string fullLog = string.Format(StringTable.GetString404(), DateTime.Now, intMessage);
                // A warning is either mailed at once or written to the period file, not both. With
                // the dispatcher stopped and mail off, it reaches only log4net.
                if (EmailWarnings)
                    SendMail(fullLog, StringTable.GetString405());
                else
                    if (dispatcher != null && LogWarningsToFile)
                    AppendToLog(fullLog, WarningDefaultFolder);
            }
        }
        #endregion WARNINGS

        #region DEBUG
        /// <summary>
        /// Sets a debug message
        /// </summary>
        /// <param name="message">message to show</param>
        public static void Debug(string message)
        {
            // Debug messages are not deduplicated. Every call is logged and, depending on the
            // flags, mailed or appended to the debug file.
            string fullLog = string.Format(StringTable.GetString404(), DateTime.Now, message);
            log.Debug(StringTable.GetString406() + message);
            if (EmailDebug)
                SendMail(fullLog, StringTable.GetString407());
            else
                if (dispatcher != null && LogDebugToFile)
                AppendToLog(fullLog, DebugDefaultFolder);
        }

        /// <summary>
        /// Sets a debug message <para/>
        /// Works as the 'String.Format' method
        /// </summary>
        /// <param name="message">message format</param>
        /// <param name="args">message format attributes</param>
        public static void Debug(string message, params object[] args)
        {
            Debug(string.Format(message, args));
        }
        #endregion DEBUG

        #region ERRORS
        /// <summary>
        /// Sets a error message <para/>
        /// Works as the 'String.Format' method
        /// </summary>
        /// <param name="message">message format</param>
        /// <param name="args">message format attributes</param>
        public static void Error(string message, params object[] args)
        {
            Error(string.Format(message, args));
        }

        /// <summary>
        /// Sets a error message
        /// </summary>
        /// <param name="message">message to show</param>
        public static void Error(string message)
        {
            var hashCode = message.GetHashCode();

            // Every error reaches log4net. Only the first occurrence of each message per digest is
            // kept for mail, and only while EmailErrors is true.
            log.Error(StringTable.GetString408() + message);
            lock (errorLock)
            {
                if (EmailErrors && !isErrorSet.Contains(hashCode))
                {
                    isErrorSet.Add(hashCode);
                    string fullLog = string.Format(StringTable.GetString404(), DateTime.Now, message);
                    ErrorList.Add(fullLog);
                }
            }
        }
        #endregion ERRORS

        public static void SendMail(string intMessage, string intSubject)
        {
            log.Debug(StringTable.GetString409() + intMessage);
            // The first argument to Mailer.SendHtmlTo is built by joining MailTarget and the
            // subject with table strings. The message is passed as the HTML body.
            Mailer.SendHtmlTo(MailTarget + StringTable.GetString410() + intSubject + StringTable.GetString176(), intMessage);
        }

        /// <summary>
        /// Creates an empty file for the current period so that it exists before any append. The
        /// handle from File.Create is disposed at once so later appends can open the file.
        /// </summary>
        private static void EnsureTodayFile(string folderPath)
        {
            var fileName = LogFilePath(DigestHour, DigestMinutes, folderPath);
            if (!File.Exists(fileName))
            {
                var file = File.Create(fileName);
                file.Dispose();
            }
        }

        /// <summary>
        /// Combines a base path from the string table, the process name and the mode name.
        /// CreateDirectory does nothing if the folder already exists.
        /// </summary>
        private static string FolderFor(string intDebugMode)
        {
            var programDatapath = StringTable.GetString342();
            var processName = ProcessName();

            var fullPath = Path.Combine(programDatapath, processName, intDebugMode);
            Directory.CreateDirectory(fullPath);
            return fullPath;
        }

        private static string ProcessName()
        {
            // Takes the AppDomain friendly name with two table substrings replaced, so each
            // executable gets its own log folders.
            return AppDomain.CurrentDomain.FriendlyName.Replace(StringTable.GetString340(), StringTable.GetString56()).Replace(StringTable.GetString341(), StringTable.GetString56());
        }

        /// <summary>
        /// Runs at digest time. It reads the previous period's file, mails its entries if there are
        /// any, deletes the file and creates the one for the new period.
        /// </summary>
        private static void FlushWarnings()
        {
            if (LogWarningsToFile)
            {
                var ErrorList = ReadLog(WarningDefaultFolder, true);
                log.Debug(string.Format(StringTable.GetString411(), ErrorList.Count));
                if (ErrorList.Count > 0)
                    SendMail(StringTable.GetString412() + string.Join(StringTable.GetString155(), ErrorList) + StringTable.GetString413(),
                        StringTable.GetString414());

                DeleteLog(WarningDefaultFolder);
                EnsureTodayFile(WarningDefaultFolder);
            }

            // The dedup set is cleared even when file logging is off, so repeated warnings are
            // logged again in the new period.
            lock (warningLock)
                isWarningSet.Clear();
        }

        private static void FlushDebug()
        {
            if (LogDebugToFile)
            {
                var ErrorList = ReadLog(DebugDefaultFolder, true);
                log.Debug(string.Format(StringTable.GetString415(), ErrorList.Count));
                // Unlike warnings, a debug digest mail is sent even when the file holds no
                // entries, with a different body.
                if (ErrorList.Count == 0)
                    SendMail(StringTable.GetString416(), StringTable.GetString417());
                else
                    SendMail(StringTable.GetString418() + string.Join(StringTable.GetString155(), ErrorList), StringTable.GetString417());

                DeleteLog(DebugDefaultFolder);
                EnsureTodayFile(DebugDefaultFolder);
            }
        }

        /// <summary>
        /// Names the file for a digest period, which starts at intHour:intMinutes each day. Example
        /// with 08:30: at 07:00 on the 10th, the candidate 10th 08:30 is still ahead, so the date
        /// becomes the 9th. At 09:00 on the 10th it stays the 10th, and with intGetYesterday it
        /// becomes the 9th.
        /// </summary>
        private static string LogFilePath(int intHour, int intMinutes, string intDebugMode, bool intGetYesterday = false)
        {
            DateTime now = DateTime.Now;
            var date = new DateTime(now.Year, now.Month, now.Day, intHour, intMinutes, 0);

            if (now < date)
                intGetYesterday = true;

            if (intGetYesterday)
                date = date.AddDays(-1);

            var fileName = string.Format(StringTable.GetString419(), date);

            return Path.Combine(intDebugMode, fileName);
        }

        /// <summary>
        /// Write failures are logged to log4net and swallowed, so a logging call does not throw
        /// because of disk errors.
        /// </summary>
        private static void AppendToLog(string intMessage, string intDebugMode)
        {
            try
            {
                File.AppendAllText(LogFilePath(DigestHour, DigestMinutes, intDebugMode), intMessage + exceptionDelimiter);
            }
            catch (Exception msg)
            {
                log.Error(StringTable.GetString420(), msg);
            }
        }

        /// <summary>
        /// With intGetYesterday true this reads the previous period's file, which is the one that
        /// closes when the digest time arrives.
        /// </summary>
        private static List<string> ReadLog(string intDebugMode, bool intGetYesterday)
        {
            return ReadEntries(LogFilePath(DigestHour, DigestMinutes, intDebugMode, intGetYesterday));
        }

        private static void RemoveEmpty(List<string> intErrorList)
        {
            // Walks backwards so RemoveAt doesn't shift entries not yet visited. A trailing
            // delimiter leaves an empty last element: with delimiter D, "aDbD" splits into a, b
            // and an empty string, and the empty one is removed here.
            for (int i = intErrorList.Count - 1; i >= 0; i--)
            {
                if (string.IsNullOrEmpty(intErrorList[i]))
                {
                    intErrorList.RemoveAt(i);
                }
            }
        }

        private static List<string> ReadEntries(string path)
        {
            var rtnMsg = new List<string>();

            try
            {
                // A missing file or a read failure gives an empty list, which callers treat as no
                // entries.
                if (File.Exists(path))
                {
                    var fileTxt = File.ReadAllText(path);
                    rtnMsg = new List<string>(fileTxt.Split(new string[] { exceptionDelimiter },
                        StringSplitOptions.None));
                    RemoveEmpty(rtnMsg);
                }
            }
            catch (Exception msg)
            {
                log.Error(StringTable.GetString421(), msg);
            }

            return rtnMsg;
        }

        public static void DeleteLog(string intDebugMode)
        {
            try
            {
                // Always targets the previous period's file, the one a flush has just read.
                var path = LogFilePath(DigestHour, DigestMinutes, intDebugMode, true);

                if (File.Exists(path))
                {
                    File.Delete(path);
                    log.Debug(StringTable.GetString422() + Path.GetFileName(path));
                }
            }
            catch (Exception msg)
            {
                log.Error(StringTable.GetString423(), msg);
            }
        }

        private static void SendLeftoverLogs()
        {
            try
            {
                // Returns without doing anything if either folder is missing.
                if (!(Directory.Exists(DebugDefaultFolder)
                    && Directory.Exists(WarningDefaultFolder)))
                    return;

                // Current-period files are left in place because appends still go to them. Every
                // other matching file, from earlier runs or periods, is mailed and then deleted.
                var todayDebugFile = LogFilePath(DigestHour, DigestMinutes, DebugDefaultFolder);
                var todayWarningFile = LogFilePath(DigestHour, DigestMinutes, WarningDefaultFolder);

                var filelist = new List<string>();
                filelist.AddRange(Directory.GetFiles(DebugDefaultFolder, StringTable.GetString424()));
                filelist.AddRange(Directory.GetFiles(WarningDefaultFolder, StringTable.GetString424()));

                foreach (var file in filelist)
                {
                    // Paths from Directory.GetFiles are compared case-insensitively with the paths
                    // that LogFilePath builds from the same folder strings.
                    if (string.Equals(file, todayDebugFile, StringComparison.OrdinalIgnoreCase) ||
                        string.Equals(file, todayWarningFile, StringComparison.OrdinalIgnoreCase))
                    {
                        log.Debug(StringTable.GetString425() + Path.GetFileName(file));
                    }
                    else
                    {
                        // Each file has its own try block, so one unreadable or locked file does
                        // not stop the rest.
                        try
                        {
                            var read = ReadEntries(file);
                            if (read.Count > 0)
                            {
                                log.Info(string.Format(StringTable.GetString426(), file, read.Count));
                                SendLeftover(read, Path.GetFileName(file));
                                File.Delete(file);
                            }
                            else
                            {
                                log.Info(StringTable.GetString427() + Path.GetFileName(file));
                                File.Delete(file);
                            }
                        }
                        catch (Exception msg)
                        {
                            log.Error(StringTable.GetString428() + file, msg);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(StringTable.GetString429(), e);
            }
        }

        private static void OnDispatcherElapsed(object sender, EventArgs e)
        {
            try
            {
                // Debug and warning files are flushed before pending errors are mailed. The
                // finally block re-arms the timer even if a flush throws, so the digest keeps
                // running.
                FlushDebug();
                FlushWarnings();
                EmailPendingErrors();
            }
            catch (Exception ex)
            {
                log.Error(StringTable.GetString430() + ex.Message + StringTable.GetString285());
            }
            finally
            {
                StartDispatcher();
            }
        }

        /// <summary>
        /// Arranca el despachador
        /// </summary>
        private static void StartDispatcher()
        {
            // Gets the next digest time from TimeHelper.NextEndTime and sets the interval to the
            // milliseconds until then. The elapsed handler calls this method again, so each digest
            // replaces the timer with a fresh one aimed at the next occurrence.
            var d_Time = TimeHelper.NextEndTime(new Time(DigestHour, DigestMinutes), null);
            log.Debug(string.Format(StringTable.GetString431(), d_Time));

            // The old timer is stopped and disposed first, so repeated calls don't leave an
            // earlier timer running.
            StopDispatcher();

            dispatcher = new System.Timers.Timer();
            dispatcher.Interval = (d_Time - DateTime.Now).TotalMilliseconds;
            dispatcher.Elapsed += OnDispatcherElapsed;
            dispatcher.Start();
        }

        private static void SendLeftover(List<string> errorList, string titulo)
        {
            // Does nothing for an empty list. The file name is included in the mail text.
            if (errorList.Count > 0)
                SendMail(StringTable.GetString432() + titulo + StringTable.GetString433() +
                    StringTable.GetString434() + string.Join(StringTable.GetString155(), errorList),
                    StringTable.GetString435());
        }

        /// <summary>
        /// Para el despachador
        /// </summary>
        private static void StopDispatcher()
        {
            try
            {
                // Setting dispatcher to null also stops Warn and Debug from writing to files,
                // since both check it.
                if (dispatcher != null)
                {
                    if (dispatcher.Enabled)
                        dispatcher.Stop();

                    dispatcher.Dispose();
                    dispatcher = null;
                }
            }
            catch (Exception msg)
            {
                log.Error(StringTable.GetString436() + msg.Message + StringTable.GetString285());
            }
        }
        #endregion Event Methods
    }
}
