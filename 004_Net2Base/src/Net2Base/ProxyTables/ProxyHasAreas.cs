/*
 * Row shape with a nullable area id and a nullable flag.
 */
namespace Net2Base.Net2Proxy
{
    internal class ProxyHasAreas
    {
        public int? AreaID { get; set; }
        public bool? OutsideWorld { get; set; }
    }
}
