/*
 * Empty class in the root namespace, with no members or behavior.
 */
namespace NORDEVEX.API {
  public class NamespaceDoc {
  }
}
