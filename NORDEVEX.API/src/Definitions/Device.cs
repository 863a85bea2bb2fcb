using System;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Definitions {
  /// <summary>
  /// Time clock; the connection fields used depend on Type and Communication.
  /// </summary>
  public class Device : BaseDefinition
  {
    /// <summary>
    /// Unit address used for serial connections, together with ComPort and BaudRate.
    /// </summary>
    public int Address { get; set; }

    public int BaudRate { get; set; }

    public int ComPort { get; set; }

    public int Communication { get; set; }

    /// <summary>
    /// Punch action assumed when the clock does not give one.
    /// </summary>
    public int DefaultPunch { get; set; }

    /// <summary>
    /// Required if the Device is Ethernet or ENC Eth.  Must be in the standard IP Notation.
    /// </summary>
    public string IpAddress { get; set; }

    /// <summary>
    /// Required if the Device is Ethernet or ENC Eth.
    /// </summary>
    public int IpPort { get; set; }

    /// <summary>
    /// Last time the server read punches from this device.
    /// </summary>
    public DateTime LastPollTime { get; set; }

    public int ModemId { get; set; }

    /// <summary>
    /// Phone number for a Modem
    /// </summary>
    public string ModemNumber { get; set; }

    public string Prompt { get; set; }

    public int Retries { get; set; }

    /// <summary>
    /// When true, a badge swipe records a punch with no further prompt.
    /// </summary>
    public Boolean SwipeAndGo { get; set; }

    /// <summary>
    /// Device type
    /// </summary>
    public int Type { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? DivisionId { get; set; }

  }
}
