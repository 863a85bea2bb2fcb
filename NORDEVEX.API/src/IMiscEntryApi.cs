using System;
using NORDEVEX;
using CookComputing.XmlRpc;
using NORDEVEX.API.Timecard;

namespace NORDEVEX.API
{
    /// <summary>
    ///     Miscellaneous Entry operations
    /// </summary>
    public interface IMiscEntryApi
    {
        /// <summary>
        ///     Get misc transactions by employee
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Gets miscellaneous transactions for given employees in given time range. <a href=\"http://help.example/search.html?SearchText=GetMiscTransactions\" target=_blank>Read more</a>")]
        Transactions.EmployeeMiscEntries[] GetMiscTransactions(int[] employeeIds, DateTime startDate, DateTime endDate);

        /// <summary>
        ///     Add or update miscellaneous entry
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Adds or updates a miscellaneous transaction. <a href=\"http://help.example/search.html?SearchText=AddOrUpdateMiscEntry\" target=_blank>Read more</a>")]
        void AddOrUpdateMiscEntry(int employeeId, MiscEntry entry);

        /// <summary>
        ///     Delete misc transaction
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Deletes miscellaneous transaction by given employee and date. <a href=\"http://help.example/search.html?SearchText=DeleteMiscEntry\" target=_blank>Read more</a>")]
        int DeleteMiscEntry(int employeeId, DateTime date);
    }
}
