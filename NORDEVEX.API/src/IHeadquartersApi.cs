using NORDEVEX;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using CookComputing.XmlRpc;
using NORDEVEX.API.Definitions;

namespace NORDEVEX.API
{
    /// <summary>
    ///     Headquarters operations
    /// </summary>
    public interface IHeadquartersApi
    {
        /// <summary>
        ///     Get headquarters by their IDs
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Gets headquarters by their IDs. <a href=\"http://help.example/search.html?SearchText=GetHeadquarters\" target=_blank>Read more</a>")]
        Definitions.Headquarters[] GetHeadquarters(int[] headquartersIds);

        /// <summary>
        ///     Add new headquarters
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Adds new headquarters. <a href=\"http://help.example/search.html?SearchText=AddHeadquarters\" target=_blank>Read more</a>")]
        int AddHeadquarters(Definitions.Headquarters headquarters);

        /// <summary>
        ///     Update headquarters
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Updates the given headquarters. <a href=\"http://help.example/search.html?SearchText=UpdateHeadquarters\" target=_blank>Read more</a>")]
        void UpdateHeadquarters(Definitions.Headquarters headquarters);

        /// <summary>
        ///     Delete headquarters by ID
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Deletes a headquarters by ID. <a href=\"http://help.example/search.html?SearchText=DeleteHeadquarters\" target=_blank>Read more</a>")]
        int DeleteHeadquarters(int headquartersId);
    }
}
