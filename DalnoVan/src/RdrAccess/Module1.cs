/*
 * Defines managed wrappers for fixed-size byte records: BCD identifiers, nine-byte templates,
 * passwords, names and display text, plus an error holder, process-wide settings and time-interval
 * records. Each record class with a pointer field allocates its buffer with Module1.@new in its
 * constructor and frees it with Module1.delete in Dispose. Dispose nulls the pointer after
 * freeing, while Release only suppresses finalization and keeps the buffer. Text setters marshal
 * the string to a temporary ANSI copy, copy a bounded number of bytes, then free the copy. BCD
 * values go through CEldeniaReader.StringToBCD and BCDtoString. A template can collect other
 * templates, average them byte by byte into its own buffer, and score itself against a reference.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoVan.RdrAccess
{
    public partial class CEldeniaErrorBase
    {
        /// <summary>
        /// Error kind; ELDENIA_ERROR_NONE means success, and ClearError restores it.
        /// </summary>
        private ELDENIA_ERROR m_error;

        /// <summary>
        /// Numeric detail code; for Windows and socket errors it can be filled from the system's
        /// last-error value by _SetError.
        /// </summary>
        private int m_errcode;

        /// <summary>
        /// Source file recorded with the error; "None" after ClearError.
        /// </summary>
        private string m_errfile;

        private int m_errline;

        public CEldeniaErrorBase(ELDENIA_ERROR err, int code)
        {
            ClearError();
            m_error = err;
            m_errcode = code;
        }

        /// <summary>
        /// Stores a code of 0 directly; unlike _SetError, no last-error lookup happens here.
        /// </summary>
        public CEldeniaErrorBase(ELDENIA_ERROR err)
        {
            ClearError();
            m_error = err;
            m_errcode = 0;
        }

        /// <summary>
        /// Copies all four fields from ebp; a null ebp throws when its fields are read.
        /// </summary>
        public CEldeniaErrorBase(CEldeniaErrorBase ebp)
        {
            CopyErrorInfo(ebp);
        }

        public CEldeniaErrorBase()
        {
            ClearError();
        }

        public ELDENIA_ERROR GetError()
        {
            return m_error;
        }

        /// <summary>
        /// The stored int is reinterpreted as unsigned, so a code of -1 comes back as 4294967295.
        /// </summary>
        public uint GetErrorCode()
        {
            return (uint)m_errcode;
        }

        public string GetErrorFile()
        {
            return m_errfile;
        }

        public int GetErrorLine()
        {
            return m_errline;
        }

        /// <summary>
        /// Returns 1 or 0 rather than bool; only ELDENIA_ERROR_NONE counts as success.
        /// </summary>
        public int IsSuccess()
        {
            return m_error == ELDENIA_ERROR.ELDENIA_ERROR_NONE ? 1 : 0;
        }

        /// <summary>
        /// Because it is virtual and called from the constructors, a derived override runs before
        /// the derived constructor body does.
        /// </summary>
        public virtual void ClearError()
        {
            m_errfile = "None";
            m_errline = 0;
            m_error = ELDENIA_ERROR.ELDENIA_ERROR_NONE;
            m_errcode = 0;
        }

        /// <summary>
        /// Always returns 0; b must not be null because its fields are read directly.
        /// </summary>
        public int CopyErrorInfo(CEldeniaErrorBase b)
        {
            m_errcode = b.m_errcode;
            m_error = b.m_error;
            m_errline = b.m_errline;
            m_errfile = b.m_errfile;
            return 0;
        }

        /// <summary>
        /// Sets only the error and code, leaving the file and line from the caller.
        /// </summary>
        private int _SetError(ELDENIA_ERROR err, int code)
        {
            m_error = err;
            m_errcode = code;
            return 0;
        }

        /// <summary>
        /// Passing a code of 0 lets the Windows and socket cases pick up the last error.
        /// </summary>
        protected virtual int _SetError(string file, int line, ELDENIA_ERROR err)
        {
            return _SetError(file, line, err, 0);
        }

        /// <summary>
        /// File and line are always recorded. With a code of 0, a Windows or socket error takes the
        /// last system or socket error code; any other error is stored with code 0.
        /// </summary>
        protected virtual int _SetError(string file, int line, ELDENIA_ERROR err, int code)
        {
            m_errfile = file;
            m_errline = line;
            // The last-error value is read right here, so this must be called before any other
            // call that could overwrite it.
            if (code == 0)
            {
                switch (err)
                {
                    case ELDENIA_ERROR.ELDENIA_ERROR_WINDOWS:
                        return _SetError(ELDENIA_ERROR.ELDENIA_ERROR_WINDOWS, Module1.GetLastError());
                    case ELDENIA_ERROR.ELDENIA_ERROR_WINSOCK:
                        return _SetError(ELDENIA_ERROR.ELDENIA_ERROR_WINSOCK, Module1.WSAGetLastError());
                    default:
                        return _SetError(err, 0);
                }
            }
            return _SetError(err, code);
        }

        /// <summary>
        /// Suppresses the finalizer (C# cannot call Finalize directly). The other Release methods
        /// do the same.
        /// </summary>
        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    /// <summary>
    /// Only static fields, so every value is shared across the process and can be changed at
    /// runtime by any caller.
    /// </summary>
    public struct CEldeniaGlobals
    {
        public static uint verifications = 4294967294u;

        public static uint fkVerifications = uint.MaxValue;

        public static int exceptions = 0;

        public static int allowHexID = 1;

        public static int allowZeroID = 1;

        public static int useHRBaudRates = 0;

        public static int handleGarbage = 1;

        public static int modemAutoStart = 1;

        public static uint maxGarbageTime = 5000u;
    }
    public partial class ELDENIA_ID
    {
        /// <summary>
        /// The identifier occupies 5 bytes in BCD form.
        /// </summary>
        public const int ELDENIA_LEN_ID = 5;

        /// <summary>
        /// Unmanaged 5-byte buffer owned by this object; Dispose frees it and sets it to null.
        /// </summary>
        public unsafe byte* pBCD;

        /// <summary>
        /// Zeroing the buffer makes IsValid report false until an ID is set.
        /// </summary>
        public unsafe ELDENIA_ID()
        {
            int i;
            pBCD = (byte*)Module1.@new((uint)ELDENIA_LEN_ID);
            for (i = 0; i < ELDENIA_LEN_ID; i++)
            {
                *(pBCD + i) = 0;
            }
        }

        /// <summary>
        /// Returns false and leaves the old bytes untouched when spID is null or StringToBCD
        /// returns null; otherwise copies exactly 5 bytes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetID(string spID)
        {
            int i;
            byte* bcd;
            bool result = false;
            if (spID != null)
            {
                bcd = CEldeniaReader.StringToBCD(spID, ELDENIA_LEN_ID);
                if (bcd != null)
                {
                    for (i = 0; i < ELDENIA_LEN_ID; i++)
                    {
                        *(pBCD + i) = *(bcd + i);
                    }
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Converts the 5 BCD bytes to text; with suppression on, leading '0' characters are
        /// dropped.
        /// </summary>
        public unsafe string GetID([MarshalAs(UnmanagedType.U1)] bool sbSurpressLeadingZeros)
        {
            int i;
            string str = CEldeniaReader.BCDtoString(pBCD, ELDENIA_LEN_ID);
            if (sbSurpressLeadingZeros)
            {
                char[] ideArray = str.ToCharArray();
                bool surpress = false;
                System.Text.StringBuilder id = new System.Text.StringBuilder();
                surpress = false;
                for (i = 0; i < ideArray.Length; i++)
                {
                    char item = ideArray[i];
                    // Once a non-'0' character is seen, surpress becomes true and every later
                    // character, zeros included, is kept. "0000012030" becomes "12030"; an
                    // all-zero ID becomes an empty string.
                    if (item != '0' || surpress)
                    {
                        id.Append(Convert.ToChar(item));
                        surpress = true;
                    }
                }
                str = id.ToString();
            }
            return str;
        }

        public string GetID()
        {
            return GetID(sbSurpressLeadingZeros: false);
        }

        /// <summary>
        /// An ID is valid when at least one of its 5 bytes is nonzero, so the all-zero state from
        /// the constructor counts as unset.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsValid()
        {
            int i;
            bool valid = false;
            for (i = 0; i < ELDENIA_LEN_ID; i++)
            {
                if (*(pBCD + i) != 0)
                {
                    valid = true;
                    break;
                }
            }
            return valid;
        }

        /// <summary>
        /// The copy gets its own buffer, so the caller must Dispose it separately.
        /// </summary>
        public unsafe ELDENIA_ID Clone()
        {
            int i;
            ELDENIA_ID result = new ELDENIA_ID();
            for (i = 0; i < ELDENIA_LEN_ID; i++)
            {
                *(result.pBCD + i) = *(pBCD + i);
            }
            return result;
        }

        /// <summary>
        /// A null pID leaves the buffer unchanged; otherwise all 5 bytes are overwritten in place
        /// without reallocating.
        /// </summary>
        public unsafe void Copy(ELDENIA_ID pID)
        {
            if (pID != null)
            {
                int i = 0;
                do
                {
                    *(pBCD + i) = *(pID.pBCD + i);
                    i++;
                }
                while (i < ELDENIA_LEN_ID);
            }
        }

        /// <summary>
        /// Frees the BCD buffer and clears pBCD.
        /// </summary>
        public unsafe void Dispose()
        {
            // The null check makes a second Dispose harmless because the pointer is cleared after
            // the first free.
            if (pBCD != null)
            {
                Module1.delete(pBCD);
                this.pBCD = null;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does not free pBCD; only Dispose returns the buffer.
        /// </summary>
        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_BCD_4
    {
        /// <summary>
        /// Unmanaged 4-byte BCD buffer, zeroed by the constructor and freed by Dispose.
        /// </summary>
        public unsafe byte* pBCD;

        public unsafe ELDENIA_BCD_4()
        {
            int i;
            pBCD = (byte*)Module1.@new((uint)sizeof(byte) * 4u);
            for (i = 0; i < 4; i++)
            {
                *(pBCD + i) = 0;
            }
        }

        public unsafe void Dispose()
        {
            if (pBCD != null)
            {
                Module1.delete(pBCD);
                this.pBCD = null;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Same pattern as ELDENIA_ID.SetID but for 4 BCD bytes; returns false and keeps the old
        /// value on null input or failed conversion.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Set(string spStr)
        {
            int i;
            byte* bcd;
            bool result = false;
            if (spStr != null)
            {
                bcd = CEldeniaReader.StringToBCD(spStr, 4);
                if (bcd != null)
                {
                    for (i = 0; i < 4; i++)
                    {
                        *(pBCD + i) = *(bcd + i);
                    }
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Formats the 4 bytes through BCDtoString.
        /// </summary>
        public unsafe string Get()
        {
            return CEldeniaReader.BCDtoString(pBCD, 4);
        }

        /// <summary>
        /// Null input is ignored; otherwise 4 bytes are copied in place.
        /// </summary>
        public unsafe void Copy(ELDENIA_BCD_4 pBCD4)
        {
            if (pBCD4 != null)
            {
                int i = 0;
                do
                {
                    *(pBCD + i) = *(pBCD4.pBCD + i);
                    i++;
                }
                while (i < 4);
            }
        }

        /// <summary>
        /// Takes bytes 1 to 4 of the 5-byte ID and drops byte 0: ID bytes b0 b1 b2 b3 b4 become b1
        /// b2 b3 b4 here.
        /// </summary>
        public unsafe void CopyDataB(ELDENIA_ID pID)
        {
            if (pID != null)
            {
                int i = 0;
                do
                {
                    *(pBCD + i) = *(pID.pBCD + i + 1);
                    i++;
                }
                while (i < 4);
            }
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_TEMPLATE
    {
        /// <summary>
        /// A template is exactly 9 bytes; Set rejects arrays of any other length.
        /// </summary>
        public const int ELDENIA_LEN_TEMPLATE = 9;

        /// <summary>
        /// Unmanaged 9-byte template buffer, zeroed at construction and freed by Dispose.
        /// </summary>
        public unsafe byte* str;

        /// <summary>
        /// Stores references to the appended templates, not copies, so those templates must stay
        /// undisposed until SetAvgEnrollmentTemplate has read them.
        /// </summary>
        public ELDENIA_TEMPLATE[] ppAvgTmplArray;

        /// <summary>
        /// Capacity given to InitAvgTmplArray; AppendToAvgTmplArray refuses entries once
        /// nAvgTmplSet reaches it.
        /// </summary>
        public int nAvgTmplArrayLen;

        /// <summary>
        /// Number of slots currently filled, always packed from index 0.
        /// </summary>
        public int nAvgTmplSet;

        public unsafe ELDENIA_TEMPLATE()
        {
            ppAvgTmplArray = null;
            nAvgTmplArrayLen = 0;
            nAvgTmplSet = 0;
            int i;
            str = (byte*)Module1.@new((uint)ELDENIA_LEN_TEMPLATE);
            for (i = 0; i < ELDENIA_LEN_TEMPLATE; i++)
            {
                *(str + i) = 0;
            }
        }

        /// <summary>
        /// Lower scores mean closer templates. Identical valid templates score 0, 3000 means one
        /// side is invalid, and 2222 means some byte differed by more than 50.
        /// </summary>
        public unsafe int Score(ELDENIA_TEMPLATE pRefTemplate)
        {
            int i;
            byte refbyte;
            int diff;
            int sum = 0;
            // Returned unchanged when either template fails IsValid.
            int score = 3000;
            sum = 0;
            if (IsValid() && pRefTemplate.IsValid())
            {
                for (i = 0; i < ELDENIA_LEN_TEMPLATE; i++)
                {
                    byte* refTemplate = pRefTemplate.str;
                    byte* procTemplate = str;
                    refbyte = *(refTemplate + i);
                    byte procbyte = *(procTemplate + i);
                    // A reference byte outside 32 to 224 shifts both bytes by 64 with byte
                    // wrap-around so values near 0 and 255 compare as neighbours. Reference 250
                    // and probe 2 become 58 and 66, a difference of 8.
                    if (refbyte > 224u || refbyte < 32u)
                    {
                        refbyte = (byte)((uint)refbyte + 64u);
                        procbyte = (byte)((uint)procbyte + 64u);
                    }
                    // The sbyte cast turns the wrapped byte difference into a signed value from
                    // -128 to 127.
                    diff = (sbyte)(procbyte - refbyte);
                    // The ninth byte counts double, so a raw difference of 30 there becomes 60 and
                    // trips the cutoff below.
                    if (i == 8)
                    {
                        diff = diff * 2;
                    }
                    // Any single byte off by more than 50 ends the loop with a sum of 20000, which
                    // divides to a score of 2222.
                    if (Math.Abs((int)diff) > 50)
                    {
                        sum = 20000;
                        break;
                    }
                    sum += diff * diff;
                }
                // Integer mean of squared differences: nine byte differences of 3 give 81 / 9 = 9.
                score = sum / ELDENIA_LEN_TEMPLATE;
            }
            return score;
        }

        /// <summary>
        /// Replaces any previous array and starts its count again at 0.
        /// </summary>
        public void InitAvgTmplArray(int nArrayLen)
        {
            // Replaces any earlier array; the templates it referenced are not disposed here.
            nAvgTmplArrayLen = nArrayLen;
            ppAvgTmplArray = new ELDENIA_TEMPLATE[nArrayLen];
            nAvgTmplSet = 0;
        }

        /// <summary>
        /// Only the capacity is zeroed: the array and nAvgTmplSet stay. Afterwards Append returns
        /// 0, SetAvgEnrollmentTemplate returns 0 and Dispose leaves the array reference alone.
        /// </summary>
        public void DeleteAvgTmplArray()
        {
            nAvgTmplArrayLen = 0;
        }

        /// <summary>
        /// Returns the new count on success, so 0 reliably means no array or no free slot. With
        /// capacity 3 and two entries set, an append stores at index 2 and returns 3.
        /// </summary>
        public int AppendToAvgTmplArray(ELDENIA_TEMPLATE pTmpl)
        {
            int p;
            ELDENIA_TEMPLATE[] pAARef = ppAvgTmplArray;
            if (pAARef != null)
            {
                p = nAvgTmplSet;
                if (p < nAvgTmplArrayLen)
                {
                    pAARef[p] = pTmpl;
                    p = nAvgTmplSet + 1;
                    nAvgTmplSet = p;
                    return p;
                }
            }
            return 0;
        }

        /// <summary>
        /// Shifts the entries after nIndex down by one, clears the old last slot, and returns the
        /// decremented count. Indices at or above nAvgTmplSet return 0 and change nothing.
        /// </summary>
        public int RemoveFromAvgTmplArray(int nIndex)
        {
            if (ppAvgTmplArray != null)
            {
                int n = nAvgTmplSet;
                if (nIndex < n)
                {
                    // Example: entries A, B, C with nIndex 0 leave B, C, null and return 2. A
                    // negative nIndex passes the check and indexes outside the array.
                    int i = nIndex;
                    int next;
                    while (i < nAvgTmplSet - 1)
                    {
                        next = i + 1;
                        ppAvgTmplArray[i] = ppAvgTmplArray[next];
                        i = next;
                    }
                    if (nAvgTmplSet > 0)
                    {
                        ppAvgTmplArray[nAvgTmplSet - 1] = null;
                    }
                    n = nAvgTmplSet - 1;
                    nAvgTmplSet = n;
                    return n;
                }
            }
            return 0;
        }

        /// <summary>
        /// Overwrites this template's own 9 bytes with the rounded average of the appended
        /// templates at each position. It returns 1 on success and 0 without changes when there is
        /// no array or its capacity is 0.
        /// </summary>
        public unsafe int SetAvgEnrollmentTemplate()
        {
            float avg;
            int i;
            int n;
            int cnt;
            byte templateByte;
            bool bytesNotAlpha;
            ELDENIA_TEMPLATE[] pAARef;
            int AvgTmpltArrayLen;
            int j;
            int result = 1;
            // The check is on capacity; the divisor below is the filled count.
            if (ppAvgTmplArray != null && nAvgTmplArrayLen != 0)
            {
                for (n = 0; n < ELDENIA_LEN_TEMPLATE; n++)
                {
                    avg = 0f;
                    bytesNotAlpha = false;
                    i = 0;
                    // Averages only the filled slots, not the whole capacity.
                    cnt = nAvgTmplSet;
                    for (AvgTmpltArrayLen = cnt; i < AvgTmpltArrayLen; i++)
                    {
                        pAARef = ppAvgTmplArray;
                        templateByte = *(pAARef[i].str + n);
                        // Adding 224 with byte wrap-around maps 32 to 0 and 224 to 192, so this
                        // test accepts exactly 32 to 224, the same range Score treats as
                        // unshifted.
                        if ((byte)((uint)templateByte + 224u) <= 192u)
                        {
                            avg += (float)(uint)templateByte;
                            continue;
                        }
                        // One out-of-range byte at this position restarts the sum over every
                        // template with each byte shifted by 64 and wrapped, mirroring Score.
                        bytesNotAlpha = true;
                        avg = 0f;
                        for (j = 0; j < AvgTmpltArrayLen; j++)
                        {
                            avg += (float)(byte)(*(pAARef[j].str + n) + 64);
                        }
                        break;
                    }
                    // Example of the shifted path: bytes 20 and 30 become 84 and 94, average 89,
                    // then 89 - 64 = 25.
                    avg /= (float)(double)cnt;
                    if (bytesNotAlpha)
                    {
                        avg -= 64f;
                    }
                    // Rounds half up: a fraction below 0.5 truncates, otherwise adds 1, so 100.5
                    // becomes 101 and 100.4 becomes 100; the result is masked to one byte.
                    int num = (((double)avg - (double)(float)(int)(double)avg < 0.5) ? ((int)(uint)(double)avg & 0xFF) : (((int)(uint)(double)avg & 0xFF) + 1));
                    *(sbyte*)(str + n) = (sbyte)num;
                }
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Copies only the 9 template bytes; the averaging array and counts start empty in the
        /// clone.
        /// </summary>
        public unsafe ELDENIA_TEMPLATE Clone()
        {
            int i;
            ELDENIA_TEMPLATE result = new ELDENIA_TEMPLATE();
            for (i = 0; i < ELDENIA_LEN_TEMPLATE; i++)
            {
                *(result.str + i) = *(str + i);
            }
            return result;
        }

        /// <summary>
        /// Null input is ignored; otherwise all 9 bytes are overwritten in place.
        /// </summary>
        public unsafe void Copy(ELDENIA_TEMPLATE spTemplate)
        {
            if (spTemplate != null)
            {
                int i = 0;
                do
                {
                    *(str + i) = *(spTemplate.str + i);
                    i++;
                }
                while (i < ELDENIA_LEN_TEMPLATE);
            }
        }

        /// <summary>
        /// A template is invalid only when byte 1 is 255 and byte 0 is at least 250; every other
        /// pattern counts as valid.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsValid()
        {
            byte* ptr = str;
            return *(ptr + 1) != 255 || *ptr < 250u;
        }

        /// <summary>
        /// True when all 9 bytes equal the first one, including the all-zero template from the
        /// constructor.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsSpecial()
        {
            int i;
            byte* ptr;
            bool spec = true;
            ptr = str;
            byte tlate = *ptr;
            for (i = 1; i < ELDENIA_LEN_TEMPLATE; i++)
            {
                if (tlate != *(ptr + i))
                {
                    spec = false;
                    break;
                }
            }
            return spec;
        }

        /// <summary>
        /// Exact byte-for-byte match over all 9 bytes, unlike Score, which tolerates small
        /// differences.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsEquivalentTo(ELDENIA_TEMPLATE refTmplt)
        {
            int i;
            bool cmp = true;
            i = 0;
            while (i < ELDENIA_LEN_TEMPLATE)
            {
                cmp = (*(str + i) == *(refTmplt.str + i)) ? true : false;
                i++;
                if (!cmp)
                {
                    break;
                }
            }
            return cmp;
        }

        /// <summary>
        /// Requires exactly 9 bytes and returns false without changing anything otherwise; a null
        /// array throws on the Length read.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Set(byte[] aTemplate)
        {
            int i;
            bool result = false;
            if (aTemplate.Length == ELDENIA_LEN_TEMPLATE)
            {
                for (i = 0; i < ELDENIA_LEN_TEMPLATE; i++)
                {
                    *(str + i) = aTemplate[i];
                }
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns a new managed array, so changing it does not touch the unmanaged buffer.
        /// </summary>
        public unsafe byte[] Get()
        {
            int i;
            byte[] data = new byte[ELDENIA_LEN_TEMPLATE];
            for (i = 0; i < ELDENIA_LEN_TEMPLATE; i++)
            {
                data[i] = *(str + i);
            }
            return data;
        }

        public unsafe void Dispose()
        {
            if (str != null)
            {
                Module1.delete(str);
                this.str = null;
            }
            // The array reference is dropped only while a capacity is set; the referenced
            // templates are not disposed here.
            if (nAvgTmplArrayLen != 0)
            {
                ppAvgTmplArray = null;
            }
            GC.SuppressFinalize(this);
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_MESSAGE_TEXT
    {
        /// <summary>
        /// Buffer size; a message of exactly 32 bytes is stored with no zero terminator.
        /// </summary>
        public const int ELDENIA_LEN_MESSAGE = 32;

        public unsafe byte* str;

        public unsafe ELDENIA_MESSAGE_TEXT()
        {
            int i;
            str = (byte*)Module1.@new((uint)ELDENIA_LEN_MESSAGE);
            for (i = 0; i < ELDENIA_LEN_MESSAGE; i++)
            {
                *(str + i) = 0;
            }
        }

        /// <summary>
        /// Copies the ANSI bytes of at most 32 characters, then frees the temporary ANSI copy.
        /// </summary>
        public unsafe void Set(string spStr)
        {
            if (spStr != null)
            {
                int i;
                byte* pAnsi;
                IntPtr hAnsi;
                hAnsi = Marshal.StringToHGlobalAnsi(spStr);
                pAnsi = (byte*)hAnsi.ToPointer();
                // The loop bound is the managed character count while the bytes come from the ANSI
                // copy.
                for (i = 0; i < spStr.Length; i++)
                {
                    if (i >= ELDENIA_LEN_MESSAGE) break;
                    *(str + i) = *(pAnsi + i);
                }
                // A terminator is written only if there is room, so a 32-character message fills
                // the buffer completely.
                if (i < ELDENIA_LEN_MESSAGE)
                {
                    *(str + i) = 0;
                }
                Marshal.FreeHGlobal(hAnsi);
            }
        }

        /// <summary>
        /// Reads bytes up to the first zero or the 32nd byte and maps each one directly to the char
        /// with that code.
        /// </summary>
        public unsafe string Get()
        {
            int i;
            System.Text.StringBuilder pt = new System.Text.StringBuilder();
            // Starts nonzero so the loop runs at least once.
            byte c = unchecked((byte)(-1));
            i = 0;
            while (c != 0)
            {
                c = *(str + i);
                if (c != 0)
                {
                    pt.Append(Convert.ToChar(c));
                }
                i++;
                if (i >= ELDENIA_LEN_MESSAGE)
                {
                    break;
                }
            }
            return pt.ToString();
        }

        public unsafe void Dispose()
        {
            if (str != null)
            {
                Module1.delete(str);
                this.str = null;
            }
            GC.SuppressFinalize(this);
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_FK_PASSWORD
    {
        /// <summary>
        /// Buffer size: up to 10 password characters plus a zero terminator.
        /// </summary>
        public const int ELDENIA_FK_LEN_PASSWORD = 11;

        public const int ELDENIA_FK_MAX_PASSWORDS = 5;

        /// <summary>
        /// Static and not const, so it can be changed at runtime; Set uses it as the copy limit.
        /// </summary>
        public static int ELDENIA_FK_MAX_PASSWORD_LEN = 10;

        public unsafe byte* pwd;

        public unsafe ELDENIA_FK_PASSWORD()
        {
            int i;
            pwd = (byte*)Module1.@new((uint)ELDENIA_FK_LEN_PASSWORD);
            for (i = 0; i < ELDENIA_FK_LEN_PASSWORD; i++)
            {
                *(pwd + i) = 0;
            }
        }

        /// <summary>
        /// Compares byte by byte up to and including this password's zero terminator, or all 11
        /// bytes if there is none. Bytes after the terminator are ignored, so stale data left by a
        /// shorter Set does not affect the result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsEquivalentTo(ELDENIA_FK_PASSWORD spPwd)
        {
            int i;
            byte c = unchecked((byte)(-1));
            bool result = true;
            i = 0;
            while (c != 0)
            {
                c = *(pwd + i);
                if (c != *(spPwd.pwd + i))
                {
                    result = false;
                    break;
                }
                i++;
                if (i >= ELDENIA_FK_LEN_PASSWORD)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies at most ELDENIA_FK_MAX_PASSWORD_LEN bytes and always writes a terminator right
        /// after them; bytes beyond it keep their old values.
        /// </summary>
        public unsafe void Set(string spPwd)
        {
            if (spPwd != null)
            {
                int i;
                byte* pAnsi;
                IntPtr hAnsi;
                hAnsi = Marshal.StringToHGlobalAnsi(spPwd);
                pAnsi = (byte*)hAnsi.ToPointer();
                for (i = 0; i < spPwd.Length; i++)
                {
                    if (i >= ELDENIA_FK_MAX_PASSWORD_LEN) break;
                    *(pwd + i) = *(pAnsi + i);
                }
                *(pwd + i) = 0;
                Marshal.FreeHGlobal(hAnsi);
            }
        }

        public unsafe void Dispose()
        {
            if (pwd != null)
            {
                Module1.delete(pwd);
                this.pwd = null;
            }
            GC.SuppressFinalize(this);
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_PASSWORD
    {
        /// <summary>
        /// 12-byte buffer; Set stores at most 10 characters plus the terminator.
        /// </summary>
        public const int ELDENIA_LEN_PASSWORD = 12;

        public unsafe byte* pwd;

        public unsafe ELDENIA_PASSWORD()
        {
            int i;
            pwd = (byte*)Module1.@new((uint)ELDENIA_LEN_PASSWORD);
            for (i = 0; i < ELDENIA_LEN_PASSWORD; i++)
            {
                *(pwd + i) = 0;
            }
        }

        /// <summary>
        /// Same terminator-bounded comparison as the FK password, limited to 12 bytes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsEquivalentTo(ELDENIA_PASSWORD spPwd)
        {
            int i;
            byte c = unchecked((byte)(-1));
            bool result = true;
            i = 0;
            while (c != 0)
            {
                c = *(pwd + i);
                if (c != *(spPwd.pwd + i))
                {
                    result = false;
                    break;
                }
                i++;
                if (i >= ELDENIA_LEN_PASSWORD)
                {
                    break;
                }
            }
            return result;
        }

        public unsafe void Set(string spPwd)
        {
            if (spPwd != null)
            {
                int i;
                byte* pAnsi;
                IntPtr hAnsi;
                hAnsi = Marshal.StringToHGlobalAnsi(spPwd);
                pAnsi = (byte*)hAnsi.ToPointer();
                for (i = 0; i < spPwd.Length; i++)
                {
                    // The copy limit is 10 here, not the buffer length, so index 10 is the last
                    // place a terminator can go.
                    if (i >= 10) break;
                    *(pwd + i) = *(pAnsi + i);
                }
                *(pwd + i) = 0;
                Marshal.FreeHGlobal(hAnsi);
            }
        }

        public unsafe void Dispose()
        {
            if (pwd != null)
            {
                Module1.delete(pwd);
                this.pwd = null;
            }
            GC.SuppressFinalize(this);
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_FK_READY_STRING
    {
        /// <summary>
        /// Buffer size: up to 20 characters plus a terminator.
        /// </summary>
        public const int ELDENIA_FK_LEN_READY_STR = 21;

        public static int ELDENIA_FK_MAX_READY_STR_LEN = 20;

        public unsafe byte* str;

        /// <summary>
        /// Unlike the ID and name buffers, this one is not zeroed, so its contents before Set
        /// depend on what Module1.@new returns.
        /// </summary>
        public unsafe ELDENIA_FK_READY_STRING()
        {
            str = (byte*)Module1.@new((uint)ELDENIA_FK_LEN_READY_STR);
        }

        /// <summary>
        /// Compares up to and including this string's terminator, at most 21 bytes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsEquivalentTo(ELDENIA_FK_READY_STRING spStr)
        {
            int i;
            byte c = unchecked((byte)(-1));
            bool result = true;
            i = 0;
            while (c != 0)
            {
                c = *(str + i);
                if (c != *(spStr.str + i))
                {
                    result = false;
                    break;
                }
                i++;
                if (i >= ELDENIA_FK_LEN_READY_STR)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies at most ELDENIA_FK_MAX_READY_STR_LEN bytes and always writes a terminator after
        /// them.
        /// </summary>
        public unsafe void Set(string spStr)
        {
            if (spStr != null)
            {
                int i;
                byte* pAnsi;
                IntPtr hAnsi;
                hAnsi = Marshal.StringToHGlobalAnsi(spStr);
                pAnsi = (byte*)hAnsi.ToPointer();
                for (i = 0; i < spStr.Length; i++)
                {
                    if (i >= ELDENIA_FK_MAX_READY_STR_LEN) break;
                    *(str + i) = *(pAnsi + i);
                }
                *(str + i) = 0;
                Marshal.FreeHGlobal(hAnsi);
            }
        }

        public unsafe void Dispose()
        {
            if (str != null)
            {
                Module1.delete(str);
                this.str = null;
            }
            GC.SuppressFinalize(this);
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_READY_STRING
    {
        public const int ELDENIA_LEN_READY_STR = 14;
        public unsafe byte* str;

        /// <summary>
        /// Not zeroed here; Set fills every byte with spaces before writing text.
        /// </summary>
        public unsafe ELDENIA_READY_STRING()
        {
            str = (byte*)Module1.@new((uint)ELDENIA_LEN_READY_STR);
        }

        /// <summary>
        /// Set leaves no terminator, so after Set the comparison covers all 14 bytes unless the
        /// text itself holds a zero byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsEquivalentTo(ELDENIA_READY_STRING spStr)
        {
            int i;
            byte c = unchecked((byte)(-1));
            bool result = true;
            i = 0;
            while (c != 0)
            {
                c = *(str + i);
                if (c != *(spStr.str + i))
                {
                    result = false;
                    break;
                }
                i++;
                if (i >= ELDENIA_LEN_READY_STR)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Pads the buffer with spaces and centres the text in it with no terminator; null input
        /// leaves the buffer unchanged.
        /// </summary>
        public unsafe void Set(string spStr)
        {
            if (spStr != null)
            {
                int i, j, center;
                byte* pAnsi;
                IntPtr hAnsi;
                hAnsi = Marshal.StringToHGlobalAnsi(spStr);
                pAnsi = (byte*)hAnsi.ToPointer();
                for (i = 0; i < ELDENIA_LEN_READY_STR; i++)
                {
                    *(str + i) = 32;
                }
                // Left padding is half the spare room, rounded down: "READY" (5 characters) gives
                // (14 - 5) / 2 = 4 and fills positions 4 to 8. Text longer than 14 gets 0 and is
                // cut at 14.
                int k = (ELDENIA_LEN_READY_STR - spStr.Length) / 2;
                if (k <= 0)
                {
                    k = 0;
                }
                center = k;
                for (j = 0; j < spStr.Length; j++)
                {
                    if (center >= ELDENIA_LEN_READY_STR) break;
                    *(str + center) = *(pAnsi + j);
                    center++;
                }
                Marshal.FreeHGlobal(hAnsi);
            }
        }

        public unsafe void Dispose()
        {
            if (str != null)
            {
                Module1.delete(str);
                this.str = null;
            }
            GC.SuppressFinalize(this);
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_NAME
    {
        /// <summary>
        /// Names fill up to 16 bytes; a 16-character name has no terminator.
        /// </summary>
        public const int ELDENIA_LEN_USER_NAME = 16;
        public unsafe byte* str;

        /// <summary>
        /// Zeroing the buffer makes a new name read as empty.
        /// </summary>
        public unsafe ELDENIA_NAME()
        {
            int i;
            str = (byte*)Module1.@new((uint)ELDENIA_LEN_USER_NAME);
            for (i = 0; i < ELDENIA_LEN_USER_NAME; i++)
            {
                *(str + i) = 0;
            }
        }

        /// <summary>
        /// Stops at this name's terminator or after 16 bytes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsEquivalentTo(ELDENIA_NAME spStr)
        {
            int i;
            byte c = unchecked((byte)(-1));
            bool result = true;
            i = 0;
            while (c != 0)
            {
                c = *(str + i);
                if (c != *(spStr.str + i))
                {
                    result = false;
                    break;
                }
                i++;
                if (i >= ELDENIA_LEN_USER_NAME)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies at most 16 bytes and writes a terminator only when the name is shorter than 16.
        /// </summary>
        public unsafe void Set(string spStr)
        {
            if (spStr != null)
            {
                int i;
                byte* pAnsi;
                IntPtr hAnsi;
                hAnsi = Marshal.StringToHGlobalAnsi(spStr);
                pAnsi = (byte*)hAnsi.ToPointer();
                for (i = 0; i < spStr.Length; i++)
                {
                    if (i >= ELDENIA_LEN_USER_NAME) break;
                    *(str + i) = *(pAnsi + i);
                }
                if (i < ELDENIA_LEN_USER_NAME)
                {
                    *(str + i) = 0;
                }
                Marshal.FreeHGlobal(hAnsi);
            }
        }

        public unsafe void Dispose()
        {
            if (str != null)
            {
                Module1.delete(str);
                this.str = null;
            }
            GC.SuppressFinalize(this);
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_RI_RESERVED
    {
        /// <summary>
        /// Only allocation and release are defined for this buffer; str is public, so callers fill
        /// and read it directly.
        /// </summary>
        public const int ELDENIA_LEN_RI_RESERVED = 50;

        public unsafe byte* str;

        public unsafe ELDENIA_RI_RESERVED()
        {
            str = (byte*)Module1.@new((uint)ELDENIA_LEN_RI_RESERVED);
        }

        public unsafe void Dispose()
        {
            if (str != null)
            {
                Module1.delete(str);
                this.str = null;
            }
            GC.SuppressFinalize(this);
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_DATA_BANK
    {
        /// <summary>
        /// 4096-byte raw buffer, not zeroed at construction, with no accessors; callers work
        /// through str.
        /// </summary>
        public const int ELDENIA_LEN_DATA_BANK = 4096;

        public unsafe byte* str;

        public unsafe ELDENIA_DATA_BANK()
        {
            str = (byte*)Module1.@new((uint)ELDENIA_LEN_DATA_BANK);
        }

        public unsafe void Dispose()
        {
            if (str != null)
            {
                Module1.delete(str);
                this.str = null;
            }
            GC.SuppressFinalize(this);
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_FKEY_DATA
    {
        /// <summary>
        /// 4096-byte raw buffer handled like ELDENIA_DATA_BANK.
        /// </summary>
        public const int ELDENIA_LEN_FKEY_DATA = 4096;

        public unsafe byte* str;

        public unsafe ELDENIA_FKEY_DATA()
        {
            str = (byte*)Module1.@new((uint)ELDENIA_LEN_FKEY_DATA);
        }

        public unsafe void Dispose()
        {
            if (str != null)
            {
                Module1.delete(str);
                this.str = null;
            }
            GC.SuppressFinalize(this);
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_PROM_DATE
    {
        /// <summary>
        /// 20-byte raw buffer with no accessors beyond allocation and release.
        /// </summary>
        public const int ELDENIA_LEN_PROM_DATE = 20;

        public unsafe byte* str;

        public unsafe ELDENIA_PROM_DATE()
        {
            str = (byte*)Module1.@new((uint)ELDENIA_LEN_PROM_DATE);
        }

        public unsafe void Dispose()
        {
            if (str != null)
            {
                Module1.delete(str);
                this.str = null;
            }
            GC.SuppressFinalize(this);
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_PROM_NAME
    {
        /// <summary>
        /// 17-byte raw buffer with no accessors beyond allocation and release.
        /// </summary>
        public const int ELDENIA_LEN_PROM_NAME = 17;

        public unsafe byte* str;

        public unsafe ELDENIA_PROM_NAME()
        {
            str = (byte*)Module1.@new((uint)ELDENIA_LEN_PROM_NAME);
        }

        public unsafe void Dispose()
        {
            if (str != null)
            {
                Module1.delete(str);
                this.str = null;
            }
            GC.SuppressFinalize(this);
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    public partial class ELDENIA_CONFIG_TEXT
    {
        /// <summary>
        /// 14-byte raw buffer, the same size as ELDENIA_READY_STRING but with no setter or
        /// comparison.
        /// </summary>
        public const int ELDENIA_LEN_CONFIG_TEXT = 14;

        public unsafe byte* str;

        public unsafe ELDENIA_CONFIG_TEXT()
        {
            str = (byte*)Module1.@new((uint)ELDENIA_LEN_CONFIG_TEXT);
        }

        public unsafe void Dispose()
        {
            if (str != null)
            {
                Module1.delete(str);
                this.str = null;
            }
            GC.SuppressFinalize(this);
        }

        public void Release()
        {
            GC.SuppressFinalize(this);
        }
    }
    /// <summary>
    /// Plain managed fields with no unmanaged memory, so unlike the buffer classes it has no
    /// Dispose.
    /// </summary>
    public class ELDENIA_PACKED_TIME_INTERVAL
    {
        public ELDENIA_PACKED_BEG_END be;

        public byte dow;
    }
    /// <summary>
    /// Interval bounds are held as 16-bit values, unlike the one-byte hour and minute fields of
    /// ELDENIA_EXT_TIME_INTERVAL.
    /// </summary>
    public class ELDENIA_EXT_TIME_INTERVAL_IN_MINUTE
    {
        public ushort beg;

        public ushort end;

        public byte dow;
    }
    /// <summary>
    /// Begin and end are each split into an hour byte and a minute byte, with a separate dow byte.
    /// </summary>
    public class ELDENIA_EXT_TIME_INTERVAL
    {
        public byte hour_beg;

        public byte minute_beg;

        public byte hour_end;

        public byte minute_end;

        public byte dow;
    }
}
