/*
 * Sends an email described by the JSON body, but only when the caller permits mail and every
 * attachment reference passes a prefix and substring check; otherwise it logs a warning and writes
 * false. The body supplies text and HTML parts, recipient, subject, attachment references and an
 * inline flag. These are gathered into a message builder and handed to the default-sender mail
 * routine, whose boolean outcome becomes the result.
 */
using System;
using System.Collections.Generic;

using log4net;
using a;

using B;
using App.ServerHost;
using Net2JsonRestServer.Json;
using Net2Base.WebSocket.Server;
using Net2Base.WebSocket.Net;
using App.Text;
using EmailMessageBuilder = CertificateTools.MailBody;
using EmailSender = CertificateTools.Mailer;

namespace Net2Web.Handlers
{
    using AcuClient = global::AcuClient.AcuManager;
    //************************************************************************
    /// <summary>
    /// e-mail message sending.
    /// </summary>
    //************************************************************************
    public class SendEmailHandler : RestHandlerBase
    {
        private static readonly ILog log = LogManager.GetLogger(StringTable.Text226());

        //********************************************************************
        /// <summary>
        /// HttpServer can send an email message using EmailSender.
        /// </summary>
        /// <param name="e">
        /// Incoming Net2 API Command.
        /// </param>
        /// <param name="n2api">
        /// Instance of AcuClient.
        /// </param>
        //********************************************************************
        public SendEmailHandler(HttpRequestEventArgs e, AcuClient n2api, bool allowSendMail)
            : base(e, n2api)
        {
            SendEmailRecordReq req =
                ReadJsonBody<SendEmailRecordReq>(e.Request,
                                                   StringTable.Text221(), false);

            // Starts false so that every path that skips sending, whether mail is disallowed or an
            // attachment is rejected, reports failure.
            bool success = false;

            if (allowSendMail)
            {
                EmailMessageBuilder emailPiece = new EmailMessageBuilder();
                emailPiece.SetText(req.msgText);
                emailPiece.SetHtml(req.msgHtml);

                string recipient = req.recipient;

                List<string> attachments = null;
                // A null or empty attachment array leaves attachments null, so the mail call
                // receives null rather than an empty list and the check loop below is skipped.
                if ((req.attachments != null) && (req.attachments.Length > 0))
                {
                    attachments = new List<string>(req.attachments);
                }

                bool inlineAttachments = req.attachInline;

                // keep track of whether the caller requested legitimate binary media IDs for attachments
                bool requestOkay = true;

                if (attachments != null)
                {
                    // Each reference must be non-empty, begin with one StringTable text and
                    // contain another; IsNullOrEmpty runs first, so StartsWith is never called on
                    // null. Example: if the second entry lacks the prefix, the loop stops there,
                    // nothing is sent, and false is written.
                    foreach (string attachment in attachments)
                    {
                        if (
                                (String.IsNullOrEmpty(attachment))                             // empty attachments not allowed
                            ||  (!attachment.StartsWith(StringTable.Text222()))  // or malformed binary media URLs
                            ||  (!attachment.Contains(StringTable.Text223())) // or any other URLs
                            )
                        {
                            requestOkay = false;                              //     then ring alarm bell
                            log.Warn(StringTable.Text224());
                            break;
                        }
                    }
                }

                if (requestOkay)
                {
                    success =
                        EmailSender.SendBodyDefaultSender(recipient, req.subject, emailPiece, attachments, inlineAttachments);
                }
            }
            else
            {
                // With mail disallowed the body is still parsed above, but no message is built and
                // the result stays false.
                log.Warn(StringTable.Text225());
            }

            WriteResult(success);
        }
    }
}
