/*
 * Doors exposed as a data set and as a list of views, and the int-to-name dictionary is marked
 * obsolete.
 */
using System;
using System.Collections.Generic;

namespace Net2Base.Net2Proxy
{
  public interface IDoors
  {
    [Obsolete]
    Dictionary<int, string> DoorsDictionary();

    DoorsSet DoorsDataSource { get; }

    List<IDoorView> DoorsList();
  }
}
