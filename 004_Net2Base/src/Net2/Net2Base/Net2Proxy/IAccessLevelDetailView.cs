/*
 * Read-only access level detail row that joins a level, an area with its address and subaddress,
 * and a timezone.
 */
namespace Net2Base.Net2Proxy
{
  public interface IAccessLevelDetailView
  {
    int AccessLevelId { get; }

    string AccessLevelName { get; }

    int Address { get; }

    int AreaId { get; }

    string AreaName { get; }

    short SubAddr { get; }

    int TimezoneId { get; }

    string TimezoneName { get; }
  }
}
