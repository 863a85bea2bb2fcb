/*
 * Pairs one employee id with that employee's full timecard lines.
 */
namespace NORDEVEX.API.Timecard {
  public class EmployeeTimecards {
    public int EmployeeId { get; set; }
    public TimecardLine[] Timecards { get; set; }
  }
}
