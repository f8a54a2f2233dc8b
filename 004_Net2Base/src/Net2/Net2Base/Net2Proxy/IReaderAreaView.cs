/*
 * Reader area view with its area id, name and timezone id.
 */
namespace Net2Base.Net2Proxy
{
  public interface IReaderAreaView
  {
    int AreaId { get; }

    string ReaderAreaName { get; }

    int TimezoneId { get; }
  }
}
