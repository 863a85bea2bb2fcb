/*
 * Empty class in the shifts namespace, with no members or behavior.
 */
namespace NORDEVEX.API.Definitions.Shifts {
  public class NamespaceDoc {
  }
}
