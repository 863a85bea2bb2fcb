/*
 * Contract for storing and reading employee wage records as WageContainer items keyed by date. It
 * covers copying wages between employees, inserting, updating for a date, deleting by date, and
 * finding the entry that applies to a date for a job and department. It also covers fetching wages
 * per employee and building a report over a date range.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using NORDEVEX.Shared;
using NORDEVEX.Shared.SqlServer;
using NORDEVEX.Shared.IO;

namespace NORDEVEX.Shared.Desktop
{
    public interface IWageRepository
    {
        void CopyWage(int fromEmplId, int toEmplId);
        void FillOverridenWages(WageContainer itm);
        SortedDictionary<DateTime, WageContainer> GetEmployeeWages(int employeeId);
        Dictionary<int, SortedDictionary<DateTime, WageContainer>> GetEmployeeWages(IList<int> employeeId);
        WageContainer GetWage(IDictionary<DateTime, WageContainer> source, DateTime date, out decimal calculatedWage, int jobId, int depId);
        void InsertWage(WageContainer itm);
        void UpdateWage(WageContainer itm, DateTime date);
        bool InsertWageWithMessage(WageContainer itm);
        bool UpdateWageWithMessage(WageContainer itm, DateTime date);
        int DeleteWage(int employeeId, DateTime date);
        List<IRepTCEmployeeWages> GetWageReport(List<int> employeeIds, DateTime start, DateTime end);
    }
}
