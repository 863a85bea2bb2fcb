using System;
using System.Globalization;

namespace NORDEVEX.Shared.Desktop
{
    /// <summary>
    /// Creates the objects the dialogs work on.
    /// </summary>
    public static class Dependencies
    {
        public static IReportDate CreateReportDate()
        {
            return new ReportDate();
        }
    }

    /// <summary>
    /// A report's time period. SelectionStart and SelectionEnd are the first and last day of the
    /// range that Period gives, counted from today: a preset, the custom dates, or the pay period
    /// PayPeriodBack periods back of the policy PayPeriodPolicyId.
    /// </summary>
    public class ReportDate : IReportDate
    {
        public ReportDate()
        {
            // A new instance covers today only.
            this.Period = En_ReportPeriods.Today;
            this.CustomDateStart = DateTime.Today;
            this.CustomDateEnd = DateTime.Today;
        }

        public DateTime CustomDateEnd { get; set; }

        public DateTime CustomDateStart { get; set; }

        public int PayPeriodBack { get; set; }

        public int PayPeriodPolicyId { get; set; }

        public En_ReportPeriods Period { get; set; }

        public DateTime SelectionStart
        {
            // Each getter recomputes from DateTime.Today. Reading start and end across midnight
            // can mix two days.
            get { return this.GetRange(out _); }
        }

        public DateTime SelectionEnd
        {
            get
            {
                DateTime end;
                this.GetRange(out end);
                return end;
            }
        }

        private DateTime GetRange(out DateTime end)
        {
            DateTime today = DateTime.Today, start;
            switch (this.Period)
            {
                case En_ReportPeriods.Today:
                case En_ReportPeriods.Yesterday:
                    start = this.Period == En_ReportPeriods.Today ? today : today.AddDays(-1);
                    end = start;
                    return start;

                case En_ReportPeriods.ThisWeek:
                case En_ReportPeriods.LastWeek:
                    // This is the day offset from the culture's first weekday. Wednesday with
                    // Monday first gives 2; Sunday with Monday first gives (7+0-1)%7 = 6.
                    int fromFirstDay = (7 + today.DayOfWeek - CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek) % 7;
                    start = today.AddDays(-fromFirstDay - (this.Period == En_ReportPeriods.LastWeek ? 7 : 0));
                    end = start.AddDays(6);
                    return start;

                case En_ReportPeriods.ThisMonth:
                case En_ReportPeriods.LastMonth:
                    // The month is built from day 1, so AddMonths never clips. Last month in March
                    // gives Feb 1 to Feb 28 or 29.
                    start = new DateTime(today.Year, today.Month, 1).AddMonths(this.Period == En_ReportPeriods.LastMonth ? -1 : 0);
                    end = start.AddMonths(1).AddDays(-1);
                    return start;

                case En_ReportPeriods.ThisYear:
                case En_ReportPeriods.LastYear:
                    start = new DateTime(today.Year - (this.Period == En_ReportPeriods.LastYear ? 1 : 0), 1, 1);
                    end = start.AddYears(1).AddDays(-1);
                    return start;

                case En_ReportPeriods.Custom:
                    // Times are dropped, and start is not checked to be on or before end.
                    end = this.CustomDateEnd.Date;
                    return this.CustomDateStart.Date;

                case En_ReportPeriods.PayPeriod:
                    // PayPeriodPolicyId is used as the key into the loaded policies. PayPeriodBack
                    // counts periods back from the current one.
                    var policy = GlobalSettings.LoadPolicies(false)[this.PayPeriodPolicyId];
                    start = policy.PayStartDate;
                    GlobalSettings.GetCurrentPayPeriod(ref start, out end, policy.PayPeriod, this.PayPeriodBack, policy.SemimonthlyDays);
                    return start;

                default:
                    // Any period not handled above throws.
                    throw new ArgumentOutOfRangeException("Period", this.Period, "Unknown report period.");
            }
        }
    }
}
