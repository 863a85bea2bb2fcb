/*
 * Hour limits and switches for reporting work exceptions, including the minors list.
 */
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Definitions.Policies {
  public class ExceptionOptions
  {
    public double ConsHoursWork { get; set; }

    public double DayHoursWorkMax { get; set; }

    public double DayHoursWorkMin { get; set; }

    /// <summary>
    /// The only member here that may be missing from an incoming struct; when it is missing, the
    /// array stays null.
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public Minors[] Minors { get; set; }

    public double OvertimeHoursWork { get; set; }

    public double PeriodHoursWorkMax { get; set; }

    public double PeriodHoursWorkMin { get; set; }

    public bool ReportExceptions { get; set; }

    public bool ReportMinors { get; set; }
  }
}
