/*
 * Define the data shapes used to exchange employee records over XML-RPC: login permissions,
 * payroll export fields, a short identity form, and wrappers that group statuses or wages under
 * one EmployeeId. Members marked with MappingAction.Ignore may be missing from an incoming XML-RPC
 * struct and then keep their default. Unmarked members must be present, or deserialization fails.
 * IEmployeeApi returns and accepts EmployeeStatusHistory, hands out EmployeeShort arrays, and
 * takes EmployeeWithStatus when adding an employee.
 */
using System;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Definitions.Employees
{
    public class CalculatedWage : Wage
    {
        /// <summary>
        /// A computed figure carried next to the inherited Wage fields; nothing in this type
        /// derives it.
        /// </summary>
        public double Calculated { get; set; }
    }
}


namespace NORDEVEX.API.Definitions.Employees
{
    public class EmployeeLoginOptions
    {
        /// <summary>
        /// Only PcClockPassword starts as an empty string; Login, Password and TimeZone stay null
        /// until assigned.
        /// </summary>
        public EmployeeLoginOptions()
        {
            PcClockPassword = string.Empty;
        }

        public bool AccessBenefits { get; set; }
        public bool AccessBenefitsReport { get; set; }
        public bool AccessChangePassword { get; set; }
        public bool AccessEditTimecard { get; set; }
        public bool AccessMessaging { get; set; }
        public bool AccessPcClock { get; set; }
        public bool AccessSchedules { get; set; }
        public bool AccessSchedulesReport { get; set; }
        public bool AccessTimeOff { get; set; }
        public bool AccessTimecard { get; set; }
        public bool AccessTimecardReport { get; set; }
        public bool CanLogin { get; set; }
        public bool HasMobilePunch { get; set; }
        /// <summary>
        /// Nullable and optional, so a struct without this member yields null rather than 0.
        /// </summary>
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public int? LocationGroupId { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string PcClockPassword { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string TimeZone { get; set; }
        public bool UsePcClock { get; set; }
    }

    public class EmployeePayrollOptions
    {
        /// <summary>
        /// Explicit backing field for HomeDeptId; null is also its default without the initializer.
        /// </summary>
        private int? homeDeptId = null;

        public int AdpFileNumber { get; set; }
        public string AdpShiftNumber { get; set; }
        public double BbsiHours { get; set; }
        public double BbsiPayRate { get; set; }
        public string BbsiWcComp { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string AcaField14 { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string AcaField15 { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string AcaField16 { get; set; }
        public string HomeDept { get; set; }
        /// <summary>
        /// Optional on the wire, unlike the required string HomeDept; nothing here keeps the two in
        /// step.
        /// </summary>
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public int? HomeDeptId
        {
            get { return homeDeptId; }
            set { homeDeptId = value; }
        }
        public string HomeJobCost { get; set; }
    }

    /// <summary>
    /// Of its own members, only LastName and Badge are required in an incoming struct.
    /// </summary>
    public class EmployeeShort : BaseDefinition
    {
        public string LastName { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string MiddleName { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public string FullName { get; set; }
        public string Badge { get; set; }
    }

    /// <summary>
    /// Pairs one employee with an array of statuses; used both to read histories and to add
    /// statuses.
    /// </summary>
    public class EmployeeStatusHistory
    {
        public int EmployeeId { get; set; }
        public EmployeeStatus[] Statuses { get; set; }
    }

    public class EmployeeWage
    {
        public int EmployeeId { get; set; }
        public Wage[] Wages { get; set; }
    }

    /// <summary>
    /// Statuses is optional, so a plain employee struct still deserializes into this type with
    /// Statuses null.
    /// </summary>
    public class EmployeeWithStatus : Employee
    {
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public EmployeeStatus[] Statuses { get; set; }
    }
}
