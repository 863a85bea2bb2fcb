using System;
using System.Runtime.InteropServices;

namespace DalnoVan.RdrAccess
{
    /// <summary>
    /// Error carrier of every reader object; thrown by the Verify checks, so it is an Exception.
    /// </summary>
    public partial class CEldeniaErrorBase : Exception
    {
        /// <summary>A Verify check failed.</summary>
        public const ELDENIA_ERROR CANT_VERIFY_DATA = ELDENIA_ERROR.ELDENIA_ERROR_VERIFY;

        /// <summary>Clean-up after a failed constructor: nothing native is held at this level.</summary>
        protected virtual void ReleaseUnmanagedResources()
        {
            GC.SuppressFinalize(this);
        }

        public virtual void Dispose()
        {
            ReleaseUnmanagedResources();
        }

        public override string Message
        {
            get { return "Reader error " + GetError() + " (code " + GetErrorCode() + ")"; }
        }
    }

    /// <summary>
    /// Upper bounds the Verify checks use; taken from the enums and field sizes they bound.
    /// </summary>
    public enum ELDENIA_CONST : int
    {
        ELDENIA_ENABLED = 1,
        ELDENIA_LAST_TZ = 61,
        ELDENIA_LAST_AUTHORITY = 5,
        ELDENIA_NUM_TRIES_3 = 3,
        ELDENIA_FK_NUM_TRIES_3 = 3,
        ELDENIA_MIXED_SERIAL_MODE = 2,
        ELDENIA_HIGH_TH = 0xFFFF,
        ELDENIA_DURESS_CHAR_MAX_CHAR = 9,
        ELDENIA_FK_LAST_2ND_M = 2,
        ELDENIA_FK_LAST_COMM = 3,
        ELDENIA_FK_LAST_OM = 1,
        ELDENIA_FK_LAST_READY_STR = 20,
        ELDENIA_LAST_FUNC1 = 1,
        ELDENIA_BAUD_230400 = 7,
        ELDENIA_LAST_TYPE = 3,
        ELDENIA_FK_LAST_ICLASS_FORMAT = 4,
        ELDENIA_LAST_IC_COMP = 4,
        ELDENIA_FLASH_CENTISECONDS = 0,
        ELDENIA_FLASH_SECONDS = 1,
        ELDENIA_LAST_LED = 3,
        ELDENIA_LAST_IC_KEY = 4,
        ELDENIA_FK_LAST_DF_KEY = 4,
        ELDENIA_FK_LAST_MF_KEY = 4,
        ELDENIA_LAST_SC_UPDATE_TYPE = 2,
        ELDENIA_FK_SMARTCARD_MAX_DAYS = 255
    }

    public static class EldeniaApi_cs
    {
        /// <summary>Highest FK id algorithm number.</summary>
        public const byte ELDENIA_FK_LAST_ID_ALG = 2;
    }

    public enum ELDENIA_WORKER_STATE : int
    {
        ELDENIA_WS_DORMANT = 0,
        ELDENIA_WS_RUNNING = 1
    }

    /// <summary>Begin and end of a packed time interval, in minutes since midnight.</summary>
    public struct ELDENIA_PACKED_BEG_END
    {
        public ushort beg;
        public ushort end;
    }

    /// <summary>Native helpers of the port: allocation, the FCS selector and the Win32 calls (stubs/Win32).</summary>
    public static unsafe partial class Module1
    {
        /// <summary>FCS kind of the next frames: 0 CRC, 1 checksum (set through GlobalVar.fcsType).</summary>
        public static int fcsType;

        public static void* @new(uint size)
        {
            IntPtr p = Marshal.AllocHGlobal((int)(size == 0 ? 1 : size));
            byte* b = (byte*)p.ToPointer();
            for (uint i = 0; i < size; i++)
                b[i] = 0;
            return b;
        }

        public static void delete(void* p)
        {
            if (p != null)
                Marshal.FreeHGlobal(new IntPtr(p));
        }

        public static void free(void* p)
        {
            delete(p);
        }

