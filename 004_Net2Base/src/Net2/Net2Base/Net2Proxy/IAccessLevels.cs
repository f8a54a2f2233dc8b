/*
 * Access levels exposed as a typed data set and as an int-to-name dictionary.
 */
using System.Collections.Generic;

namespace Net2Base.Net2Proxy
{
  public interface IAccessLevels
  {
    AccessLevelsSet AccessLevelsDataSource { get; }

    Dictionary<int, string> AccessLevelsDictionary();
  }
}
