using NORDEVEX;
using CookComputing.XmlRpc;
using NORDEVEX.API.Definitions;

namespace NORDEVEX.API
{
    /// <summary>
    ///     Department operations
    /// </summary>
    public interface IDepartmentApi
    {
        /// <summary>
        ///     Get departments by their IDs
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Gets department by their IDs. <a href=\"http://help.example/search.html?SearchText=GetDepartments\" target=_blank>Read more</a>")]
        Definitions.Department[] GetDepartments(int[] departmentIds);

        /// <summary>
        ///     Add new department
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Adds new department. <a href=\"http://help.example/search.html?SearchText=AddDepartment\" target=_blank>Read more</a>")]
        int AddDepartment(Definitions.Department item);

        /// <summary>
        ///     Update department
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Updates the given department. <a href=\"http://help.example/search.html?SearchText=UpdateDepartment\" target=_blank>Read more</a>")]
        void UpdateDepartment(Definitions.Department department);

        /// <summary>
        ///     Delete department by ID
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Deletes a department by ID. <a href=\"http://help.example/search.html?SearchText=DeleteDepartment\" target=_blank>Read more</a>")]
        int DeleteDepartment(int departmentId);
    }
}
