/*
 * Message source of kind Default whose name comes from a resource string; it holds no state.
 */
namespace Net2SyslogBridge
{
    using at;

    internal class DefaultMessageSource : MessageSource
    {
        public override SourceKind GetKind()
        {
            return SourceKind.Default;
        }
        public override string GetName()
        {
            return ResourceStrings.ar();
        }
    }
}
