/*
 * Declares two record holders; ProxyGetTimezones adds SLotID, StartTime, EndTime and Day to the
 * TimezoneID that both carry.
 */
using System;

namespace Net2Base.Net2Proxy
{
    class ProxyGetTimezoneID
    {
        public int? TimezoneID { get; set; }
    }
    class ProxyGetTimezones
    {
        public int? SLotID { get; set; }
        public int? TimezoneID { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public short? Day { get; set; }
    }
}
