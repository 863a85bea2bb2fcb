/*
 * Jobs and departments share one shape and differ only by their type.
 */
namespace NORDEVEX.API.Definitions {
  public class Job : JobDepartmentBase {
  }

  public class Department : JobDepartmentBase
  {
  }

}
