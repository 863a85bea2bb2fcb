// Stand-in for the XML-RPC.NET library (CookComputing.XmlRpc): no NuGet package serves it.
// Only the attributes that NORDEVEX.API puts on its members; nothing reads them at run time.
using System;

namespace CookComputing.XmlRpc
{
    public enum MappingAction
    {
        Ignore
    }

    [AttributeUsage(AttributeTargets.All)]
    public class XmlRpcMethodAttribute : Attribute
    {
        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class XmlRpcParameterAttribute : Attribute
    {
        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class XmlRpcMissingMappingAttribute : Attribute
    {
        public XmlRpcMissingMappingAttribute(MappingAction action)
        {
        }
    }
}
