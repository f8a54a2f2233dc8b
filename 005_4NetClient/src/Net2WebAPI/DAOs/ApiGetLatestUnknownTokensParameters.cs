/*
 * Holds one optional maximum count, which a caller may leave null.
 */
namespace Net2WebAPI.DAOs
{
    public class ApiGetLatestUnknownTokensParameters
    {
        public int? Max { get; set; }
    }
}
