using System;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Definitions.Shifts {
  /// <summary>
  /// Lunch or break inside a shift. Its times are DateTime values holding minutes.
  /// </summary>
  public class LunchBreak
  {
    public LunchBreak()
    {
      // A new entry defaults to Type 1, a lunch, so it is never sent as type zero.
      Type = 1;
    }

    /// <summary>
    /// Only for Lunches: When to apply the duration of the lunch: = 1 AnyTime, 2 = When closest punch in period
    /// </summary>
    public int ApplyMode { get; set; }

    /// <summary>
    /// Duration in minutes, this is what the lunch break will be
    /// </summary>
    public DateTime Duration { get; set; }

    /// <summary>
    /// Only used if From = StartAt, this is a DateTime of minutes (always assumed today) of how many from the start of the shift
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? Elapsed { get; set; }

    /// <summary>
    /// if type = Lunch, the PunchTime From is from 1 = Start of Shift, 2 = End of Shift, 3 = StartAt
    /// </summary>
    public int? From { get; set; }

    /// <summary>
    /// Whether or not this break/lunch is paid
    /// </summary>
    public bool IsPaid { get; set; }

    /// <summary>
    /// For MaxPunch Exceptions - this is the max a punch can be to be valid
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? MaxPunch { get; set; }

    /// <summary>
    /// For MinPunch Exceptions - this is the min a punch must be if applicable
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? MinWork { get; set; }

    /// <summary>
    /// For MinimumDuration exception, this is the min duration minutes
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? MinimumDuration { get; set; }

    /// <summary>
    /// Whether or not to pay outside of the shift
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public Boolean? PayOutside { get; set; }

    /// <summary>
    /// Identifies if the exception for duration is to be excluded from having work time within the lunch break/exclude from work
    /// </summary>
    public bool RestrictDuration { get; set; }

    /// <summary>
    /// Only used if From = StartAt, this is a DateTime of an actual of when the lunch break will start
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public DateTime? StartAt { get; set; }

    /// <summary>
    /// 1 = Lunch, 2 = Break, 3 = Lunch/Break, 4=HardBreak (Hard), 5=HardLunch (Hard). Lunch and Hard will get skipped in auto process, not Manuals
    /// </summary>
    public int Type { get; set; }
  }
}
