/*
 * A lunch or break applied automatically on a timecard, with its duration held as a double.
 */
namespace NORDEVEX.API.Timecard {
  public class AutomaticLunchBreak {
    public int Type { get; set; }
    public int ApplyMode { get; set; }
    public double Duration { get; set; }
    public bool IsPaid { get; set; }
  }
}
