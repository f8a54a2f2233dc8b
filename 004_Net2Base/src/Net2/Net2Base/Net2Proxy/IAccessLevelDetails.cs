/*
 * Access level details exposed both as a typed data set and as a list of views.
 */
using System.Collections.Generic;

namespace Net2Base.Net2Proxy
{
  public interface IAccessLevelDetails
  {
    AccessLevelDetailSet AccessLevelDetailsDataSource { get; }

    List<IAccessLevelDetailView> AccessLeveldetailsList();
  }
}
