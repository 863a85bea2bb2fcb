/*
 * Adds the headquarters' address and contact details to the shared definition fields, along with a
 * company code and an employer identification number. It carries the same address and contact
 * fields as a division. Every added member may be missing from an incoming XML-RPC struct without
 * error, and a null value is left out when the record is sent.
 */
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Definitions {
  public class Headquarters : BaseDefinition
  {
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public string Address1 { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public string Address2 { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public string City { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public string State { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public string ZipCode { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public string CompanyCode { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public string EMail { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public string Fax { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public byte[] Image { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public string Phone { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public string WebSite { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public string EmployerIdentificationNumber { get; set; }

  }
}
