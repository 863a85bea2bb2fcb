using System;
using CookComputing.XmlRpc;
using NORDEVEX.API.Definitions.Shifts;

namespace NORDEVEX.API.Schedules {
  /// <summary>
  /// Inherits ShiftGroupId and ShiftNumber, so a schedule equals any ShiftId naming the same shift.
  /// </summary>
  public class Schedule : ShiftId
  {
    /// <summary>
    /// The day of the Schedule
    /// </summary>
    public DateTime Date { get; set; }

    /// <summary>
    /// Department under which the Schedule was created
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? DepartmentId { get; set; }

    /// <summary>
    /// Determines whether the Employee is allowed to float this schedule
    /// </summary>
    public Boolean Floater { get; set; }

    /// <summary>
    /// Job under which the Schedule was created
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? JobId { get; set; }

    /// <summary>
    /// Restricts the working hours the Employee is allowed to work in this schedule
    /// </summary>
    public Boolean RestrictDuration { get; set; }

    /// <summary>
    /// Determines whether this schedule is just a Work of a Break
    /// </summary>
    public Boolean Work { get; set; }
  }
}
