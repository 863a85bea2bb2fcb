/*
 * Pairs one employee id with that employee's miscellaneous entries.
 */
using NORDEVEX.API.Timecard;

namespace NORDEVEX.API.Transactions {
  public class EmployeeMiscEntries {
    public int EmployeeId { get; set; }
    public MiscEntry[] MiscEntries { get; set; }
  }
}
