/*
 * Empty class in the timecard namespace, with no members or behavior.
 */
namespace NORDEVEX.API.Timecard {
  public class NamespaceDoc {
  }
}
