/*
 * Sends visitor emails built from a plain-text and an HTML template, both read from disk once by
 * the constructor. SendVisitorCardEmail renders the visitor id as a QR image in a temporary file,
 * sends it as an attachment and deletes the file afterwards; SendBasicEmail sends only the
 * template bodies with the given code. Both format the validity dates through DateFormat, fill the
 * text template with raw values and the HTML template with an encoded email, and log the recipient
 * and dates alongside MaskedValue rather than the code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

using log4net;

using QR.Helper;

using CoreFiles;

namespace App.Visitors
{
    public class EmailSender
    {
        #region FIELDS

        /// <summary>
        /// Written to the debug log in place of the code, so log entries carry no code value.
        /// </summary>
        private const string MaskedValue = "****";

        private string mailSender;
        private string subject;
        private string textTemplate;
        private string htmlTemplate;
        private string dateFormat;

        private static readonly ILog logger = LogManager.GetLogger(Caching.StringTable.Text037());

        #endregion

        #region CTOR

        /// <summary>
        /// Reads both templates in full as UTF-8; a missing or unreadable file throws here, so
        /// construction fails instead of a later send.
        /// </summary>
        public EmailSender(
            string mailSender,
            string subject,
            string textTemplateFilePath,
            string htmlTemplateFilePath,
            string dateFormat)
        {
            this.mailSender = mailSender;
            this.subject = subject;
            this.dateFormat = dateFormat;

            textTemplate = File.ReadAllText(textTemplateFilePath, Encoding.UTF8);
            htmlTemplate = File.ReadAllText(htmlTemplateFilePath, Encoding.UTF8);
        }

        #endregion

        #region OPERATIONS

        /// <summary>
        /// The text body shows the id formatted with a table format, while the QR image encodes the
        /// id's plain ToString. The HTML body hides the code value whenever an image path exists.
        /// The finally block deletes the temporary image whether sending succeeds or throws; if
        /// image generation itself throws, the path is still null and nothing is deleted.
        /// </summary>
        public bool SendVisitorCardEmail(
            int visitorId,
            string email,
            DateTime fromTime,
            DateTime toTime,
            bool useOneDateFormat)
        {
            string imgFilePath = null;

            var dt1String = useOneDateFormat ? DateFormat(fromTime, true) : DateFormat(fromTime, false);
            var dt2String = useOneDateFormat ? DateFormat(toTime, true) : DateFormat(toTime, false);

            try
            {
                var visitorIdString = visitorId.ToString(Caching.StringTable.Text027());

                logger.DebugFormat(
                    Caching.StringTable.Text028(),
                    email, MaskedValue, dt1String, dt2String);

                imgFilePath = GenerateQRImageFile(visitorId);

                var msg = new CertificateTools.MailBody();
                msg.SetText(GetMessageBody(email, dt1String, dt2String, visitorIdString));
                msg.SetHtml(GetMessageBody(email, dt1String, dt2String, visitorIdString, imgFilePath != null));

                return CertificateTools.Mailer.SendBodyDefaultSender(email, subject, msg, new List<string> { imgFilePath }, true);
            }
            finally
            {
                if (!string.IsNullOrEmpty(imgFilePath))
                {
                    File.Delete(imgFilePath);
                }
            }
        }

        /// <summary>
        /// No attachment is created, so the HTML body always shows the code and null is passed as
        /// the attachment list.
        /// </summary>
        public bool SendBasicEmail(
            string code,
            string email,
            DateTime fromTime,
            DateTime toTime,
            bool useOneDateFormat)
        {
            var dt1String = useOneDateFormat ? DateFormat(fromTime, true) : DateFormat(fromTime, false);
            var dt2String = useOneDateFormat ? DateFormat(toTime, true) : DateFormat(toTime, false);

            logger.DebugFormat(
                Caching.StringTable.Text029(),
                email, MaskedValue, dt1String, dt2String);

            var msg = new CertificateTools.MailBody();
            msg.SetText(GetMessageBody(email, dt1String, dt2String, code));
            msg.SetHtml(GetMessageBody(email, dt1String, dt2String, code, false));

            return CertificateTools.Mailer.SendBodyDefaultSender(email, subject, msg, null, false);
        }
        #endregion

        #region HELPERS

        private string HtmlEncode(string text)
        {
            return WebUtility.HtmlEncode(text);
        }

        private string GetMessageBody(
            string email,
            string fromTime,
            string toTime,
            string code)
        {
            var s = textTemplate
                .Replace(Caching.StringTable.Text030(), email)
                .Replace(Caching.StringTable.Text031(), fromTime)
                .Replace(Caching.StringTable.Text032(), toTime)
                .Replace(Caching.StringTable.Text033(), code);

            return s;
        }

        /// <summary>
        /// Only the email is HTML-encoded; the date strings and code are inserted as given. With
        /// hideCodeValue set, the code token gets a fixed table string instead of the code.
        /// </summary>
        private string GetMessageBody(
            string email,
            string fromTime,
            string toTime,
            string code,
            bool hideCodeValue)
        {
            var s = htmlTemplate
                .Replace(Caching.StringTable.Text030(), HtmlEncode(email))
                .Replace(Caching.StringTable.Text031(), fromTime)
                .Replace(Caching.StringTable.Text032(), toTime);

            if (hideCodeValue)
            {
                s = s.Replace(Caching.StringTable.Text033(), Caching.StringTable.Text034());
            }
            else
            {
                s = s.Replace(Caching.StringTable.Text033(), code);
            }

            return s;
        }

        /// <summary>
        /// The file name combines the visitor id with the current tick count, so repeated sends for
        /// the same visitor use different files in the temp folder. The caller is responsible for
        /// deleting the file.
        /// </summary>
        private string GenerateQRImageFile(int visitorId)
        {
            var imageFilePath = Path.Combine(Path.GetTempPath(), string.Format(Caching.StringTable.Text035(), visitorId, DateTime.Now.Ticks));

            var factory = BarcodeHelper.GetFactory(BarcodeSymbology.CodeQr);

            var image = factory.Draw(visitorId.ToString(), 0);

            image.Save(imageFilePath);

            return imageFilePath;
        }

        /// <summary>
        /// Formats with dateFormat; when oneDateFormat is set, the formatted text and the DateTime
        /// itself are passed together to a table format string, which produces the final text.
        /// </summary>
        private string DateFormat(DateTime dt, bool oneDateFormat)
        {
            string s = dt.ToString(dateFormat);

            if (oneDateFormat)
            {
                s = string.Format(Caching.StringTable.Text036(), s, dt);
            }

            return s;
        }

        #endregion
    }
}
