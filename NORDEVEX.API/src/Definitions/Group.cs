/*
 * Adds no members, so a group is only the shared definition fields.
 */
namespace NORDEVEX.API.Definitions {
  public class Group : BaseDefinition
  {
  }
}
