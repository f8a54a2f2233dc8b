/*
 * File message source holding a path: the parameterless constructor keeps the resource default
 * path with Default mode, the other stores the given path with Custom mode. Its kind is always
 * File.
 */
namespace Net2SyslogBridge
{
    using at;

    internal class PathMessageSource : MessageSource
    {
        public enum PathMode
        {
            Default,
            Custom
        }

        private PathMode mode;
        private string path = ResourceStrings.aq();

        public PathMessageSource()
        {
            mode = PathMode.Default;
        }
        public PathMessageSource(string path)
        {
            this.path = path;
            mode = PathMode.Custom;
        }

        public string GetPath()
        {
            return path;
        }
        public PathMode GetMode()
        {
            return mode;
        }
        public override SourceKind GetKind()
        {
            return SourceKind.File;
        }
        public override string GetName()
        {
            return ResourceStrings.aR();
        }
    }
}
