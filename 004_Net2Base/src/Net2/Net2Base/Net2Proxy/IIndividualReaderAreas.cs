/*
 * Reader areas exposed as a typed data set and as a dictionary of views, plus an int-keyed
 * dictionary of timezone names.
 */
using System.Collections.Generic;

namespace Net2Base.Net2Proxy
{
  public interface IIndividualReaderAreas
  {
    IndividualReaderAreasSet IndividualReaderAreasDataSource { get; }

    Dictionary<int, IReaderAreaView> IndividualReaderAreasDictionary();

    Dictionary<int, string> TimezonesDictionary();
  }
}
