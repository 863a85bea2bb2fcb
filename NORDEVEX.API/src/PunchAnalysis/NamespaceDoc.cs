/*
 * Empty class in the punch analysis namespace, with no members or behavior.
 */
namespace NORDEVEX.API.PunchAnalysis {
  public class NamespaceDoc {
  }
}
