/*
 * Pairs one employee id with that employee's array of schedules.
 */
namespace NORDEVEX.API.Schedules {
  public class EmployeeSchedule {
    public int EmployeeId { get; set; }
    public Schedule[] Schedules { get; set; }
  }
}
