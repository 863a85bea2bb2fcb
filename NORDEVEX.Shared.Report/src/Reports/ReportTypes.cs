namespace NORDEVEX.Shared.Reports
{
  /// <summary>
  /// The filter (the user's choices) a report runs with.
  /// </summary>
  public interface IReportFilter
  {
  }

  /// <summary>
  /// The report options the option pages edit.
  /// </summary>
  public interface IExtendedOptions
  {
  }

  /// <summary>
  /// Gives the value of a report parameter to a data set.
  /// </summary>
  public interface IReportParameterGetter
  {
  }

  /// <summary>
  /// Describes a data set of a report.
  /// </summary>
  public class DataSetInfo
  {
  }
}
