/*
 * Row shape passed as the type argument for event queries; every value-type column is nullable, so
 * each can hold no value. EventRepository uses it only as a type argument and reads rows into
 * EventsExDAO by column name.
 */
namespace Net2SysLog.DAOs
{
    using System;

    public class QueryGetEvents
    {
        public int? EventID { get; set; }
        public DateTime? EventTime { get; set; }
        public int? UserID { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public int? SerialNumber { get; set; }
        public short? SubAddress { get; set; }
        public string PeripheralName { get; set; }
        public short? EventTypeID { get; set; }
        public string EventTypeDescription { get; set; }
        public short? EventSubTypeID { get; set; }
        public string EventSubTypeDescription { get; set; }
        public string EventDetails { get; set; }
        public int? CardNumber { get; set; }
        public bool? DeviceDeleted { get; set; }
    }
}
