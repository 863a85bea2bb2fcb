/*
 * Define a wage entry with amount, start date and type, plus optional per-department and per-job
 * overrides. Each override is a JobCostingWage holding a base and an overridden amount against a
 * ReferenceId, with a UseBase flag. NamespaceDoc has no members.
 */
using System;
using NORDEVEX;
using Newtonsoft.Json;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Definitions.Employees
{
    public class JobCostingWage
    {
        public double BaseWage { get; set; }
        public double OverridenWage { get; set; }
        public int ReferenceId { get; set; }
        public bool UseBase { get; set; }
    }

    public class NamespaceDoc
    {
    }

}


namespace NORDEVEX.API.Definitions.Employees
{
    public class Wage
    {
        public Wage()
        {
            // Type defaults to 1 for a new Wage.
            Type = 1;
        }

        public double Amount { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public JobCostingWage[] DepartmentWages { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public JobCostingWage[] JobWages { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public int? PayPeriod { get; set; }
        [XmlRpcMissingMapping(MappingAction.Ignore)]
        public int? SemimonthlyDays { get; set; }
        public DateTime StartDate { get; set; }
        public int Type { get; set; }
        public bool UseJobCosting { get; set; }
    }
}
