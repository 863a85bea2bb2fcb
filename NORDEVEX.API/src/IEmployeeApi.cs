using System;
using System.Linq;
using NORDEVEX;
using CookComputing.XmlRpc;
using NORDEVEX.API.Definitions.Employees;

namespace NORDEVEX.API
{
    /// <summary>
    ///     Employee operations
    /// </summary>
    public interface IEmployeeApi
    {
        /// <summary>
        ///     Gets list of employees by their IDs
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Gets Employee objects by their IDs. <a href=\"http://help.example/search.html?SearchText=GetEmployees\" target=_blank>Read more</a>")]
        Definitions.Employees.Employee[] GetEmployees(int[] employeeIds);

        /// <summary>
        ///     Get one employee information
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Gets one employee information. <a href=\"http://help.example/search.html?SearchText=GetEmployee\" target=_blank>Read more</a>")]
        EmployeeWithStatus GetEmployee(int id);

        /// <summary>
        ///     Get all employees in short form
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Returns all employees in short form. <a href=\"http://help.example/search.html?SearchText=GetAllEmployeesShort\" target=_blank>Read more</a>")]
        EmployeeShort[] GetAllEmployeesShort();

        /// <summary>
        ///     Get statuses of given employees
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Gets employees' statuses. <a href=\"http://help.example/search.html?SearchText=GetEmployeeStatuses\" target=_blank>Read more</a>")]
        EmployeeStatusHistory[] GetEmployeeStatuses(int[] employeeIds);

        /// <summary>
        ///     Add status to employees
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Adds one or more statuses for given employee. All status start dates for each employee should be unique. <a href=\"http://help.example/search.html?SearchText=AddEmployeeStatus\" target=_blank>Read more</a>")]
        void AddEmployeeStatus(EmployeeStatusHistory status);

        /// <summary>
        ///     Delete a status from employee
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Deletes a status from employee. <a href=\"http://help.example/search.html?SearchText=DeleteEmployeeStatus\" target=_blank>Read more</a>")]
        int DeleteEmployeeStatus(int employeeId, DateTime date);

        /// <summary>
        ///     Update employee's status
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Updates an employee's status. <a href=\"http://help.example/search.html?SearchText=UpdateEmployeeStatus\" target=_blank>Read more</a>")]
        void UpdateEmployeeStatus(int employeeId,DateTime date, EmployeeStatus status);

        /// <summary>
        ///     Add employee
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Adds new employee. <a href=\"http://help.example/search.html?SearchText=AddEmployee\" target=_blank>Read more</a>")]
        int AddEmployee(EmployeeWithStatus employee);

        /// <summary>
        ///     Update employee
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Updates employee's information. <a href=\"http://help.example/search.html?SearchText=UpdateEmployee\" target=_blank>Read more</a>")]
        void UpdateEmployee(Employee employee);

        /// <summary>
        ///     Delete employee
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Deletes an employee. <a href=\"http://help.example/search.html?SearchText=DeleteEmployee\" target=_blank>Read more</a>")]
        int DeleteEmployee(int id);
    }
}
