namespace NORDEVEX.API.Definitions.Shifts {
  /// <summary>
  /// Represents the IO round
  /// </summary>
  public class InOutRounding : BaseDefinition
  {
    /// <summary>
    /// IO rounding details for duration
    /// </summary>
    public RoundingDetail[] DurationDetails { get; set; }

    /// <summary>
    /// IO rounding details for start
    /// </summary>
    public RoundingDetail[] StartDetails { get; set; }

    /// <summary>
    /// IO rounding details for stop
    /// </summary>
    public RoundingDetail[] StopDetails { get; set; }
  }
}
