/*
 * Row shape for door data. Every numeric field is nullable, so an absent value stays null instead
 * of becoming zero.
 */
namespace Net2Base.Net2Proxy
{
    internal class ProxyViewDoors
    {
        #region Public Properties

        public int? ID { get; set; }
        public int? Address { get; set; }

        public string Name { get; set; }

        public int? DoorOpenTime { get; set; }
        public int? Type { get; set; }
        public int? StatusFlag { get; set; }
        public int? DoorGroupId { get; set; }
        public int? SortKey { get; set; }
        #endregion Public Properties

    }
}
