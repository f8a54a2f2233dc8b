/*
 * Holds one polled event as nullable values (time, event id, serial number, sub-address, type,
 * subtype, user, card), each left null until assigned.
 */
using System;
using System.Data.SqlClient;

namespace Net2Base.DAO
{
    class ProxyPolledEvent
    {
        public DateTime? EventTime { get; set; }
        public int? EventID { get; set; }
        public int? SerialNumber { get; set; }
        public short? SubAddress { get; set; }
        public short? EventTypeID { get; set; }
        public short? EventSubTypeID { get; set; }
        public int? UserID { get; set; }
        public int? CardNumber { get; set; }
    }
}
