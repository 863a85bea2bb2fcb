/*
 * Row of a per-employee wage report: id, code and name, the days covered, overtime and regular
 * amounts, wage, wage type and category, a read-only total, and a GetWage calculation that
 * implementers supply.
 */
using System;
using System.Collections.Generic;

namespace NORDEVEX.Shared.Desktop
{
    public interface IRepTCEmployeeWages
    {
        int Id { get; }

        string Code { get; }

        string Name { get; }

        List<DateTime> Days { get; }

        decimal M_OT1 { get; }

        decimal M_OT2 { get; }

        decimal M_OT3 { get; }

        decimal Wage { get; set; }

        En_WageType wage_type { get; set; }

        int CategoryID { get; set; }

        decimal Money { get; set; }

        decimal OT1 { get; set; }

        decimal OT2 { get; set; }

        decimal OT3 { get; set; }

        decimal REG { get; set; }

        decimal Total { get; }

        decimal GetWage();
    }
}
