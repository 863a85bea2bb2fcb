using FcsTables;

namespace DalnoVan.RdrAccess
{
  /// 
  /// <summary>  Implements FCS check and computation
  /// 
  /// </summary>
  public partial class CEldeniaFCS
  {
    /// <summary>
    /// Both values start at zero and go back to zero after Clear.
    /// </summary>
    ushort crc; /* On input to Update, the prior CRC. On output, the current CRC. */
    byte checksum; /* On output of Update, the calculated Eldenia Checksum. */

    static CrcTable table; /* table lookup */


    /// <summary>  Constructor of the CFCS object.
    /// 
    /// The CRC is reset.
    /// </summary>
    public CEldeniaFCS()
    {
      checksum = 0;
      crc = 0;
    }

    /// <summary>  Clear the check
    /// 
    /// </summary>
    public void Clear()
    {
      checksum = 0;
      crc = 0;
    }

    /// <summary>  Returns the Checksum value
    /// 
    /// </summary>
    public byte Checksum()
    {
      return checksum;
    }

    /// <summary>  Returns the CRC value
    /// 
    /// </summary>
    public ushort CRC()
    {
      return crc;
    }

    public byte LoByte()
    {
      // The cast keeps only the low eight bits of the 16-bit CRC.
      return (byte)crc;
    }
  }

}
