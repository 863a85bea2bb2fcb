using CookComputing.XmlRpc;

namespace NORDEVEX.API.Definitions.Shifts {
  /// <summary>
  /// Key of a shift. Value equality allows use in dictionaries and sets.
  /// </summary>
  public class ShiftId {
    /// <summary>
    /// The shift group that a shift is assigned to
    /// </summary>
    public int ShiftGroupId { get; set; }

    public int ShiftNumber { get; set; }

    public override int GetHashCode()
    {
      // Unique while ShiftNumber stays below 1000; group 2, shift 5 gives 2005.
      return ShiftGroupId * 1000 + ShiftNumber;
    }

    public override bool Equals(object obj)
    {
      ShiftId other = obj as ShiftId;
      // Matches any ShiftId subclass, such as Schedule, with equal values; null never matches.
      return other != null && other.ShiftGroupId == this.ShiftGroupId && other.ShiftNumber == this.ShiftNumber;
    }
  }

}
