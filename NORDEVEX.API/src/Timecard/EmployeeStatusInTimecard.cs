using System;

namespace NORDEVEX.API.Timecard {
  /// <summary>
  /// Active or terminated state of an employee on one date.
  /// </summary>
  public class EmployeeStatusInTimecard {
    /// <summary>
    /// The date this record refers to
    /// Required
    /// </summary>
    public System.DateTime Date { get; set; }

    /// <summary>
    /// The TerminatePolicy that is in effect for this date
    /// Required
    /// </summary>
    public int PolicyId { get; set; }

    /// <summary>
    /// Identifies if the employee is active. (1=Active, 2=Terminated)
    /// Required
    /// </summary>
    public int Status { get; set; }
  }
}
