/*
 * Read-only door record with id, address, name, open time, type, status flag and group id.
 */
namespace Net2Base.Net2Proxy
{
  public interface IDoorView
  {
    int Id { get; }

    int Address { get; }

    string Name { get; }

    int DoorOpenTime { get; }

    int DoorType { get; }

    int StatusFlag { get; }

    int DoorGroupId { get; }
  }
}
