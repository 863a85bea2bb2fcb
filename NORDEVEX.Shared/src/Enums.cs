namespace NORDEVEX.Shared
{
    /// <summary>
    /// Languages of the user interface; Arabic is drawn right-to-left.
    /// </summary>
    public enum En_UILanguage
    {
        English = 0,
        Arabic = 1
    }

    /// <summary>
    /// Optional modules of the application that forms show or hide.
    /// </summary>
    public enum En_SecurityOwner
    {
        Department = 0,
        Task = 1
    }

    /// <summary>
    /// Time periods a report can cover: presets, a custom range, or a policy's pay period.
    /// </summary>
    public enum En_ReportPeriods
    {
        Today = 0,
        Yesterday = 1,
        ThisWeek = 2,
        LastWeek = 3,
        ThisMonth = 4,
        LastMonth = 5,
        ThisYear = 6,
        LastYear = 7,
        Custom = 8,
        PayPeriod = 9
    }

    /// <summary>
    /// How an employee's wage is given.
    /// </summary>
    public enum En_WageType
    {
        Hourly = 0,
        Salary = 1
    }

    /// <summary>
    /// Values of a pay policy's PayPeriod.
    /// </summary>
    public enum En_PayPeriod
    {
        Weekly = 1,
        Biweekly = 2,
        Semimonthly = 3,
        Monthly = 4
    }
}
