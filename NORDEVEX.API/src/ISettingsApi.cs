using NORDEVEX;
using CookComputing.XmlRpc;

namespace NORDEVEX.API
{
    /// <summary>
    ///     Settings API operations
    /// </summary>
    public interface ISettingsApi
    {
        /// <summary>
        ///     Get setting
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Gets setting's value by its name. <a href=\"http://help.example/search.html?SearchText=GetSetting\" target=_blank>Read more</a>")]
        string GetSetting(string setting);
    }
}
