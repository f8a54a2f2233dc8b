/*
 * Row shape with a nullable user id and a user name.
 */
namespace Net2Base.Net2Proxy
{
    internal class ProxyGetSystemEngineers
    {
        public int? UserID { get; set; }
        public string UserName { get; set; }
    }
}
