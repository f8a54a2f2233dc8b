// Stand-in for SyslogNet.Client's message types (Severity, Facility, SyslogMessage, StructuredDataElement):
// only the members that 023_Net2SysLogApp calls; values as in RFC 5424.
namespace SyslogNet.Client
{
    using System;
    using System.Collections.Generic;

    public enum Severity
    {
        Alert = 1,
        Critical = 2,
        Error = 3,
        Warning = 4,
        Notice = 5,
        Informational = 6,
        Debug = 7
    }

    public enum Facility
    {
        LocalUse2 = 18
    }

    public class StructuredDataElement
    {
        public StructuredDataElement(string sdId, Dictionary<string, string> parameters)
        {
            SdId = sdId;
            Parameters = parameters;
        }

        public string SdId { get; private set; }
        public Dictionary<string, string> Parameters { get; private set; }
    }

    public class SyslogMessage
    {
        public static Facility DefaultFacility { get; set; }

        public SyslogMessage(DateTimeOffset? dateTimeOffset, Facility facility, Severity severity, string hostName, string appName, string procId, string msgId, string message, params StructuredDataElement[] structuredDataElements)
        {
            DateTimeOffset = dateTimeOffset;
            Facility = facility;
            Severity = severity;
            HostName = hostName;
            AppName = appName;
            ProcId = procId;
            MsgId = msgId;
            Message = message;
            StructuredDataElements = structuredDataElements;
        }

        public int Version { get { return 1; } }
        public DateTimeOffset? DateTimeOffset { get; private set; }
        public Facility Facility { get; private set; }
        public Severity Severity { get; private set; }
        public string HostName { get; private set; }
        public string AppName { get; private set; }
        public string ProcId { get; private set; }
        public string MsgId { get; private set; }
        public string Message { get; private set; }
        public IEnumerable<StructuredDataElement> StructuredDataElements { get; private set; }
    }
}
