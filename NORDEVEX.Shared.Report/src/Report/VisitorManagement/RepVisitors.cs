namespace NORDEVEX.Shared.Report.VisitorManagement
{
  using CrystalDecisions.CrystalReports.Engine;

  /// <summary>
  /// The typed visitors report (its .rpt layout is not part of this tree).
  /// </summary>
  public class RepVisitors : ReportClass
  {
  }
}
