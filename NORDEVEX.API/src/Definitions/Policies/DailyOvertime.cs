/*
 * One daily overtime row with three thresholds; a new row starts active at level 1, with reset
 * off.
 */
using System;

namespace NORDEVEX.API.Definitions.Policies {
  public class DailyOvertime
  {
    public DailyOvertime()
    {
      OTLevelId = 1;
      Active = true;
    }

    public bool Active { get; set; }

    public double OT1 { get; set; }

    public double OT2 { get; set; }

    public double OT3 { get; set; }

    public Int32 OTLevelId { get; set; }

    public bool Reset { get; set; }
  }
}
