namespace FcsTables
{
    /// <summary>
    /// Byte table of the CRC-16/CCITT polynomial 0x1021, most significant bit first.
    /// </summary>
    public class CrcTable
    {
        private readonly ushort[] entries = new ushort[256];

        public CrcTable()
        {
            for (int i = 0; i < 256; i++)
            {
                ushort c = (ushort)(i << 8);
                for (int bit = 0; bit < 8; bit++)
                    c = (ushort)((c & 0x8000) != 0 ? (c << 1) ^ 0x1021 : c << 1);
                entries[i] = c;
            }
        }

        public ushort this[int index]
        {
            get { return entries[index]; }
        }
    }
}

namespace DalnoVan.RdrAccess
{
    using FcsTables;

    public partial class CEldeniaFCS
    {
        static CEldeniaFCS()
        {
            table = new CrcTable();
        }

        /// <summary>Adds one byte to the CRC (seeded 0, no final XOR) and to the 8-bit sum.</summary>
        public void Update(byte b)
        {
            crc = (ushort)((crc << 8) ^ table[((crc >> 8) ^ b) & 0xFF]);
            checksum = (byte)(checksum + b);
        }

        public unsafe void Update(byte* p, uint len)
        {
            for (uint i = 0; i < len; i++)
                Update(p[i]);
        }

        public byte HiByte()
        {
            return (byte)(crc >> 8);
        }
    }
}
