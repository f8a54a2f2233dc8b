/*
 * Sends notification mail over SMTP with MailKit, and also holds small logging helpers. The public
 * Mailer methods wrap HTML in a MailBody, fill in settings from a new ConfigSourceBase, and funnel
 * into TrySend. TrySend checks the enable setting, prefixes the subject and serialises sends under
 * one lock. SendMessage then connects, authenticates, builds the MIME message and sends it.
 * Throttled sends share the static DebounceTimes map, and LogDeduplicator keeps its own static
 * history of logged message hashes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MailKit.Net.Smtp;
using MimeKit;
using System.Net.Http;
using Newtonsoft.Json;
using System.Security.Authentication;
using Net2Base.DAO;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using AcuClient;
using App.Strings;

namespace CertificateTools {
    public class MailingException : Exception {
        public MailingException() : base() { }
        public MailingException(string message) : base(message) { }
    }

    /// <summary>
    /// Every send path ends in SendMessage, and all but SendBodyOrThrow go through TrySend. TrySend
    /// turns failures into a false return plus an error log, while SendBodyOrThrow rethrows them.
    /// </summary>
    public static class Mailer {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(StringTable.GetString261());

        /// <summary>
        /// Shared by every TrySend call, so at most one SMTP session runs at a time within the
        /// process.
        /// </summary>
        private static object SendLock = new object();

        /// <summary>
        /// Maps a hash of subject plus content to the time its throttle window ends. Expired
        /// entries are only removed when the next throttled send calls RemoveExpiredEntries.
        /// </summary>
        private static Dictionary<string, DateTime> DebounceTimes = new Dictionary<string, DateTime>();

        /// <summary>
        /// Bit tested against bs.b() in SendMessage. When the bit is set, connection details are
        /// logged before each send, with the password masked.
        /// </summary>
        private const int MailDebugFlag = 4096;

        /// <summary>
        /// Uses the process module name from GetModuleName as the subject.
        /// </summary>
        public static bool SendHtml(string messageDetail) {
            MailBody body = new MailBody();
            body.SetHtml(messageDetail);

            return SendBody(body);
        }

        public static bool SendBody(MailBody messageDetail) {
            return SendBodyTo(GetModuleName(), messageDetail);
        }


        public static bool SendHtmlThrottled(int debounceTimeMinutes, string messageDetail) {
            MailBody body = new MailBody();
            body.SetHtml(messageDetail);
            return SendBodyThrottled(debounceTimeMinutes, body);
        }

        public static bool SendBodyThrottled(int debounceTimeMinutes, MailBody messageDetail) {
            string uniqueName = GetModuleName();
            return SendBodyThrottledTo(debounceTimeMinutes, uniqueName, messageDetail);
        }

        public static bool SendHtmlTo(string subject, string messageDetail) {
            MailBody body = new MailBody();
            body.SetHtml(messageDetail);
            return SendBodyTo(subject, body);
        }

        /// <summary>
        /// The subject arrives unprefixed, because TrySend adds the configured prefix. Recipients,
        /// sender, host, port, platform and tenant all come from configuration.
        /// </summary>
        public static bool SendBodyTo(string subject, MailBody messageDetail) {
            ConfigSourceBase bs = new ConfigSourceBase();
            string recipients = bs.j();
            int portNumber = bs.L();
            string fromEmail = bs.J();
            // Credentials are read from configuration only for ports above 25. Ports of 25 and
            // below get the StringTable value instead, and port 25 never authenticates in
            // SendMessage anyway.
            string password = portNumber > 25 ? bs.P() : StringTable.GetString56();
            string host = bs.i();
            string username = portNumber > 25 ? bs.p() : StringTable.GetString56();
            string platform = bs.d();
            string tenantId = bs.K();
            return TrySend(recipients, fromEmail, subject, messageDetail, platform, tenantId, username, password, host, portNumber, null, false);
        }

        public static bool SendHtmlThrottledTo(int debounceTimeMinutes, string uniqueName, string messageDetail) {
            MailBody body = new MailBody();
            body.SetHtml(messageDetail);
            return SendBodyThrottledTo(debounceTimeMinutes, uniqueName, body);
        }

        /// <summary>
        /// Suppresses a repeat of the same subject and content within the window. For example, with
        /// 10 minutes, a second identical call 3 minutes later returns true without sending, and a
        /// call after minute 10 sends again.
        /// </summary>
        public static bool SendBodyThrottledTo(int debounceTimeMinutes, string uniqueName, MailBody messageDetail) {
            RemoveExpiredEntries();

            // A null body still gives a key: the null content adds nothing to the string, so the
            // key is the hash of uniqueName alone.
            string key = ComputeHash(uniqueName + messageDetail?.GetContent());
            if (DebounceTimes.ContainsKey(key)) {
                // A suppressed message counts as success, so callers cannot tell it apart from a
                // real send.
                return true;
            }

            // The key is recorded before sending, so the window holds whatever SendBodyTo returns.
            DebounceTimes.Add(key, DateTime.Now.AddMinutes(debounceTimeMinutes));

            return SendBodyTo(uniqueName, messageDetail);
        }

        public static bool SendHtmlWithAttachment(string recipients, string fromEmail, string subject, string messageDetail, string attachment, bool inlineAttachments = false) {
            return SendHtmlWithAttachments(recipients, fromEmail, subject, messageDetail, new List<string>() { attachment }, inlineAttachments);
        }

        public static bool SendBodyWithAttachment(string recipients, string fromEmail, string subject, MailBody body, string attachment, bool inlineAttachments = false) {
            return SendBodyWithAttachments(recipients, fromEmail, subject, body, new List<string>() { attachment }, inlineAttachments);
        }

        public static bool SendHtmlWithAttachments(string recipients, string fromEmail, string subject, string messageDetail, List<string> attachments = null, bool inlineAttachments = false) {
            MailBody body = new MailBody();
            body.SetHtml(messageDetail);
            return SendBodyWithAttachments(recipients, fromEmail, subject, body, attachments, inlineAttachments);
        }

        /// <summary>
        /// Unlike SendBodyTo, credentials are read from configuration whatever the port number.
        /// </summary>
        public static bool SendBodyWithAttachments(string recipients, string fromEmail, string subject, MailBody body, List<string> attachments = null, bool inlineAttachments = false) {
            ConfigSourceBase bs = new ConfigSourceBase();
            string host = bs.i();
            int portNumber = bs.L();
            string username = bs.p();
            string password = bs.P();
            string platform = bs.d();
            string tenantId = bs.K();
            return TrySend(recipients, fromEmail, subject, body, platform, tenantId, username, password, host, portNumber, attachments, inlineAttachments);
        }

        /// <summary>
        /// Only the recipients can fall back to configuration, and only when they are null or
        /// empty. The sender is always the configured one.
        /// </summary>
        public static bool SendBodyDefaultSender(string recipients, string subject, MailBody messageDetail, List<string> attachments = null, bool inlineAttachments = false) {
            ConfigSourceBase bs = new ConfigSourceBase();
            string fromEmail = bs.J();
            string host = bs.i();
            int portNumber = bs.L();
            string username = bs.p();
            string password = bs.P();
            string platform = bs.d();
            string tenantId = bs.K();
            if (string.IsNullOrEmpty(recipients)) {
                recipients = bs.j();
            }

            return TrySend(recipients, fromEmail, subject, messageDetail, platform, tenantId, username, password, host, portNumber, attachments, inlineAttachments);
        }

        public static bool SendHtmlMessage(string recipients, string fromEmail, string username, string password, string subject, string messageDetail, List<string> attachments = null) {
            MailBody body = new MailBody();
            body.SetHtml(messageDetail);
            return SendBodyMessage(recipients, fromEmail, username, password, subject, body, attachments);
        }

        /// <summary>
        /// Uses the caller's credentials, while host, port, platform and tenant still come from
        /// configuration. Attachments are never inlined.
        /// </summary>
        public static bool SendBodyMessage(string recipients, string fromEmail, string username, string password, string subject, MailBody body, List<string> attachments = null) {
            ConfigSourceBase bs = new ConfigSourceBase();
            string host = bs.i();
            int portNumber = bs.L();
            string platform = bs.d();
            string tenantId = bs.K();
            return TrySend(recipients, fromEmail, subject, body, platform, tenantId, username, password, host, portNumber, attachments, false);
        }

        public static void SendHtmlOrThrow(string recipients, string fromEmail, string subject, string messageDetail, string platform, string tenantId, string username, string password, string host, int port) {
            MailBody body = new MailBody();
            body.SetHtml(messageDetail);
            SendBodyOrThrow(recipients, fromEmail, subject, body, platform, tenantId, username, password, host, port);
        }

        /// <summary>
        /// Calls SendMessage directly, bypassing TrySend. There is no enable check, no subject
        /// prefix and no lock. Both a false return and any thrown exception surface as one new
        /// Exception whose message folds in the inner exception's message when one exists.
        /// </summary>
        public static void SendBodyOrThrow(string recipients, string fromEmail, string subject, MailBody body, string platform, string tenantId, string username, string password, string host, int port) {
            try {
                if (!SendMessage(recipients, fromEmail, platform, tenantId, username, password, subject, body, host, port, null, false)) {
                    throw new Exception(StringTable.GetString228());
                }
            } catch (Exception ex) {
                throw new Exception(string.Format(StringTable.GetString229(), ex.Message, ex.InnerException == null ? StringTable.GetString56() : StringTable.GetString230() + ex.InnerException.Message));
            }
        }

        public static bool IsValidEmailAddress(string email) {
            try {
                System.Net.Mail.MailAddress m = new System.Net.Mail.MailAddress(email);

                return m.Address == email;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// The null check is always true once the constructor returns, so the result only says
        /// whether MailAddress accepted the text.
        /// </summary>
        public static bool CanParseAddress(string email) {
            try {
                System.Net.Mail.MailAddress m = new System.Net.Mail.MailAddress(email);

                return m != null;
            } catch {
                return false;
            }
        }

        // Private Methods

        private static bool TrySend(string recipients, string fromEmail, string subject, MailBody body, string platform, string tenantId, string username, string password, string host, int port, List<string> attachments = null, bool inlineAttachments = false) {
            // The address, subject and credential arguments pass straight through. This method
            // only adds the enable check, the prefix, the lock and error handling.
            ConfigSourceBase bs = new ConfigSourceBase();
            // If email is not enabled then simply log string to log.
            if (!bs.G()) {
                Log.DebugFormat(StringTable.GetString231(), subject);
                return true;
            }

            // The prefix comes from bs.k() and is applied here only, so SendBodyOrThrow subjects
            // carry no prefix.
            string prefixedSubject = bs.k() + subject;
            try {
                lock (SendLock) {
                    return SendMessage(recipients, fromEmail, platform, tenantId, username, password, prefixedSubject, body, host, port, attachments, inlineAttachments);
                }
            } catch (Exception ex2) {
                Log.Error(string.Format(StringTable.GetString232(), prefixedSubject, recipients, ex2.Message, ex2.InnerException == null ? StringTable.GetString56() : StringTable.GetString230() + ex2.InnerException.Message));
                return false;
            }
        }

        /// <summary>
        /// The order is fixed: platform overrides, then connect, then authenticate, then build and
        /// send. A message with no valid To address is rejected only after the connection is
        /// already open.
        /// </summary>
        private static bool SendMessage(string recipients, string fromEmail, string platform, string tenantId, string username, string password, string subject, MailBody body, string host, int port, List<string> attachments, bool inlineAttachments) {
            using (SmtpClient smtp = new SmtpClient()) {
                // For this one platform, the caller's host and port are replaced. The username and
                // password act as OAuth client id and secret for GetAzureAccessToken, and the
                // login name becomes the bare address parsed from fromEmail.
                if (StringTable.GetString233().Equals(platform)) {
                    port = 587;
                    host = StringTable.GetString234();
                    password = GetAzureAccessToken(username, password, tenantId);
                    username = MimeKit.MailboxAddress.Parse(fromEmail).Address;
                }

                smtp.SslProtocols = SslProtocols.Tls11 | SslProtocols.Tls12;
                // Port 25 runs unencrypted with no authentication. Any other port, 587 included,
                // upgrades with STARTTLS and then logs in.
                if (port == 25) {
                    smtp.Connect(host, port, MailKit.Security.SecureSocketOptions.None);
                } else {
                    smtp.Connect(host, port, MailKit.Security.SecureSocketOptions.StartTls);
                    if (StringTable.GetString233().Equals(platform)) {
                        // The token fetched above is passed as the OAuth2 credential in place of a
                        // password.
                        MailKit.Security.SaslMechanismOAuth2 oauth2 = new MailKit.Security.SaslMechanismOAuth2(username, password);
                        smtp.Authenticate(oauth2);
                    } else {
                        // Authenticate using the provided credentials
                        smtp.Authenticate(username, password);
                    }
                }

                using (var message = new MimeMessage()) {
                    List<MemoryStream> files = new List<MemoryStream>();
                    try {
                        BuildMessage(message, fromEmail, recipients, subject, body, attachments, inlineAttachments, files);
                        // Blank recipient entries are skipped by BuildMessage, so a list such as
                        // ";;" leaves To empty and the method returns false without sending.
                        if (message.To.Count == 0) {
                            Log.Warn(StringTable.GetString237());
                            return false;
                        }

                        ConfigSourceBase bs = new ConfigSourceBase();
                        if ((bs.b() & MailDebugFlag) == MailDebugFlag) {
                            Log.DebugFormat(StringTable.GetString235(), new object[] { fromEmail, recipients, subject, host, port, StringTable.GetString236(), username, "********" });
                        }

                        smtp.Send(message);
                        // Disconnect runs only after a successful Send. On an exception, the using
                        // block disposes the client.
                        smtp.Disconnect(true);
                    } finally {
                        foreach (MemoryStream ms in files) {
                            ms.Dispose();
                        }
                    }
                }
            }

            Log.Debug(StringTable.GetString238());
            return true;
        }

        /// <summary>
        /// Takes the main module's file name without extension, then cuts it at the last occurrence
        /// of a StringTable separator. A separator at index 0 leaves the name whole, so the result
        /// is never cut to empty.
        /// </summary>
        private static string GetModuleName() {
            string moduleName = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName);

            int index = moduleName.LastIndexOf(StringTable.GetString239());
            if (index > 0) {
                moduleName = moduleName.Remove(index);
            }

            return moduleName;
        }

        /// <summary>
        /// The keys are copied with ToList first, because removing from a Dictionary while
        /// enumerating its live key collection throws.
        /// </summary>
        private static void RemoveExpiredEntries() {
            DateTime now = DateTime.Now;

            foreach (string key in DebounceTimes.Keys.ToList()) {
                if (DebounceTimes[key] < now) {
                    DebounceTimes.Remove(key);
                }
            }
        }

        /// <summary>
        /// BitConverter.ToString gives hex byte pairs joined by hyphens. The Replace call then
        /// rewrites that text using two StringTable values, so equal inputs always give the same
        /// key.
        /// </summary>
        private static string ComputeHash(string input) {
            using (MD5 md5 = MD5.Create()) {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                return BitConverter.ToString(hash).Replace(StringTable.GetString240(), StringTable.GetString56());
            }
        }

        /// <summary>
        /// Null recipients make Split throw, and any entry MailboxAddress.Parse rejects throws
        /// ParseException. Both reach the caller of SendMessage.
        /// </summary>
        private static void BuildMessage(MimeMessage message, string fromEmail, string recipients, string subject, MailBody body, List<string> attachments, bool inlineAttachments, List<MemoryStream> files) {
            message.From.Add(MailboxAddress.Parse(fromEmail));
            foreach (string to in recipients.Split(';')) {
                if (!string.IsNullOrWhiteSpace(to)) {
                    message.To.Add(MailboxAddress.Parse(to));
                }
            }

            // With no usable text or HTML, the message is a single plain TextPart, and attachments
            // are not added.
            if (body == null || !body.HasEither()) {
                message.Body = new TextPart(StringTable.GetString241());
            } else {
                var bodyBuilder = new BodyBuilder();

                // With only one part, GetContent supplies it, so a text-only body is still sent as
                // HtmlBody after the Replace.
                if (!body.HasBoth()) {
                    bodyBuilder.HtmlBody = body.GetContent().Replace(StringTable.GetString155(), StringTable.GetString215());
                    // Attachments are added after HtmlBody is set, because AddAttachment rewrites
                    // marker strings inside HtmlBody and reads it directly.
                    AddAttachments(bodyBuilder, attachments, inlineAttachments);
                } else {
                    bodyBuilder.TextBody = body.GetText();
                    bodyBuilder.HtmlBody = body.GetHtml();
                    AddAttachments(bodyBuilder, attachments, inlineAttachments);
                }

                message.Body = bodyBuilder.ToMessageBody();
            }

            message.Subject = subject;
        }

        /// <summary>
        /// The counter advances for every entry, including skipped or failing ones, so marker
        /// numbers always match list positions. For example, in [missing, report], the second entry
        /// uses counter 1. Each entry's failure is logged and does not stop the rest.
        /// </summary>
        private static void AddAttachments(BodyBuilder builder, List<string> attachments, bool inlineAttachments) {
            if (attachments == null) {
                return;
            }

            int i = -1;
            foreach (string filePath in attachments) {
                i++;
                try {
                    // An entry is read as a data URI only if it both starts with the prefix and
                    // contains the data marker. Any other entry is tried as a file path.
                    if (filePath.StartsWith(StringTable.GetString242()) && filePath.Contains(StringTable.GetString243())) {
                        AddDataUriAttachment(builder, filePath, inlineAttachments, i);
                    } else if (File.Exists(filePath)) {
                        AddFileAttachment(builder, filePath, inlineAttachments, i);
                    } else {
                        Log.WarnFormat(StringTable.GetString244(), i);
                    }
                } catch (Exception ex) {
                    Log.WarnFormat(StringTable.GetString245(), i, ex.Message);
                }
            }
        }

        /// <summary>
        /// The header after the prefix is split on ';'. The first part must hold a '/' content type
        /// and the last must begin with the data marker. For example, three parts give a type, one
        /// key=value part and the data.
        /// </summary>
        private static void AddDataUriAttachment(BodyBuilder builder, string fileData, bool inlineAttachments, int fileCounter) {
            string headerString = fileData.Substring(StringTable.GetString242().Length);
            string[] details = headerString.Split(';');
            if (details.Length < 2) {
                Log.WarnFormat(StringTable.GetString246(), fileCounter);
                return;
            }

            string contentType = details[0].Trim();
            if (!contentType.Contains('/')) {
                Log.WarnFormat(StringTable.GetString247(), fileCounter, contentType);
                return;
            }

            string dataString = details[details.Length - 1];
            if (!dataString.StartsWith(StringTable.GetString243())) {
                Log.WarnFormat(StringTable.GetString248(), fileCounter);
                return;
            }

            string fileName = StringTable.GetString249();
            // Parts from index 1 on are split at the first '=' only. The key is compared trimmed
            // and lowercased, and if several parts match, the last one wins.
            for (int i = 1; i < details.Length; i++) {
                string[] part = details[i].Split(new[] { '=' }, 2);
                if (part.Length == 2 && StringTable.GetString250().Equals(part[0].Trim().ToLower())) {
                    fileName = part[1].Trim();
                }
            }

            // Invalid base64 throws FormatException here, which AddAttachments catches and logs
            // for this entry.
            byte[] fileBytes = Convert.FromBase64String(dataString.Substring(StringTable.GetString243().Length));
            AddAttachment(builder, fileName, fileBytes, inlineAttachments, fileCounter);
        }

        private static void AddFileAttachment(BodyBuilder builder, string filePath, bool inlineAttachments, int fileCounter) {
            string fileName = Path.GetFileName(filePath);
            byte[] fileBytes = File.ReadAllBytes(filePath);
            AddAttachment(builder, fileName, fileBytes, inlineAttachments, fileCounter);
        }

        /// <summary>
        /// The marker text for this counter is replaced in HtmlBody. When inlining, it becomes a
        /// reference to a freshly generated Content-ID on a linked resource. Otherwise the file
        /// becomes an ordinary attachment and the marker is replaced with the
        /// StringTable.GetString56() value.
        /// </summary>
        private static void AddAttachment(BodyBuilder builder, string fileName, byte[] fileBytes, bool inlineAttachments, int fileCounter) {
            string cidMarker = string.Format(StringTable.GetString251(), fileCounter);
            if (inlineAttachments) {
                var image = builder.LinkedResources.Add(fileName, fileBytes);
                image.ContentId = MimeKit.Utils.MimeUtils.GenerateMessageId();
                builder.HtmlBody = builder.HtmlBody.Replace(cidMarker, string.Format(StringTable.GetString252(), image.ContentId));
            } else {
                builder.Attachments.Add(fileName, fileBytes);
                builder.HtmlBody = builder.HtmlBody.Replace(cidMarker, StringTable.GetString56());
            }
        }

        /// <summary>
        /// Posts a form-encoded client-credentials request to a tenant-specific URI and blocks on
        /// .Result. Transport failures therefore arrive as AggregateException.
        /// </summary>
        private static string GetAzureAccessToken(string clientId, string clientSecret, string tenantId) {
            using (HttpClient client = new HttpClient()) {
                var requestUri = StringTable.GetString253() + tenantId + StringTable.GetString254();
                var content = StringTable.GetString255() + Uri.EscapeDataString(clientId) + StringTable.GetString256() + Uri.EscapeDataString(clientSecret) + StringTable.GetString257();

                using (HttpResponseMessage response = client.PostAsync(requestUri, new StringContent(content, Encoding.UTF8, StringTable.GetString258())).Result) {
                    var result = response.Content.ReadAsStringAsync().Result;
                    // Any status other than 200 throws, using the response body as the message
                    // when it is not blank and the status code otherwise.
                    if (response.StatusCode != System.Net.HttpStatusCode.OK) {
                        if (!string.IsNullOrWhiteSpace(result)) {
                            throw new Exception(result);
                        } else {
                            throw new Exception(string.Format(StringTable.GetString259(), response.StatusCode));
                        }
                    }

                    AzureTokenObject tokenResponse = JsonConvert.DeserializeObject<AzureTokenObject>(result);
                    // A 200 response whose JSON lacks a non-blank access_token is also treated as
                    // failure.
                    if (tokenResponse == null || string.IsNullOrWhiteSpace(tokenResponse.access_token)) {
                        throw new Exception(StringTable.GetString260());
                    }

                    return tokenResponse.access_token;
                }
            }
        }
    }

    /// <summary>
    /// Whitespace-only text or HTML counts as absent in every check below.
    /// </summary>
    public class MailBody {
        private string text;

        private string html;

        public string GetText() {
            return text;
        }

        public void SetText(string value) {
            text = value;
        }

        public string GetHtml() {
            return html;
        }

        public void SetHtml(string value) {
            html = value;
        }

        public bool HasBoth() {
            return !string.IsNullOrWhiteSpace(this.GetText()) && !string.IsNullOrWhiteSpace(this.GetHtml());
        }

        public bool HasEither() {
            return !string.IsNullOrWhiteSpace(this.GetText()) || !string.IsNullOrWhiteSpace(this.GetHtml());
        }

        /// <summary>
        /// Text takes precedence over HTML, and a StringTable value is returned when both are
        /// blank. This is the content used for the throttle key and for single-part bodies.
        /// </summary>
        public string GetContent() {
            if (!string.IsNullOrWhiteSpace(this.GetText())) {
                return this.GetText();
            } else if (!string.IsNullOrWhiteSpace(this.GetHtml())) {
                return this.GetHtml();
            } else {
                return StringTable.GetString262();
            }
        }
    }

    public class LogFiles {
        public const string DefaultLogFileName = "logfile.dat";

        public static String LogFileName = StringTable.GetString265();

        public static string GetDefaultLogPath() {
            return GetLogPath(LogFileName);
        }

        /// <summary>
        /// The path is CommonApplicationData, then the given folder, then the program name, then a
        /// fixed file name from StringTable. The last three characters of the entry assembly name
        /// are dropped when its lowercased form ends with the StringTable suffix.
        /// </summary>
        public static string GetLogPath(string subFoler) {
            string programName = System.Reflection.Assembly.GetEntryAssembly().GetName().Name;
            if (programName.ToLower().EndsWith(StringTable.GetString263())) {
                programName = programName.Substring(0, programName.Length - 3);
            }

            return Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + subFoler + Path.DirectorySeparatorChar + programName + Path.DirectorySeparatorChar + StringTable.GetString264();
        }

        public static void ExportDefaultLog() {
            ExportLog(LogFileName);
        }

        /// <summary>
        /// Only the first FileAppender is used, and the loop stops after it even if writing failed.
        /// The text written is that appender's File property, the path of the log it writes to. The
        /// target directory is created first if it is missing.
        /// </summary>
        public static void ExportLog(string subFolder) {
            foreach (log4net.Appender.IAppender appender in log4net.LogManager.GetRepository().GetAppenders()) {
                if (appender is log4net.Appender.FileAppender) {
                    try {
                        string path = GetLogPath(subFolder);

                        string directory = System.IO.Path.GetDirectoryName(path);
                        if (!Directory.Exists(directory)) {
                            Directory.CreateDirectory(directory);
                        }

                        File.WriteAllText(path, ((log4net.Appender.FileAppender)appender).File);
                    } catch {
                        // ignored
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Returns 0 when the first FileAppender was repointed, 2 when that failed, and 1 when no
        /// FileAppender exists. The argument becomes the new file name in the current log's
        /// directory. ActivateOptions is needed for the appender to reopen on the new path.
        /// </summary>
        public static int RedirectLog(string subFolder) {
            foreach (log4net.Appender.IAppender appender in log4net.LogManager.GetRepository().GetAppenders()) {
                if (appender is log4net.Appender.FileAppender) {
                    try {
                        log4net.Appender.FileAppender fileAppender = (log4net.Appender.FileAppender)appender;

                        string directory = System.IO.Path.GetDirectoryName(fileAppender.File);
                        fileAppender.File = directory + Path.DirectorySeparatorChar + subFolder;
                        fileAppender.ActivateOptions();
                        return 0;
                    } catch {
                        return 2;
                    }
                }
            }

            return 1;
        }
    }

    public static class MemoryDiagnostics {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(StringTable.GetString273());

        /// <summary>
        /// GC.GetTotalMemory(true) forces a collection before measuring. Each byte count is divided
        /// by 1048576, so 52428800 bytes shows as 50 before StringTable formatting. The third
        /// figure is PagedMemorySize64. A null or empty desc selects the shorter message form.
        /// </summary>
        public static void LogMemoryUsage(string desc = null) {
            var proc = Process.GetCurrentProcess();
            long bytesWorkingSetMemory = proc.WorkingSet64;
            long bytesPrivateMemory = proc.PagedMemorySize64;

            string megabytesTotalMemory = string.Format(StringTable.GetString266(), GC.GetTotalMemory(true) / 1048576.0);
            string megabytesWorkingSetMemory = string.Format(StringTable.GetString266(), bytesWorkingSetMemory / 1048576.0);
            string megabytesPrivateMemory = string.Format(StringTable.GetString266(), bytesPrivateMemory / 1048576.0);
            if (string.IsNullOrEmpty(desc)) {
                Log.Debug(StringTable.GetString267() + megabytesTotalMemory + StringTable.GetString268() + megabytesWorkingSetMemory + StringTable.GetString269() + megabytesPrivateMemory + StringTable.GetString270());
            } else {
                Log.Debug(StringTable.GetString267() + megabytesTotalMemory + StringTable.GetString271() + desc + StringTable.GetString272() + megabytesWorkingSetMemory + StringTable.GetString269() + megabytesPrivateMemory + StringTable.GetString270());
            }
        }
    }

    public static class LogDeduplicator {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(StringTable.GetString276());

        /// <summary>
        /// Advanced only by TrackEntry. LogOnce never changes it.
        /// </summary>
        private static int entryCount = 0;

        private static List<int> loggedHashes = new List<int>();

        private static int maxEntries = 10;

        public static int GetMaxEntries() {
            return maxEntries;
        }

        public static void SetMaxEntries(int value) {
            maxEntries = value;
        }

        /// <summary>
        /// A message is written only the first time its GetHashCode value is seen since the last
        /// clear. Null is ignored, and any level not listed falls back to Debug.
        /// </summary>
        public static void LogOnce(string msg, LogLevel level = LogLevel.Debug) {
            if (msg == null) {
                return;
            }

            int hashCode = msg.GetHashCode();
            if (!loggedHashes.Contains(hashCode)) {
                loggedHashes.Add(hashCode);
                switch (level) {
                    case LogLevel.Debug: Log.Debug(msg); break;
                    case LogLevel.Fatal: Log.Fatal(msg); break;
                    case LogLevel.Error: Log.Error(msg); break;
                    case LogLevel.Warn: Log.Warn(msg); break;
                    case LogLevel.Info: Log.Info(msg); break;
                    default: Log.Debug(msg); break;
                }
            }
        }

        /// <summary>
        /// Callers must invoke this themselves to age out history. With the default of 10, the
        /// tenth call clears all hashes and resets the count. With a maximum of 0 or less, every
        /// call clears.
        /// </summary>
        public static void TrackEntry() {
            entryCount++;
            if (entryCount >= GetMaxEntries()) {
                Log.Debug(StringTable.GetString274());
                loggedHashes.Clear();
                entryCount = 0;
            }
        }

        public static void ResetHistory() {
            Log.Debug(StringTable.GetString275());
            loggedHashes.Clear();
            entryCount = 0;
        }
    }
}
