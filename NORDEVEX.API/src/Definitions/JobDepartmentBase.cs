/*
 * Adds bill rate, wage, a wage switch and a number to the shared definition fields.
 */
using System;

namespace NORDEVEX.API.Definitions {
  public class JobDepartmentBase : BaseDefinition {
    public double BillRate { get; set; }

    public Boolean UseWage { get; set; }

    public double Wage { get; set; }

    public string Number { get; set; }
  }
}
