/*
 * An employee's benefit balance figures for one category, with a taken count, the current cycle
 * start and a carry-over cap. Nothing here computes Left from the other figures, so it holds
 * whatever value was set.
 */
using System;

namespace NORDEVEX.API.Timecard {
  public class EmployeeBenefits {
    public int CategoryId { get; set; }
    public double CarriedOver { get; set; }
    public double Accrued { get; set; }
    public double ManuallyAdded { get; set; }
    public double Taken { get; set; }
    public double Allowed { get; set; }
    public double Left { get; set; }
    public int TakenCount { get; set; }
    public System.DateTime CurrentCycleStartDate { get; set; }
    public double MaxCarryOver { get; set; }
  }
}
