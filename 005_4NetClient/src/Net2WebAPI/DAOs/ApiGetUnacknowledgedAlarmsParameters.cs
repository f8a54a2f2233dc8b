/*
 * Holds optional maximum rows, event ID and address, all of them nullable.
 */
namespace Net2WebAPI.DAOs
{
    public class ApiGetUnacknowledgedAlarmsParameters
    {
        public int? MaxRows { get; set; }
        public int? EventID { get; set; }
        public int? Address { get; set; }
    }
}
