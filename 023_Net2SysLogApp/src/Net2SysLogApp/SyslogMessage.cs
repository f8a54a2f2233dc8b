/*
 * Base for message sources, each reporting its kind, File or Default, and a name.
 */
namespace Net2SyslogBridge
{
    public abstract class MessageSource
    {
        public enum SourceKind
        {
            File,
            Default
        }
        public abstract SourceKind GetKind();
        public abstract string GetName();
    }
}
