// Stand-in for SyslogNet.Client.Serialization: the RFC 5424 serializer that 023_Net2SysLogApp creates
// (header, structured data, UTF-8 message with BOM), written from RFC 5424.
namespace SyslogNet.Client.Serialization
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;

    public interface ISyslogMessageSerializer
    {
        void Serialize(SyslogMessage message, Stream stream);
    }

    public class SyslogRfc5424MessageSerializer : ISyslogMessageSerializer
    {
        public static HashSet<char> sdNameDisallowedChars = new HashSet<char> { ' ', '=', ']', '"' };

        public void Serialize(SyslogMessage message, Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append('<').Append((int)message.Facility * 8 + (int)message.Severity).Append('>').Append(message.Version);
            sb.Append(' ').Append(message.DateTimeOffset.HasValue ? message.DateTimeOffset.Value.ToString("yyyy-MM-ddTHH:mm:ss.ffffffK", CultureInfo.InvariantCulture) : "-");
            sb.Append(' ').Append(Field(message.HostName, 255, false)).Append(' ').Append(Field(message.AppName, 48, false));
            sb.Append(' ').Append(Field(message.ProcId, 128, false)).Append(' ').Append(Field(message.MsgId, 32, false)).Append(' ');
            int elements = 0;
            if (message.StructuredDataElements != null)
            {
                foreach (StructuredDataElement element in message.StructuredDataElements)
                {
                    sb.Append('[').Append(Field(element.SdId, 32, true));
                    foreach (KeyValuePair<string, string> p in element.Parameters)
                    {
                        string value = (p.Value ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("]", "\\]");
                        sb.Append(' ').Append(Field(p.Key, 32, true)).Append("=\"").Append(value).Append('"');
                    }
                    sb.Append(']');
                    elements++;
                }
            }
            if (elements == 0)
            {
                sb.Append('-');
            }
            byte[] head = Encoding.UTF8.GetBytes(sb.ToString());
            stream.Write(head, 0, head.Length);
            if (!string.IsNullOrWhiteSpace(message.Message))
            {
                byte[] body = Encoding.UTF8.GetBytes(message.Message);
                stream.WriteByte((byte)' ');
                stream.Write(new byte[] { 0xEF, 0xBB, 0xBF }, 0, 3);
                stream.Write(body, 0, body.Length);
            }
        }

        // PRINTUSASCII only (and no SD-NAME specials where asked), cut to the field's length; NILVALUE when empty.
        private static string Field(string value, int maxLength, bool sdName)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value ?? "")
            {
                if (c >= '!' && c <= '~' && !(sdName && sdNameDisallowedChars.Contains(c)) && sb.Length < maxLength)
                {
                    sb.Append(c);
                }
            }
            return sb.Length == 0 ? "-" : sb.ToString();
        }
    }
}
