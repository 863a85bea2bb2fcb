using System;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Timecard {
  /// <summary>
  /// Hours or money booked to a category outside of punches.
  /// </summary>
  public class MiscEntry
  {
    // Initializes some properties in case they are not set when sending this class
    public MiscEntry()
    {
      // New entries start as status 1, so sending one without setting Status never sends zero.
      Status = 1;
    }

    /// <summary>
    /// Type of categorty. If true then it will accumulate towards OT
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public bool? AccrueTowardsOT { get; set; }

    /// <summary>
    /// Amount of money, optional (monetary categories)
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public double? Amount { get; set; }

    /// <summary>
    /// Category identification, must be in Possible Reasons (Absences)
    /// Required parameter.
    /// </summary>
    public int CategoryId { get; set; }

    /// <summary>
    /// Optional; Ignore lets a reply without this member still deserialize, leaving it null.
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public string Comment { get; set; }

    /// <summary>
    /// Day of the record
    /// </summary>
    public DateTime Date { get; set; }

    /// <summary>
    /// Hours of categorty
    /// </summary>
    public double Hours { get; set; }

    /// <summary>
    /// Unique identifier
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Date and time of when record was inserted
    /// </summary>
    public DateTime InsertDate { get; set; }

    /// <summary>
    /// Identifier of the Employee who inserted the record
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? InsertEmployeeId { get; set; }

    /// <summary>
    /// Was this record inserted by the system?
    /// </summary>
    public bool IsSystemGenerated { get; set; }

    /// <summary>
    /// Overtime Level, each Category can have multiple levels of Overtime. This row refers to a specific Level
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? OTLevel { get; set; }

    /// <summary>
    /// For entries from punches - will be rounded from this date
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? RoundDate { get; set; }

    /// <summary>
    /// Identifiers if Misc Entry refers to a Terminated or Active status
    /// </summary>
    public int Status { get; set; }

    /// <summary>
    /// Identifier of the user who inserted the record
    /// </summary>
    public int UserId { get; set; }

    /// <summary>
    /// Identifier of the Department to be used (optional)
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? DepartmentId { get; set; }

    /// <summary>
    /// Identifier of the Job to be used (optional)
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? JobId { get; set; }

    /// <summary>
    /// Identifier of the Attendance Code to be used (Optional)
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? AttendanceCodeId { get; set; }
  }
}
