using System;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Definitions.Shifts {
  /// <summary>
  /// One shift in a group; Start and Stop use the date Jan-01-1900.
  /// </summary>
  public class Shift
  {
    /// <summary>
    /// Gross shift duration in minutes
    /// </summary>
    public double Gross { get; set; }

    /// <summary>
    /// Group and number pair identifying this shift.
    /// </summary>
    public ShiftId Id { get; set; }

    /// <summary>
    /// Lunches and Breaks, not necessarily sorted chronologically
    /// </summary>
    public LunchBreak[] LunchesAndBreaks { get; set; }

    /// <summary>
    /// Shift start defined as a DateTime (with Date set to Jan-01-1900)
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? Start { get; set; }

    /// <summary>
    /// Shift stop defined as a DateTime (with Date set to Jan-01-1900)
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? Stop { get; set; }

    /// <summary>
    /// Tota shift Duration in minutes
    /// </summary>
    public double Total { get; set; }
  }
}
