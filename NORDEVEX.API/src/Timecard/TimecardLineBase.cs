/*
 * Base timecard line holding the date, the optional category, division, department and job ids,
 * and the regular, three overtime, money and unpaid amounts. It also carries manual, missing and
 * system-generated flags and optional start and stop times.
 */
using System;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Timecard {
  public class TimecardLineBase {
    /// <summary>
    /// Each optional id is nullable and may be missing; a null value is left out when the line is
    /// sent.
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? CategoryId { get; set; }

    public DateTime Date { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? DepartmentId { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? DivisionId { get; set; }

    public bool IsManual { get; set; }

    /// <summary>
    /// Missing hours for this day
    /// </summary>
    public bool IsMissing { get; set; }

    public bool IsSystemGenerated { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? JobId { get; set; }

    /// <summary>
    /// Money amount
    /// </summary>
    public double Money { get; set; }

    public double OT1 { get; set; }

    public double OT2 { get; set; }

    public double OT3 { get; set; }

    public double Reg { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? StartDate { get; set; }

    /// <summary>
    /// Status has no default in this class: TimecardLine sets it to 1 in its constructor, while a
    /// plain base line starts at 0.
    /// </summary>
    public int Status { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? StopDate { get; set; }

    /// <summary>
    /// Hours that are unpaid
    /// </summary>
    public double Unpaid { get; set; }
  }
}
