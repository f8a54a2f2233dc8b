/*
 * Holds an optional row count together with where and order-by strings.
 */
namespace Net2WebAPI.DAOs
{
    public class ApiGetEventsParameters
    {
        public int? RowCount { get; set; }
        public string Where { get; set; }
        public string OrderBy { get; set; }
    }
}
