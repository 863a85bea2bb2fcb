using System;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Timecard {
  /// <summary>
  /// A single clock event. Nullable members marked Ignore may be absent in either direction.
  /// </summary>
  public class Punch {

    // Initializes some properties in case they are not set when sending this class
    public Punch()
    {
      // Status defaults to 1 so a new punch is not sent with status zero.
      Status = 1;
    }

    /// <summary>
    /// Action of this Punch: 1 = Unknown, 2 = Clock In, 3 = Clock Out
    /// </summary>
    public int Action { get; set; }

    /// <summary>
    /// ClockDate that was effectively used by the timecard engine. This includes a possible device offset
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? ActualTime { get; set; }

    /// <summary>
    /// If this punch is a start punch, can specify an attendance code
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? AttendanceCodeId { get; set; }

    /// <summary>
    /// Date and time of the punch
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? ClockDate { get; set; }

    /// <summary>
    /// Punch comment
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public string Comment { get; set; }

    /// <summary>
    /// Optional department for the punch; null when the member is absent.
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? DepartmentId { get; set; }

    /// <summary>
    /// Device that recorded the punch; required, as it has no Ignore mapping.
    /// </summary>
    public int DeviceId { get; set; }

    /// <summary>
    /// Unique identifier
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Image of the punch
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public byte[] Image { get; set; }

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
    /// Optional job for the punch; null when the member is absent.
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? JobId { get; set; }

    /// <summary>
    /// The date of the actual hardware punch that occurred. This might differ from ClockDate if a transfer was required
    /// </summary>
    public DateTime OriginalDate { get; set; }

    /// <summary>
    /// If set to true, this punch will not be linked back or forward. A result of a previous punch, i.e. punch in when not close to scheduled in
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public bool? OverrideLinkBack { get; set; }

    /// <summary>
    /// Whether or not to override the lunch break set on the ShiftGroup
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public bool? OverrideLunchBreak { get; set; }

    /// <summary>
    /// Whether or not to override rounding set on the employee's ShiftGroup
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public bool? OverrideRounding { get; set; }

    /// <summary>
    /// Hypothetical date of the punch used for Flex Hours and Missed Punch calculations
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? RoundDate { get; set; }

    /// <summary>
    /// Date of the shift this punch is associated with
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? ScheduledTime { get; set; }

    /// <summary>
    /// Punch status - terminated or active
    /// </summary>
    public int Status { get; set; }

    /// <summary>
    /// Identifier of the user who inserted the record
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? UserId { get; set; }
  }
}
