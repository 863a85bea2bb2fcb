using System;
using NORDEVEX;
using CookComputing.XmlRpc;
using NORDEVEX.API.Schedules;

namespace NORDEVEX.API
{
    /// <summary>
    ///     Schedule operations
    /// </summary>
    public interface IScheduleApi
    {
        /// <summary>
        ///     Get schedules
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Gets schedules for given employees in given time range. <a href=\"http://help.example/search.html?SearchText=GetSchedules\" target=_blank>Read more</a>")]
        EmployeeSchedule[] GetSchedules(int[] employeeIds, DateTime start, DateTime end);

        /// <summary>
        ///     Add or update schedules
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Adds or updates schedules. <a href=\"http://help.example/search.html?SearchText=SetSchedules\" target=_blank>Read more</a>")]
        void SetSchedules(EmployeeSchedule[] schedules);

        /// <summary>
        ///     Delete schedules
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Deletes schedules for given employees in given time range. <a href=\"http://help.example/search.html?SearchText=DeleteSchedules\" target=_blank>Read more</a>")]
        int DeleteSchedules(int[] employeeIds, DateTime start, DateTime end);
    }
}
