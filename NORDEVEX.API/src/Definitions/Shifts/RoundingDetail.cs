using System;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Definitions.Shifts {
  /// <summary>
  /// Represents the rounding detail
  /// </summary>
  public class RoundingDetail
  {
    /// <summary>
    /// Category ID to use for rounding minutes
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? AttendanceCodeId { get; set; }

    /// <summary>
    /// Identifies whether or not to round
    /// </summary>
    public Boolean Round { get; set; }

    /// <summary>
    /// Identifies whether or not to round if within 5 or less minutes
    /// </summary>
    public int RoundTo { get; set; }

    /// <summary>
    /// Threshold paired with RoundTo for this rounding step.
    /// </summary>
    public int Value { get; set; }
  }
}
