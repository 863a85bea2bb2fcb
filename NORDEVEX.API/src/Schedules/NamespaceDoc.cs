/*
 * Empty class in the schedules namespace, with no members or behavior.
 */
namespace NORDEVEX.API.Schedules {
  public class NamespaceDoc {
  }
}
