/*
 * Outside-rounding definition that adds four integer settings to the shared fields.
 */
namespace NORDEVEX.API.Definitions.Shifts {
  public class OutsideRounding : BaseDefinition
  {
    public int Round { get; set; }

    public int RoundOut { get; set; }

    public int Split { get; set; }

    public int SplitOut { get; set; }
  }
}
