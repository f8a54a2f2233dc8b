/*
 * Events exposed as an untyped DataSet and as an int-keyed dictionary of event views.
 */
using System.Collections.Generic;
using System.Data;

namespace Net2Base.Net2Proxy
{
  public interface IEvents
  {
    DataSet EventsDataSource { get; }

    Dictionary<int, IEventView> EventsList();
  }
}
