/*
 * Row shape of a door controller query: serial number, name and sub-address.
 */
namespace Net2CountedAccessMgr.DAOs
{
    public class QueryGetDoorControllers
    {
        public int? SerialNumber { get; set; }

        public string PeripheralName { get; set; }

        public short? SubAddress { get; set; }
    }
}
