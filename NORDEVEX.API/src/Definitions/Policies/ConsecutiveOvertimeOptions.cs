/*
 * Settings for consecutive-day overtime with their tiers; the reset and split-qualify-day flags
 * start true, while the use flag starts false.
 */
namespace NORDEVEX.API.Definitions.Policies {
  public class ConsecutiveOvertimeOptions
  {
    public ConsecutiveOvertimeOptions()
    {
      SplitQualifyDay = true;
      Reset = true;
    }

    public ConsecutiveDay[] ConsecutiveOvertime { get; set; }

    public bool Reset { get; set; }

    public bool SplitQualifyDay { get; set; }

    public bool UseConsecutiveDays { get; set; }
  }
}
