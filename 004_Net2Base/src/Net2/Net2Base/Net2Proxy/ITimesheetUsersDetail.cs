/*
 * Timesheet user details exposed as an untyped DataSet and as an int-keyed dictionary of detail
 * views.
 */
using System.Collections.Generic;
using System.Data;

namespace Net2Base.Net2Proxy
{
  public interface ITimesheetUsersDetail
  {
    DataSet TimesheetUsersDetailDataSource { get; }

    Dictionary<int, ITimesheetUsersDetailView> TimesheetUsersDetailList();
  }
}
