/*
 * Event view object. Its stored fields are raw values, and several read-only properties derive
 * from them: enum casts of EventType and EventSubType, and date and time strings split from
 * EventDateTime.
 */
using System;
namespace Net2Base.Net2Proxy
{
    public class MyEventType : IEventView
    {
        #region Public Properties

        public int Address { get; set; }
        public int CardNumber { get; set; }
        public string Details { get; set; }
        public int EventId { get; set; }
        public string EventDescription { get; set; }
        public string EventSubDescription { get; set; }
        public Int16 EventSubType { get; set; }

        /// <summary>
        /// A plain cast, so a sub-type number not defined in the enum still converts without error
        /// and simply has no named member.
        /// </summary>
        public EventViewEnums.Net2EventSubTypes EventSubTypeEnumerated => (EventViewEnums.Net2EventSubTypes)EventSubType;

        public DateTime EventDateTime { get; set; }

        /// <summary>
        /// Custom format string. The result depends only on EventDateTime, not on the other fields.
        /// </summary>
        public string EventDate => EventDateTime.ToString("yyyy-MM-dd");

        /// <summary>
        /// Uses a 24-hour clock with two-digit fields. In .NET custom formats ':' is the culture's
        /// time separator, not a fixed colon.
        /// </summary>
        public string EventTime => EventDateTime.ToString("HH:mm:ss");

        /// <summary>
        /// Casts the short EventType, declared at the end of the class, with the same no-validation
        /// behaviour as the sub-type cast.
        /// </summary>
        public EventViewEnums.Net2EventTypes EventTypeEnumerated => (EventViewEnums.Net2EventTypes)EventType;

        public string EventTypeDescription { get; set; }

        public int InputId { get; set; }

        public int IoBoardId { get; set; }

        public string DeviceName { get; set; }
        public int OutputId { get; set; }
        public Int16 SubAddress { get; set; }
        public string Username { get; set; }

        #endregion Public Properties
        public int UserId { get; set; }
        public int LinkedEvent { get; set; }
        public bool OnLineInd { get; set; }
        public Int16 AcuStatus { get; set; }
        public short EventType { get; set; }
    }
}
