/*
 * Pairs one employee id with that employee's punches, exposed as transactions.
 */
using NORDEVEX.API.Timecard;

namespace NORDEVEX.API.Transactions {
  public class EmployeeTransactions {
    public int EmployeeId { get; set; }
    public Punch[] Transactions { get; set; }
  }
}
