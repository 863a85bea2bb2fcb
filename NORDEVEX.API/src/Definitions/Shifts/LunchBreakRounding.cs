namespace NORDEVEX.API.Definitions.Shifts {
  /// <summary>
  /// Represents the Lunch Break Rounding rule
  /// </summary>
  public class LunchBreakRounding : BaseDefinition
  {
    /// <summary>
    /// Rounding steps applied to lunch or break lengths.
    /// </summary>
    public RoundingDetail[] Details { get; set; }
  }
}
