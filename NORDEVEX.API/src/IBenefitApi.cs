using NORDEVEX;
using CookComputing.XmlRpc;
using NORDEVEX.API.Definitions;

namespace NORDEVEX.API
{
    /// <summary>
    ///     Benefit operations
    /// </summary>
    public interface IBenefitApi
    {
        /// <summary>
        ///     Add benefit
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Adds a new benefit to given employee. <a href=\"http://help.example/search.html?SearchText=AddBenefit\" target=_blank>Read more</a>")]
        int AddBenefit(int employeeId, Definitions.Benefit benefit);

        /// <summary>
        ///     Balance employee's benefit
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Balances the employee's benefit. <a href=\"http://help.example/search.html?SearchText=AddBenefitBalance\" target=_blank>Read more</a>")]
        int AddBenefitBalance(int employeeId, Definitions.Benefit benefit);

        /// <summary>
        ///     Update benefit
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Updates the given benefit. <a href=\"http://help.example/search.html?SearchText=UpdateBenefit\" target=_blank>Read more</a>")]
        void UpdateBenefit(Definitions.Benefit benefit);

        /// <summary>
        ///     Delete benefit
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Deletes a benefit by ID. <a href=\"http://help.example/search.html?SearchText=DeleteBenefit\" target=_blank>Read more</a>")]
        int DeleteBenefit(int benefitId);

        /// <summary>
        ///     Get employee's benefits by category
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Gets employee's benefits by category. <a href=\"http://help.example/search.html?SearchText=GetBenefits\" target=_blank>Read more</a>")]
        Timecard.EmployeeBenefits[] GetBenefits(int employeeId, int categoryId);
    }
}
