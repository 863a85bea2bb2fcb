/*
 * Pairs one employee id with base timecard lines only, which omit the punch and shift details.
 */
namespace NORDEVEX.API.Timecard {
  public class EmployeeTimecardsLite {
    public int EmployeeId { get; set; }
    public TimecardLineBase[] Timecards { get; set; }
  }
}
