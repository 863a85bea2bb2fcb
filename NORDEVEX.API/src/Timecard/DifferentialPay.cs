/*
 * Wraps an array of differential hour entries; a timecard line holds an array of these.
 */
namespace NORDEVEX.API.Timecard {
  public class DifferentialPay {
    public DifferentialHours[] Hours { get; set; }
  }
}
