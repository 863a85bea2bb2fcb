/*
 * Hours paid under one differential mode, together with their coefficient.
 */
namespace NORDEVEX.API.Timecard {
  public class DifferentialHours {
    public double Coefficient { get; set; }
    public double Hours { get; set; }
    public int Mode { get; set; }
  }
}
