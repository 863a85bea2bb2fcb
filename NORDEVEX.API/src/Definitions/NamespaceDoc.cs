/*
 * Empty class in this namespace, with no members and no behavior.
 */
namespace NORDEVEX.API.Definitions {
  public class NamespaceDoc {
  }
}
