using Net2;
using FC;
using PortalServer.DAOs;
using System;
using static PortalServer.DAOs.GetTimeZones;

namespace AL_MergeHandling.DAOs
{
    public class QueryGetAccessTimeZones
    {
        public int? TimeZoneId { get; set; }
        public string Name { get; set; }
        public short? Day { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }

    }
}
