/*
 * Turns ID, password and ready-string fields into long values so the Verify checks can compare
 * them with numeric bounds. Each conversion reads a fixed-size byte field as a zero-terminated
 * string through CString, then either parses it with Decimal or takes its length.
 */
using System;

namespace DalnoVan.RdrAccess
{
    // Numeric values the Verify checks compare against their bounds.

    public partial class ELDENIA_ID
    {
        /// <summary>The ID as a decimal number; long.MaxValue when it holds a non-decimal digit.</summary>
        public static implicit operator long(ELDENIA_ID id)
        {
            return VerifyValues.Decimal(id.GetID());
        }
    }

    public partial class ELDENIA_PASSWORD
    {
        public static unsafe implicit operator long(ELDENIA_PASSWORD p)
        {
            // The password field is read up to its first zero or its full length, whichever comes
            // first.
            return VerifyValues.Decimal(VerifyValues.CString(p.pwd, ELDENIA_LEN_PASSWORD));
        }
    }

    public partial class ELDENIA_FK_PASSWORD
    {
        public static unsafe implicit operator long(ELDENIA_FK_PASSWORD p)
        {
            return VerifyValues.Decimal(VerifyValues.CString(p.pwd, ELDENIA_FK_LEN_PASSWORD));
        }
    }

    public partial class ELDENIA_FK_READY_STRING
    {
        /// <summary>The length of the ready string.</summary>
        public static unsafe implicit operator long(ELDENIA_FK_READY_STRING r)
        {
            // An empty string gives 0, and a full field with no zero gives its fixed length.
            return VerifyValues.CString(r.str, ELDENIA_FK_LEN_READY_STR).Length;
        }
    }

    public partial class ELDENIA_IP_ADDR
    {
        public unsafe byte this[int index]
        {
            get { return ipAddr[index]; }
            set { ipAddr[index] = value; }
        }
    }

    internal static class VerifyValues
    {
        public static unsafe string CString(byte* p, int max)
        {
            int n = 0;
            // The scan stops at max, so a field with no terminator is still read only within its
            // size.
            while (n < max && p[n] != 0)
                n++;
            return new string((sbyte*)p, 0, n);
        }

        public static long Decimal(string s)
        {
            long v = 0;
            foreach (char c in s)
            {
                // Any non-digit character makes the value long.MaxValue, so it fails any upper
                // bound; for example, "12a" gives long.MaxValue while "0042" gives 42 and "" gives
                // 0.
                if (c < '0' || c > '9')
                    return long.MaxValue;
                v = v * 10 + (c - '0');
            }
            return v;
        }
    }
}
