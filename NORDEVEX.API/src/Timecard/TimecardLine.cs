/*
 * Extends a base timecard line with differentials, employee status, start and stop punches, a
 * shift key, rounded times, automatic lunches and wage data. Most of these may be missing from an
 * incoming XML-RPC struct.
 */
using System;
using CookComputing.XmlRpc;
using NORDEVEX.API.Definitions.Shifts;

namespace NORDEVEX.API.Timecard {
  public class TimecardLine : TimecardLineBase
  {
    // Initializes some properties in case they are not set when sending this class
    public TimecardLine()
    {
      // Status starts at 1, so a line that is never assigned a status is sent with 1 rather than
      // 0.
      Status = 1;
    }

    /// <summary>
    /// Differentials has no ignore mapping, so an incoming struct must contain it.
    /// </summary>
    public DifferentialPay[] Differentials { get; set; }

    /// <summary>
    /// Status of the employee
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public EmployeeStatusInTimecard EmployeeStatus { get; set; }

    /// <summary>
    /// IsForecast also has no ignore mapping and must be present when a line is received.
    /// </summary>
    public bool IsForecast { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public MiscEntry MiscEntry { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? RoundedStart { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? RoundedStop { get; set; }

    /// <summary>
    /// Uses the shift key type, whose equality compares both the group id and the shift number.
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public ShiftId ShiftId { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public Punch StartPunch { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public Punch StopPunch { get; set; }

    /// <summary>
    /// Lunches and Breaks, sorted chronologically
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public AutomaticLunchBreak[] AutoLunchesBreaks { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public double? Wage { get; set; }

    /// <summary>
    /// A plain int marked ignore: when it is missing it stays 0, and it is always sent.
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int WageType { get; set; }
  }
}
