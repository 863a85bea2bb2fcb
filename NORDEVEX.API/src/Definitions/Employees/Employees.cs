/*
 * Define the full employee record on top of EmployeeShort, plus the status entry type built on the
 * timecard status. Almost every Employee member is optional on the wire: among its own members,
 * only Gender and HeadQuarterId lack the Ignore mapping and must be sent. Nested LoginOptions and
 * PayrollOptions reuse the types from the employee details file and stay null unless supplied.
 * Absent nullable members come through as null. Absent non-nullable ones keep their CLR default.
 */
using System;
using CookComputing.XmlRpc;
using NORDEVEX;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NORDEVEX.API.Definitions;

namespace NORDEVEX.API.Definitions.Employees
{
    public class Employee : EmployeeShort
    {
        public Employee()
        {
            // A new Employee serializes Gender as 1 unless the caller changes it; the code gives
            // no meaning for the number.
            Gender = 1;
        }

        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string Address1 { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string Address2 { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public DateTime? BirthDate { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string City { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string Comments { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string Custom1 { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string Custom2 { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string Custom3 { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public DateTime? DismissalDate { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public int? DivisionId { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string EMail { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public DateTime? FiscalDate { get; set; }
        public int Gender { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public int? GroupId { get; set; }
        /// <summary>
        /// Required and non-nullable, so an unset value goes out as 0.
        /// </summary>
        public int HeadQuarterId { get; set; }
        /// <summary>
        /// Optional but not nullable: when the struct omits it, HireDate stays DateTime.MinValue,
        /// whereas BirthDate or DismissalDate would stay null.
        /// </summary>
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public DateTime HireDate { get; set; }
        /// <summary>
        /// Maps to an XML-RPC base64 value; null when absent.
        /// </summary>
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public byte[] Image { get; set; }
        /// <summary>
        /// Null unless supplied, so readers must check it before touching login flags.
        /// </summary>
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public EmployeeLoginOptions LoginOptions { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string MobilePhone { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public bool? NegativeBenefits { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string Passport { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public EmployeePayrollOptions PayrollOptions { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string Phone { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string Ssn { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string State { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string ZipCode { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public long? CardNumber { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public int? RepoPassword { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public int? DepartmentId { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public int? JobId { get; set; }
    }

    /// <summary>
    /// Employment and WorkTime are required in an incoming struct; Comment and PayTypeClass may be
    /// omitted.
    /// </summary>
    public class EmployeeStatus : NORDEVEX.API.Timecard.EmployeeStatusInTimecard
    {
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string Comment { get; set; }
        public int Employment { get; set; }
        public int WorkTime { get; set; }
        /// <summary>
        /// Optional yet non-nullable, so an omitted value reads as 0 and cannot be told apart from
        /// an explicit 0.
        /// </summary>
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public int PayTypeClass { get; set; }
    }

}
