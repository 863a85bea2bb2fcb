/*
 * Declares the XML-RPC contract of a timecard service as C# interfaces marked with XML-RPC.NET
 * attributes, so that a client proxy or a server can map each method to a remote call.
 * ITimecardApi is the full surface. It adds timecard, lookup, login and punch-analysis calls to
 * inherited interfaces, including the transaction and wage interfaces declared below. Most reads
 * take an id array and, where time matters, a start and end date.
 */
namespace NORDEVEX.API
{
    using System;
    using CookComputing.XmlRpc;
    using Definitions;
    using Definitions.Employees;
    using Definitions.Shifts;
    using Definitions.Policies;
    using Timecard;
    using Transactions;
    using PunchAnalysis;

    /// <summary>
    /// Anything implementing this type must cover all twelve inherited interfaces as well. XML-RPC
    /// identifies a method only by its name string, so names must stay unique across the whole set.
    /// </summary>
    public interface ITimecardApi: IEmployeeApi, IJobApi, IMiscEntryApi, ITransactionApi, IScheduleApi, IWageApi, IDepartmentApi, ISettingsApi, IBenefitApi, IDivisionApi, IHeadquartersApi, IBadgeRepositoryApi
    {
        /// <summary>
        /// XML-RPC dateTime.iso8601 values carry no time-zone offset, so startDate and endDate
        /// reach the service without one.
        /// </summary>
        [XmlRpcMethod(Description = "Gets time cards for given employees in a given time range. <a href=\"http://docs.example/search.html?SearchText=GetTimecards\" target=_blank>Read more</a>")]
        EmployeeTimecards[] GetTimecards(int[] employeeIds, DateTime startDate, DateTime endDate, bool showAbsences);

        [XmlRpcMethod(Description = "Gets lightweight time cards for given employees in a given time range. <a href=\"http://docs.example/search.html?SearchText=GetTimecardsLite\" target=_blank>Read more</a>")]
        EmployeeTimecardsLite[] GetTimecardsLite(int[] employeeIds, DateTime startDate, DateTime endDate, bool showAbsences);

        /// <summary>
        /// The fourth argument here is autoLunchBreak, while in GetTimecards and GetTimecardsLite
        /// the same position holds showAbsences. A caller switching between these methods must not
        /// carry that flag over unchanged.
        /// </summary>
        [XmlRpcMethod(Description = "Gets time cards for given employees in a given time range including wage. <a href=\"http://docs.example/search.html?SearchText=GetTimecardsWithWage\" target=_blank>Read more</a>")]
        EmployeeTimecards[] GetTimecardsWithWage(int[] employeeIds, DateTime startDate, DateTime endDate, bool autoLunchBreak);

        [XmlRpcMethod(Description = "Gets shift groups. <a href=\"http://docs.example/search.html?SearchText=GetShiftGroups\" target=_blank>Read more</a>")]
        ShiftGroup[] GetShiftGroups(int[] shiftGroupIds);

        [XmlRpcMethod(Description = "Gets categories. <a href=\"http://docs.example/search.html?SearchText=GetCategories\" target=_blank>Read more</a>")]
        Category[] GetCategories(int[] categoryIds);

        [XmlRpcMethod(Description = "Gets groups. <a href=\"http://docs.example/search.html?SearchText=GetGroups\" target=_blank>Read more</a>")]
        Group[] GetGroups(int[] groupIds);

        [XmlRpcMethod(Description = "Gets pay policies. <a href=\"http://docs.example/search.html?SearchText=GetPolicies\" target=_blank>Read more</a>")]
        Policy[] GetPolicies(int[] policyIds);

        [XmlRpcMethod(Description = "Gets basic information of devices. <a href=\"http://docs.example/search.html?SearchText=GetDevices\" target=_blank>Read more</a>")]
        Device[] GetDevices(int[] deviceIds);

        /// <summary>
        /// Per its description, this must be the first call of a session. It returns nothing, so no
        /// token is handed back for later calls to pass along.
        /// </summary>
        [XmlRpcMethod(Description = "Authentication method to call before calling any other API method. <a href=\"http://docs.example/search.html?SearchText=Login\" target=_blank>Read more</a>")]
        void Login([XmlRpcParameter(Description = "User login name registered in AMGtime.")] string userName, [XmlRpcParameter(Description = "Password of the user account.")] string password);

        /// <summary>
        /// Returns a flat array of PunchAnalysisDay, not one entry per employee as the timecard
        /// calls do. enableRounding is its only option.
        /// </summary>
        [XmlRpcMethod(Description = "Gets Punch Analysis for given employees in a given time range. <a href=\"http://docs.example/search.html?SearchText=GetPunchAnalysis\" target=_blank>Read more</a>")]
        PunchAnalysisDay[] GetPunchAnalysis(int[] employeeIds, DateTime startDate, DateTime endDate, bool enableRounding);
    }

    public interface ITransactionApi
    {
        [XmlRpcMethod(Description = "Gets punch transactions for given employees in given time range. <a href=\"http://docs.example/search.html?SearchText=GetTransactions\" target=_blank>Read more</a>")]
        EmployeeTransactions[] GetTransactions(int[] employeeIds, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Insert and update share this one method. Deletion instead identifies the punch by
        /// employee and date, not by a Punch value.
        /// </summary>
        [XmlRpcMethod(Description = "Adds or updates a punch transaction. <a href=\"http://docs.example/search.html?SearchText=AddOrUpdateTransaction\" target=_blank>Read more</a>")]
        void AddOrUpdateTransaction(int employeeId, Punch punch);

        [XmlRpcMethod(Description = "Deletes punch transaction by given employee and date. <a href=\"http://docs.example/search.html?SearchText=DeleteTransaction\" target=_blank>Read more</a>")]
        int DeleteTransaction(int employeeId, DateTime date);
    }

    /// <summary>
    /// Wage definitions follow the same pattern as transactions: add-or-update with a value, and
    /// delete by employee and date.
    /// </summary>
    public interface IWageApi
    {
        [XmlRpcMethod(Description = "Gets all wages for given employees. <a href=\"http://docs.example/search.html?SearchText=GetEmployeeWages\" target=_blank>Read more</a>")]
        EmployeeWage[] GetEmployeeWages(int[] employeeIds);

        /// <summary>
        /// Takes an EmployeeWage value rather than an employee id, so one returned by
        /// GetEmployeeWages can be passed straight in. It is evaluated for a single date, job and
        /// department.
        /// </summary>
        [XmlRpcMethod(Description = "Gets employee's calculated wage according to all job costing rules. <a href=\"http://docs.example/search.html?SearchText=GetWage\" target=_blank>Read more</a>")]
        CalculatedWage GetWage(EmployeeWage source, DateTime date, int jobId, int depId);

        [XmlRpcMethod(Description = "Adds or updates a wage definition. <a href=\"http://docs.example/search.html?SearchText=AddOrUpdateWage\" target=_blank>Read more</a>")]
        void AddOrUpdateWage(int employeeId, Wage wage);

        [XmlRpcMethod(Description = "Deletes wage definition by given employee and date. <a href=\"http://docs.example/search.html?SearchText=DeleteWage\" target=_blank>Read more</a>")]
        int DeleteWage(int employeeId, DateTime date);
    }
}
