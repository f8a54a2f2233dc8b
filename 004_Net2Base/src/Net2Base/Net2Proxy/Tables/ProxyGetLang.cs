/*
 * Row shape with a single nullable Name field, used for language data.
 */
namespace Net2Base.Net2Proxy
{
    internal class ProxyGetLang
    {
        public string Name { get; set; }
    }
}
