using System;

namespace NORDEVEX.API.Definitions {
  /// <summary>
  /// All definitions have at least ID, Name and Active Attributes
  /// </summary>
  public abstract class BaseDefinition {
    /// <summary>
    /// Shared by all definitions; Active hides a record without deleting it.
    /// </summary>
    public Boolean Active { get; set; }

    /// <summary>
    /// Short code, separate from the display Name.
    /// </summary>
    public string Code { get; set; }

    public int Id { get; set; }

    public string Name { get; set; }
  }
}
