/*
 * Holds one user's image as a string in a single settable property.
 */
namespace Net2JsonRestServer.DAOs
{
    public class QueryGetUserImage
    {
        public string ImageData { get; set; }
    }
}