        /// <summary>Frees the modem-id array.</summary>
        public static void FreeModemIDs(uint* modemIDs)
        {
            delete(modemIDs);
        }
    }

    public static class GlobalVar
    {
        /// <summary>The same field as Module1.fcsType.</summary>
        public static int fcsType
        {
            get { return Module1.fcsType; }
            set { Module1.fcsType = value; }
        }
    }

    public static unsafe class Rdrdef
    {
        public static void* @new(uint size)
        {
            return Module1.@new(size);
        }

        public static void delete(void* p)
        {
            Module1.delete(p);
        }

        /// <summary>Bell minute 0..59.</summary>
        public static void VerifyBellMinute(byte min)
        {
            if (min > 59)
                throw new CEldeniaErrorBase(CEldeniaErrorBase.CANT_VERIFY_DATA);
        }

        /// <summary>Bell hour 0..23.</summary>
        public static void VerifyBellHour(byte hour)
        {
            if (hour > 23)
                throw new CEldeniaErrorBase(CEldeniaErrorBase.CANT_VERIFY_DATA);
        }

        /// <summary>Bell duration in seconds 0..99.</summary>
        public static void VerifyBellDuration(byte dur)
        {
            if (dur > 99)
                throw new CEldeniaErrorBase(CEldeniaErrorBase.CANT_VERIFY_DATA);
        }
    }

    /// <summary>BCD helpers: each byte holds two digits, high nibble first.</summary>
    public static unsafe class EldeniaUtilities
    {
        /// <summary>
        /// Packs the digits of the string right-aligned into len bytes (leading zeros fill); a
        /// string with more than 2*len digits, or a non-hex character, gives null. The buffer is
        /// allocated with Module1.@new and belongs to the caller.
        /// </summary>
        public static byte* StringToBCD(string spString, int len)
        {
            if (spString == null || spString.Length > 2 * len)
                return null;
            byte* p = (byte*)Module1.@new((uint)len);
            int n = 2 * len - spString.Length;
            for (int i = 0; i < spString.Length; i++, n++)
            {
                int d = HexDigit(spString[i]);
                if (d < 0)
                {
                    Module1.delete(p);
                    return null;
                }
                if ((n & 1) == 0)
                    p[n / 2] = (byte)(d << 4);
                else
                    p[n / 2] |= (byte)d;
            }
            return p;
        }

        /// <summary>Two characters a byte, high nibble first; nibbles above 9 give 'A'..'F'.</summary>
        public static string BCDtoString(byte* p, int len)
        {
            char[] s = new char[2 * len];
            for (int i = 0; i < len; i++)
            {
                s[2 * i] = "0123456789ABCDEF"[p[i] >> 4];
                s[2 * i + 1] = "0123456789ABCDEF"[p[i] & 0x0F];
            }
            return new string(s);
        }

        private static int HexDigit(char c)
        {
            if (c >= '0' && c <= '9') return c - '0';
            if (c >= 'A' && c <= 'F') return c - 'A' + 10;
            if (c >= 'a' && c <= 'f') return c - 'a' + 10;
            return -1;
        }
    }

    public abstract partial class CEldeniaReader
    {
        public static unsafe byte* StringToBCD(string spString, int len)
        {
            return EldeniaUtilities.StringToBCD(spString, len);
        }

        public static unsafe string BCDtoString(byte* p, int len)
        {
            return EldeniaUtilities.BCDtoString(p, len);
        }
    }
}

namespace DalnoVan.RdrAccess.eldenia_custom
{
    public static unsafe class EldeniaCustom
    {
        public static void* @new(uint size)
        {
            return Module1.@new(size);
        }

        public static void delete(void* p)
        {
            Module1.delete(p);
        }

        /// <summary>Verifies an FK id: its algorithm must be a known one.</summary>
        public static void VerifyFKID(ELDENIA_FK_ID id)
        {
            if (id.algorithm > EldeniaApi_cs.ELDENIA_FK_LAST_ID_ALG)
                throw new CEldeniaErrorBase(CEldeniaErrorBase.CANT_VERIFY_DATA);
        }
    }
}
