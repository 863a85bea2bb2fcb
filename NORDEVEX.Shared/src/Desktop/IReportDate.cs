/*
 * Date settings for a report: period kind, custom start and end, pay-period values, and read-only
 * selection bounds.
 */
using System;

namespace NORDEVEX.Shared.Desktop
{
    public interface IReportDate
    {
        DateTime CustomDateEnd { get; set; }
        DateTime CustomDateStart { get; set; }
        int PayPeriodBack { get; set; }
        int PayPeriodPolicyId { get; set; }
        En_ReportPeriods Period { get; set; }
        DateTime SelectionEnd { get; }
        DateTime SelectionStart { get; }
    }
}
