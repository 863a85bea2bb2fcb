/*
 * Parses replies by reading forward with the same pointer and counter that commands use for
 * writing. FromBinaryArray copies the reply into unmanaged memory capped at len and records
 * rspLen. It then passes the pointer to the subclass's FromBinary, which pulls fields with the Get
 * methods. The copy is freed as soon as FromBinary returns, so no pointer into it may be kept.
 */
namespace DalnoVan.RdrAccess
{
    using Microsoft.VisualC;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public abstract class CEldeniaRspData : CEldeniaCmdData
    {
        public byte rspType;
        public ushort rspLen;

        /// <summary>
        /// sLen is the payload length of the reply; a reply is one fragment of one.
        /// </summary>
        protected CEldeniaRspData(ushort sLen) : base(sLen)
        {
        }

        protected CEldeniaRspData() : this(0)
        {
        }

        /// <summary>
        /// Reads one byte and advances p. Nothing checks rspLen here, so FromBinary must not read
        /// more bytes than were copied.
        /// </summary>
        public unsafe byte GetByte()
        {
            this.count++;
            byte* buffer = this.p;
            byte value = buffer[0];
            this.p = buffer + 1;
            return value;
        }

        /// <summary>
        /// Example: with len 10 and a 25-byte array, 10 bytes are copied and rspLen becomes 10.
        /// With the parameterless constructor len is 0, so nothing is copied.
        /// </summary>
        public unsafe int FromBinaryArray(byte[] binaryBuffer)
        {
            int length = binaryBuffer.Length;
            ushort maxLength = this.len;
            if (length > maxLength)
            {
                length = maxLength;
            }
            IntPtr memory = Marshal.AllocHGlobal(length);
            Marshal.Copy(binaryBuffer, 0, memory, length);
            byte* buffer = (byte*) memory.ToPointer();
            this.rspLen = (ushort) length;
            try
            {
                return this.FromBinary(buffer);
            }
            finally
            {
                Marshal.FreeHGlobal(memory);
            }
        }

        public unsafe ushort GetWord()
        {
            this.count += 2;
            byte* buffer = this.p;
            // Little-endian: the bytes 34 12 give 0x1234.
            ushort value = (ushort) ((buffer[1] * 0x100) + buffer[0]);
            this.p = buffer + 2;
            return value;
        }

        public unsafe uint GetLong()
        {
            this.count += 4;
            byte* buffer = this.p;
            // Reads four bytes as one int in the host's byte order, rather than byte by byte as
            // GetWord does.
            int value = *((int*) buffer);
            this.p = buffer + 4;
            return (uint) value;
        }

        /// <summary>
        /// Big-endian, as the finger readers send: the bytes 12 34 give 0x1234.
        /// </summary>
        public ushort GetWordBE()
        {
            int hi = this.GetByte();
            return (ushort) ((hi << 8) | this.GetByte());
        }

        /// <summary>
        /// High word first: the bytes 12 34 56 78 give 0x12345678.
        /// </summary>
        public uint GetLongBE()
        {
            uint hi = this.GetWordBE();
            return (hi << 16) | this.GetWordBE();
        }

        /// <summary>
        /// Copies the next n bytes to dst; a null dst only passes over them.
        /// </summary>
        public unsafe void Get(byte* dst, int n)
        {
            for (int i = 0; i < n; i++)
            {
                byte b = this.GetByte();
                if (dst != null)
                {
                    dst[i] = b;
                }
            }
        }

        public void Get(byte[] dst)
        {
            for (int i = 0; i < dst.Length; i++)
            {
                dst[i] = this.GetByte();
            }
        }

        /// <summary>
        /// Six bytes: second, minute, hour, day, month, year.
        /// </summary>
        public void Get(ELDENIA_TIME_DATE td)
        {
            td.second = this.GetByte();
            td.minute = this.GetByte();
            td.hour = this.GetByte();
            td.day = this.GetByte();
            td.month = this.GetByte();
            td.year = this.GetByte();
        }

        /// <summary>
        /// Returns 1 when every byte is in 0x20 to 0x7e or is LF (10) or CR (13), stopping at the
        /// first other byte and returning 0. A tab (9) gives 0, and a dataLen of 0 returns 1.
        /// </summary>
        protected unsafe int IsPrintableData(byte* data, int dataLen)
        {
            int printable = 1;
            int i = 0;
            while (printable == 1 && i < dataLen)
            {
                byte value = data[i];
                if ((value < 0x20 || value > 0x7e) && value != 10 && value != 13)
                {
                    printable = 0;
                }
                i++;
            }
            return printable;
        }

        public abstract unsafe int FromBinary(byte* b);
    }
}
