/*
 * Define a pay policy and its option groups for overtime, holidays, return calls, minors and
 * weekly closing. Constructors seed numeric and flag defaults. Policy's constructor leaves every
 * nested option object (Bank, Exceptions, Holidays, Overtime, ReturnCall) null, and those members
 * are optional on the wire. Policy also satisfies IPolicyContainer by exposing its inherited Id
 * through an explicit id property, and ToString returns Name.
 */
using System;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Definitions.Policies
{
    public class HolidayOptions
    {
        /// <summary>
        /// Holidays start enabled with 8 added hours for both AddHours and UnworkedDaysAddHours, a
        /// 90-day qualifying period and PayRateWhenWorked 1. The rest start false, 0 or
        /// DateTime.MinValue.
        /// </summary>
        public HolidayOptions()
        {
            UseHolidays = true;
            UnworkedDaysAddHours = 8;
            QualifyMinDays = 90;
            PayRateWhenWorked = 1;
            AddHours = 8;
        }

        public double AddHours { get; set; }
        public bool ApplyNotSheduled { get; set; }
        public bool HoursTowardOT { get; set; }
        public double MultiplyHours { get; set; }
        public bool MultiplyHoursEnabled { get; set; }
        public int PayRateWhenWorked { get; set; }
        public int QualifyMinDays { get; set; }
        public int RequireWorkSched { get; set; }
        public bool Reset { get; set; }
        public DateTime ResetTime { get; set; }
        public double UnworkedDaysAddHours { get; set; }
        public bool UseHolidays { get; set; }
    }
}


namespace NORDEVEX.API.Definitions.Policies
{
    /// <summary>
    /// No constructor, so a new instance has Enabled false and all limits 0.
    /// </summary>
    public class Minors
    {
        public int Age { get; set; }
        public double DayMax { get; set; }
        public bool Enabled { get; set; }
        public DateTime LastOut { get; set; }
        public double WeekMax { get; set; }
    }

}


namespace NORDEVEX.API.Definitions.Policies
{
    /// <summary>
    /// No defaults: a fresh definition has CalculateOT false and Multiplier and PeriodLimit 0.
    /// </summary>
    public class OvertimeDefinition
    {
        public bool CalculateOT { get; set; }
        public double Multiplier { get; set; }
        public double PeriodLimit { get; set; }
    }

    public class OvertimeOptions
    {
        /// <summary>
        /// Creates all three required OvertimeDefinition members so they are never null on a new
        /// instance; Consecutive, Daily and Weekly stay null.
        /// </summary>
        public OvertimeOptions()
        {
            UseOvertime = true;
            Overtime1 = new OvertimeDefinition();
            Overtime2 = new OvertimeDefinition();
            Overtime3 = new OvertimeDefinition();
        }

        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public ConsecutiveOvertimeOptions Consecutive { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public DailyOvertimeOptions Daily { get; set; }
        public OvertimeDefinition Overtime1 { get; set; }
        public OvertimeDefinition Overtime2 { get; set; }
        public OvertimeDefinition Overtime3 { get; set; }
        public bool UseOvertime { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public WeeklyOvertimeOptions Weekly { get; set; }
    }

    public class Policy : BaseDefinition, NORDEVEX.Shared.Interfaces.IPolicyContainer
    {
        /// <summary>
        /// Sets scalar defaults only; every nested options object must be assigned separately
        /// before use.
        /// </summary>
        public Policy()
        {
            StickyRoundStart = 30;
            StickyRoundEnd = 30;
            SemimonthlyDays = 15;
            // Depends on the day the object is built: DateTime.Today gives local midnight of that
            // date.
            PayStartDate = DateTime.Today;
            PayPeriod = 1;
            MissOutPunch = 14;
            MaxOutInPunch = 4;
            IgnoreOpposingFuncKey = 60;
            IgnoreDuplicateFuncKey = 60;
            GeneralResetSG = true;
        }

        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public BankOptions Bank { get; set; }
        public bool ClosePeriod { get; set; }
        public DateTime ClosePeriodAt { get; set; }
        public double DefaultWorkTotal { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public ExceptionOptions Exceptions { get; set; }
        public bool GeneralResetSG { get; set; }
        public DateTime GeneralResetSGTime { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public HolidayOptions Holidays { get; set; }
        public int IgnoreDuplicateFuncKey { get; set; }
        public int IgnoreOpposingFuncKey { get; set; }
        public double LinkBackOverride { get; set; }
        public double MaxOutInPunch { get; set; }
        public double MissOutPunch { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public OvertimeOptions Overtime { get; set; }
        public int PayPeriod { get; set; }
        public DateTime PayStartDate { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public ReturnCallOptions ReturnCall { get; set; }
        public int SemimonthlyDays { get; set; }
        public double StickyRoundEnd { get; set; }
        public double StickyRoundStart { get; set; }

        /// <summary>
        /// Explicit implementation, reachable only through an IPolicyContainer reference; it
        /// returns the inherited Id.
        /// </summary>
        int NORDEVEX.Shared.Interfaces.IPolicyContainer.id
        {
            get { return Id; }
        }

        /// <summary>
        /// Returns Name as is, so the result is null when Name is unset.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

}


namespace NORDEVEX.API.Definitions.Policies
{
    public class ReturnCallOptions
    {
        /// <summary>
        /// Return calls start disabled: UseReturnCall is false, with RcRate 1 and RcHours 0.
        /// </summary>
        public ReturnCallOptions()
        {
            RcRate = 1;
        }

        public double RcHours { get; set; }
        public int RcRate { get; set; }
        public bool UseReturnCall { get; set; }
    }

    public class WeeklyOvertimeOptions
    {
        /// <summary>
        /// Weekly overtime starts enabled and biweekly with WeekDays 1; CloseTimecard starts false
        /// and CloseTimecardAt at DateTime.MinValue.
        /// </summary>
        public WeeklyOvertimeOptions()
        {
            WeekDays = 1;
            UseWeekly = true;
            IsBiweekly = true;
        }

        public bool CloseTimecard { get; set; }
        public DateTime CloseTimecardAt { get; set; }
        public bool IsBiweekly { get; set; }
        public bool UseWeekly { get; set; }
        public int WeekDays { get; set; }
    }
}
