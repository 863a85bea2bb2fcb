/*
 * Empty class in the policies namespace, with no members or behavior.
 */
namespace NORDEVEX.API.Definitions.Policies {
  public class NamespaceDoc {
  }
}
