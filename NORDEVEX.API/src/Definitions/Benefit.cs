using System;

namespace NORDEVEX.API.Definitions {
  /// <summary>
  /// Represents a record in the Benefits table
  /// </summary>
  public class Benefit {
    /// <summary>
    /// Hours granted to CategoryId between StartDate and EndDate.
    /// </summary>
    public double AmountHours { get; set; }

    public int CategoryId { get; set; }

    public System.DateTime EndDate { get; set; }

    public int Id { get; set; }

    public System.DateTime StartDate { get; set; }
  }
}
