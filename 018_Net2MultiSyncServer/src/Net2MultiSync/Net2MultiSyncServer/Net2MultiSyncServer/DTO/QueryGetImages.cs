/*
 * Data holder pairing a nullable user ID with image data and its hash string.
 */
namespace Net2MultiSyncServer.DAO
{
    using System;

    public class QueryGetImages
    {
        public Nullable<int> UserID { get; set; }

        public string ImageData { get; set; }

        public string ImageDataHash { get; set; }

    }
}
