/*
 * One tier of consecutive-day overtime; both overtime level fields start at 1, and the other
 * numbers start at 0.
 */
using System;

namespace NORDEVEX.API.Definitions.Policies {
  public class ConsecutiveDay
  {
    public ConsecutiveDay()
    {
      OTLevelAfter = 1;
      OTLevel = 1;
    }

    public double DailyMin { get; set; }

    public Int32 DaysCount { get; set; }

    public Int32 OTLevel { get; set; }

    public Int32 OTLevelAfter { get; set; }

    public double QualifyAfter { get; set; }

    public double TotalMin { get; set; }
  }
}
