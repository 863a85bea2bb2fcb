/*
 * Serializes command payloads into a caller-supplied buffer through a moving pointer. Init sets
 * the write position and resets count. Each Put then writes at p, advances it and adds the bytes
 * written to count, little-endian unless a PutBE variant is used. Subclasses override ToBinary,
 * GetLen and Verify. The base ToBinary writes nothing and returns 0.
 */
namespace DalnoVan.RdrAccess
{
    using Microsoft.VisualC;
    using System.Runtime.CompilerServices;

    public class CEldeniaCmdData : CEldeniaErrorBase
    {
        public uint count;
        public ushort len;
        public byte mTotalFragments;
        public byte mFragmentNum;
        public int result;
        public unsafe byte* p;

        public CEldeniaCmdData()
        {
        }

        /// <summary>
        /// sLen is the payload length GetLen reports; a command is one fragment of one.
        /// </summary>
        protected CEldeniaCmdData(ushort sLen)
        {
            this.len = sLen;
            this.mTotalFragments = 1;
            this.mFragmentNum = 1;
        }

        public virtual ushort GetLen()
        {
            return this.len;
        }

        public uint GetCount()
        {
            return this.count;
        }

        public int GetIntCount()
        {
            return (int) this.count;
        }

        public unsafe byte* GetP()
        {
            return this.p;
        }

        /// <summary>
        /// Adds 0x30 so counts 0 to 9 become ASCII digits: 1 becomes '1' (0x31), while 10 would
        /// give ':' (0x3A).
        /// </summary>
        public virtual byte GetAsciiTotalFragments()
        {
            return (byte) (this.mTotalFragments + 0x30);
        }

        public byte GetAsciiFragmentNum()
        {
            return (byte) (this.mFragmentNum + 0x30);
        }

        /// <summary>
        /// Must run before any Put. No Put checks where the buffer ends, so the caller must supply
        /// room for every byte written.
        /// </summary>
        public unsafe void Init(byte* pB)
        {
            this.p = pB;
            this.count = 0;
        }

        public virtual unsafe int ToBinary(byte* b)
        {
            return 0;
        }

        /// <summary>Range checks of the data before it is sent: throws CANT_VERIFY_DATA.</summary>
        public virtual void Verify()
        {
        }

        /// <summary>
        /// Little-endian: 0x12345678 is written as 78 56 34 12 and count grows by 4.
        /// </summary>
        public unsafe void Put(uint dw)
        {
            *this.p = (byte) dw;
            this.p++;
            *this.p = (byte) (dw >> 8);
            this.p++;
            *this.p = (byte) (dw >> 16);
            this.p++;
            *this.p = (byte) (dw >> 24);
            this.p++;
            this.count += 4;
        }

        /// <summary>
        /// A negative value is written as its two's-complement bytes: -2 gives FE FF.
        /// </summary>
        public unsafe void Put(short w)
        {
            *this.p = (byte) w;
            this.p++;
            *this.p = (byte) (w >> 8);
            this.p++;
            this.count += 2;
        }

        public unsafe void Put(ushort w)
        {
            *this.p = (byte) w;
            this.p++;
            *this.p = (byte) (w >> 8);
            this.p++;
            this.count += 2;
        }

        public unsafe void Put(byte b)
        {
            *this.p = b;
            this.p++;
            this.count += 1;
        }

        /// <summary>
        /// Big-endian, as the finger readers expect: 0x1234 becomes the bytes 12 34.
        /// </summary>
        public void PutBE(ushort w)
        {
            this.Put((byte) (w >> 8));
            this.Put((byte) w);
        }

        /// <summary>
        /// High word first, each word high byte first: 0x12345678 gives 12 34 56 78.
        /// </summary>
        public void PutBE(uint dw)
        {
            this.PutBE((ushort) (dw >> 16));
            this.PutBE((ushort) dw);
        }

        /// <summary>
        /// Copies n bytes from src; a null src writes n zero bytes.
        /// </summary>
        public unsafe void Put(byte* src, int n)
        {
            for (int i = 0; i < n; i++)
            {
                this.Put(src == null ? (byte) 0 : src[i]);
            }
        }

        public void Put(byte[] src)
        {
            foreach (byte b in src)
            {
                this.Put(b);
            }
        }

        /// <summary>
        /// Six bytes: second, minute, hour, day, month, year.
        /// </summary>
        public void Put(ELDENIA_TIME_DATE td)
        {
            this.Put(td.second);
            this.Put(td.minute);
            this.Put(td.hour);
            this.Put(td.day);
            this.Put(td.month);
            this.Put(td.year);
        }

        /// <summary>
        /// Writes n zero bytes and adds n to count. An n of 0 writes nothing.
        /// </summary>
        public unsafe void Skip(ushort n)
        {
            uint remaining = n;
            while (remaining > 0)
            {
                *this.p = 0;
                this.p++;
                remaining--;
            }
            this.count = n + this.count;
        }
    }
}
