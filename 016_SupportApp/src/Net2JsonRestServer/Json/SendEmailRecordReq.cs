using System;
using Newtonsoft.Json;

namespace Net2JsonRestServer.Json
{
    /// <summary>
    /// Request body for sending one email. attachInline reads as false when omitted, which means
    /// separate file attachments. attachments is null, not empty, when omitted.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class SendEmailRecordReq
    {
        //********************************************************************
        /// <summary>
        /// Email subject -- short description of email message.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string subject { get; set; }
        //********************************************************************
        /// <summary>
        /// Text version of email message -- fall-back if HTML version is
        /// manually disabled in email server settings.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string msgText { get; set; }
        //********************************************************************
        /// <summary>
        /// HTML version of email message -- this is used by default unless
        /// particularly blocked.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string msgHtml { get; set; }
        //********************************************************************
        /// <summary>
        /// The recipient of the email -- functional address (user's or
        /// '?'-style magic address).
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string recipient { get; set; }
        //********************************************************************
        /// <summary>
        /// Array of attachments, for example logos or other similar linked
        /// media files.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public string[] attachments { get; set; }
        //********************************************************************
        /// <summary>
        /// Should attachments be inlined or included as separate file
        /// attachments.  TRUE means inline.
        /// </summary>
        //********************************************************************
        [JsonProperty]
        public bool attachInline { get; set; }
    }
}
