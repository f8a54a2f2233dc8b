/*
 * Read-only view of a reader area: its area id, name and timezone id.
 */
namespace Net2Base.DAO
{
  public interface IReaderAreaView
  {
    int AreaId { get; }

    string ReaderAreaName { get; }

    int TimezoneId { get; }
  }
}
