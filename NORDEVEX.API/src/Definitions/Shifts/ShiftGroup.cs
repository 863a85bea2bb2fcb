/*
 * Shift group definition that holds the group's shifts and differentials and refers to optional
 * rounding rules by id.
 */
using System;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Definitions.Shifts {
  /// <summary>
  /// Represents a shift group used within the system
  /// </summary>
  public class ShiftGroup : BaseDefinition
  {
    /// <summary>
    /// Each rounding rule id is nullable and may be missing from an incoming struct; a null id is
    /// left out when the record is sent.
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? BreakRoundingId { get; set; }

    /// <summary>
    /// Holds the differentials themselves; the UseDifferentials flag is a separate switch.
    /// </summary>
    public Differential[] Differentials { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? InOutRoundingId { get; set; }

    public Boolean IsFlex { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? LunchRoundingId { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? OutsideRoundingId { get; set; }

    public Shift[] Shifts { get; set; }

    public Boolean UseDifferentials { get; set; }
  }
}
