using System;

namespace NORDEVEX.API.Definitions.Shifts {
  /// <summary>
  /// Represents a differential used within a shift group
  /// </summary>
  public class Differential
  {
    /// <summary>
    /// Amount applied by Mode between From and To on the DaysOfWeek days.
    /// </summary>
    public Double Amount { get; set; }

    /// <summary>
    /// Days the differential applies on, held as one integer.
    /// </summary>
    public Int32 DaysOfWeek { get; set; }

    public DateTime From { get; set; }

    public Int32 Mode { get; set; }

    public DateTime To { get; set; }
  }
}
