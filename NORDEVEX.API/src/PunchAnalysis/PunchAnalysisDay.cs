using System;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.PunchAnalysis {
  /// <summary>
  /// Represents a single day analysis of absenses, flex hours, etc.
  /// </summary>
  public class PunchAnalysisDay
  {
    /// <summary>
    /// Amount of time the employee has actually worked
    /// </summary>
    public DateTime ActualWorkedHours { get; set; }

    /// <summary>
    /// Amount of break time the employee has taken
    /// </summary>
    public DateTime BreakActual { get; set; }

    /// <summary>
    /// Total Break time allowed for the employee (according to their Shift/ShiftGroup)
    /// </summary>
    public DateTime BreakScheduled { get; set; }

    /// <summary>
    /// Employee the analysis day belongs to.
    /// </summary>
    public int EmployeeId { get; set; }

    /// <summary>
    /// Whether or not this record is a manufactured flex record. True if its been manufactured
    /// </summary>
    public Boolean IsFlex { get; set; }

    /// <summary>
    /// True when the day has no attendance for the scheduled shift.
    /// </summary>
    public Boolean IsAbsent { get; set; }

    /// <summary>
    /// Day analysed. Duration members are carried as DateTime values whose time of day holds the
    /// amount.
    /// </summary>
    public DateTime Date { get; set; }

    /// <summary>
    /// Amount of Lunch time the employee has taken
    /// </summary>
    public DateTime LunchActual { get; set; }

    /// <summary>
    /// Total Lunch time allowed for the employee (according to their Shift/ShiftGroup)
    /// </summary>
    public DateTime LunchScheduled { get; set; }

    /// <summary>
    /// The employee's actual Clock In time.
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? InActual { get; set; }

    /// <summary>
    /// The employee's scheduled Clock In time (according to their shift)
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? InScheduled { get; set; }

    /// <summary>
    /// The employee's actual Clock Out time.
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? OutActual { get; set; }

    /// <summary>
    /// The employee's scheduled Clock Out time (according to their shift)
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? OutScheduled { get; set; }

    /// <summary>
    /// The amount of Total Shift Duration time the employee has
    /// </summary>
    public DateTime TotalShiftDuration { get; set; }
  }
}
