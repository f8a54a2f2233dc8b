/*
 * Holds an optional event ID and an optional address, both nullable, with no JSON attributes.
 */
namespace Net2WebAPI.DAOs
{
    public class ApiAcknowledgeAlarmsParameters
    {
        public int? EventID { get; set; }
        public int? Address { get; set; }
    }
}
