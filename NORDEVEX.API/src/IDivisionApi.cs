using NORDEVEX;
using CookComputing.XmlRpc;
using NORDEVEX.API.Definitions;

namespace NORDEVEX.API
{
    /// <summary>
    ///     Division operations
    /// </summary>
    public interface IDivisionApi
    {
        /// <summary>
        ///     Get divisions by their IDs
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Gets divisions by their IDs. <a href=\"http://help.example/search.html?SearchText=GetDivisions\" target=_blank>Read more</a>")]
        Definitions.Division[] GetDivisions(int[] divisionIds);

        /// <summary>
        ///     Add new division
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Adds new division. <a href=\"http://help.example/search.html?SearchText=AddDivision\" target=_blank>Read more</a>")]
        int AddDivision(Definitions.Division division);

        /// <summary>
        ///     Update division
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Updates the given division. <a href=\"http://help.example/search.html?SearchText=UpdateDivision\" target=_blank>Read more</a>")]
        void UpdateDivision(Definitions.Division division);

        /// <summary>
        ///     Delete division by ID
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Deletes a division by ID. <a href=\"http://help.example/search.html?SearchText=DeleteDivision\" target=_blank>Read more</a>")]
        int DeleteDivision(int divisionId);
    }
}
