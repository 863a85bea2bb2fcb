using System.Linq;
using NORDEVEX;

namespace NORDEVEX.API
{
    /// <summary>
    ///     Badge operations
    /// </summary>
    public interface IBadgeRepositoryApi
    {
        /// <summary>
        ///     Add badge to device
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Adds badge to a device. <a href=\"http://help.example/search.html?SearchText=AddBadgeToDevice\" target=_blank>Read more</a>")]
        void AddBadgeToDevice(int badge, int deviceId);

        /// <summary>
        ///     Delete badge from device
        /// </summary>
        [CookComputing.XmlRpc.XmlRpcMethod(Description = "Deletes a badge from a device. <a href=\"http://help.example/search.html?SearchText=RemoveBadgeFromDevice\" target=_blank>Read more</a>")]
        void RemoveBadgeFromDevice(int badge, int deviceId);
    }
}
