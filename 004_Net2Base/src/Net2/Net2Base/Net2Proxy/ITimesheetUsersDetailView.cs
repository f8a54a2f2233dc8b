/*
 * Read-only timesheet profile of one user: ids and names, department and staff category, active
 * and viewer flags, activation date, and holiday allowance with float adjustments for the prior,
 * current and next year. It also gives the expected working day, start time and break length in
 * seconds.
 */
using System;

namespace Net2Base.Net2Proxy
{
  public interface ITimesheetUsersDetailView
  {
    int userID { get; }

    int departmentID { get; }

    int staffCategoryId { get; }

    string firstName { get; }

    string middleName { get; }

    string surname { get; }

    string departmentName { get; }

    bool activeInd { get; }

    bool showInViewer { get; }

    DateTime activateDate { get; }

    string staffCategoryName { get; }

    int holidayAllowance { get; }

    int workingDay { get; }

    DateTime expectedStartTime { get; }

    int expectedBreakSeconds { get; }

    float holidayAdjustmentPriorYear { get; }

    float holidayAdjustmentThisYear { get; }

    float holidayAdjustmentNextYear { get; }
  }
}
