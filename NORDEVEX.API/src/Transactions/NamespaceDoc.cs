/*
 * Empty class in the transactions namespace, with no members or behavior.
 */
namespace NORDEVEX.API.Transactions {
  public class NamespaceDoc {
  }
}
