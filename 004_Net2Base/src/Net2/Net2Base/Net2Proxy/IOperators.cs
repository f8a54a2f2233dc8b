/*
 * Operators exposed as a typed data set and as an int-keyed dictionary of user names.
 */
using System.Collections.Generic;

namespace Net2Base.Net2Proxy
{
  public interface IOperators
  {
    OperatorSet OperatorsDataSource { get; }

    Dictionary<int, string> UsersDictionary();
  }
}
