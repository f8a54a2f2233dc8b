/*
 * Plain door view object, filled one per row by DoorsType.DoorsList from a DoorsSet table.
 */
namespace Net2Base.Net2Proxy
{
    public class DoorViewType : IDoorView
    {
        public int Id { get; set; }

        public int Address { get; set; }

        public string Name { get; set; }

        public int DoorOpenTime { get; set; }

        public int DoorType { get; set; }

        public int StatusFlag { get; set; }

        public int DoorGroupId { get; set; }
    }
}
