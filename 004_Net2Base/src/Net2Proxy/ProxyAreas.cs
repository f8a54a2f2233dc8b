/*
 * Two plain holders of nullable area-related values, with no behaviour; every property is read and
 * written freely.
 */
namespace Net2Base.Net2Proxy
{
    class ProxyGetAreaGateways
    {
        public int? PeripheralID { get; set; }
        public int? ToAreaID { get; set; }
    }
    class ProxyGetAreas
    {
        public int? AreaID { get; set; }
        public string AreaName { get; set; }
        public bool? OutsideWorld { get; set; }
    }
}
