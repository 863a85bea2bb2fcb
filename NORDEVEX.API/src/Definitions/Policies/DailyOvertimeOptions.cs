/*
 * Daily overtime settings over an array of rows; a new instance has daily overtime on and a
 * next-day start limit of 15.
 */
namespace NORDEVEX.API.Definitions.Policies {
  public class DailyOvertimeOptions
  {
    public DailyOvertimeOptions()
    {
      UseDaily = true;
      NextDayStartLimit = 15;
    }

    public bool AccrueToNextDay { get; set; }

    public DailyOvertime[] DailyOvertimes { get; set; }

    public double NextDayStartLimit { get; set; }

    public bool UseDaily { get; set; }
  }
}
